/*
 * Keeps a string-keyed registry of listeners and calls them by key. Each AddListener or
 * AddResultListener overload wraps a delegate together with a GameObject into a UAction or UFunc
 * object and appends it to that key's list in SenderPool. Send and SendResult walk the list, call
 * only entries whose runtime type exactly matches the overload's type arguments, and drop entries
 * whose GameObject now compares equal to null. Init must run before any add or remove call,
 * because those use SenderPool without a null check, while Send and SendResult return early when
 * it is null.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;


namespace UnityActionCenter
{
    /// <summary>
    /// 游戏中的委托模式类，方便类之间交互传值用
    /// 键是参数--值是方法
    /// </summary>
    public class ActionCenter
    {
        #region 类方法

        /// <summary>
        /// 初始化
        /// </summary>
        public void Init()
        {
            // This replaces any existing dictionary, so calling Init again discards every
            // registered listener; until it runs, SenderPool is null and AddListener or
            // RemoveListener throw a NullReferenceException.
            SenderPool = new Dictionary<string, List<IUAction>>();
            Debug.Log(">>>>：ActionCenter Init()");
        }

        /// <summary>
        /// 清楚所有事件
        /// </summary>
        public void Clear()
        {
            // Unlike Init, this keeps the dictionary itself, so listeners can be added again right
            // away; before Init it does nothing.
            if (null != SenderPool)
            {
                SenderPool.Clear();
            }
        }

        #endregion

        #region 添加监听

       
        /// <summary>
        /// 添加监听
        /// </summary>
        /// <param name="key">对应的key </param>
        /// <param name="gb">Gameobect 用于检查对象时候销毁</param>
        /// <param name="action">添加方法</param>
        public void AddListener(string key, GameObject gb, UnityAction action)
        {
            // The GameObject is kept only as a liveness marker: Send never passes it to the
            // action, it only checks whether it compares equal to null. A null gb therefore makes
            // the entry get dropped on the first Send to its key without ever being called.
            UAction uAction = new UAction();
            uAction.GObject = gb;
            uAction.MyAction = action;
            AddListenerToPool(key, uAction);
        }

        /// <summary>
        /// 添加监听
        /// </summary>
        /// <param name="key">对应的key </param>
        /// <param name="gb">Gameobect 用于检查对象时候销毁</param>
        /// <param name="action">添加方法</param>
        public void AddListener<T>(string key, GameObject gb, UnityAction<T> action)
        {
            // The type argument decides which Send reaches this entry, because Send matches by
            // exact runtime type: AddListener<int>("k", gb, f) is called by Send("k", 5), where T
            // is inferred as int, but not by Send<long>("k", 5) or Send<object>("k", 5).
            UAction<T> uAction = new UAction<T>();
            uAction.GObject = gb;
            uAction.MyAction = action;
            AddListenerToPool(key, uAction);
        }

        /// <summary>
        /// 添加监听
        /// </summary>
        /// <param name="key">对应的key </param>
        /// <param name="gb">Gameobect 用于检查对象时候销毁</param>
        /// <param name="action">添加方法</param>
        public void AddListener<T0, T1>(string key, GameObject gb, UnityAction<T0, T1> action)
        {
            // Argument order is part of the match, so a listener added for <int, string> is
            // skipped by Send<string, int> on the same key.
            UAction<T0, T1> uAction = new UAction<T0, T1>();
            uAction.GObject = gb;
            uAction.MyAction = action;
            AddListenerToPool(key, uAction);
        }

        /// <summary>
        /// 添加监听
        /// </summary>
        /// <param name="key">对应的key </param>
        /// <param name="gb">Gameobect 用于检查对象时候销毁</param>
        /// <param name="action">添加方法</param>
        public void AddListener<T0, T1, T2>(string key, GameObject gb, UnityAction<T0, T1, T2> action)
        {
            // Three-argument listeners live in the same per-key list as every other kind; only
            // Send<T0, T1, T2> with these exact types reaches them.
            UAction<T0, T1, T2> uAction = new UAction<T0, T1, T2>();
            uAction.GObject = gb;
            uAction.MyAction = action;
            AddListenerToPool(key, uAction);
        }

        /// <summary>
        /// 添加监听
        /// </summary>
        /// <param name="key">对应的key </param>
        /// <param name="gb">Gameobect 用于检查对象时候销毁</param>
        /// <param name="action">添加方法</param>
        public void AddListener<T0, T1, T2, T3>(string key, GameObject gb, UnityAction<T0, T1, T2, T3> action)
        {
            // Four arguments is the largest arity these overloads handle; a listener needing more
            // has no matching Send.
            UAction<T0, T1, T2, T3> uAction = new UAction<T0, T1, T2, T3>();
            uAction.GObject = gb;
            uAction.MyAction = action;
            AddListenerToPool(key, uAction);
        }
        /// <summary>
        /// 添加监听
        /// </summary>
        /// <param name="key">对应的key </param>
        /// <param name="gb">Gameobect 用于检查对象时候销毁</param>
        /// <param name="func">添加方法</param>
        public UFunc<TResult> AddResultListener<TResult>(string key, GameObject gb, Func<TResult> func)
        {
            // MyFunc is an event, so from outside UFunc it can only be attached with +=; because
            // the wrapper is brand new, it holds exactly this one func.
            UFunc<TResult> uFunc = new UFunc<TResult>();
            uFunc.GObject = gb;
            uFunc.MyFunc += func;
            AddResultListenerToPool(key, uFunc);
            // A caller that discards this return value cannot remove the entry later except by
            // destroying its GameObject, or by Clear or Init.
            return uFunc;
        }
        /// <summary>
        /// 添加监听
        /// </summary>
        /// <param name="key">对应的key </param>
        /// <param name="gb">Gameobect 用于检查对象时候销毁</param>
        /// <param name="func">添加方法</param>
        public UFunc<T0, TResult> AddResultListener<T0, TResult>(string key, GameObject gb, Func<T0, TResult> func)
        {
            // Result listeners share keys and lists with plain listeners; a key can hold both
            // kinds, and Send skips UFunc entries while SendResult skips UAction entries because
            // of the exact type checks.
            UFunc<T0, TResult> uFunc = new UFunc<T0, TResult>();
            uFunc.GObject = gb;
            uFunc.MyFunc += func;
            AddResultListenerToPool(key, uFunc);
            return uFunc;
        }
        /// <summary>
        /// 添加监听
        /// </summary>
        /// <param name="key">对应的key </param>
        /// <param name="gb">Gameobect 用于检查对象时候销毁</param>
        /// <param name="func">添加方法</param>
        public UFunc<T0, T1, TResult> AddResultListener<T0, T1, TResult>(string key, GameObject gb, Func<T0, T1, TResult> func)
        {
            // The TResult argument is part of the match as well, so a func registered with TResult
            // int is not reached by SendResult<..., long> on the same key.
            UFunc<T0, T1, TResult> uFunc = new UFunc<T0, T1, TResult>();
            uFunc.GObject = gb;
            uFunc.MyFunc += func;
            AddResultListenerToPool(key, uFunc);
            return uFunc;
        }
        /// <summary>
        /// 添加监听
        /// </summary>
        /// <param name="key">对应的key </param>
        /// <param name="gb">Gameobect 用于检查对象时候销毁</param>
        /// <param name="func">添加方法</param>
        public UFunc<T0, T1, T2, TResult> AddResultListener<T0, T1, T2, TResult>(string key, GameObject gb, Func<T0, T1, T2, TResult> func)
        {
            // The returned UFunc<T0, T1, T2, TResult> is the value to pass to the matching
            // RemoveListener overload.
            UFunc<T0, T1, T2, TResult> uFunc = new UFunc<T0, T1, T2, TResult>();
            uFunc.GObject = gb;
            uFunc.MyFunc += func;
            AddResultListenerToPool(key, uFunc);
            return uFunc;
        }
        /// <summary>
        /// 添加监听
        /// </summary>
        /// <param name="key">对应的key </param>
        /// <param name="gb">Gameobect 用于检查对象时候销毁</param>
        /// <param name="func">添加方法</param>
        public UFunc<T0, T1, T2, T3, TResult> AddResultListener<T0, T1, T2, T3, TResult>(string key, GameObject gb, Func<T0, T1, T2, T3, TResult> func)
        {
            // Same pattern for four arguments plus a result, the largest arity the result
            // overloads handle.
            UFunc<T0, T1, T2, T3, TResult> uFunc = new UFunc<T0, T1, T2, T3, TResult>();
            uFunc.GObject = gb;
            uFunc.MyFunc += func;
            AddResultListenerToPool(key, uFunc);
            return uFunc;
        }

        /// <summary>
        /// 添加result回调
        /// </summary>
        /// <param name="key"></param>
        /// <param name="uAction"></param>
        private void AddResultListenerToPool<T0, T1, T2, T3, TResult>(string key, UFunc<T0, T1, T2, T3, TResult> uAction)
        {
            // Appends to the end of the key's list, so SendResult calls entries in registration
            // order; adding the same func twice creates two wrappers, and both are called.
            if (SenderPool.ContainsKey(key))
            {

                SenderPool[key].Add(uAction);
            }
            else
            {
                List<IUAction> uActionList = new List<IUAction>();
                uActionList.Add(uAction);
                SenderPool[key] = uActionList;
            }
        }
        /// <summary>
        /// 添加result回调
        /// </summary>
        /// <param name="key"></param>
        /// <param name="uAction"></param>
        private void AddResultListenerToPool<T0, T1, T2, TResult>(string key, UFunc<T0, T1, T2, TResult> uAction)
        {
            // Creating the list on first use means a key exists in SenderPool only while it has at
            // least one entry, since the removal paths delete emptied keys.
            if (SenderPool.ContainsKey(key))
            {

                SenderPool[key].Add(uAction);
            }
            else
            {
                List<IUAction> uActionList = new List<IUAction>();
                uActionList.Add(uAction);
                SenderPool[key] = uActionList;
            }
        }
        /// <summary>
        /// 添加result回调
        /// </summary>
        /// <param name="key"></param>
        /// <param name="uAction"></param>
        private void AddResultListenerToPool<T0, T1, TResult>(string key, UFunc<T0, T1, TResult> uAction)
        {
            // The wrapper is stored as IUAction, which is why the send and remove paths must check
            // the concrete runtime type before casting.
            if (SenderPool.ContainsKey(key))
            {

                SenderPool[key].Add(uAction);
            }
            else
            {
                List<IUAction> uActionList = new List<IUAction>();
                uActionList.Add(uAction);
                SenderPool[key] = uActionList;
            }
        }
        /// <summary>
        /// 添加result回调
        /// </summary>
        /// <param name="key"></param>
        /// <param name="uAction"></param>
        private void AddResultListenerToPool<T, TResult>(string key, UFunc<T, TResult> uAction)
        {
            // Keys are compared with the dictionary's default string comparer, which is ordinal
            // and case-sensitive, so "Win" and "win" are separate keys.
            if (SenderPool.ContainsKey(key))
            {

                SenderPool[key].Add(uAction);
            }
            else
            {
                List<IUAction> uActionList = new List<IUAction>();
                uActionList.Add(uAction);
                SenderPool[key] = uActionList;
            }
        }
        /// <summary>
        /// 添加result回调
        /// </summary>
        /// <param name="key"></param>
        /// <param name="uAction"></param>
        private void AddResultListenerToPool<TResult>(string key, UFunc<TResult> uAction)
        {
            // No arity is checked at the key level: registering UFunc<int> and UFunc<string, int>
            // under one key is accepted, and each SendResult overload just reaches its own kind.
            if (SenderPool.ContainsKey(key))
            {

                SenderPool[key].Add(uAction);
            }
            else
            {
                List<IUAction> uActionList = new List<IUAction>();
                uActionList.Add(uAction);
                SenderPool[key] = uActionList;
            }
        }
        /// <summary>
        /// 把对象加入监听池
        /// </summary>
        /// <param name="key"></param>
        /// <param name="uAction"></param>
        private void AddListenerToPool<T0, T1, T2, T3>(string key, UAction<T0, T1, T2, T3> uAction)
        {
            // Duplicates are not filtered: registering the same action twice under one key stores
            // two entries, and one Send calls it twice.
            if (SenderPool.ContainsKey(key))
            {

                SenderPool[key].Add(uAction);
            }
            else
            {
                List<IUAction> uActionList = new List<IUAction>();
                uActionList.Add(uAction);
                SenderPool[key] = uActionList;
            }
        }
        /// <summary>
        /// 把对象加入监听池
        /// </summary>
        /// <param name="key"></param>
        /// <param name="uAction"></param>
        private void AddListenerToPool<T0, T1, T2>(string key, UAction<T0, T1, T2> uAction)
        {

            // Like the other helpers, this only appends; nothing enforces that a key carries a
            // single arity or type.
            if (SenderPool.ContainsKey(key))
            {

                SenderPool[key].Add(uAction);
            }
            else
            {
                List<IUAction> uActionList = new List<IUAction>();
                uActionList.Add(uAction);
                SenderPool[key] = uActionList;
            }
        }
        /// <summary>
        /// 把对象加入监听池
        /// </summary>
        /// <param name="key"></param>
        /// <param name="uAction"></param>
        private void AddListenerToPool<T0, T1>(string key, UAction<T0, T1> uAction)
        {
            // Registration order here becomes the call order in Send<T0, T1>, since that Send
            // walks the list from the front.
            if (SenderPool.ContainsKey(key))
            {

                SenderPool[key].Add(uAction);
            }
            else
            {
                List<IUAction> uActionList = new List<IUAction>();
                uActionList.Add(uAction);
                SenderPool[key] = uActionList;
            }
        }
        /// <summary>
        /// 把对象加入监听池
        /// </summary>
        /// <param name="key"></param>
        /// <param name="uAction"></param>
        private void AddListenerToPool<T>(string key, UAction<T> uAction)
        {
            // Any string is accepted as a key, including one not declared in ActionName; the key
            // is created the first time something is added to it.
            if (SenderPool.ContainsKey(key))
            {

                SenderPool[key].Add(uAction);
            }
            else
            {
                List<IUAction> uActionList = new List<IUAction>();
                uActionList.Add(uAction);
                SenderPool[key] = uActionList;
            }
        }
        /// <summary>
        /// 把对象加入监听池
        /// </summary>
        /// <param name="key"></param>
        /// <param name="uAction"></param>
        private void AddListenerToPool(string key, UAction uAction)
        {
            // Same add-or-create step as the generic helpers, used for listeners with no
            // arguments.
            if (SenderPool.ContainsKey(key))
            {
                SenderPool[key].Add(uAction);
            }
            else
            {
                List<IUAction> uActionList = new List<IUAction>();
                uActionList.Add(uAction);
                SenderPool[key] = uActionList;
            }
        }

        #endregion

        #region 移去监听
        /// <summary>
        /// 移去监听
        /// </summary>
        /// <param name="key">事件的key</param>
        /// <param name="action"></param>
        public void RemoveListener(string key, UnityAction action)
        {

            // Only this key is looked at; if it is absent nothing happens and, unlike Send, no
            // error is logged.
            if (SenderPool.ContainsKey(key))
            {
                List<IUAction> RemoveList = SenderPool[key];

                // Walking backward means RemoveAt(i) only shifts entries already visited, so every
                // match is removed in one pass: with entries [a, b, a] and action a, i = 2 and
                // then i = 0 are removed, leaving [b].
                for (int i = RemoveList.Count - 1; i >= 0; i--)
                {
                    IUAction uActionTemp = RemoveList[i];
                    // Delegate Equals compares target and method, so a new delegate built from the
                    // same instance method matches, while a separate lambda written with the same
                    // body does not, since it compiles to its own method.
                    if (uActionTemp.GetType().Equals(typeof(UAction)) && (uActionTemp as UAction).MyAction.Equals(action))
                    {
                        RemoveList.RemoveAt(i);
                      
                    }
                }
                // Dropping the key once its list is empty makes a later Send on that key log the
                // missing-key error instead of doing nothing.
                if (null == RemoveList || RemoveList.Count == 0)
                {
                    SenderPool.Remove(key);
                }
            }
           
        }


        /// <summary>
        /// 移去监听
        /// </summary>
        /// <param name="key">事件的key</param>
        /// <param name="action"></param>
        public void RemoveListener<T>(string key, UnityAction<T> action)
        {
           

            // Only entries whose runtime type is exactly UAction<T> are compared, so removing a
            // UnityAction<object> never removes a listener added as UnityAction<string>.
            if (SenderPool.ContainsKey(key))
            {
                List<IUAction> RemoveList = SenderPool[key];

                for (int i = RemoveList.Count - 1; i >= 0; i--)
                {
                    IUAction uActionTemp = RemoveList[i];
                    if (uActionTemp.GetType().Equals(typeof(UAction<T>)) && (uActionTemp as UAction<T>).MyAction.Equals(action))
                    {
                        RemoveList.RemoveAt(i);
                        
                    }
                }
                if (null == RemoveList || RemoveList.Count == 0)
                {
                    SenderPool.Remove(key);
                }
            }
        }
        /// <summary>
        /// 移去监听
        /// </summary>
        /// <param name="key">事件的key</param>
        /// <param name="action"></param>
        public void RemoveListener<T0, T1>(string key, UnityAction<T0, T1> action)
        {
           
            // Type order matters here just as in Send: removing with <string, int> leaves a
            // listener registered as <int, string> in place.
            if (SenderPool.ContainsKey(key))
            {
                List<IUAction> RemoveList = SenderPool[key];

                for (int i = RemoveList.Count - 1; i >= 0; i--)
                {
                    IUAction uActionTemp = RemoveList[i];
                    if (uActionTemp.GetType().Equals(typeof(UAction<T0, T1>)) && (uActionTemp as UAction<T0, T1>).MyAction.Equals(action))
                    {
                        RemoveList.RemoveAt(i);
                       
                    }
                }
                if (null == RemoveList || RemoveList.Count == 0)
                {
                    SenderPool.Remove(key);
                }
            }
        }
        /// <summary>
        /// 移去监听
        /// </summary>
        /// <param name="key">事件的key</param>
        /// <param name="action"></param>
        public void RemoveListener<T0, T1, T2>(string key, UnityAction<T0, T1, T2> action)
        {
           
            // Every entry that matches is removed, so an action registered twice under the key
            // disappears completely in one call.
            if (SenderPool.ContainsKey(key))
            {
                List<IUAction> RemoveList = SenderPool[key];

                for (int i = RemoveList.Count - 1; i >= 0; i--)
                {
                    IUAction uActionTemp = RemoveList[i];
                    if (uActionTemp.GetType().Equals(typeof(UAction<T0, T1, T2>)) && (uActionTemp as UAction<T0, T1, T2>).MyAction.Equals(action))
                    {
                        RemoveList.RemoveAt(i);
                        
                    }
                }
                if (null == RemoveList || RemoveList.Count == 0)
                {
                    SenderPool.Remove(key);
                }
            }
        }
        /// <summary>
        /// 移去监听
        /// </summary>
        /// <param name="key">事件的key</param>
        /// <param name="action"></param>
        public void RemoveListener<T0, T1, T2, T3>(string key, UnityAction<T0, T1, T2, T3> action)
        {
           
            // Removing the last entry also removes the key, following the same cleanup rule as the
            // other overloads.
            if (SenderPool.ContainsKey(key))
            {
                List<IUAction> RemoveList = SenderPool[key];

                for (int i = RemoveList.Count - 1; i >= 0; i--)
                {
                    IUAction uActionTemp = RemoveList[i];
                    if (uActionTemp.GetType().Equals(typeof(UAction<T0, T1, T2, T3>)) && (uActionTemp as UAction<T0, T1, T2, T3>).MyAction.Equals(action))
                    {
                        RemoveList.RemoveAt(i);
                        
                    }
                }
                if (null == RemoveList || RemoveList.Count == 0)
                {
                    SenderPool.Remove(key);
                }
            }
        }

        /// <summary>
        /// 移去回调监听
        /// </summary>
        /// <typeparam name="TResult"></typeparam>
        /// <param name="key"></param>
        /// <param name="func"></param>
        public void RemoveListener<TResult>(string key, UFunc<TResult> func)
        {
            // This is also the cleanup path SendResult<TResult> uses for entries whose GameObject
            // was destroyed.
            if (SenderPool.ContainsKey(key))
            {
                List<IUAction> RemoveList = SenderPool[key];

                for (int i = RemoveList.Count - 1; i >= 0; i--)
                {
                    IUAction uActionTemp = RemoveList[i];
                    // Result listeners are matched by the UFunc wrapper reference itself, not by
                    // the func: AddResultListener builds the wrapper internally and returns it, so
                    // a caller removes its listener by passing that returned wrapper.
                    if (uActionTemp.GetType().Equals(typeof(UFunc<TResult>)) && (uActionTemp as UFunc<TResult>).Equals(func))
                    {
                        RemoveList.RemoveAt(i);
                    }
                }
                if (null == RemoveList || RemoveList.Count == 0)
                {
                    SenderPool.Remove(key);
                }
            }
        }
        /// <summary>
        /// 移去回调监听
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <typeparam name="TResult"></typeparam>
        /// <param name="key"></param>
        /// <param name="func"></param>
        public void RemoveListener<T, TResult>(string key, UFunc<T , TResult> func)
        {
            // UFunc does not override Equals, so this is a reference comparison: passing a new
            // UFunc wrapped around the same func removes nothing.
            if (SenderPool.ContainsKey(key))
            {
                List<IUAction> RemoveList = SenderPool[key];

                for (int i = RemoveList.Count - 1; i >= 0; i--)
                {
                    IUAction uActionTemp = RemoveList[i];
                    if (uActionTemp.GetType().Equals(typeof(UFunc<T, TResult>)) && (uActionTemp as UFunc<T, TResult>).Equals(func))
                    {
                        RemoveList.RemoveAt(i);
                    }
                }
                if (null == RemoveList || RemoveList.Count == 0)
                {
                    SenderPool.Remove(key);
                }
            }
        }
        /// <summary>
        /// 移去回调监听
        /// </summary>
        /// <typeparam name="TResult"></typeparam>
        /// <param name="key"></param>
        /// <param name="func"></param>
        public void RemoveListener<T0, T1, TResult>(string key, UFunc<T0, T1, TResult> func)
        {
            // Only wrappers of exactly UFunc<T0, T1, TResult> are compared, so a result listener
            // with a different TResult under the same key is untouched.
            if (SenderPool.ContainsKey(key))
            {
                List<IUAction> RemoveList = SenderPool[key];

                for (int i = RemoveList.Count - 1; i >= 0; i--)
                {
                    IUAction uActionTemp = RemoveList[i];
                    if (uActionTemp.GetType().Equals(typeof(UFunc<T0, T1, TResult>)) && (uActionTemp as UFunc<T0, T1, TResult>).Equals(func))
                    {
                        RemoveList.RemoveAt(i);
                    }
                }
                if (null == RemoveList || RemoveList.Count == 0)
                {
                    SenderPool.Remove(key);
                }
            }
        }
        /// <summary>
        /// 移去回调监听
        /// </summary>
        /// <typeparam name="TResult"></typeparam>
        /// <param name="key"></param>
        /// <param name="func"></param>
        public void RemoveListener<T0, T1, T2, TResult>(string key, UFunc<T0, T1, T2, TResult> func)
        {
            // Unknown keys are ignored silently, just as in the other RemoveListener overloads.
            if (SenderPool.ContainsKey(key))
            {
                List<IUAction> RemoveList = SenderPool[key];

                for (int i = RemoveList.Count - 1; i >= 0; i--)
                {
                    IUAction uActionTemp = RemoveList[i];
                    if (uActionTemp.GetType().Equals(typeof(UFunc<T0, T1, T2, TResult>)) && (uActionTemp as UFunc<T0, T1, T2, TResult>).Equals(func))
                    {
                        RemoveList.RemoveAt(i);
                    }
                }
                if (null == RemoveList || RemoveList.Count == 0)
                {
                    SenderPool.Remove(key);
                }
            }
        }
        /// <summary>
        /// 移去回调监听
        /// </summary>
        /// <typeparam name="TResult"></typeparam>
        /// <param name="key"></param>
        /// <param name="func"></param>
        public void RemoveListener<T0, T1, T2, T3, TResult>(string key, UFunc<T0, T1, T2, T3, TResult> func)
        {
            // Called both by user code and, with the destroyed wrapper, by SendResult for four
            // arguments.
            if (SenderPool.ContainsKey(key))
            {
                List<IUAction> RemoveList = SenderPool[key];

                for (int i = RemoveList.Count - 1; i >= 0; i--)
                {
                    IUAction uActionTemp = RemoveList[i];
                    if (uActionTemp.GetType().Equals(typeof(UFunc<T0, T1, T2, T3, TResult>)) && (uActionTemp as UFunc<T0, T1, T2, T3, TResult>).Equals(func))
                    {
                        RemoveList.RemoveAt(i);
                    }
                }
                if (null == RemoveList || RemoveList.Count == 0)
                {
                    SenderPool.Remove(key);
                }
            }
        }
        #endregion

        #region 发送信息

        /// <summary>
        /// 发送信息
        /// </summary>
        /// <param name="key">发送者key</param>
        public void Send(string key)
        {
            // Unlike the add and remove methods, sending before Init is tolerated and simply does
            // nothing.
            if (null == SenderPool)
            {
                return;
            }
            // A missing key, including one whose last listener was removed or dropped as
            // destroyed, goes to the LogError branch below instead of throwing.
            if (SenderPool.ContainsKey(key))
            {
                List<IUAction> listeners = SenderPool[key];
                // The loop walks a copy of listeners, so listeners may add or remove listeners on
                // this key while it runs; dead entries are collected and removed after the loop.
                List<UAction> destroyList = new List<UAction>();
                //移去为null的事件
                foreach (IUAction uActionTemp in listeners.ToArray())
                {
                    // Entries of any other wrapper type under the same key, such as UAction<int>
                    // or UFunc<bool>, are skipped silently rather than treated as errors.
                    if (uActionTemp.GetType().Equals(typeof(UAction)))
                    {
                        UAction uActionTempAction = (uActionTemp as UAction);
                        // GObject is typed GameObject, so this uses Unity's overloaded equality,
                        // which is true both for a null reference and for an object that has been
                        // destroyed; such entries are not called and are queued for removal.
                        if (null == uActionTempAction.GObject)
                        {
                            destroyList.Add(uActionTempAction);
                        }
                        else
                        {
                            // An exception thrown by a listener propagates out of Send, so later
                            // listeners are not called and the cleanup below does not run for this
                            // call.
                            uActionTempAction.MyAction();
                        }
                    }
                }
                if (destroyList.Count > 0)
                {
                    for (int i = destroyList.Count - 1; i >= 0; i--)
                    {
                        // Removes the dead wrapper itself, so a live entry that shares the same
                        // delegate keeps receiving.
                        listeners.Remove(destroyList[i]);
                    }
                    // Once the last entry on a key was destroyed, the key is removed, matching
                    // RemoveListener, and the next Send on it logs an error.
                    if (listeners.Count == 0)
                        SenderPool.Remove(key);
                }
                destroyList.Clear();
            }
            else
            {
                // Sending to a key with no listener list is logged rather than thrown, and the
                // message does not include the key.
                Debug.LogError("ActionCenter SenderPool didt have this key!!");
            }
        }

        /// <summary>
        /// 发送信息
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="key">发送者key</param>
        /// <param name="t">参数</param>
        public void Send<T>(string key, T t)
        {
            if (null == SenderPool)
            {
                return;
            }
            if (SenderPool.ContainsKey(key))
            {
                List<IUAction> listeners = SenderPool[key];
                // The dead list is typed to this overload's wrapper, since only entries of exactly
                // UAction<T> are examined.
                List<UAction<T>> destroyList = new List<UAction<T>>();
                //移去为null的事件
                foreach (IUAction uActionTemp in listeners.ToArray())
                {
                    if (uActionTemp.GetType().Equals(typeof(UAction<T>)))
                    {
                        UAction<T> uActionTempAction = (uActionTemp as UAction<T>);
                        if (null == uActionTempAction.GObject)
                        {
                            destroyList.Add(uActionTempAction);
                        }
                        else
                        {
                            // The same t goes to each live listener in registration order, so a
                            // listener that mutates a reference-type argument changes what later
                            // listeners see.
                            uActionTempAction.MyAction(t);
                        }
                    }
                }
                if (destroyList.Count > 0)
                {
                    for (int i = destroyList.Count - 1; i >= 0; i--)
                    {
                        listeners.Remove(destroyList[i]);
                    }
                    if (listeners.Count == 0)
                        SenderPool.Remove(key);
                }
                destroyList.Clear();
            }
            else
            {
                Debug.LogError("ActionCenter SenderPool didt have this key!!");
            }
        }

        /// <summary>
        /// 发送信息
        /// </summary>
        /// <param name="key">发送者key</param>
        /// <param name="t0">参数</param>
        /// <param name="t1">参数</param>
        public void Send<T0, T1>(string key, T0 t0, T1 t1)
        {
            if (null == SenderPool)
            {
                return;
            }
            // Send("k", 1, "a") infers <int, string> and reaches only listeners added as
            // UnityAction<int, string>.
            if (SenderPool.ContainsKey(key))
            {
                List<IUAction> listeners = SenderPool[key];
                List<UAction<T0, T1>> destroyList = new List<UAction<T0, T1>>();
                //移去为null的事件
                foreach (IUAction uActionTemp in listeners.ToArray())
                {
                    if (uActionTemp.GetType().Equals(typeof(UAction<T0, T1>)))
                    {
                        UAction<T0, T1> uActionTempAction = (uActionTemp as UAction<T0, T1>);
                        if (null == uActionTempAction.GObject)
                        {
                            destroyList.Add(uActionTempAction);
                        }
                        else
                        {
                            uActionTempAction.MyAction(t0,t1);
                        }
                    }
                }
                if (destroyList.Count > 0)
                {
                    for (int i = destroyList.Count - 1; i >= 0; i--)
                    {
                        // Wrappers are removed by reference, so other entries sharing the same
                        // delegate stay registered.
                        listeners.Remove(destroyList[i]);
                    }
                    if (listeners.Count == 0)
                        SenderPool.Remove(key);
                }
                destroyList.Clear();
            }
            else
            {
                Debug.LogError("ActionCenter SenderPool didt have this key!!");
            }
        }
        /// <summary>
        /// 发送信息
        /// </summary>
        /// <param name="key">发送者key</param>
        /// <param name="t0">参数</param>
        /// <param name="t1">参数</param>
        /// <param name="t2">参数</param>
        public void Send<T0, T1,T2>(string key, T0 t0, T1 t1,T2 t2)
        {
            if (null == SenderPool)
            {
                return;
            }
            // Same flow as the other Send overloads: snapshot, call live entries of this exact
            // type, then drop destroyed ones.
            if (SenderPool.ContainsKey(key))
            {
                List<IUAction> listeners = SenderPool[key];
                List<UAction<T0, T1,T2>> destroyList = new List<UAction<T0, T1, T2>>();
                //移去为null的事件
                foreach (IUAction uActionTemp in listeners.ToArray())
                {
                    if (uActionTemp.GetType().Equals(typeof(UAction<T0, T1,T2>)))
                    {
                        UAction<T0, T1, T2> uActionTempAction = (uActionTemp as UAction<T0, T1, T2>);
                        if (null == uActionTempAction.GObject)
                        {
                            destroyList.Add(uActionTempAction);
                        }
                        else
                        {
                            uActionTempAction.MyAction(t0, t1,t2);
                        }
                    }
                }
                if (destroyList.Count > 0)
                {
                    for (int i = destroyList.Count - 1; i >= 0; i--)
                    {
                        listeners.Remove(destroyList[i]);
                    }
                    if (listeners.Count == 0)
                        SenderPool.Remove(key);
                }
                destroyList.Clear();
            }
            else
            {
                Debug.LogError("ActionCenter SenderPool didt have this key!!");
            }
        }

        /// <summary>
        /// 发送信息
        /// </summary>
        /// <param name="key">发送者key</param>
        /// <param name="t0">参数</param>
        /// <param name="t1">参数</param>
        /// <param name="t2">参数</param>
        /// <param name="t3">参数</param>
        public void Send<T0, T1, T2,T3>(string key, T0 t0, T1 t1, T2 t2,T3 t3)
        {
            if (null == SenderPool)
            {
                return;
            }
            // Entries with fewer arguments under this key are never called here, even if their
            // types would match the first arguments.
            if (SenderPool.ContainsKey(key))
            {
                List<IUAction> listeners = SenderPool[key];
                List<UAction<T0, T1, T2,T3>> destroyList = new List<UAction<T0, T1, T2,T3>>();
                //移去为null的事件
                foreach (IUAction uActionTemp in listeners.ToArray())
                {
                    if (uActionTemp.GetType().Equals(typeof(UAction<T0, T1, T2,T3>)))
                    {
                        UAction<T0, T1, T2, T3> uActionTempAction = (uActionTemp as UAction<T0, T1, T2, T3>);
                        if (null == uActionTempAction.GObject)
                        {
                            destroyList.Add(uActionTempAction);
                        }
                        else
                        {
                            // The four values are passed positionally, so t0 reaches the
                            // listener's first parameter and t3 its last.
                            uActionTempAction.MyAction(t0, t1, t2,t3);
                        }
                    }
                }
                if (destroyList.Count > 0)
                {
                    for (int i = destroyList.Count - 1; i >= 0; i--)
                    {
                        listeners.Remove(destroyList[i]);
                    }
                    if (listeners.Count == 0)
                        SenderPool.Remove(key);
                }
                destroyList.Clear();
            }
            else
            {
                Debug.LogError("ActionCenter SenderPool didt have this key!!");
            }
        }
        /// <summary>
        /// 发送信息
        /// </summary>
        /// <typeparam name="TResult"></typeparam>
        /// <param name="key">发送者key</param>
        public TResult SendResult<TResult>(string key)
        {
            // When no live listener of exactly this type exists, this default is what is returned,
            // e.g. 0 for int or null for a class, and a caller cannot tell it apart from a
            // listener that returned the same value.
            TResult result = default(TResult);
            if (null == SenderPool)
            {
                return result;
            }
            // A key that holds only plain UAction entries still passes this check, so the call
            // logs no error and returns the default.
            if (SenderPool.ContainsKey(key))
            {
                List<IUAction> listeners = SenderPool[key];
                List<UFunc<TResult>> destroyList = new List<UFunc<TResult>>();
                //移去为null的事件
                foreach (IUAction uActionTemp in listeners.ToArray())
                {
                    if (uActionTemp.GetType().Equals(typeof(UFunc<TResult>)))
                    {
                        UFunc<TResult> uActionTempAction = (uActionTemp as UFunc<TResult>);
                        if (null == uActionTempAction.GObject)
                        {
                            destroyList.Add(uActionTempAction);
                        }
                        else
                        {
                            // Each live func overwrites result, so the last registered one wins:
                            // with funcs returning 1 and then 2 on the key, SendResult<int>
                            // returns 2, though both are called.
                            result = uActionTempAction.CallBack();
                        }
                    }
                }
                if (destroyList.Count > 0)
                {
                    for (int i = destroyList.Count - 1; i >= 0; i--)
                    {
                        // Cleanup goes through RemoveListener, which finds the wrapper by
                        // reference and deletes the key when its list empties; with the explicit
                        // type argument only the UFunc overload applies, because a UFunc is not a
                        // UnityAction.
                        RemoveListener<TResult>(key, destroyList[i]);
                    }
                }
                destroyList.Clear();
            }
            else
            {
                // As in Send, a missing key is logged and the default value is returned.
                Debug.LogError("ActionCenter SenderPool didt have this key!!");
            }
            return result;
        }
        /// <summary>
        /// 发送信息
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="key">发送者key</param>
        /// <param name="arg">参数</param>
        public TResult SendResult<T,TResult>(string key,T arg)
        {
            TResult result = default(TResult);
            if (null == SenderPool)
            {
                return result;
            }
            // Same flow as SendResult<TResult>, with arg passed to each live func.
            if (SenderPool.ContainsKey(key))
            {
                List<IUAction> listeners = SenderPool[key];
                List<UFunc<T,TResult>> destroyList = new List<UFunc<T,TResult>>();
                //移去为null的事件
                foreach (IUAction uActionTemp in listeners.ToArray())
                {
                    if (uActionTemp.GetType().Equals(typeof(UFunc<T,TResult>)))
                    {
                        UFunc<T,TResult> uActionTempAction = (uActionTemp as UFunc<T,TResult>);
                        if (null == uActionTempAction.GObject)
                        {
                            destroyList.Add(uActionTempAction);
                        }
                        else
                        {
                            // Every live func receives the same arg, while only the last call's
                            // return value survives.
                            result = uActionTempAction.CallBack(arg);
                        }
                    }
                }
                if (destroyList.Count > 0)
                {
                    for (int i = destroyList.Count - 1; i >= 0; i--)
                    {
                        // Type inference from destroyList[i] selects RemoveListener<T, TResult>,
                        // the overload that compares UFunc<T, TResult> entries.
                        RemoveListener(key, destroyList[i]);
                    }
                }
                destroyList.Clear();
            }
            else
            {
                Debug.LogError("ActionCenter SenderPool didt have this key!!");
            }
            return result;
        }
        /// <summary>
        /// 发送信息
        /// </summary>
        /// <param name="key">发送者key</param>
        /// <param name="arg0">参数</param>
        /// <param name="arg1">参数</param>
        public TResult SendResult<T0, T1, TResult>(string key, T0 arg0,T1 arg1)
        {
            TResult result = default(TResult);
            if (null == SenderPool)
            {
                return result;
            }
            // Matching needs T0, T1 and TResult all to equal the registered types exactly, in the
            // same order.
            if (SenderPool.ContainsKey(key))
            {
                List<IUAction> listeners = SenderPool[key];
                List<UFunc<T0, T1,TResult>> destroyList = new List<UFunc<T0, T1, TResult>>();
                //移去为null的事件
                foreach (IUAction uActionTemp in listeners.ToArray())
                {
                    if (uActionTemp.GetType().Equals(typeof(UFunc<T0, T1, TResult>)))
                    {
                        UFunc<T0, T1, TResult> uActionTempAction = (uActionTemp as UFunc<T0, T1, TResult>);
                        if (null == uActionTempAction.GObject)
                        {
                            destroyList.Add(uActionTempAction);
                        }
                        else
                        {
                            result = uActionTempAction.CallBack(arg0,arg1);
                        }
                    }
                }
                if (destroyList.Count > 0)
                {
                    for (int i = destroyList.Count - 1; i >= 0; i--)
                    {
                        // Each destroyed wrapper is removed by its own call, so a key emptied by
                        // cleanup is deleted on the last of those calls.
                        RemoveListener(key, destroyList[i]);
                    }
                }
                destroyList.Clear();
            }
            else
            {
                Debug.LogError("ActionCenter SenderPool didt have this key!!");
            }
            return result;
        }
        /// <summary>
        /// 发送信息
        /// </summary>
        /// <param name="key">发送者key</param>
        /// <param name="arg0">参数</param>
        /// <param name="arg1">参数</param>
        /// <param name="arg2">参数</param>
        public TResult SendResult<T0, T1, T2, TResult>(string key, T0 arg0, T1 arg1, T2 arg2)
        {
            TResult result = default(TResult);
            if (null == SenderPool)
            {
                return result;
            }
            // A func that throws ends the whole call, so no result is returned and destroyed
            // entries found so far stay registered.
            if (SenderPool.ContainsKey(key))
            {
                List<IUAction> listeners = SenderPool[key];
                List<UFunc<T0, T1, T2,TResult>> destroyList = new List<UFunc<T0, T1, T2,TResult>>();
                //移去为null的事件
                foreach (IUAction uActionTemp in listeners.ToArray())
                {
                    if (uActionTemp.GetType().Equals(typeof(UFunc<T0, T1, T2,TResult>)))
                    {
                        UFunc<T0, T1, T2, TResult> uActionTempAction = (uActionTemp as UFunc<T0, T1, T2, TResult>);
                        if (null == uActionTempAction.GObject)
                        {
                            destroyList.Add(uActionTempAction);
                        }
                        else
                        {
                            // Earlier results are discarded; only the value from the last live
                            // func in list order is returned.
                            result = uActionTempAction.CallBack(arg0, arg1, arg2);
                        }
                    }
                }
                if (destroyList.Count > 0)
                {
                    for (int i = destroyList.Count - 1; i >= 0; i--)
                    {
                        RemoveListener(key, destroyList[i]);
                    }
                }
                destroyList.Clear();
            }
            else
            {
                Debug.LogError("ActionCenter SenderPool didt have this key!!");
            }
            return result;
        }
        /// <summary>
        /// 发送信息
        /// </summary>
        /// <param name="key">发送者key</param>
        /// <param name="arg0">参数</param>
        /// <param name="arg1">参数</param>
        /// <param name="arg2">参数</param>
        /// <param name="arg3">参数</param>
        public TResult SendResult<T0, T1, T2, T3, TResult>(string key, T0 arg0, T1 arg1, T2 arg2,T3 arg3)
        {
            TResult result = default(TResult); 
            if (null == SenderPool)
            {
                return result;
            }
            // Four arguments plus a result is the largest arity; the flow matches the other
            // SendResult overloads.
            if (SenderPool.ContainsKey(key))
            {
                List<IUAction> listeners = SenderPool[key];
                List<UFunc<T0, T1, T2,T3,TResult>> destroyList = new List<UFunc<T0, T1, T2,T3,TResult>>();
                //移去为null的事件
                foreach (IUAction uActionTemp in listeners.ToArray())
                {
                    if (uActionTemp.GetType().Equals(typeof(UFunc<T0, T1, T2,T3, TResult>)))
                    {
                        UFunc<T0, T1, T2, T3,TResult> uActionTempAction = (uActionTemp as UFunc<T0, T1, T2, T3,TResult>);
                        if (null == uActionTempAction.GObject)
                        {
                            destroyList.Add(uActionTempAction);
                        }
                        else
                        {
                            result = uActionTempAction.CallBack(arg0, arg1, arg2,arg3);
                        }
                    }
                }
                if (destroyList.Count > 0)
                {
                    for (int i = destroyList.Count - 1; i >= 0; i--)
                    {
                        // Inference picks RemoveListener<T0, T1, T2, T3, TResult> here, the
                        // overload for this exact wrapper type.
                        RemoveListener(key, destroyList[i]);
                    }
                }
                destroyList.Clear();
            }
            else
            {
                Debug.LogError("ActionCenter SenderPool didt have this key!!");
            }
            return result;
        }
        #endregion

        #region 类对象
        /// <summary>
        /// 监听者池
        /// </summary>
        private Dictionary<string, List<IUAction>> SenderPool;
        #endregion
        #region 单利
        private static ActionCenter _instance;
        public static ActionCenter I
        {
            get
            {
                // Lazy creation does not call Init, so a fresh instance has a null SenderPool:
                // sends are ignored and adds throw until Init is called on it.
                if (_instance == null)
                    _instance = new ActionCenter();
                return _instance;
            }
            // The setter lets code replace the shared instance, after which every later
            // ActionCenter.I call reaches the new object and its own pool.
            set
            {
                _instance = value;
            }
        }
        #endregion
    }

    

    /// <summary>
    /// Holds the event key strings as readonly instance fields, so they are read through the
    /// singleton, as in ActionName.I.Action_Player_Dead; ActionCenter itself accepts any string as
    /// a key.
    /// </summary>
    public class ActionName
    {
        /// <summary>
        /// Public as well as exposed through the property, so code may replace the instance
        /// directly; every new instance carries the same key values.
        /// </summary>
        public static ActionName _instance;
        public static ActionName I
        {
            get
            {
                if (_instance == null)
                    _instance = new ActionName();
                return _instance;
            }
            set
            {
                _instance = value;
            }
        }

        #region 你在这里加广播的key吧
        /// <summary>
        /// Each value equals its field name, so the keys stay distinct as long as the field names
        /// do; a new key is added as another readonly string here.
        /// </summary>
        public readonly string Action_Player_Dead = "Action_Player_Dead";
        public readonly string Action_Player_Win = "Action_Player_Win";
        public readonly string Action_Player_Deafted = "Action_Player_Deafted";
        public readonly string Action_Player_Revive = "Action_Player_Revive";
        #endregion
    }
}
