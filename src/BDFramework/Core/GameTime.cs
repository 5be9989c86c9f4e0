/*
 * Runs countdown timers keyed by integer id and fires their callbacks from Update. AddTimer stores
 * a BDTimer whose start and end times are milliseconds on the BDCurrentTime clock. Each frame,
 * Update scans a copy of the table and fires completion callbacks for due timers; BySecond timers
 * also get a per-second callback about once a second. After the scan, one-shot timers are removed
 * and LoopCountDown timers are re-armed for another full length. Init must run first, because it
 * creates the table and lists, restarts ids and enables the scan.
 */
using UnityEngine;
using UnityEngine.Events;
using System.Collections.Generic;
using BDFramework;






namespace BDFramework.Core
{
    /// <summary>
    ///游戏时间统一调度
    /// </summary>
    public class GameTime : MonoBehaviour
    {

        #region 
        /// <summary>
        /// Holds the last issued id; AddTimer increments it before use, so the first timer after
        /// Init gets 1001.
        /// </summary>
        private int TimeId = 1000;

        /// <summary>
        /// Interval of the shared per-second tick, in seconds.
        /// </summary>
        private float duation = 1f;

        /// <summary>
        /// Active timers by id. AddTimer and ResetLoopTimer write through the indexer, so an
        /// existing id is replaced.
        /// </summary>
        private Dictionary<int, BDTimer> TimeDic;

        /// <summary>
        /// Due timers are collected during a scan and handled after it, so the table is not changed
        /// while it is being walked.
        /// </summary>
        private List<BDTimer> PreRemoves;
        private List<BDTimer> LoopTimers;
        /// <summary>
        /// False until Init runs; while it is false, or while PauseGameBol is true, Update does
        /// nothing.
        /// </summary>
        private bool StartRemarkBol = false;
        private bool PauseGameBol = false;



        /// <summary>
        /// CtTime is the millisecond clock used for due checks. CurTime accumulates Time.deltaTime
        /// for the per-second tick, and LastTime stays 0 after each reset.
        /// </summary>
        double CtTime = 0;
        float LastTime = 0;
        float CurTime = 0;
        #endregion

        private void Awake()
        {
            Timee.I = this;
        }
        private void Start()
        {

        }
        public void Init()
        {
            CreatTimeDic();
            BDCurrentTime.Init();
            TimeId = 1000;
            StartRemarkBol = true;
            PauseGameBol = false;
            Debug.Log(">>>>：GameTime Init()");
        }

        /// <summary>
        /// 统一调度,定时调用（部分适用于轮询）
        /// </summary>
        /// 每秒轮询1次为啥不用InvokeRepeating:
        /// 1、不灵活，每次调用成功之后对应可修改的，而本轮询是每帧轮询一次做调度检测
        /// 2、InvokeRepeating 会造成维护过于繁重，当轮询很多的时候
    
        private void Update()
        {

            // Due timers are collected during the scan and removed or re-armed afterwards. The scan
            // walks a copy, so a callback may add or remove timers; a timer removed during the scan
            // neither fires nor re-arms after that.
            if (StartRemarkBol && !PauseGameBol && null != TimeDic && TimeDic.Count > 0)
            {
                CtTime = BDCurrentTime.GetCurrentTime();//取当前时间
                CurTime += Time.deltaTime;
                // Due checks use the BDCurrentTime wall clock, not scaled game time, whereas the
                // tick below uses Time.deltaTime.
                foreach (var item in new List<KeyValuePair<int, BDTimer>>(TimeDic))
                {
                    var timer = item.Value;
                    // Skips entries that a callback earlier in this scan removed.
                    if (!TimeDic.ContainsKey(item.Key))
                        continue;
                    if (CtTime >= timer.EndTimer)
                    {
                        timer.StartCount = false;
                        // A due BySecond timer gets its final per-second call and then its
                        // completion call.
                        if (timer.mInvokeType == InvokeType.BySecond)//倒数每秒回调一次 时间结束回调一次
                        {
                            ExcuteSecondEvent(timer);
                            ExcuteEvent(timer);
                        }
                        else
                        {
                            ExcuteEvent(timer);
                        }

                        // Any type other than LoopCountDown is removed after the scan; a loop
                        // timer is re-armed only if no callback removed it.
                        if (timer.mTimerType != TimerType.LoopCountDown)
                            PreRemoves.Add(timer);
                        else if (TimeDic.ContainsKey(item.Key))
                            LoopTimers.Add(timer);
                    }
                    else
                    {
                        // All timers share one tick, so a BySecond timer's first per-second call
                        // can come less than a second after it was added.
                        if (CurTime - LastTime >= duation)//倒数每秒回调一次 时间间隔回调
                        {
                            if (timer.mInvokeType == InvokeType.BySecond)
                            {
                                ExcuteSecondEvent(timer);
                            }
                        }
                    }
                }
                // Resetting to 0 drops the overshoot: if CurTime reaches 1.02, the next tick still
                // needs another full second from here.
                if (CurTime - LastTime >= duation)
                    LastTime = CurTime = 0;
                // Loop timers re-arm from the current clock, so time spent past their end is not
                // carried over.
                for (int i = LoopTimers.Count - 1; i >= 0; --i)
                {
                    ResetLoopTimer(LoopTimers[i]);
                }
                LoopTimers.Clear();

                // Removal runs last, so a timer that is due and also removed in the same frame
                // ends up gone.
                for (int i = PreRemoves.Count - 1; i >= 0; --i)
                {
                    RemoveTimer(PreRemoves[i].TimeId);
                }
                PreRemoves.Clear();

            }



        }

        /// <summary>
        /// 添加倒计时定时器
        /// </summary>
        /// <param name="length">定时器时间</param>
        /// <param name="timerType">  //0 倒计时 1 每秒循环回调   2 循环倒计时</param>
        /// <param name="invokeType">  //2时间到之后执行 3倒数每秒回调一次 时间间隔回调 默认 0  </param>
        /// <param name="paramType">  //有无带参 0 无带参 1 有带参 默认 0</param>
        /// <param name="pa2">  //带参...（带参 下面无效）...</param>
        /// <param name="CompletedEvent">  //倒数执行回调</param>
        /// <param name="CompletedPaEvent">  //倒数结束 带参数执行回调</param>
        /// <param name="SecondEvent">  //倒数每秒回调</param>
        /// <param name="SecondPaEvent">  //倒数每秒回调 带参数回调</param>
        /// <returns></returns>
        public int AddTimer(int length,
                                TimerType timerType = TimerType.CountDown,
                                     InvokeType invokeType = InvokeType.Complete,
                                    ParamType paramType = ParamType.None,
                                    object[] pa2 = null,
                                     UnityAction CompletedEvent = null,
                                   UnityAction<object[]> CompletedPaEvent = null,
                                     UnityAction SecondEvent = null,
                                    UnityAction<object> SecondPaEvent = null)
        {
            // length is in seconds and is multiplied in int arithmetic, so it must stay below
            // 2147484. Example: a length of 3 added at clock 5000 gives EndTimer 8000, and the
            // timer fires on the first frame whose clock reads at least 8000.
            TimeId++;
            var startTimer = BDCurrentTime.GetCurrentTime();
            // When pa2 is given, it must hold at least one element: its first element becomes the
            // per-second argument, and the whole array becomes the completion argument.
            BDTimer time = new BDTimer()
            {
                TimeId = TimeId,
                mTimerType = timerType,
                mInvokeType = invokeType,
                mParamType = paramType,
                StartTimer = startTimer,
                EndTimer = length * 1000 + startTimer,
                LenthV = length,
                parameter = pa2 == null ? null : pa2[0],
                parameters = pa2,
                CompletedEvent = CompletedEvent,
                CompletedPaEvent = CompletedPaEvent,
                SecondEvent = SecondEvent,
                SecondPaEvent = SecondPaEvent,
                StartCount = true,
            };
            TimeDic[TimeId] = time;
            return TimeId;
        }
        /// <summary>
        /// Re-arms a loop timer for another full length starting now and writes it back under its
        /// id.
        /// </summary>
        public void ResetLoopTimer(BDTimer B)
        {
            B.StartTimer = BDCurrentTime.GetCurrentTime();
            B.EndTimer = B.LenthV * 1000d + B.StartTimer;
            B.StartCount = true;
            TimeDic[B.TimeId] = B;
        }
        /// <summary>
        /// Unknown ids are ignored.
        /// </summary>
        public void RemoveTimer(int timeId)
        {
            if (null != TimeDic && TimeDic.Count > 0)
            {
                if (TimeDic.ContainsKey(timeId))
                {
                    TimeDic.Remove(timeId);
                }
            }

        }

        /// <summary>
        /// If a callback calls this during Update, loop timers already collected in that scan are
        /// still re-armed and so return to the table.
        /// </summary>
        public void ClearTimer()
        {
            if (null != TimeDic)
            {
                TimeDic.Clear();
            }
        }
        /// <summary>
        /// The delegate matching mParamType must be set: ParamType.Have calls SecondPaEvent with
        /// the first parameter, and any other value calls SecondEvent.
        /// </summary>
        public void ExcuteSecondEvent(BDTimer B)
        {
            if (B.mParamType == ParamType.Have)
                B.SecondPaEvent(B.parameter);
            else
                B.SecondEvent();
        }

        /// <summary>
        /// Completion follows the same rule: Have passes the whole parameters array to
        /// CompletedPaEvent, and any other value calls CompletedEvent.
        /// </summary>
        public void ExcuteEvent(BDTimer B)
        {
            if (B.mParamType == ParamType.Have)
                B.CompletedPaEvent(B.parameters);
            else
                B.CompletedEvent();
        }
        /// <summary>
        /// 生成字典
        /// </summary>
        void CreatTimeDic()
        {
            // Creates a new table, so Init drops any timers added before it.
            TimeDic = new Dictionary<int, BDTimer>();
            PreRemoves = new List<BDTimer>();
            LoopTimers = new List<BDTimer>();
        }

        /// <summary>
        /// 获取游戏时间点
        /// </summary>
        /// <returns></returns>
        public double GetCurTime()
        {
            // Returns milliseconds from BDCurrentTime, the same clock the due checks use.
            return BDCurrentTime.GetCurrentTime();
        }
        public void OnApplicationFocus(bool focus)
        {

        }
        public void OnApplicationPause(bool pause)
        {
        }

        public void OnApplicationQuit()
        {

        }


    }



}
