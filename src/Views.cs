/// <summary>
/// Holds view name strings, each equal to its constant name. Every value except SHOP_BEST_ORDER
/// ends in _VIEW. Being const, the values are compiled into callers, so a changed string needs
/// those callers rebuilt.
/// </summary>
public static class Views
{
    public const string MAIN_VIEW = "MAIN_VIEW";
    public const string BATTLE_VIEW = "BATTLE_VIEW";
    public const string RESULT_VIEW = "RESULT_VIEW";
    public const string BACKGROUND_VIEW = "BACKGROUND_VIEW";
    public const string PROPERTY_VIEW = "PROPERTY_VIEW";
    public const string GRADE_VIEW = "GRADE_VIEW";
    //状态窗口
    public const string DIALOG_VIEW = "DIALOG_VIEW";
    public const string TUTORIAL_VIEW = "TUTORIAL_VIEW";
    public const string TASK_VIEW = "TASK_VIEW";
    public const string TIP_VIEW = "TIP_VIEW";
    public const string TEST_VIEW = "TEST_VIEW";
    //兑换码界面
    public const string CONVERSION_VIEW = "CONVERSION_VIEW";
    //商城
    public const string SHOP_VIEW = "SHOP_VIEW";
    //VIP界面
    public const string VIP_VIEW = "VIP_VIEW";
    //N选1
    public const string SHOP_BEST_ORDER = "SHOP_BEST_ORDER";
    //幸运宝箱
    public const string LUCKYBOX_VIEW = "LUCKYBOX_VIEW";
    //道具商城
    public const string PROPSHOP_VIEW = "PROPSHOP_VIEW";

    /// <summary>
    /// START_VIEW, SKIN_VIEW and FAIL_VIEW follow the same _VIEW pattern as the views above.
    /// </summary>
    public const string START_VIEW = "START_VIEW";

    public const string SKIN_VIEW = "SKIN_VIEW";

    public const string FAIL_VIEW = "FAIL_VIEW";
}
