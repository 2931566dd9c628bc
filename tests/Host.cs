// Drives the game as the example does, through its scenes and commands, and reads what it shows.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The game keeps static state, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

static class Host
{
    /// <summary>A fresh start at the start menu, as a new run of the example.</summary>
    public static void Start()
    {
        PlayerPrefs.DeleteAll();
        GameAction.hp = helpGameAction.hp = config.maxHp;
        Player.quit = false;
        Scenes.Register();
        Run("load 0");
    }

    /// <summary>Carries out the commands and returns what the game printed meanwhile.</summary>
    public static string Run(params string[] commands)
    {
        var output = new StringWriter();
        var console = Console.Out;
        Console.SetOut(output);
        try
        {
            foreach (var command in commands)
                Commands.Run(command);
        }
        finally
        {
            Console.SetOut(console);
        }
        return output.ToString();
    }

    public static T Find<T>(string name) where T : class => GameObject.Find(name)?.GetComponent<T>();

    public static bool Shown(string name) => GameObject.Find(name) != null;

    public static int Lives() => Enumerable.Range(1, config.maxHp).Count(i => Shown("life" + i));

    /// <summary>From the start menu through the tutorial, won by its help button, into the game round.</summary>
    public static string ToGame(string startButton = "startButton") =>
        Run($"tap {startButton}", "wait 3.5", "tap helpButton", "wait 7.7", "tap nextLevelButton", "wait 0.1");

    /// <summary>The game round's answer slots holding the right answer, or the wrong ones.</summary>
    public static string[] Slots(bool right) =>
        new[] { "A", "B", "C", "D" }.Where(slot => (Find<gameInfo>(slot).selfLocal == Find<gameInfo>(slot).rightId) == right).ToArray();

    /// <summary>The lines of a question file shipped beside the program, split into their fields.</summary>
    public static string[][] Questions(string file) =>
        File.ReadAllText(Path.Combine(AppContext.BaseDirectory, file)).Split('\n').Select(line => line.Split(',')).ToArray();

    public static string Question() => Find<Text>("question").text.Split('\n')[0];
}
