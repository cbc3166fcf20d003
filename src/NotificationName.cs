/// <summary>
/// Notification names the battle and background mediators listen for, with the values their
/// senders use (the same as in Mediators and Commands).
/// </summary>
public static class NotificationName
{
    public const string GAME_MAIN = "GAME_MAIN";

    //游戏中界面
    public const string BATTLE_INIT = "BATTLE_INIT";
    public const string BATTLE_PASS = "BATTLE_PASS";
    public const string BATTLE_XULI = "BATTLE_XULI";
    public const string BATTLE_XULI_COLOR = "BATTLE_XULI_COLOR";
    public const string BATTLE_VIEW_REFRESH_SCORE = "BATTLE_VIEW_REFRESH_SCORE";
    public const string BATTLE_VIEW_COIN = "BATTLE_VIEW_COIN";
    public const string BATTLE_VIEW_XULI_WARNING = "BATTLE_VIEW_XULI_WARNING";
    public const string BATTLE_SETBALL = "BATTLE_SETBALL";
    public const string BATTLE_PROGRESS = "BATTLE_PROGRESS";
    public const string SET_GOLD = "SET_GOLD";

    //背景界面
    public const string BG_INIT = "BG_INIT";
    public const string BG_CHANGE = "BG_CHANGE";
    public const string BG_CHANGE_TEST = "BG_CHANGE_TEST";
    public const string BG_ZOOM = "BG_ZOOM";
    public const string BG_MOVE = "BG_MOVE";
}
