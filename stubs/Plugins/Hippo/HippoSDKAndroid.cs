// Stand-in for the Hippo ad SDK's Android wrapper (HippoSDKAndroid): init, callbacks, ad registration, the
// loaded check and show calls, through the bridge to com.jaguar.ads.cn.HippoSDK (answered by the device
// stand-in's ad service). Events reach HippoSDKBase.onAdload, onReward, onError and onClosed.
using UnityEngine;

public class HippoSDKAndroid : HippoSDKBase
{
    /// <summary>Starts the SDK; the app key comes from the app's manifest on Android.</summary>
    public static void init(HippoSDKInitListenerProxy initListener = null)
    {
        hippoSdk.CallStatic("init", currentActivity, initListener);
    }

    public static void logMode()
    {
        AndroidJavaClass console = new AndroidJavaClass("com.jaguar.debug.Console");
        console.SetStatic<bool>("LOG_FLAG", true);
    }

    /// <summary>Hands the SDK a listener that forwards to HippoSDKBase's callbacks.</summary>
    public static void registCallBack()
    {
        hippoSdk.CallStatic("setListener", new HippoSDKListenerProxy());
    }

    public static void initRewardedVideoAd(string[] ids)
    {
        Register("initRewardedVideoAd", ids);
    }

    public static void initFullScreenVideoAd(string[] ids)
    {
        Register("initFullScreenVideoAd", ids);
    }

    public static void initInterstitialAd(string[] ids)
    {
        Register("initInterstitialAd", ids);
    }

    static void Register(string method, string[] ids)
    {
        if (ids == null) return;
        foreach (string id in ids)
            hippoSdk.CallStatic(method, id);
    }

    public static bool IsLoadedAd(string hippoPlacementId)
    {
        return hippoSdk.CallStatic<bool>("isLoaded", hippoPlacementId);
    }

    public static void showInterstitialAd(string hippoPlacementId)
    {
        RunOnUIThread(() => hippoSdk.CallStatic("showInterstitialAd", hippoPlacementId));
    }

    public static void showVideoAd(string hippoPlacementId)
    {
        RunOnUIThread(() => hippoSdk.CallStatic("showVideoAd", hippoPlacementId));
    }

    /// <summary>The Java listener; each method forwards to the callback set at that moment, if any.</summary>
    public class HippoSDKListenerProxy : AndroidJavaProxy
    {
        public HippoSDKListenerProxy() : base("com.jaguar.ads.cn.HippoSDKListener")
        {
        }

        public void onAdLoaded(string adType, string hippoPlacementId)
        {
            if (onAdload != null)
                onAdload(adType, hippoPlacementId);
        }

        public void onAdShown(string adType, string hippoPlacementId)
        {
        }

        public void onVideoRewarded(string hippoPlacementId)
        {
            if (onReward != null)
                onReward(hippoPlacementId);
        }

        public void onAdError(string adType, string errorMessage)
        {
            if (onError != null)
                onError(adType, errorMessage);
        }

        public void onAdClosed(string adType, string hippoPlacementId)
        {
            if (onClosed != null)
                onClosed(adType, hippoPlacementId);
        }
    }
}
