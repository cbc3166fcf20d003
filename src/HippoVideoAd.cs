/*
 * Wraps the Java rewarded video ad behind a single shared C# instance. getInstance creates the
 * wrapper on first use, and the private constructor gets the Java object from a static getInstance
 * call on the Java class. registCallBack copies the seven CallBack_ delegates into a
 * HippoVideoListenerProxy, which adds reward and play-start events to the load, error, click, show
 * and close set. loadAd and showAd post their calls to the activity's UI thread. Set the CallBack_
 * fields before registCallBack, since the proxy keeps the values it was given.
 */
using UnityEngine;

/// <summary>
/// 视频广告对象
/// </summary>
public sealed class HippoVideoAd : System.IDisposable
{
    private static HippoVideoAd hippoVideoAd;
    private static AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
    private static AndroidJavaObject currentActivity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");



    private AndroidJavaObject androidHippoVideoAd = null;

    // Create a new VideoAd object.
    private HippoVideoAd(string placementID)
    {
        AndroidJavaClass hippoRewardedVideoAd = new AndroidJavaClass("com.jaguar.ads.HippoRewardedVideoAd");
        // The Java object comes from a static factory call on the Java class rather than from a
        // constructor.
        androidHippoVideoAd = hippoRewardedVideoAd.CallStatic<AndroidJavaObject>("getInstance", placementID);
    }

    /// <summary>
    /// Only the first call's placementID is used; later calls return the same wrapper whatever id
    /// they pass. For example, getInstance("a") followed by getInstance("b") gives the wrapper
    /// built for "a" both times.
    /// </summary>
    public static HippoVideoAd getInstance(string placementID)
    {
        if (hippoVideoAd == null)
        {
            hippoVideoAd = new HippoVideoAd(placementID);
        }
        return hippoVideoAd;
    }

    public HippoVideoAdLoaded CallBack_AdLoad;
    public HippoVideoAdError CallBack_AdError;
    public HippoVideoAdReward CallBack_AdReward;
    public HippoVideoAdClick CallBack_AdClick;
    public HippoVideoAdClose CallBack_AdClose;
    public HippoVideoAdStart CallBack_AdStart;
    public HippoVideoAdShow CallBack_AdShow;

    

    public void registCallBack()
    {
        HippoVideoListenerProxy videoListenerProxy = new HippoVideoListenerProxy();
        videoListenerProxy.adError = CallBack_AdError;
        videoListenerProxy.adLoaded = CallBack_AdLoad;
        videoListenerProxy.adReward = CallBack_AdReward;
        videoListenerProxy.adClose = CallBack_AdClose;
        videoListenerProxy.adStart = CallBack_AdStart;
        videoListenerProxy.adShow = CallBack_AdShow;
        videoListenerProxy.adClick = CallBack_AdClick;
        androidHippoVideoAd.Call("setAdListener", videoListenerProxy);
    }
    /// <summary>
    /// 加载视频广告
    /// </summary>
    public void loadAd()
    {
        currentActivity.Call("runOnUiThread", new AndroidJavaRunnable(() => { androidHippoVideoAd.Call("load"); }));
    }

    /// <summary>
    /// 显示视频广告
    /// </summary>
    public void showAd()
    {
        // show is called as returning a bool, but that result is dropped inside the runnable, so
        // showAd cannot report whether anything was shown.
        currentActivity.Call("runOnUiThread", new AndroidJavaRunnable(() => { androidHippoVideoAd.Call<bool>("show"); }));
    }

    public void Dispose()
    {
        Dispose(true);
        System.GC.SuppressFinalize(this);
    }

    private void Dispose(bool iAmBeingCalledFromDisposeAndNotFinalize)
    {

    }
}


/// <summary>
/// The Java side calls these methods by name, including onVideoReward and onVideoPlayStart; each
/// one does nothing when its delegate is null.
/// </summary>
public class HippoVideoListenerProxy : AndroidJavaProxy
{
    public HippoVideoAdLoaded adLoaded;
    public HippoVideoAdError adError;
    public HippoVideoAdReward adReward;
    public HippoVideoAdClose adClose;
    public HippoVideoAdStart adStart;
    public HippoVideoAdClick adClick;
    public HippoVideoAdShow adShow;

    public HippoVideoListenerProxy() : base("com.jaguar.ads.RewardedVideoAdListener")
    {
    }
    public void onAdLoaded()
    {
        if (adLoaded != null)
            adLoaded();
    }


    public void onAdError(int errorcode, string errormsg)
    {
        if (adError != null)
            adError(errorcode, errormsg);
    }

    public void onVideoReward()
    {
        if (adReward != null)
            adReward();
    }

    public void onAdClick()
    {
        if (adClick != null)
            adClick();
    }

    public void onAdShow()
    {
        if (adShow != null)
            adShow();
    }

    public void onAdClose()
    {
        if (adClose != null)
            adClose();
    }

    public void onVideoPlayStart()
    {
        if (adStart != null)
            adStart();
    }
}
