/*
 * Player component that registers itself as Player.I in Awake; Init, called during GameWorld
 * startup, only logs.
 */
using UnityEngine;
using BDFramework.Core.Tools;
using BDFramework.Mgr;
using UnityEngine.Events;
using BDFramework;

namespace BDFramework.Core
{
    /// <summary>
    /// 游戏玩家
    /// </summary>
    public class GamePlayer : MonoBehaviour
    {
        private void Awake()
        {
            Player.I = this;
        }
        private void Start()
        {

        }

        private void Update()
        {

        }

        public void Init()
        {
            Debug.Log(">>>>：GamePlayer Init()");
        }

    }
}
