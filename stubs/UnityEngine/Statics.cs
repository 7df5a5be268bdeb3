// A stand-in for the Unity engine: time, random numbers, the log, the application and input.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Time
    {
        public static float time { get; internal set; }

        public static float deltaTime
        {
            get { return 0.02f; }
        }
    }

    public static class Random
    {
        static System.Random _Random = new System.Random();

        public static int seed
        {
            set { _Random = new System.Random(value); }
        }

        public static int Range(int min, int max)
        {
            return max <= min ? min : _Random.Next(min, max);
        }

        public static float Range(float min, float max)
        {
            // NextDouble stays below 1, so max is never returned, while Unity's float Range can
            // return it.
            return min + (float)(_Random.NextDouble() * (max - min));
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            System.Console.Error.WriteLine(message);
        }

        public static void LogFormat(string format, params object[] args)
        {
            System.Console.Error.WriteLine(format, args);
        }
    }

    public static class Application
    {
        // The host may point it elsewhere; tests use a temporary folder
        public static string persistentDataPath { get; set; } = ".";

        public static void LoadLevel(string name)
        {
            Engine.RequestScene(name);
        }

        public static void Quit()
        {
            Engine.QuitRequested = true;
        }
    }

    // Keys held and pressed on this step, as the host feeds them
    public static class Input
    {
        internal static HashSet<KeyCode> Held = new HashSet<KeyCode>();
        internal static HashSet<KeyCode> Pressed = new HashSet<KeyCode>();

        public static float GetAxis(string axisName)
        {
            // The axis name is ignored and, unlike Unity's smoothed keyboard axes, the value jumps
            // straight to -1, 0 or 1.
            return (Held.Contains(KeyCode.RightArrow) ? 1f : 0f) - (Held.Contains(KeyCode.LeftArrow) ? 1f : 0f);
        }

        public static bool GetButton(string buttonName)
        {
            return Held.Contains(buttonName == "Fire1" ? KeyCode.LeftControl : KeyCode.Escape);
        }

        public static bool GetKeyDown(KeyCode key)
        {
            return Pressed.Contains(key);
        }

        public static bool anyKeyDown
        {
            get { return Pressed.Count > 0; }
        }
    }
}
