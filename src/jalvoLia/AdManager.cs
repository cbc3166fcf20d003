/*
 * Singleton front door for ads: callers store credentials, register id groups per ad type with a
 * handler class, pick a backend, then load, show and query ads by id. Setup order matters: InitSdk
 * creates the shared AdArgs that the Init* methods fill, and CreateSDK passes those arguments to
 * the backend's Init. Load and show calls go to the chosen backend unless test mode is on.
 * Completion callbacks are stored on the handler registered for an id, so unregistered ids never
 * get one.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace jalvoLia
{
    public class AdManager : Singleton<AdManager>
    {
        public bool isDebug = false;
        /// <summary>
        /// Test mode skips the backend entirely: Show* report success at once and IsLoad returns
        /// true.
        /// </summary>
        public bool isTest = false;

        public const int TYPE_HIPPO_ANDROID = 0;
        public const int TYPE_HIPPO_IOS = 1;
        public const int TYPE_HIPPO_ANDROID_SIMPLETON = 2;
        public const int TYPE_HIPPO_ANDROID_IOS_CN = 3;
        /// <summary>
        /// Null until CreateSDK runs with a known type; with isTest false, Load and Show calls
        /// before that throw a NullReferenceException.
        /// </summary>
        AdBase _advertisement;

        AdArgs _adArgs;

        /// <summary>
        /// Maps each ad id to its handler; several ids can share one handler instance.
        /// </summary>
        Dictionary<string, AdAction> _AdAction;


        private AdManager()
        {
            _AdAction = new Dictionary<string, AdAction>();
        }

        /// <summary>
        /// 初始化SDK
        /// </summary>
        /// <param name="appKey"></param>
        /// <param name="appSecret"></param>
        /// <param name="appChannel"></param>
        /// <param name="umKey"></param>
        public void InitSdk(string appKey, string appSecret, string appChannel,string umKey)
        {
            // Reuses an existing AdArgs, so calling again only overwrites the four credentials and
            // keeps the id lists and listeners.
            if (_adArgs == null)
            {
                _adArgs = new AdArgs();
            }
            _adArgs.Appkey = appKey;
            _adArgs.Appsecret = appSecret;
            _adArgs.Appchannel = appChannel;
            _adArgs.UMKey = umKey;
        }

        /// <summary>
        /// Requires InitSdk first; otherwise only an error is logged and the ids are not recorded
        /// anywhere. The new handler's listener replaces the banner listener in the arguments.
        /// </summary>
        public void InitBanner<T>(string[] ids) where T : AdAction, new()
        {
            if (_adArgs != null)
            {
                _adArgs.BannerIDs = ids;
                //1.赋值事件
                _adArgs.BannerEvent = CreateAdAction<T>(ids).Adevent;
            }
            else
            {
                Debug.LogError("AdArgs参数为空,请先执行InitSdkID");
            }
            
        }

        public void InitInterstitial<T>(string[] ids) where T : AdAction, new ()
        {
            if (_adArgs != null)
            {
                _adArgs.InterstitialIDs = ids;
                _adArgs.InterstitialEvent = CreateAdAction<T>(ids).Adevent;
            }
            else
            {
                Debug.LogError("AdArgs参数为空,请先执行InitSdkID");
            }
        }

        public void InitVideo<T>(string[] ids) where T : AdAction, new()
        {
            if (_adArgs != null)
            {
                _adArgs.VideoIDs = ids;
                _adArgs.VideoEvent = CreateAdAction<T>(ids).Adevent;
            }
            else
            {
                Debug.LogError("AdArgs参数为空,请先执行InitSdkID");
            }
        }

        /// <summary>
        /// Ids and listeners set after this call are not in place at the time the backend's Init
        /// runs.
        /// </summary>
        public void CreateSDK(int type)
        {
            switch (type)
            {
                case TYPE_HIPPO_ANDROID:
                    _advertisement = new HippoSdkAndroid();
                    _advertisement.SetDebug(isDebug);
                    _advertisement.Init(_adArgs);
                    break;
                case TYPE_HIPPO_ANDROID_SIMPLETON:
                    _advertisement = new HippoSdkAndroidSimpleton();
                    _advertisement.SetDebug(isDebug);
                    _advertisement.Init(_adArgs);
                    break;
                // iOS has no backend of its own here and gets the default one, which only logs.
                // Unknown types leave _advertisement as it was.
                case TYPE_HIPPO_IOS:
                    _advertisement = new AdBase();
                    _advertisement.SetDebug(isDebug);
                    _advertisement.Init(_adArgs);
                    break;
                case TYPE_HIPPO_ANDROID_IOS_CN:
                    _advertisement = new HippoSdkCN();
                    _advertisement.SetDebug(isDebug);
                    _advertisement.Init(_adArgs);
                    break;
                default:
                    break;
            }
        }

        public void LoadBanner(string id)
        {
			if(!isTest){
                _advertisement.LoadBanner(id);
			}
        }

        public void ShowBanner(string id,string scene)
        {
            if (!isTest)
            {
                _advertisement.ShowBanner(id, scene);
            }
        }

        public void LoadInterstitial(string id)
        {
			if(!isTest){
				_advertisement.LoadInterstitial(id);
			}
        }

        /// <summary>
        /// In test mode the callback gets true immediately and no ad is shown.
        /// </summary>
        public void ShowInterstitial(string id,string scene,Action<bool> onComplete = null)
        {
            if (!isTest)
            {
				// The callback is attached before showing, so a completion raised during the show
				// already finds it.
				OnComplete(id, onComplete); 
                _advertisement.ShowInterstitial(id,scene);
            }
            else
            {
                if (onComplete != null)
                {
                    onComplete.Invoke(true);
                }
            }
        }

        public void LoadVideo(string id)
        {
			if(!isTest){
				_advertisement.LoadVideo(id);
			}
        }

        /// <summary>
        /// Same flow as ShowInterstitial: callback attached first, or true at once in test mode.
        /// </summary>
        public void ShowVideo(string id,string scene,Action<bool> onComplete = null)
        {
            if (!isTest)
            {
				OnComplete(id, onComplete);
                _advertisement.ShowVideo(id,scene);
            }
            else
            {
                if (onComplete != null)
                {
                    onComplete.Invoke(true);
                }
            }
        }

        /// <summary>
        /// Creates one handler of type T and maps every id in the array to that same instance.
        /// </summary>
        private AdAction CreateAdAction<T>(string[] ids) where T : AdAction, new()
        {
            T ad = new T();
            for(int i=0;i< ids.Length;i++)
            {
                // A duplicate id keeps its first handler and only logs, e.g. registering "v1" for
                // video after banners leaves it with the banner handler.
                if (!_AdAction.ContainsKey(ids[i]))
                {
                    _AdAction.Add(ids[i], ad);
                }
                else
                {
                    Debug.LogError("CreateAdAction is contain:" + ids[i]);
                }
            }
            return ad;
		}
        /// <summary>
        /// 游戏统计埋点
        /// </summary>
        public bool IsLoad(string id,string path)
        {
			// Test mode returns true without querying the backend or recording analytics.
			if(isTest){
                return true;
			}
            if (_AdAction.ContainsKey(id))
            {
                bool isLoaded = _advertisement.IsLoad(id);
                //变量
                GameAnalysisData.ADSIsLoad(path, isLoaded);
                //string搜索统计
                List<string> strList = new List<string>();
                // Tags are "key@value" strings, e.g. path "shop" with a loaded ad gives
                // "path@shop" and "result@1".
                strList.Add(string.Format("path@{0}", path));
                strList.Add(string.Format("result@{0}", isLoaded ? "1" : "0"));
                Singleton<AnalyzeSdk>.Instance.OnEventByArgs("ADSCheck", strList.ToArray());
                return isLoaded;
            }
            else
            {
                Debug.LogError("IsLoad is not contain:" + id+", path : "+path);
                return false;
            }
        }

        /// <summary>
        /// Replaces any earlier callback on the id's handler; for an unregistered id the callback
        /// is dropped without a log.
        /// </summary>
        public void OnComplete(string id,Action<bool> callback)
        {
            if (_AdAction.ContainsKey(id))
            {
                //先移除
                _AdAction[id].onComplete = null;
                //重新加载
                _AdAction[id].onComplete = callback;
            }
        }
    }
}
