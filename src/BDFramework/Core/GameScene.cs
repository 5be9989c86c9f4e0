/*
 * Holds the current scene and stage scene names for other code to read; Awake registers the
 * component as Scenee.I, and Init only logs.
 */
using UnityEngine;
using BDFramework.Core.Tools;
using BDFramework.Mgr;
using UnityEngine.Events;
using BDFramework;

namespace BDFramework.Core
{
    /// <summary>
    /// 游戏场景
    /// </summary>
    public class GameScene : MonoBehaviour
    {
        public string CurStageSceneName;
        public string CurSceneName;
        private void Awake()
        {
            Scenee.I = this;
        }
        private void Start()
        {

        }

        private void Update()
        {

        }

        public void Init()
        {
            Debug.Log(">>>>：GameScene Init()");
        }
    }
}
