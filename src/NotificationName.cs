/// <summary>
/// Notification names the battle and background mediators listen for, standing for the values
/// their senders use in Mediators and Commands.
/// </summary>
public static class NotificationName
{
    public const string GAME_MAIN = Commands.GAME_MAIN;

    //游戏中界面
    public const string BATTLE_INIT = Mediators.BATTLE_VIEW_INIT;
    public const string BATTLE_PASS = Mediators.BATTLE_VIEW_PASS;
    public const string BATTLE_XULI = Mediators.BATTLE_VIEW_XULI;
    public const string BATTLE_XULI_COLOR = Mediators.BATTLE_VIEW_XULI_COLOR;
    public const string BATTLE_VIEW_REFRESH_SCORE = Mediators.BATTLE_VIEW_REFRESH_SCORE;
    public const string BATTLE_VIEW_COIN = Mediators.BATTLE_VIEW_COIN;
    public const string BATTLE_VIEW_XULI_WARNING = Mediators.BATTLE_VIEW_XULI_WARNING;
    public const string BATTLE_SETBALL = Mediators.BATTLE_SETBALL;
    public const string BATTLE_PROGRESS = Mediators.BATTLE_PROGRESS;
    public const string SET_GOLD = Mediators.SET_GOLD;

    //背景界面
    public const string BG_INIT = Mediators.BG_INIT;
    public const string BG_CHANGE = Mediators.BG_CHANGE;
    public const string BG_CHANGE_TEST = Mediators.BG_CHANGE_TEST;
    public const string BG_ZOOM = Mediators.BG_ZOOM;
    public const string BG_MOVE = Mediators.BG_MOVE;
}
