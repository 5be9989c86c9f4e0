/*
 * Sends analytics events to the Android activity as JSON, passing them to the activity's
 * "sendEvent" method through a lazily created UnityPlayer bridge.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Assets.MelneTec
{
    /// <summary>
    /// 友盟
    /// </summary>
    public class UmManager
    {
        public static AndroidJavaClass _androidBridge;
        public static void sendUmEvent(string eventId,Dictionary<string, string> eventDict)
        {
            // This writes into the caller's dictionary, and Add throws if it already holds an
            // "eventId" key.
            eventDict.Add("eventId", eventId);
            callAndroidEvent(LitJson.JsonMapper.ToJson(eventDict));
        }

        private static void callAndroidEvent(string eventJson)
        {
            if (_androidBridge == null)
            {
                _androidBridge = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            }
            _androidBridge.GetStatic<AndroidJavaObject>("currentActivity").Call("sendEvent", eventJson);
        }
    }
}
