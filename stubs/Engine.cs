// Stand-in for the Unity engine: the object model (Object, GameObject, Component, MonoBehaviour,
// Transform), the frame loop (Awake, Start, Update, Invoke, coroutines, end-of-frame destroys and
// scene loads), Time, Input, PlayerPrefs, Resources, scenes and Application. Unity is not rebuilt:
// Engine is the small surface the host uses to step frames, register scenes and prefabs and set input.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        public static event Action OnReset;
        public static event Action OnSceneLoaded;
        public static Action<string> output = Console.WriteLine;
        public static readonly List<string> log = new List<string>();
        public static readonly List<string> errors = new List<string>();
        public static string sceneName = string.Empty;
        public static bool quit;
        public static int frame;
        public const float frameTime = 1f / 30f;

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static readonly List<Coroutine> routines = new List<Coroutine>();
        static readonly List<Tuple<MonoBehaviour, string, float>> invokes = new List<Tuple<MonoBehaviour, string, float>>();
        static readonly List<Tuple<Object, float>> destroys = new List<Tuple<Object, float>>();
        static List<Action> later = new List<Action>();
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static readonly Dictionary<string, Func<Object>> prefabs = new Dictionary<string, Func<Object>>();
        static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();
        static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
        static string pendingScene;
        internal static int building; // 1 while a scene is built (Awake waits), 2 while a prefab is

        public static IEnumerable<GameObject> Objects { get { return objects.ToArray(); } }
        public static void Log(string line) { log.Add(line); if (output != null) output(line); }
        /// <summary>Runs the action on the next frame, as a service calls back after the call.</summary>
        public static void Later(Action action) { later.Add(action); }
        public static void Scene(string name, Action build) { scenes[name] = build; }
        public static void Prefab(string path, Func<Object> make) { prefabs[path] = make; }

        public static void Reset()
        {
            foreach (var go in objects.ToArray()) go.Kill();
            objects.Clear(); behaviours.Clear(); routines.Clear(); invokes.Clear(); destroys.Clear();
            later.Clear(); loaded.Clear(); log.Clear(); errors.Clear();
            pendingScene = null; sceneName = string.Empty; quit = false; frame = 0; building = 0;
            Time.time = 0; Time.deltaTime = 0; Time.timeScale = 1;
            AudioListener.volume = 1;
            Screen.width = 1280; Screen.height = 800;
            Input.Clear(); Input.mouse = Input.finger = false; Input.mousePosition = new Vector3(Screen.width / 2, Screen.height / 2, 0);
            PlayerPrefs.Load();
            if (OnReset != null) OnReset();
        }

        /// <summary>Loads a scene at once, as at the start; later loads wait for the end of the frame.</summary>
        public static void Load(string name)
        {
            Action build;
            if (!scenes.TryGetValue(name, out build)) { Error("Scene '" + name + "' couldn't be loaded"); return; }
            foreach (var go in objects.Where(o => o.transform.parent == null && !o.kept).ToArray()) go.Kill();
            sceneName = name;
            var before = objects.Count;
            building = 1;
            try { build(); } finally { building = 0; }
            foreach (var go in objects.Skip(before).ToArray()) go.AwakeAll();
            if (OnSceneLoaded != null) OnSceneLoaded();
        }

        public static Object Resource(string path)
        {
            Object o;
            Func<Object> make;
            if (loaded.TryGetValue(path, out o)) return o;
            if (!prefabs.TryGetValue(path, out make)) return null;
            var was = building;
            building = 2;
            try { o = make(); } finally { building = was; }
            return loaded[path] = o;
        }

        public static void Step()
        {
            frame++;
            Time.deltaTime = frameTime * Time.timeScale;
            Time.time += Time.deltaTime;
            var now = later; later = new List<Action>();
            foreach (var a in now) Run(a);
            for (var again = true; again;)
            {
                again = false;
                foreach (var b in behaviours.ToArray())
                    if (Begin(b)) again = true;
            }
            foreach (var b in behaviours.ToArray())
                if (b.started && b.Live) Call(b, "Update");
            var due = invokes.Where(i => i.Item3 <= Time.time).ToList();
            invokes.RemoveAll(due.Contains);
            foreach (var i in due.OrderBy(i => i.Item3))
                if (!i.Item1.destroyed && !Call(i.Item1, i.Item2)) Error("Trying to Invoke method: " + i.Item2 + " couldn't be called.");
            foreach (var c in routines.ToArray())
                if (c.frame != frame) c.Tick();
            routines.RemoveAll(c => c.done);
            var gone = destroys.Where(d => d.Item2 <= Time.time).ToList();
            destroys.RemoveAll(gone.Contains);
            foreach (var d in gone) d.Item1.Kill();
            if (pendingScene != null) { var name = pendingScene; pendingScene = null; Load(name); }
            Input.Clear();
        }

        /// <summary>Runs the object's pending Starts now, as a frame does before any contact it can have.</summary>
        public static void Begin(GameObject o) { foreach (var b in o.GetComponents<MonoBehaviour>()) Begin(b); }

        static bool Begin(MonoBehaviour b)
        {
            if (b.started || !b.awoken || !b.Live) return false;
            b.started = true;
            Call(b, "Start");
            return true;
        }

        internal static void LoadLater(string name) { pendingScene = name; }
        internal static void Invoke(MonoBehaviour b, string name, float delay) { invokes.Add(Tuple.Create(b, name, Time.time + delay)); }
        internal static void Destroy(Object o, float delay) { destroys.Add(Tuple.Create(o, Time.time + delay)); }

        internal static void Error(string text) { errors.Add(text); Log(text); }

        internal static bool Run(Action a)
        {
            try { a(); return true; }
            catch (Exception e) { if (e is TargetInvocationException) e = e.InnerException; Error(e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace); return false; }
        }

        internal static void Stop(Predicate<Coroutine> which)
        {
            foreach (var c in routines.Where(c => which(c))) c.done = true;
            routines.RemoveAll(which);
        }

        internal static MethodInfo Method(Type type, string name, int args)
        {
            var key = type.FullName + "." + name + "/" + args;
            MethodInfo m;
            if (methods.TryGetValue(key, out m)) return m;
            for (var t = type; t != null && m == null; t = t.BaseType)
                m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(x => x.Name == name && x.GetParameters().Length == args);
            return methods[key] = m;
        }

        /// <summary>Calls a method by name, as Unity's messages do; false when there is none.</summary>
        internal static bool Call(MonoBehaviour b, string name, params object[] args)
        {
            var m = Method(b.GetType(), name, args.Length);
            if (m == null) return false;
            Run(() => m.Invoke(b, args));
            return true;
        }
    }

    public class Object
    {
        internal bool destroyed;
        string objectName = string.Empty;
        public virtual string name { get { return objectName; } set { objectName = value; } }

        public static implicit operator bool(Object o) { return !ReferenceEquals(o, null) && !o.destroyed; }
        public static bool operator ==(Object a, Object b)
        {
            bool an = !a, bn = !b;
            return an || bn ? an && bn : ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public override bool Equals(object o) { return ReferenceEquals(this, o); }
        public override int GetHashCode() { return base.GetHashCode(); }

        internal virtual void Kill() { destroyed = true; }

        public static void Destroy(Object obj) { Destroy(obj, 0); }
        public static void Destroy(Object obj, float t) { if (obj) Engine.Destroy(obj, t); }
        /// <summary>
        /// Unity also accepts a component here and keeps its object's hierarchy. This stub casts to
        /// GameObject, so passing a component throws InvalidCastException, and it marks whatever
        /// root the object has.
        /// </summary>
        public static void DontDestroyOnLoad(Object obj)
        {
            ((GameObject)obj).transform.root.gameObject.kept = true;
        }

        public static T FindObjectOfType<T>() where T : Object { return FindObjectsOfType<T>().FirstOrDefault(); }
        public static T[] FindObjectsOfType<T>() where T : Object
        {
            return Engine.objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<T>()).ToArray();
        }

        /// <summary>
        /// Unity can also clone a single component and return the matching clone. This stub casts
        /// to GameObject, so only GameObjects can be passed.
        /// </summary>
        public static Object Instantiate(Object original)
        {
            var src = (GameObject)original;
            var map = new Dictionary<Object, Object>();
            var copy = Clone(src, null, map);
            copy.name = src.name + "(Clone)";
            // Field values are copied as they are. A field that points at an object or component
            // inside the original still points at the original afterwards, while Unity remaps such
            // references to the matching parts of the clone.
            foreach (var pair in map)
                if (pair.Key is Component && !(pair.Key is Transform)) CopyFields(pair.Key, pair.Value);
            copy.AwakeAll();
            return copy;
        }

        static GameObject Clone(GameObject src, Transform parent, Dictionary<Object, Object> map)
        {
            var go = new GameObject(src.name) { tag = src.tag, activeSelf = src.activeSelf };
            map[src] = go; map[src.transform] = go.transform;
            go.transform.parentRaw = parent;
            if (parent != null) parent.children.Add(go.transform);
            go.transform.localPosition = src.transform.localPosition;
            go.transform.localRotation = src.transform.localRotation;
            go.transform.localScale = src.transform.localScale;
            foreach (var c in src.components.Skip(1))
                map[c] = go.Attach((Component)Activator.CreateInstance(c.GetType(), true), false);
            foreach (var child in src.transform.children) Clone(child.gameObject, go.transform, map);
            return go;
        }

        static void CopyFields(Object from, Object to)
        {
            for (var t = from.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    f.SetValue(to, f.GetValue(from));
            var b = from as Behaviour;
            if (b != null) ((Behaviour)to).enabled = b.enabled;
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool kept, inScene;
        public string tag = "Untagged";
        public bool activeSelf { get; internal set; } = true;
        public Transform transform { get; private set; }
        public GameObject gameObject { get { return this; } }

        public GameObject(string name)
        {
            this.name = name;
            transform = (Transform)Attach(new Transform(), false);
            inScene = Engine.building != 2;
            if (inScene) Engine.objects.Add(this);
        }

        public bool activeInHierarchy
        {
            get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        /// <summary>
        /// Unity sends OnEnable and OnDisable as an object turns on and off. This stub sends
        /// neither: it only awakes objects that become active for the first time, and stops the
        /// tree's coroutines when the object turns off.
        /// </summary>
        public void SetActive(bool value)
        {
            if (activeSelf == value) return;
            var was = activeInHierarchy;
            activeSelf = value;
            if (!was && activeInHierarchy) AwakeAll();
            if (was && !value)
            {
                var tree = new HashSet<GameObject>(Tree());
                Engine.Stop(c => tree.Contains(c.owner.gameObject));
            }
        }

        internal IEnumerable<GameObject> Tree()
        {
            yield return this;
            foreach (var child in transform.children.ToArray())
                foreach (var go in child.gameObject.Tree()) yield return go;
        }

        internal void AwakeAll()
        {
            if (!inScene || Engine.building != 0 || !activeInHierarchy) return;
            foreach (var c in components.ToArray()) (c as MonoBehaviour)?.DoAwake();
            foreach (var child in transform.children.ToArray()) child.gameObject.AwakeAll();
        }

        internal Component Attach(Component c, bool awake)
        {
            c.gameObject = this;
            components.Add(c);
            var b = c as MonoBehaviour;
            if (b != null && inScene) Engine.behaviours.Add(b);
            if (awake && b != null && inScene && Engine.building == 0 && activeInHierarchy) b.DoAwake();
            return c;
        }

        /// <summary>
        /// No OnDisable or OnDestroy message is sent here, unlike Unity, which sends them to each
        /// destroyed script.
        /// </summary>
        internal override void Kill()
        {
            if (destroyed) return;
            transform.parent?.children.Remove(transform);
            foreach (var go in Tree().ToArray())
            {
                go.destroyed = true;
                Engine.objects.Remove(go);
                foreach (var c in go.components.ToArray()) c.Kill();
            }
        }

        public T AddComponent<T>() where T : Component { return (T)Attach((Component)Activator.CreateInstance(typeof(T), true), true); }
        public Component AddComponent(Type type) { return Attach((Component)Activator.CreateInstance(type, true), true); }
        public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }
        public T[] GetComponents<T>() { return components.OfType<T>().ToArray(); }
        public T[] GetComponentsInChildren<T>() { return Tree().SelectMany(g => g.components.OfType<T>()).ToArray(); }

        public void SendMessage(string methodName) { SendMessage(methodName, null); }
        public void SendMessage(string methodName, object value, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            if (!activeInHierarchy) return;
            var args = value == null ? new object[0] : new[] { value };
            var any = false;
            foreach (var b in components.OfType<MonoBehaviour>().ToArray()) any |= Engine.Call(b, methodName, args);
            if (!any && options == SendMessageOptions.RequireReceiver) Engine.Error("SendMessage " + methodName + " has no receiver!");
        }

        /// <summary>
        /// Matches only the object's own name. Unity also accepts a slash-separated path down the
        /// hierarchy, which finds nothing here.
        /// </summary>
        public static GameObject Find(string name) { return Engine.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy); }
        /// <summary>
        /// A tag that is not defined gives null in this stub, unlike Unity, which throws.
        /// </summary>
        public static GameObject FindWithTag(string tag) { return Engine.objects.FirstOrDefault(o => o.tag == tag && o.activeInHierarchy); }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        /// <summary>
        /// Only the getter reads the object's name. Setting name on a component goes through
        /// Object's setter and renames the component alone, while Unity renames its GameObject. The
        /// tag below has no setter, unlike Unity's.
        /// </summary>
        public override string name { get { return gameObject.name; } }
        public string tag { get { return gameObject.tag; } }
        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }

        internal override void Kill()
        {
            destroyed = true;
            gameObject.components.Remove(this);
            var b = this as MonoBehaviour;
            if (b != null) Engine.behaviours.Remove(b);
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;
        internal bool Live { get { return !destroyed && enabled && gameObject.activeInHierarchy; } }

        internal void DoAwake()
        {
            if (awoken) return;
            awoken = true;
            Engine.Call(this, "Awake");
        }

        public void Invoke(string methodName, float time) { Engine.Invoke(this, methodName, time); }

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            var c = new Coroutine(this, routine);
            Engine.routines.Add(c);
            c.Tick();
            return c;
        }

        public void StopCoroutine(Coroutine routine) { Engine.Stop(c => c == routine); }

        public static void print(object message) { Debug.Log(message); }
    }

    public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

    public sealed class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class Coroutine
    {
        internal readonly MonoBehaviour owner;
        readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal bool done;
        internal int frame;
        float until = -1;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine) { this.owner = owner; stack.Push(routine); }

        /// <summary>Resumes the routine if what it waits for has come, and runs it to its next yield.</summary>
        internal void Tick()
        {
            if (done || owner.destroyed) { done = true; return; }
            if (until >= 0 && Time.time < until) return;
            until = -1; frame = Engine.frame;
            while (stack.Count > 0)
            {
                var top = stack.Peek();
                var more = false;
                if (!Engine.Run(() => more = top.MoveNext())) done = true;
                if (done) return;
                if (!more) { stack.Pop(); continue; }
                var y = top.Current;
                // Only nested IEnumerators are waited on. A yielded Coroutine is treated like null
                // and resumes next frame, whereas Unity waits for that coroutine to finish.
                if (y is IEnumerator) { stack.Push((IEnumerator)y); continue; }
                if (y is WaitForSeconds) until = Time.time + ((WaitForSeconds)y).seconds;
                return;
            }
            done = true;
        }
    }

    public sealed class Transform : Component, IEnumerable
    {
        internal Transform parentRaw;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;

        public Transform parent
        {
            get { return parentRaw; }
            set
            {
                var p = position; var r = rotation;
                parentRaw?.children.Remove(this);
                parentRaw = value;
                value?.children.Add(this);
                position = p; rotation = r;
            }
        }

        public Transform root { get { return parentRaw == null ? this : parentRaw.root; } }

        public Vector3 position
        {
            // The parent's scale is left out, so children of a scaled parent sit at unscaled
            // offsets, unlike Unity.
            get { return parentRaw == null ? localPosition : parentRaw.position + parentRaw.rotation * localPosition; }
            set { localPosition = parentRaw == null ? value : Quaternion.Inverse(parentRaw.rotation) * (value - parentRaw.position); }
        }

        public Quaternion rotation
        {
            get { return parentRaw == null ? localRotation : parentRaw.rotation * localRotation; }
            set { localRotation = parentRaw == null ? value : Quaternion.Inverse(parentRaw.rotation) * value; }
        }

        public Vector3 eulerAngles { get { return rotation.eulerAngles; } }

        public Transform Find(string path)
        {
            var t = this;
            foreach (var part in path.Split('/'))
                if ((t = t?.children.FirstOrDefault(c => c.name == part)) == null) return null;
            return t;
        }

        public Transform FindChild(string name) { return Find(name); }
        public void LookAt(Transform target) { rotation = Quaternion.LookRotation(target.position - position, Vector3.up); }
        public IEnumerator GetEnumerator() { return children.ToList().GetEnumerator(); }
    }

    public static class Time
    {
        public static float time;
        public static float deltaTime;
        public static float timeScale = 1;
    }

    public enum KeyCode { Escape = 27 }

    public struct Touch
    {
        public Vector2 position;
        public TouchPhase phase;
    }

    /// <summary>
    /// Began and Moved are absent, so a touch here is Stationary while held and Ended on release.
    /// </summary>
    public enum TouchPhase { Stationary, Ended, Canceled }

    /// <summary>Input as the host sets it: keys and button edges last one frame, a held button is touch 0.</summary>
    public static class Input
    {
        static readonly HashSet<KeyCode> down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>(), upNext = new HashSet<KeyCode>();
        static bool mouseDown, mouseUp, fingerUp;
        static float axisX, axisY;
        internal static bool mouse, finger;
        public static Vector3 mousePosition, fingerPosition;

        public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
        public static bool GetKeyUp(KeyCode key) { return up.Contains(key); }
        /// <summary>
        /// Only button 0 exists here. Buttons 1 and 2 always read false, while Unity reports the
        /// right and middle buttons.
        /// </summary>
        public static bool GetMouseButtonDown(int button) { return button == 0 && mouseDown; }
        public static bool GetMouseButtonUp(int button) { return button == 0 && mouseUp; }
        public static bool GetMouseButton(int button) { return button == 0 && mouse; }
        /// <summary>A held button is touch 0 and a second finger the next; on its release frame a touch has ended but still counts.</summary>
        public static int touchCount { get { return (mouse || mouseUp ? 1 : 0) + (finger || fingerUp ? 1 : 0); } }
        public static Touch GetTouch(int index) { return index == 0 && (mouse || mouseUp) ? Held(mousePosition, mouse) : Held(fingerPosition, finger); }
        static Touch Held(Vector3 position, bool held) { return new Touch { position = position, phase = held ? TouchPhase.Stationary : TouchPhase.Ended }; }
        /// <summary>
        /// Any other axis name gives 0 here. Unity throws for an axis that is not set up, and
        /// default axes such as Horizontal take values from keys.
        /// </summary>
        public static float GetAxis(string axisName) { return axisName == "Mouse X" ? axisX : axisName == "Mouse Y" ? axisY : 0; }

        /// <summary>The key goes down for this frame and up on the next.</summary>
        public static void PressKey(KeyCode key) { down.Add(key); upNext.Add(key); }
        public static void SetMouse(bool held, Vector3 position)
        {
            mousePosition = position;
            if (held != mouse) { mouseDown = held; mouseUp = !held; }
            mouse = held;
        }
        public static void SetFinger(bool held, Vector3 position)
        {
            fingerPosition = position;
            fingerUp = finger && !held;
            finger = held;
        }
        public static void Move(float dx, float dy) { axisX = dx; axisY = dy; mousePosition += new Vector3(dx, dy, 0); }

        internal static void Clear()
        {
            down.Clear(); up.Clear(); up.UnionWith(upNext); upNext.Clear();
            mouseDown = mouseUp = fingerUp = false; axisX = axisY = 0;
        }
    }

    /// <summary>Saved values: in memory, written to Engine's prefs file when the host names one.</summary>
    public static class PlayerPrefs
    {
        public static string file;
        static readonly Dictionary<string, object> values = new Dictionary<string, object>();
        public static IEnumerable<KeyValuePair<string, object>> All { get { return values.OrderBy(p => p.Key); } }

        public static int GetInt(string key, int defaultValue = 0) { object v; return values.TryGetValue(key, out v) && v is int ? (int)v : defaultValue; }
        public static string GetString(string key, string defaultValue = "") { object v; return values.TryGetValue(key, out v) && v is string ? (string)v : defaultValue; }
        /// <summary>
        /// Each set writes the file at once, while Unity writes prefs on Save or on quit.
        /// </summary>
        public static void SetInt(string key, int value) { values[key] = value; Save(); }
        public static void SetString(string key, string value) { values[key] = value; Save(); }

        public static void Save()
        {
            if (file != null) File.WriteAllLines(file, values.Select(p => p.Key + "\t" + (p.Value is int ? "i" : "s") + "\t" + p.Value));
        }

        internal static void Load()
        {
            values.Clear();
            if (file == null || !File.Exists(file)) return;
            foreach (var parts in File.ReadAllLines(file).Select(l => l.Split('\t')).Where(p => p.Length == 3))
                values[parts[0]] = parts[1] == "i" ? (object)int.Parse(parts[2]) : parts[2];
        }
    }

    public static class Resources
    {
        public static Object Load(string path) { return Engine.Resource(path); }
    }

    public static class Application
    {
        public static string productName = "Archery";
        public static void LoadLevel(string name) { SceneManagement.SceneManager.LoadScene(name); }
        /// <summary>
        /// Only logs the address, while Unity opens it in the browser.
        /// </summary>
        public static void OpenURL(string url) { Engine.Log("[OpenURL] " + url); }
        /// <summary>
        /// Only raises the flag and logs, while Unity closes the player.
        /// </summary>
        public static void Quit() { Engine.quit = true; Engine.Log("[Application] quit"); }
    }

    public static class Screen
    {
        public static int width = 1280;
        public static int height = 800;
    }

    public static class Debug
    {
        /// <summary>
        /// A null message throws NullReferenceException here, while Unity logs the word Null.
        /// </summary>
        public static void Log(object message) { Engine.Log(message.ToString()); }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HideInInspector : Attribute { }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>The load takes effect at the end of the frame.</summary>
        public static void LoadScene(string sceneName) { Engine.LoadLater(sceneName); }
    }
}
