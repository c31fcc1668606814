// Stand-in for Unity's small services: Time, Debug, Screen, SystemInfo, LayerMask, AnimationCurve.
using System;

namespace UnityEngine
{
    // Simulated time: each EngineHost.Step is one frame of EngineHost.FrameTime unscaled seconds.
    public static class Time
    {
        public static float timeScale = 1f;
        public static float deltaTime { get; private set; }
        public static float unscaledDeltaTime { get; private set; }
        public static float time { get; private set; }
        public static float unscaledTime { get; private set; }
        public static float realtimeSinceStartup { get { return unscaledTime; } }
        public static int frameCount { get; private set; }

        internal static void Advance(float frame)
        {
            frameCount++;
            unscaledDeltaTime = frame;
            deltaTime = frame * timeScale;
            unscaledTime += frame;
            time += deltaTime;
        }
        internal static void Reset() { timeScale = 1f; deltaTime = unscaledDeltaTime = time = unscaledTime = 0f; frameCount = 0; }
    }

    // Log lines go to the standard error stream (the player's log), apart from the program's own output.
    public static class Debug
    {
        public static void Log(object message) { Console.Error.WriteLine(message); }
        public static void LogWarning(object message) { Console.Error.WriteLine("Warning: " + message); }
        public static void LogError(object message) { Console.Error.WriteLine("Error: " + message); }
        public static void LogException(Exception exception) { Console.Error.WriteLine("Exception: " + exception); }
        /// <summary>
        /// Break does nothing here, whereas Unity pauses the editor; DrawRay below draws nothing
        /// either.
        /// </summary>
        public static void Break() { }
        public static void DrawRay(Vector3 start, Vector3 dir, Color color = default(Color), float duration = 0f) { }
    }

    public static class Screen
    {
        public static int width = 1280;
        public static int height = 720;
    }

    public static class SystemInfo
    {
        public static string deviceUniqueIdentifier { get { return EngineHost.DeviceUniqueIdentifier; } }
    }

    public struct LayerMask
    {
        public int value;
        public static implicit operator int(LayerMask mask) { return mask.value; }
        public static implicit operator LayerMask(int intVal) { return new LayerMask { value = intVal }; }
    }

    public class AnimationCurve { }
}
