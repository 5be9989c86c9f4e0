/*
 * Tracks whether the current login falls after a stored day boundary. Init starts with the
 * boundary at the next midnight. UpdateArchive reloads the saved JSON; once the current time is
 * past that boundary, it sets IsSpanZeroHourInThisLogin and moves the boundary to the following
 * midnight. SetSaveArchive serialises the data for BaseArchive.SaveArchive to write.
 */
using System;

namespace BDFramework.Core
{
    //记录登录存档
   [Archive]
  public  class LoginTimeArchive : BaseArchive
    {
        public LoginTimeData m_LoginTimeData;
        public override void Init()
        {
            //当天的日期
            TimeSpan sinceEpoch = DateTime.Today - new DateTime(1970, 1, 1, 0, 0, 0, 0);
            // Today's midnight, counted in milliseconds from 1970-01-01, plus 86,400,000
            // (1000*60*60*24, one day) gives the next midnight as the boundary.
            double nextMidnight = sinceEpoch.TotalMilliseconds+(1000*60*60*24);
            m_LoginTimeData = new LoginTimeData();
            m_LoginTimeData.LastDayOutTime = nextMidnight;
            m_LoginTimeData.CurLoginTime = BDCurrentTime.GetCurrentTime();
            m_LoginTimeData.IsSpanZeroHourInThisLogin = false;
 
        }

        public override void SetSaveArchive()
        {
            m_SaveFile = (LitJson.JsonData)LitJson.JsonMapper.ToJson(m_LoginTimeData);
            SaveArchive(typeof(LoginTimeArchive));
        }

        public override void UpdateArchive(params object[] args)
        {
            if (null != args && args.Length != 0)
            {
                string json = (string)args[0];
                //data
                m_LoginTimeData = LitJson.JsonMapper.ToObject<LoginTimeData>(json);

                //进来之前
                var TimeNow = BDCurrentTime.GetCurrentTime();
                // At or before the boundary the login counts as the same day, so only CurLoginTime
                // is refreshed and LastDayOutTime keeps its saved value.
                if (TimeNow <= m_LoginTimeData.LastDayOutTime)
                {
                    m_LoginTimeData.CurLoginTime = TimeNow;
                    m_LoginTimeData.IsSpanZeroHourInThisLogin = false;
                }
                //获取新的时间
                else
                {
                    m_LoginTimeData.CurLoginTime = TimeNow;
                    m_LoginTimeData.IsSpanZeroHourInThisLogin = true;
                    TimeSpan sinceEpoch = DateTime.Today - new DateTime(1970, 1, 1, 0, 0, 0, 0);
                    double nextMidnight = sinceEpoch.TotalMilliseconds + (1000 * 60 * 60 * 24);
                    m_LoginTimeData.LastDayOutTime = nextMidnight;
                }

            }
        }
    }

    public class LoginTimeData
    {
      public double  LastDayOutTime;
      public  double CurLoginTime;
      public  bool IsSpanZeroHourInThisLogin;
    }
}
