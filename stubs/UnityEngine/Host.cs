// Stand-in for the Unity engine: MonoBehaviour with its coroutines and invokes, the scenes and the
// frame loop (Host, which the example steps), Application, Time, Input, PlayerPrefs and Debug.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine {

    public class MonoBehaviour : Behaviour {
        internal readonly List<Coroutine> routines = new List<Coroutine>();
        internal readonly List<Invocation> invocations = new List<Invocation>();

        public static void print(object message) { Debug.Log(message); }

        /// <summary>Runs at once to the first yield.</summary>
        public Coroutine StartCoroutine(IEnumerator routine) { return StartRoutine(routine, null); }
        public Coroutine StartCoroutine(string methodName) { return StartRoutine(Host.Call(this, methodName) as IEnumerator, methodName); }

        Coroutine StartRoutine(IEnumerator routine, string methodName) {
            var c = new Coroutine { routine = routine, methodName = methodName };
            if (routine == null) return c;
            routines.Add(c);
            c.Step();
            return c;
        }

        public void StopCoroutine(string methodName) {
            foreach (Coroutine c in routines.Where(c => c.methodName == methodName)) c.done = true;
        }

        public void InvokeRepeating(string methodName, float time, float repeatRate) {
            invocations.Add(new Invocation { methodName = methodName, due = Time.time + time, rate = repeatRate });
        }

        public void CancelInvoke(string methodName) { invocations.RemoveAll(i => i.methodName == methodName); }

        internal void RunDue() {
            foreach (Invocation i in invocations.ToList())
                while (invocations.Contains(i) && i.due <= Time.time && !destroyed) {
                    i.due += i.rate;
                    if (i.rate <= 0f) invocations.Remove(i);
                    Host.Call(this, i.methodName);
                }
            foreach (Coroutine c in routines.ToList())
                if (!c.done && !destroyed && c.Ready()) c.Step();
            routines.RemoveAll(c => c.done);
        }
    }

    internal class Invocation {
        public string methodName;
        public float due, rate;
    }

    public class YieldInstruction { }

    public class WaitForSeconds : YieldInstruction {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class Coroutine : YieldInstruction {
        internal IEnumerator routine;
        internal string methodName;
        internal bool done;
        Func<bool> ready;

        internal bool Ready() { return ready(); }

        internal void Step() {
            try {
                if (!routine.MoveNext()) { done = true; return; }
            } catch (Exception e) {
                Host.Error(e);
                done = true;
                return;
            }
            object waitFor = routine.Current;
            int frame = Time.frameCount;
            float until = waitFor is WaitForSeconds w ? Time.time + w.seconds : 0f;
            if (waitFor is WaitForSeconds) ready = () => Time.time >= until;
            else if (waitFor is WWW www) ready = () => www.isDone;
            else if (waitFor is Coroutine inner) ready = () => inner.done;
            else ready = () => Time.frameCount > frame;
        }
    }

    /// <summary>What the Unity player does: it holds the scenes and runs the frames. The example is
    /// its host: it registers the scenes, feeds the input and steps the frames.</summary>
    public static class Host {
        internal static List<GameObject> all = new List<GameObject>();
        internal static List<(Object obj, float due)> destroys = new List<(Object, float)>();
        static readonly List<(string name, int index, Action build)> scenes = new List<(string, int, Action)>();
        static readonly Queue<(string name, bool additive)> loads = new Queue<(string, bool)>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        internal static bool building;

        /// <summary>The project's layer names, as its settings would give them.</summary>
        public static Dictionary<string, int> layers = new Dictionary<string, int>();
        public static float axis;
        public static int touchCount;
        public static string[] joysticks = new string[0];
        public static string userName;
        public static bool quit;
        public static List<string> opened = new List<string>();
        public static List<string> errors = new List<string>();

        public static IEnumerable<GameObject> Objects { get { return all.Where(g => !g.destroyed && !g.isPrefab).ToList(); } }

        public static void AddScene(string name, int buildIndex, Action build) { scenes.Add((name, buildIndex, build)); }

        /// <summary>A GameObject that is never part of a scene, never updated or found, and kept
        /// across loads; Instantiate clones it into the scene.</summary>
        public static GameObject Prefab(string name) {
            var go = new GameObject(name);
            go.prefab = true;
            return go;
        }

        public static void Press(string name) { Input.pending.Add((name, true)); }
        public static void Release(string name) { Input.pending.Add((name, false)); }

        internal static void Queue(string name, bool additive) { loads.Enqueue((name, additive)); }
        internal static string SceneName(int index) { return scenes.FirstOrDefault(s => s.index == index).name; }

        static void ProcessLoads() {
            while (loads.Count > 0) {
                var (name, additive) = loads.Dequeue();
                var scene = scenes.FirstOrDefault(s => s.name == name);
                if (scene.build == null) { Error(new ArgumentException("Scene '" + name + "' is not in the build")); continue; }
                if (!additive) {
                    foreach (GameObject root in Objects.Where(g => g.transform.parent == null && !g.kept)) DestroyNow(root);
                    Application.loadedLevel = scene.index;
                    Application.loadedLevelName = name;
                }
                int first = all.Count;
                building = true;
                try { scene.build(); } catch (Exception e) { Error(e); } finally { building = false; }
                foreach (GameObject go in all.Skip(first).Where(g => g.transform.parent == null).ToList()) AwakeTree(go);
            }
        }

        internal static void AwakeTree(GameObject go) {
            if (building || go.isPrefab || !go.activeInHierarchy) return;
            foreach (Component c in go.components.ToList())
                if (!c.awoken && !c.destroyed) {
                    c.awoken = true;
                    if (c is MonoBehaviour) Call(c, "Awake");
                }
            foreach (Transform child in go.transform) AwakeTree(child.gameObject);
        }

        static List<MonoBehaviour> Running() {
            return Objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<MonoBehaviour>().ToList();
        }

        /// <summary>Calls the message on each running script; Start goes on until the scripts that
        /// the Start calls made have started too.</summary>
        static void Each(string message, bool start = false) {
            bool called;
            do {
                called = false;
                foreach (MonoBehaviour b in Running())
                    if (!b.destroyed && b.enabled && b.gameObject.activeInHierarchy && b.started != start) {
                        b.started = called = true;
                        Call(b, message);
                    }
            } while (start && called);
        }

        /// <summary>One frame: loads, Start, FixedUpdate and a physics step (while time runs), Update,
        /// due invokes and coroutines, due destroys.</summary>
        public static void Frame() {
            Time.frameCount++;
            Time.time += Time.deltaTime;
            Input.NextFrame();
            ProcessLoads();
            Each("Start", true);
            // FixedUpdate runs exactly once a frame while timeScale is above zero; Unity runs it
            // as many times as the fixed timestep fits into the elapsed time, which can be zero or
            // several.
            if (Time.timeScale > 0f) {
                Each("FixedUpdate");
                Physics2D.Step();
            }
            Each("Update");
            foreach (GameObject go in Objects)
                foreach (MonoBehaviour b in go.components.OfType<MonoBehaviour>().ToList()) b.RunDue();
            foreach (var d in destroys.Where(d => d.due <= Time.time).ToList()) {
                destroys.Remove(d);
                if (d.obj is GameObject go) DestroyNow(go);
                else if (d.obj is Component c) { c.destroyed = true; c.gameObject.components.Remove(c); }
            }
        }

        static void DestroyNow(GameObject go) {
            if (go.transform.parent != null) go.transform.SetParentLocal(null);
            MarkDestroyed(go);
        }

        static void MarkDestroyed(GameObject go) {
            go.destroyed = true;
            all.Remove(go);
            foreach (Component c in go.components) c.destroyed = true;
            foreach (Transform child in go.transform) MarkDestroyed(child.gameObject);
        }

        /// <summary>Calls a script's method by name, private ones too, as Unity does; an exception is
        /// printed with its stack and the frame goes on.</summary>
        internal static object Call(Component target, string name, object argument = null) {
            MethodInfo method = Method(target, name);
            if (method == null) return null;
            try {
                return method.Invoke(target, method.GetParameters().Length == 1 ? new[] { argument } : null);
            } catch (TargetInvocationException e) {
                Error(e.InnerException);
                return null;
            }
        }

        /// <summary>The script's method of that name that a message reaches, or null.</summary>
        internal static MethodInfo Method(Component target, string name) {
            Type type = target.GetType();
            if (!methods.TryGetValue((type, name), out MethodInfo method)) {
                for (Type t = type; method == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                    method = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(m => m.Name == name && m.GetParameters().Length <= 1);
                methods[(type, name)] = method;
            }
            return method;
        }

        internal static void Error(Exception e) {
            errors.Add(e.ToString());
            Console.WriteLine(e);
        }

        internal static void SendToAll(string message) {
            foreach (GameObject go in Objects)
                foreach (MonoBehaviour b in go.components.OfType<MonoBehaviour>().ToList()) Call(b, message);
        }

        /// <summary>Starts over, as a new run of the player (the tests' start).</summary>
        public static void Reset() {
            all.Clear();
            destroys.Clear();
            scenes.Clear();
            loads.Clear();
            Time.time = 0f;
            Time.timeScale = 1f;
            Time.frameCount = 0;
            Input.pending.Clear();
            Input.held.Clear();
            axis = 0f;
            touchCount = 0;
            joysticks = new string[0];
            userName = null;
            quit = false;
            opened.Clear();
            errors.Clear();
            Application.platform = RuntimePlatform.LinuxPlayer;
            Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
            Application.loadedLevel = -1;
            Application.loadedLevelName = "";
            PlayerPrefs.values = null;
            Social.Active = new SocialPlatforms.Local();
            NotificationServices.scheduledLocalNotifications.Clear();
            NotificationServices.iconBadge = 0;
            Physics2D.contacts.Clear();
        }
    }

    public enum RuntimePlatform { OSXEditor, OSXPlayer, WindowsPlayer, WindowsEditor, IPhonePlayer, Android, LinuxPlayer }
    public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

    public static class Application {
        /// <summary>Set by the host; by default a platform that the game treats as neither Android nor iPhone.</summary>
        public static RuntimePlatform platform = RuntimePlatform.LinuxPlayer;
        public static NetworkReachability internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        public static int targetFrameRate;
        public static int loadedLevel = -1;
        public static string loadedLevelName = "";

        public static void LoadLevel(string name) { Host.Queue(name, false); }
        public static void LoadLevel(int index) { Host.Queue(Host.SceneName(index), false); }
        public static void LoadLevelAdditive(string name) { Host.Queue(name, true); }

        /// <summary>
        /// Only logs and records the URL; Unity opens it in the system's browser or handler.
        /// </summary>
        public static void OpenURL(string url) {
            Debug.Log("OpenURL: " + url);
            Host.opened.Add(url);
        }

        /// <summary>
        /// Only records the script; in Unity's web player it is evaluated in the page.
        /// </summary>
        public static void ExternalEval(string script) {
            Debug.Log("ExternalEval: " + script);
            Host.opened.Add(script);
        }

        /// <summary>
        /// Sends OnApplicationQuit and sets a flag, but frames go on; Unity's player shuts down
        /// instead.
        /// </summary>
        public static void Quit() {
            Host.SendToAll("OnApplicationQuit");
            Host.quit = true;
        }
    }

    public static class Time {
        public static float timeScale = 1f;
        public static float time;
        internal static int frameCount;
        /// <summary>
        /// Fixed at timeScale/60, so at scale 1 time advances 1/60 of a second a frame; in Unity
        /// deltaTime follows the measured frame time.
        /// </summary>
        public static float deltaTime { get { return timeScale / 60f; } }
    }

    public static class Screen {
        /// <summary>
        /// A fixed 800 by 480; in Unity Screen.width and height report the actual window or
        /// display.
        /// </summary>
        public static int width = 800;
        public static int height = 480;
    }

    public enum KeyCode { None, Escape, LeftControl, LeftAlt, R }

    /// <summary>Set by the host: a press is down in the next frame, then held; a release is up in
    /// the frame after it.</summary>
    public static class Input {
        internal static List<(string name, bool down)> pending = new List<(string, bool)>();
        internal static HashSet<string> held = new HashSet<string>();
        static HashSet<string> down = new HashSet<string>(), up = new HashSet<string>();

        internal static void NextFrame() {
            down = new HashSet<string>(pending.Where(p => p.down).Select(p => p.name));
            up = new HashSet<string>(pending.Where(p => !p.down).Select(p => p.name));
            held.UnionWith(down);
            held.ExceptWith(up);
            pending.Clear();
        }

        public static bool anyKeyDown { get { return down.Count > 0; } }
        public static int touchCount { get { return Host.touchCount; } }
        /// <summary>
        /// The axis name is ignored and GetAxis equals GetAxisRaw here; Unity keeps a value per
        /// named axis and smooths GetAxis.
        /// </summary>
        public static float GetAxis(string axisName) { return Host.axis; }
        public static float GetAxisRaw(string axisName) { return Host.axis; }
        public static bool GetButtonDown(string buttonName) { return down.Contains(buttonName); }
        public static bool GetButtonUp(string buttonName) { return up.Contains(buttonName); }
        public static bool GetKey(KeyCode key) { return held.Contains(key.ToString()); }
        public static bool GetKeyDown(KeyCode key) { return down.Contains(key.ToString()); }
        public static string[] GetJoystickNames() { return Host.joysticks; }
    }

    /// <summary>Kept in a file so that values last from one start of the game to the next; the
    /// file's path comes from PLAYERPREFS_FILE.</summary>
    public static class PlayerPrefs {
        internal static Dictionary<string, string> values;

        static string Path {
            get {
                return Environment.GetEnvironmentVariable("PLAYERPREFS_FILE")
                    ?? System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create), "playerprefs.json");
            }
        }

        static Dictionary<string, string> Values {
            get {
                if (values == null)
                    values = File.Exists(Path) ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(Path)) : new Dictionary<string, string>();
                return values;
            }
        }

        static void Save() {
            Directory.CreateDirectory(System.IO.Path.GetDirectoryName(System.IO.Path.GetFullPath(Path)));
            File.WriteAllText(Path, JsonSerializer.Serialize(values));
        }

        /// <summary>
        /// A value saved by SetString that parses as a number is returned by GetInt here; Unity
        /// keeps each key's type and would give 0.
        /// </summary>
        public static int GetInt(string key) { return Values.TryGetValue(key, out string v) && int.TryParse(v, out int i) ? i : 0; }
        public static string GetString(string key) { return Values.TryGetValue(key, out string v) ? v : ""; }
        public static bool HasKey(string key) { return Values.ContainsKey(key); }
        public static void SetInt(string key, int value) { SetString(key, value.ToString()); }
        /// <summary>
        /// Every set or delete rewrites the whole file at once; Unity keeps changes in memory and
        /// writes them on PlayerPrefs.Save or on quit.
        /// </summary>
        public static void SetString(string key, string value) { Values[key] = value; Save(); }
        public static void DeleteKey(string key) { Values.Remove(key); Save(); }
        public static void DeleteAll() { Values.Clear(); Save(); }
    }

    public static class Debug {
        public static void Log(object message) { Console.WriteLine(message); }
        /// <summary>
        /// Draws nothing; Unity draws the line in the Scene view.
        /// </summary>
        public static void DrawLine(Vector3 start, Vector3 end) { }
    }

    public class Camera : Behaviour {
        public float orthographicSize = 1f;
        public static Camera main {
            get {
                GameObject go = GameObject.FindWithTag("MainCamera");
                return go == null ? null : go.GetComponent<Camera>();
            }
        }
    }
}
