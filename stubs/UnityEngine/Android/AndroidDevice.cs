// Stand-in for the Android phone behind Unity's Java bridge: answers calls by Java class and method name.
// com.unity3d.player.UnityPlayer.currentActivity (the game's activity), com.common.core.CommonCoreUtil
// (signature check, Google Pay, shares), java.util.HashMap, com.jaguar.debug.Console and the Hippo ad
// service under com.jaguar.ads (AndroidAdService.cs). Java-side callbacks (listener proxies, UnitySendMessage)
// are delivered on the next frame by a hidden object's Update. Not part of Unity's API: tests read what the
// device recorded through the public static members below.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>A Java object living on the device.</summary>
    internal abstract class JavaObject
    {
        internal abstract string ClassName { get; }

        /// <summary>False when the object has no method of that name.</summary>
        internal abstract bool TryCall(string method, object[] args, out object result);
    }

    /// <summary>A Firebase or Adjust event the activity was asked to send.</summary>
    public sealed class DeviceEvent
    {
        public string Name;
        public Dictionary<string, string> Parameters = new Dictionary<string, string>();
    }

    /// <summary>A Google Pay request and how it was answered.</summary>
    public sealed class DevicePurchase
    {
        public string Sku;
        /// <summary>The CallbackHandler method the answer went to, and its message.</summary>
        public string AnswerMethod;
        public string AnswerMessage;
    }

    public static class AndroidDevice
    {
        public const string UnityPlayerClass = "com.unity3d.player.UnityPlayer";
        public const string CommonCoreClass = "com.common.core.CommonCoreUtil";
        /// <summary>The scene object the Java side sends its UnitySendMessage answers to.</summary>
        public const string CallbackObjectName = "CallbackHandler";

        // ---- what tests read ----
        /// <summary>Vibration patterns in milliseconds (showVibrator; showVibratorNoDelay gives one entry).</summary>
        public static readonly List<long[]> Vibrations = new List<long[]>();
        public static readonly List<DeviceEvent> FirebaseEvents = new List<DeviceEvent>();
        public static readonly List<DeviceEvent> AdjustEvents = new List<DeviceEvent>();
        public static readonly List<DevicePurchase> Purchases = new List<DevicePurchase>();
        /// <summary>What the ad service reported to the game's listeners, as "method(arg, ...)", in order.</summary>
        public static readonly List<string> AdReports = new List<string>();

        // ---- what a test's own call may set ----
        /// <summary>False (the default): Google Pay answers unpaid. Only a test sets it true.</summary>
        public static bool GooglePayPaid { get; set; }
        /// <summary>True: ad loads fail with "no fill" instead of reporting loaded.</summary>
        public static bool AdNoFill { get; set; }
        /// <summary>False: the player closes a rewarded video before its end, so no reward is reported.</summary>
        public static bool VideoWatchedToEnd { get; set; } = true;

        /// <summary>Whether the ad service holds a loaded ad for this placement id.</summary>
        public static bool IsAdLoaded(string placementId)
        {
            return AndroidAdService.IsLoaded(placementId);
        }

        /// <summary>Tests: forgets what was recorded and queued and turns the ad service off again.</summary>
        public static void Reset()
        {
            Vibrations.Clear();
            FirebaseEvents.Clear();
            AdjustEvents.Clear();
            Purchases.Clear();
            AdReports.Clear();
            GooglePayPaid = false;
            AdNoFill = false;
            VideoWatchedToEnd = true;
            s_Statics.Clear();
            lock (s_Pending) s_Pending.Clear();
            AndroidAdService.Reset();
        }

        // ---- settings ----
        static string Setting(string name, string fallback)
        {
            string value = Environment.GetEnvironmentVariable(name);
            return string.IsNullOrEmpty(value) ? fallback : value;
        }

        static Dictionary<string, string> AbTests()
        {
            var result = new Dictionary<string, string>();
            foreach (string entry in Setting("GAME_ANDROID_ABTEST", "").Split(new[] { ',', ';' }, StringSplitOptions.RemoveEmptyEntries))
            {
                int eq = entry.IndexOf('=');
                if (eq > 0) result[entry.Substring(0, eq).Trim()] = entry.Substring(eq + 1).Trim();
            }
            return result;
        }

        // ---- the bridge's entry points ----
        static readonly Dictionary<string, object> s_Statics = new Dictionary<string, object>();
        static readonly Activity s_Activity = new Activity();
        static AndroidJavaObject s_ActivityObject;

        internal static JavaObject NewObject(string className, object[] args)
        {
            if (className == "java.util.HashMap") return new JavaHashMap();
            JavaObject ad = AndroidAdService.NewObject(className, args);
            if (ad != null) return ad;
            return new UnknownObject(className);
        }

        internal static object CallMethod(AndroidJavaObject target, string method, object[] args)
        {
            object result;
            if (target.m_Java != null && target.m_Java.TryCall(method, args, out result)) return result;
            if (target.m_Java == null) return CallStatic(target.m_ClassName, method, args);
            return Unknown(target.m_ClassName, method);
        }

        internal static object CallStatic(string className, string method, object[] args)
        {
            object result;
            if (className == CommonCoreClass && CommonCore(method, args, out result)) return result;
            if (AndroidAdService.TryCallStatic(className, method, args, out result)) return result;
            return Unknown(className, method);
        }

        internal static object GetStatic(string className, string fieldName)
        {
            if (className == UnityPlayerClass && fieldName == "currentActivity")
            {
                if (s_ActivityObject == null) s_ActivityObject = new AndroidJavaObject("android.app.Activity", s_Activity);
                return s_ActivityObject;
            }
            object value;
            if (s_Statics.TryGetValue(className + "." + fieldName, out value)) return value;
            return Unknown(className, fieldName);
        }

        internal static void SetStatic(string className, string fieldName, object value)
        {
            s_Statics[className + "." + fieldName] = value;
        }

        static object Unknown(string className, string member)
        {
            Debug.LogWarning("[AndroidDevice] no answer for " + className + "." + member + ", default returned");
            return null;
        }

        /// <summary>The value a Java call gave, as the C# type the caller asked for; default when absent.</summary>
        internal static T Convert<T>(object value)
        {
            if (value == null) return default(T);
            if (value is T) return (T)value;
            if (value is JavaObject && typeof(AndroidJavaObject).IsAssignableFrom(typeof(T)))
            {
                var java = (JavaObject)value;
                return (T)(object)new AndroidJavaObject(java.ClassName, java);
            }
            try
            {
                return (T)System.Convert.ChangeType(value, typeof(T));
            }
            catch (Exception)
            {
                Debug.LogWarning("[AndroidDevice] cannot give " + value.GetType().Name + " as " + typeof(T).Name);
                return default(T);
            }
        }

        internal static string Arg(object[] args, int i)
        {
            return i < args.Length && args[i] != null ? args[i].ToString() : null;
        }

        static string[] ArgArray(object[] args, int i)
        {
            return i < args.Length && args[i] is string[] ? (string[])args[i] : new string[0];
        }

        static Dictionary<string, string> Pairs(string[] keys, string[] values)
        {
            var result = new Dictionary<string, string>();
            for (int i = 0; i < keys.Length; i++) result[keys[i]] = i < values.Length ? values[i] : null;
            return result;
        }

        // ---- Java-side callbacks, delivered on the loop ----
        static readonly List<Action> s_Pending = new List<Action>();
        static DeviceLoop s_Loop;

        /// <summary>Queues a report from the Java side; it runs on the next frame's Update.</summary>
        internal static void Post(Action report)
        {
            lock (s_Pending) s_Pending.Add(report);
            if (s_Loop == null)
            {
                var go = new GameObject("AndroidDevice");
                s_Loop = go.AddComponent<DeviceLoop>();
                Object.DontDestroyOnLoad(go);
            }
        }

        internal static void RunPending()
        {
            Action[] batch;
            lock (s_Pending)
            {
                batch = s_Pending.ToArray();
                s_Pending.Clear();
            }
            foreach (Action report in batch)
            {
                try { report(); }
                catch (Exception e) { Engine.LogException(e); }
            }
        }

        /// <summary>UnitySendMessage from Java: the named scene object gets the message next frame.</summary>
        static void UnitySendMessage(string objectName, string method, string message)
        {
            Post(() =>
            {
                GameObject go = GameObject.Find(objectName);
                if (go == null)
                    Debug.LogWarning("[AndroidDevice] UnitySendMessage: no object " + objectName + " for " + method);
                else
                    go.SendMessage(method, message);
            });
        }

        // ---- com.common.core.CommonCoreUtil ----
        static int s_OrderCount;

        static bool CommonCore(string method, object[] args, out object result)
        {
            result = null;
            switch (method)
            {
                case "callSignatures":
                    // The licence check stays in force: this device never vouches for the signature.
                    Debug.Log("[AndroidDevice] callSignatures refused");
                    result = false;
                    return true;
                case "googlePayUtil":
                    GooglePay(Arg(args, 0), Arg(args, 1));
                    return true;
                case "startShareFB":
                case "startShareMessenger":
                    Debug.Log("[AndroidDevice] share to " + (method == "startShareFB" ? "FB" : "Messenger") + ": " + Arg(args, 0));
                    return true;
                case "getMemory":
                    result = (float)(Environment.WorkingSet / (1024.0 * 1024.0));
                    return true;
            }
            return false;
        }

        static void GooglePay(string sku, string itemType)
        {
            var purchase = new DevicePurchase { Sku = sku };
            if (!GooglePayPaid)
            {
                purchase.AnswerMethod = "GooglePayFail";
                purchase.AnswerMessage = sku + "|unpaid";
            }
            else
            {
                string orderId = "order-" + sku + "-" + (++s_OrderCount);
                if (itemType == "subs")
                {
                    purchase.AnswerMethod = "GoogleVipSuccess";
                    purchase.AnswerMessage = sku + "|" + DateTimeOffset.UtcNow.ToUnixTimeMilliseconds() + "|" + orderId;
                }
                else
                {
                    purchase.AnswerMethod = "GooglePaySuccess";
                    purchase.AnswerMessage = sku + "|" + orderId;
                }
            }
            Purchases.Add(purchase);
            Debug.Log("[AndroidDevice] Google Pay " + sku + " (" + itemType + "): " + purchase.AnswerMethod);
            UnitySendMessage(CallbackObjectName, purchase.AnswerMethod, purchase.AnswerMessage);
        }

        // ---- com.unity3d.player.UnityPlayer.currentActivity ----
        sealed class Activity : JavaObject
        {
            internal override string ClassName { get { return "android.app.Activity"; } }

            internal override bool TryCall(string method, object[] args, out object result)
            {
                result = null;
                switch (method)
                {
                    case "runOnUiThread":
                        var runnable = args.Length > 0 ? args[0] as AndroidJavaRunnable : null;
                        if (runnable != null) runnable();
                        return true;
                    case "getIsAdDebug":
                    case "getIsAdTest":
                    case "getIsUmTest":
                    case "getIsUmDebug":
                        result = false;
                        return true;
                    case "getAdParam":
                        result = Setting("GAME_ANDROID_AD_PARAM", "").Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                        return true;
                    case "isABTestKey":
                        string abValue;
                        result = AbTests().TryGetValue(Arg(args, 0) ?? "", out abValue) && abValue == Arg(args, 1);
                        return true;
                    case "getABTestValue":
                        string value;
                        result = AbTests().TryGetValue(Arg(args, 0) ?? "", out value) ? value : "";
                        return true;
                    case "showVibrator":
                        Vibrations.Add(args.Length > 0 && args[0] is long[] ? (long[])((long[])args[0]).Clone() : new long[0]);
                        result = true;
                        return true;
                    case "showVibratorNoDelay":
                        Vibrations.Add(new[] { args.Length > 0 ? System.Convert.ToInt64(args[0]) : 0L });
                        result = true;
                        return true;
                    case "cancelVibrator":
                        result = true;
                        return true;
                    case "adjustEvent":
                        AdjustEvents.Add(new DeviceEvent { Name = Arg(args, 0) });
                        return true;
                    case "adjustEventParam":
                        AdjustEvents.Add(new DeviceEvent { Name = Arg(args, 0), Parameters = Pairs(ArgArray(args, 1), ArgArray(args, 2)) });
                        return true;
                    case "fireBaseOnEvent":
                        FirebaseEvents.Add(new DeviceEvent { Name = Arg(args, 0), Parameters = Pairs(ArgArray(args, 1), ArgArray(args, 2)) });
                        return true;
                    case "getGoogleAdsID":
                        result = Setting("GAME_ANDROID_GAID", "00000000-0000-0000-0000-000000000000");
                        return true;
                    case "getVersion":
                        result = Setting("GAME_ANDROID_VERSION_NAME", Application.version);
                        return true;
                    case "getBuildId":
                        result = Setting("GAME_ANDROID_VERSION_CODE", "1");
                        return true;
                    case "getPackName":
                        result = Setting("GAME_ANDROID_PACKAGE", Application.identifier);
                        return true;
                }
                return false;
            }
        }

        // ---- java.util.HashMap ----
        sealed class JavaHashMap : JavaObject
        {
            readonly Dictionary<object, object> m_Map = new Dictionary<object, object>();

            internal override string ClassName { get { return "java.util.HashMap"; } }

            internal override bool TryCall(string method, object[] args, out object result)
            {
                result = null;
                object key = args.Length > 0 ? args[0] ?? "" : "";
                switch (method)
                {
                    case "put":
                        m_Map.TryGetValue(key, out result);
                        m_Map[key] = args.Length > 1 ? args[1] : null;
                        return true;
                    case "get":
                        m_Map.TryGetValue(key, out result);
                        return true;
                    case "size":
                        result = m_Map.Count;
                        return true;
                }
                return false;
            }
        }

        /// <summary>An object of a class the device does not know: every call logs and gives the default.</summary>
        sealed class UnknownObject : JavaObject
        {
            readonly string m_ClassName;
            internal UnknownObject(string className) { m_ClassName = className; }
            internal override string ClassName { get { return m_ClassName; } }
            internal override bool TryCall(string method, object[] args, out object result)
            {
                result = null;
                return false;
            }
        }

        /// <summary>Runs the Java side's queued callbacks once a frame.</summary>
        internal sealed class DeviceLoop : MonoBehaviour
        {
            void Update()
            {
                RunPending();
            }
        }
    }
}
