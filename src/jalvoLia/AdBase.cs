/*
 * Default ad backend: each load and show call only writes a log line, and only after
 * SetDebug(true), while IsLoad always reports false. AdManager.CreateSDK picks a subclass or this
 * class, then calls SetDebug before Init so that the Init log already respects the flag.
 * Subclasses override the virtual calls to reach a real ad SDK.
 */
using UnityEngine;
namespace jalvoLia
{
    public class AdBase 
    {
        /// <summary>
        /// Off by default; only SetDebug changes it.
        /// </summary>
        protected bool _isDebug = false;

        public AdBase()
        {
        }

        public virtual void Init(AdArgs args)
        {
            if (_isDebug)
            {
                Debug.Log("HippoSdk 初始化");
            }
        }

        public virtual void LoadBanner(string id)
        {
            if (_isDebug)
            {
                Debug.Log("LoadBanner-----------------------:" + id);
            }
        }

        public virtual void LoadInterstitial(string id)
        {
            if (_isDebug)
            {
                Debug.Log("LoadInterstitial-----------------------:" + id);
            }
        }

        public virtual void LoadVideo(string id)
        {
            if (_isDebug)
            {
                Debug.Log("LoadVideo-----------------------:" + id);
            }
        }

        public virtual void ShowBanner(string id, string scene)
        {
            if (_isDebug)
            {
                Debug.Log("ShowBanner---------------------------:" + id + "@@" + scene);
            }
        }

        public virtual void ShowInterstitial(string id, string scene)
        {
            if (_isDebug)
            {
                Debug.Log("ShowInterstitial---------------------------:" + id + "@@" + scene);
            }
        }

        public virtual void ShowVideo(string id, string scene)
        {
            if (_isDebug)
            {
                Debug.Log("ShowVideo---------------------------:" + id + "@@" + scene);
            }
        }

        public virtual void SetDebug(bool isDebug)
        {
            _isDebug = isDebug;
        }

        /// <summary>
        /// Always false here, so with this backend AdManager.IsLoad returns false for any
        /// registered id unless test mode is on.
        /// </summary>
        public virtual bool IsLoad(string id)
        {
            return false;
        }
    }
}
