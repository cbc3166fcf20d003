/// <summary>
/// Command, view, mediator and notification names as their senders and listeners spell them,
/// plus the UIViewManager layer keys of the main views. The string values equal those in
/// Commands, Views and Mediators (BATTLE_PASS is Mediators.BATTLE_VIEW_PASS,
/// BATTLE_VIEW_GET_COIN_ANI is Mediators.VIEW_GET_COIN_ANI).
/// </summary>
public static class GameConstant
{
    //------------命令 (mapped to GameCommand by ApplicationFacade)------------
    public const string GAME_MAIN = "GAME_MAIN";
    public const string GAME_START = "GAME_START";
    public const string GAME_PASS = "GAME_PASS";
    public const string GAME_FAIL = "GAME_FAIL";
    public const string GAME_CONTINUE = "GAME_CONTINUE";
    public const string GAME_RESULT = "GAME_RESULT";
    public const string GAME_AD_UPGRADE = "GAME_AD_UPGRADE";

    //------------界面 (UIViewManager view keys)------------
    public const string START_VIEW = "START_VIEW";
    public const string FAIL_VIEW = "FAIL_VIEW";
    public const string RESULT_VIEW = "RESULT_VIEW";

    //------------Mediator names------------
    public const string MAIN = "MAIN";
    public const string FAIL = "FAIL";
    public const string SKIN = "SKIN";

    //------------通知------------
    public const string START_INIT = "START_INIT";
    public const string FAIL_INIT = "FAIL_INIT";
    public const string MAIN_INIT = "MAIN_INIT";
    public const string MAIN_HIDE = "MAIN_HIDE";
    public const string MAIN_TIP_SET_ACTIVE = "MAIN_TIP_SET_ACTIVE";
    public const string MAIN_TASK_TIP = "MAIN_TASK_TIP";
    public const string SET_GOLD = "SET_GOLD";
    public const string SET_DIAMOND = "SET_DIAMOND";
    public const string BATTLE_START_GAME = "BATTLE_START_GAME";
    public const string BATTLE_PASS = "BATTLE_PASS";
    public const string BATTLE_SETBALL = "BATTLE_SETBALL";
    public const string BATTLE_VIEW_COIN = "BATTLE_VIEW_COIN";
    public const string BATTLE_VIEW_GET_COIN_ANI = "BATTLE_VIEW_GET_COIN_ANI";
    public const string CONTINUE_INIT_NOAD = "CONTINUE_INIT_NOAD";
    public const string PROPERTY_HIDE_VIEW = "PROPERTY_HIDE_VIEW";
    public const string BG_ZOOM = "BG_ZOOM";

    //------------层 (UIViewManager layer keys)------------
    /// <summary>
    /// The middle UI layer (50), where the start view also lives; the main and fail views go here.
    /// </summary>
    public const int MAIN_LAYER = jalvoLia.UIViewManager.LAYER_MID;
    /// <summary>
    /// The top UI layer (100), above MAIN_LAYER; the skin shop goes here.
    /// </summary>
    public const int MAIN_TOP_LEVEL = jalvoLia.UIViewManager.LAYER_TOP;
}
