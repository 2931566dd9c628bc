// Start menu, loading screen and debug scene (jobs 1 to 4 up to the loading screen, and 15).
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Every test starts at the start menu with PlayerPrefs cleared.
/// </summary>
public class MenuTests
{
    public MenuTests() => Host.Start();

    [Fact]
    public void ExitDialogOpensClosesAndQuits()
    {
        Assert.False(Host.Shown("exit"));
        // Escape opens the exit dialog and noBj closes it. exitButton opens it again, and yesBj
        // prints quit and sets Player.quit.
        Host.Run("key escape");
        Assert.True(Host.Shown("exit"));
        Host.Run("tap noBj");
        Assert.False(Host.Shown("exit"));
        Host.Run("tap exitButton");
        Assert.Contains("quit", Host.Run("tap yesBj"));
        Assert.True(Player.quit);
    }

    [Theory]
    [InlineData("startButton", 1)]
    [InlineData("buyButton", 2)]
    public void StartButtonsReachTheLoadingScreenWithTheLevel(string button, int level)
    {
        // Loading scene 0 clears the gameHelp flag back to 0, even when it was set to 1.
        PlayerPrefs.SetInt(config.gameHelp, 1);
        Host.Run("load 0");
        Assert.Equal(0, PlayerPrefs.GetInt(config.gameHelp));
        Assert.Contains("scene 3 loaded", Host.Run($"tap {button}"));
        // startButton chooses level 1 and buyButton level 2.
        Assert.Equal(level, globe.LevelNumber);
    }

    [Fact]
    public void LoadingCyclesGhostAndDotsThenLoadsTutorialOrGame()
    {
        Host.Run("tap startButton");
        var shown = new System.Collections.Generic.List<string>();
        string output;
        // The screen is sampled every 0.1 s until a scene load is printed. A sample is recorded
        // only when it differs from the last one, and the count check stops an endless loop.
        while (!(output = Host.Run("wait 0.1")).Contains("loaded"))
        {
            var now = Host.Find<Text>("Canvas/Panel/load").text + " " + Host.Find<Image>("Canvas/Panel/ghostImage").sprite.name;
            if (shown.Count == 0 || shown[^1] != now)
                shown.Add(now);
            Assert.True(shown.Count < 10, "the loading screen never ends");
        }
        // The dots grow from none to four while the ghost sprite switches between frames 0 and 1.
        // The first two entries differ only in the sprite.
        Assert.Equal(new[] { "Loading ghostTwo[0]", "Loading ghostTwo[1]", "Loading. ghostTwo[0]", "Loading.. ghostTwo[1]", "Loading... ghostTwo[0]", "Loading.... ghostTwo[1]" }, shown.GetRange(0, 6));
        Assert.Contains("scene 4 loaded", output);

        PlayerPrefs.SetInt(config.gameHelp, 1);
        // With the flag set to 1, the loading scene skips the tutorial (scene 4) and loads scene 1
        // after 3.5 s.
        Assert.Contains("scene 1 loaded", Host.Run("load 3", "wait 3.5"));
    }

    [Fact]
    public void DebugButtonQueuesThePartnerDownload()
    {
        // Scene 2's Open Activity GUI button queues the partner download.
        Assert.Contains("download queued: https://download.partner-app.example/partner-app-v2.2.0.apk \"示例应用\"", Host.Run("load 2", "gui Open Activity"));
    }
}
