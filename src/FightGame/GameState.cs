using UnityEngine;
using UnityEngine.UI;

namespace FightGame
{
    /// <summary>
    /// Shared global state. Fields hold null or the enum's zero value until other code assigns
    /// them.
    /// </summary>
    public static class GameState
    {
        /// <summary>
        /// 游戏状态枚举
        /// </summary>
        public static GameEnum State;
        /// <summary>
        /// 点击脚本
        /// </summary>
        public static ClickUI m_ClickUI;
        /// <summary>
        /// 玩家输入脚本
        /// </summary>
        public static ShieldPlayerInput m_PlayerInput;

        /// <summary>
        /// 相机扩张状态
        /// </summary>
        public static CameraKuozhangState kuozhangState;
        /// <summary>
        /// 是否看广告复活过
        /// </summary>
        public static ReLifeByVideo reLifeByVideo;
    }
}
