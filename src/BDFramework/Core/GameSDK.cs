/*
 * Forwards banner, interstitial and full-screen ad calls to the scene's AdManager, which Init
 * finds once. Awake registers the component as SDK.I.
 */
using UnityEngine;
using BDFramework.Core.Tools;
using BDFramework.Mgr;
using UnityEngine.Events;
using BDFramework;
using Assets.MelneTec;
using Assets.MelneTec.Scripts;
using FightGame.VelsaRia;
using FightGame;

namespace BDFramework.Core
{
    /// <summary>
    /// 游戏渠道
    /// </summary>
    public class GameSDK : MonoBehaviour
    {
        [HideInInspector]
        public AdManager AdsEx;
        /// <summary>
        /// GameUI.IsBang reads this flag to push panel tops down 80 units.
        /// </summary>
        [HideInInspector]
        public bool IsDeviceBang;
        private void Awake()
        {
            SDK.I = this;
        }
        private void Start()
        {

        }

        private void Update()
        {

        }

        public void Init()
        {
            // FindObjectOfType returns null when no active AdManager exists, and the GetComponent
            // call then throws; the ad methods need Init to have run.
            AdsEx = FindObjectOfType<AdManager>().GetComponent<AdManager>();
            Debug.Log(">>>>：GameSDK Init()");
        }
        public void ShowBannerAd()
        {
            AdsEx.ShowBannerAd();
        }
        public void HideBannerAd()
        {
            AdsEx.HideBannerAd();
        }
        public void ShowInsertAd()
        {
            AdsEx.ShowInsertAd();
        }
        public void ShowFullScreenAd()
        {
            AdsEx.ShowFullScreenAd();
        }


    }
}
