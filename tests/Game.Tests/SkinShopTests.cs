/*
 * Each GameRun test saves starting prefs, runs a semicolon-separated script of taps, waits and
 * shows, and splits the output on "> show" so that each piece holds the UI lines printed by one
 * show. It then counts or finds exact UI lines and reads back the saved prefs. The red-point test
 * instead runs in process: it drives StartViewMediator directly with a coin amount and a SET_GOLD
 * notification.
 */
using System.Collections.Generic;
using System.Text.RegularExpressions;
using jalvoLia;
using PureMVC.Patterns;
using UnityEngine;
using Xunit;

public class SkinShopTests
{
    /// <summary>
    /// Count only matches a line that ends right after the given text, with an optional \r, so
    /// "txt_cost = 1.5K" never matches a longer value on the same line.
    /// </summary>
    const string Item = "ui_skinitem(Clone)/";
    static int Count(string text, string line) => Regex.Matches(text, Regex.Escape(line) + "\r?\n").Count;

    // "tap btn_buy N" takes the Nth of the 15 like-named items; without N, the last: skin 14.
    [Fact]
    public void BuyingASkinTakesItsPriceOwnsAndSelectsItAndRaisesTheNextPrice()
    {
        using var game = new GameRun();
        game.Save(new Dictionary<string, object> { { "CurLevel", 9 }, { "CurCoin", 1600 } });
        // shows[0] is the output before the first show, so shows[1] is the opened skin view,
        // shows[2] follows the purchase and shows[3] follows the close.
        var shows = game.Run("tap btn_skin;show;tap btn_buy 2;wait 1;show;tap btn_close;show").Split("> show");
        Assert.Equal(15, Count(shows[1], Item + "btn_buy"));
        // One of the 15 items prints no 1.5K cost, leaving 14; after the purchase, 13 items show
        // the raised 10K price.
        Assert.Equal(14, Count(shows[1], Item + "txt_cost = 1.5K"));
        Assert.Equal(13, Count(shows[2], Item + "txt_cost = 10K"));
        // 1600 coins minus the 1500 price leaves the 100 shown here and saved in CurCoin.
        Assert.Contains("root_skin/txt_curGold = 100", shows[2]);
        Assert.Contains("button MainCanvas/LayerUI_100/ui_skinview(Clone)/root_get/btn_close", shows[2]);
        Assert.DoesNotContain("ui_skinview", shows[3]);
        Assert.Equal(100, game.Pref("CurCoin"));
        // btn_buy 2 bought SkinBuyStates1, so item N maps to skin N−1.
        Assert.Equal(1, game.Pref("SkinBuyStates1"));
        Assert.Equal(1, game.Pref("CurPlayerSkin"));
        // Item 1 is skin 0, which this test never buys; tapping it selects it and leaves the coins
        // at 100.
        game.Run("tap btn_skin;tap btn_buy 1");
        Assert.Equal(0, game.Pref("CurPlayerSkin"));
        Assert.Equal(100, game.Pref("CurCoin"));
    }

    [Fact]
    public void TheSkinButtonIsHiddenBelowLevel9()
    {
        using var game = new GameRun();
        // The saved level is shown plus one, so CurLevel 7 displays level 8, while the other
        // tests' CurLevel 8 displays 9.
        game.Save(new Dictionary<string, object> { { "CurLevel", 7 }, { "CurCoin", 3000 } });
        Assert.DoesNotContain("btn_skin", game.Run("show"));
    }

    [Fact]
    public void TooFewCoinsBuyNothing()
    {
        using var game = new GameRun();
        // 1400 is below the 1500 price, so the tap prints "NO Money", opens no root_get panel and
        // saves nothing.
        game.Save(new Dictionary<string, object> { { "CurLevel", 8 }, { "CurCoin", 1400 } });
        var output = game.Run("tap btn_skin;tap btn_buy;show");
        Assert.Contains("NO Money", output);
        Assert.DoesNotContain("root_get", output);
        Assert.Equal(1400, game.Pref("CurCoin"));
        Assert.Equal(0, game.Pref("SkinBuyStates14"));
        Assert.Equal(0, game.Pref("CurPlayerSkin"));
    }

    [Fact]
    public void TappingAnOwnedSkinSelectsItForNothing()
    {
        using var game = new GameRun();
        // Skin 14 is already owned, so the tap selects it and the coins stay at 3000.
        game.Save(new Dictionary<string, object> { { "CurLevel", 8 }, { "CurCoin", 3000 }, { "SkinBuyStates14", 1 } });
        var output = game.Run("tap btn_skin;tap btn_buy;show");
        Assert.DoesNotContain("root_get", output);
        Assert.Equal(14, game.Pref("CurPlayerSkin"));
        Assert.Equal(3000, game.Pref("CurCoin"));
    }

    [Fact]
    public void TheRedPointShowsWhenTheCoinsCoverTheNextPriceUntilEverySkinIsOwned()
    {
        InProcess.Start();
        GameGlobalData.SkinPrefas = new SkinPrefsData();
        GameGlobalData.SkinPrefas.LoadBuyStates();
        var view = new StartView { tranRedPoint = new GameObject("img_redpoint").transform };
        var mediator = new StartViewMediator("RED_POINT_RULE", view);
        // Each call sets the coins, sends SET_GOLD to the mediator and reads whether the red point
        // is active.
        bool RedPoint(float coins)
        {
            CoinManager.Instance.SetCoin(coins);
            mediator.HandleNotification(new Notification("SET_GOLD"));
            return view.tranRedPoint.gameObject.activeSelf;
        }
        // one skin owned: the start menu's table asks 5000 for the next
        Assert.False(RedPoint(4999));
        Assert.True(RedPoint(5000));
        // Marking skins 1 to 14 owned makes all 15 owned, so even 1e7 coins leave the point
        // hidden.
        for (int i = 1; i < 15; i++) GameGlobalData.SkinPrefas.SaveBuyStates(i, 1);
        Assert.False(RedPoint(1e7f));
    }
}
