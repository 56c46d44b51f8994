// Plain stand-in for the game engine (UnityEngine): time, input, screen, saved settings and the application,
// all set by the host (see Host).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
        public static float realtimeSinceStartup { get; internal set; }
    }

    public enum KeyCode { Escape }

    /// <summary>One pointer, in pixels from the bottom left.</summary>
    public static class Input
    {
        internal static bool held, wasHeld;
        internal static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
        public static Vector3 mousePosition { get; internal set; }
        public static int touchCount { get { return held ? 1 : 0; } }
        /// <summary>
        /// Only button 0 is ever down in this stub, unlike Unity, which also reports other mouse
        /// buttons.
        /// </summary>
        public static bool GetMouseButtonDown(int button) { return button == 0 && held && !wasHeld; }
        public static bool GetMouseButton(int button) { return button == 0 && held; }
        public static bool GetKeyDown(KeyCode key) { return keysDown.Contains(key); }
    }

    public enum ScreenOrientation { Portrait, PortraitUpsideDown, LandscapeLeft, LandscapeRight }

    public static class Screen
    {
        public static int width { get; internal set; }
        public static int height { get; internal set; }
        public static float dpi { get; internal set; }
        public static ScreenOrientation orientation { get; internal set; }
    }

    /// <summary>Kept for the host's run.</summary>
    public static class PlayerPrefs
    {
        internal static readonly Dictionary<string, int> ints = new Dictionary<string, int>();
        public static int GetInt(string key) { return ints.TryGetValue(key, out int value) ? value : 0; }
        public static void SetInt(string key, int value) { ints[key] = value; }
    }

    public enum RuntimePlatform { Android, WindowsEditor }

    public static class Application
    {
        /// <summary>
        /// Always Android in this stub, whatever it runs on; Unity reports the platform the player
        /// actually runs on.
        /// </summary>
        public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
        /// <summary>
        /// Only prints the URL to the console in this stub; Unity opens it.
        /// </summary>
        public static void OpenURL(string url) { Console.WriteLine("open " + url); }
        public static void Quit() { Host.Quit = true; }
        public static AsyncOperation LoadLevelAsync(string name) { return Host.LoadAsync(name, false); }
        public static AsyncOperation LoadLevelAdditiveAsync(string name) { return Host.LoadAsync(name, true); }
    }

    /// <summary>A scene load: its progress rises each frame, and the scene is there once it is done.</summary>
    public class AsyncOperation
    {
        internal string scene;
        internal bool additive;
        public float progress { get; internal set; }
        public bool isDone { get; internal set; }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.Error.WriteLine(message); }
    }
}
