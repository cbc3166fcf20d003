/*
 * Ad backend on the static HippoSDKAndroid and HippoSDKBase API. Init stores the listeners,
 * registers static callbacks, and both records each configured ID array in a per-type list and
 * passes it to the SDK. Load and close callbacks are routed by looking the placement id up in
 * those lists, while error callbacks go by the SDK's adType string.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

namespace jalvoLia
{
	public class HippoSdkCN : AdBase
	{
		private AdEventListen _bannerEvent;
		private AdEventListen _interEvent;
		private AdEventListen _videoEvent;
		
		public List<string> hippoRewardVideoIds;
		/// <summary>
		/// Init never adds to this public list, so until callers fill it no id is kept out of
		/// banner routing.
		/// </summary>
		public List<String> hippoFullScreenVideoIds;
		public List<String> hippoInterstitialIds;
		public List<String> hippoBannerIds;

		public HippoSdkCN()
		{
				hippoRewardVideoIds = new List<string>();
				hippoFullScreenVideoIds = new List<string>();
				// Interstitial and banner lists start with one entry each, while the video lists
				// start empty.
				hippoInterstitialIds = new List<string>{""};
				hippoBannerIds = new List<string>{"" };
		}

		public override void Init(AdArgs args)
		{
			base.Init (args);
			_bannerEvent = args.BannerEvent;
			_interEvent = args.InterstitialEvent;
			_videoEvent = args.VideoEvent;
			HippoSDKBase.HippoSDKInitListenerProxy proxy = new HippoSDKBase.HippoSDKInitListenerProxy ();
			proxy.initSucess = HippoSDKInitSucess;
			proxy.initError = new HippoSDKBase.HippoSDKInitError(HippoSDKInitError);
			HippoSDKAndroid.init(proxy);
			//设置回调
			HippoSDKBase.onAdload = new HippoSDKBase.HippoAdLoaded(OnLoaded);
			HippoSDKBase.onReward = new HippoSDKBase.HippoRewarded(OnRewarded);
			HippoSDKBase.onError = new HippoSDKBase.HippoAdError(OnError);
			HippoSDKBase.onClosed = new HippoSDKBase.HippoAdClosed(OnClosed);
			HippoSDKAndroid.registCallBack();

			//初始化视频广告
			if (args.VideoIDs != null) {
				// IDs are appended rather than replaced, so a repeated Init duplicates entries;
				// Contains lookups still work.
				hippoRewardVideoIds.AddRange (args.VideoIDs);
				HippoSDKAndroid.initRewardedVideoAd (args.VideoIDs);
			}
			if (args.BannerIDs != null) {
				//初始化banner广告
				hippoBannerIds.AddRange (args.BannerIDs);
				HippoSDKBase.initBannerAd (args.BannerIDs);
			}
			//初始化插屏广告
			if (args.InterstitialIDs != null) {
				hippoInterstitialIds.AddRange (args.InterstitialIDs);
				HippoSDKAndroid.initInterstitialAd (args.InterstitialIDs);
			}
		}
		public override void SetDebug (bool isDebug)
		{
			base.SetDebug (isDebug);
			if (isDebug) {
				HippoSDKAndroid.logMode ();
			}
		}
		public override bool IsLoad (string id)
		{
			bool result = HippoSDKAndroid.IsLoadedAd (id);
			if (_isDebug) {
				UnityEngine.Debug.Log ("IsLoad---------------------------:"+id+"@@"+result);
			}
			return result;
		}
		public override void LoadBanner (string id)
		{
			base.LoadBanner (id);
		}
		public override void LoadInterstitial (string id)
		{
			base.LoadInterstitial (id);
		}
		public override void LoadVideo (string id)
		{
			base.LoadVideo (id);
		}

		public override void ShowBanner (string id, string scene)
		{
			base.ShowBanner (id, scene);
			HippoSDKBase.showBannerAd (id, scene);
		}
		public override void ShowInterstitial (string id, string scene)
		{
			base.ShowInterstitial (id, scene);
			// scene reaches only the base call; the SDK call here takes the id alone, unlike
			// banner.
			HippoSDKAndroid.showInterstitialAd (id);
		}
		public override void ShowVideo (string id, string scene)
		{
			base.ShowVideo (id, scene);
			HippoSDKAndroid.showVideoAd (id);
		}
		
		#region SDK回调
		public void HippoSDKInitSucess()
		{
			UnityEngine.Debug.Log ("hippo_sdk :"+"HippoSDK初始化成功-----HippoSDKInitSucess");
		}

		public void HippoSDKInitError(String errorMessage)
		{
			UnityEngine.Debug.Log ("hippo_sdk :"+"HippoSDK初始化失败-----errorMessage="+errorMessage);
		}

		public void OnLoaded(String adType, String hippoPlacementId)
		{
			if (_isDebug) {
				UnityEngine.Debug.Log ("hippo_sdk : adloaded|"+adType+"|" + hippoPlacementId);
			}
			// Checked in this order, so an id listed as both video and interstitial counts as
			// video. For example, "v1" configured as a video ID triggers _videoEvent.OnLoad("v1"),
			// and an unlisted "x" goes to banner.
			if (hippoRewardVideoIds.Contains (hippoPlacementId)) {
				_videoEvent.OnLoad (hippoPlacementId);
			} else if (hippoInterstitialIds.Contains (hippoPlacementId)) {
				_interEvent.OnLoad (hippoPlacementId);
			} else if (!hippoFullScreenVideoIds.Contains (hippoPlacementId)) {
				_bannerEvent.OnLoad (hippoPlacementId);
			}
		}

		public void OnRewarded(string hippoPlacementId)
		{
			if (_isDebug) {
				UnityEngine.Debug.Log ("hippo_sdk : adRewarded|" + hippoPlacementId);
			}
			// Every reward goes to the video listener with type "video" and amount 0.
			_videoEvent.OnReward (hippoPlacementId,"video",0f);
		}

		public void OnError(String adType, String errorMessage)
		{
			if (_isDebug) {
				UnityEngine.Debug.Log ("hippo_sdk : adRewarded|" + errorMessage);
			}
			// "fullScreenVideo" errors are dropped, and any other unmatched type goes to banner;
			// the message fills both arguments.
			if (adType == "rewardVideo") {
				_videoEvent.OnError (errorMessage,errorMessage);
			} else if (adType == "interstitial") {
				_interEvent.OnError (errorMessage,errorMessage);
			} else if (adType != "fullScreenVideo") {
				_bannerEvent.OnError (errorMessage,errorMessage);
			}
		}

		public void OnClosed(String adType, String hippoPlacementId)
		{
			if (_isDebug) {
				UnityEngine.Debug.Log ("hippo_sdk : adRewarded|" + hippoPlacementId);
			}
			// Uses the same lookup order as OnLoaded; adType is not consulted.
			if (hippoRewardVideoIds.Contains (hippoPlacementId)) {
				_videoEvent.OnClose (hippoPlacementId);
			} else if (hippoInterstitialIds.Contains (hippoPlacementId)) {
				_interEvent.OnClose (hippoPlacementId);
			} else if (!hippoFullScreenVideoIds.Contains (hippoPlacementId)) {
				_bannerEvent.OnClose (hippoPlacementId);
			}
		}

		#endregion

	}

}
