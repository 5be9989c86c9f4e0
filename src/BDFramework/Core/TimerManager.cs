using System;
using UnityEngine;
using DG.Tweening;
using UnityEngine.Events;

namespace BDFramework.Core
{
    public enum TimerType
    {
        CountDown,//倒计时
        CountUp,  //正计时
        LoopCountDown //循环倒计时
    }

    public enum InvokeType
    {
        Complete,
        BySecond,
    }

    public enum ParamType
    {
        None,
        Have
    }

    /// <summary>
    /// BDTimer is a struct, so editing a copy leaves the original unchanged; write it back after
    /// changing it.
    /// </summary>
    public struct BDTimer
    {
        //标识
        public Int32 TimeId;
        //类型
        public TimerType mTimerType;
        //执行类型
        public InvokeType mInvokeType;
        //是否带有参数
        public ParamType mParamType;
        //开始时间
        public Double StartTimer;
        //结束时间
        public Double EndTimer;
        //间隔时间(服务器是s，客户端是毫秒，所以类型是double)
        public Double LenthV;
        //回调参数
        public System.Object parameter;
        /// <summary>
        /// The array type matches CompletedPaEvent; the single object matches SecondPaEvent.
        /// </summary>
        public System.Object[] parameters;
        //事件回调
        public UnityAction CompletedEvent;
        public UnityAction<System.Object[]> CompletedPaEvent;
        public UnityAction SecondEvent;
        public UnityAction<System.Object> SecondPaEvent;
        /// <summary>
        /// A bool field defaults to false.
        /// </summary>
        public Boolean StartCount;
    }

}
