// Stand-in for the Unity engine: time, input, screen, application, logging and the random alias.
// The host sets what is held with Input.Hold and reads Application.quitRequested.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime { get { return 0.02f; } }
        public static float fixedDeltaTime { get { return 0.02f; } }
        /// <summary>Game time in seconds, advanced by each frame.</summary>
        public static float time { get; internal set; }
    }

    public enum KeyCode
    {
        R
    }

    public static class Input
    {
        internal static readonly HashSet<string> held = new HashSet<string>();

        public static bool GetKey(KeyCode key) { return held.Contains(key.ToString()); }

        public static bool GetButton(string buttonName) { return held.Contains(buttonName); }

        /// <summary>Host-facing: holds or lets go of a key (by its KeyCode name) or a button.</summary>
        public static void Hold(string name, bool down)
        {
            if (down) held.Add(name);
            else held.Remove(name);
        }
    }

    public enum CursorLockMode
    {
        None
    }

    public static class Cursor
    {
        public static CursorLockMode lockState { get; set; }
        public static bool visible { get; set; } = true;
    }

    public static class Screen
    {
        public const int width = 1280;
        public const int height = 720;
    }

    public static class Application
    {
        /// <summary>Set by Quit; the host ends when it reads it.</summary>
        public static bool quitRequested { get; internal set; }

        public static void Quit() { quitRequested = true; }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
    }

    /// <summary>Only here so that the alias in Level.cs names a type.</summary>
    public static class Random { }
}

namespace UnityEngine.SceneManagement
{
    /// <summary>Only here so that the scripts' using names a namespace.</summary>
    public static class SceneManager { }
}
