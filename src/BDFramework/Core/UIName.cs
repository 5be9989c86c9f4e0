/*
 * Lists the UI screens and panels by name, with NONE first so the default value of zero means no
 * UI.
 */
using UnityEngine;
using UnityEngine.Events;
using BDFramework.Core;

namespace BDFramework.Core
{
    public enum UIName
    {
        NONE,
        SplashUI,
        Loading,
        MainUI,
        RankUI,
        ShopUI,
        GameUIPanel,
        SettleUI,
        LuckyDraw_3,
        LuckyDraw_9,
        Gameing,
        VictoryPanel,
        LostPanel,
    }
}
