/*
 * Caches the object's Animation component in Awake; Init and PlayAnimation have empty bodies, so
 * nothing is played here.
 */
using UnityEngine;

namespace FightGame
{
    /// <summary>
    /// 怪物模型组件文件
    /// </summary>
    public class ModelComponent : MonoBehaviour
    {
        private Animation m_Aniation;
        private string[] m_AnimationName = new string[] { "walk", "Idle_02", "StandToFight", "Fight_01", "dyling", "Header Hit" };

        void Awake()
        {
            m_Aniation = this.GetComponent<Animation>();
        }

        // Use this for initialization
        void Start()
        {

        }

        // Update is called once per frame
        void Update()
        {

        }

        public void Init()
        {

        }

        public void PlayAnimation(AnimationState state)
        {

        }

    }
}
