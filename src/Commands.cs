/// <summary>
/// Holds command name strings as constants. Being const, each value is compiled into the code that
/// uses it, so changing a string means rebuilding every user.
/// </summary>
public static class Commands
{
	//------------Game-------------

	//小游戏部分
    public const string GAME_MAIN = "GAME_MAIN";
    public const string GAME_START = "GAME_START";
    public const string GAME_PASS = "GAME_PASS";
    public const string GAME_FAIL = "GAME_FAIL";
    public const string GAME_CONTINUE = "GAME_CONTINUE";
	public const string GAME_RESULT = "GAME_RESULT";
	public const string GAME_AD_UPGRADE = "GAME_AD_UPGRADE";

    /// <summary>
    /// Task command names use the TASK_ prefix in both the name and the value, like the GAME_ group
    /// above.
    /// </summary>
    public const string TASK_GETREWARD = "TASK_GETREWARD";
    public const string TASK_GETREWARD_FINAL = "TASK_GETREWARD_FINAL";
    public const string TASK_UPGRADE = "TASK_UPGRADE";
    public const string TASK_COIN_MULT = "TASK_COIN_MULT";
    public const string TASK_REFRESH = "TASK_REFRESH";

}
