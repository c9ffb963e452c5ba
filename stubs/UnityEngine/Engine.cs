// Stand-in engine core, not part of Unity's API: the object registry, the lifecycle messages
// (Awake, OnEnable, Start, Update, FixedUpdate, LateUpdate, OnDisable, OnDestroy), Invoke,
// coroutines, end-of-frame destruction and the frame loop. The player program and tests call
// Engine.Step() to run one frame and Engine.Reset() to start over.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        private sealed class State
        {
            public bool awoken;
            public bool started;
            public bool enabledCalled;
        }

        private sealed class InvokeEntry
        {
            public MonoBehaviour target;
            public string method;
            public float due;
        }

        private sealed class Running
        {
            public Coroutine coroutine;
            public readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
            public object waitingOn;
            public float resumeAt;
            public int frame;
        }

        private static readonly List<GameObject> objects = new List<GameObject>();
        private static readonly Dictionary<Component, State> states = new Dictionary<Component, State>();
        private static readonly List<InvokeEntry> invokes = new List<InvokeEntry>();
        private static readonly List<Running> coroutines = new List<Running>();
        private static readonly List<(Object target, float due)> destroys = new List<(Object, float)>();
        private static readonly List<Component> pendingAwake = new List<Component>();
        private static readonly Dictionary<(Type, string), MethodInfo> messageCache = new Dictionary<(Type, string), MethodInfo>();
        private static int deferDepth;
        private static float fixedAccumulator;

        /// <summary>Set while the Resources loader builds a prefab asset: new GameObjects are then assets, not scene objects.</summary>
        internal static bool CreatingAsset;

        /// <summary>Game seconds one frame lasts (60 frames a second).</summary>
        public static float FrameTime = 1f / 60f;

        /// <summary>Every exception a game script threw inside a message, Invoke or coroutine (Unity logs them and goes on).</summary>
        public static readonly List<Exception> Exceptions = new List<Exception>();

        /// <summary>Where Debug.Log and print write; the default prints to standard output with the game time.</summary>
        public static Action<string> Output = line => Console.WriteLine(line);

        /// <summary>Run once per frame after Update: tweens, text animators and other frame-driven stand-ins.</summary>
        public static event Action FrameUpdate;

        /// <summary>Run once per physics step after FixedUpdate (2D physics).</summary>
        public static event Action PhysicsStep;

        /// <summary>Run when the engine is reset, so that each stand-in clears its own state.</summary>
        public static event Action Resetting;

        /// <summary>Run at the very end of a frame (input edges are cleared here).</summary>
        public static event Action FrameEnd;

        internal static IEnumerable<GameObject> SceneObjects() => objects.Where(o => !o.isDestroyed).ToArray();

        internal static void Register(GameObject go)
        {
            go.sceneBuildIndex = SceneManagement.SceneManager.activeSceneIndex;
            objects.Add(go);
        }

        /// <summary>Holds back Awake and OnEnable until the matching EndDefer, as Unity does while it loads a scene or clones a prefab.</summary>
        public static void BeginDefer() => deferDepth++;

        public static void EndDefer()
        {
            if (--deferDepth > 0)
            {
                return;
            }
            Component[] pending = pendingAwake.ToArray();
            pendingAwake.Clear();
            foreach (Component component in pending)
            {
                if (!component.isDestroyed && component.gameObject.activeInHierarchy)
                {
                    Wake(component);
                }
            }
        }

        internal static void ComponentAdded(Component component)
        {
            if (component.gameObject.isAsset)
            {
                return;
            }
            states[component] = new State();
            if (deferDepth > 0)
            {
                pendingAwake.Add(component);
            }
            else if (component.gameObject.activeInHierarchy)
            {
                Wake(component);
            }
        }

        private static bool IsEnabled(Component c) => !(c is Behaviour b) || b.enabled;

        private static void Wake(Component component)
        {
            if (!states.TryGetValue(component, out State state))
            {
                return;
            }
            if (!state.awoken)
            {
                state.awoken = true;
                CallMessage(component, "Awake", null);
            }
            if (!state.enabledCalled && IsEnabled(component) && !component.isDestroyed && component.gameObject.activeInHierarchy)
            {
                state.enabledCalled = true;
                CallMessage(component, "OnEnable", null);
            }
        }

        private static IEnumerable<GameObject> Hierarchy(GameObject go)
        {
            yield return go;
            foreach (Transform child in go.transform.children.ToArray())
            {
                foreach (GameObject g in Hierarchy(child.gameObject))
                {
                    yield return g;
                }
            }
        }

        internal static void Activate(GameObject go)
        {
            if (deferDepth > 0)
            {
                return;
            }
            foreach (GameObject g in Hierarchy(go).ToArray())
            {
                if (!g.activeInHierarchy)
                {
                    continue;
                }
                foreach (Component c in g.components.ToArray())
                {
                    if (!c.isDestroyed && g.activeInHierarchy)
                    {
                        Wake(c);
                    }
                }
            }
        }

        internal static void Deactivate(GameObject go)
        {
            foreach (GameObject g in Hierarchy(go).ToArray())
            {
                foreach (Component c in g.components.ToArray())
                {
                    Disable(c);
                    if (c is MonoBehaviour mb)
                    {
                        StopCoroutine(mb, null, null);
                    }
                }
            }
        }

        private static void Disable(Component c)
        {
            if (states.TryGetValue(c, out State state) && state.enabledCalled)
            {
                state.enabledCalled = false;
                CallMessage(c, "OnDisable", null);
            }
        }

        internal static void EnabledChanged(Behaviour b)
        {
            if (b.gameObject == null || !b.gameObject.activeInHierarchy || deferDepth > 0)
            {
                return;
            }
            if (b.enabled)
            {
                Wake(b);
            }
            else
            {
                Disable(b);
            }
        }

        internal static MethodInfo FindMessage(Type type, string name)
        {
            if (messageCache.TryGetValue((type, name), out MethodInfo cached))
            {
                return cached;
            }
            MethodInfo found = null;
            for (Type t = type; t != null && found == null; t = t.BaseType)
            {
                found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .Where(m => m.Name == name && m.GetParameters().Length <= 1 && !m.IsGenericMethodDefinition)
                    .OrderByDescending(m => m.GetParameters().Length)
                    .FirstOrDefault();
            }
            messageCache[(type, name)] = found;
            return found;
        }

        /// <summary>Sends a message as Unity does: the most derived method of that name, private ones included; an IEnumerator result runs as a coroutine.</summary>
        public static object CallMessage(Component target, string name, object argument)
        {
            MethodInfo method = FindMessage(target.GetType(), name);
            if (method == null)
            {
                return null;
            }
            object[] args = method.GetParameters().Length == 1 ? new[] { argument } : null;
            object result = Run(() => method.Invoke(target, args));
            if (result is IEnumerator routine && target is MonoBehaviour mb)
            {
                StartCoroutine(mb, routine);
            }
            return result;
        }

        private static object Run(Func<object> action)
        {
            try
            {
                return action();
            }
            catch (Exception e)
            {
                Exception inner = e is TargetInvocationException && e.InnerException != null ? e.InnerException : e;
                Exceptions.Add(inner);
                Debug.LogException(inner);
                return null;
            }
        }

        internal static void AddInvoke(MonoBehaviour target, string method, float time)
            => invokes.Add(new InvokeEntry { target = target, method = method, due = Time.time + time });

        internal static void CancelInvoke(MonoBehaviour target, string method)
            => invokes.RemoveAll(i => i.target == (object)target && (method == null || i.method == method));

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine == null)
            {
                return null;
            }
            if (owner.gameObject == null || !owner.gameObject.activeInHierarchy)
            {
                Debug.LogError($"Coroutine couldn't be started because the game object '{owner.name}' is inactive!");
                return null;
            }
            var running = new Running { coroutine = new Coroutine(owner, routine) };
            running.stack.Push(routine);
            coroutines.Add(running);
            Advance(running);
            return running.coroutine;
        }

        internal static void StopCoroutine(MonoBehaviour owner, Coroutine coroutine, IEnumerator routine)
        {
            foreach (Running r in coroutines.ToArray())
            {
                if (r.coroutine.owner == (object)owner && (coroutine == null || r.coroutine == coroutine)
                    && (routine == null || r.coroutine.routine == routine))
                {
                    Finish(r);
                }
            }
        }

        private static void Finish(Running r)
        {
            r.coroutine.finished = true;
            coroutines.Remove(r);
        }

        private static bool Ready(Running r, bool fixedStep)
        {
            switch (r.waitingOn)
            {
                case WaitForFixedUpdate _:
                    return fixedStep;
                case Coroutine c:
                    return c.finished;
                // A WaitForSeconds wait is also checked in the fixed-step pass, so it can resume
                // within FixedUpdate's coroutine run; Unity resumes it only after Update.
                case WaitForSeconds _:
                    return Time.time >= r.resumeAt;
                default:
                    return !fixedStep && r.frame < Time.frameCount;
            }
        }

        private static void Advance(Running r)
        {
            while (r.stack.Count > 0)
            {
                if (r.coroutine.owner.isDestroyed)
                {
                    Finish(r);
                    return;
                }
                IEnumerator top = r.stack.Peek();
                bool moved = false;
                bool failed = true;
                try
                {
                    moved = top.MoveNext();
                    failed = false;
                }
                catch (Exception e)
                {
                    Exceptions.Add(e);
                    Debug.LogException(e);
                }
                if (failed)
                {
                    Finish(r);
                    return;
                }
                if (!moved)
                {
                    r.stack.Pop();
                    continue;
                }
                object current = top.Current;
                if (current is IEnumerator nested)
                {
                    r.stack.Push(nested);
                    continue;
                }
                r.waitingOn = current;
                r.frame = Time.frameCount;
                if (current is WaitForSeconds wait)
                {
                    r.resumeAt = Time.time + wait.seconds;
                }
                return;
            }
            Finish(r);
        }

        private static void RunCoroutines(bool fixedStep)
        {
            foreach (Running r in coroutines.ToArray())
            {
                if (coroutines.Contains(r) && Ready(r, fixedStep))
                {
                    Advance(r);
                }
            }
        }

        internal static void ScheduleDestroy(Object target, float delay)
        {
            // Destroying a prefab asset, or a component on one, is silently skipped here; Unity
            // also refuses it, but logs an error saying that destroying assets is not permitted.
            if (target is GameObject go && go.isAsset || target is Component c && c.gameObject != null && c.gameObject.isAsset)
            {
                return;
            }
            destroys.Add((target, Time.time + delay));
        }

        internal static void DestroyNow(Object target)
        {
            if (target == null)
            {
                return;
            }
            if (target is GameObject go)
            {
                go.transform.parent?.children.Remove(go.transform);
                DestroyTree(go);
            }
            else if (target is Component component)
            {
                DestroyComponent(component);
            }
            else
            {
                target.isDestroyed = true;
            }
        }

        private static void DestroyTree(GameObject go)
        {
            if (go.activeInHierarchy)
            {
                foreach (Component c in go.components.ToArray())
                {
                    Disable(c);
                }
            }
            foreach (Transform child in go.transform.children.ToArray())
            {
                DestroyTree(child.gameObject);
            }
            foreach (Component c in go.components.ToArray())
            {
                DestroyComponent(c);
            }
            go.isDestroyed = true;
            objects.Remove(go);
        }

        private static void DestroyComponent(Component c)
        {
            if (c.isDestroyed)
            {
                return;
            }
            Disable(c);
            if (states.TryGetValue(c, out State state) && state.awoken)
            {
                CallMessage(c, "OnDestroy", null);
            }
            states.Remove(c);
            if (c is MonoBehaviour mb)
            {
                StopCoroutine(mb, null, null);
                CancelInvoke(mb, null);
            }
            c.isDestroyed = true;
            // A Transform passed to Destroy on its own is marked destroyed but stays on its
            // object, whereas Unity refuses to destroy a Transform and logs an error.
            if (!(c is Transform))
            {
                c.gameObject.components.Remove(c);
            }
        }

        private static IEnumerable<Component> Live()
        {
            foreach (GameObject go in objects.ToArray())
            {
                if (!go.activeInHierarchy)
                {
                    continue;
                }
                foreach (Component c in go.components.ToArray())
                {
                    if (!c.isDestroyed && IsEnabled(c) && states.TryGetValue(c, out State s) && s.awoken && go.activeInHierarchy)
                    {
                        yield return c;
                    }
                }
            }
        }

        private static void Broadcast(string message, bool startedOnly)
        {
            foreach (Component c in Live())
            {
                if ((!startedOnly || states[c].started) && FindMessage(c.GetType(), message) != null)
                {
                    CallMessage(c, message, null);
                }
            }
        }

        /// <summary>Runs one frame: Start, FixedUpdate with physics, Update, Invoke, coroutines, tweens, LateUpdate, destruction, scene loads.</summary>
        public static void Step()
        {
            // Every frame advances game time by exactly FrameTime, so after n frames Time.time is
            // n times FrameTime; in Unity deltaTime follows the real time each frame took.
            Time.BeginFrame(FrameTime);
            foreach (Component c in Live().ToArray())
            {
                if (states.TryGetValue(c, out State s) && !s.started)
                {
                    s.started = true;
                    CallMessage(c, "Start", null);
                }
            }
            fixedAccumulator += Time.deltaTime;
            // Unlike Unity, no maximum delta time caps how many fixed steps one frame runs. For
            // example, with FrameTime at 1/60 and a fixed step of 0.02, the first frame leaves
            // about 0.0167 in the accumulator and runs no step. The second frame reaches about
            // 0.0333 and runs one, leaving about 0.0133. The 1e-6 slack lets an accumulator that
            // float drift leaves just below the step still count as a full step.
            while (fixedAccumulator >= Time.fixedDeltaTime - 1e-6f && Time.fixedDeltaTime > 0f)
            {
                fixedAccumulator -= Time.fixedDeltaTime;
                Time.inFixedStep = true;
                Time.AdvanceFixed();
                Broadcast("FixedUpdate", true);
                PhysicsStep?.Invoke();
                RunCoroutines(true);
                Time.inFixedStep = false;
            }
            Broadcast("Update", true);
            foreach (InvokeEntry entry in invokes.ToArray())
            {
                if (!invokes.Contains(entry) || Time.time < entry.due)
                {
                    continue;
                }
                invokes.Remove(entry);
                if (entry.target.isDestroyed)
                {
                    continue;
                }
                MethodInfo method = FindMessage(entry.target.GetType(), entry.method);
                if (method != null)
                {
                    Run(() => method.Invoke(entry.target, null));
                }
            }
            RunCoroutines(false);
            FrameUpdate?.Invoke();
            Broadcast("LateUpdate", true);
            foreach (var d in destroys.ToArray())
            {
                if (Time.time >= d.due)
                {
                    destroys.Remove(d);
                    DestroyNow(d.target);
                }
            }
            SceneManagement.SceneManager.LoadPending();
            FrameEnd?.Invoke();
        }

        /// <summary>Runs frames until the given game seconds have passed.</summary>
        public static void Run(float seconds)
        {
            int frames = Mathf.CeilToInt(seconds / FrameTime - 1e-4f);
            for (int i = 0; i < frames; i++)
            {
                Step();
            }
        }

        /// <summary>Destroys every object without messages and clears time, input, scenes and the stand-ins' state.</summary>
        public static void Reset()
        {
            foreach (GameObject go in objects)
            {
                go.isDestroyed = true;
                go.components.ForEach(c => c.isDestroyed = true);
            }
            objects.Clear();
            states.Clear();
            invokes.Clear();
            coroutines.Clear();
            destroys.Clear();
            pendingAwake.Clear();
            Exceptions.Clear();
            deferDepth = 0;
            fixedAccumulator = 0f;
            CreatingAsset = false;
            Time.ResetClock();
            Resetting?.Invoke();
        }

        internal static void UnloadScene()
        {
            foreach (GameObject go in objects.ToArray())
            {
                if (!go.isDestroyed && go.transform.parent == null && !go.keptOnLoad)
                {
                    DestroyNow(go);
                }
            }
        }
    }
}
