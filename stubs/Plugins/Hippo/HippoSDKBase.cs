// Stand-in for the Hippo ad SDK's Unity wrapper base (HippoSDKBase): the callbacks every platform shares,
// the init listener and the banner calls. On Android it talks through the bridge to the Java class
// com.jaguar.ads.cn.HippoSDK, as src/Simpleton.cs does with its own Java class.
using UnityEngine;

public class HippoSDKBase
{
    public delegate void HippoAdLoaded(string adType, string hippoPlacementId);
    public delegate void HippoRewarded(string hippoPlacementId);
    public delegate void HippoAdError(string adType, string errorMessage);
    public delegate void HippoAdClosed(string adType, string hippoPlacementId);
    public delegate void HippoSDKInitSucess();
    public delegate void HippoSDKInitError(string errorMessage);

    /// <summary>Read when the SDK reports, so assignments made after registCallBack still count.</summary>
    public static HippoAdLoaded onAdload;
    public static HippoRewarded onReward;
    public static HippoAdError onError;
    public static HippoAdClosed onClosed;

    protected static AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
    protected static AndroidJavaObject currentActivity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
    protected static AndroidJavaClass hippoSdk = new AndroidJavaClass("com.jaguar.ads.cn.HippoSDK");

    /// <summary>Told by the SDK whether init succeeded.</summary>
    public class HippoSDKInitListenerProxy : AndroidJavaProxy
    {
        public HippoSDKInitSucess initSucess;
        public HippoSDKInitError initError;

        public HippoSDKInitListenerProxy() : base("com.jaguar.ads.cn.HippoSDKInitListener")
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

    /// <summary>Each id is registered with the SDK, which then loads it.</summary>
    public static void initBannerAd(string[] ids)
    {
        if (ids == null) return;
        foreach (string id in ids)
            hippoSdk.CallStatic("initBannerAd", id);
    }

    public static void showBannerAd(string hippoPlacementId, string scene)
    {
        RunOnUIThread(() => hippoSdk.CallStatic("showBannerAd", hippoPlacementId, scene));
    }

    protected static void RunOnUIThread(AndroidJavaRunnable r)
    {
        currentActivity.Call("runOnUiThread", r);
    }
}
