// Stand-in for UnityEngine.Animator, AnimatorStateInfo, AnimatorClipInfo, RuntimeAnimatorController
// and AnimationClip. Nothing is drawn: each layer holds its current state, whose normalizedTime runs
// on scaled game time over the state's length (the controller's, or a placeholder of 1 second).
// No animation events are fired.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class AnimationClip : Object
    {
        [SerializeField] private float m_Length = 1f;

        public float frameRate = 60f;

        public float length => m_Length;

        internal static AnimationClip Placeholder(string name, float length)
            => new AnimationClip { name = name, m_Length = length > 0f ? length : 1f };
    }

    /// <summary>An animator controller asset: its state names (the first is the default state) and their lengths in seconds.</summary>
    public class RuntimeAnimatorController : Object
    {
        [SerializeField] private string[] states = new string[0];
        [SerializeField] private float[] lengths = new float[0];

        internal string DefaultState => states != null && states.Length > 0 ? states[0] : null;

        internal float LengthOf(string state)
        {
            int index = states == null ? -1 : Array.IndexOf(states, state);
            return index >= 0 && lengths != null && index < lengths.Length && lengths[index] > 0f ? lengths[index] : 1f;
        }
    }

    public struct AnimatorStateInfo
    {
        private readonly string state;

        internal AnimatorStateInfo(string state, float normalizedTime, float length)
        {
            this.state = state;
            this.normalizedTime = normalizedTime;
            this.length = length;
        }

        public float normalizedTime { get; }

        public float length { get; }

        /// <summary>True for the state's name or its "Layer.State" path.</summary>
        public bool IsName(string name)
            => state != null && name != null && (name == state || name.EndsWith("." + state, StringComparison.Ordinal));
    }

    public struct AnimatorClipInfo
    {
        public AnimationClip clip { get; internal set; }

        public float weight { get; internal set; }
    }

    public class Animator : Behaviour
    {
        private sealed class Layer
        {
            public string state;
            public float normalizedTime;
            public AnimationClip clip;
        }

        private static readonly List<Animator> animators = new List<Animator>();

        [SerializeField] private RuntimeAnimatorController controller;

        public float speed = 1f;

        [NonSerialized] private readonly List<Layer> layers = new List<Layer>();
        [NonSerialized] private readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();

        static Animator()
        {
            Engine.FrameUpdate += AdvanceAll;
            Engine.Resetting += animators.Clear;
        }

        public Animator()
        {
            animators.Add(this);
        }

        /// <summary>Assigning another controller starts over from its default state, as Unity does.</summary>
        public RuntimeAnimatorController runtimeAnimatorController
        {
            get => controller;
            set
            {
                if (ReferenceEquals(controller, value))
                {
                    return;
                }
                controller = value;
                Rebind();
            }
        }

        public void Rebind()
        {
            layers.Clear();
            bools.Clear();
        }

        /// <summary>Enters the state at normalizedTime; without a time, a state that is already current goes on and another starts at 0.</summary>
        public void Play(string stateName, int layer = -1, float normalizedTime = float.NegativeInfinity)
        {
            Layer l = GetLayer(layer < 0 ? 0 : layer);
            if (float.IsNegativeInfinity(normalizedTime))
            {
                if (l.state == stateName)
                {
                    return;
                }
                normalizedTime = 0f;
            }
            if (l.state != stateName)
            {
                l.state = stateName;
                l.clip = null;
            }
            l.normalizedTime = normalizedTime;
        }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            Layer l = GetLayer(layerIndex);
            return new AnimatorStateInfo(l.state, l.normalizedTime, l.state == null ? 0f : Length(l.state));
        }

        /// <summary>The placeholder clip of the current state; empty when the layer plays nothing.</summary>
        public AnimatorClipInfo[] GetCurrentAnimatorClipInfo(int layerIndex)
        {
            Layer l = GetLayer(layerIndex);
            if (l.state == null)
            {
                return new AnimatorClipInfo[0];
            }
            l.clip ??= AnimationClip.Placeholder(l.state, Length(l.state));
            return new[] { new AnimatorClipInfo { clip = l.clip, weight = 1f } };
        }

        public void SetBool(string name, bool value) => bools[name] = value;

        public bool GetBool(string name) => bools.TryGetValue(name, out bool value) && value;

        private float Length(string state) => controller != null ? controller.LengthOf(state) : 1f;

        private Layer GetLayer(int index)
        {
            while (layers.Count <= index)
            {
                layers.Add(new Layer { state = layers.Count == 0 && controller != null ? controller.DefaultState : null });
            }
            return layers[index];
        }

        // Unity resets an animator that is disabled or deactivated to its default state.
        private void OnDisable() => Rebind();

        private static void AdvanceAll()
        {
            animators.RemoveAll(a => a.isDestroyed);
            foreach (Animator animator in animators.ToArray())
            {
                if (!animator.isActiveAndEnabled)
                {
                    continue;
                }
                animator.GetLayer(0);
                foreach (Layer l in animator.layers)
                {
                    if (l.state != null)
                    {
                        l.normalizedTime += Time.deltaTime * animator.speed / animator.Length(l.state);
                    }
                }
            }
        }
    }
}
