// The game-over screen: lives back for a watched video or the partner download, and the ways out
// (jobs 10 to 13).
using UnityEngine;
using Xunit;

/// <summary>
/// Each test begins in the game round with full lives. The constructor resets PlayerPrefs and the
/// static lives, loads scene 0, and wins the tutorial with its help button.
/// </summary>
public class GameOverTests
{
    public GameOverTests()
    {
        Host.Start();
        Host.ToGame();
    }

    /// <summary>Picks the wrong answers of the question until no life is left.</summary>
    private static void LoseAllLives()
    {
        // There are four slots and one right answer, so this taps three wrong slots. The first
        // test shows that three different wrong picks take the round from full lives to game over.
        foreach (var slot in Host.Slots(false))
            Host.Run("tap " + slot);
    }

    [Fact]
    public void LastLifeLostShowsGameOverAndARepeatedWrongPickCostsNothing()
    {
        var wrong = Host.Slots(false);
        // The second tap on wrong[0] repeats a pick and costs nothing, so only two lives are lost
        // and one is left.
        Host.Run("tap " + wrong[0], "tap " + wrong[0], "tap " + wrong[1]);
        Assert.Equal(1, Host.Lives());
        Assert.False(Host.Shown("CanvasGameOver"));
        Host.Run("tap " + wrong[2]);
        // Game over hides the round's Canvas and shows CanvasGameOver alone, without the download
        // box.
        Assert.False(Host.Shown("Canvas"));
        Assert.True(Host.Shown("CanvasGameOver"));
        Assert.False(Host.Shown("downLoad"));
    }

    [Fact]
    public void WatchedVideoGivesOneLifeOnlyWhenRealTimeRanPastTwelveSeconds()
    {
        LoseAllLives();
        // The video plays in LandscapeLeft and the screen turns back to Portrait afterwards. A 5 s
        // run stays under the twelve-second limit, so hp stays 0 and the game-over screen stays
        // up.
        var output = Host.Run("movie 5", "tap aBlood", "wait 0.5");
        Assert.Contains("orientation LandscapeLeft\nmovie e.avi played for 5 s", output.Replace("\r", ""));
        Assert.Contains("orientation Portrait", output);
        Assert.True(Host.Shown("CanvasGameOver"));
        Assert.Equal(0, GameAction.hp);

        // A 15 s run passes the limit, so exactly one life comes back and the game-over screen
        // closes.
        Assert.Contains("orientation Portrait", Host.Run("movie 15", "tap aBlood", "wait 0.5"));
        Assert.Equal(1, GameAction.hp);
        Assert.False(Host.Shown("CanvasGameOver"));
        Assert.Equal(1, Host.Lives());
    }

    [Fact]
    public void EachDownloadButtonQueuesTheDownloadAndRefillsLives()
    {
        // Each entry is tapped both as its group and as its child button. Lives are lost again
        // before every tap, because the previous tap refilled them.
        foreach (var button in new[] { "1down", "2down", "3down", "1down/button", "2down/button", "3down/button" })
        {
            LoseAllLives();
            // allBlood opens the download box, and tapping any of its buttons refills lives to
            // config.maxHp.
            var output = Host.Run("tap allBlood", "tap downLoad/" + button);
            Assert.Contains("download queued: https://download.partner-app.example/partner-app-v2.2.0.apk \"示例应用\" \"\"", output);
            Assert.Equal(config.maxHp, Host.Lives());
            Assert.False(Host.Shown("CanvasGameOver") || Host.Shown("downLoad"));
        }
    }

    [Fact]
    public void ColseOnlyClosesTheDownloadBox()
    {
        LoseAllLives();
        Host.Run("tap allBlood");
        Assert.True(Host.Shown("downLoad"));
        // colse queues nothing, so no download line is printed. hp stays 0 under the game-over
        // screen.
        Assert.DoesNotContain("download", Host.Run("tap colse"));
        Assert.False(Host.Shown("downLoad"));
        Assert.True(Host.Shown("CanvasGameOver"));
        Assert.Equal(0, GameAction.hp);
    }

    [Fact]
    public void LeavingGameOverResetsLivesAndQuestionPool()
    {
        LoseAllLives();
        Assert.Contains("scene 0 loaded", Host.Run("tap returnIndexButton"));
        Assert.True(Host.Shown("startButton") && !Host.Shown("exit"));
        Assert.Equal(config.maxHp, GameAction.hp);
        Assert.Empty(GetProblem.saveDic);

        Host.ToGame();
        LoseAllLives();
        // Passing the tutorial set its flag, so the loading scene goes straight to scene 1 after
        // 3.5 s.
        Assert.Contains("scene 3 loaded", Host.Run("tap returnGame"));
        Assert.Equal(config.maxHp, GameAction.hp);
        Assert.Empty(GetProblem.saveDic);
        Assert.Contains("scene 1 loaded", Host.Run("wait 3.5"));
        Assert.Equal(config.maxHp, Host.Lives());
        Assert.Equal(2, GetProblem._instance.getCount());
    }
}
