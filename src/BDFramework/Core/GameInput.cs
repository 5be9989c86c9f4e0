/*
 * Turns the first touch into press-down, press-move and press-up callbacks that carry screen
 * coordinates. Awake registers the component as Inputt.I, and Init turns off multi-touch and sets
 * InitCompleted. Update polls touch zero each frame and invokes the matching delegate if one is
 * subscribed.
 */
using UnityEngine;
using System;
using BDFramework.Core.Tools;
using BDFramework.Mgr;
using UnityEngine.Events;
using BDFramework;
using BDFramework.UIFramework;
using FightGame;
using BDFramework.Asset;
using DG.Tweening;
using UnityEngine.UI;
using FightGame.VelsaRia;

namespace BDFramework.Core
{
    /// <summary>
    /// 游戏输入
    /// </summary>
    public class GameInput : MonoBehaviour
    {
        /// <summary>
        /// Init sets this to true, and nothing here resets it.
        /// </summary>
        [HideInInspector]
        public bool InitCompleted;
        public Action<float, float> OnClickEvent;
        public Action<float, float> OnPressDownEvent;
        public Action<float, float> OnPressMoveEvent;
        public Action<float, float> OnPressUpEvent;
        private Vector3 CameraTargetPos;
        private Vector3 currentVelocity;

        private void Awake()
        {
            Inputt.I = this;
        }

        public void Init()
        {
            // With multi-touch off, Unity reports a single touch, so index 0 is the only one read.
            Input.multiTouchEnabled = false;
            InitCompleted = true;
            Debug.Log(">>>>：GameInput Init()");
        }

        public void Update()
        {
            // Stationary and Canceled phases raise no callback, so a cancelled touch never
            // produces a press-up.
            if (Input.touchCount > 0)
            {
                Touch touch = Input.GetTouch(0);
                //手指点击 
                if (touch.phase == TouchPhase.Began)
                {
                    // touch.position is in screen pixels, with the origin at the bottom left.
                    Vector2 VectorPoint = touch.position;
                    if (null != OnPressDownEvent)
                        OnPressDownEvent(VectorPoint.x, VectorPoint.y);

                }
                else if (touch.phase == TouchPhase.Moved)   //手指移动
                {
                    Vector2 VectorPoint = touch.position;
                    if (null != OnPressMoveEvent)
                        OnPressMoveEvent(VectorPoint.x, VectorPoint.y);
                }
                else if (touch.phase == TouchPhase.Ended)   //手指抬起
                {
                    Vector2 VectorPoint = touch.position;
                    if (null != OnPressUpEvent)
                        OnPressUpEvent(VectorPoint.x, VectorPoint.y);
                }
            }
        }
    }
}
