// Stand-in for the Unity engine (UnityEngine core): objects, components and their callbacks,
// messages, frames, Invoke and coroutines, transforms, time, input, scenes, Application and Debug.
// It is a plain scene model, not Unity; the static Engine class is what the host uses to drive it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        [NonSerialized] internal bool destroyed;
        string objectName = "";
        public virtual string name { get => objectName; set => objectName = value; }

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = a is null || a.destroyed, bNull = b is null || b.destroyed;
            if (aNull || bNull) return aNull && bNull;
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => !(o is null) && !o.destroyed;
        public override bool Equals(object o) => o is Object other ? this == other : o is null && destroyed;
        public override int GetHashCode() => System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this);

        public static void Destroy(Object obj, float t = 0f) => Engine.Destroy(obj, t);
        public static void DontDestroyOnLoad(Object obj)
        {
            GameObject go = obj as GameObject ?? (obj as Component)?.gameObject;
            // This marks the whole root tree of any object given, even a child. Unity accepts only
            // root objects and logs a warning for others.
            if (go != null) go.transform.root.gameObject.dontDestroy = true;
        }
        public static T Instantiate<T>(T original) where T : Object => Engine.Instantiate(original, null, null);
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
            => Engine.Instantiate(original, position, rotation);
        public static Object FindObjectOfType(Type type)
            => Engine.SceneObjects().Where(g => g.activeInHierarchy).SelectMany(g => g.components).FirstOrDefault(c => type.IsInstanceOfType(c));
        public static T FindObjectOfType<T>() where T : Object => (T)FindObjectOfType(typeof(T));
        public static T[] FindObjectsOfType<T>() where T : Object
            => Engine.SceneObjects().Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<T>().ToArray();
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool active = true, prefab, dontDestroy;
        public string tag = "Untagged";
        public int layer;
        public Transform transform { get; private set; }
        public GameObject gameObject => this;

        public GameObject() : this("GameObject") { }
        public GameObject(string name, params Type[] componentTypes)
        {
            this.name = name;
            transform = componentTypes.Contains(typeof(RectTransform)) ? new RectTransform() : new Transform();
            transform.gameObject = this;
            components.Add(transform);
            Engine.Register(this);
            foreach (Type t in componentTypes.Where(t => !typeof(Transform).IsAssignableFrom(t))) AddComponent(t);
        }

        public bool activeSelf => active;
        public bool activeInHierarchy => active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        public void SetActive(bool value)
        {
            if (active == value) return;
            bool was = activeInHierarchy;
            active = value;
            if (was != activeInHierarchy) Engine.ActivationChanged(this, !was);
        }
        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
        public Component AddComponent(Type type)
        {
            var c = (Component)Activator.CreateInstance(type, true);
            c.gameObject = this;
            components.Add(c);
            Engine.ComponentAdded(c);
            return c;
        }
        public T GetComponent<T>() => components.Where(c => !c.destroyed).OfType<T>().FirstOrDefault();
        public T GetComponentInChildren<T>() => GetComponentsInChildren<T>().FirstOrDefault();
        public T[] GetComponentsInChildren<T>()
        {
            var found = new List<T>();
            void Walk(GameObject g)
            {
                if (!g.activeInHierarchy) return;
                found.AddRange(g.components.Where(c => !c.destroyed).OfType<T>());
                foreach (Transform child in g.transform.children.ToList()) Walk(child.gameObject);
            }
            Walk(this);
            return found.ToArray();
        }
        public T GetComponentInParent<T>()
        {
            for (Transform t = transform; t != null; t = t.parent)
            {
                T c = t.gameObject.GetComponent<T>();
                if (c != null) return c;
            }
            return default;
        }
        /// <summary>Calls the named method, public or private, on every script of this object.</summary>
        public void SendMessage(string methodName, object value = null)
        {
            // A message that no script answers is dropped silently here. Unity's default
            // RequireReceiver option logs an error.
            foreach (var mb in components.OfType<MonoBehaviour>().ToList())
            {
                if (mb.destroyed) continue;
                MethodInfo m = Engine.FindMethod(mb.GetType(), methodName);
                if (m == null) continue;
                Engine.Run(m, mb, m.GetParameters().Length == 0 ? null : new[] { value });
            }
        }
        /// <summary>
        /// A tag that no active object carries gives null, as in Unity. A tag that was never
        /// defined also gives null here, where Unity throws.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag)
            => Engine.SceneObjects().FirstOrDefault(g => g.tag == tag && g.activeInHierarchy);
    }

    public class Component : Object
    {
        [NonSerialized] GameObject owner;
        public GameObject gameObject { get => owner; internal set => owner = value; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public string tag { get => gameObject.tag; set => gameObject.tag = value; }
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T GetComponentInChildren<T>() => gameObject.GetComponentInChildren<T>();
        public T[] GetComponentsInChildren<T>() => gameObject.GetComponentsInChildren<T>();
        public T GetComponentInParent<T>() => gameObject.GetComponentInParent<T>();
        public void SendMessage(string methodName, object value = null) => gameObject.SendMessage(methodName, value);
        internal virtual void Activated() { }
    }

    public class Behaviour : Component
    {
        bool isEnabled = true;
        public bool enabled
        {
            get => isEnabled;
            set
            {
                if (isEnabled == value) return;
                isEnabled = value;
                if (this is MonoBehaviour mb && gameObject.activeInHierarchy && mb.awoken)
                    Engine.Call(mb, value ? "OnEnable" : "OnDisable");
            }
        }
        public bool isActiveAndEnabled => isEnabled && !destroyed && gameObject.activeInHierarchy;
    }

    public sealed class Coroutine
    {
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal MonoBehaviour owner;
        internal int startedFrame;
        internal bool done;

        /// <summary>Runs to the next yield; a yielded IEnumerator runs nested.</summary>
        internal void Step()
        {
            while (stack.Count > 0)
            {
                IEnumerator top = stack.Peek();
                if (top.MoveNext())
                {
                    // Any yielded value that is not an IEnumerator, a wait object included,
                    // resumes at the next frame's step here. Unity honours waits such as
                    // WaitForSeconds.
                    if (top.Current is IEnumerator nested) { stack.Push(nested); continue; }
                    return;
                }
                stack.Pop();
            }
            done = true;
        }
    }

    public class MonoBehaviour : Behaviour
    {
        [NonSerialized] internal bool awoken, started;
        [NonSerialized] internal List<(string method, float remaining)> invokes = new List<(string, float)>();
        [NonSerialized] internal List<Coroutine> coroutines = new List<Coroutine>();

        /// <summary>Calls the named method after the delay, in scaled time.</summary>
        public void Invoke(string methodName, float time) => invokes.Add((methodName, time));
        public void CancelInvoke(string methodName) => invokes.RemoveAll(i => i.method == methodName);
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            var c = new Coroutine { owner = this, startedFrame = Time.frameCount };
            c.stack.Push(routine);
            coroutines.Add(c);
            c.Step();
            return c;
        }
        public void StopAllCoroutines() { foreach (var c in coroutines) c.done = true; coroutines.Clear(); }
    }

    public class Transform : Component
    {
        [NonSerialized] internal Transform parentTransform;
        [NonSerialized] internal readonly List<Transform> children = new List<Transform>();
        Vector3 localPos;
        Vector3 scale = Vector3.one;
        float angle;

        public Transform parent { get => parentTransform; set => SetParent(value); }
        public Transform root => parentTransform == null ? this : parentTransform.root;

        /// <summary>Keeps the world position and angle, as Unity's default does.</summary>
        public void SetParent(Transform newParent)
        {
            // Only position and angle are kept. localScale is left as it was, so the world scale
            // changes under a scaled parent; Unity adjusts localScale to keep it.
            Vector3 world = position;
            float worldAngle = WorldAngle;
            parentTransform?.children.Remove(this);
            parentTransform = newParent;
            newParent?.children.Add(this);
            position = world;
            WorldAngle = worldAngle;
        }

        public Vector3 localPosition { get => localPos; set => localPos = value; }
        public Vector3 position
        {
            get => parentTransform == null ? localPos : parentTransform.TransformPoint(localPos);
            set => localPos = parentTransform == null ? value : parentTransform.InverseTransformPoint(value);
        }
        public Vector3 localScale { get => scale; set => scale = value; }
        public Vector3 lossyScale
        {
            get
            {
                if (parentTransform == null) return scale;
                Vector3 p = parentTransform.lossyScale;
                return new Vector3(p.x * scale.x, p.y * scale.y, p.z * scale.z);
            }
        }
        float WorldAngle
        {
            get => Normalize(parentTransform == null ? angle : parentTransform.WorldAngle + angle);
            set => angle = Normalize(parentTransform == null ? value : value - parentTransform.WorldAngle);
        }
        static float Normalize(float a) { a %= 360f; return a < 0 ? a + 360f : a; }

        /// <summary>
        /// Rotation is a single z angle: the x and y parts of a quaternion or Euler value are
        /// dropped. Unity rotates fully in 3D.
        /// </summary>
        public Quaternion rotation { get => Quaternion.Euler(0, 0, WorldAngle); set => WorldAngle = value.eulerAngles.z; }
        public Vector3 eulerAngles { get => new Vector3(0, 0, WorldAngle); set => WorldAngle = value.z; }
        public Vector3 localEulerAngles { get => new Vector3(0, 0, Normalize(angle)); set => angle = Normalize(value.z); }
        public Vector3 right
        {
            get { double r = WorldAngle * Math.PI / 180; return new Vector3((float)Math.Cos(r), (float)Math.Sin(r), 0); }
            set { if (value.x != 0 || value.y != 0) WorldAngle = (float)(Math.Atan2(value.y, value.x) * 180 / Math.PI); }
        }

        static Vector3 Turn(Vector3 v, float degrees)
        {
            double r = degrees * Math.PI / 180;
            float c = (float)Math.Cos(r), s = (float)Math.Sin(r);
            return new Vector3(v.x * c - v.y * s, v.x * s + v.y * c, v.z);
        }
        public Vector3 TransformPoint(Vector3 p)
        {
            Vector3 s = lossyScale;
            return position + Turn(new Vector3(p.x * s.x, p.y * s.y, p.z * s.z), WorldAngle);
        }
        public Vector3 InverseTransformPoint(Vector3 p)
        {
            Vector3 s = lossyScale;
            Vector3 v = Turn(p - position, -WorldAngle);
            return new Vector3(s.x == 0 ? 0 : v.x / s.x, s.y == 0 ? 0 : v.y / s.y, s.z == 0 ? 0 : v.z / s.z);
        }
        /// <summary>Moves along the object's own axes.</summary>
        public void Translate(Vector3 translation) => position += Turn(translation, WorldAngle);
        /// <summary>
        /// Only the z part is applied; turns about x and y are ignored.
        /// </summary>
        public void Rotate(Vector3 eulers) => angle = Normalize(angle + eulers.z);
        public void Rotate(float x, float y, float z) => Rotate(new Vector3(x, y, z));
    }

    public class RectTransform : Transform { }

    public static class Time
    {
        public static float deltaTime;
        public static float timeScale = 1f;
        public static float time;
        public static float timeSinceLevelLoad;
        public static int frameCount;
    }

    public enum KeyCode { None, Escape, P, Z, Alpha1, Alpha2 }

    /// <summary>Input state that the host sets; Down and Up are true only in the frame of the change.</summary>
    public static class Input
    {
        static readonly Dictionary<string, bool> buttons = new Dictionary<string, bool>(), lastButtons = new Dictionary<string, bool>();
        static readonly Dictionary<KeyCode, bool> keys = new Dictionary<KeyCode, bool>(), lastKeys = new Dictionary<KeyCode, bool>();
        static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

        public static void SetButton(string name, bool down) => buttons[name] = down;
        public static void SetKey(KeyCode key, bool down) => keys[key] = down;
        public static void SetAxis(string name, float value) => axes[name] = value;

        static bool Get<T>(Dictionary<T, bool> d, T k) => d.TryGetValue(k, out bool v) && v;
        /// <summary>
        /// A button that was never set reads false here. Unity throws an ArgumentException for a
        /// button name not set up in its input settings.
        /// </summary>
        public static bool GetButton(string name) => Get(buttons, name);
        public static bool GetButtonDown(string name) => Get(buttons, name) && !Get(lastButtons, name);
        public static bool GetButtonUp(string name) => !Get(buttons, name) && Get(lastButtons, name);
        public static bool GetKey(KeyCode key) => Get(keys, key);
        public static bool GetKeyDown(KeyCode key) => Get(keys, key) && !Get(lastKeys, key);
        public static bool GetKeyUp(KeyCode key) => !Get(keys, key) && Get(lastKeys, key);
        /// <summary>
        /// An axis that was never set reads 0 here. Unity throws for an axis name not set up in its
        /// input settings.
        /// </summary>
        public static float GetAxisRaw(string name) => axes.TryGetValue(name, out float v) ? v : 0f;

        internal static void EndFrame()
        {
            lastButtons.Clear(); foreach (var b in buttons) lastButtons[b.Key] = b.Value;
            lastKeys.Clear(); foreach (var k in keys) lastKeys[k.Key] = k.Value;
        }
        internal static void Clear() { buttons.Clear(); lastButtons.Clear(); keys.Clear(); lastKeys.Clear(); axes.Clear(); }
    }

    public enum RuntimePlatform { LinuxPlayer, WindowsPlayer, OSXPlayer, IPhonePlayer, Android }

    public static class Application
    {
        /// <summary>Taken from the UNITY_PERSISTENT_DATA_PATH setting, else the system's temp folder.</summary>
        public static string persistentDataPath
            => Environment.GetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH") ?? System.IO.Path.GetTempPath();
        /// <summary>
        /// Always LinuxPlayer, whatever the host runs on. Unity reports the real platform.
        /// </summary>
        public static RuntimePlatform platform => RuntimePlatform.LinuxPlayer;
        public static bool quitRequested;
        /// <summary>
        /// Quit only records the request and nothing stops. A Unity player closes.
        /// </summary>
        public static void Quit() => quitRequested = true;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogWarning(object message) => Console.WriteLine("Warning: " + message);
        public static void LogError(object message) => Console.WriteLine("Error: " + message);
    }

    [AttributeUsage(AttributeTargets.Field)] public class HideInInspector : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public class SerializeField : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public class TooltipAttribute : Attribute { public TooltipAttribute(string tooltip) { } }
    [AttributeUsage(AttributeTargets.Field)] public class RangeAttribute : Attribute { public RangeAttribute(float min, float max) { } }
    [AttributeUsage(AttributeTargets.Field)] public class TextAreaAttribute : Attribute { public TextAreaAttribute(int minLines, int maxLines) { } }

    /// <summary>
    /// The host's side of the stand-in: the scene's objects, the frame loop, destroys, prefabs and
    /// instantiation.
    /// </summary>
    public static class Engine
    {
        static readonly List<GameObject> scene = new List<GameObject>();
        static readonly List<MonoBehaviour> pendingAwake = new List<MonoBehaviour>();
        static readonly List<(Object target, float remaining)> pendingDestroy = new List<(Object, float)>();
        static int building;
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        internal static IEnumerable<GameObject> SceneObjects() => scene.Where(g => !g.destroyed).ToList();
        internal static void Register(GameObject go) => scene.Add(go);

        /// <summary>Runs the action as a scene load would: Awake and OnEnable come after it, so fields set in it are seen.</summary>
        public static void Build(Action action)
        {
            building++;
            try { action(); }
            finally { building--; if (building == 0) FlushAwake(); }
        }

        /// <summary>Keeps the object and its children out of the scene, as a prefab asset.</summary>
        public static GameObject MakePrefab(GameObject go)
        {
            go.prefab = true;
            scene.Remove(go);
            pendingAwake.RemoveAll(mb => mb.gameObject == go);
            foreach (Transform child in go.transform.children) MakePrefab(child.gameObject);
            return go;
        }

        /// <summary>Answers of outside services, delivered at the end of the next frame.</summary>
        internal static readonly List<Action> Later = new List<Action>();

        /// <summary>Forgets every object and resets time and input, for a fresh start.</summary>
        public static void Reset()
        {
            foreach (var go in scene.ToList()) go.destroyed = true;
            scene.Clear(); pendingAwake.Clear(); pendingDestroy.Clear(); Errors.Clear(); Later.Clear();
            Time.timeScale = 1; Time.time = 0; Time.timeSinceLevelLoad = 0; Time.deltaTime = 0; Time.frameCount = 0;
            Input.Clear();
            Application.quitRequested = false;
        }

        internal static MethodInfo FindMethod(Type type, string name)
        {
            if (methods.TryGetValue((type, name), out MethodInfo cached)) return cached;
            MethodInfo found = null;
            for (Type t = type; t != null && t != typeof(MonoBehaviour) && found == null; t = t.BaseType)
                found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(m => m.Name == name && m.GetParameters().Length <= 1);
            return methods[(type, name)] = found;
        }

        internal static object Call(MonoBehaviour mb, string name)
        {
            MethodInfo m = FindMethod(mb.GetType(), name);
            if (m == null || m.GetParameters().Length != 0) return null;
            return Run(m, mb, null);
        }

        /// <summary>Exceptions thrown by a script are logged and kept, and the frame goes on, as in Unity.</summary>
        public static readonly List<Exception> Errors = new List<Exception>();
        internal static object Run(MethodInfo m, object target, object[] args)
        {
            try { return m.Invoke(target, args); }
            catch (TargetInvocationException e)
            {
                Errors.Add(e.InnerException);
                Debug.LogError(e.InnerException);
                return null;
            }
        }

        internal static void ComponentAdded(Component c)
        {
            if (c.gameObject.prefab || !(c is MonoBehaviour mb)) return;
            if (building > 0) pendingAwake.Add(mb);
            else if (c.gameObject.activeInHierarchy) Wake(mb);
        }

        static void Wake(MonoBehaviour mb)
        {
            if (mb.destroyed || !mb.gameObject.activeInHierarchy) return;
            if (!mb.awoken) { mb.awoken = true; Call(mb, "Awake"); }
            if (mb.enabled && !mb.destroyed && mb.gameObject.activeInHierarchy) Call(mb, "OnEnable");
        }

        static void FlushAwake()
        {
            var list = pendingAwake.ToList();
            pendingAwake.Clear();
            foreach (var mb in list) Wake(mb);
        }

        static IEnumerable<GameObject> WithChildren(GameObject go)
            => new[] { go }.Concat(go.transform.children.ToList().SelectMany(c => WithChildren(c.gameObject)));

        internal static void ActivationChanged(GameObject go, bool nowActive)
        {
            foreach (var g in WithChildren(go).ToList())
            {
                if (g != go && !g.activeSelf) continue;
                foreach (var c in g.components.ToList())
                {
                    if (nowActive) c.Activated();
                    if (!(c is MonoBehaviour mb) || g.prefab) continue;
                    if (nowActive)
                    {
                        if (building > 0) pendingAwake.Add(mb); else Wake(mb);
                    }
                    else
                    {
                        mb.StopAllCoroutines();
                        if (mb.awoken && mb.enabled) Call(mb, "OnDisable");
                    }
                }
            }
        }

        internal static void Destroy(Object obj, float t)
        {
            if (obj is null || obj.destroyed) return;
            pendingDestroy.Add((obj, t));
        }

        /// <summary>Removes the object (and a GameObject's children) at once.</summary>
        internal static void DestroyNow(Object obj)
        {
            if (obj is null || obj.destroyed) return;
            if (obj is GameObject go)
            {
                foreach (var g in WithChildren(go).ToList())
                {
                    foreach (var c in g.components.ToList()) DestroyComponent(c);
                    g.destroyed = true;
                    scene.Remove(g);
                }
                go.transform.parentTransform?.children.Remove(go.transform);
            }
            else if (obj is Component c)
            {
                DestroyComponent(c);
                c.gameObject.components.Remove(c);
            }
            else obj.destroyed = true;
        }

        static void DestroyComponent(Component c)
        {
            if (c is MonoBehaviour mb && mb.awoken)
            {
                mb.StopAllCoroutines();
                mb.invokes.Clear();
                if (mb.isActiveAndEnabled) Call(mb, "OnDisable");
                Call(mb, "OnDestroy");
            }
            c.destroyed = true;
        }

        internal static void LoadScene(string name)
        {
            // The load runs inside the call: old objects go and the new scene is built at once.
            // Unity's LoadScene finishes in the next frame, so code after the call here already
            // sees the new scene.
            foreach (var go in scene.ToList())
                if (!go.destroyed && go.transform.parent == null && !go.dontDestroy) DestroyNow(go);
            pendingDestroy.RemoveAll(d => d.target.destroyed);
            SceneManagement.SceneManager.active = new SceneManagement.Scene { name = name };
            Time.timeSinceLevelLoad = 0;
            Build(() => SceneManagement.SceneManager.RaiseLoaded());
        }

        static List<MonoBehaviour> Behaviours()
            => scene.Where(g => !g.destroyed).SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();

        /// <summary>
        /// Runs one frame of the given length: pending Starts, FixedUpdate (not while time is
        /// stopped), Update, due Invokes, coroutine steps, then pending destroys.
        /// </summary>
        public static void Frame(float seconds = 0.02f)
        {
            Time.deltaTime = seconds * Time.timeScale;
            Time.time += Time.deltaTime;
            Time.timeSinceLevelLoad += Time.deltaTime;
            Time.frameCount++;

            foreach (var mb in Behaviours())
                if (!mb.started && mb.awoken && mb.isActiveAndEnabled)
                {
                    mb.started = true;
                    if (Call(mb, "Start") is IEnumerator routine) mb.StartCoroutine(routine);
                }
            // FixedUpdate runs exactly once per frame while time runs, whatever the frame length,
            // and Time.deltaTime there is the frame's delta. Unity runs it on a fixed step, zero
            // or more times per frame.
            if (Time.timeScale > 0)
                foreach (var mb in Behaviours()) if (mb.started && mb.isActiveAndEnabled) Call(mb, "FixedUpdate");
            foreach (var mb in Behaviours()) if (mb.started && mb.isActiveAndEnabled) Call(mb, "Update");
            foreach (var mb in Behaviours()) if (mb.started && mb.isActiveAndEnabled) Call(mb, "LateUpdate");

            foreach (var mb in Behaviours())
            {
                if (mb.invokes.Count == 0) continue;
                var due = new List<string>();
                for (int i = 0; i < mb.invokes.Count; i++)
                {
                    var (method, remaining) = mb.invokes[i];
                    remaining -= Time.deltaTime;
                    mb.invokes[i] = (method, remaining);
                    if (remaining <= 0) { due.Add(method); mb.invokes.RemoveAt(i); i--; }
                }
                foreach (string method in due) if (!mb.destroyed) Call(mb, method);
            }

            foreach (var mb in Behaviours())
                foreach (var c in mb.coroutines.ToList())
                {
                    // A coroutine of a disabled script pauses here until the script is enabled
                    // again. Unity keeps running a disabled script's coroutines and stops them
                    // only on deactivation or destroy.
                    if (c.done || c.startedFrame == Time.frameCount || !mb.isActiveAndEnabled) continue;
                    c.Step();
                    if (c.done) mb.coroutines.Remove(c);
                }

            for (int i = 0; i < pendingDestroy.Count; i++)
                pendingDestroy[i] = (pendingDestroy[i].target, pendingDestroy[i].remaining - Time.deltaTime);
            var now = pendingDestroy.Where(d => d.remaining <= 0).ToList();
            pendingDestroy.RemoveAll(d => d.remaining <= 0);
            foreach (var d in now) DestroyNow(d.target);
            foreach (var answer in Later.ToList()) { Later.Remove(answer); answer(); }

            Input.EndFrame();
        }

        public static void Frames(int count, float seconds = 0.02f)
        {
            for (int i = 0; i < count; i++) Frame(seconds);
        }

        internal static T Instantiate<T>(T original, Vector3? position, Quaternion? rotation) where T : Object
        {
            GameObject source = original as GameObject ?? (original as Component).gameObject;
            var map = new Dictionary<Object, Object>();
            GameObject copy = null;
            Build(() =>
            {
                copy = CloneTree(source, map);
                foreach (var pair in map.Where(p => p.Key is Component && !(p.Key is Transform)))
                    CopyFields(pair.Key, pair.Value, map);
                if (position.HasValue) copy.transform.position = position.Value;
                if (rotation.HasValue) copy.transform.rotation = rotation.Value;
            });
            return (T)map[original];
        }

        static GameObject CloneTree(GameObject source, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(source.name + "(Clone)", source.transform is RectTransform ? new[] { typeof(RectTransform) } : Type.EmptyTypes)
            {
                tag = source.tag, layer = source.layer, active = source.active
            };
            map[source] = copy;
            map[source.transform] = copy.transform;
            copy.transform.localPosition = source.transform.localPosition;
            copy.transform.localScale = source.transform.localScale;
            copy.transform.localEulerAngles = source.transform.localEulerAngles;
            foreach (var c in source.components.Where(c => !(c is Transform) && !c.destroyed))
            {
                var cc = (Component)Activator.CreateInstance(c.GetType(), true);
                cc.gameObject = copy;
                copy.components.Add(cc);
                map[c] = cc;
            }
            foreach (Transform child in source.transform.children)
            {
                GameObject childCopy = CloneTree(child.gameObject, map);
                childCopy.transform.parentTransform = copy.transform;
                copy.transform.children.Add(childCopy.transform);
            }
            foreach (var cc in copy.components.Where(c => !(c is Transform))) ComponentAdded(cc);
            return copy;
        }

        static void CopyFields(Object from, Object to, Dictionary<Object, Object> map)
        {
            for (Type t = from.GetType(); t != typeof(Component); t = t.BaseType)
            {
                bool engineType = t.Assembly == typeof(Engine).Assembly;
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsNotSerialized) continue;
                    if (!engineType && !f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) continue;
                    f.SetValue(to, CopyValue(f.GetValue(from), map));
                }
            }
        }

        static object CopyValue(object value, Dictionary<Object, Object> map)
        {
            switch (value)
            {
                case Object o: return map.TryGetValue(o, out Object mapped) ? mapped : o;
                case Array a:
                    var arr = (Array)a.Clone();
                    for (int i = 0; i < arr.Length; i++) arr.SetValue(CopyValue(arr.GetValue(i), map), i);
                    return arr;
                // Dictionaries are copied into the clone here. Unity does not serialize them and
                // leaves the clone's field as its initializer made it.
                case IDictionary d: return Activator.CreateInstance(d.GetType(), d);
                case IList l when value.GetType().IsGenericType:
                    var list = (IList)Activator.CreateInstance(l.GetType());
                    foreach (object item in l) list.Add(CopyValue(item, map));
                    return list;
                // Other references, such as instances of serializable classes, are shared between
                // original and clone here. Unity gives the clone its own copy.
                default: return value;
            }
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene { public string name; }
    public enum LoadSceneMode { Single, Additive }

    public static class SceneManager
    {
        internal static Scene active = new Scene { name = "" };
        /// <summary>Raised after a load; the host builds the scene's objects here.</summary>
        public static event Action<Scene, LoadSceneMode> sceneLoaded;
        public static Scene GetActiveScene() => active;
        /// <summary>Destroys the scene's objects but those kept with DontDestroyOnLoad, then loads the named scene.</summary>
        public static void LoadScene(string sceneName) => Engine.LoadScene(sceneName);
        internal static void RaiseLoaded() => sceneLoaded?.Invoke(active, LoadSceneMode.Single);
    }
}
