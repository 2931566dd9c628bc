// The host's part of the game's scenes (shared/JOBS.md): builds the objects that each scene's scripts
// look up, sets the inspector fields they read, with blank placeholder sprites and clips named after
// their field, and wires the buttons that a Unity scene wires in its inspector.
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
    /// <summary>
    /// Registering an index again replaces its builder, so a config index equal to 0, 1 or 2 would
    /// take that slot from the scene above.
    /// </summary>
    public static void Register()
    {
        Player.RegisterScene(0, StartMenu);
        Player.RegisterScene(1, () => Round(false));
        Player.RegisterScene(2, () => Make("Test").AddComponent<Test>());
        Player.RegisterScene(config.gameLevelLoad, Loading);
        Player.RegisterScene(config.gameLevelHELP, () => Round(true));
    }

    /// <summary>
    /// Each object starts at the scene root and joins Player.objects in creation order, the order
    /// GameObject.Find searches, so of two objects with the same name the first made is found.
    /// </summary>
    private static GameObject Make(string name, GameObject parent = null)
    {
        var made = new GameObject(name);
        if (parent != null)
            made.transform.parent = parent.transform;
        return made;
    }

    /// <summary>
    /// Without onClick the button gets no listener here.
    /// </summary>
    private static GameObject Button(string name, GameObject parent, Action onClick = null)
    {
        var made = Make(name, parent);
        var button = made.AddComponent<Button>();
        if (onClick != null)
            button.onClick.AddListener(onClick);
        return made;
    }

    private static Sprite Sprite(string name) => new Sprite { name = name };

    /// <summary>
    /// Read from the build's folder when the scene is built; a missing file throws from
    /// File.ReadAllText.
    /// </summary>
    private static TextAsset Asset(string file) => new TextAsset(File.ReadAllText(Path.Combine(Application.dataPath, file)));

    private static void StartMenu()
    {
        var canvas = Make("Canvas");
        // The handlers below are bound to this component before its Awake or Start run.
        var menu = canvas.AddComponent<Scene1ButtonAction>();
        Button("startButton", canvas, menu.startOnClick);
        Button("buyButton", canvas, menu.buyOnClick);
        Button("exitButton", canvas, menu.exitOnClick);
        var exit = Make("exit", canvas);
        // The exit dialog's buttons get no listener here.
        Button("yesBj", exit);
        Button("noBj", exit);
    }

    private static void Loading()
    {
        var panel = Make("Panel", Make("Canvas"));
        Make("ghostImage", panel).AddComponent<Image>();
        Make("load", panel).AddComponent<Text>().text = "Loading";
        Make("loadAction").AddComponent<loadAction>().ghostTwo = new List<Sprite> { Sprite("ghostTwo[0]"), Sprite("ghostTwo[1]") };
    }

    /// <summary>The tutorial round (scene 4) or the game round with its game-over canvas (scene 1).</summary>
    private static void Round(bool tutorial)
    {
        // Order matters: Load runs Awake on every behaviour, then Start on the active ones, each
        // in the order the components are added below, and every field set here is in place before
        // either runs.
        var canvas = Make("Canvas");
        var back = Make("backImage", canvas);
        var gameShow = Make("gameShow", back);
        var question = Make("question", gameShow).AddComponent<Text>();
        var answers = new Text[4];
        for (var i = 0; i < answers.Length; i++)
        {
            // Answers are named A to D and placed 100 apart: A at y 150, B at 50, C at -50, D at
            // -150.
            var answer = Make("ABCD".Substring(i, 1), gameShow);
            answer.transform.localPosition = new Vector3(0, 150 - 100 * i, 0);
            // In the tutorial the Text sits on a child named "Text"; in the game round it sits on
            // the answer object itself.
            answers[i] = (tutorial ? Make("Text", answer) : answer).AddComponent<Text>();
            // Each answer gets its own info component, and that component's click handler becomes
            // the answer button's listener.
            Action pick = tutorial ? answer.AddComponent<helpGameInfo>().gameOnClick : answer.AddComponent<gameInfo>().gameOnClick;
            answer.AddComponent<Button>().onClick.AddListener(pick);
        }
        var selectGhost = Make("selectGhost", gameShow);
        foreach (var marker in new[] { selectGhost, Make("selectLostGhost", gameShow) })
        {
            marker.transform.localPosition = new Vector3(-200, 300, 0);
            // Alpha 0 hides both markers but keeps them active, so Find still reaches them.
            marker.AddComponent<CanvasGroup>().alpha = 0;
        }
        Make("bigGhost", back).AddComponent<Image>();
        Make("Animation", back).AddComponent<Animator>();
        var lives = new List<GameObject>();
        // One object per hit point, life1 up to life and maxHp; the list stays empty if maxHp is
        // below 1.
        for (var i = 1; i <= config.maxHp; i++)
            lives.Add(Make("life" + i, back));
        var nextLevel = Make("nextLevel", canvas);
        var restartMusicPlay = Make("restartMusicPlay", canvas);
        if (tutorial)
        {
            Make("help", canvas);
            Button("helpButton", canvas);
            var finger = Make("Finger", canvas).AddComponent<fingerAnimation>();
            finger.sizeScale = new Vector3(0.5f, 0.5f, 0.5f);
            finger.speed = 3;
            Make("depthMask", canvas).AddComponent<depthAction>();
            Make("winQuad", canvas);
        }

        var buttonAction = Make("buttonAction");
        // The two menu classes share member names but no type here, so dynamic binds each member
        // at run time, and a missing member throws only then.
        dynamic menu = tutorial ? buttonAction.AddComponent<helpButtonAction>() : buttonAction.AddComponent<Scene2ButtonAction>();
        var menuAll = Make("menuAll", canvas);
        menu.menuAll = menuAll;
        var frame = Make("frame", Make("menuBackImage", menuAll));
        Button("musicGame", frame).AddComponent<Image>();
        Button("audioGame", frame).AddComponent<Image>();
        // A lambda is needed because a method of a dynamic value can't be turned into an Action;
        // the call is bound again at each tap.
        Button("returnIndex", frame, () => menu.returnIndexOnClick());
        Button("restart", frame, () => menu.restartOnClick());
        Button("menuButton", canvas, () => menu.menuOnClick());
        menu.musicOff = Sprite("musicOff");
        menu.musicOn = Sprite("musicOn");
        menu.audioOff = Sprite("audioOff");
        menu.audioOn = Sprite("audioOn");
        if (!tutorial)
        {
            // Added before GameAction, whose Start hides the canvas whose buttons this one looks up.
            var gameOver = buttonAction.AddComponent<Scene3ButtonAction>();
            var canvasGameOver = Make("CanvasGameOver");
            Button("aBlood", canvasGameOver);
            Button("allBlood", canvasGameOver);
            var downLoad = Make("downLoad", canvasGameOver);
            Button("colse", downLoad);
            foreach (var name in new[] { "1down", "2down", "3down" })
                Button("button", Button(name, downLoad));
            Button("returnIndexButton", canvasGameOver);
            Button("returnGame", canvasGameOver, gameOver.returnGameOnClick);
        }

        var actionObject = Make("GameAction");
        // Made after the menu components, so their Awake and Start run before this component's.
        dynamic action = tutorial ? actionObject.AddComponent<helpGameAction>() : actionObject.AddComponent<GameAction>();
        action.questionsText = question;
        action.answetTextArray = answers;
        action.musicSourc = Make("musicSourc", actionObject).AddComponent<AudioSource>();
        action.audioSourc = Make("audioSourc", actionObject).AddComponent<AudioSource>();
        action.nextLevel = nextLevel;
        action.restartMusicPlay = restartMusicPlay;
        action.selectGhostObj = selectGhost;
        action.lifeArray = lives;
        action.winSprite = Sprite("win");
        action.lostSprite = Sprite("lost");
        action.ordinarySprite = Sprite("ordinary");
        action.kaca = new AudioClip { name = "kaca" };
        action.dudu = new AudioClip { name = "dudu" };
        // The restart-music button and the next-level button call the round's action component
        // through dynamic; in the tutorial the next-level button is a child of nextLevel, and in
        // the game round it is nextLevel itself.
        restartMusicPlay.AddComponent<Button>().onClick.AddListener(() => action.restartMusicOnClick());
        (tutorial ? Make("nextLevelButton", nextLevel) : nextLevel).AddComponent<Button>().onClick.AddListener(() => action.newxLevelOnClick());

        // Made last, so GetProblem's Awake and Start come after GameAction's; its three texts are
        // read from files while the scene is built.
        var problems = Make("GetProblem").AddComponent<GetProblem>();
        problems.LXH = Asset("LXH.txt");
        problems.TXH = Asset("TXH.txt");
        problems.HELP = Asset("HELP.txt");
    }
}
