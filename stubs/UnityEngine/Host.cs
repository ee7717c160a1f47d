// Stand-in for the Unity engine, written from what these scripts call: time, input, chance, the
// screen, the application and the console.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum KeyCode { LeftShift }

    public static class Time
    {
        public static float timeScale = 1;

        // A fixed frame of 0.02 s, times timeScale.
        public static float deltaTime { get { return 0.02f * timeScale; } }
        public static float time { get; internal set; }
    }

    // Held and pressed by the start.
    public static class Input
    {
        internal static readonly Dictionary<string, float> held = new Dictionary<string, float>();
        internal static readonly HashSet<string> down = new HashSet<string>();

        public static float GetAxis(string name)
        {
            float value;
            return held.TryGetValue(name, out value) ? value : 0;
        }

        public static bool GetButton(string name)
        {
            return held.ContainsKey(name) || down.Contains(name);
        }

        public static bool GetButtonDown(string name)
        {
            return down.Contains(name);
        }

        public static bool GetKey(KeyCode key)
        {
            return GetButton(key.ToString());
        }

        public static bool GetKeyDown(string name)
        {
            return down.Contains(name);
        }
    }

    public static class Random
    {
        static System.Random random = new System.Random();

        public static void InitState(int seed)
        {
            random = new System.Random(seed);
        }

        // The maximum is left out.
        public static int Range(int min, int max)
        {
            return max > min ? random.Next(min, max) : min;
        }

        // Both ends are in.
        public static float Range(float min, float max)
        {
            return min + (max - min) * random.Next(16777217) / 16777216f;
        }
    }

    public static class Screen
    {
        public static int width { get { return 1024; } }
        public static int height { get { return 768; } }
    }

    public static class Application
    {
        public static bool isEditor { get { return false; } }

        // Done at the end of the frame.
        public static void LoadLevel(int index)
        {
            Engine.next = index;
        }

        public static void Quit()
        {
            Engine.quit = true;
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }

        public static void LogError(object message)
        {
            Console.Error.WriteLine(message);
        }
    }
}
