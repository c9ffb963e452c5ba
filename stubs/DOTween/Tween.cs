// Stand-in for DOTween's core (DG.Tweening): Tween, Tweener, Sequence, Ease, LoopType, TweenCallback
// and the DOTween class. Tweens run in the engine's frame loop (Engine.FrameUpdate): delay, ease,
// loops (Restart, Yoyo; -1 for ever), OnUpdate, OnComplete, independent (unscaled) update, Kill.
// A tween whose target object is destroyed stops silently.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    /// <summary>
    /// DOTween also has LoopType.Incremental, which this stub does not define.
    /// </summary>
    public enum LoopType
    {
        Restart = 0,
        Yoyo = 1,
    }

    public abstract class Tween
    {
        internal const float Epsilon = 1e-4f;

        internal object target;
        internal float duration;
        internal float delay;
        internal int loops = 1;
        internal LoopType loopType;
        internal Ease easeType = Ease.OutQuad;
        internal bool isIndependentUpdate;
        /// <summary>
        /// Only OnUpdate and OnComplete callbacks are kept in this stub. DOTween also offers
        /// OnStart, OnPlay, OnStepComplete, OnKill and others.
        /// </summary>
        internal TweenCallback onUpdate;
        internal TweenCallback onComplete;
        internal bool active = true;
        internal bool isComplete;
        internal Sequence sequenceParent;
        private bool startupDone;
        private float elapsedDelay;
        private float elapsed;

        internal float FullDuration => loops < 0 ? float.PositiveInfinity : duration * loops;

        /// <summary>Called once, the first time the tween is applied (after its delay): read start values here.</summary>
        internal virtual void Startup()
        {
        }

        /// <summary>Applies the tween inside one cycle, sweeping its local time from `from` to `to`.</summary>
        internal abstract void ApplyCycle(float from, float to);

        internal virtual bool TargetDestroyed() => target is UnityEngine.Object o && o == null;

        /// <summary>Advances a top-level tween by dt seconds of its own clock.</summary>
        internal void Advance(float dt)
        {
            if (elapsedDelay < delay)
            {
                elapsedDelay += dt;
                if (elapsedDelay < delay)
                {
                    return;
                }
                dt = elapsedDelay - delay;
            }
            Goto(elapsed + dt);
        }

        private int CycleOf(float t)
        {
            if (duration <= 0f)
            {
                return 0;
            }
            int cycle = (int)Math.Floor(t / duration);
            return loops >= 0 ? Math.Min(cycle, loops - 1) : cycle;
        }

        private void Sweep(int cycle, float from, float to)
        {
            if (loopType == LoopType.Yoyo && cycle % 2 == 1)
            {
                ApplyCycle(duration - from, duration - to);
            }
            else
            {
                ApplyCycle(from, to);
            }
        }

        /// <summary>Moves the tween to `time` seconds from its start (all loops counted), firing OnUpdate and OnComplete.</summary>
        internal void Goto(float time)
        {
            if (!startupDone)
            {
                startupDone = true;
                Startup();
            }
            bool finished = loops >= 0 && time >= FullDuration - Epsilon;
            time = finished ? FullDuration : Math.Max(0f, time);
            float previous = elapsed;
            elapsed = time;
            if (duration <= 0f)
            {
                ApplyCycle(0f, 0f);
            }
            else
            {
                int fromCycle = CycleOf(previous), toCycle = CycleOf(time);
                float fromLocal = previous - fromCycle * duration;
                if (toCycle < fromCycle)
                {
                    fromLocal = duration;
                    fromCycle = toCycle;
                }
                for (int cycle = fromCycle; cycle < toCycle; cycle++)
                {
                    Sweep(cycle, fromLocal, duration);
                    if (loopType != LoopType.Yoyo)
                    {
                        ApplyCycle(duration, 0f);
                    }
                    fromLocal = 0f;
                }
                Sweep(toCycle, fromLocal, time - toCycle * duration);
            }
            bool completing = finished && !isComplete;
            isComplete = finished;
            onUpdate?.Invoke();
            if (completing)
            {
                onComplete?.Invoke();
            }
        }

        /// <summary>Eased 0..1 progress at `time` seconds into one cycle.</summary>
        internal float Progress(float time) => duration <= 0f ? 1f : EaseManager.Evaluate(easeType, Mathf.Clamp(time, 0f, duration) / duration);
    }

    public abstract class Tweener : Tween
    {
    }

    /// <summary>A tween of one value between the start read at startup and an end value.</summary>
    internal sealed class ValueTweener<T> : Tweener
    {
        private readonly Func<T> getter;
        private readonly Action<T> setter;
        private readonly Func<T, T, float, T> evaluate;
        private readonly T endValue;
        private T startValue;

        public ValueTweener(object target, Func<T> getter, Action<T> setter, T endValue, float duration, Func<T, T, float, T> evaluate)
        {
            this.target = target;
            this.getter = getter;
            this.setter = setter;
            this.endValue = endValue;
            this.duration = duration;
            this.evaluate = evaluate;
        }

        internal override void Startup() => startValue = getter();

        internal override void ApplyCycle(float from, float to)
        {
            if (!TargetDestroyed())
            {
                setter(evaluate(startValue, endValue, Progress(to)));
            }
        }
    }

    public sealed class Sequence : Tween
    {
        private readonly List<(Tween tween, float at)> children = new List<(Tween, float)>();

        internal void Add(Tween tween, float at)
        {
            DOTween.Remove(tween);
            tween.sequenceParent = this;
            at += tween.delay;
            tween.delay = 0f;
            if (tween.loops < 0)
            {
                tween.loops = 1;
            }
            children.Add((tween, at));
            duration = Math.Max(duration, at + tween.FullDuration);
        }

        internal override bool TargetDestroyed()
        {
            foreach (var child in children)
            {
                if (child.tween.TargetDestroyed())
                {
                    return true;
                }
            }
            return base.TargetDestroyed();
        }

        /// <summary>
        /// Local time goes straight to the children with no easing, so a Sequence always runs
        /// linearly here. In DOTween, an ease set on a Sequence shapes its whole timeline.
        /// </summary>
        internal override void ApplyCycle(float from, float to)
        {
            float low = Math.Min(from, to), high = Math.Max(from, to);
            for (int i = 0; i < children.Count; i++)
            {
                var (tween, at) = children[to >= from ? i : children.Count - 1 - i];
                if (at <= high && at + tween.FullDuration >= low && active)
                {
                    tween.Goto(to - at);
                }
            }
        }
    }

    public static class DOTween
    {
        private static readonly List<Tween> tweens = new List<Tween>();

        static DOTween()
        {
            Engine.FrameUpdate += Update;
            Engine.Resetting += () =>
            {
                foreach (Tween tween in tweens)
                {
                    tween.active = false;
                }
                tweens.Clear();
            };
        }

        public static Sequence Sequence() => Add(new Sequence());

        internal static T Add<T>(T tween) where T : Tween
        {
            tweens.Add(tween);
            return tween;
        }

        internal static void Remove(Tween tween) => tweens.Remove(tween);

        internal static int KillTarget(object target, bool complete)
        {
            int count = 0;
            foreach (Tween tween in tweens.ToArray())
            {
                if (ReferenceEquals(tween.target, target) && tween.active)
                {
                    tween.Kill(complete);
                    count++;
                }
            }
            return count;
        }

        private static void Update()
        {
            foreach (Tween tween in tweens.ToArray())
            {
                if (!tween.active)
                {
                    continue;
                }
                if (tween.TargetDestroyed())
                {
                    tween.active = false;
                    tweens.Remove(tween);
                    continue;
                }
                try
                {
                    // The frame delta is used as it is. DOTween also multiplies it by the global
                    // DOTween.timeScale and by each tween's own timeScale, neither of which this
                    // stub has.
                    tween.Advance(tween.isIndependentUpdate ? Time.unscaledDeltaTime : Time.deltaTime);
                }
                catch (Exception e)
                {
                    Engine.Exceptions.Add(e);
                    Debug.LogException(e);
                }
                if (tween.isComplete)
                {
                    tween.active = false;
                    tweens.Remove(tween);
                }
            }
        }
    }
}
