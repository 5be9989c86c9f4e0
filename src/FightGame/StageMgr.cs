/*
 * Runs one level. Awake publishes the component as StageMgr.I, wires each stage event delegate to
 * a handler here, looks up the camera and its shake component, reads the shake settings from
 * config and starts a staged startup. After 0.2 s waits before and after initialising SaiDaoMgr
 * and StageAIMgr, StageStart applies the saved starting level, spawns the player and AI, and sets
 * GameState to START_GAME. Other code reports progress through the public delegates. Level changes
 * can start a one-time camera widening per tier, and the death, win, defeat and revive handlers
 * move GameState and the Gameing UI along.
 */
using BDFramework;
using BDFramework.Core;
using BDFramework.GameStart;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityActionCenter;
using FightGame.AI;

namespace FightGame
{
    /// <summary>
    /// 关卡管理
    /// </summary>
    public class StageMgr : MonoBehaviour
    {

        /// <summary>
        /// Backing field of I. Each Awake overwrites it, so the most recently awakened StageMgr is
        /// the one other code reaches.
        /// </summary>
        private static StageMgr _i;

        /// <summary>
        /// 场景资源加载完成
        /// </summary>
        public AssetLoadCompled loadCompled;

        /// <summary>
        /// 角色初始化完成
        /// </summary>
        public PlayerUserMoveCompletd playerUserMove;

        /// <summary>
        /// 菜单起始终点检测长度发生变化
        /// </summary>
        public SaidaoChangeStartEndCompled saidaoChange;

        /// <summary>
        /// 角色升级
        /// </summary>
        public PlayerLvChange playerLvChange;

        /// <summary>
        /// 角色经验发生变化
        /// </summary>
        public PlayerExpChange playerExpChange;

        /// <summary>
        /// 角色吃道具发生变化
        /// </summary>
        public PlayerChiProp playerChiProp;

        /// <summary>
        /// 角色死亡
        /// </summary>
        public PlayerDead playerDead;

        /// <summary>
        /// 角色galable大于设定值
        /// </summary>
        public PlayerWin playerWin;

        /// <summary>
        /// 角色战败，时间到galable小于限定值
        /// </summary>
        public PlayerDeafted playerDeafted;

        /// <summary>
        /// 角色生命发生大变
        /// </summary>
        public PlayerLifeDires playerLifeDires;

        /// <summary>
        /// 角色重生状态
        /// </summary>
        public PlayerReLife playerReLife;

        TestCameraFourConners testCamera;

        CameraShake cameraShake;

        /// <summary>
        /// These are inline defaults; StageInit overwrites both with the values from TbSystermSet.
        /// </summary>
        float CameraShakeTime = 0.3f;
        float CameraShakeRandonArea = 0.8f;

        /// <summary>
        /// 当前关卡使用的道具
        /// </summary>
        public List<PropEx> AllProps;

        List<PropEx> DisProps;

        /// <summary>
        /// Set when the tier-1 widening starts and again when it finishes, which keeps
        /// CheckCameraKuozhang from starting it twice.
        /// </summary>
        public bool CompletdeCameraKuozhangLv01;

        public bool CompletdeCameraKuozhangLv02;

        public static StageMgr I
        {
            set => _i = value;
            get => _i;
        }
        /// <summary>
        /// 关卡初始化
        /// </summary>
        private void Awake()
        {
            _i = this;
            StageInit();
        }
        /// <summary>
        /// 关卡资源加载 绑定函数
        /// </summary>
        private void Start()
        {
        }

        #region 关卡逻辑

        private void Update()
        {
            
        }
        public void StageInit()
        {
            //添加资源加载完成
            loadCompled = new AssetLoadCompled(loadAssetCompled);

            //给角色初始化 添加输入监听
            playerUserMove = new PlayerUserMoveCompletd(playerinputcompletd);

            ////添加思到 长度发生变化监听
            saidaoChange = new SaidaoChangeStartEndCompled(saidaoWithHeightChangeCompleted);

            //角色升级
            playerLvChange = new PlayerLvChange(PlayerLvChangeFuc);

            //吃经验
            playerExpChange = new PlayerExpChange(PlayerExpChange);

            //吃道具
            playerChiProp = new PlayerChiProp(PlayerChiProp);

            //角色死亡
            playerDead = new PlayerDead(PlayerDeadFuc);

            //通关了
            playerWin = new PlayerWin(PlayWinFuc);

            //被终结了
            playerDeafted = new PlayerDeafted(PlayDeaftedFuc);

            //角色生命发生大变
            playerLifeDires = new PlayerLifeDires(PlayerLifeDiruce);

            //角色重生状态
            playerReLife = new PlayerReLife(PlayerReLife);

            // Needs a scene object named "Main Camera" with TestCameraFourConners and CameraShake
            // on it. If that object is missing, the GetComponent call here throws.
            testCamera = GameObject.Find("Main Camera").GetComponent<TestCameraFourConners>();

            cameraShake = testCamera.GetComponent<CameraShake>();

            //振动数值初始化
            CameraShakeTime = Config.I.GameTables.TbSystermSet.CameraShakeTime;

             CameraShakeRandonArea = Config.I.GameTables.TbSystermSet.CameraShakeRandonArea;

            //启动初始化
            StartCoroutine(MuduleInit());
        }

        /// <summary>
        /// StageStart runs only after both managers have had Init called, about 0.4 s after Awake.
        /// CreatPlayer and CreatEnemyAI then invoke delegates held by StageAIMgr.
        /// </summary>
        IEnumerator MuduleInit()
        {
            yield return new WaitForSeconds(0.2f);

            SaiDaoMgr.I.Init();
            StageAIMgr.I.Init();

            yield return new WaitForSeconds(0.2f);

            StageStart();
        }

        public void StageStart()
        {
            PlayerArchive pa = BDFramework.Archive.I.GetArchive<PlayerArchive>();

            // Goes through the delegate so the saved starting level gets the same handling as a
            // level-up: CurPlayerLv is stored, the max-level check and camera widening run, and
            // the Gameing level display is updated.
            playerLvChange(pa.m_PlayerData.PlayerLevelOpenGame);

            CreatPlayer();
            CreatEnemyAI();

            //标记游戏状态
            GameState.State = GameEnum.START_GAME;
        }

        /// <summary>
        /// 游戏暂停
        /// </summary>
        public void StagePause()
        {


        }
        /// <summary>
        /// 完成关卡
        /// </summary>
        public void StageCompletd()
        {


        }

        /// <summary>
        /// 创建AI角色
        /// </summary>
        public void CreatEnemyAI()
        {
            StageAIMgr.I.CreatStageAI.Invoke();
        }
        
        /// <summary>
        /// 创建玩家角色
        /// </summary>
        public void CreatPlayer()
        {
            StageAIMgr.I.StartCreatStagePlayer.Invoke();
        }
        /// <summary>
        /// 角色出现在关卡完成
        /// </summary>
        /// <param name="aI"></param>
        public void PlayerEnter(FightGame.AI.PlayerAI aI)
        {
            


        }

        public void ChangeHard()
        {


        }

        public void ChangeCameraWith()
        {


        }
        #endregion

        #region 回掉事件

        /// <summary>
        /// 资源加载完成
        /// </summary>
        public void loadAssetCompled()
        {

            BDLog.Log(BDLog.Tag_Battle,"关卡资源加载完成");

        }

        //角色输入完成
        public void playerinputcompletd()
        {
            BDLog.Log(BDLog.Tag_Battle,"角色模型与输入模块对接完成");
        }


        /// <summary>
        /// 菜刀 视野发生变化了
        /// </summary>
        public void saidaoWithHeightChangeCompleted(SaidaoChangeLev lev)
        {
            // Called when a camera widening finishes. The track is updated for the new view, and
            // kuozhangState goes back to NONE so the next widening can be tracked.
            BDLog.Log(BDLog.Tag_Battle,"相机扩张视角完成");

            SaiDaoMgr.I.UpdateSaidao();

            //放大视野到原来大小
            GameState.kuozhangState = CameraKuozhangState.NONE;

            // The flag for the finished tier is set again here, since CheckCameraKuozhang already
            // set it when the widening began. Each tier also plays its own cue.
            switch (lev)
            {
                case SaidaoChangeLev.Lv_01:
                    CompletdeCameraKuozhangLv01 = true;
                    Sound.I.PlaySound("fivelevel");
                    break;
                case SaidaoChangeLev.Lv_02:
                    CompletdeCameraKuozhangLv02 = true;
				    Sound.I.PlaySound("ninelevel");
                    break;
            }
        }

        /// <summary>
        /// 角色等级发送变化
        /// </summary>
        /// <param name="lv"></param>
        public void PlayerLvChangeFuc(int lv)
        {
            BDLog.Log(BDLog.Tag_Battle,"角色升级到：" + lv.ToString());

            StageAIMgr.I.CurPlayerLv = lv;

            // Any level of 12 or more counts as the cap, and PlayerMax is called each time such a
            // level is reported.
            if (StageAIMgr.I.CurPlayerLv >= 12)
            {
                StageAIMgr.I.PlayerMax();
            }

            // Has to run after CurPlayerLv is stored, because CheckCameraKuozhang reads it.
            CheckCameraKuozhang();

            //更新UI
            ((Gameing)(BDFramework.UI.I.GetUI(UIName.Gameing))).PlayerLevel(StageAIMgr.I.CurPlayerLv);
        }

        public void PlayerExpChange(int addexp, int curexp)
        {
            BDLog.Log(BDLog.Tag_Battle,"角色经验值增加：" + addexp.ToString());

            ((Gameing)(BDFramework.UI.I.GetUI(UIName.Gameing))).ShowPlayerExpChange(addexp, curexp);
        }

        public void PlayerChiProp(int propid)
        {
            BDLog.Log(BDLog.Tag_Battle,"角色吃道具：" + propid.ToString());
        }

        /// <summary>
        /// 角色死亡
        /// </summary>
        public void PlayerDeadFuc()
        { 
            BDLog.Log(BDLog.Tag_Battle,"角色死亡");

            // Death moves the round to END_GAME. A lost round goes to SETTLE_GAME instead, in
            // PlayDeaftedFuc.
            GameState.State = GameEnum.END_GAME;

            //重生界面
            ActionCenter.I.Send(ActionName.I.Action_Player_Dead);

            ((Gameing)(BDFramework.UI.I.GetUI(UIName.Gameing))).PlayerDead();
        }
        /// <summary>
        /// 角色通关
        /// </summary>
        public void PlayWinFuc()
        { 
            BDLog.Log(BDLog.Tag_Battle,"打通关了");
            //停止游戏
            GameState.State = GameEnum.END_GAME;

            ((Gameing)(BDFramework.UI.I.GetUI(UIName.Gameing))).PlayerWinOrDefreated(true);
        }

        /// <summary>
        /// 角色通关失败
        /// </summary>
        public void PlayDeaftedFuc()
        { 
            BDLog.Log(BDLog.Tag_Battle,"通关失败");

            GameState.State = GameEnum.SETTLE_GAME;

            ActionCenter.I.Send(ActionName.I.Action_Player_Deafted);
        }

        /// <summary>
        /// Every life change triggers the same shake with the configured time and range, whatever
        /// num and reducenum hold.
        /// </summary>
        public void PlayerLifeDiruce(int num,int reducenum)
        {
            //中抖动
            cameraShake.ShakeFor(CameraShakeTime,CameraShakeRandonArea);
        }

        /// <summary>
        /// Revive respawns both the player and the AI, and returns GameState to START_GAME so play
        /// resumes.
        /// </summary>
        public void PlayerReLife(bool sucess)
        { 
            CreatPlayer();
            CreatEnemyAI();

            GameState.State = GameEnum.START_GAME;
        }
        #endregion


        /// <summary>
        /// Starts at most one widening per call, and each tier only once. Tier 1 covers levels 5–8
        /// and tier 2 covers 9–12, and nothing starts while StageAIMgr.ChangeProp is set. For
        /// example, level 6 with no widening yet sets CompletdeCameraKuozhangLv01, marks
        /// kuozhangState START and asks the camera for Lv_01; a later level 9 does the same for
        /// Lv_02. Jumping straight from level 4 to 10 skips tier 1, because 10 fails the &lt; 9
        /// test.
        /// </summary>
        private void CheckCameraKuozhang()
        {
            if (StageAIMgr.I.ChangeProp)
                return;

            if (!CompletdeCameraKuozhangLv01 && StageAIMgr.I.CurPlayerLv >= 5 && StageAIMgr.I.CurPlayerLv < 9)
            {
                CompletdeCameraKuozhangLv01 = true;
                GameState.kuozhangState = CameraKuozhangState.START;
                testCamera.ChangeCamera(SaidaoChangeLev.Lv_01);

                return;
            }

            if (!CompletdeCameraKuozhangLv02 && StageAIMgr.I.CurPlayerLv >= 9 && StageAIMgr.I.CurPlayerLv <= 12)
            {
                CompletdeCameraKuozhangLv02 = true;
                GameState.kuozhangState = CameraKuozhangState.START;
                testCamera.ChangeCamera(SaidaoChangeLev.Lv_02);

                return;
            }
        }
    }

    /// <summary>
    /// Holds a prop id and its timing fields with no logic of its own. AllProps is a list of these.
    /// </summary>
    public class PropEx
    {
        public int id;
        public float StartTime;
        public float EndTime;
        public float Duation;
        public float ResidueSenconds;
    }
}
