/*
 * The tests open the debug panel through the "--test" argument, or pick a state with
 * "--test-state", then type into the panel's input fields and check the printed texts, ball
 * positions and saved prefs. The last test sets GameTest states in process and counts recorded
 * vibrations.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using jalvoLia;
using UnityEngine;
using Xunit;

public class TestPanelTests
{
    /// <summary>
    /// Only ball lines whose x and z are both 0.00 are taken, and each y value is kept as printed
    /// text.
    /// </summary>
    static string[] BallHeights(string output) =>
        Regex.Matches(output, @"ball \(0\.00, (-?[0-9.]+), 0\.00\)").Select(m => m.Groups[1].Value).ToArray();

    [Fact]
    public void TheLevelCoinsAndVersionCodeEntriesRebuildTheGameAndCode1StopsTheBounce()
    {
        using var game = new GameRun();
        var output = game.Run("tap BtnEnter;show;tap BtnLevel;type TranLevel/TranInputField/InputField_0 12;type TranGold/InputField_0 50000;"
            + "type TranCode/InputField_0 1;tap TranLevel/BtnEnter;show;wait 0.2;show;wait 0.2;show;tap BtnTestGooglePay", "--test");
        Assert.Matches(@"TranMain/TxtGaId = \r?\n", output);
        Assert.Contains("txt_curLevel = 12", output);
        Assert.Contains("txt_curGold = 50K", output);
        // Skip(1) drops the height from the first show, before the code is entered; the three
        // shows after it must share one height, so the ball stays still.
        Assert.Single(BallHeights(output).Skip(1).Distinct());
        Assert.Contains("GooglePayFail", output);
        Assert.DoesNotContain("[Exception]", output);
        // The typed 12 is saved as 11, and the display shows it plus one.
        Assert.Equal(11, game.Pref("CurLevel"));
        Assert.Equal(50000, game.Pref("CurCoin"));
        Assert.Equal(1, game.Pref("GameVersionControlCode"));
    }

    [Fact]
    public void AHandlersExceptionIsLoggedAndTheGameGoesOn()
    {
        using var game = new GameRun();
        // The level field is left empty, so parsing it throws FormatException; the exception is
        // logged, the next show still prints the ball, and CurLevel stays 0.
        var output = game.Run("tap BtnEnter;tap BtnLevel;type TranLevel/TranInputField/InputField_0;tap TranLevel/BtnEnter;show", "--test");
        Assert.Contains("[Exception] FormatException", output);
        Assert.Contains("ball (", output.Substring(output.IndexOf("> show")));
        Assert.Equal(0, game.Pref("CurLevel"));
    }

    [Fact]
    public void ASavedVersionCode1KeepsTheBallStillFromTheStart()
    {
        using var game = new GameRun();
        game.Save(new Dictionary<string, object> { { "GameVersionControlCode", 1 } });
        // With the code saved before start, no show is skipped: all three print one height.
        Assert.Single(BallHeights(game.Run("show;wait 0.2;show;wait 0.2;show")).Distinct());
    }

    [Fact]
    public void TheRecordStateSetsTenMillionCoinsAndLevel99()
    {
        using var game = new GameRun();
        var output = game.Run("show", "--test-state", "Record");
        Assert.Contains("txt_curGold = 10M", output);
        // Level 100 on screen is the saved 99.
        Assert.Contains("txt_curLevel = 100", output);
        Assert.Equal(10000000, game.Pref("CurCoin"));
    }

    [Fact]
    public void EveryTestStateButRecordUnlimitCoinAlsoJumpsToLevel99AndStopsTheVibrator()
    {
        InProcess.Start();
        var settings = GameGlobalData.GameSettingPrefas;
        settings.LoadShakeState();
        // RecordUnlimitCoin sets 1e7 coins but keeps level 0, and one vibration is still recorded.
        GameGlobalData.GameTest = GameTestState.RecordUnlimitCoin;
        GameTest.Instance.Init();
        Assert.Equal(1e7f, CoinManager.Instance.GetCurCoin());
        Assert.Equal(0, settings.CurLevel);
        int before = AndroidDevice.Vibrations.Count;
        Engine.Run(0.1f);
        VibrateUtil.Medium();
        Assert.Equal(before + 1, AndroidDevice.Vibrations.Count);

        // GreenColor jumps to level 99 and turns shaking off, so the next vibration adds no
        // record.
        GameGlobalData.GameTest = GameTestState.GreenColor;
        GameTest.Instance.Init();
        Assert.Equal(99, settings.CurLevel);
        Assert.False(settings.IsShake);
        Engine.Run(0.1f);
        VibrateUtil.Medium();
        Assert.Equal(before + 1, AndroidDevice.Vibrations.Count);
        // GameTest is global, so resetting it to NoTest keeps later in-process tests off this
        // state.
        GameGlobalData.GameTest = GameTestState.NoTest;
    }
}
