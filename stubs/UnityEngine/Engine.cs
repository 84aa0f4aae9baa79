// Stand-in for the Unity engine's player loop (not Unity itself): the scene registry, the life
// cycle of scripts, the frame loop, coroutines, Invoke, deferred Destroy and scene loading.
// The example (example/) plays the rest of Unity's part: it fills the registry and runs frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        internal class Pending { public Object target; public string method; public double at; }

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<Pending> invokes = new List<Pending>();
        static readonly List<Pending> destroys = new List<Pending>();
        static readonly List<Action> deferred = new List<Action>();
        static readonly Dictionary<int, KeyValuePair<string, Action>> scenes = new Dictionary<int, KeyValuePair<string, Action>>();
        static readonly Dictionary<string, MethodInfo[]> methods = new Dictionary<string, MethodInfo[]>();
        internal static double time, fixedTime;
        static int pendingLevel = -1;
        static AsyncOperation asyncLoad;
        static bool loading;

        public static int frameCount { get; private set; }
        /// <summary>Set by Application.Quit: the run is over.</summary>
        public static bool quit { get; internal set; }

        /// <summary>Registers a scene as the build settings list it: index, name and what it holds.</summary>
        public static void AddScene(int index, string name, Action build)
        {
            scenes[index] = new KeyValuePair<string, Action>(name, build);
        }

        internal static int SceneIndex(string name)
        {
            // A name with no registered scene makes First throw InvalidOperationException here.
            // Unity instead logs an error that the scene is not in the build settings and keeps
            // the current scene.
            return scenes.First(s => s.Value.Key == name).Key;
        }

        public static string SceneName(int index) { return scenes[index].Key; }

        /// <summary>A fresh start of the player: no objects, prefs read again, then scene 0.</summary>
        public static void Start()
        {
            foreach (GameObject go in objects) go.destroyed = true;
            objects.Clear(); coroutines.Clear(); invokes.Clear(); destroys.Clear(); deferred.Clear();
            time = fixedTime = 0; frameCount = 0; pendingLevel = -1; asyncLoad = null; quit = false;
            Time.timeScale = 1; Time.deltaTime = 0;
            Input.Clear();
            PlayerPrefs.Load();
            LoadNow(0);
        }

        /// <summary>Runs an action at the start of the next frame (results that SDKs deliver later).</summary>
        public static void Defer(Action action) { deferred.Add(action); }

        /// <summary>Turns a built object into a prefab: out of the scene, used only by Instantiate.</summary>
        public static GameObject Prefab(GameObject go)
        {
            foreach (GameObject g in Tree(go)) { objects.Remove(g); g.registered = false; }
            return go;
        }

        public static IEnumerable<GameObject> Live() { return objects.Where(g => !g.destroyed).ToList(); }

        internal static void Register(GameObject go)
        {
            objects.Add(go);
            go.registered = true;
        }

        internal static List<GameObject> Tree(GameObject go)
        {
            List<GameObject> list = new List<GameObject> { go };
            foreach (Transform child in go.transform.children.ToList()) list.AddRange(Tree(child.gameObject));
            return list;
        }

        static bool Awake(GameObject go) { return go.registered && !loading && go.activeInHierarchy; }

        internal static void Added(Component c)
        {
            if (c is MonoBehaviour mb && Awake(c.gameObject)) Wake(mb);
        }

        static void Wake(MonoBehaviour mb)
        {
            mb.awoken = true;
            Call(mb, "Awake");
            if (mb.enabled) Call(mb, "OnEnable");
        }

        internal static void Activate(GameObject go)
        {
            if (!Awake(go)) return;
            foreach (MonoBehaviour mb in go.components.OfType<MonoBehaviour>().ToList())
            {
                if (!mb.awoken) Wake(mb);
                else if (mb.enabled) Call(mb, "OnEnable");
            }
        }

        internal static void Deactivate(GameObject go)
        {
            if (!go.registered || loading) return;
            foreach (MonoBehaviour mb in go.components.OfType<MonoBehaviour>().ToList())
            {
                if (mb.awoken && mb.enabled) Call(mb, "OnDisable");
                coroutines.RemoveAll(c => c.owner == mb);
            }
        }

        /// <summary>Calls a script's message by reflection, private ones too; an exception is printed as Unity logs it.</summary>
        internal static bool Call(MonoBehaviour mb, string name, object arg = null, bool withArg = false)
        {
            string key = mb.GetType().FullName + "." + name;
            if (!methods.TryGetValue(key, out MethodInfo[] found))
                methods[key] = found = mb.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                    .Where(m => m.Name == name && m.GetParameters().Length <= 1).ToArray();
            MethodInfo method = found.FirstOrDefault(m => m.GetParameters().Length == 1 && withArg &&
                                                          (arg == null ? !m.GetParameters()[0].ParameterType.IsValueType : m.GetParameters()[0].ParameterType.IsInstanceOfType(arg)))
                                ?? found.FirstOrDefault(m => m.GetParameters().Length == 0);
            if (method == null) return false;
            try
            {
                object result = method.Invoke(mb, method.GetParameters().Length == 1 ? new[] { arg } : null);
                if (result is IEnumerator routine) mb.StartCoroutine(routine);
            }
            catch (TargetInvocationException e) { LogException(e.InnerException); }
            return true;
        }

        public static void LogException(Exception e)
        {
            string at = (e.StackTrace ?? "").Split('\n')[0].Trim();
            Console.WriteLine(e.GetType().Name + ": " + e.Message + (at.Length > 0 ? "\n  " + at : ""));
        }

        internal static GameObject Clone(GameObject original, Vector3? position = null, Quaternion? rotation = null)
        {
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            GameObject copy = CopyTree(original, null, map);
            copy.name = original.name + "(Clone)";
            if (position.HasValue) copy.transform.position = position.Value;
            if (rotation.HasValue) copy.transform.rotation = rotation.Value;
            foreach (KeyValuePair<Object, Object> pair in map)
                if (pair.Key is Component from && !(from is Transform)) CopyFields(from, (Component)pair.Value, map);
            foreach (GameObject g in Tree(copy)) Activate(g);
            return copy;
        }

        static GameObject CopyTree(GameObject from, Transform parent, Dictionary<Object, Object> map)
        {
            GameObject to = new GameObject(from.name) { tag = from.tag, layer = from.layer, active = from.active };
            map[from] = to;
            map[from.transform] = to.transform;
            to.transform.localPosition = from.transform.localPosition;
            to.transform.localRotation = from.transform.localRotation;
            to.transform.localScale = from.transform.localScale;
            if (parent is object) to.transform.Attach(parent);
            foreach (Component c in from.components.Skip(1))
                map[c] = to.AddRaw((Component)Activator.CreateInstance(c.GetType(), true));
            foreach (Transform child in from.transform.children) CopyTree(child.gameObject, to.transform, map);
            return to;
        }

        /// <summary>
        /// Every instance field down to the script's own classes is copied here, private and
        /// unserialized ones and generic collections too, and delegates become null. Unity's
        /// Instantiate copies only serialized fields and leaves the rest at their defaults.
        /// </summary>
        static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
        {
            for (Type t = from.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    f.SetValue(to, Remap(f.GetValue(from), map));
            if (from is Behaviour b) ((Behaviour)to).isEnabled = b.isEnabled;
        }

        static object Remap(object value, Dictionary<Object, Object> map)
        {
            if (value is Object o) return map.TryGetValue(o, out Object copy) ? copy : o;
            if (value is Delegate) return null;
            if (value is Array a)
            {
                Array b = (Array)a.Clone();
                for (int i = 0; i < b.Length; i++) b.SetValue(Remap(b.GetValue(i), map), i);
                return b;
            }
            if (value is ICollection && value.GetType().IsGenericType) return Activator.CreateInstance(value.GetType(), value);
            return value;
        }

        internal static void Destroy(Object obj, float t)
        {
            if (obj) destroys.Add(new Pending { target = obj, at = time + t });
        }

        static void DestroyNow(Object obj)
        {
            if (!obj) return;
            if (obj is GameObject go)
            {
                if (go.transform.parent is object) go.transform.parent.children.Remove(go.transform);
                foreach (GameObject g in Tree(go))
                {
                    // A destroyed object's scripts get OnDestroy but no OnDisable here. Unity
                    // sends OnDisable first to each enabled script on an active object.
                    foreach (MonoBehaviour mb in g.components.OfType<MonoBehaviour>())
                        if (mb.awoken) Call(mb, "OnDestroy");
                    foreach (Component c in g.components) c.destroyed = true;
                    g.destroyed = true;
                    objects.Remove(g);
                }
            }
            else if (obj is Component c)
            {
                // Destroying a single component sends it neither OnDisable nor OnDestroy here.
                // Unity sends OnDestroy to a script that had been awoken, with OnDisable first
                // when it was enabled.
                c.gameObject.components.Remove(c);
                c.destroyed = true;
            }
        }

        internal static void LoadLevel(int index) { pendingLevel = index; }

        internal static AsyncOperation LoadLevelAsync(int index)
        {
            return asyncLoad = new AsyncOperation { level = index };
        }

        static void LoadNow(int index)
        {
            foreach (GameObject go in objects.ToList())
                if (go.transform.parent is null && !go.kept) DestroyNow(go);
            Application.loadedLevel = index;
            loading = true;
            try { scenes[index].Value(); }
            finally { loading = false; }
            foreach (GameObject go in objects.ToList())
                if (go.activeInHierarchy)
                    foreach (MonoBehaviour mb in go.components.OfType<MonoBehaviour>().ToList())
                        if (!mb.awoken && !mb.destroyed) Wake(mb);
            DestroyDue();
        }

        /// <summary>Destroys what is due; after a load, so that what a scene's Awake destroys never starts.</summary>
        static void DestroyDue()
        {
            foreach (Pending p in destroys.Where(p => p.at <= time).ToList())
            {
                destroys.Remove(p);
                DestroyNow(p.target);
            }
        }

        /// <summary>One frame of the player loop, dt seconds long before the time scale.</summary>
        public static void Frame(float dt = 1f / 60f)
        {
            if (WWW.inFlight > 0) System.Threading.Thread.Sleep((int)(dt * 1000));
            frameCount++;
            float scaled = dt * Time.timeScale;
            time += scaled;
            Time.deltaTime = scaled;
            foreach (Action action in deferred.ToList())
            {
                deferred.Remove(action);
                try { action(); }
                catch (Exception e) { LogException(e); }
            }
            Broadcast(null);
            // The fixed step is always 0.02 s, Unity's default Time.fixedDeltaTime, which Unity
            // lets a project change. The 1e-9 slack keeps rounding in the summed times from
            // dropping a step that is due.
            while (fixedTime + 0.02 <= time + 1e-9)
            {
                fixedTime += 0.02;
                Time.deltaTime = 0.02f;
                Broadcast("FixedUpdate");
            }
            Time.deltaTime = scaled;
            Broadcast("Update");
            foreach (Pending p in invokes.Where(p => p.at <= time).ToList())
            {
                invokes.Remove(p);
                MonoBehaviour mb = (MonoBehaviour)p.target;
                if (mb && mb.gameObject.activeInHierarchy) Call(mb, p.method);
            }
            RunCoroutines();
            Broadcast("LateUpdate");
            DestroyDue();
            if (asyncLoad != null)
            {
                // Progress rises by 0.1 a frame whatever the scene holds, and once it reaches 0.9
                // the next frame completes the load. Unity's progress follows the real loading
                // work instead.
                if (asyncLoad.progress < 0.89f) asyncLoad.progress = (float)Math.Round(asyncLoad.progress + 0.1f, 1);
                else
                {
                    asyncLoad.progress = 1;
                    asyncLoad.isDone = true;
                    pendingLevel = asyncLoad.level;
                    asyncLoad = null;
                }
            }
            if (pendingLevel >= 0)
            {
                int level = pendingLevel;
                pendingLevel = -1;
                LoadNow(level);
            }
            Input.EndFrame();
        }

        /// <summary>Start for scripts not yet started, then the message (null: Start only).</summary>
        static void Broadcast(string message)
        {
            foreach (GameObject go in objects.ToList())
                foreach (MonoBehaviour mb in go.components.OfType<MonoBehaviour>().ToList())
                {
                    if (mb.destroyed || !mb.awoken || !mb.enabled || !go.activeInHierarchy) continue;
                    if (!mb.started)
                    {
                        mb.started = true;
                        Call(mb, "Start");
                    }
                    if (message != null && !mb.destroyed && go.activeInHierarchy) Call(mb, message);
                }
        }

        internal static void Advance(Coroutine co)
        {
            co.lastFrame = frameCount;
            try
            {
                if (!co.routine.MoveNext()) { co.done = true; return; }
            }
            catch (Exception e)
            {
                LogException(e);
                co.done = true;
                return;
            }
            co.waitFor = co.routine.Current;
            if (co.waitFor is WaitForSeconds w) co.resumeAt = time + w.seconds;
        }

        static void RunCoroutines()
        {
            foreach (Coroutine co in coroutines.ToList())
            {
                if (!co.done && co.owner && co.owner.gameObject.activeInHierarchy && co.lastFrame != frameCount)
                {
                    object w = co.waitFor;
                    bool ready = w is WaitForSeconds ? time >= co.resumeAt - 1e-9
                        : w is WWW www ? www.isDone
                        : w is Coroutine inner ? inner.done
                        : !(w is AsyncOperation op) || op.isDone;
                    if (ready) Advance(co);
                }
                if (co.done || !co.owner || !co.owner.gameObject.activeInHierarchy) coroutines.Remove(co);
            }
        }
    }
}
