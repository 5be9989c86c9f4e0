/*
 * Holds the player's save data. Init builds the defaults for a first run. UpdateArchive replaces
 * them with the data deserialised from the saved JSON. SetSaveArchive turns the current data into
 * JSON for BaseArchive.SaveArchive to write under the type's name.
 */
using System;
using System.Collections.Generic;

namespace BDFramework.Core
{
    /// <summary>
    /// 玩家存档
    /// </summary>
    [Archive]
    public class PlayerArchive : BaseArchive
    {
        /// <summary>
        /// 玩家数据
        /// </summary>
        public PlayerData m_PlayerData;

        /// <summary>
        /// 初始化玩家存档
        /// </summary>
        public override void Init()
        {
            //找到200名排名的段位
            int rankidstate = 0;
            // Walks TbRank from the last row backwards. Each zero-score row sets rankidstate to
            // its Rank, and the walk stops once the row before it has a positive score. Scores 50,
            // 20, 0, 0 with ranks 1 to 4 give 4, then 3, then stop, so rankidstate ends as 3.
            for (int j = Config.I.GameTables.TbRank.DataList.Count-1; j >= 0 ; j--)
            {
               if(Config.I.GameTables.TbRank.DataList[j].Score == 0)
                {
                    rankidstate = Config.I.GameTables.TbRank.DataList[j].Rank;
                }
               
                if (Config.I.GameTables.TbRank.DataList[j-1].Score >0)
                {
                   
                    break;
                }

            }

            m_PlayerData = new PlayerData();
            // Random.Range with int arguments excludes the maximum, so the id lies between 10000
            // and 999999.
            m_PlayerData.PlayerId = UnityEngine.Random.Range(10000, 1000000);
            m_PlayerData.PlayerName = string.Format("奥特曼");
            m_PlayerData.PlayGoldNum = 20000;
            m_PlayerData.StageId = 0;
            m_PlayerData.Rankid = rankidstate;
            m_PlayerData.PlayerRankScore = 0;
            m_PlayerData.LifeLvId = 1;
            m_PlayerData.LifeRechargeLvId = 1;
            m_PlayerData.AttackPowerLvId = 1;
            m_PlayerData.PlayerSetSound = false;
            m_PlayerData.PlayerSetvibration = true;
            m_PlayerData.PlayerLuckCount = 1;
            m_PlayerData.PlayerKeys = 2;

            //heros
            m_PlayerData.Heros = new List<HeroData>();
            var hero = new HeroData();
            hero.HeroConfigId = 100;
            m_PlayerData.Heros.Add(hero);
            m_PlayerData.PlayerExperience = 1;
            

            //goods
            m_PlayerData.Skins = new List<SkinData>();
            m_PlayerData.Weapons = new List<WeaponData>();
            m_PlayerData.Goods = new List<GoodsData>();
            //皮肤装备位置
            m_PlayerData.PCS = new PlayerCurrentState();
            m_PlayerData.PCS.SkinID = 1001;
            // The equipped skin and weapon ids match the single weapon and skin added to the owned
            // lists below.
            m_PlayerData.PCS.WeaponID = 1001;
            //武器购买
            var weapon = new WeaponData();
            weapon.WeaponId = 1001;
            m_PlayerData.Weapons.Add(weapon);

            //皮肤购买
            var skin = new SkinData();
            skin.SkinId = 1001;
            m_PlayerData.Skins.Add(skin);

            //玩家最后通关等级
            m_PlayerData.PlayerLevelOpenGame=1;
        }

        /// <summary>
        /// 存档写入到本地
        /// </summary>
        public override void SetSaveArchive()
        {
            m_SaveFile = (LitJson.JsonData)LitJson.JsonMapper.ToJson(m_PlayerData);
            SaveArchive(typeof(PlayerArchive));
        }

        /// <summary>
        /// 更新存档
        /// </summary>
        /// <param name="args"></param>
        public override void UpdateArchive(params object[] args)
        {
            if (null != args && args.Length != 0)
            {
                // The first argument must be the JSON text, and the whole PlayerData is replaced
                // rather than merged. Null or empty args leave the Init defaults in place.
                string json = (string)args[0];
                //data
                m_PlayerData = LitJson.JsonMapper.ToObject<PlayerData>(json);
            }
        }
    }
}
