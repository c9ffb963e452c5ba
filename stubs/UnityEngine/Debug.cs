// Stand-in for UnityEngine.Debug: log lines go to Engine.Output with the game time; drawing calls do nothing.
using System;

namespace UnityEngine
{
    public static class Debug
    {
        private static void Write(string prefix, object message)
            => Engine.Output?.Invoke($"[{Time.time,7:0.00}] {prefix}{message}");

        public static void Log(object message) => Write("", message);

        public static void Log(object message, Object context) => Write("", message);

        public static void LogWarning(object message) => Write("Warning: ", message);

        public static void LogWarning(object message, Object context) => Write("Warning: ", message);

        public static void LogError(object message) => Write("Error: ", message);

        public static void LogError(object message, Object context) => Write("Error: ", message);

        public static void LogException(Exception exception) => Write("Exception: ", exception);

        /// <summary>
        /// All three DrawRay overloads do nothing here, whereas Unity draws the ray as a line in
        /// the Scene view.
        /// </summary>
        public static void DrawRay(Vector3 start, Vector3 dir)
        {
        }

        public static void DrawRay(Vector3 start, Vector3 dir, Color color)
        {
        }

        public static void DrawRay(Vector3 start, Vector3 dir, Color color, float duration)
        {
        }

    }
}
