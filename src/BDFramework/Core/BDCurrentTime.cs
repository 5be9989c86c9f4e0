/*
 * Shared millisecond clock: while IsNetTime is false, each GetCurrentTime call recomputes the
 * value from local time since the Unix epoch; otherwise it returns the stored value, last set by
 * SetCurrentTime, unchanged.
 */
using UnityEngine;
using System;
using BDFramework.Core.Tools;
using BDFramework.Mgr;
using UnityEngine.Events;
using BDFramework;

namespace BDFramework.Core
{
    /// <summary>
    /// 游戏当前时间
    /// </summary>
    public static class BDCurrentTime
    {
        static public double CurrentDateTimeTimer;
        static public bool IsNetTime;

        static public void Init()
        {
            IsNetTime = false;
            GetCurrentTime();
        }
        static public double GetCurrentTime()
        {
            if (!IsNetTime)
            {
                // DateTime.Now is local wall time, so the result includes the local zone offset.
                CurrentDateTimeTimer = (DateTime.Now - new DateTime(1970, 1, 1, 0, 0, 0, 0)).TotalMilliseconds;
            }
            return CurrentDateTimeTimer;
        }
        static public void SetCurrentTime(double data)
        {
            CurrentDateTimeTimer = data;
        }
    }
}
