/*
 * Builds the game's UI panels and switches between them. Init calls LoadUI, which instantiates
 * each recognised prefab from the UIAsset under CommonCanvas, adjusts it through IsBang and hides
 * it. LoadUI records each panel's component both in a typed field and in UIDic under a UIName key,
 * and Init then shows the splash panel. ShowUI, CloseUI and CloseAllUI toggle the active state of
 * panels looked up in UIDic, and GetUI returns one panel or null. Awake registers the component as
 * UI.I.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Linq;
using BDFramework.Core.Tools;
using BDFramework.Mgr;
using UnityEngine.Events;
using BDFramework;
using BDFramework.Asset;
using BDFramework.UIFramework;
using FightGame;

namespace BDFramework.Core
{
    /// <summary>
    /// 游戏UI
    /// </summary>
    public class GameUI : MonoBehaviour
    {
        /// <summary>
        /// Only LoadUI fills this; a name with no loaded prefab has no entry.
        /// </summary>
        private Dictionary<UIName, MonoBehaviour> UIDic = new Dictionary<UIName, MonoBehaviour>();

        public Canvas BGCanvas;
        public Canvas CommonCanvas;
        public Canvas HigherCanvas;
        public Canvas TopCanvas;
        public Canvas TipsCanvas;

        /// <summary>
        /// LoadUI replaces these Inspector values when it finds the matching prefab; otherwise they
        /// keep whatever was assigned.
        /// </summary>
        public SplashUIPanel m_Splash;
        public Loading m_Loading;
        public MainUI m_MainUI;
        public RankUI m_RankUI;
        public ShopUI m_ShopUI;
        public SettleUI m_SettleUI;
        public GameUIPanel m_GameUIPanel;
        public LuckyDraw_3 m_luckyDraw_3;
        public LuckyDraw_9 m_luckyDraw_9;
        public Gameing m_Gameing;
        public LostPanel m_LostPanel;
        public VictoryPanel m_VictoryPanel;

        private void Awake()
        {
            UI.I = this;
        }
        private void Start()
        {

        }

        private void Update()
        {

        }
        public void OnClickButton()
        {
        }
        public void Init()
        {
            // LoadUI must come first, because it sets m_Splash, which the next line activates.
            LoadUI();
            //一开始要打开的UI
            m_Splash.gameObject.SetActive(true);
            Debug.Log(">>>>：GameUI Init()");
        }
        /// <summary>
        /// 显示指定界面
        /// </summary>
        /// <param name="name"></param>
        public void ShowUI(UIName name)
        {
            // Uses the indexer, so a name LoadUI did not register throws KeyNotFoundException;
            // GetUI returns null instead.
            UIDic[name].gameObject.SetActive(true);
        }
        /// <summary>
        /// 关闭指定界面
        /// </summary>
        /// <param name="name"></param>
        public void CloseUI(UIName name)
        {
            UIDic[name].gameObject.SetActive(false);
        }
        /// <summary>
        /// 获取指定界面
        /// </summary>
        /// <param name="name"></param>
        public MonoBehaviour GetUI(UIName name)
        {
            if (UIDic.ContainsKey(name))
            {
                return UIDic[name];
            }
            return null;
        }
        /// <summary>
        /// 关闭所有UI
        /// </summary>
        public void CloseAllUI()
        {
            // Deactivates every registered panel, the splash panel included, without removing any
            // from UIDic, so ShowUI can reopen them.
            foreach (var item in UIDic.ToList())
            {
                item.Value.gameObject.SetActive(false);
            }
        }
        /// <summary>
        /// Matches each asset entry by exact, case-sensitive prefab name and skips entries with
        /// other names. If two entries share a name, the later instance replaces the earlier one in
        /// the field and in UIDic, and the earlier one stays in the hierarchy, hidden.
        /// </summary>
        private void LoadUI()
        {
            PrefabAsset uiAsset = Assett.I.GetAsset<PrefabAsset>("UIAsset");
            foreach (var item in uiAsset.m_Assets)
            {
                if (item.m_PrefabItemName.Equals("SplashUIPanel"))
                {
                    // Each panel is parented to CommonCanvas and deactivated right after IsBang,
                    // so it starts hidden until ShowUI or Init activates it.
                    GameObject gb = UnityEngine.Object.Instantiate(item.PrefabItemOb, CommonCanvas.transform);
                    IsBang(gb);
                    gb.SetActive(false);
                    m_Splash = gb.GetComponent<SplashUIPanel>();
                    UIDic[UIName.SplashUI] = m_Splash;
                }
                else if (item.m_PrefabItemName.Equals("LoadingPanel"))
                {
                    // Prefab names and UIName keys differ for several panels: LoadingPanel is
                    // stored under Loading, and MainUIPanel under MainUI.
                    GameObject gb = UnityEngine.Object.Instantiate(item.PrefabItemOb, CommonCanvas.transform);
                    IsBang(gb);
                    gb.SetActive(false);
                    m_Loading = gb.GetComponent<Loading>();
                    UIDic[UIName.Loading] = m_Loading;
                }
                else if (item.m_PrefabItemName.Equals("MainUIPanel"))
                {
                    GameObject gb = UnityEngine.Object.Instantiate(item.PrefabItemOb, CommonCanvas.transform);
                    IsBang(gb);
                    gb.SetActive(false);
                    m_MainUI = gb.GetComponent<MainUI>();
                    UIDic[UIName.MainUI] = m_MainUI;
                }
                else if (item.m_PrefabItemName.Equals("GameUIPanel"))
                {
                    GameObject gb = UnityEngine.Object.Instantiate(item.PrefabItemOb, CommonCanvas.transform);
                    IsBang(gb);
                    gb.SetActive(false);
                    m_GameUIPanel = gb.GetComponent<GameUIPanel>();
                    UIDic[UIName.GameUIPanel] = m_GameUIPanel;
                }
                else if (item.m_PrefabItemName.Equals("Gameing"))
                {
                    GameObject gb = UnityEngine.Object.Instantiate(item.PrefabItemOb, CommonCanvas.transform);
                    IsBang(gb);
                    gb.SetActive(false);
                    m_Gameing = gb.GetComponent<Gameing>();
                    UIDic[UIName.Gameing] = m_Gameing;
                }
                else if (item.m_PrefabItemName.Equals("VictoryPanel"))
                {
                    GameObject gb = UnityEngine.Object.Instantiate(item.PrefabItemOb, CommonCanvas.transform);
                    IsBang(gb);
                    gb.SetActive(false);
                    m_VictoryPanel = gb.GetComponent<VictoryPanel>();
                    UIDic[UIName.VictoryPanel] = m_VictoryPanel;
                }
                else if (item.m_PrefabItemName.Equals("LostPanel"))
                {
                    GameObject gb = UnityEngine.Object.Instantiate(item.PrefabItemOb, CommonCanvas.transform);
                    IsBang(gb);
                    gb.SetActive(false);
                    m_LostPanel = gb.GetComponent<LostPanel>();
                    UIDic[UIName.LostPanel] = m_LostPanel;
                }
                else if (item.m_PrefabItemName.Equals("ShopPanel"))
                {
                    // ShopPanel is stored under UIName.ShopUI, and RankPanel and SettlePanel
                    // likewise under RankUI and SettleUI.
                    GameObject gb = UnityEngine.Object.Instantiate(item.PrefabItemOb, CommonCanvas.transform);
                    IsBang(gb);
                    gb.SetActive(false);
                    m_ShopUI = gb.GetComponent<ShopUI>();
                    UIDic[UIName.ShopUI] = m_ShopUI;
                }
                else if (item.m_PrefabItemName.Equals("RankPanel"))
                {
                    GameObject gb = UnityEngine.Object.Instantiate(item.PrefabItemOb, CommonCanvas.transform);
                    IsBang(gb);
                    gb.SetActive(false);
                    m_RankUI = gb.GetComponent<RankUI>();
                    UIDic[UIName.RankUI] = m_RankUI;
                }
                else if (item.m_PrefabItemName.Equals("SettlePanel"))
                {
                    GameObject gb = UnityEngine.Object.Instantiate(item.PrefabItemOb, CommonCanvas.transform);
                    IsBang(gb);
                    gb.SetActive(false);
                    m_SettleUI = gb.GetComponent<SettleUI>();
                    UIDic[UIName.SettleUI] = m_SettleUI;
                }
                else if (item.m_PrefabItemName.Equals("LuckyDraw_3Panel"))
                {
                    // The LuckyDraw_3Panel and LuckyDraw_9Panel prefabs map to the LuckyDraw_3 and
                    // LuckyDraw_9 keys.
                    GameObject gb = UnityEngine.Object.Instantiate(item.PrefabItemOb, CommonCanvas.transform);
                    IsBang(gb);
                    gb.SetActive(false);
                    m_luckyDraw_3 = gb.GetComponent<LuckyDraw_3>();
                    UIDic[UIName.LuckyDraw_3] = m_luckyDraw_3;
                }
                else if (item.m_PrefabItemName.Equals("LuckyDraw_9Panel"))
                {
                    GameObject gb = UnityEngine.Object.Instantiate(item.PrefabItemOb, CommonCanvas.transform);
                    IsBang(gb);
                    gb.SetActive(false);
                    m_luckyDraw_9 = gb.GetComponent<LuckyDraw_9>();
                    UIDic[UIName.LuckyDraw_9] = m_luckyDraw_9;
                }

            }
        }
        /// <summary>
        /// When SDK.I.IsDeviceBang is true, sets the panel's top offset to -80 while keeping
        /// offsetMax.x, which moves its top edge 80 units below the top of its parent. An offsetMax
        /// of (0, 0) becomes (0, -80). The panel root needs a RectTransform.
        /// </summary>
        public void IsBang(GameObject g)
        {
            // SDK.I must be set by the SDK component's Awake before LoadUI runs, because the check
            // below reads it either way.
            if (null == SDK.I)
            {
                BDLog.Log(BDLog.Tag_UI, "我为Null");
            }
            if (SDK.I.IsDeviceBang)
            {
                g.GetComponent<RectTransform>().offsetMax = new Vector2(g.GetComponent<RectTransform>().offsetMax.x, -80);
            }
        }
    }
}
