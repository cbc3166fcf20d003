/*
 * Ad backend built on HippoSdk banner, interstitial and rewarded video objects. Init starts the
 * SDK for the Google Play channel and then creates one ad object per type from the first
 * configured ID, wiring each SDK callback to the matching AdEventListen from AdArgs. Load and show
 * calls go to those objects. Show also stores the caller's id in _curShowID, which every callback
 * reports, so an event carries the id of the last ad shown of any type rather than the one that
 * fired.
 */
using UnityEngine;

namespace jalvoLia
{
	public class HippoSdkAndroid :AdBase
	{
		HippoBannerAd _banner;

        HippoInterstitialAd _interstitial;

        HippoVideoAd _video;

        /// <summary>
        /// Shared by all three ad types and null until the first Show call, so a load callback that
        /// comes before any show reports null.
        /// </summary>
        string _curShowID;

		public HippoSdkAndroid()
		{
            
		}

		public override void Init(AdArgs args)
		{
			base.Init (args);
			// SDK init comes before ad creation; IDs after index 0 are ignored.
			HippoSdk.init(args.Appkey,args.Appsecret,HippoSdk.CHANNEL_GOOGLEPLAY);
			if (!isEmpty (args.BannerIDs)) {
				CreateBanner (args.BannerIDs[0],args.BannerEvent);
			}
			if (!isEmpty (args.InterstitialIDs)) {
				CreateInterstitia (args.InterstitialIDs [0],args.InterstitialEvent);
			}
			if (!isEmpty (args.VideoIDs)) {
				CreateVideo (args.VideoIDs [0],args.VideoEvent);
			}
		}
		public override void SetDebug (bool isDebug)
		{
			base.SetDebug (isDebug);
			if (_isDebug) {
				HippoSdk.debugMode ();
			}
		}
		public override void LoadBanner (string id)
		{
			base.LoadBanner (id);
			// _banner exists only if Init got banner IDs; the same holds for the interstitial and
			// video objects used below.
			_banner.loadAd ();
		}
		public override void LoadInterstitial (string id)
		{
			base.LoadInterstitial (id);
			_interstitial.loadAd ();
		}
		public override void LoadVideo (string id)
		{
			base.LoadVideo (id);
			_video.loadAd ();
		}
		public override void ShowBanner (string id, string scene)
		{
			base.ShowBanner (id, scene);
            // Stored before showAd, so the show callback that follows reports this id.
            _curShowID = id;
			_banner.showAd ();
		}
		public override void ShowInterstitial (string id, string scene)
		{
			base.ShowInterstitial (id, scene);
            _curShowID = id;
            _interstitial.showAd ();
		}
		public override void ShowVideo (string id, string scene)
		{
			base.ShowVideo (id, scene);
            _curShowID = id;
            _video.showAd ();
		}
		void CreateBanner(string id, AdEventListen events)
		{
			_banner = new HippoBannerAd (id);
            // Banner wires load, show, click and error only; no close callback is set for it.
            _banner.CallBack_AdLoad = delegate
            {
                if(_isDebug) UnityEngine.Debug.Log("banner CallBack_AdLoad");
                events.OnLoad(_curShowID);
            };
            _banner.CallBack_AdShow = delegate
            {
                if (_isDebug) UnityEngine.Debug.Log("banner CallBack_AdShow");
                events.OnShow(_curShowID);
			};
            _banner.CallBack_AdClick = delegate
            {
                if (_isDebug) UnityEngine.Debug.Log("banner CallBack_AdClick");
                events.OnClick(_curShowID);
            };
			_banner.CallBack_AdError = delegate(int errorcode, string errormsg) {
                if (_isDebug) UnityEngine.Debug.Log(string.Format("banner CallBack_AdError{0}, {1}", errorcode, errormsg));
                // Code and message are joined with no separator, so code 3 with message "no fill"
                // becomes "3no fill".
                events.OnError(_curShowID, errorcode+errormsg);
			};
			_banner.registCallBack ();
		}
		/// <summary>
		/// 创建插页
		/// </summary>
		void CreateInterstitia(string id, AdEventListen events)
		{
			_interstitial = new HippoInterstitialAd (id);
			_interstitial.CallBack_AdLoad = delegate() {
                if (_isDebug) UnityEngine.Debug.Log("interstitial CallBack_AdLoad");
                events.OnLoad(_curShowID);
			};
			_interstitial.CallBack_AdShow = delegate() {
                if (_isDebug) UnityEngine.Debug.Log("interstitial CallBack_AdShow");
                events.OnShow(_curShowID);
            };
			_interstitial.CallBack_AdClick = delegate() {
                if (_isDebug) UnityEngine.Debug.Log("interstitial CallBack_AdClick");
                events.OnClick(_curShowID);
            };
			_interstitial.CallBack_AdClose = delegate() {
                if (_isDebug) UnityEngine.Debug.Log("interstitial CallBack_AdClose");
                events.OnClose(_curShowID);
            };
			_interstitial.CallBack_AdError = delegate(int errorcode, string errormsg) {
                if (_isDebug) UnityEngine.Debug.Log(string.Format("interstitial CallBack_AdError{0}, {1}", errorcode, errormsg));
                events.OnError(_curShowID, errorcode + errormsg);
			};
			_interstitial.registCallBack ();
		}
		/// <summary>
		/// 创建激励
		/// </summary>
		void CreateVideo(string id, AdEventListen events)
		{
			_video = HippoVideoAd.getInstance (id);
			_video.CallBack_AdLoad = delegate() {
                if (_isDebug) UnityEngine.Debug.Log("video CallBack_AdLoad");
				events.OnLoad(_curShowID);
			};
		    _video.CallBack_AdShow = delegate() {
                if (_isDebug) UnityEngine.Debug.Log("video CallBack_AdShow");
                events.OnShow(_curShowID);
            };
			_video.CallBack_AdClick = delegate() {
                if (_isDebug) UnityEngine.Debug.Log("video CallBack_AdClick");
                events.OnClick(_curShowID);
            };
			_video.CallBack_AdClose = delegate() {
                if (_isDebug) UnityEngine.Debug.Log("video CallBack_AdClose");
                events.OnClose(_curShowID);
			};
			_video.CallBack_AdReward = delegate() {
                if (_isDebug) UnityEngine.Debug.Log("video CallBack_AdReward");
                // The reward callback supplies no values, so an empty reward name and amount 0 are
                // reported.
                events.OnReward(_curShowID, string.Empty,0);
            };
			_video.CallBack_AdError = delegate(int errorcode, string errormsg) {
                if (_isDebug) UnityEngine.Debug.Log(string.Format("video CallBack_AdError{0}, {1}", errorcode, errormsg));
                events.OnError(_curShowID, errorcode + errormsg);
			};
			_video.registCallBack ();
		}
		bool isEmpty(string[] arry)
		{
			// Null and empty arrays both count as empty, so Init skips that ad type.
			return arry == null || arry.Length ==0;
		}
	}
}
