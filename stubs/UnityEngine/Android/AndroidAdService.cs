// Stand-in for the Hippo ad service on the phone (the Java classes under com.jaguar.ads that the game's
// wrappers call): once initialised it loads ads and reports them loaded to the registered listener proxy;
// showing a rewarded video reports shown, rewarded (unless AndroidDevice.VideoWatchedToEnd is off) and
// closed; an interstitial shown and closed. Reports reach the listeners on the next frame, in call order.
// Three Java surfaces are answered, as the game's wrappers use them:
//  - com.jaguar.ads.HippoSdk.init, and one object per ad: new com.jaguar.ads.HippoBannerAd(id),
//    new com.jaguar.ads.HippoInterstitialAd(id), com.jaguar.ads.HippoRewardedVideoAd.getInstance(id);
//    each has setAdListener, load and show; the game loads them itself.
//  - com.jaguar.ads.simple.Simpleton (src/Simpleton.cs) and com.jaguar.ads.cn.HippoSDK (stubs/Plugins/Hippo):
//    static calls by placement id; a placement loads when it is initialised and again after it is closed.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    internal static class AndroidAdService
    {
        internal const string HippoSdkClass = "com.jaguar.ads.HippoSdk";
        internal const string SimpletonClass = "com.jaguar.ads.simple.Simpleton";
        internal const string CnClass = "com.jaguar.ads.cn.HippoSDK";

        const int ErrorNotInitialised = 1;
        const int ErrorNotLoaded = 2;
        const int ErrorNoFill = 3;

        static bool s_Initialised;
        static readonly Dictionary<string, AdObject> s_VideoInstances = new Dictionary<string, AdObject>();
        static readonly List<AdObject> s_Objects = new List<AdObject>();
        static readonly PlacementService s_Simpleton = new PlacementService(SimpletonClass,
            "setSimpletonListener", "onAdLoadSucceed", "onAdShown", "onVideoCompleteRewarded", "onAdLoadError", "onAdClosed",
            "banner", "interest", "reward", "float");
        static readonly PlacementService s_Cn = new PlacementService(CnClass,
            "setListener", "onAdLoaded", "onAdShown", "onVideoRewarded", "onAdError", "onAdClosed",
            "banner", "interstitial", "rewardVideo", "fullScreenVideo");

        enum Kind { Banner, Interstitial, Video, Extra }

        internal static void Reset()
        {
            s_Initialised = false;
            s_VideoInstances.Clear();
            s_Objects.Clear();
            s_Simpleton.Reset();
            s_Cn.Reset();
        }

        internal static bool IsLoaded(string id)
        {
            if (s_Simpleton.IsLoaded(id) || s_Cn.IsLoaded(id)) return true;
            foreach (AdObject ad in s_Objects)
                if (ad.Id == id && ad.Loaded) return true;
            return false;
        }

        internal static JavaObject NewObject(string className, object[] args)
        {
            if (className == "com.jaguar.ads.HippoBannerAd") return Track(new AdObject(className, Kind.Banner, AndroidDevice.Arg(args, 0)));
            if (className == "com.jaguar.ads.HippoInterstitialAd") return Track(new AdObject(className, Kind.Interstitial, AndroidDevice.Arg(args, 0)));
            return null;
        }

        static AdObject Track(AdObject ad)
        {
            s_Objects.Add(ad);
            return ad;
        }

        internal static bool TryCallStatic(string className, string method, object[] args, out object result)
        {
            result = null;
            switch (className)
            {
                case HippoSdkClass:
                    if (method != "init") return false;
                    // init(activity, appkey, appsecret, channel)
                    Init(AndroidDevice.Arg(args, 1), className);
                    return true;
                case "com.jaguar.ads.HippoRewardedVideoAd":
                    if (method != "getInstance") return false;
                    string id = AndroidDevice.Arg(args, 0) ?? "";
                    AdObject video;
                    if (!s_VideoInstances.TryGetValue(id, out video))
                    {
                        video = Track(new AdObject(className, Kind.Video, id));
                        s_VideoInstances[id] = video;
                    }
                    result = video;
                    return true;
                case SimpletonClass:
                    return s_Simpleton.TryCall(method, args, out result);
                case CnClass:
                    return s_Cn.TryCall(method, args, out result);
            }
            return false;
        }

        /// <summary>The service starts with a non-empty app key (null: the key comes from the app's manifest).</summary>
        static bool Init(string appKey, string className)
        {
            if (appKey != null && appKey.Length == 0)
            {
                Debug.LogWarning("[AndroidDevice] " + className + ".init: empty app key");
                return false;
            }
            s_Initialised = true;
            Debug.Log("[AndroidDevice] " + className + ".init: ad service started");
            return true;
        }

        static void Report(AndroidJavaProxy listener, string method, params object[] args)
        {
            AndroidDevice.AdReports.Add(method + "(" + string.Join(", ", Array.ConvertAll(args, a => a == null ? "null" : a.ToString())) + ")");
            if (listener == null)
            {
                Debug.LogWarning("[AndroidDevice] ad report " + method + " has no listener");
                return;
            }
            // Each callback stands alone, as on the phone: one that throws is logged and the next still comes.
            try { listener.Invoke(method, args); }
            catch (Exception e) { Engine.LogException(e); }
        }

        /// <summary>An ad object of the first surface: its own listener, load and show.</summary>
        sealed class AdObject : JavaObject
        {
            readonly string m_ClassName;
            internal readonly Kind AdKind;
            internal readonly string Id;
            internal AndroidJavaProxy Listener;
            internal bool Loaded;

            internal AdObject(string className, Kind kind, string id)
            {
                m_ClassName = className;
                AdKind = kind;
                Id = id;
            }

            internal override string ClassName { get { return m_ClassName; } }

            internal override bool TryCall(string method, object[] args, out object result)
            {
                result = null;
                switch (method)
                {
                    case "setAdListener":
                        Listener = args.Length > 0 ? args[0] as AndroidJavaProxy : null;
                        return true;
                    case "load":
                        Load();
                        return true;
                    case "show":
                        result = Show();
                        return true;
                }
                return false;
            }

            /// <summary>
            /// Nothing is fetched here. Once the service is initialised, a load always succeeds on
            /// the next frame unless AndroidDevice.AdNoFill is set, whereas an ad service on the
            /// phone fetches the ad over the network and can fail or take longer.
            /// </summary>
            void Load()
            {
                if (!s_Initialised)
                    AndroidDevice.Post(() => Report(Listener, "onAdError", ErrorNotInitialised, "HippoSdk not initialised"));
                else if (AndroidDevice.AdNoFill)
                    AndroidDevice.Post(() => Report(Listener, "onAdError", ErrorNoFill, "no fill"));
                else
                    AndroidDevice.Post(() =>
                    {
                        Loaded = true;
                        Report(Listener, "onAdLoaded");
                    });
            }

            bool Show()
            {
                if (!Loaded)
                {
                    AndroidDevice.Post(() => Report(Listener, "onAdError", ErrorNotLoaded, "ad not loaded: " + Id));
                    return false;
                }
                if (AdKind == Kind.Banner)
                {
                    AndroidDevice.Post(() => Report(Listener, "onAdShow"));
                    return true;
                }
                Loaded = false;
                bool rewarded = AndroidDevice.VideoWatchedToEnd;
                AndroidDevice.Post(() =>
                {
                    Report(Listener, "onAdShow");
                    if (AdKind == Kind.Video)
                    {
                        Report(Listener, "onVideoPlayStart");
                        if (rewarded) Report(Listener, "onVideoReward");
                    }
                    Report(Listener, "onAdClose");
                });
                return true;
            }
        }

        sealed class Placement
        {
            internal string Id;
            internal Kind AdKind;
            internal bool Loaded;
        }

        /// <summary>A surface answering static calls by placement id (Simpleton, the CN SDK).</summary>
        sealed class PlacementService
        {
            readonly string m_ClassName;
            readonly string m_SetListener, m_OnLoaded, m_OnShown, m_OnRewarded, m_OnError, m_OnClosed;
            readonly string[] m_TypeNames;
            readonly Dictionary<string, Placement> m_Placements = new Dictionary<string, Placement>();
            AndroidJavaProxy m_Listener;

            internal PlacementService(string className, string setListener, string onLoaded, string onShown, string onRewarded,
                string onError, string onClosed, string banner, string interstitial, string video, string extra)
            {
                m_ClassName = className;
                m_SetListener = setListener;
                m_OnLoaded = onLoaded;
                m_OnShown = onShown;
                m_OnRewarded = onRewarded;
                m_OnError = onError;
                m_OnClosed = onClosed;
                m_TypeNames = new[] { banner, interstitial, video, extra };
            }

            internal void Reset()
            {
                m_Placements.Clear();
                m_Listener = null;
            }

            internal bool IsLoaded(string id)
            {
                Placement p;
                return id != null && m_Placements.TryGetValue(id, out p) && p.Loaded;
            }

            string TypeName(Kind kind)
            {
                return m_TypeNames[(int)kind];
            }

            internal bool TryCall(string method, object[] args, out object result)
            {
                result = null;
                string id = AndroidDevice.Arg(args, 0);
                if (method == m_SetListener)
                {
                    m_Listener = args.Length > 0 ? args[0] as AndroidJavaProxy : null;
                    return true;
                }
                switch (method)
                {
                    case "init":
                    {
                        // Simpleton: init(activity, appkey, appsecret, listener); CN: init(activity, listener or null)
                        AndroidJavaProxy initListener = args.Length > 0 ? args[args.Length - 1] as AndroidJavaProxy : null;
                        string appKey = args.Length >= 4 ? AndroidDevice.Arg(args, 1) ?? "" : null;
                        bool ok = Init(appKey, m_ClassName);
                        if (initListener != null)
                        {
                            if (ok) AndroidDevice.Post(() => Report(initListener, "onInitSuccess"));
                            else AndroidDevice.Post(() => Report(initListener, "onInitFailed", "empty app key"));
                        }
                        return true;
                    }
                    case "initBannerAd": Register(Kind.Banner, id); return true;
                    case "initInterstitialAd": Register(Kind.Interstitial, id); return true;
                    case "initRewardedVideoAd": Register(Kind.Video, id); return true;
                    case "initFloatVideoAd":
                    case "initFullScreenVideoAd": Register(Kind.Extra, id); return true;
                    case "showBannerAd": Show(Kind.Banner, id); return true;
                    case "showInterstitialAd": Show(Kind.Interstitial, id); return true;
                    case "showVideoAd": Show(Kind.Video, id); return true;
                    case "showFloatVideoAd": Show(Kind.Extra, id); return true;
                    case "hideBannerAd":
                    case "hideFloatVideoAd":
                        return true;
                    case "isLoaded":
                        result = IsLoaded(id);
                        return true;
                    case "hippoSDKELog":
                        Debug.Log("[HippoSDK] " + id);
                        return true;
                }
                return false;
            }

            void Register(Kind kind, string id)
            {
                if (string.IsNullOrEmpty(id))
                {
                    AndroidDevice.Post(() => Report(m_Listener, m_OnError, TypeName(kind), "invalid placement id"));
                    return;
                }
                Placement p;
                if (!m_Placements.TryGetValue(id, out p))
                {
                    p = new Placement { Id = id, AdKind = kind };
                    m_Placements[id] = p;
                }
                Load(p);
            }

            void Load(Placement p)
            {
                string type = TypeName(p.AdKind);
                if (!s_Initialised)
                    AndroidDevice.Post(() => Report(m_Listener, m_OnError, type, "HippoSDK not initialised"));
                else if (AndroidDevice.AdNoFill)
                    AndroidDevice.Post(() => Report(m_Listener, m_OnError, type, "no fill: " + p.Id));
                else
                    AndroidDevice.Post(() =>
                    {
                        p.Loaded = true;
                        Report(m_Listener, m_OnLoaded, type, p.Id);
                    });
            }

            void Show(Kind kind, string id)
            {
                Placement p;
                if (id == null || !m_Placements.TryGetValue(id, out p) || !p.Loaded)
                {
                    AndroidDevice.Post(() => Report(m_Listener, m_OnError, TypeName(kind), "ad not ready: " + id));
                    return;
                }
                string type = TypeName(p.AdKind);
                if (p.AdKind == Kind.Banner)
                {
                    AndroidDevice.Post(() => Report(m_Listener, m_OnShown, type, id));
                    return;
                }
                p.Loaded = false;
                bool rewarded = p.AdKind == Kind.Video && AndroidDevice.VideoWatchedToEnd;
                AndroidDevice.Post(() =>
                {
                    Report(m_Listener, m_OnShown, type, id);
                    if (rewarded) Report(m_Listener, m_OnRewarded, id);
                    Report(m_Listener, m_OnClosed, type, id);
                    Load(p);
                });
            }
        }
    }
}
