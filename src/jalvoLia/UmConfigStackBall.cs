/*
 * Sends analytics events through AnalyzeSdk, one public method per event. Each method builds a
 * parameter dictionary with GetBase, adds its own keys, turns the entries into "key@value" strings
 * with ParseList, and passes them with a fixed event id to OnEventByArgs or, for counted events,
 * to OnEventValue. The level start and end methods also call StartLevel or FinishLevel before
 * sending. The only shared state is the global game data that GetBase reads, so values reflect the
 * moment of the call. CoinManager calls Gold1 to Gold4; BestRecord and ShopBySkin dispatch to
 * per-value senders.
 */
using System.Collections.Generic;
using UnityEngine;

namespace jalvoLia
{
    internal class UmConfigStackBall : Singleton<UmConfigStackBall>
    {
        /// <summary>
        /// With needParam false the dictionary stays empty and the event carries no base
        /// parameters; with true it holds LEVEL, CUR_GOLD and FailCount as strings. CUR_GOLD is
        /// read from GameGlobalData.LongCoin, a different source from the CoinManager total that
        /// UmConfig.SetCommonParam uses.
        /// </summary>
        private static Dictionary<string, string> GetBase(bool needParam)
        {
            Dictionary<string, string> dic = new Dictionary<string, string>();
            if (!needParam)
            {
                return dic;
            }
            // Keys are set by indexer, so a caller that sets one of these keys again replaces the
            // value instead of throwing.
            dic["LEVEL"] = GameGlobalData.GameSettingPrefas.ActualLevel.ToString();
            dic["CUR_GOLD"] = GameGlobalData.LongCoin.ToString();
            dic["FailCount"] = GameGlobalData.FailCount.ToString();
            return dic;
        }

        /// <summary>
        /// Null or empty input returns an empty list, which becomes an empty array for the SDK
        /// call. Example: {LEVEL:"3", CUR_GOLD:"120", FailCount:"0"} gives ["LEVEL@3",
        /// "CUR_GOLD@120", "FailCount@0"].
        /// </summary>
        private static List<string> ParseList(Dictionary<string, string> dic)
        {
            List<string> list = new List<string>();
            if (dic == null || dic.Count == 0)
            {
                return list;
            }

            List<string> keyList = new List<string>();
            List<string> valueList = new List<string>();

            // Keys and values are copied into parallel lists in one enumeration, so index i pairs
            // them again below. The output follows the dictionary's enumeration order, which
            // Dictionary does not guarantee to be insertion order.
            foreach (KeyValuePair<string, string> item in dic)
            {
                keyList.Add(item.Key);
                valueList.Add(item.Value);
            }

            for (int i = 0; i < keyList.Count; ++i)
            {
                // No escaping is done, so a key or value that contains @ produces a string with
                // more than one separator.
                list.Add(keyList[i] + "@" + valueList[i]);
            }
            return list;
        }

        //游戏进入主界面
        public void GameBaseLoad()
        {
            // Passing false means this event carries no parameters, and ParseList then yields an
            // empty array.
            Dictionary<string, string> dic = GetBase(false);
            List<string> list = ParseList(dic);
            AnalyzeSdk.Instance.OnEventByArgs("10000", list.ToArray());
            return;
        }

        //游戏主界面加载完成
        public void GameBaseLoadEnd()
        {
            Dictionary<string, string> dic = GetBase(false);
            List<string> list = ParseList(dic);
            AnalyzeSdk.Instance.OnEventByArgs("10001", list.ToArray());
            return;
        }

        //进入关卡 关卡开始
        public void LevelStartNewGuide(int newGuide)
        {
            // StartLevel gets the same ActualLevel string that GetBase stores under LEVEL, and it
            // runs before the event is sent.
            AnalyzeSdk.Instance.StartLevel(GameGlobalData.GameSettingPrefas.ActualLevel.ToString());
            Dictionary<string, string> dic = GetBase(true);
            // Only 0 selects the first label; any other value, negatives included, selects the
            // second.
            dic["NewGuide"] = newGuide == 0 ? "新用户" : "老用户";
            List<string> list = ParseList(dic);
            AnalyzeSdk.Instance.OnEventByArgs("LevelStartNewGuide", list.ToArray());
            return;
        }

        //进入关卡 关卡开始
        public void LevelStart(int newGuide)
        {
            // Sends the same payload as LevelStartNewGuide; only the event id differs.
            AnalyzeSdk.Instance.StartLevel(GameGlobalData.GameSettingPrefas.ActualLevel.ToString());
            Dictionary<string, string> dic = GetBase(true);
            dic["NewGuide"] = newGuide == 0 ? "新用户" : "老用户";
            List<string> list = ParseList(dic);
            AnalyzeSdk.Instance.OnEventByArgs("LevelStart", list.ToArray());
            return;
        }

        //退出关卡 关卡结束
        public void LevelEndNewGuide(int newGuide ,bool isRetry,bool isWin)
        {
            AnalyzeSdk.Instance.FinishLevel(GameGlobalData.GameSettingPrefas.ActualLevel.ToString());
            // Booleans go out as "1" or "0" strings, and the dictionary ends with six keys: the
            // three base ones plus NewGuide, IsRetry and IsWin.
            Dictionary<string, string> dic = GetBase(true);
            dic["NewGuide"] = newGuide == 0 ? "新用户" : "老用户";
            dic["IsRetry"] = isRetry? "1" : "0";
            dic["IsWin"] = isWin? "1" : "0";
            List<string> list = ParseList(dic);
            AnalyzeSdk.Instance.OnEventByArgs("LevelEndNewGuide", list.ToArray());
            return;
        }

        //退出关卡 关卡结束
        public void LevelEnd(bool isRetry)
        {
            AnalyzeSdk.Instance.FinishLevel(GameGlobalData.GameSettingPrefas.ActualLevel.ToString());
            // Unlike LevelEndNewGuide, this sends no NewGuide or IsWin key, so the event has four
            // keys in all.
            Dictionary<string, string> dic = GetBase(true);
            dic["IsRetry"] = isRetry? "1" : "0";
            List<string> list = ParseList(dic);
            AnalyzeSdk.Instance.OnEventByArgs("LevelEnd", list.ToArray());
            return;
        }


        //第一次进入游戏
        public void FirstBleakNewGuide()
        {
            Dictionary<string, string> dic = GetBase(false);
            List<string> list = ParseList(dic);
            AnalyzeSdk.Instance.OnEventByArgs("20002", list.ToArray());
            return;
        }

        //"确认观看视频广告"按钮 点击
        public void FirstVideoNewGuide()
        {
            // Among the first-time events here, only this one passes true and so carries level,
            // gold and fail count.
            Dictionary<string, string> dic = GetBase(true);
            List<string> list = ParseList(dic);
            AnalyzeSdk.Instance.OnEventByArgs("20004", list.ToArray());
            return;
        }
        //第一次登陆游戏
        public void FirstEnterGame()
        {
            Dictionary<string, string> dic = GetBase(false);
            List<string> list = ParseList(dic);
            AnalyzeSdk.Instance.OnEventByArgs("20001", list.ToArray());
            return;
        }

        //第一次失败
        public void FirstFailedGame()
        {
            Dictionary<string, string> dic = GetBase(false);
            List<string> list = ParseList(dic);
            AnalyzeSdk.Instance.OnEventByArgs("20003", list.ToArray());
            return;
        }

        //无尽的皮肤 记录
        public void FirstOpenViewSkin()
        {
            Dictionary<string, string> dic = GetBase(false);
            List<string> list = ParseList(dic);
            AnalyzeSdk.Instance.OnEventByArgs("20005", list.ToArray());
            return;
        }

        //无尽的设置界面 
        public void FirstOpenViewSetting()
        {
            Dictionary<string, string> dic = GetBase(false);
            List<string> list = ParseList(dic);
            AnalyzeSdk.Instance.OnEventByArgs("20006", list.ToArray());
            return;
        }

        public void EntriesGameNumber()
        {
            Dictionary<string, string> dic = GetBase(false);
            List<string> list = ParseList(dic);
            AnalyzeSdk.Instance.OnEventByArgs("31000", list.ToArray());
            return;
        }

        //无尽的复活 
        public void ResurrectionNumber()
        {
            Dictionary<string, string> dic = GetBase(false);
            List<string> list = ParseList(dic);
            AnalyzeSdk.Instance.OnEventByArgs("32000", list.ToArray());
            return;
        }

        public void ResurrectionPosition()
        {
            Dictionary<string, string> dic = GetBase(false);
            List<string> list = ParseList(dic);
            // Remaining bricks are total minus killed: 50 total and 30 killed send 20 as the event
            // value. The id "32000" is the same one ResurrectionNumber sends, but this call goes
            // through OnEventValue with that count.
            int len = GameGlobalData.CurLevleTotalBricks - GameGlobalData.CurLevleKillBricks;
            AnalyzeSdk.Instance.OnEventValue("32000", list.ToArray(), len);
            return;
        }

        //用户进入无敌状态 
        public void EnterInvincible(bool isContiune)
        {
            Dictionary<string, string> dic = GetBase(false);
            // The flag is the only parameter, because GetBase(false) adds nothing.
            dic["IsContiune"] = isContiune ? "1" : "0";
            List<string> list = ParseList(dic);
            AnalyzeSdk.Instance.OnEventByArgs(UmConfig.ENTER_INVINCIBLE, list.ToArray());
        }
         
        /// <summary>
        /// This method shares its name with the UmConfig constant; the qualified
        /// UmConfig.FRISTPRESS_DIE below refers to the constant, not to this method.
        /// </summary>
        public void FRISTPRESS_DIE() { 
            Dictionary<string, string> dic = GetBase(false); 
            List<string> list = ParseList(dic);
            AnalyzeSdk.Instance.OnEventByArgs(UmConfig.FRISTPRESS_DIE, list.ToArray());
        }

        //中间部位 越早挂掉越好
        public void PARRTCENTER_DIE(int len, int totalLen)
        {
            Dictionary<string, string> dic = GetBase(false);
            // Both lengths are sent as plain integer strings, so 12 and 40 give Len@12 and
            // TotalLen@40; no ratio is computed here.
            dic["Len"] = len.ToString();
            dic["TotalLen"] = totalLen.ToString(); 
            List<string> list = ParseList(dic);
            AnalyzeSdk.Instance.OnEventByArgs(UmConfig.PARRTCENTER_DIE, list.ToArray());
        }

        public void PARRTFINAL_DIE()
        {
            Dictionary<string, string> dic = GetBase(false); 
            List<string> list = ParseList(dic); 
            AnalyzeSdk.Instance.OnEventByArgs(UmConfig.PARRTFINAL_DIE, list.ToArray());
        }

        public void BestRecord(float Score) {
            // Uses exact float equality, so only scores of exactly 200, 500, 1000, 2000, 3000 or
            // 5000 send an event; 199.5 or 201 send nothing. A matching score sends again on every
            // call with that score.
            if (Score == 200)
            {
                BestRecord_200();
            }
            else if (Score == 500)
            {
                BestRecord_500();
            }
            else if (Score == 1000)
            {
                BestRecord_1000();
            }
            else if (Score == 2000)
            {
                BestRecord_2000();
            }
            else if (Score == 3000)
            {
                BestRecord_3000();
            }
            else if (Score == 5000)
            { 
                BestRecord_5000();
            }
        }

        private void BestRecord_200()
        {
            Dictionary<string, string> dic = GetBase(false);
            List<string> list = ParseList(dic);
            // This sender passes 200 as the event value; the other BestRecord senders pass 0.
            AnalyzeSdk.Instance.OnEventValue("50002", list.ToArray(),200); 
        }
        private void BestRecord_500()
        {
            Dictionary<string, string> dic = GetBase(false);
            List<string> list = ParseList(dic);
            AnalyzeSdk.Instance.OnEventValue("51000", list.ToArray(), 0);
        }
        private void BestRecord_1000()
        {
            Dictionary<string, string> dic = GetBase(false);
            List<string> list = ParseList(dic);
            AnalyzeSdk.Instance.OnEventValue("51001", list.ToArray(), 0);
        }
        private void BestRecord_2000() {
            Dictionary<string, string> dic = GetBase(false);
            List<string> list = ParseList(dic); 
            AnalyzeSdk.Instance.OnEventValue("51002", list.ToArray(), 0);
        }
        private void BestRecord_3000()
        {
            Dictionary<string, string> dic = GetBase(false);
            List<string> list = ParseList(dic);
            AnalyzeSdk.Instance.OnEventValue("51003", list.ToArray(),0);
        }
        private void BestRecord_5000()
        {
            Dictionary<string, string> dic = GetBase(false);
            List<string> list = ParseList(dic);
            AnalyzeSdk.Instance.OnEventValue("51004", list.ToArray(),0);
        }

        //进入Home界面
        public void EnterViewHome() {

            Dictionary<string, string> dic = GetBase(false);
            List<string> list = ParseList(dic);
            AnalyzeSdk.Instance.OnEventByArgs("EnterViewHome", list.ToArray());
            return;
        }
        //进入Battle游戏
        public void EnterViewBattle()
        {

            Dictionary<string, string> dic = GetBase(false);
            List<string> list = ParseList(dic);
            // Like the other EnterView senders, this passes false, so the event carries no
            // parameters.
            AnalyzeSdk.Instance.OnEventByArgs("10002", list.ToArray());
            return;
        }
        //进入胜利界面
        public void EnterViewWin()
        { 
            Dictionary<string, string> dic = GetBase(false);
            List<string> list = ParseList(dic);
            AnalyzeSdk.Instance.OnEventByArgs("10003", list.ToArray());
            return;
        }
        //进入失败界面
        public void EnterViewFailed()
        {
            Dictionary<string, string> dic = GetBase(false);
            List<string> list = ParseList(dic);
            AnalyzeSdk.Instance.OnEventByArgs("10004", list.ToArray());
            return;
        }
        //进入换肤界面
        public void EnterViewSkin()
        {
            Dictionary<string, string> dic = GetBase(false);
            List<string> list = ParseList(dic);
            AnalyzeSdk.Instance.OnEventByArgs("10005", list.ToArray());
            return;
        }
        //进入设置界面
        public void EnterViewSetting()
        {
            Dictionary<string, string> dic = GetBase(false);
            List<string> list = ParseList(dic);
            AnalyzeSdk.Instance.OnEventByArgs("10006", list.ToArray());
            return;
        }

        //换皮肤执行方法
        public void ShopBySkin(int skinId) {
            // The log line runs for every id, including ids with no mapping below.
            Debug.Log("====================skinId===="+skinId);
            // Ids map to senders out of numeric order: 1 to ShopBySkin5, 14 to ShopBySkin2, 13 to
            // ShopBySkin3, 4 to ShopBySkin4, 2 to ShopBySkin6 and 6 to ShopBySkin1. Any other id
            // only logs.
            if (skinId == 1)
            {
                ShopBySkin5(); 
            }
            else if (skinId == 14) {
                ShopBySkin2(); 
            }
            else if (skinId == 13)
            {
                ShopBySkin3(); 
            }
            else if (skinId == 4)
            {

                ShopBySkin4(); 
            }
            else if (skinId == 2)
            {
                ShopBySkin6(); 
            }
            else if (skinId == 6)
            {

                ShopBySkin1(); 
            }
        } 


        // 商城购买皮肤1
        public void ShopBySkin1()
        {
            Dictionary<string, string> dic = GetBase(true);
            List<string> list = ParseList(dic);
            AnalyzeSdk.Instance.OnEventByArgs("101010", list.ToArray());
            return;
        }
        // 商城购买皮肤2
        public void ShopBySkin2()
        {
            Dictionary<string, string> dic = GetBase(true);
            List<string> list = ParseList(dic);
            AnalyzeSdk.Instance.OnEventByArgs("101020", list.ToArray());
            return;
        }
        // 商城购买皮肤3
        public void ShopBySkin3()
        {
            Dictionary<string, string> dic = GetBase(true);
            List<string> list = ParseList(dic);
            AnalyzeSdk.Instance.OnEventByArgs("101030", list.ToArray());
            return;
        }
        // 商城购买皮肤4
        public void ShopBySkin4()
        {
            Dictionary<string, string> dic = GetBase(true);
            List<string> list = ParseList(dic);
            AnalyzeSdk.Instance.OnEventByArgs("101040", list.ToArray());
            return;
        }
        // 商城购买皮肤5
        public void ShopBySkin5()
        {
            Dictionary<string, string> dic = GetBase(true);
            List<string> list = ParseList(dic);
            AnalyzeSdk.Instance.OnEventByArgs("101050", list.ToArray());
            return;
        }
        // 商城购买皮肤6
        public void ShopBySkin6()
        {
            Dictionary<string, string> dic = GetBase(true);
            List<string> list = ParseList(dic);
            AnalyzeSdk.Instance.OnEventByArgs("101060", list.ToArray());
            return;
        }
        // 商城购买皮肤7
        public void ShopBySkin7()
        {
            // No id in ShopBySkin routes to this sender.
            Dictionary<string, string> dic = GetBase(true);
            List<string> list = ParseList(dic);
            AnalyzeSdk.Instance.OnEventByArgs("101070", list.ToArray());
            return;
        }

        public void SettingBgmOn() {
            // The settings events carry the base parameters, so each records level, gold and fail
            // count at the moment of the toggle.
            Dictionary<string, string> dic = GetBase(true);
            List<string> list = ParseList(dic);
            AnalyzeSdk.Instance.OnEventByArgs("40000", list.ToArray());
            return;
        }

        public void SettingBgmOff()
        {
            Dictionary<string, string> dic = GetBase(true);
            List<string> list = ParseList(dic);
            AnalyzeSdk.Instance.OnEventByArgs("40001", list.ToArray());
            return;
        }
        

        public void SettingShakeOn()
        {
            Dictionary<string, string> dic = GetBase(true);
            List<string> list = ParseList(dic);
            AnalyzeSdk.Instance.OnEventByArgs("41000", list.ToArray());
            return;
        }

        public void SettingShakeOff()
        {
            Dictionary<string, string> dic = GetBase(true);
            List<string> list = ParseList(dic);
            AnalyzeSdk.Instance.OnEventByArgs("41001", list.ToArray());
            return;
        }

        public void Gold1()
        {
            // CoinManager.CheckCoin calls this once the coin total reaches 5000; Gold2, Gold3 and
            // Gold4 follow at 15000, 30000 and 50000. CUR_GOLD here is read from LongCoin, not
            // from the CoinManager value that triggered the call.
            Dictionary<string, string> dic = GetBase(true);
            List<string> list = ParseList(dic);
            AnalyzeSdk.Instance.OnEventByArgs("50001", list.ToArray());
            return;
        }

        public void Gold2()
        {
            Dictionary<string, string> dic = GetBase(true);
            List<string> list = ParseList(dic);
            AnalyzeSdk.Instance.OnEventByArgs("50003", list.ToArray());
            return;
        }

        public void Gold3()
        {
            Dictionary<string, string> dic = GetBase(true);
            List<string> list = ParseList(dic);
            AnalyzeSdk.Instance.OnEventByArgs("50004", list.ToArray());
            return;
        }

        public void Gold4()
        {
            Dictionary<string, string> dic = GetBase(true);
            List<string> list = ParseList(dic);
            AnalyzeSdk.Instance.OnEventByArgs("50005", list.ToArray());
            return;
        }

    }
}
