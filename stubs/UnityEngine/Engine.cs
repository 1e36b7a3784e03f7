// Stand-in for the Unity player loop: a build list of scenes that the host supplies, scene loads,
// the frame loop with its messages and coroutines. The host (example/) starts it and runs the frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Engine
    {
        /// <summary>The length of a frame in unscaled seconds.</summary>
        public const float FrameStep = 1f / 30;
        /// <summary>The build list: each scene's name and the method that creates its objects.</summary>
        public static readonly List<(string name, Action build)> Scenes = new List<(string, Action)>();
        public static bool Quitting { get; private set; }

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
        internal static int sceneIndex = -1;
        static int? pendingLoad;
        internal static bool LoadPending => pendingLoad != null;
        static AsyncOperation pendingOperation;
        static bool building;
        static readonly List<Delayed> delayed = new List<Delayed>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        class Delayed { internal float at; internal Action action; }
        internal class Routine { internal IEnumerator body; internal float resumeAt; internal int frame; }

        /// <summary>A new run: everything goes, saved preferences are read back, the scene loads; a scene that can't be loaded ends the run.</summary>
        public static void Start(string scene)
        {
            foreach (var g in objects.ToList()) if (g.transform.parent == null) Destroy(g);
            delayed.Clear();
            keys.Clear();
            pendingLoad = null;
            Quitting = false;
            Time.timeScale = 1;
            Time.time = Time.realtimeSinceStartup = 0;
            PlayerPrefs.Load();
            SceneManager.LoadScene(scene);
            if (pendingLoad != null) Load();
            else Quit();
        }

        public static void Press(KeyCode key) => keys.Add(key);

        public static void Quit()
        {
            PlayerPrefs.Save();
            Quitting = true;
        }

        public static void Step()
        {
            Time.deltaTime = FrameStep * Time.timeScale;
            Time.time += Time.deltaTime;
            Time.realtimeSinceStartup += FrameStep;
            Time.frameCount++;
            foreach (var d in delayed.Where(d => d.at <= Time.realtimeSinceStartup).ToList())
            {
                delayed.Remove(d);
                try { d.action(); } catch (Exception e) { Report(e); }
            }
            Each("Start");
            Physics.Step();
            Each("Update");
            foreach (var m in Live().OfType<MonoBehaviour>())
                foreach (var r in m.routines.ToList())
                    if (m.routines.Contains(r) && r.frame < Time.frameCount && Time.time >= r.resumeAt) Advance(m, r);
            Each("LateUpdate");
            // OnGUI runs once a frame here, where Unity calls it several times a frame, once for
            // each GUI event such as layout and repaint.
            GUI.drawn.Clear();
            Each("OnGUI");
            keys.Clear();
            if (pendingLoad != null) Load();
        }

        static List<Behaviour> Live() => objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<Behaviour>()).ToList();

        static void Each(string message)
        {
            foreach (var b in Live())
            {
                if (b.destroyed || !b.awoken || !b.isActiveAndEnabled || b.started != (message != "Start")) continue;
                b.started = true;
                Send(b, message);
            }
        }

        internal static void Send(Component c, string message, params object[] args)
        {
            if (!methods.TryGetValue((c.GetType(), message), out var method))
            {
                const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
                for (var t = c.GetType(); t != null && method == null; t = t.BaseType) method = t.GetMethod(message, flags);
                methods[(c.GetType(), message)] = method;
            }
            try { method?.Invoke(c, method.GetParameters().Length == 0 ? null : args); }
            catch (TargetInvocationException e) { Report(e.InnerException, $" ({c.GetType().Name}.{message})"); }
        }

        /// <summary>Prints an exception and goes on, as the engine logs it.</summary>
        internal static void Report(Exception e, string where = "") => Console.WriteLine($"error: {e.GetType().Name}: {e.Message}{where}");

        internal static void Advance(MonoBehaviour m, Routine r)
        {
            m.routines.Remove(r);
            if (!m.gameObject.activeInHierarchy) return;
            try { if (!r.body.MoveNext()) return; }
            catch (Exception e) { Report(e, $" ({m.GetType().Name} coroutine)"); return; }
            if (m.destroyed || !m.gameObject.activeInHierarchy) return;
            r.frame = Time.frameCount;
            // Only WaitForSeconds delays a coroutine here; any other yielded value, null or a
            // nested IEnumerator alike, resumes it after Update on the next frame, whereas Unity
            // first runs a yielded IEnumerator or coroutine to its end.
            r.resumeAt = r.body.Current is WaitForSeconds w ? Time.time + w.seconds : 0;
            m.routines.Add(r);
        }

        internal static object Later(float seconds, Action action)
        {
            var d = new Delayed { at = Time.realtimeSinceStartup + seconds, action = action };
            delayed.Add(d);
            return d;
        }

        internal static bool Queued(object d) => d is Delayed x && delayed.Contains(x);

        internal static void Added(Component c)
        {
            if (!building && c is Behaviour b && c.gameObject.activeInHierarchy) Wake(b);
        }

        static void Wake(Behaviour b)
        {
            if (!b.awoken)
            {
                b.awoken = true;
                Send(b, "Awake");
            }
            if (!b.destroyed && b.isActiveAndEnabled) Send(b, "OnEnable");
        }

        internal static void Activated(GameObject g, bool on)
        {
            if (building) return;
            foreach (var b in g.components.OfType<Behaviour>().ToList())
            {
                if (g.destroyed) return;
                if (on) Wake(b);
                else if (b.awoken && b.enabled) Send(b, "OnDisable");
                if (!on && b is MonoBehaviour m) m.routines.Clear();
            }
        }

        internal static void Destroy(GameObject g)
        {
            if (g == null) return;
            var tree = g.transform.Tree().Select(t => t.gameObject).ToList();
            foreach (var o in tree)
            {
                bool active = o.activeInHierarchy;
                foreach (var b in o.components.OfType<Behaviour>().Where(b => b.awoken).ToList())
                {
                    if (active && b.enabled) Send(b, "OnDisable");
                    Send(b, "OnDestroy");
                }
            }
            g.transform.parent = null;
            foreach (var o in tree)
            {
                o.destroyed = true;
                foreach (var c in o.components) c.destroyed = true;
                objects.Remove(o);
            }
        }

        internal static void Request(int index, string name)
        {
            if (index < 0 || index >= Scenes.Count)
                Console.WriteLine($"error: Scene '{name}' couldn't be loaded because it has not been added to the build settings");
            else
                pendingLoad = index;
        }

        internal static AsyncOperation RequestAsync(int index, string name)
        {
            Request(index, name);
            return pendingOperation = new AsyncOperation();
        }

        static void Load()
        {
            sceneIndex = pendingLoad.Value;
            pendingLoad = null;
            foreach (var g in objects.ToList()) if (g.transform.parent == null && !g.kept && !g.destroyed) Destroy(g);
            Console.WriteLine($"-- scene {Scenes[sceneIndex].name}");
            int first = objects.Count;
            building = true;
            try { Scenes[sceneIndex].build(); }
            finally { building = false; }
            foreach (var g in objects.Skip(first).ToList()) if (!g.destroyed && g.activeInHierarchy) Activated(g, true);
            if (pendingOperation != null) pendingOperation.isDone = true;
            pendingOperation = null;
            // The new scene's objects start before its first frame is seen or tapped.
            Each("Start");
        }
    }
}
