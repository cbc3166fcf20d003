/// <summary>
/// Holds string name constants grouped by screen or module. Most values equal their constant name.
/// Being const, each value is compiled into its callers, so a change needs every caller rebuilt. A
/// string comparison sees only the value, so where a name and its value differ, search by the
/// value.
/// </summary>
public static class Mediators
{
    //主要模块
    public const string MAIN = "MAIN";
    /// <summary>
    /// The module names here are bare words. "MAIN" is also the value of Proxys.MAIN, so a plain
    /// string comparison cannot tell those two apart.
    /// </summary>
    public const string START = "START";
    public const string BATTLE = "BATTLE";
    public const string RESULT = "RESULT";
    public const string BACKGROUND = "BACKGROUND";
    public const string PROPERTY = "PROPERTY";
    public const string GRADE = "GRADE";
    public const string DIALOG = "DIALOG";
    public const string SLOTS = "SLOTS";
    public const string TUTORIAL = "TUTORIAL";          //教程
    public const string ITEM_TUTORIAL = "ITEM_TUTORIAL";  //道具教程
    public const string TEST = "TEST";
    public const string DAILYTASK = "DAILYTASK";
    public const string TIP = "TIP";                    //弹窗 - 兑换提示
    public const string SHOP = "SHOP";                  //宝箱商城
    public const string CONVERSION = "CONVERSION";      //激活码
    public const string VIP = "VIP";                    //vip
    public const string LUCKYBOX = "LUCKYBOX";          //幸运宝箱
    public const string BESTORDER = "BESTORDER";        //N选1
    public const string PROPSHOP = "PROPSHOP";          //道具商城
    public const string SKIN = "SKIN";                  //皮肤界面
    //主界面模块
    public const string MAIN_INIT = "MAIN_INIT";
    public const string MAIN_HIDE = "MAIN_HIDE";
    public const string MAIN_TIP_SET_ACTIVE = "MAIN_TIP_SET_ACTIVE";
    public const string MAIN_TASK_TIP = "MAIN_TASK_TIP";
    //属性界面模块
    public const string PROPERTY_INIT = "PROPERTY_INIT";
    public const string PROPERTY_REFRESH_VIEW = "PROPERTY_REFRESH_VIEW";
    public const string PROPERTY_NEW_WEAPON_TIP = "PROPERTY_NEW_WEAPON_TIP";
    public const string PROPERTY_HIDE_VIEW = "PROPERTY_HIDE_VIEW";
    //背景界面模块
    public const string BG_INIT = "BG_INIT";
    public const string BG_CHANGE = "BG_CHANGE";
    public const string BG_CHANGE_TEST = "BG_CHANGE_TEST";
    public const string BG_ZOOM = "BG_ZOOM";
    public const string BG_MOVE = "BG_MOVE";
    //游戏中界面模块
    public const string BATTLE_VIEW_BOSSTPIS = "BATTLE_BOSSTIPS";
    public const string BATTLE_START_GAME = "BATTLE_START_GAME";
    public const string BATTLE_END_GAME = "BATTLE_END_GAME";
	public const string BATTLE_EXIT_GAME = "BATTLE_EXIT_GAME";
	public const string BATTLE_PASS_GAME = "BATTLE_PASS_GAME";
    public const string BATTLE_HIDE = "BATTLE_HIDE";
    public const string BATTLE_SET_PROGRESS = "BATTLE_SET_PROGRESS";
    public const string BATTLE_GAMING_MARK = "BATTLE_MARK";
    public const string BATTLE_GAIN_ITEM = "BATTLE_GAIN_ITEM";
    public const string VIEW_GET_COIN_ANI = "BATTLE_VIEW_GET_COIN_ANI";
    public const string BATTLE_ROLE_BEHIT = "BATTLE_ROLE_BEHIT";
    public const string BATTLE_ROLE_REVIVE = "BATTLE_ROLE_REVIVE";
    public const string BATTLE_LEVEL_RESULT_MOVEDOWN = "BATTLE_LEVEL_RESULT_MOVEDOWN";
    public const string BATTLE_ITEM_STATE_TIMEOUT = "BATTLE_ITEM_STATE_TIMEOUT";
    public const string BATTLE_ITEM_STATE_START = "BATTLE_ITEM_STATE_START";
    public const string BATTLE_SET_PROGRESS_TIMER = "BATTLE_SET_PROGRESS_TIMER";
    public const string BATTLE_SET_ICE = "BATTLE_SET_ICE";
    //继续界面模块
    public const string CONTINUE_INIT = "CONTINUE_INIT";
    /// <summary>
    /// These are three variants of the continue init name, each with its own string, so none of
    /// them ever matches another.
    /// </summary>
    public const string DIAMOND_CONTINUE_INIT = "DIAMOND_CONTINUE_INIT";
    public const string CONTINUE_INIT_NOAD = "CONTINUE_INIT_NOAD";
    public const string RESULT_INIT = "RESULT_INIT";
    public const string PASS_INIT = "PASS_INIT";
	public const string DIE_INIT = "DIE_INIT";
    /// <summary>
    /// SHARE_SUCCESS and SHARE_FAIL are separate strings and never match each other.
    /// </summary>
    public const string SHARE_SUCCESS = "SHARE_SUCCESS";
    public const string SHARE_FAIL = "SHARE_FAIL";
    public const string RESULT_VIEW_HIDE = "RESULT_VIEW_HIDE";
    //离线奖励界面
    public const string DIALOG_OFFLINE = "DIALOG_OFFLINE";
    public const string DIALOG_TASK = "DIALOG_TASK";
	
	public const string TEST_INIT = "TEST_INIT";

    //VIP
    public const string VIP_INIT = "VIP_INIT";
    public const string VIP_STATE_UPDATE_SUCCESS = "VIP_STATE_UPDATE_SUCCESS";
	
	public const string START_INIT = "START_INIT";
	public const string START_HIDE = "START_HIDE";
	
	/// <summary>
	/// Names and values differ again: the first four values shorten the BATTLE_VIEW_ prefix to
	/// BATTLE_, while the next three keep the full name.
	/// </summary>
	public const string BATTLE_VIEW_INIT = "BATTLE_INIT";
	public const string BATTLE_VIEW_PASS = "BATTLE_PASS";
	public const string BATTLE_VIEW_XULI = "BATTLE_XULI";
	public const string BATTLE_VIEW_XULI_COLOR = "BATTLE_XULI_COLOR";
    public const string BATTLE_VIEW_REFRESH_SCORE = "BATTLE_VIEW_REFRESH_SCORE";
    public const string BATTLE_VIEW_COIN = "BATTLE_VIEW_COIN";
    public const string BATTLE_VIEW_XULI_WARNING = "BATTLE_VIEW_XULI_WARNING";
	
	public const string BATTLE_SETBALL = "BATTLE_SETBALL";

	/// <summary>
	/// BATTLE_PROGRESS is a different string from BATTLE_SET_PROGRESS and
	/// BATTLE_SET_PROGRESS_TIMER.
	/// </summary>
	public const string BATTLE_PROGRESS = "BATTLE_PROGRESS";
	
	/// <summary>
	/// FAIL is a bare word like the module names at the top, with FAIL_INIT beside it.
	/// </summary>
	public const string FAIL = "FAIL";
	public const string FAIL_INIT = "FAIL_INIT";
	//新手引导
	public const string TUTORIAL_GAMING_TIP = "TUTORIAL_GAMING_TIP";
	/// <summary>
	/// The UPGARED spelling appears in both the name and the value, so a search for either form
	/// finds it.
	/// </summary>
	public const string TUTORIAL_OPEN_UPGAREDVIEW = "TUTORIAL_OPEN_UPGAREDVIEW";
	public const string TUTORIAL_UPGARED_POWER = "TUTORIAL_UPGARED_POWER";


	public const string SET_SCORE = "SET_SCORE";
	public const string SET_GOLD = "SET_GOLD";

    /// <summary>
    /// These follow the SET_ pattern of SET_SCORE and SET_GOLD.
    /// </summary>
    public const string SET_DIAMOND = "SET_DIAMOND";
    public const string SET_TEMPCOIN = "SET_TEMPCOIN";
    public const string SET_HEART = "SET_HEART";

    public const string SKIN_INIT = "SKIN_INIT";

    /// <summary>
    /// These share the TASK_ prefix with Commands, but none of these strings equals a Commands
    /// value.
    /// </summary>
    public const string TASK_INIT = "TASK_INIT";
    public const string TASK_REWARD = "TASK_REWARD";
    public const string TASK_ITEM_REFRESH = "TASK_ITEM_REFRESH";

    //提示窗口
    public const string TIP_TEXT = "TIP_TEXT";
    /// <summary>
    /// TIP_TEXT and the three tips after it are four distinct strings.
    /// </summary>
    public const string TIP_QIANJUNYIFA = "TIP_QIANJUNYIFA";
    public const string TIP_ZHICHAYIDIAN = "TIP_ZHICHAYIDIAN";
    public const string TIP_SUOXIANGPIMI = "TIP_SUOXIANGPIMI";

}
