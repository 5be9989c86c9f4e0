using FightGame.AI;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace BDFramework.Core
{
    /// <summary>
    /// 游戏全局管理器
    /// </summary>
    public class GameAPP : MonoBehaviour
    {
        /// <summary>
        /// Awake
        /// </summary>
        void Awake()
        {
            //boot的单例模式
            APP.I = this;
        }

        /// <summary>
        /// Start
        /// </summary>
        void Start()
        {
        }

        /// <summary>
        /// Update
        /// </summary>
        void Update()
        {

        }

        /// <summary>
        /// 初始化完成事件
        /// </summary>
        public void Init()
        {
            // This method only logs. Awake publishes the instance through APP.I, so a second
            // GameAPP would replace the first there.
            Debug.Log(">>>>：GameAPP Init()");
        }

    }
}
