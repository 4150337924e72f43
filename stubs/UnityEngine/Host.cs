// Stand-in for the Unity player loop: the host's part that the engine does (register and build
// scenes, step frames, deliver a key press or a tap) and the life cycle it drives. Used by example/
// and the tests; the scripts in src/ never call it.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Host
    {
        /// <summary>Real time of one frame, in seconds; game time advances by it times Time.timeScale.</summary>
        public const float FrameTime = 0.02f;
        public static int Frame { get; private set; }
        /// <summary>Every line a stand-in printed for what a device or service would do.</summary>
        public static readonly List<string> Said = new List<string>();
        /// <summary>Exceptions that scripts threw; Unity logs them and goes on, and so does this.</summary>
        public static readonly List<Exception> Errors = new List<Exception>();

        internal static readonly List<GameObject> all = new List<GameObject>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<Func<bool>> tickers = new List<Func<bool>>();
        internal static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
        internal static double time;
        internal static bool building;
        internal static int activeScene = -1;
        internal static int? pendingScene;
        internal static AsyncOperation pendingAsync;
        static readonly HashSet<KeyCode> keysPressed = new HashSet<KeyCode>();
        static readonly List<Object> toDestroy = new List<Object>();
        internal static readonly Dictionary<int, KeyValuePair<string, Action>> scenes = new Dictionary<int, KeyValuePair<string, Action>>();
        static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();

        /// <summary>Clears every object, setting and registered scene, as a fresh start of the player.</summary>
        public static void Reset()
        {
            foreach (GameObject g in all.ToList()) MarkDestroyed(g);
            all.Clear(); coroutines.Clear(); tickers.Clear(); scenes.Clear(); toDestroy.Clear();
            Said.Clear(); Errors.Clear(); keysPressed.Clear(); keysDown.Clear();
            Physics.contacts.Clear();
            time = 0; Frame = 0; activeScene = -1; pendingScene = null; pendingAsync = null;
            Time.timeScale = 1; AudioListener.volume = 1; QualitySettings.level = 0; RenderSettings.skybox = null;
            PlayerPrefs.DeleteAll();
            ConsoliAds.ClearHandlers();
            PELDERIXInAppPurchases.answersPaid = false;
        }

        public static void AddScene(int buildIndex, string name, Action build)
        {
            scenes[buildIndex] = new KeyValuePair<string, Action>(name, build);
        }

        /// <summary>Unloads every object not kept by DontDestroyOnLoad and builds the scene; its objects wake once it is built.</summary>
        public static void Load(int buildIndex)
        {
            foreach (GameObject g in all.Where(g => g.transform.parent == null && !g.kept).ToList()) DestroyNow(g);
            activeScene = buildIndex;
            int first = all.Count;
            building = true;
            try { scenes[buildIndex].Value(); }
            finally { building = false; }
            foreach (GameObject g in all.Skip(first).ToList()) Wake(g);
        }

        /// <summary>Runs one frame: Start, Update, coroutines, tweens, LateUpdate, physics, then destroys and scene loads.</summary>
        public static void Step(int frames = 1)
        {
            for (int n = 0; n < frames; n++)
            {
                Frame++;
                Time.deltaTime = FrameTime * Time.timeScale;
                time += Time.deltaTime;
                keysDown.UnionWith(keysPressed);
                keysPressed.Clear();
                List<MonoBehaviour> scripts = LiveScripts();
                foreach (MonoBehaviour mb in scripts)
                    if (mb.live && !mb.started) { mb.started = true; Call(mb, "Start"); }
                foreach (MonoBehaviour mb in scripts) if (mb.live) Call(mb, "Update");
                RunCoroutines();
                foreach (Func<bool> tick in tickers.ToList()) if (!tick()) tickers.Remove(tick);
                foreach (MonoBehaviour mb in LiveScripts()) if (mb.started) Call(mb, "LateUpdate");
                Physics.Simulate();
                EndOfFrame();
                keysDown.Clear();
            }
        }

        /// <summary>Steps frames for that many seconds (game time while Time.timeScale is 1).</summary>
        public static void Wait(float seconds) { Step((int)Math.Round(seconds / FrameTime)); }

        /// <summary>Holds the key down for the next frame.</summary>
        public static void Press(KeyCode key) { keysPressed.Add(key); }

        /// <summary>Every object in the loaded scenes, in the order they were made.</summary>
        public static IEnumerable<GameObject> Objects { get { return all.Where(g => !g.destroyed).ToList(); } }

        /// <summary>The object with that name, an active one first.</summary>
        public static GameObject Find(string name)
        {
            return all.Where(g => !g.destroyed && g.name == name).OrderBy(g => !g.activeInHierarchy).FirstOrDefault();
        }

        /// <summary>
        /// What a button's click does: calls the public method on a script of the active object,
        /// converting a text argument to the parameter's type (a name for an object). A disabled or
        /// non-interactable Button on the object takes no tap. Returns whether a method ran.
        /// </summary>
        public static bool Tap(GameObject target, string method, object arg = null)
        {
            if (!target || !target.activeInHierarchy) return false;
            var button = target.GetComponent<UI.Button>();
            if (button != null && (!button.enabled || !button.interactable)) return false;
            foreach (MonoBehaviour mb in target.components.OfType<MonoBehaviour>().ToList())
            {
                MethodInfo m = mb.GetType().GetMethods().FirstOrDefault(x => x.Name == method && x.GetParameters().Length <= 1);
                if (m == null) continue;
                ParameterInfo[] ps = m.GetParameters();
                Invoke(mb, m, ps.Length == 0 ? null : new[] { ConvertArg(arg, ps[0].ParameterType) });
                return true;
            }
            return false;
        }
        public static bool Tap(string target, string method, object arg = null) { return Tap(Find(target), method, arg); }

        static object ConvertArg(object arg, Type type)
        {
            if (arg == null || type.IsInstanceOfType(arg)) return arg;
            if (arg is string s)
            {
                if (type == typeof(GameObject)) return Find(s);
                if (typeof(Component).IsAssignableFrom(type)) return Find(s)?.GetComponent(type);
            }
            return Convert.ChangeType(arg, type, CultureInfo.InvariantCulture);
        }

        internal static void Say(string line)
        {
            Said.Add(line);
            Console.WriteLine(line);
        }

        internal static List<MonoBehaviour> LiveScripts()
        {
            return all.ToList().SelectMany(g => g.components.OfType<MonoBehaviour>()).Where(mb => mb.live).ToList();
        }

        /// <summary>Calls a message method (public or not, with or without its one parameter) if the script has one.</summary>
        internal static void Call(MonoBehaviour mb, string name, object arg = null)
        {
            Type type = mb.GetType();
            string key = type.FullName + "." + name;
            if (!methods.TryGetValue(key, out MethodInfo m))
            {
                m = type.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                    .FirstOrDefault(x => x.Name == name && x.GetParameters().Length <= 1);
                methods[key] = m;
            }
            if (m != null) Invoke(mb, m, m.GetParameters().Length == 0 ? null : new[] { arg });
        }

        static void Invoke(MonoBehaviour mb, MethodInfo m, object[] args)
        {
            try { m.Invoke(mb, args); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
        }

        internal static void Advance(Coroutine c)
        {
            try
            {
                if (!c.routine.MoveNext()) { c.done = true; return; }
            }
            catch (Exception e) { c.done = true; Debug.LogException(e); return; }
            c.frame = Frame;
            c.waitFor = c.routine.Current;
            if (c.waitFor is WaitForSeconds w) c.until = time + w.seconds;
        }

        static void RunCoroutines()
        {
            foreach (Coroutine c in coroutines.ToList())
            {
                if (c.done || c.frame >= Frame) continue;
                bool ready = c.waitFor is WaitForSeconds ? time >= c.until - 1e-6
                    : c.waitFor is WaitUntil u ? u.predicate()
                    : !(c.waitFor is Coroutine inner) || inner.done;
                if (ready) Advance(c);
            }
            coroutines.RemoveAll(c => c.done);
        }

        /// <summary>Awake and OnEnable for the scripts of an object, and its children, that have just become active.</summary>
        internal static void Wake(GameObject g)
        {
            if (building || !g.activeInHierarchy) return;
            foreach (MonoBehaviour mb in g.components.OfType<MonoBehaviour>().ToList())
            {
                if (!mb.awoken) { mb.awoken = true; Call(mb, "Awake"); }
                if (mb.enabled && !mb.live && mb.awoken && g.activeInHierarchy) { mb.live = true; Call(mb, "OnEnable"); }
            }
            foreach (Transform child in g.transform.children.ToList()) Wake(child.gameObject);
        }

        internal static void Sleep(MonoBehaviour mb)
        {
            if (mb.live) { mb.live = false; Call(mb, "OnDisable"); }
        }

        static void SleepTree(GameObject g)
        {
            foreach (MonoBehaviour mb in g.components.OfType<MonoBehaviour>().ToList())
            {
                Sleep(mb);
                foreach (Coroutine c in coroutines) if (c.owner == mb) c.done = true;
            }
            foreach (Transform child in g.transform.children.ToList()) if (child.gameObject.activeSelf) SleepTree(child.gameObject);
        }

        internal static void HierarchyChanged(GameObject g, bool wasActive)
        {
            if (g.activeInHierarchy == wasActive) return;
            if (wasActive) SleepTree(g); else Wake(g);
        }

        internal static void Destroy(Object obj)
        {
            if (obj) toDestroy.Add(obj);
        }

        static void DestroyNow(GameObject g)
        {
            if (g.destroyed) return;
            if (g.activeInHierarchy) SleepTree(g);
            g.transform.parent?.children.Remove(g.transform);
            MarkDestroyed(g);
        }

        static void MarkDestroyed(GameObject g)
        {
            g.destroyed = true;
            all.Remove(g);
            foreach (Component c in g.components) c.destroyed = true;
            foreach (Transform child in g.transform.children.ToList()) MarkDestroyed(child.gameObject);
        }

        static void EndOfFrame()
        {
            foreach (GameObject g in toDestroy.OfType<GameObject>().ToList()) DestroyNow(g);
            toDestroy.Clear();
            if (pendingAsync != null && pendingAsync.allowSceneActivation)
            {
                pendingScene = pendingAsync.buildIndex;
                pendingAsync.isDone = true;
                pendingAsync = null;
            }
            if (pendingScene.HasValue)
            {
                int index = pendingScene.Value;
                pendingScene = null;
                Load(index);
            }
        }

        /// <summary>A copy of an object with its children and components; references inside the copied tree point into the copy.</summary>
        internal static Object Clone(Object original)
        {
            if (!(original is GameObject g)) return original.ShallowCopy();
            var map = new Dictionary<Object, Object>();
            bool wasBuilding = building;
            building = true;
            GameObject copy = CloneTree(g, null, map);
            building = wasBuilding;
            foreach (Component k in map.Values.OfType<Component>())
                for (Type t = k.GetType(); t != typeof(Component); t = t.BaseType)
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        if (f.GetValue(k) is Object o && map.TryGetValue(o, out Object mapped)) f.SetValue(k, mapped);
            Wake(copy);
            return copy;
        }

        static GameObject CloneTree(GameObject g, Transform parent, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(g.name) { tag = g.tag, activeSelfValue = g.activeSelfValue };
            copy.transform.position = g.transform.position;
            copy.transform.rotation = g.transform.rotation;
            copy.transform.localScale = g.transform.localScale;
            map[g] = copy;
            map[g.transform] = copy.transform;
            foreach (Component c in g.components.Where(c => !(c is Transform)))
            {
                var k = (Component)c.ShallowCopy();
                if (k is MonoBehaviour mb) mb.awoken = mb.live = mb.started = false;
                copy.Attach(k);
                map[c] = k;
            }
            copy.transform.parent = parent;
            foreach (Transform child in g.transform.children.ToList()) CloneTree(child.gameObject, copy.transform, map);
            return copy;
        }
    }
}
