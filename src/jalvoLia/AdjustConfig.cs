/*
 * Sends each of a fixed set of tracking events at most once per install, and only within a window
 * after the first recorded play time. A flag for each event token is kept in PlayerPrefs under
 * "AdjustConfig_" plus the token, and InitKeys loads those flags into a dictionary.
 * InitFirstDayTime loads or sets the start of the window. The Finish methods pick a token from the
 * level or video count and pass it to SendAndTrackLog.
 */
using System.Collections.Generic;
using UnityEngine;

namespace jalvoLia
{
    class AdjustConfig : Singleton<AdjustConfig>
    {
        private long AdjustFirstDayTime;
        string lv5 = "EVENT_TOKEN_LV5";
        string lv25 = "EVENT_TOKEN_LV25";
        string dailyTask2 = "EVENT_TOKEN_DAILY_TASK2";
        string showVideo3 = "EVENT_TOKEN_VIDEO3";
        string showVideo5 = "EVENT_TOKEN_VIDEO5";
        string showVideo2 = "EVENT_TOKEN_VIDEO2";
        /// <summary>
        /// 24 * 60 * 60 * 1000 = 86,400,000, compared against a difference of
        /// GameGlobalData.GetTimestamp values.
        /// </summary>
        long CoolTime = 24 * 60 * 60 * 1000;
        string Key = "AdjustConfig_";
        Dictionary<string, int> data = new Dictionary<string, int>();
        public void InitKeys()
        {
            data[lv5] = PlayerPrefs.GetInt(Key + lv5, 0);
            data[lv25] = PlayerPrefs.GetInt(Key + lv25, 0);
            data[dailyTask2] = PlayerPrefs.GetInt(Key + dailyTask2, 0);
            data[showVideo3] = PlayerPrefs.GetInt(Key + showVideo3, 0);
            data[showVideo5] = PlayerPrefs.GetInt(Key + showVideo5, 0);
            data[showVideo2] = PlayerPrefs.GetInt(Key + showVideo2, 0);
        }
        public void SetKeys(string key)
        {
            data[key] = 1;
            PlayerPrefs.SetInt(Key + key, 1);
        }

        public void InitFirstDayTime() {
            // A missing key parses as 0, which is treated as a first run and replaced by the
            // current timestamp.
            AdjustFirstDayTime = long.Parse(PlayerPrefs.GetString("AdjustFirstDayTime", "0"));
            if (AdjustFirstDayTime == 0) {
                SetAdjustFirstDayTime(GameGlobalData.GetTimestamp());
            }
        }

        public void SetAdjustFirstDayTime(long time)
        {
            AdjustFirstDayTime = time; 
            PlayerPrefs.SetString("AdjustFirstDayTime",AdjustFirstDayTime.ToString());
        }

        private void SendAndTrackLog(string name) {
            var nowTime = GameGlobalData.GetTimestamp();
            // For example, with CoolTime 86,400,000, an interval of 86,400,001 suppresses the
            // event, while exactly 86,400,000 still sends it.
            long interval = nowTime- AdjustFirstDayTime;
            if (interval > CoolTime) {
                return;
            }
            // A token absent from the dictionary, as before InitKeys runs, counts as not yet sent.
            if (data.ContainsKey(name))
            {
                var finish = data[name];
                if (finish == 1)
                {
                    return;
                }
            }
            AdjustSdk.Instance.TrackEvent(name);
            SetKeys(name);
        }
         // 通关btn
        public void FinishLvTrack()
        {
            // Checks CurLevel, the zero-based field, not ActualLevel.
            if (GameGlobalData.GameSettingPrefas.CurLevel == 5)
            {
                SendAndTrackLog(lv5);
            }
            if(GameGlobalData.GameSettingPrefas.CurLevel == 25)
            {
                SendAndTrackLog(lv25);
            }
        }

        public void FinishVideoTrack()
        {
            if(GameGlobalData.ShowVideoTimes == 2)
            {
                SendAndTrackLog(showVideo2);
            }
            if (GameGlobalData.ShowVideoTimes == 3)
            {
                SendAndTrackLog(showVideo3);
            }
            if (GameGlobalData.ShowVideoTimes == 5)
            {
                SendAndTrackLog(showVideo5);
            }
        }

        public void FinishMission() {
            SendAndTrackLog(dailyTask2);
        }

    }
}
