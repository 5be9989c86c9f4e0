/*
 * Holds the game's configuration tables and the stage list. Awake registers the component as
 * Config.I, and Start builds Tables through LoadByteBuf. Init reads the PlayerArchive, turns every
 * TbStage row into a StageData, marks the stages before the saved StageId as passed and picks
 * CurStage. UpdateNextStage moves on after a win or resets the enemy count after a loss.
 */
using FightGame;
using FightGame.VelsaRia;

using System.Collections.Generic;
using System.Linq;
using UnityEngine;


namespace BDFramework.Core
{
    /// <summary>
    /// 游戏全局配置
    /// </summary>
    public class GameConfig : MonoBehaviour
    {
        public class StageData
        {
            public StageConfig Config;//路径参考Tables.cs
            public bool TongGuan;//是否通过
        }

        /// <summary>
        /// 游戏配置表
        /// </summary>
        [HideInInspector]
        public Tables GameTables;

        /// <summary>
        /// 当前关卡配置
        /// </summary>
        public StageData CurStage;

        /// <summary>
        /// 游戏每个关卡的配置
        /// </summary>
        public Dictionary<int, StageData> GameStages = new Dictionary<int, StageData>();

        /// <summary>
        /// Indexed by position, which equals the stage's id as built in Init, and looked up
        /// directly with StageId.
        /// </summary>
        public List<StageData> AllStages = new List<StageData>();

        void Awake()
        {
            Config.I = this;
        }
        // Start is called before the first frame update
        void Start()
        {
            UnityEngine.Debug.Log(">>>: 加载游戏配置资源文件开始");
            // Init relies on GameTables, so it must run after Start.
            GameTables = new Tables(LoadByteBuf);
            UnityEngine.Debug.Log(">>>: 加载游戏配置资源文件完成！");
        }

        // Update is called once per frame
        void Update()
        {
        }

        /// <summary>
        /// 初始化完成事件
        /// </summary>
        public void Init()
        {
            var count = this.GameTables.TbStage.DataList.Count;

            //所有关卡配置赋值到管理器
            for (int i = 0; i < count; i++)
            {
                // Stage i is read with TbStage.Get(i), so the table keys are expected to run from
                // 0 to count-1 in step with list positions.
                AllStages.Add(new StageData()
                {
                    TongGuan = false,
                    Config = new StageConfig()
                    {
                        id = i,
                        SceneName = GameTables.TbStage.Get(i).Scenename,
                        EnemyNum = GameTables.TbStage.Get(i).Spownainum,
                        GoldNumWin = GameTables.TbStage.Get(i).Stagewin,
                        GoldNumLose = GameTables.TbStage.Get(i).Stagelose,

                        Config = GameTables.TbStage.Get(i),
                    }
                });
            }

            PlayerArchive playerArchive = Archive.I.GetArchive<PlayerArchive>();
            // StageId indexes AllStages directly and must be below the stage count.
            if (playerArchive.m_PlayerData.StageId == 0)
            {
                CurStage = AllStages[playerArchive.m_PlayerData.StageId];
            }
            else
            {
                for (int i = 0; i < playerArchive.m_PlayerData.StageId; i++)
                {
                    // id was set to i when the list was built, so every stage below StageId is
                    // marked; with StageId 3, stages 0, 1 and 2 become passed.
                    if (AllStages[i].Config.id == i)
                    {
                        AllStages[i].TongGuan = true;
                    }
                }
                CurStage = AllStages[playerArchive.m_PlayerData.StageId];
                Debug.Log(">>>>：GameConfig Init()");
            }
                
        }

        /// <summary>
        /// 更新下一关
        /// </summary>
        public void UpdateNextStage(bool win)
        {
            PlayerArchive playerArchive = Archive.I.GetArchive<PlayerArchive>();

            if (win)
            {
                playerArchive.m_PlayerData.StageId++;
                // StageId is capped at 2500: a win at 2500 gives 2501, which is clamped back to
                // 2500, and AllStages then needs at least 2501 entries.
                if (playerArchive.m_PlayerData.StageId > 2500)
                {
                    playerArchive.m_PlayerData.StageId = 2500;
                }
                for (int i = 0; i < playerArchive.m_PlayerData.StageId; i++)
                {
                    if (AllStages[i].Config.id == i)
                    {
                        AllStages[i].TongGuan = true;
                    }
                }
                CurStage = AllStages[playerArchive.m_PlayerData.StageId];
            }
            else
            {
                // After a loss StageId stays the same, and EnemyNum is reset to Spownainum from
                // the table row whose Id matches the current stage.
                CurStage.Config.EnemyNum = GameTables.TbStage.DataList.Where(x => x.Id == CurStage.Config.id).FirstOrDefault().Spownainum;
            }
            
        }

        private static Bright.Serialization.ByteBuf LoadByteBuf(string file)
        {
            // Loads the named TextAsset from Resources/GameConfigData and wraps its bytes.
            return new Bright.Serialization.ByteBuf(Resources.Load<TextAsset>("GameConfigData/" + file).bytes);
        }

    }


    /// <summary>
    /// 配置文件基类
    /// </summary>
    public class BaseConfig
    {
        public int id;
    }
}
