/*
 * Spins its object every frame by rotateVector degrees per second, scaled by Time.deltaTime,
 * around local or world axes as rotateSpace selects.
 */
using UnityEngine;

namespace EpicToonFX
{
    public class ETFXRotation : MonoBehaviour
    {
        public enum spaceEnum
        {
            Local,
            World
        };

        public spaceEnum rotateSpace;

        [Header("Rotate axises by degrees per second")]
        public Vector3 rotateVector = Vector3.zero;

        private void Start()
        {}

        // Update is called once per frame
        private void Update()
        {
            // For example, rotateVector (0, 90, 0) at 60 fps turns 1.5 degrees per frame, which is
            // a quarter turn each second.
            if (rotateSpace == spaceEnum.Local)
                transform.Rotate(rotateVector * Time.deltaTime);

            if (rotateSpace == spaceEnum.World)
                transform.Rotate(rotateVector * Time.deltaTime, Space.World);
        }
    }
}
