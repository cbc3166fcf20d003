/*
 * Holds the game's process-wide state as static members: layout and timing constants, match
 * counters, upgrade levels, ad pacing and product ids. Most saved values share one pattern:
 * InitPlayerPrefs loads each field from PlayerPrefs with its current value as the default, and a
 * Set or Add method changes the field and writes it back at once, keeping memory and storage in
 * step. InitPlayerPrefs also sets up several singletons and creates the skin and settings objects,
 * so it must run before anything reads GameSettingPrefas, such as the level-based ad and
 * fail-count rules. Ad times are Unix milliseconds from GetTimestamp.
 */
#pragma warning disable 0618
using UnityEngine;
using System.Collections.Generic;
using System.Text;
using System;
using jalvoLia;


// 基础全局定义
public static class GameGlobalData
{
    #region 穿山甲广告相关
    public const string AD_APPKEY = "YOUR_AD_APP_KEY";
    public const string AD_SECRET = "YOUR_AD_SECRET";
    public const string AD_CHANNEL = "releaseAndoird";
    public const string AD_BANNER = "";
    public const string AD_INTER  = "YOUR_AD_INTERSTITIAL_ID";
    public const string AD_VEDIO = "YOUR_AD_VIDEO_ID";

    public const string AD_UMENKEY = "YOUR_UMENG_APP_KEY";
    #endregion

    #region GameManager相关初始化数据
    public static bool IsGameManagerTest = false;
    /// <summary>
    /// When true, GetGaid returns an empty string instead of calling into the SDK singleton.
    /// </summary>
    public static bool WithOutSDK = false;
    #endregion

    #region 游戏时间相关
    public const float GAME_TIMESCALE = 1f;
    /// <summary>
    /// One tenth of the normal time scale.
    /// </summary>
    public const float GAME_TIMESCALE_SLOW = 0.1f;
    #endregion

    #region 游戏尺寸相关
    public static readonly Vector3 Player_InitPos = new Vector3(0, 0, 0);
    public const float SCENE_HEIGHT = 19.2f;
    public const float SCENE_WIDE = 10.8f;
    /// <summary>
    /// The half constants are exactly half the full sizes (19.2 / 2 = 9.6, 10.8 / 2 = 5.4), so a
    /// change to one needs the matching change to the other.
    /// </summary>
    public const float SCENE_HEIGHT_HALF = 9.6f;
    public const float SCENE_WIDE_HALF = 5.4f;
    public const int BALL_OFFSET_Z = 2;
    public const float BALL_INIT_Y = 10.2f;
    /// <summary>
    /// Reuses BALL_INIT_Y, so the barrier starts at the same height as the ball (10.2); being
    /// static readonly, it is computed once when the class is first used.
    /// </summary>
    public static readonly Vector2 BarrierInitPos = new Vector2(0, BALL_INIT_Y);

    public const float BALL_INIT_Y2 = 10f;
    public const float BALL_INIT_Y3 = 9.3f;

    public const float FIRE_SPEED_MAX1 = 0.05f;
    public const float FIRE_SPEED_MAX2 = 0.05f;
    #endregion
    #region 游戏物品相关

    /// <summary>
    /// Integer flag values for the 0/1 states saved as ints.
    /// </summary>
    public const int NO = 0;
    public const int YES = 1;
    public const float ITEM_AUTOKILL_TIME = 10f;

    public const float ITEM_CD = 6f;
    public const float BOSS_TIPS_CD = 4f;

    public const int DEAD_LINE_HOUR = 5;
    #endregion



    #region 局内状态
    public static int Addfirespeed = 0;
    public static int Bullettimes = 1;
    public static float BGM_VOLUME = 1f;
    public static float SOUND_VOLUME = 1f;
    public static float CurDiamond = 0;
    public static int CurHeart = 1;
    public static int FailCount = 0;
    public static int HitCount = 0;
    public static int ShowValue = 0;
    public static int PlayerType = (int)PlayerState.Tutorial;
    public static int TutorialState = (int)TutorialType.Finish;
    /// <summary>
    /// 24 * 3600 = 86,400, one day counted in seconds.
    /// </summary>
    public static int OffLineTime = 24 * 3600;
    /// <summary>
    /// 20 * 60 = 1,200, twenty minutes counted in seconds.
    /// </summary>
    public static int ShowOfflineAdsTime = 20 * 60;
    public static int OffLineCoin = 0;
    public static int DropItemsInLevel = 0;
    /// <summary>
    /// InitPlayerPrefs saves and loads this as a string and parses it with long.Parse.
    /// </summary>
    public static long OfflineTimeRecord=0;
    public static string GetDropItemsInGame = string.Empty;
    public static int SlotProgress = 0;
    /// <summary>
    /// Upper bound that SetSlotProgress clamps to.
    /// </summary>
    public const int SLOT_MAXPROGRESS = 5;
    public static GameTestState GameTest = GameTestState.NoTest;

    public static int isCanUpadteMain = 0;
    public static int isCanUpadteCoin = 0;
    public static int isCanUpadteWeapon = 0;
    public static int IsEvaluate = 0;
    /// <summary>
    /// Starts at -1; SetActualLevelReject persists whatever this field holds, so assign it before
    /// calling that method.
    /// </summary>
    public static int ActualLevelReject = -1;

    public static int TaskLock = 0;
    public static string TaskFirePowerCost = "0";
    public static int TaskRefresh = 0;
    public static long TaskTime = 0;
    public static long RefreshTime = 0;

    public const string REVIVE_STATE_KEY = "retry_limited";
    public static ReviveState ReviveType = ReviveState.One;
    public static int ReviveCountMax = 1;
    public static int ReviveCount = 0;

    public static bool ShareInCd = true;

    public static float ShareCdTime = 6f;

    /// <summary>
    /// -1 is the sentinel for "not yet read from PlayerPrefs".
    /// </summary>
    private static long _shareDataTime = -1;

    public static long ShareDataTime
    {
        get
        {
            // Reads storage lazily on first access. If the key is absent, the default "-1" parses
            // back to -1, so each get reads PlayerPrefs again until a value is set. A stored value
            // that is not a number makes long.Parse throw a FormatException.
            _shareDataTime = _shareDataTime == -1 ? long.Parse(PlayerPrefs.GetString("ShareDateTime", _shareDataTime.ToString())) : _shareDataTime;
            return _shareDataTime;
        }
        set
        {
            _shareDataTime = value;
            // Saved as a string because PlayerPrefs only stores int, float and string values, and
            // a long does not fit in an int.
            PlayerPrefs.SetString("ShareDateTime", _shareDataTime.ToString());
        }
    }

    public static string GetGaid
    {
        get
        {
            if (WithOutSDK)
            {
                return string.Empty;
            }
            // Reached only when the SDK is in use; the ID comes from the SdkUtils singleton on
            // every get and is not cached.
            return jalvoLia.Singleton<SdkUtils>.Instance.GetGaID();
        }
    }
    #endregion

    public static bool IsPlayerBulletEnhanced = false;
    public static float MoveDistance = 0;
    public static int NeedHitCount = 0;
    public static int GameEndTime = 0;
    public static LevelType LevelType = LevelType.Common;
    public static bool IsGamePause = false;
    public static bool IsDie = false;
    public static bool IsHurt = false;
    public static GameState GameState = GameState.None;
    public static bool IsLayerShake = false;
    public static Vector3 ClickStartPos = Vector3.zero;

    /// <summary>
    /// (5000, 5000), a point far outside the 10.8 × 19.2 scene.
    /// </summary>
    public static Vector2 GameItemHidePos = Vector2.one * 5000;
    public static Vector2 CoinRecoverPos;
    public static Vector2 CoinRecoverTopLeftPos;
    public static Vector2 DiamondRecoverTopLeftPos;

    public static Vector3 PropsShadowScale = new Vector3(7.65f, 1, 1);

    public static bool IsFirstStart=true;
    public static int ItemType_Weapon_H_Record=20;
    public static int ChipEffectCount = 0;
    public static long curTime = 0;

    public static float HitCountHp = 0;
    public static float BallRedValue = 0;
    /// <summary>
    /// Channels are written on a 0–255 scale and divided by 255F, because Color components are
    /// floats from 0 to 1. The array has nine entries.
    /// </summary>
    public static Color[] BallColors = new Color[]
    {
        new Color(215 / 255F, 1, 30 / 255F),
        new Color(36 / 255F, 1, 30 / 255F),
        new Color(30 / 255F, 1, 200 / 255F),
        new Color(30 / 255F, 201 / 255F, 1),
        new Color(71 / 255F, 119 / 255F, 1),
        new Color(136 / 255F, 64 / 255F, 1),
        new Color(196 / 255F, 60 / 255F, 1),
        new Color(1, 60 / 255F, 186 / 255F),
        new Color(1, 60 / 255F, 125 / 255F)
    };

    public static int GradeState = 0;
    public const int GRADE_LEVEL = 3;
    public const string GARDE_URL = "https://play.google.com/store/apps/details?id=com.braleria.bioblast";

    public static int UpGradeFireSpeedCount = 0;
    public static int UpGradeFireSpeedMax = 1;

    public static int UpGradeFirePowerCount = 0;
    public static int UpGradeFirePowerMax = 1;

    public static int UpGradeOfflineCount = 0;
    public static int UpGradeOfflineMax = 1;
    #region ADS控制
    public static long ADSTimestamp=0L;
    public static int ShowVideoTimes = 0;
    public static bool startGame = false;
    #endregion

    public const string PLAYER_RUN = "Run";
    public const string PLAYER_STAND = "Stand";
    public const string PLAYER_DIE = "Die";

    #region 关卡数据
    public static float GetCurHitCountPro()
    {
        // Returns progress as a float ratio, for example 30 hits of 120 needed gives 0.25. Because
        // the division is done in floats, a NeedHitCount of 0 gives Infinity, or NaN when HitCount
        // is also 0, and does not throw.
        return (float)HitCount / NeedHitCount;
    }

    public static bool IsGraded()
    {
        // Only the value 1 counts as graded; any other stored value reads as not graded.
        return GradeState == 1;
    }

    public static void SetGradeState(int value)
    {
        GradeState = value;
        PlayerPrefs.SetInt("GradeState", value);
    }

    /// <summary>
    /// Each Add method adds to the count and then goes through the matching Set so that the new
    /// total is saved. For example, a count of 2 plus Add(1) stores 3.
    /// </summary>
    public static void AddUpGradeFireSpeedCount(int value)
    {
        UpGradeFireSpeedCount += value;
        SetUpGradeFireSpeedCount(UpGradeFireSpeedCount);
    }
    public static void SetUpGradeFireSpeedCount(int value)
    {
        UpGradeFireSpeedCount = value;
        PlayerPrefs.SetInt("UpGradeFireSpeedCount", UpGradeFireSpeedCount);
    }

    public static void AddUpGradeFirePowerCount(int value)
    {
        UpGradeFirePowerCount += value;
        SetUpGradeFirePowerCount(UpGradeFirePowerCount);
    }

    public static void SetUpGradeFirePowerCount(int value)
    {
        UpGradeFirePowerCount = value;
        PlayerPrefs.SetInt("UpGradeFirePowerCount", UpGradeFirePowerCount);
    }

    public static void AddUpGradeOfflineCount(int value)
    {
        UpGradeOfflineCount += value;
        SetUpGradeOfflineCount(UpGradeOfflineCount);
    }
    public static void SetUpGradeOfflineCount(int value)
    {
        UpGradeOfflineCount = value;
        PlayerPrefs.SetInt("UpGradeOfflineCount", UpGradeOfflineCount);
    }

    public static void SetShowVideoTimes(int times)
    {
        // UpdateADSTimestamp and InitADSTimestamp read this count to decide whether ad gaps are
        // doubled.
        ShowVideoTimes = times;
        PlayerPrefs.SetInt("ShowVideoTimes", ShowVideoTimes);
    }
    /// <summary>
    /// Maps the current level to a threshold: level 0 gives 2, level 1 gives 3, levels 2–9 give 5,
    /// 10–19 give 7, and 20–29 give 9. Any other value, including 30 and above or a negative level,
    /// falls to 12. For example, level 15 returns 7. This needs GameSettingPrefas to be loaded.
    /// </summary>
    public static int getWeaponHFailCount()
    {
        if(GameSettingPrefas.CurLevel == 0)
        {
            return 2;
        }
        else if (GameSettingPrefas.CurLevel == 1)
        {
            return 3;
        }
        else if(GameSettingPrefas.CurLevel >= 2 && GameSettingPrefas.CurLevel < 10)
        {
            return 5;
        }
        else if(GameSettingPrefas.CurLevel >= 10 && GameSettingPrefas.CurLevel < 20)
        {
            return 7;
        }
        else if(GameSettingPrefas.CurLevel >= 20 && GameSettingPrefas.CurLevel < 30)
        {
            return 9;
        }
        else
        {
            return 12;
        }
        
    }
    /// <summary>
    /// Allows an interstitial only when the player is not VIP, has reached level 20, and has a
    /// scheduled time that has passed. An ADSTimestamp of 0 means nothing is scheduled, so the
    /// result is false.
    /// </summary>
    public static bool CanShowADSScreen()
    {
        if (VipManager.Instance.VipStatus)
        {
            return false;
        }
        if(GameSettingPrefas.CurLevel < 20)
        {
            return false;
        }
        if (ADSTimestamp == 0)
        {
            return false;
        }
        // The comparison is strict, so at exactly the scheduled millisecond the result is still
        // false.
        if (GetTimestamp() - ADSTimestamp > 0)
        { 
            return true;
        }
        return false;
    }
    public static void UpdateADSTimestamp(bool isVedio)
    {
        // 180,000 ms is 3 minutes for an interstitial, and the video gap is 5 minutes. Both double
        // once 15 videos have been counted. Because this check runs before the video count is
        // incremented, the call that raises the count from 14 to 15 still uses the normal gap.
        int time = 180000;
        int vedioTime = 1000 * 60 * 5;
        if(ShowVideoTimes >= 15)
        {
            time *= 2;
            vedioTime *= 2;
        }
        if (isVedio)
        {
            // The video count is incremented and saved at every level, but the next ad time is
            // scheduled only from level 20 on.
            ShowVideoTimes += 1;
            SetShowVideoTimes(ShowVideoTimes);

            if (GameSettingPrefas.CurLevel >= 20)
            {
                ADSTimestamp = GetTimestamp() + vedioTime;
            }
        }
        else
        {
            if (GameSettingPrefas.CurLevel >= 20)
            {
                ADSTimestamp = GetTimestamp() + time;
            }
        }
    }
    /// <summary>
    /// Sets up the first ad delay after loading. It does nothing below level 20, or when a time is
    /// already scheduled, so calling it again does not push back an existing schedule.
    /// </summary>
    public static void InitADSTimestamp()
    {
        if (GameSettingPrefas.CurLevel < 20)
        {
            return;
        }
        if(ADSTimestamp >0)
        {
            return;
        }
        int time = 180000;
        if (ShowVideoTimes >= 15)
        {
            time *= 2;
        }
        ADSTimestamp = GetTimestamp() + time;
    }
    /// <summary>
    /// Current time as Unix milliseconds. The subtraction removes the tick count of the Unix epoch,
    /// and the division by 10,000 turns 100-nanosecond ticks into milliseconds.
    /// </summary>
    public static long GetTimestamp()
    {
        return (DateTime.Now.ToUniversalTime().Ticks - 621355968000000000) / 10000;
    }

    public static long GetTimestampByDateTime(DateTime d)
    {
        // Same conversion for a given DateTime. ToUniversalTime treats a value of unspecified kind
        // as local time.
        return (d.ToUniversalTime().Ticks - 621355968000000000) / 10000;
    }

    public static float MsToHour(long ms)
    {
        // For example, 7,200,000 ms gives 2.0 hours.
        return ms / 3600000f;
    }
    #endregion

    #region 强化等级数据

    /// <summary>
    /// These are saved zero-based, and the Actual properties below expose them one-based.
    /// </summary>
    public static int FireSpeedLevel = 0;
    public static int FirePowerLevel = 0;

    #region 金币等级
    public static int CoinCountLevel = 0;
    public static int CoinOffLineLevel = 0;

    /// <summary>
    /// A stored FireSpeedLevel of 0 reads as level 1 here.
    /// </summary>
    public static int ActualFireSpeedLevel
    {
        get
        {
            return FireSpeedLevel + 1;
        }
    }
    public static int ActualFirePowerLevel
    {
        get
        {
            return FirePowerLevel + 1;
        }
    }
    #endregion
    #endregion

    public const string ITEM_TYPE_INAPP = "inapp";
    public const string ITEM_TYPE_SUBS = "subs";
    public const string DIAMOND_GIFT_1 = "diamond_1";
    public const string DIAMOND_GIFT_2 = "diamond_2";
    public const string DIAMOND_GIFT_3 = "diamond_3";
    public const string DIAMOND_GIFT_4 = "diamond_4";
    public const string DIAMOND_GIFT_5 = "diamond_5";
    public const string DIAMOND_GIFT_6 = "diamond_6";
    public const string TIME_GIFT_1 = "time_1";
    public const string TIME_GIFT_2 = "time_2";
    public const string TIME_GIFT_3 = "time_3";
    public const string TIME_GIFT_4 = "time_4";
    public const string TIME_GIFT_5 = "time_5";
    public const string ITEM_GIFT_1 = "item_1";
    public const string ITEM_GIFT_2 = "item_2";
    public const string ITEM_GIFT_3 = "item_3";
    public const string HOLD_UP_VESSEL = "hold_up_vessel";
    public const string NOADS = "no_ads";
    public const string VIP_SUBS = "diamond_membership";

    /// <summary>
    /// Each product id maps to itself, so a lookup returns the same string. To use a different
    /// store id, change the value and keep the key.
    /// </summary>
    public static Dictionary<string, string> GoogleSkuIdDic = new Dictionary<string, string>
    {
        { DIAMOND_GIFT_1, DIAMOND_GIFT_1 },
        { DIAMOND_GIFT_2, DIAMOND_GIFT_2 },
        { DIAMOND_GIFT_3, DIAMOND_GIFT_3 },
        { DIAMOND_GIFT_4, DIAMOND_GIFT_4 },
        { DIAMOND_GIFT_5, DIAMOND_GIFT_5 },
        { DIAMOND_GIFT_6, DIAMOND_GIFT_6 },
        { NOADS, NOADS },
        { VIP_SUBS, VIP_SUBS },
        { TIME_GIFT_1, TIME_GIFT_1 },
        { TIME_GIFT_2, TIME_GIFT_2 },
        { TIME_GIFT_3, TIME_GIFT_3 },
        { TIME_GIFT_4, TIME_GIFT_4 },
        { TIME_GIFT_5, TIME_GIFT_5 },
        { ITEM_GIFT_1, ITEM_GIFT_1 },
        { ITEM_GIFT_2, ITEM_GIFT_2 },
        { ITEM_GIFT_3, ITEM_GIFT_3 },
        { HOLD_UP_VESSEL, HOLD_UP_VESSEL }
    };

    public static int CurLevleTotalBricks;
    public static int CurLevleKillBricks;

    public static SkinPrefsData SkinPrefas;
    /// <summary>
    /// Both are null until InitPlayerPrefs creates them.
    /// </summary>
    public static GameSettingPrefsData GameSettingPrefas;

    /// <summary>
    /// Despite the Set name, this adds value to the current level and does not replace it, then
    /// saves it. For example, level 4 with SetCoinCountLevel(1) stores 5.
    /// </summary>
    public static void SetCoinCountLevel(int value)
    {
        CoinCountLevel += value;
        PlayerPrefs.SetInt("CoinCountLevel", CoinCountLevel);
    }

    public static void SetCoinOffLineLevel(int value)
    {
        CoinOffLineLevel += value;
        PlayerPrefs.SetInt("CoinOffLineLevel", CoinOffLineLevel);
    }

    /// <summary>
    /// Adds change to the level as well, so a negative change lowers it; there is no bound check.
    /// </summary>
    public static void SetFireSpeed(int change)
    {
        FireSpeedLevel += change;
        PlayerPrefs.SetInt("FireSpeedLevel", FireSpeedLevel);
    }

    public static void SetFirePower(int change)
    {
        FirePowerLevel += change;
        PlayerPrefs.SetInt("FirePowerLevel", FirePowerLevel);
    }

    //**初始化玩家新手引导存档**
    public static void InitPlayerPrefsNew()
    {
        // Loads the guide flags and the coin value from their own stores through their singletons.
        Singleton<GameGlobalNewGuide>.Instance.InitNewGuideFlag();
        Singleton<CoinManager>.Instance.InitCoinValue();
    }

    //**初始化玩家存档**
    public static void InitPlayerPrefs()
    {
        // Each field is read with its current value as the default, so on a first run the initial
        // values above stay in place.
        CurDiamond = PlayerPrefs.GetFloat("CurDiamond", CurDiamond);
        CurHeart = PlayerPrefs.GetInt("CurHeart", CurHeart);

        PlayerType = PlayerPrefs.GetInt("PlayerType", PlayerType);
        FailCount = PlayerPrefs.GetInt("FailCount", FailCount);

        UpGradeFireSpeedCount = PlayerPrefs.GetInt("UpGradeFireSpeedCount", UpGradeFireSpeedCount);
        UpGradeFirePowerCount = PlayerPrefs.GetInt("UpGradeFirePowerCount", UpGradeFirePowerCount);
        UpGradeOfflineCount = PlayerPrefs.GetInt("UpGradeOfflineCount", UpGradeOfflineCount);

        GradeState = PlayerPrefs.GetInt("GradeState", GradeState);
        TutorialState = PlayerPrefs.GetInt("TutorialState", TutorialState);
        ActualLevelReject = PlayerPrefs.GetInt("ActualLevelReject", ActualLevelReject);
        IsEvaluate = PlayerPrefs.GetInt("IsEvaluate", IsEvaluate);

        TaskLock = PlayerPrefs.GetInt("TaskLock", TaskLock);
        TaskFirePowerCost = PlayerPrefs.GetString("TaskFirePowerCost", TaskFirePowerCost);

        TaskRefresh = PlayerPrefs.GetInt("TaskRefresh", TaskRefresh);
        // The long values are saved as strings by SetTaskTime and SetRefreshTime and parsed back
        // here; a missing key gives 0.
        TaskTime =long.Parse(PlayerPrefs.GetString("TaskTime", "0"));
        RefreshTime = long.Parse(PlayerPrefs.GetString("RefreshTime", "0"));

        ShowVideoTimes = PlayerPrefs.GetInt("ShowVideoTimes", ShowVideoTimes);

        // The share flags are read here and handed to the ShareManager singleton.
        Singleton<ShareManager>.Instance.InitIsShareToday(PlayerPrefs.GetInt("IsShareToday", 0));
        Singleton<ShareManager>.Instance.InitClickShareTips(PlayerPrefs.GetInt("ClickShareTips", 0));

        Singleton<AdjustConfig>.Instance.InitKeys();
        Singleton<AdjustConfig>.Instance.InitFirstDayTime();
        
        FireSpeedLevel = PlayerPrefs.GetInt("FireSpeedLevel", FireSpeedLevel);
        FirePowerLevel = PlayerPrefs.GetInt("FirePowerLevel", FirePowerLevel);
        CoinCountLevel = PlayerPrefs.GetInt("CoinCountLevel", CoinCountLevel);
        CoinOffLineLevel = PlayerPrefs.GetInt("CoinOffLineLevel", CoinOffLineLevel);
        OfflineTimeRecord = long.Parse(PlayerPrefs.GetString("OfflineTimeRecord", "0"));
        SlotProgress = PlayerPrefs.GetInt("SlotProgress", SlotProgress);

        // Needs to be initialised before CanShowADSScreen reads VipStatus.
        VipManager.Instance.Init();

        // A new object is created on each call, then filled from storage.
        SkinPrefas = new SkinPrefsData();
        SkinPrefas.LoadBuyStates();
        SkinPrefas.LoadCurPlayerSkin();

        // Created last. Every method in this class that reads CurLevel depends on this assignment.
        GameSettingPrefas = new GameSettingPrefsData();
        GameSettingPrefas.LoadShakeState();
        GameSettingPrefas.LoadMusicState();
        GameSettingPrefas.LoadCurLevel();
        GameSettingPrefas.LoadBestScore();
        GameSettingPrefas.LoadGameVersionControlCode();
    }

    //获取玩家当前金币数
    public static double LongCoin
    {
        get
        {
            // Asks CoinManager on every access; the value is not cached here.
            return Singleton<CoinManager>.Instance.GetCurCoin();
        }
    }

    public static void SetTaskTime(long time)
    {
        TaskTime = time;
        // Saved as a string, for the same reason as ShareDataTime.
        PlayerPrefs.SetString("TaskTime", TaskTime.ToString());

    }
    public static void SetRefreshTime(long time)
    {
        RefreshTime = time;
        PlayerPrefs.SetString("RefreshTime", RefreshTime.ToString());
    }

    public static void SetTaskRefresh(int value)
    {
        TaskRefresh = value;
        PlayerPrefs.SetInt("TaskRefresh", TaskRefresh);
    }

    public static void SetTaskFirePowerCost(string cost)
    {
        TaskFirePowerCost = cost;
        PlayerPrefs.SetString("TaskFirePowerCost", TaskFirePowerCost);
    }

    public static void SetTaskLock(int value)
    {
        TaskLock = value;
        PlayerPrefs.SetInt("TaskLock", TaskLock);
    }

    public static void SetSlotProgress(int value)
    {
        // Clamps from above only. For example, 7 is stored as 5, while a negative value is stored
        // unchanged.
        if (value > SLOT_MAXPROGRESS)
        {
            value = SLOT_MAXPROGRESS;
        }
        SlotProgress = value;

        PlayerPrefs.SetInt("SlotProgress", SlotProgress);
    }

    public static bool IsTutorialNew()
    {
        // Tracks the tutorial step, which is separate from the PlayerType check in IsTutorial.
        return TutorialState != (int)TutorialType.Finish;
    }

    public static void SetTutorialStat(TutorialType type)
    {
        TutorialState = (int)type;
        PlayerPrefs.SetInt("TutorialState", TutorialState);
    }

    public static void SetActualLevelReject()
    {
        // Writes the current field value; callers update ActualLevelReject first.
        PlayerPrefs.SetInt("ActualLevelReject", ActualLevelReject);
    }

    public static void SetIsEvaluate()
    {
        // Writes the current IsEvaluate field; the field is set elsewhere before this call.
        PlayerPrefs.SetInt("IsEvaluate", IsEvaluate);
    }

    /// <summary>
    /// 是否为新玩家
    /// </summary>
    /// <returns></returns>
    public static bool IsTutorial()
    {
        return PlayerType == (int)PlayerState.Tutorial;
    }

    /// <summary>
    /// 设置为正式玩家 关卡结算后设置
    /// </summary>
    public static void SetOfficialPlayer()
    {
        // The change is one-way. It only moves Tutorial to Official, and makes no write when the
        // player is already Official.
        if (PlayerType == (int)PlayerState.Tutorial)
        { 
            PlayerType = (int)PlayerState.Official;
            PlayerPrefs.SetInt("PlayerType", PlayerType);
        }
    }

    //增加失败次数
    public static void AddFailCount(int value)
    {
        // Adds to the count and saves it through SetFailCount.
        FailCount += value;
        SetFailCount(FailCount);
    }
    public static void SetFailCount(int value)
    {
        FailCount = value;
        PlayerPrefs.SetInt("FailCount", FailCount);
    }

    //增加当前关卡数
    public static void AddCurLevel(int value)
    {
        // Advances only while the level is below the last index of LevelJson. With 50 entries, the
        // level stops at 49. The level is saved even when it did not change.
        if (GameSettingPrefas.CurLevel < GameJson.Instance.LevelJson.Length - 1)
        {
            GameSettingPrefas.CurLevel += value;
        }
        PlayerPrefs.SetInt("CurLevel", GameSettingPrefas.CurLevel);
    }

    //设置关卡死亡悬崖之前消耗的碰撞数
    public static void SetCleanVenomNeedHitCount(int divideCount)
    {
        // Subtracts 2^(divideCount - 1). For example, a divideCount of 3 removes 4. A divideCount
        // of 0 gives Pow(2, -1) = 0.5, which the int cast turns into 0, so nothing is removed.
        NeedHitCount -= ((int)Mathf.Pow(2, divideCount - 1));
    }

    //设置钻石
    public static void SetCurDiamond(float value)
    {
        CurDiamond = value;
        PlayerPrefs.SetFloat("CurDiamond", CurDiamond);
        // After saving, sends a notification through the facade so that listeners can refresh the
        // diamond display.
        ApplicationFacade.Instance.SendNotification(ServerCommandName.SET_DIAMOND);
    }

    //设置心
    public static void SetCurHeartCount(int value)
    {
        CurHeart = value;
        PlayerPrefs.SetInt("CurHeart", CurHeart);
        // Sends the heart notification after the value is saved.
        ApplicationFacade.Instance.SendNotification(ServerCommandName.SET_HEART);
    }
}
