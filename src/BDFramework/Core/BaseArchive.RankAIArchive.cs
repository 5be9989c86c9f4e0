/*
 * Builds ten placeholder ranking entries around a rank taken from the TbRank table. Init finds
 * rankidstate the same way PlayerArchive does, then fills RankList from table rows around that
 * value. SetSaveArchive writes the list as JSON, and UpdateArchive replaces it wholesale from
 * saved JSON.
 */
using FightGame;
using System.Collections.Generic;
using UnityEngine;

namespace BDFramework.Core
{
    //排行AI
    [Archive]
    public class RankAIArchive : BaseArchive
    {
        /// <summary>
        /// Holds only the entry most recently built in Init; the list that is saved is
        /// m_RankAiList.
        /// </summary>
        public PlayerData m_RankAiData;
        public RankAiDataList m_RankAiList;
        
        public override void Init()
        {
           
            //找到200名排名的段位
            int rankidstate = 0;
            m_RankAiList = new RankAiDataList();
            m_RankAiList.RankList = new List<PlayerData>();
            for (int j = Config.I.GameTables.TbRank.DataList.Count - 1; j >= 0; j--)
            {
                if (Config.I.GameTables.TbRank.DataList[j].Score == 0)
                {
                    rankidstate = Config.I.GameTables.TbRank.DataList[j].Rank;
                }

                if (Config.I.GameTables.TbRank.DataList[j - 1].Score > 0)
                {

                    break;
                }

            }

            //全前5ai
            for (int i= rankidstate+4; i > rankidstate-1 ;i--)
            {
                // This loop uses rankidstate as a row index and covers five rows, from
                // rankidstate+4 down to rankidstate. With rankidstate 10 those are rows 14, 13,
                // 12, 11 and 10.
                m_RankAiData = new PlayerData();
                m_RankAiData.PlayerId = 0;
                // Each entry has PlayerId 0, no gold, a name from RankUI.GenerateSurname, and the
                // Rank and Score copied from its row.
                m_RankAiData.PlayerName = RankUI.GenerateSurname();
                m_RankAiData.PlayGoldNum = 0;
                m_RankAiData.StageId = 0;
                m_RankAiData.Rankid = Config.I.GameTables.TbRank.DataList[i].Rank;
                m_RankAiData.PlayerRankScore = Config.I.GameTables.TbRank.DataList[i].Score;
                //heros
                m_RankAiData.Heros = new List<HeroData>();
                var hero = new HeroData();
                hero.HeroConfigId = 100;
                m_RankAiData.Heros.Add(hero);
                m_RankAiList.RankList.Add(m_RankAiData);
            }
            //后前5ai
            for (int i = rankidstate-2; i > rankidstate -7; i--)
            {
                // The second loop covers five more rows, from rankidstate-2 down to rankidstate-6,
                // so with rankidstate 10 rows 8, 7, 6, 5 and 4 follow. Row rankidstate-1 is not
                // included, and the finished list runs in descending row order.
                m_RankAiData = new PlayerData();
                m_RankAiData.PlayerId = 0;
                m_RankAiData.PlayerName = RankUI.GenerateSurname();
                m_RankAiData.PlayGoldNum = 0;
                m_RankAiData.StageId = 0;
                m_RankAiData.Rankid = Config.I.GameTables.TbRank.DataList[i].Rank;
                m_RankAiData.PlayerRankScore = Config.I.GameTables.TbRank.DataList[i].Score;
                //heros
                m_RankAiData.Heros = new List<HeroData>();
                var hero = new HeroData();
                hero.HeroConfigId = 100;
                m_RankAiData.Heros.Add(hero);
                m_RankAiList.RankList.Add(m_RankAiData);
            }
        }
        
        public override void SetSaveArchive()
        {
            m_SaveFile = (LitJson.JsonData)LitJson.JsonMapper.ToJson(m_RankAiList);
            SaveArchive(typeof(RankAIArchive));
        }

        public override void UpdateArchive(params object[] args)
        {
            if (null != args && args.Length != 0)
            {
                // A null or empty args array keeps the list built by Init.
                string json = (string)args[0];
                //data
                m_RankAiList = LitJson.JsonMapper.ToObject<RankAiDataList>(json);
            }
        }
    }
    /// <summary>
    /// 排行榜历史数据
    /// </summary>
    public class RankAiDataList
    {
        /// <summary>
        /// 数量
        /// </summary>
        public List<PlayerData> RankList;
    }
}
