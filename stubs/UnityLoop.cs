// Stand-in for the Unity engine's player loop: the host (the example or a test) steps frames of
// simulated time, so runs repeat exactly. Engine messages (Awake, OnEnable, OnDisable, Start,
// Update, OnDestroy, OnApplicationQuit) are called by name, as the engine does.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
    public static class Engine
    {
        internal class Timer { public MonoBehaviour owner; public string method; public float due, repeat; }
        internal class Routine { public MonoBehaviour owner; public IEnumerator body; public float due; public bool endOfFrame; }

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Object> pendingDestroy = new List<Object>();
        internal static readonly List<Timer> invokes = new List<Timer>();
        internal static readonly List<Routine> routines = new List<Routine>();
        internal static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
        internal static string pendingLevel;
        static double clock, realClock;

        /// <summary>The host's scene builder, called with the level's name when Application.LoadLevel takes effect.</summary>
        public static Action<string> sceneLoader;

        /// <summary>Destroys every object and clears time, timers, prefabs and saved prefs.</summary>
        public static void Reset()
        {
            foreach (GameObject go in objects.ToList()) DestroyNow(go);
            pendingDestroy.Clear(); invokes.Clear(); routines.Clear(); keysDown.Clear();
            Resources.prefabs.Clear();
            PlayerPrefs.DeleteAll();
            AndroidJavaObject.calls.Clear();
            // A fixed seed makes runs repeat exactly; Unity gives Random a different seed at each
            // launch.
            Random.generator = new System.Random(1);
            pendingLevel = null; Application.quit = false;
            clock = realClock = 0;
            Time.time = Time.deltaTime = Time.realtimeSinceStartup = 0;
            Time.timeScale = 1;
        }

        /// <summary>Host side: the objects at the top of the scene, in the order they were made.</summary>
        public static List<GameObject> Roots() { return objects.Where(g => g.transform.parent == null).ToList(); }

        /// <summary>The back key (or any key) is down during the next frame.</summary>
        public static void PressKey(KeyCode key) { keysDown.Add(key); }

        public static void Run(float seconds, float frame = 0.05f)
        {
            for (int i = (int)Math.Round(seconds / frame); i > 0; i--) Step(frame);
        }

        public static void Step(float frame)
        {
            clock += frame * Time.timeScale;
            realClock += frame;
            Time.deltaTime = frame * Time.timeScale;
            Time.time = (float)clock;
            Time.realtimeSinceStartup = (float)realClock;

            foreach (MonoBehaviour b in Live().Where(b => !b.started).ToList())
                if (b.live) { b.started = true; Call(b, "Start"); }
            foreach (MonoBehaviour b in Live().Where(b => b.started).ToList())
                if (b.live) Call(b, "Update");

            foreach (Timer t in invokes.Where(t => t.due <= Time.time).ToList())
            {
                if (t.repeat >= 0 && t.owner) t.due += Math.Max(t.repeat, frame); else invokes.Remove(t);
                if (t.owner) Call(t.owner, t.method);
            }
            foreach (Routine r in routines.Where(r => !r.endOfFrame && r.due <= Time.time).ToList()) Advance(r);
            foreach (Routine r in routines.Where(r => r.endOfFrame).ToList()) Advance(r);

            foreach (Object o in pendingDestroy.ToList()) DestroyNow(o);
            pendingDestroy.Clear();
            keysDown.Clear();
            if (pendingLevel != null)
            {
                string level = pendingLevel;
                pendingLevel = null;
                foreach (GameObject go in objects.Where(g => g.transform.parent == null && !g.persistent).ToList()) DestroyNow(go);
                if (sceneLoader != null) sceneLoader(level);
            }
        }

        static IEnumerable<MonoBehaviour> Live()
        {
            return objects.ToList().SelectMany(g => g.components.OfType<MonoBehaviour>()).Where(b => b.live);
        }

        /// <summary>Runs a coroutine to its next yield and records what it waits for.</summary>
        internal static void Advance(Routine r)
        {
            routines.Remove(r);
            if (!r.owner || !r.owner.gameObject.activeInHierarchy || !r.body.MoveNext()) return;
            var wait = r.body.Current as WaitForSeconds;
            r.endOfFrame = r.body.Current is WaitForEndOfFrame;
            r.due = Time.time + (wait != null ? wait.seconds : 0.0001f);
            routines.Add(r);
        }

        internal static IEnumerable<GameObject> Tree(GameObject root)
        {
            yield return root;
            foreach (Transform child in root.transform.children.ToList())
                foreach (GameObject go in Tree(child.gameObject)) yield return go;
        }

        internal static GameObject RootOf(Object o)
        {
            Transform t = (o as GameObject ?? ((Component)o).gameObject).transform;
            while (t.parent != null) t = t.parent;
            return t.gameObject;
        }

        /// <summary>Calls Awake, OnEnable and OnDisable on the behaviours whose state changed.</summary>
        internal static void Sync(GameObject root, bool children = true)
        {
            foreach (GameObject go in children ? Tree(root).ToList() : new List<GameObject> { root })
            {
                bool active = go.activeInHierarchy && !go.destroyed;
                foreach (MonoBehaviour b in go.components.OfType<MonoBehaviour>().ToList())
                {
                    if (active && !b.awoken) { b.awoken = true; Call(b, "Awake"); }
                    bool live = active && b.enabled && !b.destroyed;
                    if (live == b.live) continue;
                    b.live = live;
                    Call(b, live ? "OnEnable" : "OnDisable");
                }
            }
        }

        internal static void DestroyNow(Object o)
        {
            if (!o) return;
            var go = o as GameObject;
            if (go == null)
            {
                var c = (Component)o;
                c.destroyed = true;
                Sync(c.gameObject, false);
                c.gameObject.components.Remove(c);
                if (c is MonoBehaviour && ((MonoBehaviour)c).awoken) Call(c, "OnDestroy");
                return;
            }
            List<GameObject> tree = Tree(go).ToList();
            foreach (GameObject g in tree) g.destroyed = true;
            Sync(go);
            foreach (GameObject g in tree)
            {
                foreach (MonoBehaviour b in g.components.OfType<MonoBehaviour>().ToList())
                    if (b.awoken) Call(b, "OnDestroy");
                foreach (Component c in g.components) c.destroyed = true;
                objects.Remove(g);
            }
            if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
        }

        internal static GameObject CloneTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            var clone = new GameObject(source.name) { activeSelf = source.activeSelf, layer = source.layer };
            map[source] = clone;
            map[source.transform] = clone.transform;
            clone.transform.localPosition = source.transform.localPosition;
            clone.transform.localEulerAngles = source.transform.localEulerAngles;
            clone.transform.localScale = source.transform.localScale;
            if (parent != null) { parent.children.Add(clone.transform); clone.transform.parentTransform = parent; }
            foreach (Component c in source.components.Where(c => !(c is Transform)))
            {
                var copy = (Component)c.Copy();
                copy.gameObject = clone;
                var b = copy as MonoBehaviour;
                if (b != null) b.awoken = b.live = b.started = false;
                clone.components.Add(copy);
                map[c] = copy;
            }
            foreach (Transform child in source.transform.children) CloneTree(child.gameObject, clone.transform, map);
            return clone;
        }

        /// <summary>Points a cloned component's references into the prefab at the matching clones.</summary>
        internal static void Remap(Component c, Dictionary<Object, Object> map)
        {
            for (Type t = c.GetType(); t != typeof(Component); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    object value = f.GetValue(c);
                    Object found;
                    if (value is Object && map.TryGetValue((Object)value, out found)) f.SetValue(c, found);
                    var array = value as Object[];
                    if (array == null) continue;
                    array = (Object[])array.Clone();
                    for (int i = 0; i < array.Length; i++)
                        if (array[i] != null && map.TryGetValue(array[i], out found)) array[i] = found;
                    f.SetValue(c, array);
                }
        }

        static readonly Dictionary<Tuple<Type, string>, MethodInfo> methods = new Dictionary<Tuple<Type, string>, MethodInfo>();

        /// <summary>Calls a method by name, public or not, as the engine's messages do; nothing when it is absent.</summary>
        internal static object Call(object target, string name, object arg = null)
        {
            var key = Tuple.Create(target.GetType(), name);
            MethodInfo m;
            if (!methods.TryGetValue(key, out m))
            {
                for (Type t = target.GetType(); t != null && m == null; t = t.BaseType)
                    m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                         .FirstOrDefault(x => x.Name == name && x.GetParameters().Length <= 2);
                methods[key] = m;
            }
            if (m == null) return null;
            ParameterInfo[] ps = m.GetParameters();
            object[] args = ps.Select((p, i) => i == 0 && arg != null ? arg : p.HasDefaultValue ? p.DefaultValue : null).ToArray();
            // An exception thrown by a message goes on to the host and ends this Step; Unity logs
            // such an exception and goes on with the frame.
            try { return m.Invoke(target, args); }
            catch (TargetInvocationException e) { ExceptionDispatchInfo.Capture(e.InnerException).Throw(); throw; }
        }
    }
}
