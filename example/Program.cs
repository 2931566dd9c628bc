// Starts the game at the start menu and carries out the host's commands, one a line, from standard
// input (see README.md).
using System;
using System.Globalization;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Runs the game headless: each input line becomes one command, and frames pass only when a command
/// runs them.
/// </summary>
public static class Program
{
    /// <summary>
    /// Scene 0 is loaded through the same path as a host's "load 0", so its Awake, its Start and
    /// one frame all happen before the first input line is read.
    /// </summary>
    public static void Main()
    {
        Console.OutputEncoding = Encoding.UTF8;
        Scenes.Register();
        Commands.Run("load 0");
        string line;
        // Stops at the end of input or once a command has led to Application.Quit; the flag is
        // checked before each read, so lines after the quitting one stay unread.
        while (!Player.quit && (line = Console.ReadLine()) != null)
            Commands.Run(line);
    }
}

public static class Commands
{
    public static void Run(string line)
    {
        // Only the first space splits, so "tap Canvas/startButton" gives the command "tap" and the
        // argument "Canvas/startButton"; a bare word gets an empty argument.
        var parts = line.Trim().Split(' ', 2);
        var argument = parts.Length > 1 ? parts[1].Trim() : "";
        // The invariant culture makes "wait 1.5" read the same on any machine; a non-number leaves
        // number false, which sends wait and movie to the default case.
        var number = double.TryParse(argument, NumberStyles.Float, CultureInfo.InvariantCulture, out var value);
        switch (parts[0])
        {
            case "show":
                foreach (var root in Player.objects.ToArray())
                    if (root.transform.parent == null)
                        Show(root.transform, 0);
                break;
            case "tap":
                // Find returns only active objects, so a hidden button and an object without a
                // Button both get the message below, and no frame passes.
                var button = GameObject.Find(argument)?.GetComponent<Button>();
                if (button == null)
                {
                    Console.WriteLine($"no active button {argument}");
                    break;
                }
                button.onClick.Invoke();
                // The frame after the tap lets a scene load asked for by a listener take effect.
                Player.Frame();
                break;
            // Names parse ignoring case, so "key escape" works; Frame resets the key, so it is
            // held for one frame only.
            case "key" when Enum.TryParse(argument, true, out KeyCode key):
                Player.heldKey = key;
                Player.Frame();
                break;
            case "gui":
                Player.guiTap = argument;
                Player.Frame();
                // GUI.Button clears guiTap when its label matches during OnGUI, so a value left
                // over means no such button was drawn; clearing it keeps it from firing in a later
                // frame.
                if (Player.guiTap != null)
                    Console.WriteLine($"no GUI button {argument}");
                Player.guiTap = null;
                break;
            case "wait" when number:
                // Seconds become frames at 30 a second, rounded: "wait 1.5" runs 45 frames, "wait
                // 0.01" none.
                for (var i = 0; i < Math.Round(value * Player.FramesPerSecond) && !Player.quit; i++)
                    Player.Frame();
                break;
            case "movie" when number:
                Player.movieSeconds = (float)value;
                break;
            case "load" when int.TryParse(argument, out var index):
                // An unregistered index only logs "no scene"; the frame then runs on the current
                // scene.
                Player.Load(index);
                Player.Frame();
                break;
            // Unknown commands end here, and so do known ones whose guard fails, such as "wait
            // soon" or "load x".
            default:
                Console.WriteLine($"can't carry out: {line}");
                break;
        }
    }

    /// <summary>Prints an active object, what it shows, and its active children, indented.</summary>
    private static void Show(Transform transform, int depth)
    {
        var shown = transform.gameObject;
        // Returning here skips the whole subtree, so only objects active in the hierarchy print.
        if (!shown.activeSelf)
            return;
        var line = new StringBuilder(new string(' ', depth * 2) + shown.name);
        if (shown.GetComponent<Text>() is Text text)
            line.Append($" \"{text.text?.Replace("\n", "\\n")}\"");
        if (shown.GetComponent<Image>() is Image image)
            line.Append($" [{image.sprite?.name}]");
        if (shown.GetComponent<CanvasGroup>() is CanvasGroup group)
            line.Append($" alpha {group.alpha}");
        if (shown.GetComponent<AudioSource>() is AudioSource source && source.isPlaying)
            line.Append($" playing {source.clip?.name}");
        if (shown.GetComponent<Animator>() is Animator animator && animator.enabled)
            line.Append($" animator {animator.trigger}");
        // Only a scale other than 1 is shown, with two decimals: 0.5 prints "scale 0.50".
        if (transform.localScale.x != 1)
            line.Append($" scale {transform.localScale.x.ToString("0.00", CultureInfo.InvariantCulture)}");
        Console.WriteLine(line);
        for (var i = 0; i < transform.childCount; i++)
            Show(transform.GetChild(i), depth + 1);
    }
}
