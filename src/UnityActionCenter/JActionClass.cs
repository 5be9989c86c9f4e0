using System;
using UnityEngine;
using UnityEngine.Events;
namespace UnityActionCenter
{
    /// <summary>
    /// 无参action对象
    /// </summary>
    public class UAction :IUAction
    {
        /// <summary>
        /// Owner used only as a liveness check; when it is destroyed the entry is dropped on the
        /// next Send for its key.
        /// </summary>
        public GameObject GObject;
        /// <summary>
        /// 执行的方法
        /// </summary>
        public UnityAction MyAction;
    }
     /// <summary>
     /// T参数的对象
     /// </summary>
     /// <typeparam name="T"></typeparam>
    public class UAction<T> : IUAction
    {
        public GameObject GObject;
        /// <summary>
        /// 执行的方法
        /// </summary>
        public UnityAction<T> MyAction;
    }
    /// <summary>
    /// 有2个参数的Action
    /// </summary>
    /// <typeparam name="T0"></typeparam>
    /// <typeparam name="T1"></typeparam>
    public class UAction<T0, T1> : IUAction
    {
        public GameObject GObject;
        /// <summary>
        /// 执行的方法
        /// </summary>
        public UnityAction<T0 ,T1> MyAction;
    }
    /// <summary>
    /// 有3个参数的Action
    /// </summary>
    /// <typeparam name="T0"></typeparam>
    /// <typeparam name="T1"></typeparam>
    public class UAction<T0, T1, T2> : IUAction
    {
        public GameObject GObject;
        /// <summary>
        /// 执行的方法
        /// </summary>
        public UnityAction<T0, T1,T2> MyAction;
    }
    /// <summary>
    /// 有4个参数的Action
    /// </summary>
    /// <typeparam name="T0"></typeparam>
    /// <typeparam name="T1"></typeparam>
    public class UAction<T0, T1, T2,T3> : IUAction
    {
        public GameObject GObject;
        /// <summary>
        /// 执行的方法
        /// </summary>
        public UnityAction<T0, T1, T2,T3> MyAction;
    }

    //======================返回值

    /// <summary>
    /// 无参FUncAction对象
    /// </summary>
    public class UFunc<TResult> : IUAction
    {
        /// <summary>
        /// Keeps the wrapper alive only through the pool; the GameObject reference itself does not
        /// keep the scene object from being destroyed.
        /// </summary>
        public GameObject GObject;
        /// <summary>
        /// 执行的方法
        /// </summary>
        public event Func<TResult> MyFunc;

        /// <summary>
        /// 代理事件
        /// </summary>
        public TResult CallBack()
        {
            // Throws NullReferenceException if the event has no subscriber; when several funcs are
            // subscribed, only the last one's return value comes back.
            return MyFunc();
        }
    }
    /// <summary>
    /// T参数的对象
    /// </summary>
    /// <typeparam name="T0"></typeparam>
    public class UFunc<T0,TResult> : IUAction
    {
        public GameObject GObject;
        /// <summary>
        /// 执行的方法
        /// </summary>
        public event Func<T0, TResult> MyFunc;

        /// <summary>
        /// 代理事件
        /// </summary>
        public TResult CallBack(T0 arg)
        {
            return MyFunc(arg);
        }
    }
    /// <summary>
    /// 有2个参数的Action
    /// </summary>
    /// <typeparam name="T0"></typeparam>
    /// <typeparam name="T1"></typeparam>
    public class UFunc<T0, T1,TResult> : IUAction
    {
        public GameObject GObject;
        /// <summary>
        /// 执行的方法
        /// </summary>
        public event Func<T0, T1, TResult> MyFunc;

        /// <summary>
        /// 代理事件
        /// </summary>
        public TResult CallBack(T0 arg0, T1 arg1)
        {
            return MyFunc(arg0,arg1);
        }
    }
    /// <summary>
    /// 有3个参数的Action
    /// </summary>
    /// <typeparam name="T0"></typeparam>
    /// <typeparam name="T1"></typeparam>
    public class UFunc<T0, T1, T2,TResult> : IUAction
    {
        public GameObject GObject;
        /// <summary>
        /// 执行的方法
        /// </summary>
        public event Func< T0, T1, T2,TResult> MyFunc;

        /// <summary>
        /// 代理事件
        /// </summary>
        public TResult CallBack(T0 arg0, T1 arg1, T2 arg2)
        {
            return MyFunc(arg0, arg1,arg2);
        }
    }
    /// <summary>
    /// 有4个参数的Action
    /// </summary>
    /// <typeparam name="T0"></typeparam>
    /// <typeparam name="T1"></typeparam>
    public class UFunc<T0, T1, T2,T3,TResult> : IUAction
    {
        public GameObject GObject;
        /// <summary>
        /// 执行的方法
        /// </summary>
        public event Func< T0, T1, T2,T3, TResult> MyFunc;

        /// <summary>
        /// 代理事件
        /// </summary>
        public TResult CallBack(T0 arg0, T1 arg1, T2 arg2, T3 arg3)
        {
            return MyFunc(arg0, arg1, arg2,arg3);
        }
    }
}
