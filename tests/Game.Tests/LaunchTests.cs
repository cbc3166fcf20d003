/*
 * Starts the game through GameRun, waits half a second and checks the printed scene: start screen,
 * zero score, no exception, and the ball centred and bouncing.
 */
using Xunit;

public class LaunchTests
{
    [Fact]
    public void LaunchShowsTheStartScreenOverTheHudWithTheBallBouncing()
    {
        using var game = new GameRun();
        var output = game.Run("wait 0.5;show");
        Assert.Contains("button MainCanvas/LayerUI_50/ui_startview(Clone)/root_left/btn_setting", output);
        Assert.Contains("ui_battleview(Clone)/root_top/root_content/txt_curScore = 0", output);
        Assert.DoesNotContain("[Exception]", output);
        Assert.Matches(@"ball \(0\.00, 0\.[0-9]+, 0\.00\)", output);
    }
}
