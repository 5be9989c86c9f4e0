/*
 * Boots the game. Awake keeps this object across scene loads, initialises ActionCenter, registers
 * World.I and subscribes InitAssetCompleted to InitAssetCompletedEvent. Start waits 0.3 seconds,
 * then initialises the JSON and asset components. When InitAssetCompletedEvent is invoked, every
 * manager is initialised in a fixed order.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using BDFramework.Core.Tools;
using ProjectBase;
using UnityEngine;
using BDFramework;
using BDFramework.Configure;
using BDFramework.Res;
using BDFramework.Mgr;
using UnityActionCenter;
using BDFramework.Core;
using BDFramework.Asset;

namespace BDFramework.Core
{
    public class GameWorld : MonoBehaviour
    {
        public Action InitAssetCompletedEvent;
        void Awake()
        {
            BDLog.Log(BDLog.Tag_Main, "载入初始化进程");
            DontDestroyOnLoad(this);
            ActionCenter.I.Init();
            World.I = this;
            InitAssetCompletedEvent += InitAssetCompleted;
        }

        private IEnumerator Start()
        {
            yield return new WaitForSeconds(0.3f);
            Jsonn.I.Init();
            Assett.I.Init();


        }
        /// <summary>
        /// Order matters here: Config comes before Effect, whose Init reads the effect table, and
        /// SDK comes before UI, whose LoadUI reads SDK.I.
        /// </summary>
        protected void InitAssetCompleted()
        {
            Archive.I.Init();
            Config.I.Init();
            Timee.I.Init();
            // World.I is this component, so this calls its own Init.
            World.I.Init();
            Entry.I.Init();
            Effect.I.Init();
            Pool.I.Init();
            Scenee.I.Init();
            Player.I.Init();

            SDK.I.Init();
            APP.I.Init();
            Inputt.I.Init();
            Sound.I.Init();

            UI.I.Init();


            TestTimeCD();
        }



        private void Update()
        {


        }


        /// <summary>
        /// 游戏世界初始化
        /// </summary>
        public void Init()
        {
            Debug.Log(">>>>：GameWorld Init()");
        }

        /// <summary>
        /// 初始化核心Cmpt
        /// </summary>
        private void InitCoreComponent()
        {

        }

        //-------本地测试-------
        void TestTimeCD()
        {
        }
        public void TimeCDCom()
        {
            Debug.Log("Com");
        }
        public void TimeCDSec()
        {
            Debug.Log("Sec");
        }
    }

}
