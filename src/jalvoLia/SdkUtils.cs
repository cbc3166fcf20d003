/*
 * Bridges Unity to Android Java code through AndroidJavaClass and AndroidJavaObject. Most methods
 * fetch the current activity from UnityPlayer and call a named method on it, returning its string,
 * bool or string array; others call static methods on a fixed Java utility class. The public
 * getters for ad, analytics and A/B-test settings forward to private Android helpers. Vibration
 * calls check a game setting or flag first, and the purchase call checks
 * GameGlobalData.GoogleSkuIdDic and logs analytics before calling native code. The advertising ID
 * is the only value cached.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace jalvoLia
{
    public class SdkUtils : Singleton<SdkUtils>
    {
        /// <summary>
        /// Empty until GetGaID gets a non-empty reply from the activity.
        /// </summary>
        private string _gaidTemp = string.Empty;

        public string[] GetAdParam()
        {
            return GetAdParamAndroid();
        }

        public bool GetAdTest()
        {
            return GetAdTestAndroid();
        }

        public bool GetAdDebug()
        {
            return GetIsAdDebug();
        }

        public bool GetUmTest()
        {
            return GetUmTestAndroid();
        }

        public bool GetUmDebug()
        {
            return GetUmDebugAndroid();
        }

        public bool IsABTestKey(string key, string value)
        {
            return IsABTestAndroid(key, value);
        }

        public string GetABTestKey(string key)
        {
            return GetABTestAndroid(key);
        }

        /// <summary>
        /// The pattern array goes to the activity unchanged and its bool reply is discarded.
        /// </summary>
        public void ShowVibrator(long[] arr)
        {
            var currentActivity = GetMainActivity();
            currentActivity.Call<bool>("showVibrator",arr);
        }

        public void Shake(int shakeFlag)
        {
            // Only flag 0 vibrates; every other value does nothing.
            if (shakeFlag == 0)
            {
                Handheld.Vibrate();
            }
        }
        public void ShowVibratorNoDelay(long milliseconds)
        {
            // Returns without vibrating when the player's shake setting is off; ShowVibrator and
            // CancelVibrator do not check this setting.
            if(!GameGlobalData.GameSettingPrefas.IsShake)
            {
                return;
            }
            var currentActivity = GetMainActivity();
            currentActivity.Call<bool>("showVibratorNoDelay", milliseconds);
        }

        public void CancelVibrator()
        {
            var currentActivity = GetMainActivity();
            currentActivity.Call<bool>("cancelVibrator");
        }

        /// <summary>
        /// A new AndroidJavaClass is made on each call, and the three strings pass straight to the
        /// static method.
        /// </summary>
        public void ShareFB(string title,string context,string param)
        {
            var cls_InterfaceAndroid =
                new AndroidJavaClass("com.common.core.CommonCoreUtil");
            cls_InterfaceAndroid.CallStatic("startShareFB", title, context, param);
        }
        public void ShareMessenger(string title, string context, string param)
        {
            var cls_InterfaceAndroid =
                new AndroidJavaClass("com.common.core.CommonCoreUtil");
            cls_InterfaceAndroid.CallStatic("startShareMessenger", title, context, param);
        }
        public void GooglePay(string orderId, string itemType = "inapp")
        {
            // The orderId must be a key of GoogleSkuIdDic; otherwise an error is logged and
            // neither the analytics call nor the purchase call happens.
            if(!GameGlobalData.GoogleSkuIdDic.ContainsKey(orderId))
            {
                Debug.LogError("GooglePay GoogleSkuIdDic not contain orderId :" + orderId);
                return;
            }
            // Only "subs" counts as a subscription; any other item type is logged as a shop
            // purchase with its orderId.
            if (itemType == "subs")
            {
                GameAnalysisData.BuyFromSubscribeStart();
            }
            else
            {
                GameAnalysisData.BuyFromShopStart(orderId);
            }
            var cls_InterfaceAndroid =
               new AndroidJavaClass("com.common.core.CommonCoreUtil");
            // The dictionary key itself, not its value, is passed to native code.
            cls_InterfaceAndroid.CallStatic("googlePayUtil", orderId, itemType);
        }

        public void QueryInventoryAsync()
        {
            // Nothing is queried while the dictionary is empty; otherwise all its values go as one
            // string array after a fixed first argument.
            if(GameGlobalData.GoogleSkuIdDic.Count > 0)
            {
                var cls_InterfaceAndroid =
                  new AndroidJavaClass("com.common.core.CommonCoreUtil");
                cls_InterfaceAndroid.CallStatic("googleQueryInventoryAsync", "QueryInventoryAsync", GameGlobalData.GoogleSkuIdDic.Values.ToArray());
            }
        }

        public string[] GetAdParamAndroid()
        {
            AndroidJavaObject currentActivity = GetMainActivity();
            return currentActivity.Call<string[]>("getAdParam");
        }

        public bool GetIsAdDebug()
        {
            AndroidJavaObject currentActivity = GetMainActivity();
            return currentActivity.Call<bool>("getIsAdDebug");
        }

        private bool GetAdTestAndroid()
        {
            AndroidJavaObject currentActivity = GetMainActivity();
            return currentActivity.Call<bool>("getIsAdTest");
        }

        private bool GetUmTestAndroid()
        {
            AndroidJavaObject currentActivity = GetMainActivity();
            return currentActivity.Call<bool>("getIsUmTest");
        }

        private bool GetUmDebugAndroid()
        {
            AndroidJavaObject currentActivity = GetMainActivity();
            return currentActivity.Call<bool>("getIsUmDebug");
        }

        private bool IsABTestAndroid(string key, string value)
        {
            AndroidJavaObject currentActivity = GetMainActivity();
            return currentActivity.Call<bool>("isABTestKey", key, value);
        }

        private string GetABTestAndroid(string key)
        {
            AndroidJavaObject currentActivity = GetMainActivity();
            return currentActivity.Call<string>("getABTestValue", key);
        }

        /// <summary>
        /// Looks the activity up afresh on every call; nothing is cached here.
        /// </summary>
        private AndroidJavaObject GetMainActivity()
        {
            AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            var currentActivity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
            return currentActivity;
        }

        private AndroidJavaObject GetAndroidClass(string package, string className)
        {
            AndroidJavaClass javaClass = new AndroidJavaClass(package + "." + className);
            return javaClass.GetStatic<AndroidJavaObject>(className);
        }

        public void AdjustTrackEvent(string eventName)
        {
            var currentActivity = GetMainActivity();
            currentActivity.Call("adjustEvent", eventName);
        }

        public void AdjustTrackEventParam(string eventName, Dictionary<string, string> dic)
        {
            List<string> keyStringArray = new List<string>();
            List<string> valueStringArray = new List<string>();
            var currentActivity = GetMainActivity();
            currentActivity.Call("adjustEventParam", eventName, keyStringArray.ToArray(), valueStringArray.ToArray());
        }

        /// <summary>
        /// Passes a fixed string to the native callSignatures method and returns its bool answer as
        /// given.
        /// </summary>
        public bool IsCorrect()
        {
            string md5Data = "D0:D0:20:3A:DF:9F:4C:AF:04:9C:A3:D9:14:5C:AB:48:75:7A:F1:A9:";
            var cls_InterfaceAndroid = new AndroidJavaClass("com.common.core.CommonCoreUtil");
            return cls_InterfaceAndroid.CallStatic<bool>("callSignatures", md5Data);
        }

        public float GetMemory()
        {
            var cls_InterfaceAndroid =
                new AndroidJavaClass("com.common.core.CommonCoreUtil");
            // Returns the float as native code reports it, with no conversion.
            return cls_InterfaceAndroid.CallStatic<float>("getMemory");
        }

        public string GetGaID()
        {
            // The activity is asked only while the cached value is empty; any other reply, null
            // included, is kept for later calls.
            if(_gaidTemp == string.Empty)
            {
                AndroidJavaObject currentActivity = GetMainActivity();
                _gaidTemp = currentActivity.Call<string>("getGoogleAdsID");
            }
            return _gaidTemp;
        }

        public string GetVersion()
        {
            AndroidJavaObject currentActivity = GetMainActivity();
            return currentActivity.Call<string>("getVersion");
        }

        public string GetVersionCode()
        {
            AndroidJavaObject currentActivity = GetMainActivity();
            return currentActivity.Call<string>("getBuildId");
        }

        public string GetPackName()
        {
            AndroidJavaObject currentActivity = GetMainActivity();
            return currentActivity.Call<string>("getPackName");
        }
    }
}
