/*
 * Static Unity-side facade over the Java Simpleton class. init starts the SDK with an init
 * listener proxy, and the initXxxAd methods register placement ids one at a time. Show and hide
 * calls are posted to the activity's UI thread, while IsLoadedAd asks directly. Ad events come
 * back through a SimpletonListenerProxy that registCallBack builds from the static callback_
 * fields; each event is logged through AndroidLogE and forwarded only when its delegate is set.
 * The one-argument show methods are obsolete wrappers that pass this class's default scene name.
 */
using System.Threading;
using UnityEngine;


/// <summary>
/// Simpleton在unity中使用的方法类
/// </summary>
public class Simpleton
{
    /// <summary>
    /// Read once, when the class is first used; every UI-thread call and init use this activity.
    /// </summary>
    private static AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
    private static AndroidJavaObject currentActivity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");

    private static AndroidJavaClass simpleton = new AndroidJavaClass("com.jaguar.ads.simple.Simpleton");

    //默认的场景
    private static string HippoDefaultScence = "hippo_default";
    /// <summary>
    /// 广告被点击时被调用
    /// </summary>
    public delegate void HippoAdClicked(string adType,string hippoPlacementId);
    /// <summary>
    /// 广告关闭时被调用
    /// </summary>
    public delegate void HippoAdClosed(string adType,string hippoPlacementId);
    /// <summary>
    /// 请求广告失败后被调用
    /// </summary>
    public delegate void HippoAdError(string adType,string errorMessage);
    /// <summary>
    /// 广告成功加载后被调用
    /// </summary>
    public delegate void HippoAdLoaded(string adType,string hippoPlacementId);
    /// <summary>
    /// 展示时被调用
    /// </summary>
    public delegate void HippoAdShown(string adType,string hippoPlacementId);


    /// <summary>
    /// Unlike the other ad events, a reward carries only the placement id, not the ad type.
    /// </summary>
    public delegate void HippoRewarded(string hippoPlacementId);

    public delegate void HippoSDKInitSucess( );

    public delegate void HippoSDKInitError(string errorMessage);

    /// <summary>
    /// Java calls onInitSuccess or onInitFailed by name; a result whose delegate is null is dropped
    /// without any log.
    /// </summary>
    public class HippoSDKInitListenerProxy : AndroidJavaProxy
    {
        public HippoSDKInitSucess initSucess;
        public HippoSDKInitError initError;
        public HippoSDKInitListenerProxy() : base("com.jaguar.ads.HippoSDKInitListener")
        {
        }

        public void onInitSuccess()
        {
            if (initSucess != null)
                initSucess();
        }


        public void onInitFailed(string message)
        {
            if (initError != null)
                initError(message);
        }
    }

    /// <summary>
    /// Read only inside registCallBack, which copies them into a new proxy, so assign them before
    /// that call; later changes need another registCallBack.
    /// </summary>
    public static HippoAdLoaded callback_adload;
    public static HippoRewarded callback_reward;
    public static HippoAdShown callback_shown;
    public static HippoAdClicked callback_clicked;
    public static HippoAdError callback_error;
    public static HippoAdClosed callback_closed;

    /// <summary>
    /// The listener goes to Java as given, so build it and set initSucess and initError before
    /// calling.
    /// </summary>
    public static void init(string appkey,string appsecret, HippoSDKInitListenerProxy initListener)
    {
        simpleton.CallStatic("init",currentActivity, appkey,appsecret, initListener);
    }
    /// <summary>
    /// Sends the text to the Java logging method hippoSDKELog; the listener proxy uses it to trace
    /// each forwarded event.
    /// </summary>
    public static void AndroidLogE(string message)
    {
        simpleton.CallStatic("hippoSDKELog", message);
    }

    /// <summary>
    /// 注册
    /// </summary>
    public static void registCallBack()
    {

        // Each call builds a new proxy and hands it to setSimpletonListener, carrying the
        // delegates as they are at this moment.
        SimpletonListenerProxy simpletonListenerProxy = new SimpletonListenerProxy();
        simpletonListenerProxy.adLoaded = callback_adload;
        simpletonListenerProxy.rewarded = callback_reward;
        simpletonListenerProxy.adError = callback_error;
        simpletonListenerProxy.adClosed = callback_closed;
        simpletonListenerProxy.adShown = callback_shown;
        simpletonListenerProxy.adClicked = callback_clicked;
        AndroidLogE("-------unity回调registCallBack---------");
        simpleton.CallStatic("setSimpletonListener", simpletonListenerProxy);
    }

    /// <summary>
    /// The method names and parameter lists must match the Java listener interface, since the proxy
    /// is called by name.
    /// </summary>
    public class SimpletonListenerProxy : AndroidJavaProxy
    {
        public HippoAdLoaded adLoaded;
        public HippoRewarded rewarded;
        public HippoAdError adError;
        public HippoAdShown adShown;
        public HippoAdClicked adClicked;
        public HippoAdClosed adClosed;
        public SimpletonListenerProxy() : base("com.jaguar.ads.simple.SimpletonListener")
        {
        }

        /// <summary>
        /// The log line is written only inside the null check, so an event with no handler leaves
        /// no trace; every method in this proxy follows that pattern.
        /// </summary>
        public void onAdLoadSucceed(string adType,string hippoPlacementId)
        {
            if(adLoaded!=null)
            {
                AndroidLogE("-------unity回调onAdLoadSucceed---------"+hippoPlacementId);
                adLoaded(adType,hippoPlacementId);
            }
        }

        public void onAdShown(string adType,string hippoPlacementId)
        {
            if(adShown != null)
            {
                AndroidLogE("-------unity回调onAdShown---------" + hippoPlacementId);
                adShown(adType,hippoPlacementId);
            }
        }

        public void onAdClicked(string adType, string hippoPlacementId)
        {
            if(adClicked!=null)
            {
                AndroidLogE("-------unity回调adClicked---------" + hippoPlacementId);
                adClicked(adType,hippoPlacementId);
            }
            
        }
        
        public void onVideoCompleteRewarded(string hippoPlacementId)
        {
            if(rewarded!=null)
            {
                AndroidLogE("-------unity回调onVideoCompleteRewarded---------" + hippoPlacementId);
                rewarded(hippoPlacementId);
            }
        }

        public void onAdLoadError(string adType,string errorMessage)
        {
            if (adError != null)
            {
                AndroidLogE("-------unity回调onAdLoadError---------" + adType+"---errorMessage："+ errorMessage);
                adError(adType,errorMessage);
            }
        }

        public void onAdClosed(string adType,string hippoPlacementId)
        {
            if (adClosed != null)
            {
                AndroidLogE("-------unity回调onAdClosed---------"+ adType +"---"+ hippoPlacementId);
                adClosed(adType,hippoPlacementId);
            }

        }
    }
    /// <summary>
    /// Sets the Java console's static LOG_FLAG to true; nothing in this class sets it back to
    /// false.
    /// </summary>
    public static void logMode()
    {
        AndroidJavaClass console = new AndroidJavaClass("com.jaguar.debug.Console");
        console.SetStatic<bool>("LOG_FLAG", true);
    }

    /// <summary>
    /// A null array is skipped. Otherwise each id goes in its own Java call, in array order, so
    /// three ids make three calls. The other initXxxAd methods work the same way.
    /// </summary>
    public static void initBannerAd(string[] ids)
    {
        if (ids != null)
        {
            for (int i = 0; i < ids.Length; i++)
            {
                simpleton.CallStatic("initBannerAd", ids[i]);
            }
        }
    }

    public static void initInterstitialAd(string[] ids)
    {
        if(ids!=null)
        {
            for (int i = 0; i < ids.Length; i++)
            {
                simpleton.CallStatic("initInterstitialAd", ids[i]);
            }
        }
    }

    public static void initRewardedVideoAd(string[] ids)
    {
        if (ids != null)
        {
            for (int i = 0; i < ids.Length; i++)
            {
                simpleton.CallStatic("initRewardedVideoAd", ids[i]);
            }
        }
    }

    public static void initFloatVideoAd(string[] ids)
    {
        if (ids != null)
        {
            for (int i = 0; i < ids.Length; i++)
            {
                simpleton.CallStatic("initFloatVideoAd",ids[i]);
            }
        }
    }




    /// <summary>
    /// 展示横幅广告
    /// </summary>
    [System.Obsolete("This function is obsolete", false)]
    public static void showBannerAd(string hippoPlacementId)
    {
        // The false argument of Obsolete makes each use a compiler warning rather than an error.
        showBannerAd(hippoPlacementId, HippoDefaultScence);
    }

    /// <summary>
    /// 展示横幅广告
    /// </summary>
    /// <param name="hippoPlacementId"></param>
    /// <param name="scence"></param>
    public static void showBannerAd(string hippoPlacementId, string scence)
    {
        // Returns at once; the lambda captures hippoPlacementId and scence, and the Java call runs
        // later on the UI thread.
        RunOnUIThread(new AndroidJavaRunnable(() => { simpleton.CallStatic("showBannerAd", hippoPlacementId, scence); }));
    }
    /// <summary>
    /// 隐藏横幅广告
    /// </summary>
    /// <param name="hippoPlacementId"></param>
    public static void hideBannerAd(string hippoPlacementId)
    {
        RunOnUIThread(new AndroidJavaRunnable(() => { simpleton.CallStatic("hideBannerAd", hippoPlacementId); }));
    }


    /// <summary>
    /// 显示插屏广告
    /// </summary>
    /// <param name="hippoPlacementId"></param>
    [System.Obsolete("This function is obsolete", false)]
    public static void showInterstitialAd(string hippoPlacementId)
    {
        showInterstitialAd(hippoPlacementId, HippoDefaultScence);
    }

    /// <summary>
    /// 显示插屏广告
    /// </summary>
    /// <param name="hippoPlacementId"></param>
    /// <param name="scence"></param>
    public static void showInterstitialAd(string hippoPlacementId, string scence)
    {
        RunOnUIThread(new AndroidJavaRunnable(() => { simpleton.CallStatic("showInterstitialAd", hippoPlacementId, scence); }));
    }

    /// <summary>
    /// 展示视频广告
    /// </summary>
    /// <param name="hippoPlacementId"></param>
    [System.Obsolete("This function is obsolete", false)]
    public static void showVideoAd(string hippoPlacementId)
    {
        showVideoAd(hippoPlacementId, HippoDefaultScence);
    }

    /// <summary>
    /// 展示视频广告  带场景
    /// </summary>
    /// <param name="hippoPlacementId"></param>
    /// <param name="scence"></param>
    public static void showVideoAd(string hippoPlacementId, string scence)
    {
        RunOnUIThread(new AndroidJavaRunnable(() => { simpleton.CallStatic("showVideoAd", hippoPlacementId, scence); }));
    }


    /// <summary>
    /// 展示浮窗广告
    /// </summary>
    /// <param name="hippoPlacementId"></param>
    public static void showFloatVideoAd(string hippoPlacementId, string scence)
    {
        RunOnUIThread(new AndroidJavaRunnable(() => { simpleton.CallStatic("showFloatVideoAd", hippoPlacementId, scence); }));
    }


    /// <summary>
    /// 隐藏浮窗广告
    /// </summary>
    /// <param name="hippoPlacementId"></param>
    public static void hideFloatVideoAd(string hippoPlacementId)
    {
        RunOnUIThread(new AndroidJavaRunnable(() => { simpleton.CallStatic("hideFloatVideoAd", hippoPlacementId); }));
    }


    #region Common
    /// <summary>
    /// Shared by every show and hide method; init, the initXxxAd methods, IsLoadedAd and
    /// AndroidLogE instead call Java directly from the calling thread.
    /// </summary>
    private static void RunOnUIThread(AndroidJavaRunnable r)
    {
        currentActivity.Call("runOnUiThread", r);
    }
    /// <summary>
    /// Is the requested ad loaded?
    /// </summary>
    public static bool IsLoadedAd(string hippoPlacementId)
    {
        // A blocking call on the calling thread, unlike the show methods; the answer reflects the
        // Java state at the moment of the call.
        bool isLoaded = simpleton.CallStatic<bool>("isLoaded", hippoPlacementId);
        
        return isLoaded;
    }

    /// <summary>
    /// 当前线程Id
    /// </summary>
    public static string CurrentThread()
    {
        // Returns the managed id of the calling C# thread as a decimal string.
        return Thread.CurrentThread.ManagedThreadId.ToString();
    }


    #endregion
}
