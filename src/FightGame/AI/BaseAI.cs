using UnityEngine;
using BDFramework.Mgr;
using BDFramework;
using BDFramework.Helper;
using UnityEngine.UI;

namespace FightGame.AI
{
    public class AttackRangeArea
    {
        /// <summary>
        /// 半径
        /// </summary>
        public float AttackRaduis;

    }

    public class SaiDaoData
    {
        public int SaiDaoId;
        public int CameaLv;
        public Vector3 StartPoint;
        public Vector3 EndPoint;
    }


    /// <summary>
    /// Base for every moving thing on the screen; each subclass fills its fields in Init from an
    /// argument array.
    /// </summary>
    public abstract class BaseAI : MonoBehaviour
    {
        public int AIId;

        public int Level;
        /// <summary>
        /// 生命值
        /// </summary>
        public int Life;
        /// <summary>
        /// For enemies this is the experience awarded when eaten; for the player it is the running
        /// total.
        /// </summary>
        public int Exp;
        /// <summary>
        /// ai类型
        /// </summary>
        public AIType m_AIType;
        /// <summary>
        /// ai 逻辑状态
        /// </summary>
        public AILogicState m_AILogicState;
        /// <summary>
        /// 动作状态
        /// </summary>
        public AnimationState AniState;
        /// <summary>
        /// 目标对象
        /// </summary>
        public Transform TargetGb;
        /// <summary>
        /// ai攻击范围
        /// </summary>
        public AttackRangeArea m_AttackRangeArea;

        public SaiDaoData m_SaiDaoData;

        /// <summary>
        /// AI初始化
        /// </summary>
        public abstract void Init(params object[] args);

        /// <summary>
        /// ai出生，获取出生点、结束点
        /// </summary>
        /// <param name="startpoint"></param>
        /// <param name="endpoint"></param>
        public abstract void Spown(Vector3 startpoint, Vector3 endpoint);

        /// <summary>
        /// ai移动接口
        /// </summary>
        public abstract void Move(Vector3 direction);

        /// <summary>
        /// ai受到另一个ai的攻击
        /// </summary>
        /// <param name="aI"></param>
        public abstract void BeAttack(BaseAI aI);

        /// <summary>
        /// ai死亡
        /// </summary>
        public abstract void Dead();

    }
}
