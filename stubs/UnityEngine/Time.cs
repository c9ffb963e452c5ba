// Stand-in for UnityEngine.Time (game time advanced by Engine.Step) and the coroutine yield
// instructions.
using System;

namespace UnityEngine
{
    public static class Time
    {
        private static float frameDelta;
        private static float unscaledDelta;
        internal static bool inFixedStep;

        public static float timeScale { get; set; } = 1f;

        /// <summary>
        /// Inside a fixed step Unity returns fixedTime here; this stub still returns the frame
        /// clock.
        /// </summary>
        public static float time { get; private set; }

        public static float unscaledTime { get; private set; }

        public static float fixedTime { get; private set; }

        public static int frameCount { get; private set; }

        public static float fixedDeltaTime { get; set; } = 0.02f;

        public static float deltaTime => inFixedStep ? fixedDeltaTime : frameDelta;

        public static float unscaledDeltaTime => unscaledDelta;

        internal static void BeginFrame(float frame)
        {
            frameCount++;
            unscaledDelta = frame;
            frameDelta = frame * timeScale;
            unscaledTime += frame;
            time += frameDelta;
        }

        internal static void AdvanceFixed() => fixedTime += fixedDeltaTime;

        internal static void ResetClock()
        {
            time = unscaledTime = fixedTime = 0f;
            frameDelta = unscaledDelta = 0f;
            frameCount = 0;
            timeScale = 1f;
            inFixedStep = false;
        }
    }

    public class YieldInstruction
    {
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public sealed class WaitForFixedUpdate : YieldInstruction
    {
    }

    public abstract class CustomYieldInstruction : System.Collections.IEnumerator
    {
        public abstract bool keepWaiting { get; }

        public object Current => null;

        public bool MoveNext() => keepWaiting;

        public void Reset()
        {
        }
    }

    public class WaitForSecondsRealtime : CustomYieldInstruction
    {
        public float waitTime { get; set; }

        /// <summary>
        /// Fixed at construction, so a later waitTime change does nothing here, unlike Unity.
        /// </summary>
        private readonly float until;

        public WaitForSecondsRealtime(float time)
        {
            waitTime = time;
            until = Time.unscaledTime + time;
        }

        public override bool keepWaiting => Time.unscaledTime < until;
    }
}
