/*
 * Persistent MonoBehaviour whose first instance sets up the SDK in Awake. It turns on logging and
 * initialises the SDK. It then subscribes its handlers to the static HippoSDKBase events and
 * registers callbacks with the Android side. Finally it initialises rewarded and full-screen video
 * placements from its serialized id lists. Each handler logs the event and sorts the placement id
 * (or, for errors, the ad type) into per-type branches. AdRewarded and AdClosed also raise the
 * static rewardedCallback and closedCallback, which is how game code hears of rewards and
 * closings.
 */
using System.Collections.Generic;
using UnityEngine;

public class HippoSDKDispatcher : MonoBehaviour
{
    static HippoSDKDispatcher m_instance;
    /// <summary>
    /// Public serialized lists, so values set in the Inspector replace these defaults; the handlers
    /// match incoming placement ids against them.
    /// </summary>
    public List<string> hippoRewardVideoIds = new List<string>() { "04f915875f05f97b4847f979fd7cb5dd" };
    public List<string> hippoFullScreenVideoIds = new List<string>() { "f83d24296a85442e06d120dc1aba122c" };
    public List<string> hippoInterstitialIds = new List<string>() { "" };
    public List<string> hippoBannerIds = new List<string>() { "",  };
    public static HippoSDKDispatcher Instance { get { return m_instance; } }
    void Awake()
    {
        Debug.Log("欢迎使用HippoAdSDK");
        // A dispatcher made again, when its scene loads again, goes away: the first one has
        // started the service and subscribed already.
        if (m_instance != null)
        {
            Destroy(gameObject);
            return;
        }
        m_instance = this;
        // Keeps the object across scene loads, so the handlers stay subscribed for the life of the
        // app.
        DontDestroyOnLoad(gameObject);

        HippoSDKAndroid.logMode();
        HippoSDKAndroid.init();
        //注册HippoSDK回调函数
        HippoSDKBase.onAdload += AdLoaded;
        HippoSDKBase.onReward += AdRewarded;
        HippoSDKBase.onError += AdError;
        HippoSDKBase.onClosed += AdClosed;
        //为了程序稳定性，Android端需要在registCallBack之前完成所有的初始化
        HippoSDKAndroid.registCallBack();

        // Only the rewarded and full-screen lists are sent to the Android side here; the
        // interstitial and banner lists are used only for matching in the handlers.
        HippoSDKAndroid.initRewardedVideoAd(hippoRewardVideoIds.ToArray());
        HippoSDKAndroid.initFullScreenVideoAd(hippoFullScreenVideoIds.ToArray());
        DontDestroyOnLoad(gameObject);
    }
    void AdLoaded(string adType ,string hippoPlacementId)
    {
        Debug.Log("hippo_sdk : adloaded|" + adType + "|" + hippoPlacementId);
        // An id found in several lists takes the first matching branch, checked in the order
        // rewarded, interstitial, full-screen.
        if (hippoRewardVideoIds.Contains(hippoPlacementId))
        {

        }
        else if (hippoInterstitialIds.Contains(hippoPlacementId))
        {

        }
        else if (hippoFullScreenVideoIds.Contains(hippoPlacementId))
        {

        }
        else
        {

        }
    }
    public delegate void HippoRewardedCallback();
    /// <summary>
    /// Static and called without arguments, so a subscriber learns that a reward happened but not
    /// for which placement; it fires before the id is matched.
    /// </summary>
    public static HippoRewardedCallback rewardedCallback;
    void AdRewarded(string hippoPlacementId)
    {
        Debug.Log("hippo_sdk : adRewarded|"  + hippoPlacementId);
        if (rewardedCallback != null)
            rewardedCallback();
        if (hippoRewardVideoIds.Contains(hippoPlacementId))
        {

        }
        else if (hippoInterstitialIds.Contains(hippoPlacementId))
        {

        }
        else if (hippoFullScreenVideoIds.Contains(hippoPlacementId))
        {

        }
        else
        {

        }
    }
    void AdError(string adType, string errorMessage)
    {
        Debug.Log("hippo_sdk : AdError|" + errorMessage);
        // Error events carry no placement id, so this handler branches on the ad type string
        // instead.
        if (adType == "rewardVideo")
        {

        }
        else if (adType == "interstitial")
        {

        }
        else if (adType == "fullScreenVideo")
        {

        }
        else{

        }
    }
    public delegate void HippoAdClosedCallback();
    public static HippoAdClosedCallback closedCallback;
    void AdClosed(string adType, string hippoPlacementId)
    {
        Debug.Log("hippo_sdk : AdClosed|"  + hippoPlacementId);
        if (closedCallback != null)
            closedCallback();
        if (hippoRewardVideoIds.Contains(hippoPlacementId))
        {

        }
        else if (hippoInterstitialIds.Contains(hippoPlacementId))
        {

        }
        else if (hippoFullScreenVideoIds.Contains(hippoPlacementId))
        {
           
        }
        else{
            
        }
    }
}
