// The host's side of the Unity stand-in: the frame loop, life cycle calls, coroutines, Invoke,
// messages, deferred Destroy and scene loading. The example and the tests drive it: they register
// scene builders, load a scene, run frames and press keys, as the Unity player would.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Host
    {
        internal class Pending
        {
            public MonoBehaviour owner;
            public string method;
            public float at;
        }

        internal class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator body;
            public int frame;
            public float at;
        }

        class Doomed
        {
            public Object target;
            public float at;
        }

        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<Component> components = new List<Component>();
        internal static List<Routine> routines = new List<Routine>();
        internal static List<Pending> invokes = new List<Pending>();
        static List<Doomed> doomed = new List<Doomed>();
        static List<KeyValuePair<string, Action>> scenes = new List<KeyValuePair<string, Action>>();
        static Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static string sceneToLoad;
        static bool building;
        static double fixedClock;

        /// <summary>Every line that Debug.Log, print and the stand-ins wrote, in order.</summary>
        public static readonly List<string> Log = new List<string>();
        /// <summary>Errors and exceptions that the engine logged; a frame goes on after them.</summary>
        public static readonly List<string> Errors = new List<string>();
        /// <summary>Also write each log line to the console.</summary>
        public static bool Echo;
        public static string CurrentScene { get; private set; }
        internal static int CurrentSceneIndex { get { return scenes.FindIndex(s => s.Key == CurrentScene); } }

        public static void Register(string sceneName, Action build)
        {
            scenes.RemoveAll(s => s.Key == sceneName);
            scenes.Add(new KeyValuePair<string, Action>(sceneName, build));
        }

        /// <summary>Loads a scene at once: every object goes and the registered builder makes the new ones.</summary>
        public static void Load(string sceneName)
        {
            int index = scenes.FindIndex(s => s.Key == sceneName);
            if (index < 0) { Debug.LogError("Scene '" + sceneName + "' couldn't be loaded: it is not registered"); return; }
            foreach (GameObject go in objects.ToList()) DestroyNow(go);
            Time.timeSinceLevelLoad = 0;
            CurrentScene = sceneName;
            Build(scenes[index].Value);
        }

        internal static void LoadAtFrameEnd(string sceneName) { sceneToLoad = sceneName; }
        internal static string SceneName(int index) { return scenes[index].Key; }

        /// <summary>Runs the builder with Awake and OnEnable held back until it is done, as in a scene load.</summary>
        public static void Build(Action build)
        {
            bool outer = !building;
            building = true;
            try { build(); }
            finally { if (outer) building = false; }
            if (!outer) return;
            foreach (Component c in components.ToList())
            {
                if (c is MonoBehaviour mb && !mb.awoken && !mb.destroyed && mb.gameObject.activeInHierarchy) Wake(mb);
            }
        }

        /// <summary>Runs one frame of dt seconds of real time (scaled by Time.timeScale).</summary>
        public static void Frame(float dt = 1f / 60f)
        {
            Input.BeginFrame();
            Time.frameCount++;
            // Time.deltaTime is not capped here, unlike Unity, where Time.maximumDeltaTime bounds
            // it. One Frame with a large dt therefore runs every fixed step it covers at once.
            Time.deltaTime = dt * Time.timeScale;
            Time.Advance(Time.deltaTime);

            foreach (MonoBehaviour mb in Live())
            {
                if (!mb.started && mb.enabled && !mb.destroyed && mb.gameObject.activeInHierarchy)
                {
                    mb.started = true;
                    Call(mb, "Start");
                }
            }

            if (Time.timeScale > 0)
            {
                fixedClock += Time.deltaTime;
                float frameDelta = Time.deltaTime;
                Time.deltaTime = Time.fixedDeltaTime;
                while (fixedClock >= Time.fixedDeltaTime - 1e-6)
                {
                    fixedClock -= Time.fixedDeltaTime;
                    Each("FixedUpdate");
                }
                Time.deltaTime = frameDelta;
            }

            Each("Update");
            RunRoutines();
            foreach (Pending p in invokes.Where(i => Time.time >= i.at - 1e-5f).ToList())
            {
                invokes.Remove(p);
                if (p.owner) Call(p.owner, p.method);
            }
            foreach (Animator animator in components.OfType<Animator>().ToList())
            {
                if (animator && animator.isActiveAndEnabled) animator.Tick(Time.deltaTime);
            }
            Each("LateUpdate");

            foreach (Doomed d in doomed.Where(d => Time.time >= d.at - 1e-5f).ToList())
            {
                doomed.Remove(d);
                DestroyNow(d.target);
            }
            Input.EndFrame();
            if (sceneToLoad != null)
            {
                string name = sceneToLoad;
                sceneToLoad = null;
                Load(name);
            }
        }

        /// <summary>Runs frames of dt seconds until the given seconds of real time have passed.</summary>
        public static void Run(float seconds, float dt = 1f / 60f)
        {
            for (int i = (int)Math.Ceiling(seconds / dt - 1e-4); i > 0; i--) Frame(dt);
        }

        /// <summary>Holds a key down for the next frame.</summary>
        public static void Press(KeyCode key) { Input.pending.Add(key); }

        /// <summary>Clicks a mouse button for the next frame.</summary>
        public static void Click(int button) { Input.pending.Add(KeyCode.Mouse0 + button); }

        /// <summary>Clears every object, scene, saved value, clock and log, for a fresh start.</summary>
        public static void Reset()
        {
            foreach (GameObject go in objects.ToList()) DestroyNow(go);
            objects.Clear(); components.Clear(); routines.Clear(); invokes.Clear(); doomed.Clear(); scenes.Clear();
            Log.Clear(); Errors.Clear();
            sceneToLoad = null; CurrentScene = null; fixedClock = 0;
            PlayerPrefs.DeleteAll();
            Time.Reset();
            Input.pending.Clear();
            Input.EndFrame();
            AudioListener.volume = 1;
        }

        static IEnumerable<MonoBehaviour> Live() { return components.OfType<MonoBehaviour>().ToList(); }

        static void Each(string method)
        {
            foreach (MonoBehaviour mb in Live())
            {
                if (mb.started && mb.enabled && !mb.destroyed && mb.gameObject.activeInHierarchy) Call(mb, method);
            }
        }

        static void Wake(MonoBehaviour mb)
        {
            mb.awoken = true;
            Call(mb, "Awake");
            if (mb.enabled && !mb.destroyed && mb.gameObject.activeInHierarchy) Call(mb, "OnEnable");
        }

        internal static void Added(Component c)
        {
            if (!building && c is MonoBehaviour mb && c.gameObject.activeInHierarchy) Wake(mb);
        }

        internal static void ActivationChanged(GameObject go, bool nowActive)
        {
            foreach (Transform t in go.transform.SelfAndDescendants().ToList())
            {
                bool reached = true;
                for (Transform x = t; x != go.transform; x = x.parent) reached &= x.gameObject.activeSelf;
                if (!reached) continue;
                foreach (MonoBehaviour mb in t.gameObject.components.OfType<MonoBehaviour>().ToList())
                {
                    if (nowActive)
                    {
                        if (building || mb.destroyed) continue;
                        if (!mb.awoken) Wake(mb);
                        else if (mb.enabled) Call(mb, "OnEnable");
                    }
                    else
                    {
                        routines.RemoveAll(r => r.owner == mb);
                        if (mb.awoken && mb.enabled) Call(mb, "OnDisable");
                    }
                }
            }
        }

        static MethodInfo Find(Type type, string name, bool withValue)
        {
            if (methods.TryGetValue((type, name + withValue), out MethodInfo found)) return found;
            for (Type t = type; t != null && found == null; t = t.BaseType)
            {
                found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .Where(m => m.Name == name && m.GetParameters().Length <= 1)
                    .OrderBy(m => m.GetParameters().Length == (withValue ? 1 : 0) ? 0 : 1).FirstOrDefault();
            }
            return methods[(type, name + withValue)] = found;
        }

        /// <summary>Calls a named method as the engine does; an exception is logged and the caller goes on.</summary>
        internal static bool Call(Component target, string name, object value = null)
        {
            MethodInfo method = Find(target.GetType(), name, value != null);
            if (method == null) return false;
            try
            {
                object result = method.Invoke(target, method.GetParameters().Length == 1 ? new[] { value } : null);
                if (result is IEnumerator routine && target is MonoBehaviour mb) StartCoroutine(mb, routine);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
            }
            return true;
        }

        internal static void Send(IEnumerable<GameObject> targets, string method, object value, SendMessageOptions options)
        {
            bool received = false;
            foreach (GameObject go in targets.ToList())
            {
                if (!go.activeInHierarchy) continue;
                foreach (MonoBehaviour mb in go.components.OfType<MonoBehaviour>().ToList())
                {
                    if (!mb.destroyed) received |= Call(mb, method, value);
                }
            }
            if (!received && options == SendMessageOptions.RequireReceiver) Debug.LogError("SendMessage " + method + " has no receiver!");
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator body)
        {
            if (!owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
                return null;
            }
            var routine = new Routine { owner = owner, body = body };
            if (Step(routine)) routines.Add(routine);
            return new Coroutine { routine = routine };
        }

        static bool Step(Routine routine)
        {
            try
            {
                if (!routine.body.MoveNext()) return false;
            }
            catch (Exception e)
            {
                Debug.LogException(e);
                return false;
            }
            routine.frame = Time.frameCount + 1;
            // Only WaitForSeconds delays a routine here. Any other yielded value, including a
            // nested Coroutine, resumes the routine on the next frame, unlike Unity, which holds a
            // routine that yields a Coroutine until that coroutine ends.
            routine.at = routine.body.Current is WaitForSeconds wait ? Time.time + wait.seconds : 0;
            return true;
        }

        static void RunRoutines()
        {
            foreach (Routine r in routines.ToList())
            {
                if (!routines.Contains(r) || Time.frameCount < r.frame || Time.time < r.at - 1e-5f) continue;
                routines.Remove(r);
                if (Step(r)) routines.Add(r);
            }
        }

        internal static void Destroy(Object target, float t)
        {
            doomed.Add(new Doomed { target = target, at = Time.time + t });
        }

        static void DestroyNow(Object target)
        {
            if (!target) return;
            if (target is GameObject go)
            {
                if (go.activeInHierarchy) ActivationChanged(go, false);
                foreach (Transform t in go.transform.SelfAndDescendants().Reverse().ToList())
                {
                    foreach (Component c in t.gameObject.components.ToList()) Remove(c, false);
                    t.gameObject.destroyed = true;
                    objects.Remove(t.gameObject);
                }
                go.transform.parent?.children.Remove(go.transform);
            }
            else if (target is Component c)
            {
                Remove(c, true);
                c.gameObject.components.Remove(c);
            }
        }

        static void Remove(Component c, bool disable)
        {
            if (c.destroyed) return;
            if (c is MonoBehaviour mb)
            {
                if (disable && mb.awoken && mb.enabled && mb.gameObject.activeInHierarchy) Call(mb, "OnDisable");
                if (mb.awoken) Call(mb, "OnDestroy");
                routines.RemoveAll(r => r.owner == mb);
                invokes.RemoveAll(i => i.owner == mb);
            }
            c.destroyed = true;
            components.Remove(c);
        }

        /// <summary>Copies an object, or a component's object, with its children and components.</summary>
        internal static Object Clone(Object original)
        {
            GameObject source = original is GameObject g ? g : ((Component)original).gameObject;
            var map = new Dictionary<Object, Object>();
            bool outer = !building;
            building = true;
            GameObject copy = CloneTree(source, null, map);
            copy.name = source.name + "(Clone)";
            foreach (Component c in map.Values.OfType<Component>())
            {
                foreach (FieldInfo f in Fields(c.GetType()))
                {
                    // Only fields typed as a single Object are remapped to their copies. A
                    // reference kept in an array or list still points at the original, unlike
                    // Unity's Instantiate, which remaps those as well.
                    if (f.GetValue(c) is Object o && map.TryGetValue(o, out Object mapped)) f.SetValue(c, mapped);
                }
            }
            if (outer) building = false;
            if (outer && copy.activeInHierarchy)
            {
                foreach (MonoBehaviour mb in copy.GetComponentsInChildren<MonoBehaviour>()) Wake(mb);
            }
            return original is GameObject ? copy : map[original];
        }

        static GameObject CloneTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(source.name) { tag = source.tag };
            copy.activeSelfFlag = source.activeSelf;
            map[source] = copy;
            map[source.transform] = copy.transform;
            copy.transform.SetParent(parent, false);
            copy.transform.localPosition = source.transform.localPosition;
            copy.transform.localRotation = source.transform.localRotation;
            foreach (Component c in source.components.Where(c => !(c is Transform)))
            {
                var clone = (Component)c.ShallowCopy();
                if (clone is MonoBehaviour mb) { mb.awoken = false; mb.started = false; }
                map[c] = copy.Attach(clone);
            }
            foreach (Transform child in source.transform.children) CloneTree(child.gameObject, copy.transform, map);
            return copy;
        }

        static IEnumerable<FieldInfo> Fields(Type type)
        {
            for (Type t = type; t != null && t != typeof(Component); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (typeof(Object).IsAssignableFrom(f.FieldType)) yield return f;
                }
            }
        }
    }
}
