/*
 * Tracks two flags as 0 or 1 ints in static fields: whether the player has shared today and
 * whether the share tip was clicked. The Init methods load them from values passed in by the
 * caller, and the Set methods update the field and write it to PlayerPrefs. GotShareReward sets
 * the share flag only if it is not already set.
 */
using iRobi;
using UnityEngine;

namespace jalvoLia
{
    class ShareManager: Singleton<ShareManager>
    {
        static int IsShareToday = 0 ;
        static int ClickShareTips = 0;
        public void InitClickShareTips(int clickShareTips) {
            ClickShareTips  = clickShareTips;
        }
        /// <summary>
        /// 设置今日是否已点击过 TIPS
        /// </summary>
        public void SetClickShareTips(bool click) {
            ClickShareTips = click ? 1 : 0;
            PlayerPrefs.SetInt("ClickShareTips", ClickShareTips);
        }

        public void InitIsShareToday(int share) {
            IsShareToday = share;
        }

        /// <summary>
        /// 今天是否已经 分享过
        /// </summary>
        public  bool HasShareToday() {
            // Any value other than 1 passed to InitIsShareToday counts as not shared.
            return IsShareToday == 1;
        }

        public bool HasClickShareTips() {
            return ClickShareTips == 1;
        }

        /// <summary>
        /// 设置 今天是否已经分享过
        /// </summary>
        public void SetIsShareToday(bool share) {
            IsShareToday = share ? 1 : 0;
            PlayerPrefs.SetInt("IsShareToday", IsShareToday);
        }

        public void GotShareReward() {
            if (HasShareToday()) {
                return;
            }
            SetIsShareToday(true);
        }
    }
}
