/*
 * Logic entry component: Awake registers it as Entry.I, and Init, called from the GameWorld
 * startup sequence, only logs.
 */
using UnityEngine;
using BDFramework.Core.Tools;
using BDFramework.Mgr;
using UnityEngine.Events;
using BDFramework;
using FightGame.VelsaRia;
using BDFramework.UIFramework;
using FightGame;
using BDFramework.Asset;
using FightGame.View;

namespace BDFramework.Core
{
    /// <summary>
    /// 游戏逻辑入口
    /// </summary>
    public class GameEntry : MonoBehaviour
    {
        private void Awake()
        {
            // Entry.I must be set here, before GameWorld calls Entry.I.Init.
            Entry.I = this;
        }
        private void Start()
        {

        }

        private void Update()
        {

        }

        public void Init()
        {
            Debug.Log(">>>>：GameEntry Init()");



        }

    }

}
