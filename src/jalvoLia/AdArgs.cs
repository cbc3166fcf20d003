/*
 * Holds what is passed to an ad backend's Init: app credentials, id lists per ad type and one
 * AdEventListen per type. Each listener starts as an empty instance, so its delegates can be set
 * before any ids exist. AdEventListen is a bag of nullable delegates, one per ad lifecycle event,
 * each taking the ad id first.
 */
using System;

namespace jalvoLia
{
    public class AdArgs
    {
        public string Appkey;
        public string Appsecret;
        public string Appchannel;
        public string UMKey;
        public string[] BannerIDs;
        public string[] InterstitialIDs;
        public string[] VideoIDs;

        public AdEventListen BannerEvent = new AdEventListen();
        public AdEventListen InterstitialEvent = new AdEventListen();
        public AdEventListen VideoEvent = new AdEventListen();
    }

    public class AdEventListen
    {
        /// <summary>
        /// 广告加载
        /// </summary>
        public Action<string> OnLoad;

        /// <summary>
        /// 准备开始
        /// </summary>
        public Action<string> OnStart;

        public Action<string> OnShow;
        /// <summary>
        /// 广告点击回调
        /// </summary>
        public Action<string> OnClick;

        /// <summary>
        /// 广告奖励回调
        /// </summary>
        public Action<string, string, float> OnReward;

        /// <summary>
        /// 广告关闭回调
        /// </summary>
        public Action<string> OnClose;

        /// <summary>
        /// 广告错误回调
        /// </summary>
        public Action<string, string> OnError;
    }
}
