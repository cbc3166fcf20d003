using System;
using System.IO;
using jalvoLia;
using UnityEngine;
using Xunit;

/// <summary>In-process rule tests: a fresh loop and saved data of their own, analytics off.</summary>
static class InProcess
{
    public static void Start()
    {
        Engine.Reset();
        Environment.SetEnvironmentVariable("GAME_DATA_PATH", Directory.CreateTempSubdirectory("game-rule-").FullName);
        Singleton<AnalyzeSdk>.Instance.IsTestUm = true;
        GameGlobalData.GameSettingPrefas = new GameSettingPrefsData();
    }
}

public class SettingsTests
{
    [Fact]
    public void SoundAndShakeTogglesAreSavedAndComeBackOffAfterARestart()
    {
        using var game = new GameRun();
        var output = game.Run("tap btn_setting;tap btn_sound;tap btn_shake");
        Assert.Contains("tapped btn_shake", output);
        Assert.DoesNotContain("[Exception]", output);
        Assert.Equal(1, game.Pref("IsMusice"));
        Assert.Equal(1, game.Pref("ShakeFlag"));

        // loaded as off, so one more tap of each turns it back on
        game.Run("tap btn_setting;tap btn_sound;tap btn_shake");
        Assert.Equal(0, game.Pref("IsMusice"));
        Assert.Equal(0, game.Pref("ShakeFlag"));
    }

    [Fact]
    public void TheSavedShakeFlagKeepsTheVibratorStillUntilShakeIsTurnedOn()
    {
        InProcess.Start();
        // the last vibration times are static and outlive the loop's clock, which starts again at 0
        typeof(VibrateUtil).GetField("_time", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static)
            .SetValue(null, new System.Collections.Generic.List<float> { 0, 0, 0 });
        PlayerPrefs.SetInt("ShakeFlag", 1);
        var settings = GameGlobalData.GameSettingPrefas;
        settings.LoadShakeState();
        int before = AndroidDevice.Vibrations.Count;
        Engine.Run(0.1f);
        VibrateUtil.Light();
        Assert.Equal(before, AndroidDevice.Vibrations.Count);

        settings.SetShakeState();
        Engine.Run(0.1f);
        VibrateUtil.Light();
        Assert.Equal(before + 1, AndroidDevice.Vibrations.Count);
        Assert.Equal(0, PlayerPrefs.GetInt("ShakeFlag", -1));
    }
}
