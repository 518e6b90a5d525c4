// Stand-in for the Unity engine's core (UnityEngine): objects, components, the MonoBehaviour lifecycle, scenes, resources,
// PlayerPrefs, input and time; StandIn holds the host controls that play the Unity player's part (shared/CONVENTIONS.md).
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace UnityEngine {
    public class Object {
        internal bool dead;
        string _name = "";
        public virtual string name { get { return _name; } set { _name = value; } }
        internal virtual bool IsDead { get { return dead; } }

        public static bool operator ==(Object a, Object b) {
            bool an = (object)a == null || a.IsDead, bn = (object)b == null || b.IsDead;
            return an || bn ? an && bn : ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public static implicit operator bool(Object o) { return o != null; }
        public override bool Equals(object o) { return ReferenceEquals(this, o) || (o == null && IsDead); }
        public override int GetHashCode() { return base.GetHashCode(); }
        public override string ToString() { return name + " (" + GetType().Name + ")"; }
        internal Object Copy() { return (Object)MemberwiseClone(); }

        /// <summary>
        /// Only GameObjects and components can be cloned here, because other objects such as a
        /// texture fail the cast in StandIn.Clone; Unity copies those as well.
        /// </summary>
        public static Object Instantiate(Object original) { return StandIn.Clone(original); }
        public static T Instantiate<T>(T original) where T : Object { return (T)StandIn.Clone(original); }
        public static void Destroy(Object obj) { Destroy(obj, 0); }
        public static void Destroy(Object obj, float t) {
            if (obj != null) {
                StandIn.destroys.Add(new KeyValuePair<Object, float>(obj, Time.time + t));
            }
        }
        public static void DestroyImmediate(Object obj) { StandIn.Kill(obj); }
        /// <summary>
        /// Marks the whole root hierarchy as kept even when called on a child object; Unity applies
        /// this only to root objects and logs a warning otherwise.
        /// </summary>
        public static void DontDestroyOnLoad(Object target) {
            GameObject go = target as GameObject ?? ((Component)target).gameObject;
            go.transform.root.gameObject.kept = true;
        }
        public static T FindObjectOfType<T>() where T : Object {
            foreach (GameObject go in StandIn.all.ToArray()) {
                if (!go.IsDead && go.activeInHierarchy) {
                    T c = go.GetComponent<T>();
                    if (c != null) {
                        return c;
                    }
                }
            }
            return null;
        }
    }

    public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

    public class GameObject : Object {
        internal List<Component> components = new List<Component>();
        internal bool active = true, isAsset, kept;
        Transform _transform;
        public Transform transform { get { return _transform; } }
        public GameObject gameObject { get { return this; } }

        public GameObject() : this("New Game Object") { }
        /// <summary>
        /// In this stub every object made this way gets a RectTransform, while Unity gives it a
        /// plain Transform.
        /// </summary>
        public GameObject(string name) : this(name, new RectTransform()) {
            StandIn.all.Add(this);
        }
        internal GameObject(string name, Transform t) {
            this.name = name;
            _transform = t;
            t.gameObject = this;
            components.Add(t);
        }

        public bool activeSelf { get { return active; } }
        public bool activeInHierarchy {
            get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
        internal Component AddComponent(Type type) {
            Component c = (Component)Activator.CreateInstance(type, true);
            c.gameObject = this;
            components.Add(c);
            StandIn.Defaults(c);
            if (activeInHierarchy && !isAsset) {
                StandIn.Awaken(c);
            }
            return c;
        }
        public T GetComponent<T>() {
            foreach (Component c in components) {
                if (c is T && !c.dead) {
                    return (T)(object)c;
                }
            }
            return default(T);
        }
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) {
            List<T> list = new List<T>();
            Collect(transform, list, includeInactive);
            return list.ToArray();
        }
        static void Collect<T>(Transform t, List<T> list, bool includeInactive) {
            if (!includeInactive && !t.gameObject.activeInHierarchy) {
                return;
            }
            foreach (Component c in t.gameObject.components) {
                if (c is T && !c.dead) {
                    list.Add((T)(object)c);
                }
            }
            foreach (Transform child in t.children) {
                Collect(child, list, includeInactive);
            }
        }

        public void SetActive(bool value) {
            if (active == value) {
                return;
            }
            bool was = activeInHierarchy;
            active = value;
            if (was != activeInHierarchy && !isAsset) {
                StandIn.Activate(transform, value);
            }
        }

        public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }
        /// <summary>
        /// The options argument is ignored, so a message with no receiver passes silently; Unity
        /// logs an error in that case under RequireReceiver.
        /// </summary>
        public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) {
            foreach (Component c in components.ToArray()) {
                if (c is MonoBehaviour && !c.IsDead) {
                    StandIn.Call(c, methodName, value, true);
                }
            }
        }

        public static GameObject Find(string name) {
            string[] parts = name.TrimStart('/').Split(new char[] { '/' }, 2);
            foreach (GameObject go in StandIn.all.ToArray()) {
                if (go.IsDead || !go.activeInHierarchy || go.name != parts[0] || (parts.Length > 1 && go.transform.parent != null)) {
                    continue;
                }
                if (parts.Length == 1) {
                    return go;
                }
                Transform t = go.transform.Find(parts[1]);
                if (t != null && t.gameObject.activeInHierarchy) {
                    return t.gameObject;
                }
            }
            return null;
        }
    }

    public class Component : Object {
        internal GameObject gameObject_;
        public GameObject gameObject { get { return gameObject_; } internal set { gameObject_ = value; } }
        public Transform transform { get { return gameObject.transform; } }
        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
        internal override bool IsDead { get { return dead || gameObject_ == null || gameObject_.dead; } }
        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return gameObject.GetComponentsInChildren<T>(includeInactive); }
        public void SendMessage(string methodName, SendMessageOptions options) { gameObject.SendMessage(methodName, null, options); }
        public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) {
            gameObject.SendMessage(methodName, value, options);
        }
    }

    public class Behaviour : Component {
        bool _enabled = true;
        public bool enabled {
            get { return _enabled; }
            set {
                if (_enabled != value) {
                    _enabled = value;
                    MonoBehaviour mb = this as MonoBehaviour;
                    if (mb != null && mb.awoken && gameObject.activeInHierarchy) {
                        StandIn.Call(this, value ? "OnEnable" : "OnDisable", null, false);
                    }
                }
            }
        }
    }

    public class Coroutine {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal float wakeTime;
        internal int wakeFrame;
    }

    public class YieldInstruction { }

    public class WaitForSeconds : YieldInstruction {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class MonoBehaviour : Behaviour {
        internal bool awoken, started;

        public Coroutine StartCoroutine(IEnumerator routine) {
            Coroutine co = new Coroutine();
            co.owner = this;
            co.routine = routine;
            if (StandIn.Step(co)) {
                StandIn.coroutines.Add(co);
            }
            return co;
        }
        public void Invoke(string methodName, float time) {
            StandIn.invokes.Add(new KeyValuePair<MonoBehaviour, KeyValuePair<string, float>>(this, new KeyValuePair<string, float>(methodName, Time.time + time)));
        }
        public static void print(object message) { Debug.Log(message); }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Method, AllowMultiple = true)]
    public class ContextMenu : Attribute {
        public ContextMenu(string itemName) { }
    }

    public static class Debug {
        public static void Log(object message) { Console.WriteLine(message); }
        public static void Log(object message, Object context) { Console.WriteLine(message); }
        public static void LogError(object message) { Console.WriteLine("Error: " + message); }
    }

    public static class Time {
        public static float deltaTime, unscaledDeltaTime, time;
    }

    /// <summary>
    /// Holds only a subset of keys, numbered from zero in declared order, unlike Unity's KeyCode,
    /// whose values follow character codes (Space is 32 there).
    /// </summary>
    public enum KeyCode {
        None, Backspace, Tab, Return, Escape, Space,
        Alpha0, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        UpArrow, DownArrow, RightArrow, LeftArrow
    }

    public static class Input {
        public static bool GetKeyDown(KeyCode key) { return StandIn.keysNow.Contains(key); }
    }

    public static class Application {
        public static string loadedLevelName = "";
        /// <summary>
        /// Fixed at true here; Unity returns false for code running in the editor outside play
        /// mode.
        /// </summary>
        public static bool isPlaying { get { return true; } }
        /// <summary>
        /// Only destroys every object whose root is not marked as kept, then records the name. No
        /// scene content is created, whereas Unity builds the objects of the named scene.
        /// </summary>
        public static void LoadLevel(string name) {
            foreach (GameObject go in StandIn.all.ToArray()) {
                if (!go.transform.root.gameObject.kept) {
                    StandIn.Kill(go);
                }
            }
            loadedLevelName = name;
        }
    }

    /// <summary>
    /// Values live only in memory until StandIn.Reset clears them, while Unity's PlayerPrefs keep
    /// them between runs.
    /// </summary>
    public static class PlayerPrefs {
        internal static Dictionary<string, object> prefs = new Dictionary<string, object>();
        public static int GetInt(string key, int defaultValue = 0) { return prefs.ContainsKey(key) && prefs[key] is int ? (int)prefs[key] : defaultValue; }
        public static void SetInt(string key, int value) { prefs[key] = value; }
        public static string GetString(string key, string defaultValue = "") { return prefs.ContainsKey(key) && prefs[key] is string ? (string)prefs[key] : defaultValue; }
        public static void SetString(string key, string value) { prefs[key] = value; }
    }

    public static class Resources {
        public static Object Load(string path) { return Load(path, typeof(Object)); }
        public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }

        static Object Load(string path, Type type) {
            Object asset;
            if (StandIn.resources.TryGetValue(path, out asset) && asset != null && type.IsInstanceOfType(asset)) {
                return asset;
            }
            string file = Path.Combine(AppContext.BaseDirectory, "Resources", path);
            string last = Path.GetFileName(path);
            foreach (string ext in new string[] { ".txt", ".json" }) {
                if (File.Exists(file + ext) && type.IsAssignableFrom(typeof(TextAsset))) {
                    TextAsset text = new TextAsset();
                    text.name = last;
                    text.text = File.ReadAllText(file + ext);
                    return text;
                }
            }
            // Unity returns null when no asset is at the path, but here a texture type gets a new
            // Texture2D whether or not a file exists, and a Sprite type always gets a new Sprite.
            // Otherwise, Object or GameObject gets an empty GameObject asset, cached under the
            // path for later loads.
            if (File.Exists(file + ".png") && type.IsAssignableFrom(typeof(Texture2D)) || typeof(Texture).IsAssignableFrom(type)) {
                asset = new Texture2D();
            } else if (type == typeof(Sprite)) {
                asset = new Sprite();
            } else if (type == typeof(Object) || type == typeof(GameObject)) {
                GameObject go = new GameObject(last, new RectTransform());
                go.isAsset = true;
                StandIn.resources[path] = go;
                asset = go;
            } else {
                return null;
            }
            asset.name = last;
            return asset;
        }
    }

    public static class StandIn {
        internal static List<GameObject> all = new List<GameObject>();
        internal static Dictionary<string, Object> resources = new Dictionary<string, Object>();
        internal static List<KeyValuePair<Object, float>> destroys = new List<KeyValuePair<Object, float>>();
        internal static List<KeyValuePair<MonoBehaviour, KeyValuePair<string, float>>> invokes = new List<KeyValuePair<MonoBehaviour, KeyValuePair<string, float>>>();
        internal static List<Coroutine> coroutines = new List<Coroutine>();
        internal static HashSet<KeyCode> keysNow = new HashSet<KeyCode>();
        static HashSet<KeyCode> keysNext = new HashSet<KeyCode>();
        static int frame;

        public static void Frame(float seconds = 0.02f) {
            frame++;
            Time.time += seconds;
            Time.deltaTime = Time.unscaledDeltaTime = seconds;
            keysNow = keysNext;
            keysNext = new HashSet<KeyCode>();
            List<MonoBehaviour> live = new List<MonoBehaviour>();
            foreach (GameObject go in all.ToArray()) {
                if (!go.IsDead && go.activeInHierarchy) {
                    foreach (Component c in go.components.ToArray()) {
                        MonoBehaviour mb = c as MonoBehaviour;
                        if (mb != null && mb.awoken && mb.enabled && !mb.IsDead) {
                            live.Add(mb);
                        }
                    }
                }
            }
            foreach (MonoBehaviour mb in live) {
                if (!mb.started && !mb.IsDead) {
                    mb.started = true;
                    Call(mb, "Start", null, false);
                }
            }
            // Only Start and Update are sent each frame; Unity also calls FixedUpdate and
            // LateUpdate, which never run in this stub.
            foreach (MonoBehaviour mb in live) {
                if (!mb.IsDead && mb.enabled && mb.gameObject.activeInHierarchy) {
                    Call(mb, "Update", null, false);
                }
            }
            foreach (KeyValuePair<MonoBehaviour, KeyValuePair<string, float>> inv in invokes.ToArray()) {
                if (inv.Value.Value <= Time.time + 1e-4f) {
                    invokes.Remove(inv);
                    if (!inv.Key.IsDead) {
                        Call(inv.Key, inv.Value.Key, null, false);
                    }
                }
            }
            foreach (Coroutine co in coroutines.ToArray()) {
                if (co.owner.IsDead || !co.owner.gameObject.activeInHierarchy) {
                    coroutines.Remove(co);
                } else if (frame >= co.wakeFrame && Time.time + 1e-4f >= co.wakeTime && !Step(co)) {
                    coroutines.Remove(co);
                }
            }
            DG.Tweening.DOTween.Tick(seconds);
            foreach (KeyValuePair<Object, float> d in destroys.ToArray()) {
                if (d.Value <= Time.time + 1e-4f) {
                    destroys.Remove(d);
                    Kill(d.Key);
                }
            }
            keysNow.Clear();
        }

        public static void PressKey(KeyCode key) { keysNext.Add(key); }

        public static void AddResource(string path, Object asset) {
            GameObject go = asset as GameObject;
            if (go != null) {
                foreach (Transform t in go.GetComponentsInChildren<Transform>(true)) {
                    t.gameObject.isAsset = true;
                    all.Remove(t.gameObject);
                }
            }
            resources[path] = asset;
        }

        public static void Reset() {
            foreach (GameObject go in all.ToArray()) {
                Kill(go);
            }
            all.Clear();
            resources.Clear();
            destroys.Clear();
            invokes.Clear();
            coroutines.Clear();
            keysNow.Clear();
            keysNext.Clear();
            PlayerPrefs.prefs.Clear();
            Time.time = Time.deltaTime = Time.unscaledDeltaTime = 0;
            Application.loadedLevelName = "";
            DG.Tweening.DOTween.Clear();
            NotificationCenter.ResetStandIn();
            SDKManager.ResetStandIn();
        }

        internal static bool Step(Coroutine co) {
            if (!co.routine.MoveNext()) {
                return false;
            }
            // Any yielded value other than WaitForSeconds resumes on the next frame; Unity instead
            // waits until a yielded Coroutine or nested enumerator has finished.
            WaitForSeconds wait = co.routine.Current as WaitForSeconds;
            co.wakeFrame = frame + 1;
            co.wakeTime = wait != null ? Time.time + wait.seconds : 0;
            return true;
        }

        internal static void Kill(Object obj) {
            if ((object)obj == null || obj.dead) {
                return;
            }
            obj.dead = true;
            GameObject go = obj as GameObject;
            if ((object)go != null) {
                foreach (Transform child in go.transform.children.ToArray()) {
                    Kill(child.gameObject);
                }
                if (go.transform.parent != null) {
                    go.transform.parent.children.Remove(go.transform);
                }
                all.Remove(go);
            } else if (obj is Component && (object)((Component)obj).gameObject_ != null) {
                ((Component)obj).gameObject_.components.Remove((Component)obj);
            }
        }

        internal static void Awaken(Component c) {
            MonoBehaviour mb = c as MonoBehaviour;
            if (mb != null && !mb.awoken) {
                mb.awoken = true;
                Call(mb, "Awake", null, false);
                if (mb.enabled && !mb.IsDead) {
                    Call(mb, "OnEnable", null, false);
                }
            }
        }

        internal static void Activate(Transform t, bool on) {
            foreach (Component c in t.gameObject.components.ToArray()) {
                MonoBehaviour mb = c as MonoBehaviour;
                if (mb == null || mb.IsDead) {
                    continue;
                }
                if (on && !mb.awoken) {
                    Awaken(mb);
                } else if (mb.enabled) {
                    Call(mb, on ? "OnEnable" : "OnDisable", null, false);
                }
            }
            foreach (Transform child in t.children.ToArray()) {
                if (child.gameObject.active) {
                    Activate(child, on);
                }
            }
        }

        // Calls a message by name (any access, base classes included); a method with no parameter is called even when a value is passed.
        internal static void Call(Component target, string method, object value, bool withValue) {
            for (Type type = target.GetType(); type != null && type != typeof(MonoBehaviour); type = type.BaseType) {
                MethodInfo none = null, one = null;
                foreach (MethodInfo m in type.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
                    if (m.Name == method) {
                        int n = m.GetParameters().Length;
                        if (n == 0) none = m;
                        else if (n == 1) one = m;
                    }
                }
                MethodInfo pick = withValue && value != null && one != null ? one : none ?? one;
                if (pick != null) {
                    object[] args = pick.GetParameters().Length == 0 ? null : new object[] { value };
                    object result = pick.Invoke(target, BindingFlags.DoNotWrapExceptions, null, args, null);
                    if (result is IEnumerator) {
                        ((MonoBehaviour)target).StartCoroutine((IEnumerator)result);
                    }
                    return;
                }
            }
        }

        // Unity's serialization defaults for a new component's null public and [SerializeField] fields.
        internal static void Defaults(object target, bool nested = false) {
            for (Type type = target.GetType(); type != null && type != typeof(object); type = type.BaseType) {
                foreach (FieldInfo f in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
                    if (f.GetValue(target) != null || !(f.IsPublic || f.IsDefined(typeof(SerializeField), false)) || f.IsNotSerialized) {
                        continue;
                    }
                    Type ft = f.FieldType;
                    if (ft.IsArray) {
                        f.SetValue(target, Array.CreateInstance(ft.GetElementType(), 0));
                    } else if (ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>)) {
                        f.SetValue(target, Activator.CreateInstance(ft));
                    } else if (ft == typeof(string)) {
                        f.SetValue(target, "");
                    } else if (!nested && ft.IsClass && !ft.IsAbstract && ft.IsDefined(typeof(SerializableAttribute), false)
                        && !typeof(Object).IsAssignableFrom(ft) && !typeof(Delegate).IsAssignableFrom(ft)
                        && !(ft.Namespace ?? "").StartsWith("System") && ft.GetConstructor(Type.EmptyTypes) != null) {
                        object inner = Activator.CreateInstance(ft);
                        Defaults(inner, true);
                        f.SetValue(target, inner);
                    }
                }
            }
        }

        // Instantiate: the object with its children and components; references inside the original point at the clone's parts.
        internal static Object Clone(Object original) {
            GameObject src = original as GameObject ?? ((Component)original).gameObject;
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            GameObject copy = CloneTree(src, null, map);
            copy.name = src.name + "(Clone)";
            copy.transform.localPosition = src.transform.position;
            copy.transform.localRotation = src.transform.rotation;
            foreach (Object o in map.Values) {
                Remap(o, map);
            }
            if (copy.activeInHierarchy) {
                foreach (Transform t in copy.GetComponentsInChildren<Transform>(false)) {
                    foreach (Component c in t.gameObject.components.ToArray()) {
                        Awaken(c);
                    }
                }
            }
            return map[original];
        }

        static GameObject CloneTree(GameObject src, Transform parent, Dictionary<Object, Object> map) {
            Transform t = (Transform)src.transform.Copy();
            t.children = new List<Transform>();
            t.parentT = parent;
            if (parent != null) {
                parent.children.Add(t);
            }
            GameObject go = new GameObject(src.name, t);
            go.active = src.active;
            all.Add(go);
            map[src] = go;
            map[src.transform] = t;
            foreach (Component c in src.components) {
                if (c != src.transform && !c.dead) {
                    // Each component is copied field by field, private non-serialized fields
                    // included, before Remap rebuilds its references. Unity's Instantiate copies
                    // only serialized data and leaves other fields at their initial values.
                    Component cc = (Component)c.Copy();
                    cc.gameObject = go;
                    MonoBehaviour mb = cc as MonoBehaviour;
                    if (mb != null) {
                        mb.awoken = mb.started = false;
                    }
                    go.components.Add(cc);
                    map[c] = cc;
                }
            }
            foreach (Transform child in src.transform.children) {
                CloneTree(child.gameObject, t, map);
            }
            return go;
        }

        static void Remap(object o, Dictionary<Object, Object> map, bool nested = false) {
            if (o is Transform || o is GameObject) {
                return;
            }
            for (Type type = o.GetType(); type != typeof(Component) && type != typeof(object); type = type.BaseType) {
                foreach (FieldInfo f in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
                    object v = f.GetValue(o);
                    Object mapped;
                    if (v is Events.UnityEvent) {
                        Events.UnityEvent e = new Events.UnityEvent();
                        foreach (Events.UnityAction call in ((Events.UnityEvent)v).listeners) {
                            e.AddListener(call.Target is Object && map.TryGetValue((Object)call.Target, out mapped)
                                ? (Events.UnityAction)Delegate.CreateDelegate(typeof(Events.UnityAction), mapped, call.Method) : call);
                        }
                        f.SetValue(o, e);
                    } else if (!nested && v != null && v.GetType().IsClass && v.GetType().IsDefined(typeof(SerializableAttribute), false)
                        && !(v is Object) && !(v is Delegate) && !(v.GetType().Namespace ?? "").StartsWith("System")) {
                        object copy = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(v, null);
                        Remap(copy, map, true);
                        f.SetValue(o, copy);
                    } else if (v is Object && map.TryGetValue((Object)v, out mapped)) {
                        f.SetValue(o, mapped);
                    } else if (v is Array) {
                        Array a = (Array)((Array)v).Clone();
                        for (int i = 0; i < a.Length; i++) {
                            if (a.GetValue(i) is Object && map.TryGetValue((Object)a.GetValue(i), out mapped)) {
                                a.SetValue(mapped, i);
                            }
                        }
                        f.SetValue(o, a);
                    } else if (v is IList && v.GetType().IsGenericType) {
                        IList list = (IList)Activator.CreateInstance(v.GetType());
                        foreach (object item in (IList)v) {
                            list.Add(item is Object && map.TryGetValue((Object)item, out mapped) ? mapped : item);
                        }
                        f.SetValue(o, list);
                    }
                }
            }
        }
    }
}
