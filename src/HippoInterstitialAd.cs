/*
 * Wraps a Java interstitial ad for a single placement. The constructor creates the Java object.
 * registCallBack copies the five CallBack_ delegates into a HippoInterstitialListenerProxy and
 * gives that proxy to the Java object. loadAd and showAd post load and show onto the UI thread of
 * the activity read into the static fields. The Java side calls the proxy's methods by name,
 * including onAdClose, which the banner listener lacks. Each method forwards only when its
 * delegate is set.
 */
using UnityEngine;

/// <summary>
/// 插屏广告对象
/// </summary>
public sealed class HippoInterstitialAd : System.IDisposable
{
    private static HippoInterstitialAd hippoInterstitialAd;

    private static AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
    private static AndroidJavaObject currentActivity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");


    private AndroidJavaObject androidHippoInterstitialAd = null;

    // Create a new InterstitialAd object.
    public HippoInterstitialAd(string placementID)
    {
        // Each wrapper creates its own Java object, so two wrappers with the same placement id are
        // separate objects on the Java side.
        androidHippoInterstitialAd = new AndroidJavaObject("com.jaguar.ads.HippoInterstitialAd", placementID);
    }

    public HippoInterstitialAdLoaded CallBack_AdLoad;
    public HippoInterstitialAdError CallBack_AdError;
    public HippoInterstitialAdClick CallBack_AdClick;
    public HippoInterstitialAdClose CallBack_AdClose;
    public HippoInterstitialAdShow CallBack_AdShow;


    /// <summary>
    /// The delegates are copied by value into a new proxy, so assign every CallBack_ field first;
    /// calling again hands Java a fresh proxy with the current values.
    /// </summary>
    public void registCallBack()
    {
        HippoInterstitialListenerProxy interstitialListenerProxy = new HippoInterstitialListenerProxy();
        interstitialListenerProxy.adError = CallBack_AdError;
        interstitialListenerProxy.adLoaded = CallBack_AdLoad;
        interstitialListenerProxy.adClose = CallBack_AdClose;
        interstitialListenerProxy.adShow = CallBack_AdShow;
        interstitialListenerProxy.adClick = CallBack_AdClick;
        androidHippoInterstitialAd.Call("setAdListener", interstitialListenerProxy);
    }
    /// <summary>
    /// 加载插屏广告
    /// </summary>
    public void loadAd()
    {
        // Neither this nor showAd waits. Both calls run later on the UI thread in the order they
        // were posted, and results come only through the listener.
        currentActivity.Call("runOnUiThread", new AndroidJavaRunnable(() => { androidHippoInterstitialAd.Call("load"); }));
    }

    /// <summary>
    /// 显示插屏广告
    /// </summary>
    public void showAd()
    {
        currentActivity.Call("runOnUiThread", new AndroidJavaRunnable(() => { androidHippoInterstitialAd.Call("show"); }));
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
/// The proxy is invoked by method name, so these names and parameter lists must match the Java
/// listener interface; renaming one stops that event from arriving.
/// </summary>
public class HippoInterstitialListenerProxy : AndroidJavaProxy
{
    public HippoInterstitialAdLoaded adLoaded;
    public HippoInterstitialAdError adError;
    public HippoInterstitialAdClose adClose;
    public HippoInterstitialAdClick adClick;
    public HippoInterstitialAdShow adShow;

    public HippoInterstitialListenerProxy() : base("com.jaguar.ads.InterstitialAdListener")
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
}
