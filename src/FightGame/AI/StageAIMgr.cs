/****************************
 * 场景刷新管理器
 */
using BDFramework;
using BDFramework.Asset;
using FightGame.VelsaRia;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityActionCenter;
using UnityEngine;

namespace FightGame.AI 
{ 
    /// <summary>
    /// Singleton driving a stage through timers checked in Update. Enemy waves, rush waves, prop
    /// pairs, and the double-score, pill and combo windows each run on a counter that grows by
    /// Time.deltaTime. Init must have run first, because it creates the lists, finds the scene
    /// roots and wires the delegates.
    /// </summary>
    public class StageAIMgr :MonoBehaviour
    {
        /*************变量***********/
        //单例
        private static StageAIMgr _i;

        //玩家
        public PlayerAI mPlayer;

        //当前关卡怪物
        public List<EnemyAI> mAllEnemys;

        //隐藏的怪物
        private List<EnemyAI> HideAIs;

        private List<EnemyAI> DesAIs;

        /// <summary>
        /// Filled by OneProp; a prop leaves it through DesOb(PropAI) when it destroys itself.
        /// </summary>
        private List<PropAI> ActiveProps;

        private List<PropAI> DesProps;  

        //行为委托
        public StartCreatStageAI CreatStageAI;
        public StopCreatStageAI StopCreatAI;
        public StartCreatStagePlayerAI StartCreatStagePlayer;
        public PlayerChiDoubleProp playerChiDouble;
        public PlayerChiChangeProp playerChiChangeProp;

        //节点
        private Transform PlayerRoot;
        private Transform SaidaoRoot;
        private Transform EnemyRoot;
        private Transform PropRoot;
        /// <summary>
        /// Parent of every instantiated square (enemy, player and prop), rather than the separate
        /// root transforms found in Init.
        /// </summary>
        private RectTransform CreatRoot;


        private PrefabAsset m_PrefabAsset;
        /// <summary>
        /// The "fangkuai" prefab cloned for every enemy, player and prop.
        /// </summary>
        private GameObject InsOrgin;

        [HideInInspector]
        public SceneLoadHelper LoadHelp;

        

        /// <summary>
        /// Seconds that must pass before the next normal enemy wave.
        /// </summary>
        private float SpownAiDua=3f;
        private float StageDuation=600;
        /// <summary>
        /// Seconds between PlayerMax being called and the stage being won.
        /// </summary>
        private float StagePlayerMaxDuation=10;
        /// <summary>
        /// Seconds between prop pairs.
        /// </summary>
        private float PropDuation=10;


        private float SpownNum=5;

        private float Up_Map_Factor1 = 5f;
        private float Up_Map_Factor2 = 9f;

        /// <summary>
        /// Seconds from the start of one rush to the start of the next.
        /// </summary>
        private float SpownChongchaoCDNum=60;
        private float ShowChongchaoUITittle=55;
        private float SpownChongchaoNum=15;

        /// <summary>
        /// Length in seconds of the combo window opened by ChiCombo.
        /// </summary>
        private float ComboTimeCd=3;

        /// <summary>
        /// Selects both the Gailvchiitem row for each wave and the player's lane and table row.
        /// </summary>
        public int CurPlayerLv=1;

        /// <summary>
        /// Length of a rush in seconds.
        /// </summary>
        private float ZhixuChong=5;
        /// <summary>
        /// Seconds between extra waves during a rush, so a 5 second rush adds roughly ten waves.
        /// </summary>
        private float DuationChao=0.5f;

        private EnemyCreatState m_EnemyCreatState = EnemyCreatState.COMMON;

        /// <summary>
        /// Set in Awake and cleared in OnDisable, so it is null once the object is disabled; the
        /// last instance to wake wins.
        /// </summary>
        public static StageAIMgr I
        {
            get { return _i; }
            set { _i = value; }
        }

        private void Awake()
        {
            _i = this;

        }

        /// <summary>
        /// Pairs with the AddListener in Init so PlayerDead is not called on a disabled manager.
        /// </summary>
        private void OnDisable()
        {
            UnityActionCenter.ActionCenter.I.RemoveListener(ActionName.I.Action_Player_Dead, PlayerDead);
            _i = null;
        }

        /// <summary>
        /// Every frame of START_GAME runs spawning first, then the win countdown, prop spawning,
        /// and finally the three buff timers.
        /// </summary>
        private void Update()
        {
            if(GameState.State == GameEnum.START_GAME)
            {
                UpdateCreatState();
                UpdateMaxLvStageFlow();
                UpdatePropAIState();
                UpdateDoubeleProp();
                UpdateChangeProp();
                UpdateComboChi();
            }
        }


        //初始化
        public void Init()
        {
            // A player death clears every enemy via PlayerDead.
            ActionCenter.I.AddListener(ActionName.I.Action_Player_Dead, this.gameObject, PlayerDead);
            
            //挂载节点
            mAllEnemys = new List<EnemyAI>();
            HideAIs = new List<EnemyAI>();
            DesAIs = new List<EnemyAI>();

            ActiveProps = new List<PropAI>();
            DesProps = new List<PropAI>();
            

            // GameObject.Find returns null when no object has that name, so a missing root makes
            // GetComponent throw here.
            PlayerRoot = GameObject.Find("PlayerRoot").GetComponent<Transform>();
            SaidaoRoot = GameObject.Find("SaiDaoRoot").GetComponent<Transform>();
            EnemyRoot = GameObject.Find("EnemyRoot").GetComponent<Transform>();
            PropRoot = GameObject.Find("PropRoot").GetComponent<Transform>();
            CreatRoot = GameObject.Find("Canvas/FangkuaiPanel").GetComponent<RectTransform>();


            m_PrefabAsset = BDFramework.Assett.I.GetAsset<PrefabAsset>("PrefabAsset");
            // If no prefab entry is named "fangkuai", FirstOrDefault yields null and reading
            // PrefabItemOb throws.
            InsOrgin = m_PrefabAsset.m_Assets.Where(x => x.m_PrefabItemName.Equals("fangkuai")).
                FirstOrDefault().PrefabItemOb;

            //创建委托
            CreatStageAI += CreatEnemyAI;
            StopCreatAI += StopCreatAi;
            StartCreatStagePlayer += CreatPlayerAI;
            playerChiDouble += ChiDouble;
            playerChiChangeProp += ChiChange;


            //获取SceneLoadHelper
            LoadHelp = GameObject.Find("SceneLoadHelper").GetComponent<SceneLoadHelper>();

        }

        /// <summary>
        /// Timer pattern below: each Cur value grows by deltaTime and fires when Cur minus Last
        /// exceeds its duration, then Cur resets to 0. The Last values are only ever set to 0, so
        /// the test amounts to Cur greater than the duration.
        /// </summary>
        bool StartCreatAIBol = false;
        bool StartChongchaoBol = false;
        float CurStageStartTime = 0;
        float CurStageEndTime = 0;
        bool StartStageBol = false;
        bool StagePlayerUPMaxBol = false;
        bool StartCreatPropAI = false;
        float CurPropStartTime = 0;
        float LastPropStartTime = 0;

        //道具双倍相关
        private float CurDoubelTime = 0;
        private float LastDoubelTime = 0;
        private float DoubelDua = 0;
        /// <summary>
        /// Stays true for DoubelDua seconds after ChiDouble.
        /// </summary>
        public bool DoubelProp = false;

        //药丸相关
        private float CurChangeTime = 0;
        private float LastChangelTime = 0;
        private float ChangeDua = 0;
        /// <summary>
        /// Stays true for ChangeDua seconds after ChiChange; UpdateChangeProp restores the player's
        /// form when it ends.
        /// </summary>
        public bool ChangeProp = false;

        //吃道具连击
        public int ComboChi = 0;
        private float CurComboTime = 0;
        private float LastComboTime = 0;
        public bool StartComboChiBol = false;


        //关卡中玩家通过最大多少
        private float CurPlayerMaxTime = 0;
        private float LastPlayerMaxTime = 0;

        float CurChongChaoTime = 0;
     
        private float CurTime = 0f;
        private float LastTime = 0f;


        private float CurZhixuChong = 0f;
        private float LastZhixuChong = 0f;

        private float CurChaoCreat = 0f;
        private float LastChaoCreat = 0f;

        /// <summary>
        /// With the timers at zero, the first normal wave comes just after 3 seconds, the first
        /// prop pair after 10 and the first rush at 60.
        /// </summary>
        private void CreatEnemyAI()
        {
            CurTime = LastTime = CurChongChaoTime= 0f;
            StartCreatAIBol = true;
            m_EnemyCreatState = EnemyCreatState.COMMON;

            CurStageStartTime = LastPropStartTime = 0;
            StartCreatPropAI = true;
        }


        
        /// <summary>
        /// Eating another double prop while one is active restarts the countdown with the new
        /// duration instead of adding to it.
        /// </summary>
        public void ChiDouble(float dua)
        {
            CurDoubelTime = LastDoubelTime=0;
            DoubelDua = dua;
            DoubelProp = true;
        }
        /// <summary>
        /// Forces the player to the table row with Id 12 for ChangeDua seconds.
        /// </summary>
        public void ChiChange(float dua)
        {
            CurChangeTime = LastChangelTime=0;
            ChangeDua = dua;
            ChangeProp = true;

            mPlayer.level=12;
            saidaoitem sd = BDFramework.Config.I.GameTables.TbSaiDao.DataList.Where(x => x.Id == 12).FirstOrDefault();
            mPlayer.UpLevel(mPlayer.level,sd);
        }

        /// <summary>
        /// Opens a fresh ComboTimeCd window and resets the counter to 0.
        /// </summary>
        public void ChiCombo()
        {
            ComboChi = 0;
            StartComboChiBol = true;
            CurComboTime = LastComboTime = 0;
        }

        //一般模式
        void CommonCreat()
        {
            BDLog.Log(BDLog.Tag_Battle, "创建敌人");
            //创建敌人 角色

            Gailvchiitem Gailv = null;
            // Picks the Gailvchiitem row whose Id equals CurPlayerLv; if none matches, Gailv stays
            // null and reading its fields throws.
            foreach (Gailvchiitem k in BDFramework.Config.I.GameTables.TbGailvchi.DataList)
            {
                if (k.Id == CurPlayerLv)
                {
                    Gailv = k;
                    break;
                }
            }

            // Each wave draws TimesA enemies from PoolA and then TimesB from PoolB; for example
            // TimesA 2 and TimesB 1 give three enemies, each with its own randomly drawn level and
            // lane.
            var timesA = Gailv.TimesA;
            var timesB = Gailv.TimesB;
            //先执行A池中的
            for (int i = 0; i < timesA; i++)
            {
                var ce = ComputeGailv(Gailv.PoolA);
                SaidaoEx sa = GetSaidaoData(ce);
                var w = InsAI(ce, sa);
                // InsAI always adds an EnemyAI component, so this cast holds.
                mAllEnemys.Add((EnemyAI)w);
            }
            //执行B池中的
            for (int i = 0; i < timesB; i++)
            {
                var ce = ComputeGailv(Gailv.PoolB);
                SaidaoEx sa = GetSaidaoData(ce);
                var w = InsAI(ce, sa);
                mAllEnemys.Add((EnemyAI)w);
            }
        }
        
        //冲潮模式
        void ChongchaoCreat()
        {
            // A rush wave is a normal wave plus the rush banner, and ShowChongchao(true) is called
            // again on every rush wave. GetUI's result must be a Gameing, or the cast throws.
            CommonCreat();
            ((Gameing)(BDFramework.UI.I.GetUI(BDFramework.Core.UIName.Gameing))).ShowChongchao(true);
        }

        void StopCreatAi()
        {

        }


        void CreatPlayerAI()
        {
            BDLog.Log(BDLog.Tag_Battle, "创建角色");
            // The same level picks both the lane and the table row, and the new player replaces
            // any earlier reference in mPlayer.
            SaidaoEx sa = GetSaidaoDataOfPlayer(CurPlayerLv, true);
            mPlayer = InsPlayerAI(CurPlayerLv, sa);
        }

        public void AAttackB(PlayerAI a , BaseAI b)
        {
            a.BeAttack(b);
        }

        public void PlayerChiProp(PlayerAI a,PropAI b)
        {
            a.ChiProp(b);
        }

        public void PlayerDead()
        {
            ClearAllEnemy();
        }

        public void EnemyAllDead()
        {
        }
        
        private void SetSaidao()
        {

        }

        /// <summary>
        /// Walks from the end, so entries removed from mAllEnemys during the walk, for instance
        /// through DesOb, do not shift the indices still to visit.
        /// </summary>
        private void ClearAllEnemy()
        {
            if (mAllEnemys != null && mAllEnemys.Count > 0)
            {
                for (int i = mAllEnemys.Count - 1; i >= 0; i--)
                {
                    var o = mAllEnemys[i];
                    if (null != o)
                    {
                        o.DestroySelf();
                    }
                }
            }
        }

        /// <summary>
        /// Calling it again restarts the countdown.
        /// </summary>
        public void PlayerMax()
        {
            StagePlayerUPMaxBol = true;
            CurPlayerMaxTime = LastPlayerMaxTime = 0;
        }

        private void UpdateMaxLvStageFlow()
        {
           if( StagePlayerUPMaxBol)
            {
                CurPlayerMaxTime += Time.deltaTime;
                // Once the countdown passes, the stage is reported as won before the player is
                // killed and the enemies are cleared.
                if(CurPlayerMaxTime-LastPlayerMaxTime> StagePlayerMaxDuation)
                {
                    CurPlayerMaxTime = 0;
                    StagePlayerUPMaxBol = false;

                    StageMgr.I.playerWin();
                    mPlayer.Dead();
                    ClearAllEnemy();
                }
            }
        }


        /// <summary>
        /// Maps a TbGailv row to a level 1 to 12 by cumulative weights. Random.Range(1, 100) yields
        /// 1 to 99, and levels with weight 0 are skipped. Example with Lv1=30, Lv2=0, Lv3=70: a
        /// grade of 45 passes Lv1 (30), skips Lv2 and stops at Lv3, whose running total is 100. A
        /// grade above every total falls through to 1. If no row matches the id, gailvdata stays
        /// null and the first field read throws.
        /// </summary>
        int ComputeGailv(int id)
        {
            //生成随机数
            int grade = UnityEngine.Random.Range(1, 100);
            //获取该关卡概率等级表的配置
            Gailvitem gailvdata = null;
     
            foreach (Gailvitem k in BDFramework.Config.I.GameTables.TbGailv.DataList)
            {
                if (k.Id == id)
                {
                    gailvdata = k;
                    break;
                }
            }
            int re = 0;
            if (gailvdata.Lv1 != 0)
            {
                re += gailvdata.Lv1;
                if (grade <= gailvdata.Lv1)
                {
                    return 1;
                }
            }
            if (gailvdata.Lv2 != 0)
            {
                re += gailvdata.Lv2;
                if (grade <= re)
                {
                    return 2;
                }
            }
            if (gailvdata.Lv3 != 0)
            {
                re += gailvdata.Lv3;
                if (grade <= re)
                {
                    return 3;
                }
            }
            if (gailvdata.Lv4 != 0)
            {
                re += gailvdata.Lv4;
                if (grade <= re)
                {
                    return 4;
                }
            }
            if (gailvdata.Lv5 != 0)
            {
                re += gailvdata.Lv5;
                if (grade <= re)
                {
                    return 5;
                }
            }
            if (gailvdata.Lv6 != 0)
            {
                re += gailvdata.Lv6;
                if (grade <= re)
                {
                    return 6;
                }
            }
            if (gailvdata.Lv7 != 0)
            {
                re += gailvdata.Lv7;
                if (grade <= re)
                {
                    return 7;
                }
            }
            if (gailvdata.Lv8 != 0)
            {
                re += gailvdata.Lv8;
                if (grade <= re)
                {
                    return 8;
                }
            }
            if (gailvdata.Lv9 != 0)
            {
                re += gailvdata.Lv9;
                if (grade <= re)
                {
                    return 9;
                }
            }
            if (gailvdata.Lv10 != 0)
            {
                re += gailvdata.Lv10;
                if (grade <= re)
                {
                    return 10;
                }
            }
            if (gailvdata.Lv11 != 0)
            {
                re += gailvdata.Lv11;
                if (grade <= re)
                {
                    return 11;
                }
            }
            if (gailvdata.Lv12 != 0)
            {
                re += gailvdata.Lv12;
                if (grade <= re)
                {
                    return 12;
                }
            }
            return 1;
        }

        //根据关卡获取随机敌人的ID
        int GetRandomEnemyID()
        {
            return 1;
        }

        //获得该ID对应的挪亚方舟的背景
        SaidaoEx GetSaidaoData(int enemyid)
        {
            return SaiDaoMgr.I.GetSaidao(enemyid);
        }

        SaidaoEx GetSaidaoDataOfPlayer(int enemyid,bool isplayer)
        {
            return SaiDaoMgr.I.GetSaidaoOfPlayer(enemyid, isplayer);
        }
        /// <summary>
        /// 实例化AI
        /// </summary>
        /// <param name="enemyid"></param>
        /// <param name="ex"></param>
        /// <returns></returns>
        BaseAI InsAI(int enemyid, SaidaoEx ex)
        {
            // The enemy, player and prop builders all share this shape. They clone the prefab
            // under CreatRoot, add the component, and find the TbSaiDao row by Id. The icon list
            // is then looked up by the row's Prefabname. A missing row throws a
            // NullReferenceException and a missing Prefabname key throws a KeyNotFoundException.
            GameObject x = GameObject.Instantiate(InsOrgin,CreatRoot);
            var c = x.AddComponent<EnemyAI>();

            var sd = BDFramework.Config.I.GameTables.TbSaiDao.DataList.Where(i => i.Id == enemyid).FirstOrDefault();
            List<EnemySprite> enemyIcons = LoadHelp.EnemyIcons.EnemyIcons[sd.Prefabname];

            c.Init(enemyid, ex, x, sd, enemyIcons);

            return c;
        }

        PlayerAI InsPlayerAI(int playid,SaidaoEx ex)
        {
            GameObject x = GameObject.Instantiate(InsOrgin,CreatRoot);
            var c = x.AddComponent<PlayerAI>();

            var sd = BDFramework.Config.I.GameTables.TbSaiDao.DataList.Where(i => i.Id == playid).FirstOrDefault();
            List<EnemySprite> enemyIcons = LoadHelp.EnemyIcons.EnemyIcons[sd.Prefabname];

            c.Init(playid, ex, x, sd, enemyIcons);

            return c;
        }

        /// <summary>
        /// 刷新Prop
        /// </summary>
        /// <param name="enemyid"></param>
        /// <param name="ex"></param>
        /// <returns></returns>
        PropAI InsPropAI(int enemyid,SaidaoEx ex,SaidaoEx sx,bool ads)
        {
            GameObject x = GameObject.Instantiate(InsOrgin,CreatRoot);
            var c = x.AddComponent<PropAI>();

            var sd = BDFramework.Config.I.GameTables.TbSaiDao.DataList.Where(i => i.Id == enemyid).FirstOrDefault();
            List<EnemySprite> enemyIcons = LoadHelp.EnemyIcons.EnemyIcons[sd.Prefabname];

            // The extra lane and ads flag land at indices 5 and 6, where PropAI.Init reads them.
            c.Init(enemyid, ex, x, sd, enemyIcons,sx,ads);

            return c;
        }

        private void UpdatePropAIState()
        {
            if (StartCreatPropAI )
            {
                
                CurStageStartTime += Time.deltaTime;
                // The counter resets even when the camera state blocks spawning, so a skipped pair
                // is not retried until a full interval has passed again.
                if (CurStageStartTime - LastPropStartTime > PropDuation)
                {
                    CurStageStartTime = 0;
                    
                    if (GameState.kuozhangState == CameraKuozhangState.NONE)
                    {
                        // Each firing adds two props, one flagged for ads and one not.
                        OneProp(true);
                        OneProp(false);
                      
                    }
                }
            }
        }

        private void UpdateDoubeleProp()
        {
            if(DoubelProp)
            {
                CurDoubelTime += Time.deltaTime;
                // Only clears the flag; any score effect is applied by whoever reads DoubelProp.
                if(CurDoubelTime-LastDoubelTime> DoubelDua)
                {
                    CurDoubelTime = 0;
                    DoubelProp = false;
                }
            }
        }
        //药丸持续时间
        private void UpdateChangeProp()
        {
            if (ChangeProp)
            {
                CurChangeTime += Time.deltaTime;
                if (CurChangeTime - LastChangelTime > ChangeDua)
                {
                    CurChangeTime = 0;
                    ChangeProp = false;
                    // Scans rows from last to first and restores the first whose Leveluprequire
                    // the player's Exp reaches, so the table must be ordered by rising
                    // requirement; if none qualifies the player keeps the forced form.
                    for(int i= BDFramework.Config.I.GameTables.TbSaiDao.DataList.Count-1;i>=0;i--)
                    {
                        var o= BDFramework.Config.I.GameTables.TbSaiDao.DataList[i];
                        if (mPlayer.Exp >= o.Leveluprequire)
                        {
                            mPlayer.level = o.Id;
                            // StageMgr is told of the new level before the player's form is
                            // rebuilt, and return stops after the first qualifying row.
                            StageMgr.I.playerLvChange(mPlayer.level);
                            mPlayer.UpLevel(mPlayer.level, o);
                            BDLog.Log(BDLog.Tag_Battle, "角色药丸道具结束，变身回去");
                            return;
                        }
                    }
                }
            }
        }

        private void UpdateComboChi()
        {
            if(StartComboChiBol)
            {
                CurComboTime += Time.deltaTime;
                // The combo window lasts just over 3 seconds from ChiCombo, after which
                // StartComboChiBol goes false.
                if(CurComboTime-LastComboTime> ComboTimeCd)
                {
                    CurComboTime = 0;
                    StartComboChiBol = false;
                }
            }    
        }

        private void UpdateCreatState()
        {
            if (StartCreatAIBol)
            {
                // CurChongChaoTime counts the gap between rushes; CurZhixuChong the length of a rush.
                CurTime += Time.deltaTime;
                CurChongChaoTime += Time.deltaTime;
                // Normal waves keep running during a rush, so a rush adds waves on top of them.
                OneComon();
                if (StartChongchaoBol)
                {
                    CurZhixuChong += Time.deltaTime;
                    // The rush ends once CurZhixuChong exceeds 5 seconds.
                    if (CurZhixuChong-LastZhixuChong > ZhixuChong)
                    {
                        StartChongchaoBol = false;
                    }
                    // Still runs in the frame the rush is flagged to end, so one more rush wave
                    // can spawn then.
                    OneChao();        
                }
                // CurChongChaoTime keeps counting during a rush, so the next rush begins 60
                // seconds after the previous one started, not after it ended.
                if (CurChongChaoTime >= SpownChongchaoCDNum)
                {
                    CurChongChaoTime = 0;
                    StartChongchaoBol = true;
                    CurZhixuChong = LastZhixuChong = 0;

                }
            }
        }

        void OneComon()
        {
            if (CurTime - LastTime > SpownAiDua)
            {
                // Reset before the camera check, so a wave blocked by the camera is skipped for
                // the whole interval.
                CurTime = 0;
                if (GameState.kuozhangState == CameraKuozhangState.NONE)
                {
                    CommonCreat();
                }
            }
        }

        void OneChao()
        {
            // Reset only when it fires, so any remainder below 0.5 s carries over into the next
            // rush.
            CurChaoCreat += Time.deltaTime;
            if (CurChaoCreat - LastChaoCreat > DuationChao)
            {
                CurChaoCreat = 0;
                if (GameState.kuozhangState == CameraKuozhangState.NONE)
                {
                    ChongchaoCreat();
                    BDFramework.Sound.I.PlaySound("Insecttide");
                }
            }
        }

        void OneProp(bool ads)
        {
            BDLog.Log(BDLog.Tag_Battle, "创建敌人");
            // Props always use the row and lanes for id 3.
            int randomEnemyID = 3;
            SaidaoEx saidaodata = GetSaidaoData(randomEnemyID);
            SaidaoEx saidaodata1 = GetSaidaoData(randomEnemyID);

            // The first lane record gives the prop its starting point and the second its end
            // point.
            var k = InsPropAI(randomEnemyID, saidaodata,saidaodata1,ads);
            ActiveProps.Add(k);
        }

        /// <summary>
        /// Hands every enemy to the player's ChiChongzi, walking backward so removals from
        /// mAllEnemys during the walk do not skip entries; mPlayer must already exist.
        /// </summary>
        public void KillAllEnemy()
        {
            for(int i= mAllEnemys.Count-1;i>=0;i--)    
            {
                mPlayer.ChiChongzi(mAllEnemys[i]);
            }
        }

        public void DesOb(EnemyAI e)
        {
            // List.Remove returns false rather than throwing when the enemy is already gone.
            mAllEnemys.Remove(e);
        }

        public void DesOb(PlayerAI e)
        {

        }

        public void DesOb(PropAI e)
        {
            ActiveProps.Remove(e);
        }

        public enum EnemyCreatState 
        {
            COMMON,
            CHONG_CHAO,
        }
    }
}
