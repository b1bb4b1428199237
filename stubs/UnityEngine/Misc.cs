// Stand-in for UnityEngine's Debug (printed to the console), Random, Time (simulated clock), Application and Gizmos (no renderer).
using System;

namespace UnityEngine
{
    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message == null ? "Null" : message.ToString());

        public static void LogWarning(object message) => Log("Warning: " + message);

        public static void LogError(object message) => Log("Error: " + message);
    }

    public static class Random
    {
        static System.Random generator = new System.Random();

        public static void InitState(int seed)
        {
            generator = new System.Random(seed);
        }

        // 0..1, both ends included
        public static float value => (float)((double)generator.Next() / (int.MaxValue - 1));

        // max excluded
        public static int Range(int min, int max) => max <= min ? min : generator.Next(min, max);

        // max included
        public static float Range(float min, float max) => min + value * (max - min);
    }

    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; } = Simulation.frameTime;
    }

    public static class Application
    {
        /// <summary>
        /// This is fixed at true here, while in Unity it is false in the editor outside play mode.
        /// </summary>
        public static bool isPlaying => true;
    }

    public static class Gizmos
    {
        public static Color color { get; set; }

        public static void DrawLine(Vector3 from, Vector3 to)
        {
        }
    }
}
