/*
 * Forwards ad requests from Unity to the current Android activity. Each public show or hide method
 * sends a fixed command string through callAndroidPlayAd, which calls the activity's "callJava"
 * method. For rewarded video, ShowRewardedAd stores the caller's callback before sending its
 * command. HandleShowReawrdResult later invokes that stored callback with the outcome.
 */
using System;
using UnityEngine;

namespace Assets.MelneTec
{
    public class AdManager : MonoBehaviour
    {
        private AndroidJavaClass _androidBridge;

        /// <summary>
        /// Holds only the latest rewarded-ad callback. A second ShowRewardedAd before a result
        /// arrives replaces the first, and the callback stays set after use, so a repeated result
        /// calls it again.
        /// </summary>
        private Action<bool> _rewardCallback;

        private void Awake()
        {
        }

        private void OnEnable()
        {
        }

        private void OnDisable()
        {
        }

        public void Init()
        {
        }

        /// <summary>
        /// 显示广告
        /// </summary>
        public void ShowBannerAd()
        {
            callAndroidPlayAd("ShowBanner");
        }
        /// <summary>
        /// 隐藏横幅广告
        /// </summary>
        public void HideBannerAd()
        {
            callAndroidPlayAd("HideBanner");
        }

        /// <summary>
        /// 显示插屏广告
        /// </summary>
        public void ShowInsertAd()
        {
            callAndroidPlayAd("ShowInsert");
        }

        /// <summary>
        /// 播放全屏广告
        /// </summary>
        public void ShowFullScreenAd()
        {
            callAndroidPlayAd("ShowFullScreen");
        }

        /// <summary>
        /// 播放激励视频
        /// </summary>
        public void ShowRewardedAd(Action<bool> rewardAction)
        {
            _rewardCallback = rewardAction;
            callAndroidPlayAd("ShowRewarVideoAd");
        }

        /// <summary>
        /// 广告播放结果
        /// </summary>
        /// <param name="result"></param>
        public void HandleShowReawrdResult(bool result)
        {
            // If no rewarded ad has been requested yet, the result is dropped silently.
            if (_rewardCallback != null)
            {
                _rewardCallback(result);
            }
        }

        private void callAndroidPlayAd(string message){
            if (_androidBridge == null)
            {
                // Created on the first ad call and reused for every later one.
                _androidBridge = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            }
            _androidBridge.GetStatic<AndroidJavaObject>("currentActivity").Call("callJava", message);
        }
    }
}
