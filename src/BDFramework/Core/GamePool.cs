/*
 * Tracks scene objects for a round: enemies, the player object and traps. StartGame sets the
 * StartGame flag on each trap's Trap component. StopGame destroys every tracked object and starts
 * fresh empty lists. Awake creates the lists and registers the component as Pool.I.
 */
using UnityEngine;
using System.Collections.Generic;
using BDFramework.Core.Tools;
using BDFramework.Mgr;
using UnityEngine.Events;
using BDFramework;
using FightGame;

namespace BDFramework.Core
{
    /// <summary>
    /// 游戏Pool
    /// </summary>
    public class GamePool : MonoBehaviour
    {
        /// <summary>
        /// StopGame skips entries that compare equal to null, including objects Unity has already
        /// destroyed.
        /// </summary>
        [HideInInspector]
        public List<GameObject> Enemys;
        [HideInInspector]
        public GameObject PlayerGb;

        //装载陷阱
        [HideInInspector]
        public List<GameObject> Traps;
        private void Awake()
        {
            Enemys = new List<GameObject>();
            Traps = new List<GameObject>();
            Pool.I = this;
        }
        private void Start()
        {

        }
        private void OnDisable()
        {
            BDLog.Log(BDLog.Tag_Battle, "Pool 回收");
        }
        private void Update()
        {

        }

        public void Init()
        {
            Debug.Log(">>>>：GamePool Init()");
        }
        public void StartGame()
        {
            Debug.Log("收到事件  开始游戏");
            foreach (var item in Traps)
            {
                // Each trap object must carry a Trap component, or GetComponent returns null and
                // this line throws.
                item.GetComponent<Trap>().StartGame = true;
            }
        }
        public void PlayerDead()
        {

        }
        public void StopGame()
        {
            // Walks backwards and destroys each live enemy; Destroy takes effect at the end of the
            // frame, so the objects still exist until then.
            for (int i = Enemys.Count - 1; i >= 0; --i)
            {
                if (null != Enemys[i])
                {
                    GameObject.Destroy(Enemys[i]);
                }

            }
            if (null != Enemys)
                Enemys.Clear();
            if (null != PlayerGb)
            {
                GameObject.Destroy(PlayerGb);
            }
            for (int i = Traps.Count - 1; i >= 0; --i)
            {
                if (null != Traps[i])
                {
                    GameObject.Destroy(Traps[i]);
                }

            }
            if (null != Traps)
                Traps.Clear();

            // Fresh lists replace the cleared ones, so any reference to the old lists held
            // elsewhere sees them empty.
            Traps = new List<GameObject>();
            Enemys = new List<GameObject>();
        }
    }
}
