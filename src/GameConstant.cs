/// <summary>
/// Command, view, mediator and notification names as their senders and listeners spell them,
/// standing for the values in Commands, Views and Mediators, plus the UIViewManager layer keys
/// of the main views.
/// </summary>
public static class GameConstant
{
    //------------命令 (mapped to GameCommand by ApplicationFacade)------------
    public const string GAME_MAIN = Commands.GAME_MAIN;
    public const string GAME_START = Commands.GAME_START;
    public const string GAME_PASS = Commands.GAME_PASS;
    public const string GAME_FAIL = Commands.GAME_FAIL;
    public const string GAME_CONTINUE = Commands.GAME_CONTINUE;
    public const string GAME_RESULT = Commands.GAME_RESULT;
    public const string GAME_AD_UPGRADE = Commands.GAME_AD_UPGRADE;

    //------------界面 (UIViewManager view keys)------------
    public const string START_VIEW = Views.START_VIEW;
    public const string FAIL_VIEW = Views.FAIL_VIEW;
    public const string RESULT_VIEW = Views.RESULT_VIEW;

    //------------Mediator names------------
    public const string MAIN = Mediators.MAIN;
    public const string FAIL = Mediators.FAIL;
    public const string SKIN = Mediators.SKIN;

    //------------通知------------
    public const string START_INIT = Mediators.START_INIT;
    public const string FAIL_INIT = Mediators.FAIL_INIT;
    public const string MAIN_INIT = Mediators.MAIN_INIT;
    public const string MAIN_HIDE = Mediators.MAIN_HIDE;
    public const string MAIN_TIP_SET_ACTIVE = Mediators.MAIN_TIP_SET_ACTIVE;
    public const string MAIN_TASK_TIP = Mediators.MAIN_TASK_TIP;
    public const string SET_GOLD = Mediators.SET_GOLD;
    public const string SET_DIAMOND = Mediators.SET_DIAMOND;
    public const string BATTLE_START_GAME = Mediators.BATTLE_START_GAME;
    public const string BATTLE_PASS = Mediators.BATTLE_VIEW_PASS;
    public const string BATTLE_SETBALL = Mediators.BATTLE_SETBALL;
    public const string BATTLE_VIEW_COIN = Mediators.BATTLE_VIEW_COIN;
    public const string BATTLE_VIEW_GET_COIN_ANI = Mediators.VIEW_GET_COIN_ANI;
    public const string CONTINUE_INIT_NOAD = Mediators.CONTINUE_INIT_NOAD;
    public const string PROPERTY_HIDE_VIEW = Mediators.PROPERTY_HIDE_VIEW;
    public const string BG_ZOOM = Mediators.BG_ZOOM;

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
