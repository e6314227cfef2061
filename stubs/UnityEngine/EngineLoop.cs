// The host's part of the engine stand-in: runs frames (Start, Update, Invoke, coroutines, destroys),
// presses keys for the next frame, loads levels and empties the scene between runs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
    public static class EngineLoop
    {
        const double Epsilon = 1e-5;

        internal static readonly List<GameObject> roots = new List<GameObject>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static readonly List<Timed> invokes = new List<Timed>();
        static readonly List<Timed> destroys = new List<Timed>();
        static readonly List<Routine> routines = new List<Routine>();
        static readonly List<AsyncOperation> loads = new List<AsyncOperation>();
        static HashSet<KeyCode> pressed = new HashSet<KeyCode>();
        internal static HashSet<KeyCode> keys = new HashSet<KeyCode>();
        internal static double time, realtime;
        internal static int frame;

        class Timed { public Object target; public string method; public double due; }
        class Routine { public MonoBehaviour owner; public IEnumerator body; public object wait; public double until; public int frame; }

        /// <summary>The URL the game last opened.</summary>
        public static string OpenedURL { get; internal set; }
        /// <summary>True once the game asked to quit.</summary>
        public static bool QuitRequested { get; internal set; }
        /// <summary>Every call the game made into the Android activity, as "method arg,arg".</summary>
        public static readonly List<string> SdkCalls = new List<string>();

        /// <summary>Runs one frame of the given length in seconds.</summary>
        public static void Step(float seconds = 0.02f)
        {
            frame++;
            realtime += seconds;
            Time.unscaledDeltaTime = seconds;
            Time.deltaTime = seconds * Time.timeScale;
            time += Time.deltaTime;
            keys = pressed;
            pressed = new HashSet<KeyCode>();

            foreach (var op in loads.ToList()) op.Advance();
            List<Behaviour> all = Behaviours().ToList();
            foreach (var mb in all.OfType<MonoBehaviour>())
                if (mb.isActiveAndEnabled && !mb.started)
                {
                    mb.started = true;
                    Call(mb, FindMethod(mb.GetType(), "Start"), null);
                }
            // Only Start and Update are run in this step, and no FixedUpdate or LateUpdate is
            // called, unlike Unity, which also runs those each frame.
            foreach (var b in all)
            {
                if (!b.isActiveAndEnabled) continue;
                if (b is MonoBehaviour mb)
                {
                    if (mb.started) Call(mb, FindMethod(mb.GetType(), "Update"), null);
                }
                else b.EngineUpdate();
            }
            RunInvokes();
            RunRoutines();
            foreach (var d in Due(destroys)) d.target.DestroyNow();
            keys = new HashSet<KeyCode>();
        }

        /// <summary>Runs frames until the given seconds have passed.</summary>
        public static void Run(float seconds, float frameLength = 0.02f)
        {
            int frames = (int)Math.Ceiling(seconds / frameLength - Epsilon);
            for (int i = 0; i < frames; i++) Step(frameLength);
        }

        /// <summary>Presses a key for the next frame: GetKeyDown and GetKeyUp see it then.</summary>
        public static void PressKey(KeyCode key) { pressed.Add(key); }

        /// <summary>Empties the scene and the engine's state for a fresh run.</summary>
        public static void Reset()
        {
            ClearScene();
            loads.Clear();
            pressed.Clear();
            keys.Clear();
            PlayerPrefs.DeleteAll();
            Time.timeScale = 1f;
            Time.deltaTime = 0f;
            Time.fixedDeltaTime = 0.02f;
            AudioListener.volume = 1f;
            Application.level = 0;
            Application.levelName = "0";
            OpenedURL = null;
            QuitRequested = false;
            SdkCalls.Clear();
            Advertisements.Advertisement.Shown.Clear();
        }

        internal static void ClearScene()
        {
            foreach (var go in roots.ToList()) go.DestroyNow();
            roots.Clear();
            invokes.Clear();
            destroys.Clear();
            routines.Clear();
        }

        internal static IEnumerable<GameObject> AllObjects()
        {
            var stack = new Stack<Transform>(roots.Select(r => r.transform).Reverse());
            while (stack.Count > 0)
            {
                Transform t = stack.Pop();
                yield return t.gameObject;
                for (int i = t.children.Count - 1; i >= 0; i--) stack.Push(t.children[i]);
            }
        }

        internal static IEnumerable<Behaviour> Behaviours()
        {
            return AllObjects().ToList().SelectMany(go => go.components.OfType<Behaviour>().ToList());
        }

        internal static void Awake(MonoBehaviour mb)
        {
            if (mb.awoken) return;
            mb.awoken = true;
            Call(mb, FindMethod(mb.GetType(), "Awake"), null);
        }

        internal static MethodInfo FindMethod(Type type, string name)
        {
            if (methods.TryGetValue((type, name), out MethodInfo found)) return found;
            for (Type t = type; t != null && found == null; t = t.BaseType)
                found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .Where(m => m.Name == name && m.GetParameters().Length <= 1)
                    .OrderBy(m => m.GetParameters().Length).FirstOrDefault();
            return methods[(type, name)] = found;
        }

        internal static object Call(MonoBehaviour mb, MethodInfo method, object[] args)
        {
            if (method == null) return null;
            if (args == null && method.GetParameters().Length == 1) args = new object[] { null };
            try { return method.Invoke(mb, args); }
            catch (TargetInvocationException e)
            {
                ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                throw;
            }
        }

        internal static void AddInvoke(MonoBehaviour mb, string method, float delay)
        {
            invokes.Add(new Timed { target = mb, method = method, due = time + delay });
        }

        internal static void CancelInvoke(MonoBehaviour mb, string method)
        {
            invokes.RemoveAll(i => i.target == (Object)mb && (method == null || i.method == method));
        }

        internal static bool IsInvoking(MonoBehaviour mb, string method)
        {
            return invokes.Any(i => i.target == (Object)mb && i.method == method);
        }

        internal static void ScheduleDestroy(Object obj, float delay)
        {
            if (obj) destroys.Add(new Timed { target = obj, due = time + delay });
        }

        static List<Timed> Due(List<Timed> list)
        {
            List<Timed> due = list.Where(t => t.due <= time + Epsilon).OrderBy(t => t.due).ToList();
            list.RemoveAll(due.Contains);
            return due;
        }

        static void RunInvokes()
        {
            foreach (var i in Due(invokes))
            {
                var mb = (MonoBehaviour)i.target;
                if (mb) Call(mb, FindMethod(mb.GetType(), i.method), null);
            }
        }

        internal static void StartCoroutine(MonoBehaviour owner, IEnumerator body)
        {
            var r = new Routine { owner = owner, body = body };
            routines.Add(r);
            Resume(r);
        }

        static void Resume(Routine r)
        {
            if (!r.body.MoveNext())
            {
                routines.Remove(r);
                return;
            }
            r.wait = r.body.Current;
            r.frame = frame;
            if (r.wait is WaitForSeconds w) r.until = time + w.seconds;
            else if (r.wait is WaitForSecondsRealtime rw) r.until = realtime + rw.seconds;
        }

        static void RunRoutines()
        {
            foreach (var r in routines.ToList())
            {
                if (!r.owner || !r.owner.gameObject.activeInHierarchy)
                {
                    routines.Remove(r);
                    continue;
                }
                // Any other yielded value, including a nested IEnumerator, lets the routine go on
                // in the next frame, unlike Unity, which first runs a yielded IEnumerator to its
                // end.
                bool ready;
                if (r.wait is WaitForSeconds) ready = time + Epsilon >= r.until;
                else if (r.wait is WaitForSecondsRealtime) ready = realtime + Epsilon >= r.until;
                else if (r.wait is AsyncOperation op) ready = op.isDone;
                else ready = frame > r.frame;
                if (ready) Resume(r);
            }
        }

        internal static AsyncOperation LoadAsync(int level)
        {
            var op = new AsyncOperation(level);
            loads.Add(op);
            return op;
        }

        internal static void Loaded(AsyncOperation op) { loads.Remove(op); }
    }
}
