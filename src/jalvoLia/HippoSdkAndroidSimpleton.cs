/*
 * Ad backend on the static Simpleton API, which receives the full ID arrays. Init stores the three
 * AdEventListen objects, starts SDK init with a proxy that only logs success or failure, registers
 * static callbacks, and then passes each non-empty ID array to the SDK. Load calls only reach
 * AdBase, while show calls pass id and scene through. Callbacks are routed by the SDK's adType
 * string to the interstitial, video or banner listener.
 */
using UnityEngine;
using System;

namespace jalvoLia
{
	public class HippoSdkAndroidSimpleton:AdBase
	{
		/// <summary>
		/// Compared with the adType argument of callbacks; any other value is treated as banner.
		/// </summary>
		private const string INTER = "interest";
		private const string VIDEO = "reward";
		private AdEventListen _bannerEvent;
		private AdEventListen _interEvent;
		private AdEventListen _videoEvent;

		public HippoSdkAndroidSimpleton()
		{
		}
		public override void Init (AdArgs args)
		{
			base.Init (args);
			_bannerEvent = args.BannerEvent;
			_interEvent = args.InterstitialEvent;
			_videoEvent = args.VideoEvent;
			Simpleton.HippoSDKInitListenerProxy proxy = new Simpleton.HippoSDKInitListenerProxy ();
			proxy.initSucess = HippoSDKInitSucess;
			proxy.initError = new Simpleton.HippoSDKInitError(HippoSDKInitError);
			//初始化HippoSDK
			Simpleton.init (args.Appkey, args.Appsecret, proxy);

			//注册回调事件
			Simpleton.callback_adload = new Simpleton.HippoAdLoaded(OnLoaded);
			// These callbacks are static members of Simpleton, so a second instance's Init
			// replaces the first one's handlers.
			Simpleton.callback_reward = new Simpleton.HippoRewarded(OnRewarded);
			Simpleton.callback_error = new Simpleton.HippoAdError(OnError);
			Simpleton.callback_closed = new Simpleton.HippoAdClosed(OnClosed);
			Simpleton.registCallBack ();
				//初始化广告
			if (!isEmpty (args.BannerIDs)) {
				// The whole ID array is passed, not only its first entry.
				Simpleton.initBannerAd (args.BannerIDs);
			}
			if (!isEmpty (args.InterstitialIDs)) {
				Simpleton.initInterstitialAd (args.InterstitialIDs);
			}
			if (!isEmpty (args.VideoIDs)) {
				Simpleton.initRewardedVideoAd (args.VideoIDs);
			}
		}
		/// <summary>
		/// 加载成功
		/// </summary>
		public  override bool IsLoad (string id)
		{
			// Readiness is asked of the SDK per placement id rather than tracked here.
			bool res = Simpleton.IsLoadedAd (id);
			if (_isDebug) {
				UnityEngine.Debug.Log ("IsLoad---------------------------:"+id+"@@"+res);
			}
			return res;
		}
		public override void SetDebug (bool isDebug)
		{
			base.SetDebug (isDebug);
			if (_isDebug) {
				Simpleton.logMode ();
			}
		}
		public override void LoadBanner (string id)
		{
			// No SDK call is made here, only the base bookkeeping.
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
			Simpleton.showBannerAd (id, scene);
		}
		public override void ShowInterstitial (string id, string scene)
		{
			base.ShowInterstitial (id, scene);
			Simpleton.showInterstitialAd (id, scene);
		}
		public override void ShowVideo (string id, string scene)
		{
			base.ShowVideo (id, scene);
			Simpleton.showVideoAd (id,scene);
		}
		#region SDK回调
		public void HippoSDKInitSucess()
		{
			Simpleton.AndroidLogE("HippoSDK初始化成功-----HippoSDKInitSucess");
		}

		public void HippoSDKInitError(String errorMessage)
		{
			Simpleton.AndroidLogE("HippoSDK初始化失败-----errorMessage="+errorMessage);
		}

		public void OnLoaded(String adType, String hippoPlacementId)
		{
			if (_isDebug) {
				Simpleton.AndroidLogE("-------unity回调adloaded---------"+adType+"---"+hippoPlacementId);
				UnityEngine.Debug.Log ("hippo_sdk : adloaded|"+adType+"|" + hippoPlacementId);
			}
			// For example, adType "interest" with id "p1" calls _interEvent.OnLoad("p1"), while an
			// unmatched type such as "banner" falls to the default.
			switch (adType) {
			case INTER:
				_interEvent.OnLoad (hippoPlacementId);
				break;
			case VIDEO:
				_videoEvent.OnLoad (hippoPlacementId);
				break;
			default:
				_bannerEvent.OnLoad (hippoPlacementId);
				break;
			}
		}

		public void OnRewarded(string hippoPlacementId)
		{
			if (_isDebug) {
				Simpleton.AndroidLogE("-------unity回调adRewarded---------"+hippoPlacementId);
				UnityEngine.Debug.Log ("hippo_sdk : adRewarded|" + hippoPlacementId);
			}
			// Every reward goes to the video listener with type "video" and amount 0, whatever the
			// placement.
			_videoEvent.OnReward (hippoPlacementId,"video",0f);
		}

		public void OnError(String adType, String errorMessage)
		{
			if (_isDebug) {
				Simpleton.AndroidLogE("-------unity回调adError---------adType=="+adType+"---"+errorMessage);
				UnityEngine.Debug.Log ("hippo_sdk : adRewarded|" + errorMessage);
			}
			switch (adType) {
			case INTER:
				// No placement id arrives with errors, so the message fills both the id and the
				// message arguments.
				_interEvent.OnError (errorMessage,errorMessage);
				break;
			case VIDEO:
				_videoEvent.OnError (errorMessage,errorMessage);
				break;
			default:
				_bannerEvent.OnError (errorMessage,errorMessage);
				break;
			}
		}

		public void OnClosed(String adType, String hippoPlacementId)
		{
			if (_isDebug) {
				Simpleton.AndroidLogE("-------unity回调adClosed------adType=="+adType+"---"+hippoPlacementId);
				UnityEngine.Debug.Log ("hippo_sdk : adRewarded|" + hippoPlacementId);
			}
			switch (adType) {
			case INTER:
				_interEvent.OnClose (hippoPlacementId);
				break;
			case VIDEO:
				_videoEvent.OnClose (hippoPlacementId);
				break;
			default:
				_bannerEvent.OnClose (hippoPlacementId);
				break;
			}
		}
		#endregion
		bool isEmpty(string[] arry)
		{
			return arry == null || arry.Length ==0;
		}
	}
}
