/*
 * GameGlobalNewGuide.cs 新手引导整体管理
*/

using UnityEngine;

namespace jalvoLia
{
    /// <summary>
    /// 全局游戏流程控制 
    /// </summary>
    class GameGlobalNewGuide : Singleton<GameGlobalNewGuide>
    {
        //首次进入游戏
        int TYPE_LOGIN_START = 0;

        //财富界面回到主界面
        int TYPE_LOGIN_END = 0;

        //进入战斗界面
        int TYPE_BATTLE = 0;

        //战斗界面胜利
        int TYPE_BATTLE_WIN = 0;

        //战斗界面失败
        int TYPE_BATTLE_FAILED = 0;

        //进入皮肤界面
        int TYPE_SKIN = 0;

        //进入设置界面
        int TYPE_SETTING = 0;

        //进入折射点界面
        int TYPE_BREAK = 0;

        //第一次触发广告弹窗的引导
        int TYPE_FIRST_SHOWVIDEO = 0;

        //第一次点击金币
        int TYPE_Get_Gold1 = 0;

        //第二次点击金币
        int TYPE_Get_Gold2 = 0;

        //第三次点击金币
        int TYPE_Get_Gold3 = 0;

        //第四次点击金币
        int TYPE_Get_Gold4 = 0;

        /// <summary>
        /// Loads every guide flag from PlayerPrefs, with 0 as the default when a key is absent.
        /// GameGlobalData.InitPlayerPrefsNew calls this. Until it runs, the fields keep their
        /// initial 0, so every Is check reports true even for steps already done in an earlier
        /// session.
        /// </summary>
        public void InitNewGuideFlag()
        {
            TYPE_LOGIN_START = PlayerPrefs.GetInt("TYPE_LOGIN_START", 0);
            TYPE_LOGIN_END = PlayerPrefs.GetInt("TYPE_LOGIN_END", 0);
            TYPE_BATTLE = PlayerPrefs.GetInt("TYPE_BATTLE", 0);
            TYPE_BATTLE_WIN = PlayerPrefs.GetInt("TYPE_BATTLE_WIN", 0);
            TYPE_BATTLE_FAILED = PlayerPrefs.GetInt("TYPE_BATTLE_FAILED", 0);
            TYPE_SKIN = PlayerPrefs.GetInt("TYPE_SKIN", 0);
            TYPE_SETTING = PlayerPrefs.GetInt("TYPE_SETTING", 0);
            TYPE_BREAK = PlayerPrefs.GetInt("TYPE_BREAK", 0);
            TYPE_FIRST_SHOWVIDEO = PlayerPrefs.GetInt("TYPE_FIRST_SHOWVIDEO", 0);
            TYPE_Get_Gold1 = PlayerPrefs.GetInt("TYPE_Get_Gold1", 0);
            TYPE_Get_Gold2 = PlayerPrefs.GetInt("TYPE_Get_Gold2", 0);
            TYPE_Get_Gold3 = PlayerPrefs.GetInt("TYPE_Get_Gold3", 0);
            TYPE_Get_Gold4 = PlayerPrefs.GetInt("TYPE_Get_Gold4", 0);
        }

        /// <summary>
        /// Each Set method sets its flag to 1 in memory and saves it under a key with the same name
        /// as the field, so the step stays marked across restarts. No method in this class sets a
        /// flag back to 0.
        /// </summary>
        public void SetLoginStart()
        {
            TYPE_LOGIN_START = 1;
            PlayerPrefs.SetInt("TYPE_LOGIN_START", TYPE_LOGIN_START);
        }

        public void SetLoginEnd()
        {
            TYPE_LOGIN_END = 1;
            PlayerPrefs.SetInt("TYPE_LOGIN_END", TYPE_LOGIN_END);
        }

        public void SetBattle()
        {
            TYPE_BATTLE = 1;
            PlayerPrefs.SetInt("TYPE_BATTLE", TYPE_BATTLE);
        }

        public void SetBattleWin()
        {
            TYPE_BATTLE_WIN = 1;
            PlayerPrefs.SetInt("TYPE_BATTLE_WIN", TYPE_BATTLE_WIN);
        }

        public void SetBattleFailed()
        {
            TYPE_BATTLE_FAILED = 1;
            PlayerPrefs.SetInt("TYPE_BATTLE_FAILED", TYPE_BATTLE_FAILED);
        }

        public void SetSkin()
        {
            TYPE_SKIN = 1;
            PlayerPrefs.SetInt("TYPE_SKIN", TYPE_SKIN);
        }

        public void SetSetting()
        {
            TYPE_SETTING = 1;
            PlayerPrefs.SetInt("TYPE_SETTING", TYPE_SETTING);
        }

        public void SetBreak()
        {
            TYPE_BREAK = 1;
            PlayerPrefs.SetInt("TYPE_BREAK", TYPE_BREAK);
        }

        /// <summary>
        /// The key written here matches the one read in InitNewGuideFlag. Its check is IsShowVideo,
        /// so the name of the check and the name of the setter differ.
        /// </summary>
        public void SetFirstShowVideo()
        {
            TYPE_FIRST_SHOWVIDEO = 1;
            PlayerPrefs.SetInt("TYPE_FIRST_SHOWVIDEO", TYPE_FIRST_SHOWVIDEO);
        }

        /// <summary>
        /// The four gold flags are independent. Setting a later one does not set the earlier ones,
        /// so callers decide the order in which they are marked.
        /// </summary>
        public void SetGetGold1()
        {
            TYPE_Get_Gold1 = 1;
            PlayerPrefs.SetInt("TYPE_Get_Gold1", TYPE_Get_Gold1);
        }

        public void SetGetGold2()
        {
            TYPE_Get_Gold2 = 1;
            PlayerPrefs.SetInt("TYPE_Get_Gold2", TYPE_Get_Gold2);
        }

        public void SetGetGold3()
        {
            TYPE_Get_Gold3 = 1;
            PlayerPrefs.SetInt("TYPE_Get_Gold3", TYPE_Get_Gold3);
        }

        public void SetGetGold4()
        {
            TYPE_Get_Gold4 = 1;
            PlayerPrefs.SetInt("TYPE_Get_Gold4", TYPE_Get_Gold4);
        }

        /// <summary>
        /// Each Is check returns true while its flag is still 0, meaning the matching Set method
        /// has not run for this save. Once the flag is set, the check returns false from then on.
        /// </summary>
        public bool IsLoginStart()
        {
            return TYPE_LOGIN_START == 0;
        }

        public bool IsLoginEnd()
        {
            return TYPE_LOGIN_END == 0;
        }

        public bool IsBattle()
        {
            return TYPE_BATTLE == 0;
        }

        public bool IsBattleWin()
        {
            return TYPE_BATTLE_WIN == 0;
        }

        public bool IsBattleFailed()
        {
            return TYPE_BATTLE_FAILED == 0;
        }

        public bool IsSkin()
        {
            return TYPE_SKIN == 0;
        }

        public bool IsSetting()
        {
            return TYPE_SETTING == 0;
        }

        public bool IsBreak()
        {
            return TYPE_BREAK == 0;
        }

        /// <summary>
        /// Reads TYPE_FIRST_SHOWVIDEO, the flag written by SetFirstShowVideo.
        /// </summary>
        public bool IsShowVideo()
        {
            return TYPE_FIRST_SHOWVIDEO == 0;
        }
        public bool IsGetGold1()
        {
            return TYPE_Get_Gold1 == 0;
        }

        public bool IsGetGold2()
        {
            return TYPE_Get_Gold2 == 0;
        }

        public bool IsGetGold3()
        {
            return TYPE_Get_Gold3 == 0;
        }

        public bool IsGetGold4()
        {
            return TYPE_Get_Gold4 == 0;
        }

    }
}
