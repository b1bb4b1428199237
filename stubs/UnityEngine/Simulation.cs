// Stand-in for the Unity player loop: the host registers scene builders and steps simulated frames (no renderer, no input).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.ExceptionServices;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Simulation
    {
        public const float frameTime = 0.02f;
        const double Eps = 1e-4;

        internal sealed class Timer
        {
            internal Object target;
            internal string method;
            internal double due;
        }

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<Timer> invokes = new List<Timer>();
        internal static readonly List<Timer> destroys = new List<Timer>();
        static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static List<Component> awakeBatch;
        static int frame;
        internal static double now;

        public static void RegisterScene(string name, Action builder) => builders[name] = builder;

        // The object and its hierarchy leave the scene: no messages, not found, kept across loads.
        public static void MakePrefab(GameObject go) => go.prefab = true;

        public static List<GameObject> SceneRoots() => objects.FindAll(go => go.transform.parent == null && !go.dontDestroy && !go.prefab);

        public static void Wait(float seconds)
        {
            double end = now + seconds;
            while (now < end - Eps)
            {
                Step();
            }
        }

        /// <summary>
        /// Each frame sends only the Start and Update messages. FixedUpdate and LateUpdate, which
        /// Unity also calls during its player loop, are never sent from here.
        /// </summary>
        public static void Step()
        {
            if (SceneManager.pending != null)
            {
                LoadScene(SceneManager.pending);
            }
            frame++;
            // Every frame lasts exactly frameTime, so now is frame × 0.02. For example, frame 50
            // gives 1.0 s and deltaTime stays 0.02, whereas Unity's deltaTime follows the real
            // length of each frame.
            now = frame * (double)frameTime;
            Time.time = (float)now;
            Time.deltaTime = frameTime;
            foreach (MonoBehaviour b in behaviours.ToArray())
            {
                if (Live(b) && !b.started)
                {
                    b.started = true;
                    // Start is invoked like any other message and its return value is dropped. A
                    // Start declared as IEnumerator therefore never runs its body here, while
                    // Unity runs such a Start as a coroutine.
                    Call(b, "Start");
                }
            }
            foreach (MonoBehaviour b in behaviours.ToArray())
            {
                if (Live(b) && b.started)
                {
                    Call(b, "Update");
                }
            }
            foreach (Coroutine c in coroutines.ToArray())
            {
                var custom = c.waitFor as CustomYieldInstruction;
                bool waiting = c.yieldFrame == frame || c.waitFor is WaitForEndOfFrame || c.waitFor is WaitForSeconds && now < c.resumeAt - Eps;
                if (!c.done && !waiting && !(custom != null && custom.keepWaiting))
                {
                    Advance(c);
                }
            }
            foreach (Timer t in invokes.ToArray())
            {
                if (now >= t.due - Eps && invokes.Remove(t))
                {
                    var b = (MonoBehaviour)t.target;
                    if (b && b.gameObject.activeInHierarchy)
                    {
                        Call(b, t.method, true);
                    }
                }
            }
            foreach (Coroutine c in coroutines.ToArray())
            {
                if (!c.done && c.waitFor is WaitForEndOfFrame)
                {
                    Advance(c);
                }
            }
            foreach (Timer t in destroys.ToArray())
            {
                if (now >= t.due - Eps && destroys.Remove(t))
                {
                    Object.Destroy(t.target);
                }
            }
        }

        static void LoadScene(string name)
        {
            SceneManager.pending = null;
            Action builder;
            if (!builders.TryGetValue(name, out builder))
            {
                Debug.LogError("Scene '" + name + "' couldn't be loaded: no builder is registered for it.");
                return;
            }
            foreach (GameObject go in SceneRoots())
            {
                Object.Destroy(go);
            }
            SceneManager.active = new Scene(name);
            List<Component> outer = BeginAwakeBatch();
            try
            {
                builder();
            }
            finally
            {
                EndAwakeBatch(outer);
            }
            SceneManager.RaiseLoaded();
        }

        static bool Live(MonoBehaviour b) => b && b.awoken && b.enabled && b.gameObject.activeInHierarchy && !b.gameObject.InPrefab;

        // Coroutines stop with their behaviour or once its object is inactive.
        internal static void StopDead() => coroutines.FindAll(c => !c.owner || !c.owner.gameObject.activeInHierarchy).ForEach(Stop);

        internal static void Advance(Coroutine c)
        {
            if (!c.routine.MoveNext() || c.done)
            {
                Stop(c);
                return;
            }
            c.waitFor = c.routine.Current;
            c.yieldFrame = frame;
            var wait = c.waitFor as WaitForSeconds;
            if (wait != null)
            {
                c.resumeAt = now + wait.seconds;
            }
        }

        internal static void Stop(Coroutine c)
        {
            c.done = true;
            coroutines.Remove(c);
        }

        // Awake is held back while a batch is open (scene build, Instantiate) and run when it closes.
        internal static List<Component> BeginAwakeBatch()
        {
            List<Component> outer = awakeBatch;
            awakeBatch = new List<Component>();
            return outer;
        }

        internal static void EndAwakeBatch(List<Component> outer)
        {
            List<Component> batch = awakeBatch;
            awakeBatch = outer;
            foreach (Component c in batch)
            {
                TryAwake(c);
            }
        }

        static void TryAwake(Component c)
        {
            if (awakeBatch != null)
            {
                awakeBatch.Add(c);
            }
            else if (c && !c.awoken && c.gameObject.activeInHierarchy && !c.gameObject.InPrefab)
            {
                c.awoken = true;
                c.Awaken();
            }
        }

        internal static void Attach(GameObject go, Component c)
        {
            c.owner = go;
            go.components.Add(c);
            if (c is MonoBehaviour)
            {
                behaviours.Add((MonoBehaviour)c);
            }
            TryAwake(c);
        }

        // Awakes what has not woken yet in an object that is now active in the hierarchy.
        internal static void Wake(GameObject go)
        {
            if (go.activeInHierarchy && !go.InPrefab)
            {
                Array.ForEach(go.components.ToArray(), TryAwake);
                foreach (Transform child in go.transform)
                {
                    Wake(child.gameObject);
                }
            }
        }

        static MethodInfo Method(Type type, string name)
        {
            MethodInfo m;
            if (!methods.TryGetValue((type, name), out m))
            {
                const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
                for (Type t = type; m == null && t != typeof(MonoBehaviour); t = t.BaseType)
                {
                    m = t.GetMethod(name, flags, null, Type.EmptyTypes, null);
                }
                methods[(type, name)] = m;
            }
            return m;
        }

        // Calls a message by name (first declaration up the base types wins, private ones too).
        internal static void Call(MonoBehaviour b, string name, bool required = false)
        {
            MethodInfo m = Method(b.GetType(), name);
            if (m == null)
            {
                if (required)
                {
                    Debug.LogError("Trying to Invoke method: " + b.GetType().Name + "." + name + " couldn't be called.");
                }
                return;
            }
            try
            {
                m.Invoke(b, null);
            }
            catch (TargetInvocationException e)
            {
                // The message's own exception is rethrown and leaves Step, skipping the rest of
                // the frame. Unity logs an exception from a message and carries on with the other
                // behaviours.
                ExceptionDispatchInfo.Capture(e.InnerException).Throw();
            }
        }
    }
}
