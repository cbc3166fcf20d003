/*
 * Gathers the asset paths and sound names used elsewhere into one static class, so callers refer
 * to a named member instead of repeating string literals. Paths are relative, slash-separated and
 * carry no file extension. The const members are compiled into each caller, so changing one needs
 * those callers rebuilt. The background list is a readonly array, and the sound names are ordinary
 * static fields that can be reassigned while the game runs.
 */
namespace jalvoLia
{	
	public static class ResPath
	{	
		// 道具飘动
		public const string FLOATCOIN = "GameObject/Item/FloatCoin";
		public const string FLOATDIAMOND = "GameObject/Item/FloatDiamond";
		public const string FLOATPROP = "GameObject/Item/FloatProp";
		
        /// <summary>
        /// Casing differs between these names (ball_Ice, ball_Gold and ball_Common use capitals,
        /// the others don't), so each string must be kept exactly as written to match its asset.
        /// </summary>
        public const string BALL_ELECTRICAL = "GameObject/NewBall/ball_electrical";
        public const string BALL_ELECTRICSOUND = "GameObject/NewBall/ball_electric_sound";
        public const string BALL_FOOTBALL  = "GameObject/NewBall/ball_football";
        public const string BALL_ICE = "GameObject/NewBall/ball_Ice";
        public const string BALL_GOLD = "GameObject/NewBall/ball_Gold";
        public const string BALL_LAVA = "GameObject/NewBall/ball_lava";
        public const string BALL_SPIRIT = "GameObject/NewBall/ball_spirit";
        public const string BALL_COMMON = "GameObject/NewBall/ball_Common";        

        /// <summary>
        /// The six dragon variants use two-digit suffixes, 01 to 06, and each is listed as its own
        /// constant rather than built from a number.
        /// </summary>
        public const string BALL_DRAGON01 = "GameObject/NewBall/ball_dragon01";
        public const string BALL_DRAGON02 = "GameObject/NewBall/ball_dragon02";
        public const string BALL_DRAGON03 = "GameObject/NewBall/ball_dragon03";
        public const string BALL_DRAGON04 = "GameObject/NewBall/ball_dragon04";
        public const string BALL_DRAGON05 = "GameObject/NewBall/ball_dragon05";
        public const string BALL_DRAGON06 = "GameObject/NewBall/ball_dragon06";
        public const string BALL_TENNIS = "GameObject/NewBall/ball_tennis";
		public const string BALL_VOLLEYBALL = "GameObject/NewBall/ball_volleyball";

        //衰弱弹丸预制体
        public const string VENOM_BOMB_EFFECT_ROOT = "GameEffect/Venom/Bomb/";

        /// <summary>
        /// Row and item prefabs such as UI_ITEM_ICON, UI_WEAPON_ITEM and SHOP_VIEW_BESTORDER live
        /// in the same folder as the view that uses them.
        /// </summary>
        public const string BALLTE_VIEW = "GameUI/BattleView/ui_battleview";
        public const string UI_ITEM_ICON = "GameUI/BattleView/ui_battleview_itemicon";
		public const string MAIN_VIEW = "GameUI/MainView/ui_mainview";
        public const string RESULT_VIEW = "GameUI/ResultView/ui_resultview";
		public const string BACKGROUND_VIEW = "GameUI/BackgroundView/ui_backgroundview";
        public const string PROPERTY_VIEW = "GameUI/PropertyView/ui_propertyview";
        public const string UI_WEAPON_ITEM = "GameUI/PropertyView/ui_propertyview_item_weapon";
        public const string GRADE_VIEW = "GameUI/GradeView/ui_gradeview";
		public const string DIALOG_VIEW = "GameUI/DialogView/ui_dialogview";
		public const string TUTORIAL_VIEW = "GameUI/TutorialView/ui_tutorialview";
        public const string SLOTS_VIEW = "GameUI/SlotsView/ui_slotsview";
        public const string TEST_VIEW = "GameUI/TestView/ui_testview";
        public const string TASK_VIEW = "GameUI/DailyTask/ui_dailytaskview";
        public const string UI_TASK_ITEM = "GameUI/DailyTask/ui_dailytaskview_item_task";
		public const string TIP_VIEW = "GameUI/TipView/ui_tipview";
		public const string START_VIEW = "GameUI/StartView/ui_startview";
		public const string SHOP_VIEW = "GameUI/ShopView/ui_shopview";
		public const string SHOP_VIEW_BESTORDER = "GameUI/ShopView/ui_shopview_bestorder";
		public const string CONVERSION_VIEW = "GameUI/ConversionView/ui_conversionView";
		public const string VIP_VIEW = "GameUI/VIPView/ui_vipview";
        public const string LUCKYBOX_VIEW = "GameUI/LuckyBox/ui_luckyboxview";
        public const string PROPSHOP_VIEW = "GameUI/PropShopView/ui_propshopview";
		public const string PROPSHOP_VIEW_ITEM = "GameUI/PropShopView/ui_propshopview_item";
        public const string SKIN_VIEW = "GameUI/SkinView/ui_skinview";
        public const string SKIN_ITEM = "GameUI/SkinView/ui_skinitem";
        public const string FAIL_VIEW = "GameUI/FailView/ui_failview";
        /// <summary>
        /// Readonly fixes only the array reference, so any caller can still overwrite an element.
        /// With three entries, valid indexes are 0 to 2, and an index taken from a larger count has
        /// to be wrapped, for example 4 % 3 gives 1.
        /// </summary>
        public static readonly string[] BACKGROUNDS = new string[] 
		{
			"GameTexture/Background/sky_tex1",
			"GameTexture/Background/sky_tex2",
			"GameTexture/Background/sky_tex3",
		};

		// 音频 start
		public static string Brick = "brick";
        /// <summary>
        /// These are bare sound keys with no folder. They are not const or readonly, so one
        /// assignment changes the name that every later reader sees.
        /// </summary>
        public static string BallBrick = "ball_brick";
        public static string GameOver = "game_over";
        public static string FireStart = "fire_start";
        public static string FireLoop = "fire_loop";
        public static string Jump = "jump";
        public static string Pass = "pass";
		// 购买生成宠物
		public static string NiuDan = "buyegg1";
        // 音频 end
    }
}
