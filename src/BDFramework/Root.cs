namespace BDFramework
{
    /// <summary>
    /// 管理器根目录
    /// </summary>
    public static class World
    {
        /// <summary>
        /// Assignment just replaces the stored reference, so whichever code assigns last decides
        /// the instance every caller sees from then on.
        /// </summary>
        public static BDFramework.Core.GameWorld I
        {
            get;
            set;
        }
    }


    public static class Entry
    {
        public static BDFramework.Core.GameEntry I
        {
            get;
            set;
        }
    }

    public static class Pool
    {
        public static BDFramework.Core.GamePool I
        {
            get;
            set;
        }
    }

    public static class Scenee
    {
        public static BDFramework.Core.GameScene I
        {
            get;
            set;
        }
    }

    /// <summary>
    /// 玩家
    /// </summary>
    public static class Player
    {
        public static BDFramework.Core.GamePlayer I
        {
            get;
            set;
        }
    }
    /// <summary>
    /// 配置
    /// </summary>
    public static class Config
    {
        public static BDFramework.Core.GameConfig I
        {
            get;
            set;
        }
    }
    /// <summary>
    /// SDK
    /// </summary>
    public static class SDK
    {
        public static BDFramework.Core.GameSDK I
        {
            get;
            set;
        }
    }

    /// <summary>
    /// APP
    /// </summary>
    public static class APP
    {
        public static BDFramework.Core.GameAPP I
        {
            get;
            set;
        }
    }

    /// <summary>
    /// Assetbundle管理器
    /// </summary>
    public static class Assett
    {
        /// <summary>
        /// Assett follows the same pattern: a bare get and set with no fallback, so a read before
        /// assignment returns null.
        /// </summary>
        public static BDFramework.Core.GameAsset I
        {
            get;
            set;
        }
    }
    /// <summary>
    /// 输入
    /// </summary>
    public static class Inputt
    {
        public static BDFramework.Core.GameInput I
        {
            get;
            set;
        }
    }
    /// <summary>
    /// 时间
    /// </summary>
    public static class Timee
    {
        public static BDFramework.Core.GameTime I
        {
            get;
            set;
        }
    }


    /// <summary>
    /// 声音
    /// </summary>
    public static class Sound
    {
        public static BDFramework.Core.GameSound I
        {
            get;
            set;
        }
    }

    /// <summary>
    /// UI
    /// </summary>
    public static class UI
    {
        /// <summary>
        /// Unlike ActionCenter.I, this property has no lazy creation, so nothing is built on first
        /// read and a missing assignment only shows up as a null where the value is used.
        /// </summary>
        public static BDFramework.Core.GameUI I
        {
            get;
            set;
        }
    }

    public static class Jsonn
    {
        public static BDFramework.Core.GameJson I
        {
            get;
            set;
        }
    }

    public static class Archive
    {
        public static BDFramework.Core.GameArchive I
        {
            get;
            set;
        }
    }

    public static class Effect
    {
        public static BDFramework.Core.GameEffect I
        {
            get;
            set;
        }
    }
}
