// Stand-in of the Unity player and its static services (Application, Time, Input, GUI, PlayerPrefs,
// Random, Resources, Screen, Handheld), written for this project: only the members that src/ and the
// example call. Player is the host's side: it builds the scenes the host registered, runs frames at
// 30 a second, and prints the engine's events, one line each.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static class Player
    {
        public const int FramesPerSecond = 30;
        public const float FrameSeconds = 1f / FramesPerSecond;
        /// <summary>How long an asynchronous scene load takes, in game time, as on a device.</summary>
        public const double AsyncLoadSeconds = 3;

        private static readonly Dictionary<int, Action> scenes = new Dictionary<int, Action>();
        private static readonly List<KeyValuePair<IEnumerator, Func<bool>>> routines = new List<KeyValuePair<IEnumerator, Func<bool>>>();
        public static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static long frame;
        internal static double pausedSeconds;
        internal static int? pendingLoad;
        internal static AsyncOperation pendingAsync;
        internal static string pendingMovie;

        /// <summary>The key the host holds during the next frame.</summary>
        public static KeyCode heldKey;
        /// <summary>The OnGUI button the host taps in the next frame; cleared once a GUI.Button takes it.</summary>
        public static string guiTap;
        /// <summary>How long the device's full-screen movie runs when next played.</summary>
        public static float movieSeconds;
        public static bool quit;

        internal static double gameTime => frame / (double)FramesPerSecond;

        public static void Log(string line)
        {
            Console.WriteLine(line);
        }

        public static void RegisterScene(int index, Action build)
        {
            scenes[index] = build;
        }

        /// <summary>
        /// Replaces the scene with the one registered for index, then runs every Awake, then Start
        /// for the active objects.
        /// </summary>
        public static void Load(int index)
        {
            pendingLoad = null;
            pendingAsync = null;
            if (!scenes.TryGetValue(index, out var build))
            {
                Log($"no scene {index}");
                return;
            }
            objects.Clear();
            behaviours.Clear();
            routines.Clear();
            build();
            foreach (var behaviour in behaviours.ToArray())
                Call(behaviour, "Awake");
            Log($"scene {index} loaded");
            StartActive();
        }

        /// <summary>
        /// One frame: Start for each behaviour newly active, Update, the coroutines that are due,
        /// OnGUI, then a full-screen movie or a scene load that was asked for.
        /// </summary>
        public static void Frame()
        {
            frame++;
            StartActive();
            EachActive("Update");
            foreach (var routine in routines.ToArray())
            {
                if (routine.Value())
                {
                    routines.Remove(routine);
                    Resume(routine.Key);
                }
            }
            EachActive("OnGUI");
            heldKey = KeyCode.None;
            if (pendingMovie != null)
            {
                Log($"movie {pendingMovie} played for {movieSeconds} s");
                pausedSeconds += movieSeconds;
                pendingMovie = null;
            }
            var async = pendingAsync;
            if (pendingLoad is int index)
                Load(index);
            else if (async != null && async.allowSceneActivation && gameTime - async.startTime >= AsyncLoadSeconds)
            {
                async.isDone = true;
                Load(async.sceneIndex);
            }
        }

        /// <summary>Start, once, for each behaviour whose object is active, in the order they were added.</summary>
        private static void StartActive()
        {
            foreach (var behaviour in behaviours.ToArray())
            {
                if (!behaviour.started && behaviour.gameObject.activeInHierarchy)
                {
                    behaviour.started = true;
                    Call(behaviour, "Start");
                }
            }
        }

        private static void EachActive(string method)
        {
            foreach (var behaviour in behaviours.ToArray())
                if (behaviour.started && behaviour.gameObject.activeInHierarchy)
                    Call(behaviour, method);
        }

        private static void Call(MonoBehaviour behaviour, string method)
        {
            var found = behaviour.GetType().GetMethod(method, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic);
            found?.Invoke(behaviour, null);
        }

        /// <summary>Runs a coroutine to its next yield and keeps it until what it waits for is due.</summary>
        internal static void Resume(IEnumerator routine)
        {
            if (!routine.MoveNext())
                return;
            var start = gameTime;
            Func<bool> due = routine.Current switch
            {
                WaitForSeconds wait => () => gameTime - start >= wait.seconds - 1e-6,
                AsyncOperation operation => () => operation.isDone,
                _ => () => gameTime > start,
            };
            routines.Add(new KeyValuePair<IEnumerator, Func<bool>>(routine, due));
        }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public class AsyncOperation
    {
        internal readonly int sceneIndex;
        internal readonly double startTime = Player.gameTime;
        public bool allowSceneActivation = true;

        internal AsyncOperation(int sceneIndex)
        {
            this.sceneIndex = sceneIndex;
        }

        public bool isDone { get; internal set; }
    }

    public static class Application
    {
        public static string dataPath => AppContext.BaseDirectory;

        /// <summary>The scene is replaced at the end of the frame.</summary>
        public static void LoadLevel(int index)
        {
            Player.pendingLoad = index;
        }

        /// <summary>Loads in the background; the scene is replaced once loaded, unless activation is held.</summary>
        public static AsyncOperation LoadLevelAsync(int index)
        {
            return Player.pendingAsync = new AsyncOperation(index);
        }

        public static void Quit()
        {
            Player.Log("quit");
            Player.quit = true;
        }
    }

    public static class Time
    {
        public static float deltaTime => Player.FrameSeconds;
        /// <summary>Game time plus the time the game was paused by a full-screen movie.</summary>
        public static float realtimeSinceStartup => (float)(Player.gameTime + Player.pausedSeconds);
    }

    public enum KeyCode { None, Escape }

    public static class Input
    {
        public static bool GetKey(KeyCode key) => key == Player.heldKey;
    }

    public struct Rect
    {
        public float x, y, width, height;

        public Rect(float x, float y, float width, float height)
        {
            this.x = x;
            this.y = y;
            this.width = width;
            this.height = height;
        }
    }

    public static class GUI
    {
        /// <summary>True in the frame in which the host taps the button with this label.</summary>
        public static bool Button(Rect position, string text)
        {
            if (Player.guiTap != text)
                return false;
            Player.guiTap = null;
            return true;
        }
    }

    /// <summary>Kept in memory; an unset key reads 0.</summary>
    public static class PlayerPrefs
    {
        private static readonly Dictionary<string, object> values = new Dictionary<string, object>();

        public static int GetInt(string key) => values.TryGetValue(key, out var value) && value is int number ? number : 0;
        public static void SetInt(string key, int value) => values[key] = value;
        public static float GetFloat(string key) => values.TryGetValue(key, out var value) && value is float number ? number : 0;
        public static void SetFloat(string key, float value) => values[key] = value;
        public static void DeleteAll() => values.Clear();
    }

    public static class Random
    {
        private static readonly System.Random random = new System.Random();

        /// <summary>From min up to, not including, max.</summary>
        public static int Range(int min, int max) => random.Next(min, max);
    }

    public static class Resources
    {
        /// <summary>
        /// The file under dataPath/Resources whose path without extension is path, as an AudioClip
        /// named after that path; null when there is none.
        /// </summary>
        public static Object Load(string path)
        {
            var root = Path.Combine(Application.dataPath, "Resources");
            foreach (var file in Directory.EnumerateFiles(root, "*", SearchOption.AllDirectories))
                if (Path.ChangeExtension(Path.GetRelativePath(root, file), null).Replace('\\', '/') == path)
                    return new AudioClip { name = path };
            return null;
        }
    }

    public enum ScreenOrientation { Portrait, LandscapeLeft }

    public static class Screen
    {
        private static ScreenOrientation current;

        public static ScreenOrientation orientation
        {
            get { return current; }
            set
            {
                if (value != current)
                    Player.Log($"orientation {value}");
                current = value;
            }
        }
    }

    public struct Color
    {
        public float r, g, b, a;
        public static Color black => new Color { a = 1 };
    }

    public enum FullScreenMovieControlMode { Hidden }

    public static class Handheld
    {
        /// <summary>
        /// At the end of the frame the device's player runs the movie for the time the host set, the
        /// game paused meanwhile: real time moves on by that time, game time does not.
        /// </summary>
        public static void PlayFullScreenMovie(string path, Color bgColor, FullScreenMovieControlMode controlMode)
        {
            Player.pendingMovie = path;
        }
    }
}
