/*
 * Reports gameplay, economy, sharing, ad and purchase analytics. Each event gets a fresh
 * string-to-string parameter dictionary, which is passed with an event name to
 * Singleton<AnalyzeSdk>.Instance.FireBaseOnEvent. Most senders start from GetBase, which reads
 * level, gold, fail count and diamonds from GameGlobalData at call time, and then add their own
 * keys. Session timing is shared static state: StartGameTime marks where the current interval
 * began, AddTotalGameTime folds elapsed unscaled time into TotalGameTime, and SendEndBattle
 * reports that total capped at 600 seconds along with the UseRetry flag. SendEndBattle always
 * follows its LevelEnd event with a LevelEndForWeaponLv event.
 */
using System.Collections.Generic;
using UnityEngine;

namespace jalvoLia
{
    public static class GameAnalysisData
    {
        /// <summary>
        /// Unscaled timestamp where the current timing interval began. AddTotalGameTime measures
        /// from it and moves it forward, so it must be set when play starts or the first interval
        /// counts from the start of the application.
        /// </summary>
        public static float StartGameTime = 0f;
        public static float StartGameTime1 = 0f;
        /// <summary>
        /// SendEndBattle reports this as "1" or "0". Nothing in this class resets it, so it keeps
        /// whatever value callers last set.
        /// </summary>
        public static bool UseRetry = false; //是否使用了重新挑战

        /// <summary>
        /// Accumulated seconds of unscaled play time across intervals. It is read through
        /// GetTotalGameTime, which caps it.
        /// </summary>
        public static float TotalGameTime = 0;
        /// <summary>
        /// Adds the time since StartGameTime and then resets StartGameTime to now, so repeated
        /// calls never count the same span twice. Example: with StartGameTime at 10 and
        /// unscaledTime at 25, the call adds 15 and leaves StartGameTime at 25. Unscaled time keeps
        /// running while Time.timeScale is zero, so paused spans are included.
        /// </summary>
        public static void AddTotalGameTime(string path)
        {
            TotalGameTime += Time.unscaledTime - StartGameTime;
            StartGameTime = Time.unscaledTime;
        }

        /// <summary>
        /// Returns the total as whole seconds capped at 600. The cast truncates toward zero, so
        /// 42.9 gives 42 and 612.7 gives 600.
        /// </summary>
        public static int GetTotalGameTime()
        {
            float input = TotalGameTime;
            input = input > 600 ? 600 : input;
            return (int)input;
        }

        /// <summary>
        /// Creates a new dictionary on each call, so callers can add keys without affecting other
        /// events. Values are read from GameGlobalData at the moment of the call, not cached.
        /// </summary>
        private static Dictionary<string, string> GetBase(bool needWeapon)
        {
            var config = new Dictionary<string, string>();
            config["LEVEL"] = GameGlobalData.GameSettingPrefas.ActualLevel.ToString();
            config["CUR_GOLD"] = GameGlobalData.LongCoin.ToString();
            config["FailCount"] = GameGlobalData.FailCount.ToString();
            // The cast to long drops any fractional part, so the diamond count is sent as an
            // integer string.
            config["Diamond"] = ((long)GameGlobalData.CurDiamond).ToString();
            return config;

        }         

        /// <summary>
        /// Adds the two coin level values to the given dictionary in place and returns that same
        /// instance, so the result can be chained or ignored.
        /// </summary>
        private static Dictionary<string, string> GetGoldAndOfflineLv(Dictionary<string, string> data)
        {
            data["CoinCountLevel"] = GameGlobalData.CoinCountLevel.ToString();
            data["CoinOffLineLevel"] = GameGlobalData.CoinOffLineLevel.ToString();
            return data;
        }

        /// <summary>
        /// Sends SessionStart with only the NewGuide value and none of the base player fields.
        /// </summary>
        public static void SendLoginStart(int newGuide)
        {
            var config = new Dictionary<string, string>();
            config["NewGuide"] = newGuide.ToString();
            Singleton<AnalyzeSdk>.Instance.FireBaseOnEvent("SessionStart", config);
        }

        /// <summary>
        /// Adds NewGuide and Time on top of the base fields. These keys differ from GetBase's, so
        /// no base value is overwritten.
        /// </summary>
        public static void SendLoginSuc(int newGuide, int time)
        {
            var config = GetBase(true);
            config["NewGuide"] = newGuide.ToString();
            config["Time"] = time.ToString();
            Singleton<AnalyzeSdk>.Instance.FireBaseOnEvent("SessionStartSuc", config);
        }

        public static void SendStartBattle(int newGuide, int canUpdateMain, int canUpdateCoin, int canUpdateWeapon)
        {
            var config = GetBase(true);
            config["NewGuide"] = newGuide.ToString();
            config["CanUpateMain"] = canUpdateMain.ToString();
            config["CanUpateCoin"] = canUpdateCoin.ToString();
            config["CanUpateWeapon"] = canUpdateWeapon.ToString();
            Singleton<AnalyzeSdk>.Instance.FireBaseOnEvent("LevelStart", config);
        }

        public static void SendSoundState(int state)
        {
            var config = new Dictionary<string, string>();
            config["Sound"] = state.ToString();
            Singleton<AnalyzeSdk>.Instance.FireBaseOnEvent("SoundState", config);
        }

        public static void SendShakeState(int state)
        {
            var config = new Dictionary<string, string>();
            config["Shake"] = state.ToString();
            Singleton<AnalyzeSdk>.Instance.FireBaseOnEvent("ShakeState", config);
        }

        /// <summary>
        /// Fires LevelEnd with the base fields, the hit score, the capped play time as VALUE, the
        /// progress and the retry flag, then fires the weapon-level event. Play time should be
        /// accumulated with AddTotalGameTime before this call, since VALUE only reads the stored
        /// total.
        /// </summary>
        public static void SendEndBattle(int suc, float process)
        {
            var config = GetBase(false);
            config["SUCCESS"] = suc.ToString();
            config["SCORE"] = GameGlobalData.HitCountHp.ToString();
            config["VALUE"] = GetTotalGameTime().ToString();
            // Exact 1 and 0 are written as "1.0" and "0.0" because float.ToString would give "1"
            // and "0". Any other value, such as 0.25, uses the default float formatting.
            if(process == 1)
            {
                config["PROCESS"] = "1.0";
            }
            else if(process == 0)
            {
                config["PROCESS"] = "0.0";
            }
            else
            {
                config["PROCESS"] = process.ToString();
            }
            config["UseRetry"] = UseRetry ? "1" : "0";
            // Sent before the weapon-level event, so LevelEnd always comes ahead of
            // LevelEndForWeaponLv for the same battle.
            Singleton<AnalyzeSdk>.Instance.FireBaseOnEvent("LevelEnd", config);

            //武器等级
            SendWeaponLv();
        }

        /// <summary>
        /// Sends only the base fields under its own event name.
        /// </summary>
        private static void SendWeaponLv()
        {
            var config = GetBase(true);
            Singleton<AnalyzeSdk>.Instance.FireBaseOnEvent("LevelEndForWeaponLv", config);
        }

        /// <summary>
        /// Formats progress the same way as SendEndBattle, so both events carry matching strings
        /// for 0 and 1.
        /// </summary>
        public static void SendRetry(float process)
        {
            var config = GetBase(true);
            if (process == 1)
            {
                config["PROCESS"] = "1.0";
            }
            else if (process == 0)
            {
                config["PROCESS"] = "0.0";
            }
            else
            {
                config["PROCESS"] = process.ToString();
            }

            // Reads the same hit-based score as LevelEnd, taken at the moment of the retry.
            config["SCORE"] = GameGlobalData.HitCountHp.ToString();
            Singleton<AnalyzeSdk>.Instance.FireBaseOnEvent("Retry", config);
        }

        public static void SendShowVedio(string path)
        {
            var config = GetBase(true);
            config["Path"] = path;
            Singleton<AnalyzeSdk>.Instance.FireBaseOnEvent("ShowVedio", config);
        }

        public static void SendUpgrade(string path, bool ads, int weaponId)
        {
            var config = GetBase(true);
            config["Path"] = path;
            config["ADS"] = ads ? "1" : "0";
            config["WEAPONID"] = weaponId.ToString();
            Singleton<AnalyzeSdk>.Instance.FireBaseOnEvent("Upgrade", config);
        }

        public static void SendGetOffline(bool ads, int getGold)
        {
            var config = GetBase(true);
            config["ADS"] = ads ? "1" : "0";
            config["GETGOLD"] = getGold.ToString();
            Singleton<AnalyzeSdk>.Instance.FireBaseOnEvent("GetOffline", config);
        }

        public static void SendMaxWeapon(bool ads, int weaponId)
        {
            var config = GetBase(true);
            config["ADS"] = ads ? "1" : "0";
            config["WEAPONID"] = weaponId.ToString();
            Singleton<AnalyzeSdk>.Instance.FireBaseOnEvent("MaxWeapon", config);
        }

        //获取
        public static void GetGold(long coin, string path)
        {
            // Gained coins are sent under GetCoin and GetPath, while CostGold uses CostCoin and
            // CosPath, so the two events keep separate keys.
            var config = GetBase(true);
            config["GetCoin"] = coin.ToString();
            config["GetPath"] = path;
            Singleton<AnalyzeSdk>.Instance.FireBaseOnEvent("GetGold", config);
        }

        //消耗
        public static void CostGold(long coin, string path)
        {
            var config = GetBase(true);
            config["CostCoin"] = coin.ToString();
            config["CosPath"] = path;
            Singleton<AnalyzeSdk>.Instance.FireBaseOnEvent("CostGold", config);
        }

        //游戏性能数据
        public static void SendPerformanceData(float fps, float totalMemory)
        {
            // Built without GetBase, so the level is the only value taken from player state.
            var config = new Dictionary<string, string>();
            config["TotalMemory"] = totalMemory.ToString();
            config["fps"] = fps.ToString();
            config["level"] = GameGlobalData.GameSettingPrefas.ActualLevel.ToString();
            // Seconds since startup with an "s" suffix, so 12.5 becomes "12.5s".
            config["time"] = Time.realtimeSinceStartup + "s";
            Singleton<AnalyzeSdk>.Instance.FireBaseOnEvent("PerformanceData", config);
        }

        //评分
        public static void UserEvaluation(int status, int starLevel, string content)
        {
            // Content is passed through as given; a null content is stored as a null value in the
            // dictionary.
            var config = GetBase(true);
            config["Status"] = status.ToString();
            config["StarLevel"] = starLevel.ToString();
            config["Content"] = content;
            Singleton<AnalyzeSdk>.Instance.FireBaseOnEvent("UserEvaluationNew", config);
        }

        public static void ShareClickEvent()
        {
            var config = GetBase(true);
            Singleton<AnalyzeSdk>.Instance.FireBaseOnEvent("ShareClickEvent", config);
        } 

        public static void ShareSuccessEvent()
        {
            var config = GetBase(true);
            Singleton<AnalyzeSdk>.Instance.FireBaseOnEvent("ShareSuccessEvent", config);
        } 

        public static void FinishMission(int id)
        {
            var config = GetBase(true);
            config["MissionId"] = id.ToString();
            Singleton<AnalyzeSdk>.Instance.FireBaseOnEvent("NewFinishMission", config);
        }

        public static void GetMissionReward(int id, int multipleTimes)
        {
            var config = GetBase(true);
            config["MissionId"] = id.ToString();
            config["MultipleTimes"] = multipleTimes.ToString();
            Singleton<AnalyzeSdk>.Instance.FireBaseOnEvent("NewGetMission", config);
        }

        public static void ADSIsLoad(string path, bool isSuc)
        {
            var config = GetBase(true);
            config["Path"] = path;
            config["IsSuc"] = isSuc ? "1" : "0";
            Singleton<AnalyzeSdk>.Instance.FireBaseOnEvent("ADSIsLoad", config);
        }

        public static void DiamondRelive(int times, long oldDiamond, int cost)
        {
            var config = GetBase(true);
            config["ReliveTimes"] = times.ToString();
            config["OldDiamond"] = oldDiamond.ToString();
            config["Cost"] = cost.ToString();
            Singleton<AnalyzeSdk>.Instance.FireBaseOnEvent("DiamondRelive", config);
        }

        public static void Share(string approach)
        {
            var config = GetBase(true);
            config["Approach"] = approach;
            Singleton<AnalyzeSdk>.Instance.FireBaseOnEvent("ShareApproach", config);
        }

        public static void ShareCallBack(bool isSuccess)
        {
            var config = GetBase(true);
            // bool.ToString gives "True" or "False", unlike the "1"/"0" flags that other events
            // send.
            config["IsSuccess"] = isSuccess.ToString();
            Singleton<AnalyzeSdk>.Instance.FireBaseOnEvent("ShareCallBack", config);
        }

        public static void ShowInterstitial(string path)
        {
            var config = GetBase(true);
            config["Path"] = path;
            // Adds the video count from GameGlobalData at call time alongside the caller's path.
            config["ShowVideoTimes"] = GameGlobalData.ShowVideoTimes.ToString();
            Singleton<AnalyzeSdk>.Instance.FireBaseOnEvent("ShowInner", config);
        }
        public static void DiamondExchange(long diamondNum, long oldDiamondNum, long gold, long oldGold)
        {
            var config = GetBase(true);
            // Both the new and the old diamond and gold values are sent, so the change can be
            // worked out from a single event.
            config["DiamondNum"] = diamondNum.ToString();
            config["OldDiamondNum"] = oldDiamondNum.ToString();
            config["Gold"] = gold.ToString();
            config["OldGold"] = oldGold.ToString();
            Singleton<AnalyzeSdk>.Instance.FireBaseOnEvent("DiamondExchange", config);
        }
        public static void GotDiamondByVideo()
        {
            var config = GetBase(true);
            Singleton<AnalyzeSdk>.Instance.FireBaseOnEvent("GotDiamondByVideo", config);
        }

        public static void ShareAndGotDiamond(int diamondNum, long oldDiamond)
        {
            var config = GetBase(true);
            config["DiamondNum"] = diamondNum.ToString();
            config["OldDiamond"] = oldDiamond.ToString();
            Singleton<AnalyzeSdk>.Instance.FireBaseOnEvent("ShareAndGotDiamond", config);
        }

        public static void ShowVideoDiamondStorage(int diamondNum)
        {
            var config = GetBase(true);
            config["DiamondNum"] = diamondNum.ToString();
            Singleton<AnalyzeSdk>.Instance.FireBaseOnEvent("ShowVideoDiamondStorage", config);
        }

        public static void BuyFromShopStart(string shopId)
        {
            var config = GetBase(true);
            config["ShopId"] = shopId;
            Singleton<AnalyzeSdk>.Instance.FireBaseOnEvent("BuyFromShopStart", config);
        }

        /// <summary>
        /// Shares the ShopId key with BuyFromShopStart so the start and end events can be paired,
        /// and adds the order id.
        /// </summary>
        public static void BuyFromShopEnd(string shopId, string orderId)
        {
            var config = GetBase(true);
            config["ShopId"] = shopId;
            config["OrderId"] = orderId;
            Singleton<AnalyzeSdk>.Instance.FireBaseOnEvent("BuyFromShopEnd", config);
        }

        public static void BuyFromSubscribeStart()
        {
            var config = GetBase(true);
            Singleton<AnalyzeSdk>.Instance.FireBaseOnEvent("BuyFromSubscribeStart", config);
        }
        public static void BuyFromSubscribeEnd(string orderId)
        {
            var config = GetBase(true);
            config["orderId"] = orderId;
            Singleton<AnalyzeSdk>.Instance.FireBaseOnEvent("BuyFromSubscribeEnd", config);
        }
    }
}
