/*
 * Moves a test object by dragging: each touch point becomes a world point with screen x as x,
 * screen y as z and a fixed height, and each drag sets the normalized direction from the previous
 * point. While a drag is active, Update translates TargetGb along that direction at MoveSpeed
 * units per second in world space. Release stops it and resets every point to its
 * negative-infinity sentinel.
 */
using BDFramework;
using UnityActionCenter;
using UnityEngine;

namespace FightGame
{
    public class InputInGameTest : MonoBehaviour
    {


        /// <summary>
        /// Object moved by Update; when null, nothing moves.
        /// </summary>
        public Transform TargetGb; // 目标物体
        public ConfigurableJoint ConfigGb;
        public CameraMove m_CameraMove;
        // 移动的位置信息

        private float MoveSpeed = 10; // 物体移动速度

        private Vector3 LastTargetPos = Vector3.negativeInfinity; // 上一次帧记录的位置信息
        private Vector3 CurTargetPos = Vector3.negativeInfinity; //  当前帧记录的位置信息
        private Vector2 LastScreenPos = Vector2.negativeInfinity; // 上一次记录的屏幕位置信息
        private Vector2 CurScreenPos = Vector2.negativeInfinity; //  当前记录的屏幕位置信息

        /// <summary>
        /// Negative infinity means no direction yet, and Update skips movement until Move sets one.
        /// </summary>
        private Vector3 MoveDirection = Vector3.negativeInfinity; // 玩家移动方向

        private float TargetHeight = 0.7f;  //   需要跟踪位置模式的高度

        private bool StartMoveBol = false;
        /// <summary>
        /// The same three handlers are removed in OnDestroy.
        /// </summary>
        private void Awake()
        {
            Inputt.I.OnPressDownEvent += BeginMove;
            Inputt.I.OnPressMoveEvent += Move;
            Inputt.I.OnPressUpEvent += MoveStop;
        }

        private void OnDestroy()
        {
            Inputt.I.OnPressDownEvent -= BeginMove;
            Inputt.I.OnPressMoveEvent -= Move;
            Inputt.I.OnPressUpEvent -= MoveStop;
        }

        // Use this for initialization
        void Start()
        {
            MoveSpeed = 15;
            StartMoveBol = false;
        }

        // Update is called once per frame
        void Update()
        {
            // 测试位移
            if (null != TargetGb && StartMoveBol)
            {
                if (MoveDirection.Equals(Vector3.negativeInfinity))
                {
                    return;
                }

                TargetGb.transform.Translate(MoveDirection * Time.deltaTime * MoveSpeed, Space.World);
            }
        }


        public void BeginMove(float x, float y)
        {
            if (ClickUI.CLICK == GameState.m_ClickUI)
            {
                return;
            }
            LastScreenPos.x = x;
            LastScreenPos.y = y;
            // Screen y goes into z, which keeps the motion in the horizontal plane at height
            // TargetHeight.
            LastTargetPos.x = x;
            LastTargetPos.y = TargetHeight;
            LastTargetPos.z = y;

        }

        public void Move(float x, float y)
        {
            // A move with no accepted press (LastTargetPos still at negative infinity) is ignored.
            if (ClickUI.CLICK == GameState.m_ClickUI || float.IsNegativeInfinity(LastTargetPos.x))
            {
                return;
            }

            if (CurScreenPos.Equals(Vector2.zero))
            {
                CurScreenPos.x = x;
                CurScreenPos.y = y;
                CurTargetPos.x = x;
                CurTargetPos.y = TargetHeight;
                CurTargetPos.z = y;
                MoveDirection = (CurTargetPos - LastTargetPos).normalized;
                StartMoveBol = true;
                LastTargetPos = CurTargetPos;
                LastScreenPos = CurScreenPos;
            }
            else
            {
                CurScreenPos.x = x;
                CurScreenPos.y = y;
                CurTargetPos.x = x;
                CurTargetPos.y = TargetHeight;
                CurTargetPos.z = y;

                // A sample at the same point as the last one gives a zero direction and is
                // ignored, so the object keeps moving in the previous direction.
                if (!(CurTargetPos - LastTargetPos).normalized.Equals(Vector3.zero))
                {
                    MoveDirection = (CurTargetPos - LastTargetPos).normalized;
                    if (!MoveDirection.Equals(Vector3.zero))
                    {
                        StartMoveBol = true;
                        LastTargetPos = CurTargetPos;
                        LastScreenPos = CurScreenPos;
                    }

                }



            }

        }

        /// <summary>
        /// Update stops moving the object on its next frame because StartMoveBol is false and the
        /// direction is back at its sentinel.
        /// </summary>
        public void MoveStop(float x, float y)
        {
            if (ClickUI.CLICK == GameState.m_ClickUI)
            {
                return;
            }
            Debug.Log("位移停止");
            StartMoveBol = false;
            LastTargetPos = Vector3.negativeInfinity;
            CurTargetPos = Vector3.negativeInfinity;
            LastScreenPos = Vector2.negativeInfinity;
            CurScreenPos = Vector2.negativeInfinity;

            MoveDirection = Vector3.negativeInfinity;
        }
    }

}
