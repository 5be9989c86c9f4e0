/*
 * Turns touch press, drag and release events from Inputt into movement commands for a PlayerAI on
 * a UI panel, and blocks steps that would bring the player too close to a wall. Awake subscribes
 * the three handlers and looks up the panel and the camera's corner helper. Start waits 0.2 s,
 * then builds an upper-right and a lower-left ray origin with four axis directions from corner
 * images, and CheckRayCast measures each corner's distance to the wall layer. Input is handled
 * only between MoveInit and PlayerDead. Each drag sample after the first passes CheckPlayerCanMove
 * before PlayerAI.Move, and MoveStop restores the negative-infinity sentinels.
 */
using System.Collections;
using System.Collections.Generic;
using BDFramework;
using UnityActionCenter;
using UnityEngine;

namespace FightGame
{

    public class InputInGame : MonoBehaviour
    {
        /// <summary>
        /// Must be assigned before Awake, which reads TestCameraFourConners from it; it is also the
        /// camera used to map screen points into the panel's local space.
        /// </summary>
        public Camera mCamera; //  通过相机

        // 移动的位置信息
        private float MoveDis = 0.255f; // 判断帧移动的最小距离
        /// <summary>
        /// Negative infinity here is the "no accepted press" sentinel: BeginMove overwrites it,
        /// MoveStop restores it, and Move checks its x before doing anything.
        /// </summary>
        private Vector2 LastTargetPos = Vector2.negativeInfinity; // 上一次帧记录的位置信息
        private Vector2 CurTargetPos = Vector2.negativeInfinity; //  当前帧记录的位置信息
        private Vector2 LastScreenPos = Vector2.negativeInfinity; // 上一次记录的屏幕位置信息
        /// <summary>
        /// BeginMove sets this to Vector2.zero to flag that the first drag sample has not arrived
        /// yet; Move takes its first-sample branch while it equals zero.
        /// </summary>
        private Vector2 CurScreenPos = Vector2.negativeInfinity; //  当前记录的屏幕位置信息

        private Vector2 MoveDirection = Vector2.negativeInfinity; // 玩家移动方向
        [HideInInspector]
        public Vector3 AttackDirection = Vector3.negativeInfinity;// 方向键使用

        private float TargetHeight = 0.7f;  //   需要跟踪位置模式的高度

        /// <summary>
        /// Every touch point is converted into this panel's local coordinates, so direction and
        /// length are in panel units.
        /// </summary>
        private RectTransform RectF; // 游戏面板位置

        private TestCameraFourConners testCamera; // 测试四个边界
        
        

        //  测试拒绝发射射线
        private RaycastHit2D[] results = new RaycastHit2D[7];
        /// <summary>
        /// Maximum length of every raycast in this class; when nothing on the wall layer lies
        /// within it, the stored distance keeps its earlier value.
        /// </summary>
        private float raydistance = 1500;
        /// <summary>
        /// 2D copies of the 3D corner points and axes, filled by CheckRayCast and reused by
        /// CheckPlayerCanMove for angle comparison.
        /// </summary>
        private Vector2 Orgin_R_UP_V2 = Vector2.zero;
        private Vector2 Orgin_L_Bot_V2 = Vector2.zero;

        private Vector2 R_UP_Dir = Vector2.zero;
        private Vector2 R_Right_Dir = Vector2.zero;

        private Vector2 L_Left_Dir = Vector2.zero;
        private Vector2 L_Bot_Dir = Vector2.zero;

        /// <summary>
        /// Scratch buffer holding the four angles in the order up, right, bottom, left; the index
        /// of the smallest angle picks the axis.
        /// </summary>
        private float[] compare = new float[4];

        private RaycastHit2D[] results2 = new RaycastHit2D[7];

        /// <summary>
        /// Gate for all three input handlers; MoveInit sets it together with mPlayer and PlayerDead
        /// clears both, so mPlayer is non-null whenever this is true.
        /// </summary>
        private bool StartLisPlayerMove = false;

        private FightGame.AI.PlayerAI mPlayer = null;

        /// <summary>
        /// Distance between the two latest touch samples in panel units, passed to PlayerAI.Move.
        /// </summary>
        private float MoveLenth;
        /// <summary>
        /// The upper-right corner point and its right and up axes, set in Start from corner image
        /// 2.
        /// </summary>
        private Vector3 R_UP_StartPoint = Vector3.zero;
        private Vector3 R_UP_RightDir = Vector3.zero;
        private Vector3 R_Up_UpDir = Vector3.zero;

        /// <summary>
        /// The lower-left corner point and its bottom and left axes, set in Start from corner image
        /// 0 by negating that image's up and right.
        /// </summary>
        private Vector3 L_Bot_StartPoint = Vector3.zero;
        private Vector3 L_Bot_BotDir = Vector3.zero;
        private Vector3 L_Bot_LeftDir = Vector3.zero;

        private bool StartMoveBol = false;
        private float CurTime = 0;

        private float LastTime = 0;
        private bool StartCheckStandWalkBol = false;

        private bool movebol = false;

        /// <summary>
        /// OnDestroy removes these same three handlers, so that the Inputt singleton keeps no
        /// reference to this component after it is destroyed.
        /// </summary>
        private void Awake()
        {
            Inputt.I.OnPressDownEvent += BeginMove;
            Inputt.I.OnPressMoveEvent += Move;
            Inputt.I.OnPressUpEvent += MoveStop;

            RectF = GameObject.Find("Canvas/FangkuaiPanel").GetComponent<RectTransform>();

            testCamera = mCamera.GetComponent<TestCameraFourConners>();
            // Replaces the 0.255 field initializer.
            MoveDis = 0.3f;
        }

        RaycastHit2D tempray;
        LayerMask wall;

        /// <summary>
        /// Distance from the corner origins to the first wall hit along each axis, written only by
        /// CheckRayCast; a direction with no hit stays 0.
        /// </summary>
        float UP_Frame_Distance;
        float Bot_Frame_Distance;

        float Left_Frame_Distance;
        float Right_Frame_Distance;

        IEnumerator Start()
        {
            // PlayerDead is unregistered in OnDestroy.
            ActionCenter.I.AddListener(ActionName.I.Action_Player_Dead, this.gameObject, PlayerDead);
            yield return new WaitForSeconds(0.2f);
            // The corner points and axes stay zero during the 0.2 s wait; image 2 supplies the
            // upper-right origin.
            R_UP_StartPoint = testCamera.Images[2].anchoredPosition3D;
            // The same 23.8 offset is added to the player position in Move, so player rays and
            // corner rays start from equally shifted points.
            R_UP_StartPoint.y += 23.8f;
            // Only x and y reach the raycasts; z affects only the gizmo lines.
            R_UP_StartPoint.z = 217;
            R_UP_RightDir = testCamera.Images[2].right;
            R_Up_UpDir = testCamera.Images[2].up;

            L_Bot_StartPoint = testCamera.Images[0].anchoredPosition3D;
            L_Bot_StartPoint.y += 23.8f;
            L_Bot_StartPoint.z = 217;

            L_Bot_BotDir = -testCamera.Images[0].up;
            L_Bot_LeftDir = -testCamera.Images[0].right;
            wall = LayerMask.GetMask("wall");

            // Runs once; the corner reference distances are not recomputed anywhere else in this
            // class.
            CheckRayCast();
        }
        private void OnDestroy()
        {
            Inputt.I.OnPressDownEvent -= BeginMove;
            Inputt.I.OnPressMoveEvent -= Move;
            Inputt.I.OnPressUpEvent -= MoveStop;
            ActionCenter.I.RemoveListener(ActionName.I.Action_Player_Dead, PlayerDead);
        }
        private void Update()
        {


        }

        private void FixedUpdate()
        {
            // In START_GAME with player input ENABLE, this clears StartMoveBol on every physics
            // step; other states leave it untouched.
            if (GameState.State == GameEnum.START_GAME && GameState.m_PlayerInput == ShieldPlayerInput.ENABLE)
            {
                StartMoveBol = false;
                return;
            }



        }

        /// <summary>
        /// Called through ActionCenter; after this, all three input handlers return without
        /// touching the player until MoveInit runs again.
        /// </summary>
        public void PlayerDead()
        {
            StartLisPlayerMove = false;
            mPlayer = null;
        }
        public void PlayerRife()
        {

        }

        /// <summary>
        /// Must run before any press is handled; it also fires StageMgr's playerUserMove event.
        /// </summary>
        public void MoveInit(FightGame.AI.PlayerAI aI)
        {

            StartLisPlayerMove = true;
            mPlayer = aI;
            StageMgr.I.playerUserMove.Invoke();
        }

        private void PlayerMove()
        {

        }

        public bool Canmove { get; private set; }
        public void BeginMove(float x, float y)
        {
            // The UI-click and game-state checks come first, so a press on UI or outside
            // START_GAME leaves the previous touch state as it is.
            if (ClickUI.CLICK == GameState.m_ClickUI)
            {
                return;
            }

            if (GameState.State != GameEnum.START_GAME)
            {
                return;
            }


            if (StartLisPlayerMove)
            {
                LastScreenPos.x = x;
                LastScreenPos.y = y;
                // The press point becomes the first "last" point in panel-local coordinates; Move
                // compares later samples with it.
                RectTransformUtility.ScreenPointToLocalPointInRectangle(RectF, LastScreenPos, mCamera, out LastTargetPos);
                BDFramework.BDLog.Log(BDFramework.BDLog.Tag_Battle, LastTargetPos.x.ToString() + LastTargetPos.y.ToString());
                MoveLenth = 0;
                // Zero flags that no drag sample has been taken since this press.
                CurScreenPos = Vector2.zero;
                CurTime = Time.time;
                LastTime = Time.time;
                movebol = false;
                mPlayer.BeginMove();
            }




        }

        /// <summary>
        /// The first drag after a press only records direction and length and advances the last
        /// point, without moving the player; each later sample is checked and, if allowed, applied.
        /// </summary>
        public void Move(float x, float y)
        {
            if (ClickUI.CLICK == GameState.m_ClickUI)
            {
                return;
            }

            if (GameState.State != GameEnum.START_GAME)
            {
                return;
            }


            // A move with no accepted press (LastTargetPos still at negative infinity) is ignored.
            if (StartLisPlayerMove && !float.IsNegativeInfinity(LastTargetPos.x))
            {

                if (CurScreenPos.Equals(Vector2.zero))
                {
                    CurScreenPos.x = x;
                    CurScreenPos.y = y;
                    RectTransformUtility.ScreenPointToLocalPointInRectangle(RectF, CurScreenPos, mCamera, out CurTargetPos);
                    // Example: last (0,0) and current (3,4) give direction (0.6,0.8) and length 5.
                    MoveDirection = (CurTargetPos - LastTargetPos).normalized;
                    MoveLenth = (CurTargetPos - LastTargetPos).magnitude;


                    StartMoveBol = true;
                    LastTargetPos = CurTargetPos;
                    LastScreenPos = CurScreenPos;
                }
                else
                {
                    CurScreenPos.x = x;
                    CurScreenPos.y = y;
                    RectTransformUtility.ScreenPointToLocalPointInRectangle(RectF, CurScreenPos, mCamera, out CurTargetPos);
                    MoveDirection = (CurTargetPos - LastTargetPos).normalized;
                    MoveLenth = (CurTargetPos - LastTargetPos).magnitude;

                    StartMoveBol = true;
                    // The player's anchored position, raised by the same 23.8 used for the corner
                    // origins, is the start of the wall ray.
                    Vector2 PlayerPos = mPlayer.rtf.anchoredPosition;
                    PlayerPos.y += 23.8f;
                    // A sample equal to the previous one gives a zero direction, which
                    // CheckPlayerCanMove rejects.
                    if (CheckPlayerCanMove(PlayerPos, MoveDirection))
                    {

                        mPlayer.Move(MoveDirection, MoveLenth);
                    }
                    // The last point advances whether or not the step was allowed, so a blocked
                    // step is discarded rather than added to the next one.
                    LastTargetPos = CurTargetPos;
                    LastScreenPos = CurScreenPos;
                }




            }
        }

        /// <summary>
        /// Puts every touch field back to its sentinel or zero and tells the player to stop; a
        /// later Move is then ignored until a new press.
        /// </summary>
        public void MoveStop(float x, float y)
        {
            if (ClickUI.CLICK == GameState.m_ClickUI)
            {
                return;
            }

            if (GameState.State != GameEnum.START_GAME)
            {
                return;
            }

            if (StartLisPlayerMove)
            {
                StartMoveBol = false;
                LastTargetPos = Vector2.negativeInfinity;
                CurTargetPos = Vector2.negativeInfinity;
                LastScreenPos = Vector2.negativeInfinity;
                CurScreenPos = Vector2.negativeInfinity;
                MoveDirection = Vector2.negativeInfinity;
                MoveLenth = 0;
                CurTime = 0;
                LastTime = 0;
                movebol = false;
                StartCheckStandWalkBol = false;
                mPlayer.StopMove();
            }



        }

        /// <summary>
        /// Clears the hit buffer, copies the xy parts of the corner points and axes into the 2D
        /// fields, then casts four rays on the wall layer in depth range -10 to 1000: up and right
        /// from the upper-right origin, left and bottom from the lower-left one. Each hit stores
        /// the distance of the buffer's first entry.
        /// </summary>
        void CheckRayCast()
        {
            ClearRayCast();

            Orgin_R_UP_V2.x = R_UP_StartPoint.x;
            Orgin_R_UP_V2.y = R_UP_StartPoint.y;

            R_UP_Dir.x = R_Up_UpDir.x;
            R_UP_Dir.y = R_Up_UpDir.y;
            R_Right_Dir.x = R_UP_RightDir.x;
            R_Right_Dir.y = R_UP_RightDir.y;

            Orgin_L_Bot_V2.x = L_Bot_StartPoint.x;
            Orgin_L_Bot_V2.y = L_Bot_StartPoint.y;
            L_Left_Dir.x = L_Bot_LeftDir.x;
            L_Left_Dir.y = L_Bot_LeftDir.y;
            L_Bot_Dir.x = L_Bot_BotDir.x;
            L_Bot_Dir.y = L_Bot_BotDir.y;

            if (Physics2D.RaycastNonAlloc(Orgin_R_UP_V2, R_UP_Dir, results, raydistance, wall, -10, 1000f) != 0)
            {
                UP_Frame_Distance = results[0].distance;
            }

            if (Physics2D.RaycastNonAlloc(Orgin_R_UP_V2, R_Right_Dir, results, raydistance, wall, -10, 1000) != 0)
            {
                Right_Frame_Distance = results[0].distance;
            }

            if (Physics2D.RaycastNonAlloc(Orgin_L_Bot_V2, L_Left_Dir, results, raydistance, wall, -10, 1000) != 0)
            {
                Left_Frame_Distance = results[0].distance;
            }
            if (Physics2D.RaycastNonAlloc(Orgin_L_Bot_V2, L_Bot_Dir, results, raydistance, wall, -10, 1000) != 0)
            {
                Bot_Frame_Distance = results[0].distance;
            }





        }

        //  检测玩家是否可以移动
        bool CheckPlayerCanMove(Vector2 playerpos, Vector2 movedir)
        {
            if (movedir.Equals(Vector2.zero))
            {
                return false;
            }
            float angle1 = Vector2.Angle(movedir, R_UP_Dir);
            float angle2 = Vector2.Angle(movedir, R_Right_Dir);
            float angle3 = Vector2.Angle(movedir, L_Bot_Dir);
            float angle4 = Vector2.Angle(movedir, L_Left_Dir);

            // The margin comes from the current level item and depends on the two StageMgr flags;
            // Lv01 false with Lv02 true matches no branch, so the margin from the previous call is
            // kept.
            if (!StageMgr.I.CompletdeCameraKuozhangLv01 && !StageMgr.I.CompletdeCameraKuozhangLv02)
            {
                addup_Bot_Dis = mPlayer.curlevelitem.Frameheight1;
            }
            else if (StageMgr.I.CompletdeCameraKuozhangLv01 && !StageMgr.I.CompletdeCameraKuozhangLv02)
            {
                addup_Bot_Dis = mPlayer.curlevelitem.Frameheight2;
            }
            else if (StageMgr.I.CompletdeCameraKuozhangLv01 && StageMgr.I.CompletdeCameraKuozhangLv02)
            {
                addup_Bot_Dis = mPlayer.curlevelitem.Frameheight3;
            }

            // Example: Frameheight 10 and Imagefactor 1.5 give a left/right margin of 15.
            addright_Left_Dis = addup_Bot_Dis * mPlayer.curlevelitem.Imagefactor;

            // Vector2.Angle returns at most 180, so 800 is replaced by the first angle; the strict
            // comparison gives ties to the earlier axis in the order up, right, bottom, left.
            float minangle = 800;
            int curindex = -1;

            compare[0] = angle1;
            compare[1] = angle2;
            compare[2] = angle3;
            compare[3] = angle4;
            int index = -1;
            foreach (var item in compare)
            {
                index += 1;
                if (minangle > item)
                {
                    minangle = item;
                    curindex = index;
                }
            }


            // Example: up chosen, UP_Frame_Distance 300 and margin 10 give a reference of 310.
            if (curindex == 0)
            {
                raydir = R_UP_Dir;
                canzhaoFrameDistance = (UP_Frame_Distance) + addup_Bot_Dis;
                BDFramework.BDLog.Log(BDFramework.BDLog.Tag_Battle, "最小边 UP" + minangle.ToString());
            }
            else if (curindex == 1)
            {
                raydir = R_Right_Dir;
                canzhaoFrameDistance = (Right_Frame_Distance) + addright_Left_Dis;
                BDFramework.BDLog.Log(BDFramework.BDLog.Tag_Battle, "最小边 Right" + minangle.ToString());
            }
            else if (curindex == 2)
            {
                raydir = L_Bot_Dir;
                canzhaoFrameDistance = (Bot_Frame_Distance) + addup_Bot_Dis;
                BDFramework.BDLog.Log(BDFramework.BDLog.Tag_Battle, "最小边 Bottom" + minangle.ToString());
            }
            else if (curindex == 3)
            {
                raydir = L_Left_Dir;
                canzhaoFrameDistance = (Left_Frame_Distance) + addright_Left_Dis;
                BDFramework.BDLog.Log(BDFramework.BDLog.Tag_Battle, "最小边 Left" + minangle.ToString());
            }

            ClearRayCast2();
            // If this ray hits nothing, curPlayerFrameDistance keeps the value from the previous
            // call.
            if (Physics2D.RaycastNonAlloc(playerpos, raydir, results2, raydistance, wall, -10, 1000f) != 0)
            {
                curPlayerFrameDistance = results2[0].distance;
            }
            // Continuing the example, a player hit at 305 is below 310 and the move is refused; a
            // distance equal to the reference is allowed.
            if (curPlayerFrameDistance < canzhaoFrameDistance)
            {
                BDFramework.BDLog.Log(BDFramework.BDLog.Tag_Battle, "不能位移" + minangle.ToString());
                return false;
            }
            BDFramework.BDLog.Log(BDFramework.BDLog.Tag_Battle, "可以位移" + minangle.ToString());
            return true;

        }

        // 玩家当前
        float curPlayerFrameDistance;

        // 参照物
        float canzhaoFrameDistance;

        /// <summary>
        /// Axis chosen by the latest CheckPlayerCanMove call.
        /// </summary>
        Vector2 raydir = Vector2.zero;
        Vector2 ranorgin = Vector2.zero;
        /// <summary>
        /// Overwrites every slot of the buffer with the default-valued tempray field.
        /// </summary>
        void ClearRayCast()
        {
            for (int i = results.Length - 1; i >= 0; --i)
            {
                results[i] = tempray;
            }
        }

        void ClearRayCast2()
        {
            for (int i = results2.Length - 1; i >= 0; --i)
            {
                results2[i] = tempray2;
            }
        }

        RaycastHit2D tempray2;

        /// <summary>
        /// Margins added to the corner distances: the first for up/bottom, the second for
        /// right/left.
        /// </summary>
        float addup_Bot_Dis;
        float addright_Left_Dis;

        void CheckWalk()
        {



        }

        /// <summary>
        /// Draws 1000-unit lines from the 3D corner points: red for the right and left axes, green
        /// for the up and bottom axes.
        /// </summary>
        public void OnDrawGizmos()
        {
            Gizmos.color = Color.red;
            Gizmos.DrawLine(R_UP_StartPoint, R_UP_StartPoint + R_UP_RightDir * 1000f);
            Gizmos.DrawLine(L_Bot_StartPoint, L_Bot_StartPoint + L_Bot_LeftDir * 1000f);

            Gizmos.color = Color.green;
            Gizmos.DrawLine(R_UP_StartPoint, R_UP_StartPoint + R_Up_UpDir * 1000f);
            Gizmos.DrawLine(L_Bot_StartPoint, L_Bot_StartPoint + L_Bot_BotDir * 1000f);
        }

    }







}
