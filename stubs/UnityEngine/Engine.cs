// Stand-in for Unity's player loop: not part of Unity's API. It keeps the simulated clock, runs the
// frames (Start, Update, coroutines, Invoke calls), and remembers every logged exception, so that
// a host program and tests can drive the game's scripts without Unity.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        /// <summary>Every exception logged from Awake, Start, Update, coroutines, Invoke calls and host calls.</summary>
        public static readonly List<Exception> Exceptions = new List<Exception>();

        /// <summary>Fixed frame time, 1/60 s.</summary>
        internal const float DeltaTime = 1f / 60f;

        static long frames;
        static double now;               // exact clock: frames / 60
        // A wait of t seconds is over when the clock is within this of its end (t is a float).
        internal const double Tolerance = 1e-4;
        internal static double NowExact { get { return now; } }
        internal static long Frame { get { return frames; } }

        // Every GameObject created since the last Reset, in creation order.
        internal static readonly List<GameObject> Objects = new List<GameObject>();
        // Components the frame loop or a lookup needs to find quickly: cameras, 2D colliders and
        // behaviours with Update; in creation order.
        internal static readonly List<Component> Tracked = new List<Component>();
        // Behaviours that are awake and wait for their Start.
        internal static readonly List<MonoBehaviour> PendingStart = new List<MonoBehaviour>();
        internal static readonly List<CoroutineState> Coroutines = new List<CoroutineState>();
        internal static readonly List<InvokeCall> Invokes = new List<InvokeCall>();
        // Answers of the outside-service stand-ins, delivered at the next Step.
        static readonly List<Action> later = new List<Action>();
        static readonly List<Action> resetHooks = new List<Action>();

        /// <summary>Forgets every object and pending piece of work, sets the clock to 0, clears the
        /// exceptions, seeds Random, and resets the static state of every stand-in.</summary>
        public static void Reset(int seed = 0)
        {
            // the objects of the old scene count as destroyed (== null), as after a scene change
            foreach (var go in Objects) go.Forget();
            Objects.Clear();
            Tracked.Clear();
            PendingStart.Clear();
            Coroutines.Clear();
            Invokes.Clear();
            later.Clear();
            Exceptions.Clear();
            frames = 0;
            now = 0;
            Random.InitState(seed);
            Application.ResetStandIn();
            Social.ResetStandIn();
            foreach (var hook in resetHooks) hook();
        }

        /// <summary>Lets another stand-in (in another namespace) reset its own static state at Reset.</summary>
        internal static void OnReset(Action hook)
        {
            resetHooks.Add(hook);
        }

        /// <summary>Runs one frame of 1/60 s: Start of newly woken behaviours, the outside services'
        /// pending answers, Update, the coroutines that are due, the Invoke calls that are due.</summary>
        public static void Step()
        {
            frames++;
            now = frames / 60.0;

            RunStarts();
            RunLater();
            RunUpdates();
            ResumeCoroutines();
            RunInvokes();
        }

        /// <summary>Steps frames until that many simulated seconds have passed.</summary>
        public static void Run(float seconds)
        {
            long n = (long)Math.Ceiling(seconds * 60.0 - 1e-6);
            for (long i = 0; i < n; i++) Step();
        }

        /// <summary>Queues a callback of an outside-service stand-in for the next Step (as an SDK
        /// answers asynchronously, on the main thread, in a later frame).</summary>
        internal static void Later(Action action)
        {
            later.Add(action);
        }

        static void RunLater()
        {
            if (later.Count == 0) return;
            var batch = later.ToArray();
            later.Clear();
            foreach (var action in batch)
            {
                try
                {
                    action();
                }
                catch (Exception e)
                {
                    LogException(e);
                }
            }
        }

        // ---- logging ----

        /// <summary>Records an exception (unwrapping reflection wrappers) and writes it to standard error.</summary>
        public static void LogException(Exception e)
        {
            while (e is TargetInvocationException && e.InnerException != null) e = e.InnerException;
            Exceptions.Add(e);
            Console.Error.WriteLine("Exception: " + e);
        }

        internal static void Log(string kind, object message)
        {
            Console.Error.WriteLine((kind.Length > 0 ? kind + ": " : "") + (message == null ? "Null" : message.ToString()));
        }

        // ---- frame phases ----

        static void RunStarts()
        {
            if (PendingStart.Count == 0) return;
            var batch = PendingStart.ToArray();
            foreach (var mb in batch)
            {
                if (!mb.gameObject.activeInHierarchy) continue; // waits for its activation
                PendingStart.Remove(mb);
                mb.started = true;
                Messages.Call(mb, "Start");
            }
        }

        /// <summary>Keeps track of a new component if the frame loop or a lookup needs it.</summary>
        internal static void Track(Component c)
        {
            if (c is Camera || c is BoxCollider2D || (c is MonoBehaviour && Messages.Find(c.GetType(), "Update") != null)) Tracked.Add(c);
        }

        /// <summary>The tracked components of type T, in creation order.</summary>
        internal static List<T> TrackedOf<T>() where T : Component
        {
            var list = new List<T>();
            foreach (var c in Tracked)
                if (c is T t) list.Add(t);
            return list;
        }

        static void RunUpdates()
        {
            foreach (var mb in TrackedOf<MonoBehaviour>())
                if (mb.started && mb.gameObject.activeInHierarchy) Messages.Call(mb, "Update");
        }

        static void ResumeCoroutines()
        {
            foreach (var co in Coroutines.ToArray())
            {
                if (co.done) continue;
                if (co.IsDue()) co.Resume();
            }
            Coroutines.RemoveAll(c => c.done);
        }

        static void RunInvokes()
        {
            while (true)
            {
                InvokeCall due = null;
                foreach (var call in Invokes)
                    if (call.due <= now + Tolerance && (due == null || call.due < due.due)) due = call;
                if (due == null) break;
                Invokes.Remove(due);
                Messages.Call(due.owner, due.method);
            }
        }

        internal static void StopCoroutinesOf(MonoBehaviour mb)
        {
            foreach (var co in Coroutines)
                if (co.owner == mb) co.done = true;
            Coroutines.RemoveAll(c => c.done);
        }
    }

    /// <summary>One pending Invoke call.</summary>
    internal class InvokeCall
    {
        public MonoBehaviour owner;
        public string method;
        public double due;
    }

    /// <summary>A running coroutine: a stack of iterators (nested IEnumerators) and what it waits for.</summary>
    internal class CoroutineState
    {
        public MonoBehaviour owner;
        public string name;                     // method name when started by name, else null
        public readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        public bool done;
        public long yieldFrame;                 // frame of the last yield (null resumes on a later frame)
        public double wakeAt = -1;              // WaitForSeconds: resume when the clock reaches it

        public bool IsDue()
        {
            if (wakeAt >= 0) return Engine.NowExact >= wakeAt - Engine.Tolerance;
            return Engine.Frame > yieldFrame;
        }

        /// <summary>Runs the coroutine up to its next yield (or its end).</summary>
        public void Resume()
        {
            wakeAt = -1;
            while (true)
            {
                if (done) return;
                if (stack.Count == 0) { done = true; return; }
                var it = stack.Peek();
                bool more;
                try
                {
                    more = it.MoveNext();
                }
                catch (Exception e)
                {
                    Engine.LogException(e);
                    done = true;
                    return;
                }
                if (done) return; // stopped from inside itself
                if (!more)
                {
                    stack.Pop();
                    if (stack.Count == 0) { done = true; return; }
                    continue; // the enclosing iterator goes on at once
                }
                object y = it.Current;
                yieldFrame = Engine.Frame;
                var wait = y as WaitForSeconds;
                if (wait != null) { wakeAt = Engine.NowExact + wait.seconds; return; }
                var nested = y as IEnumerator;
                if (nested != null) { stack.Push(nested); continue; }
                return; // null or anything else: next frame
            }
        }
    }

    /// <summary>Finds and calls Unity messages (Awake, Start, Update) and named methods by reflection.</summary>
    internal static class Messages
    {
        static readonly Dictionary<(Type, string), MethodInfo> cache = new Dictionary<(Type, string), MethodInfo>();

        /// <summary>The method of that name without parameters, private included, or null.</summary>
        public static MethodInfo Find(Type type, string name)
        {
            MethodInfo m;
            if (cache.TryGetValue((type, name), out m)) return m;
            m = null;
            for (var t = type; t != null && m == null; t = t.BaseType)
                m = t.GetMethod(name, BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
            cache[(type, name)] = m;
            return m;
        }

        /// <summary>Calls the method if the type has one without parameters; an exception is logged.</summary>
        public static void Call(MonoBehaviour target, string name)
        {
            var m = Find(target.GetType(), name);
            if (m == null) return;
            try
            {
                m.Invoke(m.IsStatic ? null : target, null);
            }
            catch (Exception e)
            {
                Engine.LogException(e);
            }
        }
    }
}
