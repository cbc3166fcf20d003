/*
 * Wraps a Java banner ad object for a single placement. The constructor creates the Java object.
 * registCallBack copies the four CallBack_ delegates into a HippoBannerListenerProxy and hands
 * that proxy to the Java object. loadAd and showAd post load and show to the UI thread of the
 * activity held in the static fields. The Java side calls the proxy's methods by name, and each
 * one forwards only when its delegate is set.
 */
using UnityEngine;

/// <summary>
/// 横幅广告对象
/// </summary>
public sealed class HippoBannerAd : System.IDisposable
{
    private static HippoBannerAd hippoBannerAd;

    /// <summary>
    /// Read once, when the class is first used; loadAd and showAd need this activity to reach its
    /// UI thread.
    /// </summary>
    private static AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
    private static AndroidJavaObject currentActivity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");


    private AndroidJavaObject androidHippoBannerAd = null;

    // Create a new BannerAd object.
    public HippoBannerAd(string placementID)
    {
        androidHippoBannerAd = new AndroidJavaObject("com.jaguar.ads.HippoBannerAd", placementID);
    }

    public HippoBannerAdLoaded CallBack_AdLoad;
    public HippoBannerAdError CallBack_AdError;
    public HippoBannerAdClick CallBack_AdClick;
    public HippoBannerAdShow CallBack_AdShow;



    /// <summary>
    /// The proxy copies the delegate values now, so set the CallBack_ fields before calling this;
    /// later changes reach Java only after another call.
    /// </summary>
    public void registCallBack()
    {
        HippoBannerListenerProxy bannerListenerProxy = new HippoBannerListenerProxy();
        bannerListenerProxy.adError = CallBack_AdError;
        bannerListenerProxy.adLoaded = CallBack_AdLoad;
        bannerListenerProxy.adShow = CallBack_AdShow;
        bannerListenerProxy.adClick = CallBack_AdClick;
        androidHippoBannerAd.Call("setAdListener", bannerListenerProxy);
    }
    /// <summary>
    /// 加载横幅广告
    /// </summary>
    public void loadAd()
    {
        // Returns at once; load runs later on the UI thread and its outcome arrives only through
        // the listener.
        currentActivity.Call("runOnUiThread", new AndroidJavaRunnable(() => { androidHippoBannerAd.Call("load"); }));
    }

    /// <summary>
    /// 显示横幅广告
    /// </summary>
    public void showAd()
    {
        currentActivity.Call("runOnUiThread", new AndroidJavaRunnable(() => { androidHippoBannerAd.Call("show"); }));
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

public class HippoBannerListenerProxy : AndroidJavaProxy
{
    public HippoBannerAdLoaded adLoaded;
    public HippoBannerAdError adError;
    public HippoBannerAdClick adClick;
    public HippoBannerAdShow adShow;

    public HippoBannerListenerProxy() : base("com.jaguar.ads.BannerAdListener")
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

}
