/*
 * Checks the game's saved rules in-process: coins, skin ownership and the current skin, the sound
 * and vibration settings, and passing a level. Each rule is asserted twice, through the game's own
 * getters and by reading PlayerPrefs.json from the folder named by GAME_DATA_PATH. The constructor
 * points that variable at a fresh temp folder, and Dispose restores the old value and deletes the
 * folder, so no test sees another's saves. Tests that change process-wide values put them back in
 * a finally block.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using jalvoLia;
using UnityEngine;
using Xunit;

/// <summary>The saved rules the game rests on, in-process, each on a fresh saved-data folder.</summary>
public sealed class CoreRuleTests : IDisposable
{
    /// <summary>
    /// xUnit builds a new instance for every test, so each test gets its own folder.
    /// </summary>
    readonly string _data = Directory.CreateTempSubdirectory("game-rules-").FullName;
    /// <summary>
    /// Read in a field initializer, which runs before the constructor overrides the variable, so
    /// Dispose can restore whatever the process had, null included.
    /// </summary>
    readonly string _before = Environment.GetEnvironmentVariable("GAME_DATA_PATH");

    public CoreRuleTests()
    {
        Engine.Reset();
        Environment.SetEnvironmentVariable("GAME_DATA_PATH", _data);
    }

    public void Dispose()
    {
        Environment.SetEnvironmentVariable("GAME_DATA_PATH", _before);
        // The delete is recursive because the folder may also hold the coins test's earlier
        // subfolder.
        Directory.Delete(_data, true);
    }

    /// <summary>A value as written to the saved-data file.</summary>
    double Saved(string key)
    {
        // Parses the whole file on every call, so it checks what reached disk and not an in-memory
        // value; a key that was never saved throws KeyNotFoundException and fails the test.
        var values = JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(File.ReadAllText(Path.Combine(_data, "PlayerPrefs.json")));
        // GetDouble also reads integer JSON numbers, so int expectations such as 120 compare
        // equal.
        return values[key].GetDouble();
    }

    [Fact]
    public void CoinsAreAddedReducedOnlyWhenAffordableAndSaved()
    {
        var coins = Singleton<CoinManager>.Instance;
        coins.SetCoin(80);
        coins.AddCoin(40);
        Assert.Equal(120, coins.GetCurCoin());
        // 200 is more than the 120 held, so the reduction is refused and the count stays.
        coins.ReduceCoin(200);
        Assert.Equal(120, coins.GetCurCoin());
        Assert.Equal(120, Saved("CurCoin"));
        // 100 is affordable: 120 - 100 = 20, and it is written through to the file.
        coins.ReduceCoin(100);
        Assert.Equal(20, coins.GetCurCoin());
        Assert.Equal(20, Saved("CurCoin"));

        var earlier = Path.Combine(_data, "earlier"); // saved as an earlier session left it
        Directory.CreateDirectory(earlier);
        File.WriteAllText(Path.Combine(earlier, "PlayerPrefs.json"), "{\"CurCoin\": 35}");
        // With the path on the earlier folder, InitCoinValue must return the 35 from that file
        // rather than the 20 already held in memory.
        Environment.SetEnvironmentVariable("GAME_DATA_PATH", earlier);
        Assert.Equal(35, coins.InitCoinValue());
    }

    [Fact]
    public void SkinOwnershipAndTheCurrentSkinAreSaved()
    {
        var skins = new SkinPrefsData();
        skins.LoadBuyStates();
        Assert.Equal(1, skins.GetSkinBuyState(0)); // the first skin is owned from the start
        Assert.Equal(0, skins.GetSkinBuyState(3));
        // Skin 15 is written too, yet a fresh instance below reads it back as 0.
        skins.SaveBuyStates(3, 1);
        skins.SaveBuyStates(15, 1);
        skins.SaveCurPlayerSkin(3);

        var again = new SkinPrefsData();
        again.LoadBuyStates();
        again.LoadCurPlayerSkin();
        Assert.Equal(1, again.GetSkinBuyState(3));
        Assert.Equal(0, again.GetSkinBuyState(15));
        Assert.Equal(3, again.curPlayerSkin);
        // The ownership key is SkinBuyStates followed by the skin index.
        Assert.Equal(1, Saved("SkinBuyStates3"));
    }

    [Fact]
    public void SoundAndVibrationAreOnByDefaultAndSavedInverted()
    {
        var settings = new GameSettingPrefsData();
        settings.LoadMusicState();
        settings.LoadShakeState();
        Assert.True(settings.IsMusic && settings.IsShake);
        settings.SetMusicState();
        settings.SetShakeState();
        // Turning both off stores 1 under IsMusice and ShakeFlag, so the saved flag is the inverse
        // of IsMusic and IsShake.
        Assert.Equal(1, Saved("IsMusice"));
        Assert.Equal(1, Saved("ShakeFlag"));

        var again = new GameSettingPrefsData();
        again.LoadMusicState();
        again.LoadShakeState();
        Assert.False(again.IsMusic || again.IsShake);
        // Turning vibration back on writes 0, which shows the inversion holds both ways.
        again.SetShakeState();
        Assert.Equal(0, Saved("ShakeFlag"));
    }

    [Fact]
    public void GamePassReachesGameCommandWhichPassesTheLevelAndSavesTheNext()
    {
        var state = GameGlobalData.GameState;
        var prefs = GameGlobalData.GameSettingPrefas;
        var analytics = Singleton<AnalyzeSdk>.Instance;
        // Kept so the finally block can restore the singleton's flag for later tests.
        bool noSdk = analytics.IsTestUm;
        try
        {
            analytics.IsTestUm = true; // the game's own build, without the SDK
            // Level index 4 here; the pass must raise it to 5 and save it.
            GameGlobalData.GameSettingPrefas = new GameSettingPrefsData { CurLevel = 4 };
            GameGlobalData.GameState = GameState.Gaming;
            // Sent only through the facade, so this also shows that GAME_PASS is wired to the
            // command that passes the level.
            ApplicationFacade.Instance.SendNotification(GameConstant.GAME_PASS);
            Assert.Equal(GameState.Pass, GameGlobalData.GameState);
            Assert.Equal(5, GameGlobalData.GameSettingPrefas.CurLevel);
            Assert.Equal(5, Saved("CurLevel"));
            Assert.Equal(0, Saved("FailCount"));
        }
        finally
        {
            GameGlobalData.GameState = state;
            GameGlobalData.GameSettingPrefas = prefs;
            analytics.IsTestUm = noSdk;
        }
    }
}
