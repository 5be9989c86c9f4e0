using System;
using UnityEngine;

namespace BDFramework
{
    public static class BDLog
    {
        /// <summary>
        /// 打印日志
        /// </summary>
        /// <param name="tag">信息类别</param>
        /// <param name="content">信息</param>
        public static void Log(string tag, string content)
        {
            // Only the four known tags can be muted; any other tag string always prints. Tag must
            // not be null, or Equals throws.
            if (tag.Equals(Tag_Main))
            {
                if (!Tag_Main_Bol)
                {
                    return;
                }
            }
            if (tag.Equals(Tag_UI))
            {
                if (!Tag_UI_Bol)
                {
                    return;
                }
            }
            if (tag.Equals(Tag_Config))
            {
                // Config logging is off by default, so Tag_Config messages stay silent until
                // Tag_Config_Bol is set true.
                if (!Tag_Config_Bol)
                {
                    return;
                }
            }
            if (tag.Equals(Tag_Battle))
            {
                if (!Tag_Battle_Bol)
                {
                    return;
                }
            }
            // Output is formatted as "<tag>:content", for example tag Tag_UI with content open
            // gives "<Tag_UI>:open"; TagPrefix is not used here.
            Debug.Log(string.Format("<{0}>:{1}", tag, content));

        }

        /// <summary>
        /// 打印Main信号
        /// </summary>
        public static string Tag_Main = "Tag_Main";
        /// <summary>
        /// 打印UI信号
        /// </summary>
        public static string Tag_UI = "Tag_UI";
        /// <summary>
        /// 打印配置信号
        /// </summary>
        public static string Tag_Config = "Tag_Config";

        /// <summary>
        /// 打印战斗信号
        /// </summary>
        public static string Tag_Battle = "Tag_Battle";


        /// <summary>
        /// 是否打印主要信号
        /// </summary>
        public static bool Tag_Main_Bol = true;
        /// <summary>
        /// 是否打印UI信号
        /// </summary>
        public static bool Tag_UI_Bol = true;
        /// <summary>
        /// 是否打印配置信号
        /// </summary>
        public static bool Tag_Config_Bol = false;

        /// <summary>
        /// 是否打印战斗信号
        /// </summary>
        public static bool Tag_Battle_Bol = true;

        /// <summary>
        /// 打印前缀
        /// </summary>
        public static string TagPrefix = ">>>>>>>>>";
    }
}
