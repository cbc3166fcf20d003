/*
 * Ad-event handlers for interstitial and rewarded-video ads, plus string constants used as
 * analytics labels. Each action subclass builds an AdEventListen and points its callbacks at its
 * own overrides, so ad events flow into these methods. On close, the completion callback is queued
 * for the main thread and the same ad type is requested again. On error, a reload is scheduled
 * after _reloadTime. The video action keeps a reward flag between OnReward and OnClose and passes
 * it to the completion callback.
 */
using PureMVC.Patterns;
using UnityEngine;

namespace jalvoLia
{
    /// <summary>
    /// Adds nothing to AdAction; unlike the other two actions, its constructor sets no _event
    /// listener.
    /// </summary>
    public class AdBannerAction : AdAction
    {
        public AdBannerAction()
        {
            
        }
    }

    public class AdInterAction : AdAction
    {
        public AdInterAction()
        {
            // Routing the listener callbacks to this instance's overrides lets the close, error
            // and reward handling below take effect.
            _event = new AdEventListen();
            _event.OnLoad = OnLoad;
            _event.OnClick = OnClick;
            _event.OnShow = OnShow;
            _event.OnClose = OnClose;
            _event.OnError = OnError;
        }
        
        public override void OnLoad(string id)
        {
            base.OnLoad(id);
        }

        public override void OnClose(string id)
        {
            base.OnClose(id);
            // The completion callback and the timestamp update are queued for the main thread, as
            // this callback may arrive on another thread.
            if(_onComplete != null)
            {
                UnityMainThreadDispatcher.Instance().Enqueue(() =>
                {
                    // An interstitial always reports true to the callback, and the ads timestamp
                    // is updated with false, where a rewarded video passes true.
                    _onComplete(true);
                    GameGlobalData.UpdateADSTimestamp(false);
                });
            }
            
            // The next interstitial is requested as soon as one closes, whether or not a callback
            // was set.
            AdManager.Instance.LoadInterstitial("YOUR_INTERSTITIAL_AD_UNIT_ID");
        }
        
        public override void OnError(string id, string msg)
        {
            base.OnError(id, msg);
            
            // After a failure the load is retried once _reloadTime has passed, rather than
            // immediately.
            Timer.Register(_reloadTime, delegate
            {
                AdManager.Instance.LoadInterstitial("YOUR_INTERSTITIAL_AD_UNIT_ID");
            });
        }
    }
    
    public class AdVideoAction : AdAction
    {
        /// <summary>
        /// Set by OnReward and cleared in OnClose, so it only covers the ad that is currently open.
        /// </summary>
        private bool _isReward = false;
        public AdVideoAction()
        {
            _event = new AdEventListen();
            _event.OnLoad = OnLoad;
            _event.OnClick = OnClick;
            _event.OnShow = OnShow;
            _event.OnClose = OnClose;
            _event.OnError = OnError;
            _event.OnReward = OnReward;
        }
        
        public override void OnLoad(string id)
        {
            base.OnLoad(id);
        }

        public override void OnClose(string id)
        {
            base.OnClose(id);
            if(_onComplete != null)
            {
                // The flag is copied before the lambda is queued, because _isReward is reset a few
                // lines below; reading the field inside the lambda could see false.
                var rewarded = _isReward;
                UnityMainThreadDispatcher.Instance().Enqueue(() =>
                {
                    _onComplete(rewarded);
                });
            }
            
            _isReward = false;
            AdManager.Instance.LoadVideo("YOUR_VIDEO_AD_UNIT_ID");
        }

        public override void OnReward(string id, string type, float cost)
        {
            base.OnReward(id, type, cost);
            this._isReward = true;
            // Reward bookkeeping runs on the main thread: the timestamp update, the video tracking
            // event, and the first-video guide step, which runs only while IsShowVideo reports
            // true and is then marked done.
            UnityMainThreadDispatcher.Instance().Enqueue(() =>
            {
                GameGlobalData.UpdateADSTimestamp(true);
                Singleton<AdjustConfig>.Instance.FinishVideoTrack();
                if (GameGlobalNewGuide.Instance.IsShowVideo())
                {
                    UmConfigStackBall.Instance.FirstVideoNewGuide();
                    GameGlobalNewGuide.Instance.SetFirstShowVideo();
                }
            });
        }
        
        public override void OnError(string id, string msg)
        {
            base.OnError(id, msg);
            
            Timer.Register(_reloadTime, delegate
            {
                AdManager.Instance.LoadVideo("YOUR_VIDEO_AD_UNIT_ID");
            });
        }
    }

    /// <summary>
    /// String labels grouped by prefix: VEDIO_TYPE_ for video placements, GOLD_TYPE_ for gold
    /// sources and GOLDCOST_TYPE_ for gold spending.
    /// </summary>
    public class DataAnalysisConfig
    {

        public const string VEDIO_TYPE_FAILED = "failed";
        public const string VEDIO_TYPE_SUC = "suc";
        public const string VEDIO_TYPE_RETRY = "retry";
        public const string VEDIO_TYPE_GETGOLD = "getgold";
        public const string VEDIO_TYPE_MAXWEAPON = "maxweapon";
        public const string VEDIO_TYPE_OFFLINE_GOLD = "offlinegold";
        public const string VEDIO_TYPE_LUCKY_REWARD = "luckyReward";
        public const string VEDIO_TYPE_OFFLINE_DIAMOND = "offlinediamond";
        public const string VEDIO_TYPE_RESULT_DIAMOND = "resultdiamond";
        public const string VEDIO_TYPE_LEVELUP_MAIN1 = "levelup_main_1";
        public const string VEDIO_TYPE_LEVELUP_MAIN2 = "levelup_main_2";
        public const string VEDIO_TYPE_WEAPONLEVELUP1 = "weaponlevelup1";
        public const string VEDIO_TYPE_WEAPONLEVELUP2 = "weaponlevelup2";
        public const string VEDIO_TYPE_GOLDUP1 = "goldup1";
        public const string VEDIO_TYPE_GOLDUP2 = "goldup2";

        public const string GOLD_TYPE_RESULT = "result";
        public const string GOLD_TYPE_RESULTX3 = "resultX3";
        public const string GOLD_TYPE_RESULTX6 = "resultX6";
        public const string GOLD_TYPE_LUCKY = "lucky";
        public const string GOLD_TYPE_OFFLINE = "offline";

        public const string GOLDCOST_TYPE_MAIN_Speed = "mainspeed";
        public const string GOLDCOST_TYPE_MAIN_Fire = "mainfire";
        public const string GOLDCOST_TYPE_WEAPON_Speed = "weaponspeed";
        public const string GOLDCOST_TYPE_WEAPON_Fire = "weaponfire";
        public const string GOLDCOST_TYPE_Gold = "goldup";
        public const string GOLDCOST_TYPE_Offline = "offlineup";

        public const string VEDIO_TYPE_TASK_GOLD = "taskgold";


    }

}
