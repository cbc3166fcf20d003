/*
 * Plays a first run in test mode that sets level 12 and 3000 gold, buys a skin and starts a round,
 * then a second run checks what the restarted game shows.
 */
using System.Text.RegularExpressions;
using Xunit;

public class SavedProgressTests
{
    [Fact]
    public void CoinsLevelBestScoreAndSkinsAreAsTheyWereAfterARestart()
    {
        using var game = new GameRun();
        game.Run("tap BtnEnter;tap BtnLevel;type TranLevel/TranInputField/InputField_0 12;type TranGold/InputField_0 3000;tap TranLevel/BtnEnter;"
            + "tap btn_skin;tap btn_buy;tap btn_close;tap btn_start;down;wait 1;up", "--test");
        int best = game.Pref("BestScore");
        Assert.True(best > 0);

        var output = game.Run("show;tap btn_skin;show");
        // Index 0 holds the text before the first echoed show, so index 1 is the main screen and
        // index 2 the skin panel.
        var shows = output.Split("> show");
        Assert.Contains("txt_curLevel = 12", shows[1]);
        Assert.Contains("txt_curGold = 1.5K", shows[1]);
        Assert.Contains("txt_bsetScore = 最佳纪录:" + best, shows[1]);
        Assert.Contains("txt_curScore = 0", shows[1]);
        Assert.Equal(13, Regex.Matches(shows[2], @"ui_skinitem\(Clone\)/txt_cost = 10K").Count);
    }
}
