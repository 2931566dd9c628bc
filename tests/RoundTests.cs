// The tutorial and game rounds and the sound menu (jobs 1, 2, 5 to 9 and 14).
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Every test starts at the start menu with PlayerPrefs cleared and full lives.
/// </summary>
public class RoundTests
{
    public RoundTests() => Host.Start();

    [Theory]
    [InlineData("startButton", "LXH.txt", "musicLXH")]
    [InlineData("buyButton", "TXH.txt", "musicTXH")]
    public void LevelChoosesQuestionFileAndClipFolder(string button, string file, string folder)
    {
        // Both levels pass through tutorial scene 4, whose clip always comes from musicLXH. Only
        // the game round uses the level's own file and folder.
        var output = Host.ToGame(button);
        Assert.Contains("scene 4 loaded", output);
        Assert.Contains("play musicLXH/frerejacques", output);
        Assert.Contains("scene 1 loaded", output);
        // Field 0 of a question line is matched against the first line of the question Text. Field
        // 5 names the clip that plays one second after the right pick.
        var question = Host.Questions(file).Single(fields => fields[0] == Host.Question());
        Host.Run("tap " + Host.Slots(true)[0]);
        Assert.Contains($"play {folder}/{question[5]}", Host.Run("wait 1"));
    }

    [Fact]
    public void TutorialRoundCostsLivesForWrongPicksAndShowsTheNextLevelAfterTheSong()
    {
        Host.Run("tap startButton", "wait 3.5");
        Assert.Equal(new[] { "A.两只老虎", "B.小星星", "C.伦敦桥", "D.划船歌" }, "ABCD".Select(slot => Host.Find<Text>(slot + "/Text").text));

        // A wrong pick plays dudu, shows the lost sprite and costs one life. Tapping the same
        // wrong slot again plays nothing and costs nothing.
        Assert.Contains("play dudu", Host.Run("tap B"));
        Assert.Equal("lost", Host.Find<Image>("bigGhost").sprite.name);
        Assert.Equal(2, Host.Lives());
        Assert.DoesNotContain("play", Host.Run("tap B"));
        Assert.Equal(2, Host.Lives());

        // A right pick plays kaca, shows the win sprite and fires the Animator's play trigger. The
        // song starts one second later.
        Assert.Contains("play kaca", Host.Run("tap A"));
        Assert.Equal("win", Host.Find<Image>("bigGhost").sprite.name);
        Assert.Equal("play", Host.Find<Animator>("Animation").trigger);
        Assert.Contains("play musicLXH/frerejacques", Host.Run("wait 1"));
        // The next-level panel appears between 7.5 s (1 + 6.5) and 7.7 s after the right pick.
        Host.Run("wait 6.5");
        Assert.False(Host.Shown("nextLevel"));
        Host.Run("wait 0.2");
        Assert.True(Host.Shown("nextLevel") && Host.Shown("winQuad"));
        Assert.Equal(GameObject.Find("nextLevelButton").transform.position.y, GameObject.Find("Finger").transform.position.y);

        var scales = new List<float>();
        // 120 samples 0.05 s apart cover 6 s. The second half, 3 s, checks that the finger's scale
        // pulses between about 0.5 and 0.7.
        for (var i = 0; i < 120; i++)
        {
            Host.Run("wait 0.05");
            scales.Add(GameObject.Find("Finger").transform.localScale.x);
        }
        Assert.InRange(scales.Skip(60).Min(), 0.5f, 0.52f);
        Assert.InRange(scales.Skip(60).Max(), 0.68f, 0.7f);
    }

    [Fact]
    public void TutorialWithoutLivesHidesItsCanvas()
    {
        // B and C are wrong and take two lives, but the Canvas stays. D is the third wrong pick,
        // takes the last life and hides the Canvas.
        Host.Run("tap startButton", "wait 3.5", "tap B", "tap C");
        Assert.True(Host.Shown("Canvas"));
        Host.Run("tap D");
        Assert.False(Host.Shown("Canvas"));
    }

    [Fact]
    public void HelpButtonWinsTheTutorialRound()
    {
        // The help button counts as the right pick. The selectGhost group becomes fully opaque and
        // the next-level button shows after 7.7 s.
        Assert.Contains("play kaca", Host.Run("tap startButton", "wait 3.5", "tap helpButton"));
        Assert.Equal(1, Host.Find<CanvasGroup>("selectGhost").alpha);
        Assert.Equal("win", Host.Find<Image>("bigGhost").sprite.name);
        Host.Run("wait 7.7");
        Assert.True(Host.Shown("nextLevelButton"));
    }

    [Fact]
    public void NextLevelButtonActivatesTheHeldGameScene()
    {
        // The game scene is held until nextLevelButton is tapped. The tap then sets gameHelp to
        // config.onHelpScene.
        Assert.DoesNotContain("scene 1 loaded", Host.Run("tap startButton", "wait 3.5", "tap helpButton", "wait 7.7"));
        Assert.Contains("scene 1 loaded", Host.Run("tap nextLevelButton"));
        Assert.Equal(config.onHelpScene, PlayerPrefs.GetInt(config.gameHelp));
    }

    [Fact]
    public void GameRoundLaysAnswersOnRandomSlotsAndScoresPicks()
    {
        Host.ToGame();
        var question = Host.Questions("LXH.txt").Single(fields => fields[0] == Host.Question());
        // Each slot's text is its letter, one separator character, then an answer from index 2.
        // Field 2 holds the four answers separated by '/', and field 3 is the index of the right
        // one.
        var slots = "ABCD".Select(slot => Host.Find<Text>(slot.ToString()).text).ToArray();
        Assert.Equal("ABCD", string.Concat(slots.Select(text => text[0])));
        // The slots are laid out in a random order, so the answers are compared after sorting.
        Assert.Equal(question[2].Split('/').OrderBy(answer => answer), slots.Select(text => text.Substring(2)).OrderBy(answer => answer));
        var right = Host.Slots(true)[0];
        Assert.Equal(question[2].Split('/')[int.Parse(question[3])], Host.Find<Text>(right).text.Substring(2));

        Assert.Contains("play dudu", Host.Run("tap " + Host.Slots(false)[0]));
        Assert.Equal("lost", Host.Find<Image>("bigGhost").sprite.name);
        Assert.Equal(2, Host.Lives());
        Assert.Contains("play kaca", Host.Run("tap " + right));
        Assert.Equal("win", Host.Find<Image>("bigGhost").sprite.name);
        Assert.True(Host.Shown("nextLevel") && Host.Shown("restartMusicPlay"));
        Assert.Contains("play musicLXH/" + question[5], Host.Run("wait 1"));
        // After a win, a wrong tap plays nothing and costs no life.
        Assert.DoesNotContain("play", Host.Run("tap " + Host.Slots(false)[1]));
        Assert.Equal(2, Host.Lives());
    }

    [Fact]
    public void AnswerIdNinetyNineWinsNothing()
    {
        Host.ToGame();
        Host.Run("tap " + Host.Slots(true)[0], "wait 1");
        // The pool is replaced with one line whose fields hold the answers, right index 2 and clip
        // field music/99. After explainTxt and nextLevel, a right pick prints the message, plays
        // nothing and keeps nextLevel hidden.
        GetProblem._instance.LXH = new TextAsset("无歌,No song,一/二/三/四,2,music/99,none");
        GetProblem._instance.explainTxt();
        Host.Run("tap nextLevel");
        var output = Host.Run("tap " + Host.Slots(true)[0], "wait 1");
        Assert.Contains("歌曲没有", output);
        Assert.DoesNotContain("play", output);
        Assert.False(Host.Shown("nextLevel"));
    }

    [Fact]
    public void EmptyLinesInAQuestionFileAreSkipped()
    {
        Host.ToGame();
        var questions = Host.Questions("LXH.txt");
        var lines = questions.Select(fields => string.Join(",", fields));
        // Doubling every newline and adding a trailing one adds empty lines. The count still
        // equals the file's line count, so empty lines add no question.
        GetProblem._instance.LXH = new TextAsset(string.Join("\n\n", lines) + "\n");
        GetProblem._instance.explainTxt();
        Assert.Equal(questions.Length, GetProblem._instance.getCount());
    }

    [Fact]
    public void ReplayAndNextDrawEveryQuestionOnceThenRefill()
    {
        Host.ToGame();
        var drawn = new List<string> { Host.Question() };
        for (var i = 0; i < 3; i++)
        {
            // Each pass wins the round, replays the clip and then draws the next question. The
            // draw stops musicSourc and hides both buttons.
            Host.Run("tap " + Host.Slots(true)[0], "wait 1");
            Assert.Contains("play musicLXH/", Host.Run("tap restartMusicPlay"));
            Host.Run("tap nextLevel");
            Assert.False(GameObject.Find("musicSourc").GetComponent<AudioSource>().isPlaying);
            Assert.False(Host.Shown("nextLevel") || Host.Shown("restartMusicPlay"));
            drawn.Add(Host.Question());
            // Each draw lowers the count by one. At i = 1 the pool has run out and is refilled,
            // which shows up as 3.
            Assert.Equal(new[] { 1, 3, 2 }[i], GetProblem._instance.getCount());
        }
        // The first three questions drawn are all different.
        Assert.Equal(3, drawn.Take(3).Distinct().Count());
    }

    [Fact]
    public void SoundMenuFlagsGateSoundsAndClipsAndItsButtonsLeave()
    {
        Host.Run("tap startButton", "wait 3.5");
        Assert.Equal(1f, PlayerPrefs.GetFloat(config.playMusic));
        Assert.Equal(1f, PlayerPrefs.GetFloat(config.playAudio));
        // Tapping each toggle once shows musicOn and audioOn, and in this state neither the pick
        // sounds nor the song play.
        Host.Run("tap menuButton", "tap musicGame", "tap audioGame");
        Assert.Equal("musicOn", Host.Find<Image>("musicGame").sprite.name);
        Assert.Equal("audioOn", Host.Find<Image>("audioGame").sprite.name);
        Assert.DoesNotContain("play", Host.Run("tap B", "tap A", "wait 1"));
        // A second tap shows musicOff, and the game round's clip plays again.
        Host.Run("tap musicGame");
        Assert.Equal("musicOff", Host.Find<Image>("musicGame").sprite.name);
        Host.Run("wait 7", "tap nextLevelButton", "wait 0.1");
        Assert.Contains("play musicLXH/", Host.Run("tap " + Host.Slots(true)[0], "wait 1"));

        // hp is lowered so the test can check that returnIndex and restart reset it to
        // config.maxHp and empty the question pool.
        GameAction.hp = 1;
        Host.Run("tap menuButton");
        Assert.True(Host.Shown("menuAll"));
        Assert.Contains("scene 0 loaded", Host.Run("tap returnIndex"));
        Assert.Equal(config.maxHp, GameAction.hp);
        Assert.Empty(GetProblem.saveDic);
        GameAction.hp = 1;
        // restart in the game scene goes back through loading scene 3.
        Assert.Contains("scene 3 loaded", Host.Run("load 1", "tap menuButton", "tap restart"));
        Assert.Equal(config.maxHp, GameAction.hp);
    }
}
