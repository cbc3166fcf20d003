/*
 * Holds the string constants for analytics events. Some are event names; others are "key@value"
 * parameter strings whose {0} placeholder is filled with string.Format. Each group is an event
 * name followed by the parameter strings sent with it, such as the _FIRST and _NOT_FIRST pairs for
 * startup, loading, home and battle. SetCommonParam reads the current level, fail count, coin
 * total and hearts from shared game state and formats them into four common parameters.
 * UmConfigStackBall uses ENTER_INVINCIBLE and the three death constants as event ids.
 */
using System.Collections.Generic;
using UnityEngine;

namespace jalvoLia
{
    public class UmConfig
    {
        // 游戏启动时的公用参数
        public const string GAME_COMMOND_PARAM_LvId = "lvId@{0}";
        /// <summary>
        /// Every {0} constant is a composite format string: passing it to string.Format with one
        /// argument yields a single parameter such as "failedTimes@2".
        /// </summary>
        public const string GAME_COMMOND_PARAM_FailedTimes = "failedTimes@{0}";
        public const string GAME_COMMOND_PARAM_CurGold = "curGold@{0}";
        public const string GAME_COMMOND_PARAM_SpeedLv = "speedLv@{0}";
        public const string GAME_COMMOND_PARAM_FireLv = "fireLv@{0}";
        public const string GAME_COMMOND_PARAM_TotalFireValue = "totalFireValue@{0}";
        public const string GAME_COMMOND_PARAM_Life = "life@{0}";

        //启动游戏
        public const string GAMEBASELOAD = "GameBaseLoad";
        /// <summary>
        /// The _FIRST and _NOT_FIRST values are complete parameters with no placeholder; one of the
        /// pair is chosen per call and used as is, without formatting.
        /// </summary>
        public const string GAMEBASELOAD_FIRST = "type@新手启动游戏";
        public const string GAMEBASELOAD_NOT_FIRST = "type@启动游戏";

        //加载游戏
        public const string GAMEBASELOADTIME = "GameBaseLoadTime";
        public const string GAMEBASELOADTIME_FIRST = "type@新手第一次加载";
        public const string GAMEBASELOADTIME_NOT_FIRST = "type@加载";

        //加载成功进入游戏首页
        public const string GAMEBASELOADSUC = "GameBaseLoadSuc";
        public const string GAMEBASELOADSUC_FIRST = "type@新手登录首页";
        public const string GAMEBASELOADSUC_NOT_FIRST = "type@登录首页";

        //首次进入战斗场景
        public const string GAMEBASEBATTLE = "GameBaseBattle";
        public const string GAMEBASEBATTLE_FIRST = "type@新手战斗";
        public const string GAMEBASEBATTLE_NOT_FIRST = "type@战斗";

        /// <summary>
        /// No parameter constants are declared alongside this event name.
        /// </summary>
        public const string START_BATTLE = "StartBattle";

        //无视频广告方法
        public const string CLICK = "Click";
        public const string CLICK_FIRESPEED_TAB = "type@发射速度Tab";
        public const string CLICK_FIRESPEED_UPDATEGRADE = "type@发射速度升级按钮";
        public const string CLICK_FIREPOWER_TAB = "type@火力Tab";
        public const string CLICK_FIREPOWER_UPDATEGRADE = "type@火力升级按钮";
        public const string CLICK_HEART_TAB = "type@生命Tab";
        public const string CLICK_HEART_UPDATEGRADE = "type@点击生命按钮";
        public const string CLICK_OFFLINE_TAB = "type@离线Tab";
        public const string CLICK_OFFLINE_UPDATEGRADE = "type@点击离线按钮";
        public const string CLICK_PAUSE = "type@暂停按钮";
        public const string CLICK_AGAIN = "type@重玩";
        public const string CLICK_CONTINUE = "type@复活";
        public const string CLICK_RESULT = "type@结算获取金币";
        public const string CLICK_RESULT_AD = "type@结算看视频获取金币";

        //新游广告
        public const string CLICK_LUCKY_AD = "type@点击幸运大奖";

        public const string CLICK_TAB_Main = "type@主武器Tab";
        public const string CLICK_TAB_Weapon = "type@副武器Tab";
        public const string CLICK_TAB_Gold = "type@金币离线Tab";

        //分享点击
        public const string CLICK_SHARE = "type@点击分享";
        public const string CLICK_SHARE_SUCCESS = "type@成功分享分享";

        //战斗成功
        public const string BATTLESUC = "BattleSuc";
        /// <summary>
        /// These follow the same key@{0} shape as the common parameters and are filled the same
        /// way, with a level id or a count.
        /// </summary>
        public const string BATTLESUC_FAILTIMES = "failedtimes@{0}";
        public const string BATTLESUC_LEVEL = "lvId@{0}";

        //失败
        public const string BATTLEFAILED = "BattleFailed";
        public const string BATTLEFAILED_PROGRESS = "progress@{0}";
        public const string BATTLEFAILED_LEVEL = "lvId@{0}";
        public const string BATTLERETRY = "BattleRetry";
        public const string BATTLERETRY_PROGRESS = "progress@{0}";
        public const string BATTLERETRY_LEVEL = "lvId@{0}";
        public const string BATTLERETRY_USEITEM = "useItem@{0}";

        //成长系统
        public const string GROWNUP = "Grownup";
        /// <summary>
        /// The four GROWNUP types declare identical level, fail-count, cost and gold format
        /// strings, so picking one group's constant over another does not change the output; only
        /// the type value differs.
        /// </summary>
        public const string GROWNUP_FIRESPEED = "type@射速";
        public const string GROWNUP_FIRESPEED_LEVEL = "lvId@{0}";
        public const string GROWNUP_FIRESPEED_FAILTIMES = "failedTimes@{0}";
        public const string GROWNUP_FIRESPEED_COST = "cost@{0}";
        public const string GROWNUP_FIRESPEED_GOLD = "curGold@{0}";

        public const string GROWNUP_FIREPOWER = "type@火力";
        public const string GROWNUP_FIERPOWER_LEVEL = "lvId@{0}";
        public const string GROWNUP_FIERPOWER_FAILTIMES = "failedTimes@{0}";
        public const string GROWNUP_FIERPOWER_COST = "cost@{0}";
        public const string GROWNUP_FIERPOWER_GOLD = "curGold@{0}";

        public const string GROWNUP_HEART = "type@生命";
        public const string GROWNUP_HEART_LEVEL = "lvId@{0}";
        public const string GROWNUP_HEART_FAILTIMES = "failedTimes@{0}";
        public const string GROWNUP_HEART_COST = "cost@{0}";
        public const string GROWNUP_HEART_GOLD = "curGold@{0}";

        public const string GROWNUP_OFFLINE = "type@离线";
        public const string GROWNUP_OFFLINE_LEVEL = "lvId@{0}";
        public const string GROWNUP_OFFLINE_FAILTIMES = "failedTimes@{0}";
        public const string GROWNUP_OFFLINE_COST = "cost@{0}";
        public const string GROWNUP_OFFLINE_GOLD = "curGold@{0}";
        public const string GROWNUP_GOLD = "type@金币";
        public const string GROWNUP_GOLD_COST = "cost@{0}";

        //副武器系统
        public const string GROWNUPWEAPON = "GrownupWeapon";
        public const string GROWNUPWEAPON_WEAPONID = "id@{0}";

        /// <summary>
        /// These type strings are equal to the GROWNUP ones, so only the GROWNUPWEAPON event name
        /// sets weapon upgrades apart.
        /// </summary>
        public const string GROWNUPWEAPON_FIRESPEED = "type@射速";
        public const string GROWNUPWEAPON_FIRESPEED_COST = "cost@{0}";

        public const string GROWNUPWEAPON_FIREPOWER = "type@火力";
        public const string GROWNUPWEAPON_FIERPOWER_COST = "cost@{0}";

        //视频知道奖励
        public const string ADSVIDEOREWARD = "ADSVideoReward";
        public const string ADSVIDEOREWARD_FIRESPEED = "type@射速升级";
        public const string ADSVIDEOREWARD_FIREPOWER = "type@火力升级";
        public const string ADSVIDEOREWARD_HEART = "type@生命+1";
        public const string ADSVIDEOREWARD_OFFLINE = "type@离线升级";
        public const string ADSVIDEOREWARD_OFFLINE_GOLD = "type@离线金币";
        public const string ADSVIDEOREWARD_CONTINUE = "type@复活";
        public const string ADSVIDEOREWARD_RESULT = "type@结算界面获取金币";
        public const string ADSVIDEOREWARD_WEAPONFIRESPEED = "type@副武器射速升级";
        public const string ADSVIDEOREWARD_WEAPONFIREPOWER = "type@副武器火力升级";
        public const string ADSVIDEOREWARD_GOLD = "type@金币系统升级";
        public const string ADSVIDEOREWARD_MAXWEAPON = "type@满级试用";
        //神秘幸运抽奖 
        public const string ADSVIDEOREWARD_LUCKY = "type@幸运抽奖";
        //视频播放场景
        public const string ADSVIDEOSCREEN = "ADSVideoScreen";
        public const string ADSVIDEOSCREEN_SUCCESS = "type@关卡胜利";
        public const string ADSVIDEOSCREEN_FAIL = "type@关卡失败后";
        public const string ADSVIDEOSCREEN_Level = "type@关卡结算后";
        public const string ADSVIDEOSCREEN_PAUSE = "type@点击暂停";

        //视频预存失败
        public const string GETADSFAILED = "GetADSFailed";
        public const string GETADSFAILED_VIDEO = "type@1";
        public const string GETADSFAILED_INTER = "type@2";


        /// <summary>
        /// A separate event name with its own id parameter, distinct from the
        /// ADSVIDEOREWARD_MAXWEAPON type value declared above.
        /// </summary>
        public const string ADSVIDEOREWARD_MAX_WEAPON = "ADSVedioMaxWeapon";
        public const string ADSVIDEOREWARD_MAX_WEAPON_ID = "id@{0}";

		public const string GETOFFLINEGOLD = "GetOfflineGold";
		/// <summary>
		/// video@{0} is filled by string.Format with whatever value the caller passes.
		/// </summary>
		public const string GETOFFLINEGOLD_ADS = "video@{0}";
		

		public const string ADS_CHECK = "ADSCheck";
		/// <summary>
		/// Both path and result carry placeholders, so this event can carry two formatted
		/// parameters.
		/// </summary>
		public const string ADS_CHECK_PATH = "path@{0}";
		public const string ADS_CHECK_RESULT = "result@{0}";

        //用户进入无敌状态
        public const string ENTER_INVINCIBLE = "34001";


        ///粑粑是如何挂掉的1	60
        public const string FRISTPRESS_DIE = "60001";
        ///粑粑是如何挂掉的2	60
        public const string PARRTCENTER_DIE = "60002";
        ///粑粑是如何挂掉的3	60
        public const string PARRTFINAL_DIE = "60003";
         
        /// <summary>
        /// Builds a new list each call in the fixed order lvId, failedTimes, curGold, life.
        /// Example: level 3, 2 fails, 150 gold and 1 life give ["lvId@3", "failedTimes@2",
        /// "curGold@150", "life@1"].
        /// </summary>
        static List<string> SetCommonParam1(int lvId, int failedTimes, int curGold,int life)
        {
            List<string> commonParams = new List<string>();
            commonParams.Add(string.Format(GAME_COMMOND_PARAM_LvId, lvId));
            commonParams.Add(string.Format(GAME_COMMOND_PARAM_FailedTimes, failedTimes));
            commonParams.Add(string.Format(GAME_COMMOND_PARAM_CurGold, curGold));
            commonParams.Add(string.Format(GAME_COMMOND_PARAM_Life, life));
            return commonParams;
        }

        public static List<string> SetCommonParam() {
            // The float coin total is cast to int, which truncates toward zero: 1234.9 coins
            // becomes curGold@1234. All values are read at call time, so the list reflects the
            // moment it is built.
            return SetCommonParam1(GameGlobalData.GameSettingPrefas.CurLevel,GameGlobalData.FailCount,(int)Singleton<CoinManager>.Instance.GetCurCoin(), GameGlobalData.CurHeart );
        }
    }
}
