/*
 * Destroys any game object on the "enemy" or "player" layer on each physics step in which its
 * collider stays inside this object's 3D trigger.
 */
using UnityEngine;


namespace FightGame
{
    //陷阱
    public class Trap : MonoBehaviour
    {
        //击毁出生点的玩家
        public Vector3 SpownPos;

        // 游戏开始了吗
        public bool StartGame;

        // 攻击角色层级 在陷阱中设定 目的是拒绝玩家和怪物移动到陷阱层

        // 根据玩家和怪物的层级进行碰撞监听 检测到这个碰撞的对象 击毁游戏对象

        public LayerMask m_AttackGbLayer;

        private int enemylayer;
        private int playerlayer;

        void Awake()
        {
            // NameToLayer returns -1 for an undefined layer name, and such a name then matches no
            // object.
            enemylayer = LayerMask.NameToLayer("enemy");
            playerlayer = LayerMask.NameToLayer("player");
        }

        // Use this for initialization
        void Start()
        {

        }

        // Update is called once per frame
        void Update()
        {

        }


        /// <summary>
        /// Only 3D colliders reach this callback; Destroy takes effect at the end of the current
        /// frame.
        /// </summary>
        public void OnTriggerStay(Collider collider)
        {
            if (null != collider && null != collider.gameObject)
            {
                if (collider.gameObject.layer == enemylayer || collider.gameObject.layer == playerlayer)
                {
                    Destroy(collider.gameObject);
                }
            }
        }

    }


}
