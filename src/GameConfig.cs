/// <summary>
/// Defines the game's state enums and its config structs: screen state, test mode, level type,
/// max-weapon use, property kind, revive count and tutorial step. The structs hold music, road and
/// skin settings as public fields. Struct fields start zeroed and arrays start null until they are
/// filled.
/// </summary>
public enum GameState
{
    /// <summary>
    /// default(GameState) is 0, which is Main, so an unset field reads as Main and not None.
    /// </summary>
    None = -1,      //无
    Main = 0,       //主界面
    Gaming = 1,     //游戏界面
    Pass = 2,       //过关界面
    Fail = 3,       //失败界面
    Result = 4,     //结算界面
}

public enum GameTestState
{
    NoTest = 0,     //非测试
    Record = 1,     //记录
    RecordUnlimitCoin = 2,     //记录 - 增加的金币无限
    GreenColor = 3, //测试 - 绿色
}

public enum LevelType
{
    Common = 0, //普通
    Reward = 1,    //奖励
    Boss = 2,
}

public enum MaxWeaponState
{
    UnUsed = 0,         //未使用
    Free = 1,           //免费使用
    HasBeenFree = 2,    //已经被使用
    AdUse = 3,          //免广告使用
    HasBeenAdUse = 4,   //已经被使用
}

public struct MusicStruct
{
	public int ID;
    public string Name;
    public string Brick;
    public string ball_brick;
    public string fire_start;
    public string fire_loop;
    public string jump;
    public string game_over;
    public string pass;
}

public struct RoadSettingLoopStruct
{
	public int ID;
	public int length;
    public int startEmpty;
    public int fillMain;
    public int sectorFill;
    public int sectorLenMin;
    public int sectorLenMax;
    public int sectorLenRandom;
}

/// <summary>
/// Has exactly the same fields as RoadSettingLoopStruct, but the two types cannot be assigned to
/// each other.
/// </summary>
public struct RoadSettingStruct
{
	public int ID;
	public int length;
	public int startEmpty;
	public int fillMain;
	public int sectorFill;
	public int sectorLenMin;
	public int sectorLenMax;
	public int sectorLenRandom;
}

public struct SkinStruct
{
	public int ID;
	public int Level;
	public int[] colWall;
	public int[] colBall;
	public int[] colObj1;
	public int[] colObj2;
	public int[] colBG1;
	public int[] colBG2;
}

public enum Property
{
	FireSpeed = 0,
	FirePower = 1,
	WeaponProperty_1 = 2,
	WeaponProperty_2 = 3,
	Gold = 4,
	OffLine = 5,
}

public enum ReviveState
{
    /// <summary>
    /// One and Three store the count itself, and UnLimite is 0, so default(ReviveState) is
    /// UnLimite.
    /// </summary>
    One = 1,
    Three = 3,
    UnLimite = 0,
}

public enum TutorialType
{
	HowToPlay = 0,
	OpenUpGradeView = 1,
	UpGradePower = 2,
	Finish = 3,
}
