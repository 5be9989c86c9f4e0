using System.Collections.Generic;

namespace BDFramework.Core
{
    /// <summary>
    /// LitJson saves this field by field under the field names, so renaming a field loses its
    /// stored value. RankAIArchive also uses this class for AI entries and fills only name, rank,
    /// score and heroes.
    /// </summary>
    public class PlayerData
    {
        /// <summary>
        /// 玩家唯一id
        /// </summary>
        public int PlayerId;

        /// <summary>
        /// 玩家名字
        /// </summary>
        public string PlayerName;

        /// <summary>
        /// 玩家金币数量
        /// </summary>
        public int PlayGoldNum;

        /// <summary>
        /// 当前场景
        /// </summary>    
        public int StageId;
    
        /// <summary>
        /// 手游排行id
        /// </summary>
        public int Rankid;


        /// <summary>
        /// 手游排行分数
        /// </summary>
        public int PlayerRankScore;


        /// <summary>
        /// 血量等级
        /// </summary>
        public int LifeLvId;

        /// <summary>
        /// 恢复值等级
        /// </summary>
        public int LifeRechargeLvId;

        /// <summary>
        /// 攻击力等级
        /// </summary>
        public int AttackPowerLvId;

        /// <summary>
        /// 玩家拥有英雄
        /// </summary>
        public List<HeroData> Heros;

        /// <summary>
        /// 玩家拥有皮肤
        /// </summary>
        public List<SkinData> Skins;
        /// <summary>
        /// 玩家拥有道具
        /// </summary>
        public List<GoodsData> Goods;

        /// <summary>
        /// 玩家拥有武器
        /// </summary>
        public List<WeaponData> Weapons;

        /// <summary>
        /// 玩家通关等级
        /// </summary>
        public int PlayerLevelOpenGame;


        /// <summary>
        /// 玩家当前装备状态
        /// </summary>
        public PlayerCurrentState PCS;

        /// <summary>
        /// 玩家是否开启声音
        /// </summary>
        public bool PlayerSetSound;

        /// <summary>
        /// Vibration setting. A new save starts with it true.
        /// </summary>
        public bool PlayerSetvibration;

        /// <summary>
        /// 玩家抽奖次数
        /// </summary>
        public int PlayerLuckCount;

        /// <summary>
        /// 玩家钥匙数量
        /// </summary>
        public int PlayerKeys;

        /// <summary>
        /// 玩家死亡后上次分数记录
        /// </summary>
        public int PlayerBackOneScore;

        /// <summary>
        /// 玩家当前经验值
        /// </summary>
        public float PlayerExperienceValue;

        /// <summary>
        /// 玩家经验值
        /// </summary>
        public int PlayerExperience;

        /// <summary>
        /// 玩家当前等级
        /// </summary>
        public int PlayerLevel;

        /// <summary>
        /// PlayerArchive.Init never sets this, so a new save starts at 0.
        /// </summary>
        public int PlayerEx;

        /// <summary>
        /// 玩家最高分数
        /// </summary>
        public int PLayerHighestScore;

        /// <summary>
        /// 玩家当前连击数
        /// </summary>
        public int PlayerHightCombe;
    }
    /// <summary>
    /// Both the default player and every AI rival own one hero with config id 100.
    /// </summary>
    public class HeroData
    {
        public int HeroConfigId;
    }

    /// <summary>
    /// 皮肤
    /// </summary>
    public class SkinData
    {
        /// <summary>
        /// A new save owns skin 1001 and equips it through PCS.SkinID.
        /// </summary>
        public int SkinId;
    }

    /// <summary>
    /// 武器
    /// </summary>
    public class WeaponData
    {
        /// <summary>
        /// A new save owns weapon 1001 and equips it through PCS.WeaponID.
        /// </summary>
        public int WeaponId;
    }

    /// <summary>
    /// 道具
    /// </summary>
    public class GoodsData
    {
        /// <summary>
        /// The list starts empty. Nothing here keeps GoodsId entries unique.
        /// </summary>
        public int GoodsId;
        public int Count;
    }

    /// <summary>
    /// 玩家当前状态属性
    /// </summary>
    public class PlayerCurrentState
    {
        /// <summary>
        /// 装备的皮肤id
        /// </summary>
        public int SkinID;
        /// <summary>
        /// 皮肤是否装备
        /// </summary>
        public bool IsSkinequip;
        /// <summary>
        /// 装备的武器id
        /// </summary>
        public int WeaponID;
        /// <summary>
        /// 武器是否装备
        /// </summary>
        public bool IsWeaponquip;


    }
}
