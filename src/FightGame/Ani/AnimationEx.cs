/*
 * Lets other code fire Animator triggers by name on the AniGb object. Awake caches that Animator,
 * so AniGb must be assigned before Awake runs and PlayAnimation called only after it.
 */
using UnityEngine;

namespace FightGame.Ani
{
    public class AnimationEx :MonoBehaviour
    {
        [HideInInspector]
        public string Run = "Run";
        [HideInInspector]
        public string Dead = "Dead";
        [HideInInspector]
        public string Idle = "Idle";
        [HideInInspector]
        public string Attack = "Attack";

        public GameObject AniGb;
        private Animator animator;

        public Transform RayGb;

        private void Awake()
        {
            animator= AniGb.GetComponent<Animator>();
        }

        public void PlayAnimation (string aniname)
        {
            animator.SetTrigger(aniname);
        }
    }
}
