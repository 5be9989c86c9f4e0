using UnityEngine;

namespace FightGame
{
    /// <summary>
    /// Moves SceneCamera on x and z so TargetGb sits at the viewport centre, while the camera
    /// height stays fixed.
    /// </summary>
    public class CameraMove : MonoBehaviour
    {
        public Transform SceneCamera;

        public Transform TargetGb;

        public bool StartCameraMove;

        private bool SetInitBol;

        private float curInit;

        private float lastInit;

        /// <summary>Camera's distance to the ground plane</summary>
        private float CameraYValue = 8.56f;

        /// <summary>Vector3 - used by Vector3.SmoothDamp</summary>
        private Vector3 velocity = Vector3.zero;

        /// <summary>float - lerping speed for camera following</summary>
        private float lerpTime = 0.1f;

        private float duaInit = 0.5f;

        // Use this for initialization
        void Awake()
        {
            // Replaces any inspector value. If no object is named "Main Camera", GetComponent is
            // called on null and throws.
            SceneCamera = GameObject.Find("Main Camera").GetComponent<Transform>();

            // Height is captured once here and kept for every later move.
            CameraYValue = SceneCamera.transform.position.y;

            SetInitBol = false;
        }

        void Start()
        {
        }

        void Update()
        {
            // Follows while StartCameraMove is set, and also for about duaInit seconds after
            // SetInitPos even when it is not.
            if (StartCameraMove || SetInitBol)
            {
                if (null != TargetGb)
                {
                    // Setup values
                    Vector3 gbScreenPos = Camera.main.WorldToViewportPoint(TargetGb.transform.position);
                    // Offset from the world point at screen centre, at the target's depth, to the
                    // target. This uses Camera.main, so SceneCamera should be that camera.
                    Vector3 distanceToGb = TargetGb.transform.position - Camera.main.ViewportToWorldPoint(new Vector3(0.5f, 0.5f, gbScreenPos.z));     // Create a distance between center screen and gb

                    Vector3 distanceToMove = SceneCamera.transform.position + distanceToGb;     // Make a position went to move

                    distanceToMove.y = CameraYValue;     // Make sure y axis is fixed

                    // Skips SmoothDamp once x and z already match; y is never compared.
                    if (distanceToMove.x != SceneCamera.transform.position.x || distanceToMove.z != SceneCamera.transform.position.z)
                        SceneCamera.transform.position = Vector3.SmoothDamp(SceneCamera.transform.position, distanceToMove, ref velocity, lerpTime);     // move the camera to the desired position
                }
            }


            if (SetInitBol)
            {
                curInit += Time.deltaTime;
                // lastInit stays 0 here, so the window ends once curInit passes 0.5s.
                if (curInit - lastInit > duaInit)
                {
                    curInit = lastInit = 0f;
                    SetInitBol = false;
                }
            }
        }

        /// <summary>
        /// Calling this again restarts the follow window from zero.
        /// </summary>
        public void SetInitPos()
        {
            SetInitBol = true;
            curInit = 0f;
            lastInit = 0f;
        }
    }
}
