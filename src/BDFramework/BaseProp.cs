using FightGame.AI;
using UnityEngine;

namespace BDFramework
{
    /// <summary>
    /// Base for props. Subclasses implement spawning between two points, movement, the reaction to
    /// a hit from an AI, and removal. Id and BuffTime are plain fields with no checks.
    /// </summary>
    public abstract class BaseProp
    {
        /// <summary>
        /// 对象的唯一Id
        /// </summary>
        public int Id;

        /// <summary>
        /// 持续的时间
        /// </summary>
        public float BuffTime;

        /// <summary>
        /// 当前Prop类型
        /// </summary>
        public PropType mPropType;

        /// <summary>
        /// 生成
        /// </summary>
        /// <param name="startpoint"></param>
        /// <param name="endpoint"></param>
        public abstract void Spown(Vector3 startpoint, Vector3 endpoint);

        /// <summary>
        /// 移动
        /// </summary>
        /// <param name="direction"></param>
        public abstract void Move(Vector3 direction);

        /// <summary>
        /// 被攻击
        /// </summary>
        /// <param name="aI"></param>
        public abstract void BeAttack(BaseAI aI);

        /// <summary>
        /// 消失
        /// </summary>
        public abstract void Dead();

    }

}
