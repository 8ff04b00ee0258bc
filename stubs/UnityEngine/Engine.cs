// Stand-in for the Unity engine's player loop: messages, coroutines, destroys, scene loads, time and input.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Stub-only: runs the world. Boot loads StartScene; each Frame is one fixed step of 0.02 s.
    /// </summary>
    public static class Engine
    {
        internal const int PrefabScene = -1, KeptScene = 0;
        const float Step = 0.02f;
        internal static int CurrentScene = 1;
        public static string sceneName { get; private set; }
        public static List<string> errors = new List<string>();
        public static bool quit;

        static Dictionary<int, Object> objects = new Dictionary<int, Object>();
        static List<GameObject> gameObjects = new List<GameObject>();
        static List<Component> held = new List<Component>();
        static int holdDepth;
        static List<Coroutine> routines = new List<Coroutine>();
        static List<Object> toDestroy = new List<Object>();
        static string sceneToLoad;
        static AsyncOperation loadOperation;
        static double scaledTime;
        static int frameCount;
        static Dictionary<string, MethodInfo> messages = new Dictionary<string, MethodInfo>();
        static Dictionary<Type, FieldInfo[]> fields = new Dictionary<Type, FieldInfo[]>();

        public static void Boot()
        {
            foreach (Object o in objects.Values) o.destroyed = true;
            objects.Clear();
            gameObjects.Clear();
            held.Clear();
            holdDepth = 0;
            routines.Clear();
            toDestroy.Clear();
            sceneToLoad = null;
            errors.Clear();
            quit = false;
            scaledTime = 0;
            frameCount = 0;
            Time.timeScale = 1;
            Cursor.visible = true;
            Input.Clear();
            Resources.Clear();
            PlayerPrefs.Load();
            LoadNow("StartScene");
        }

        public static GameObject Prefab(GameObject root)
        {
            root.transform.SetParent(null, false);
            root.scene = PrefabScene;
            return root;
        }

        public static void Run(float seconds)
        {
            for (int i = (int)Math.Round(seconds / Step); i > 0 && !quit; i--) Frame();
        }

        public static void Frame()
        {
            frameCount++;
            Time.unscaledDeltaTime = Step;
            Time.deltaTime = Step * Time.timeScale;
            scaledTime += Time.deltaTime;
            Input.NextFrame();
            foreach (Component c in Behaviours())
                if (!c.started && c.enabledNow && !c.destroyed)
                {
                    c.started = true;
                    Send(c, "Start");
                }
            // Exactly one FixedUpdate runs per frame while time runs, whereas Unity runs
            // FixedUpdate zero or more times per frame to keep pace with fixedDeltaTime, so
            // physics-rate code sees a different call count there.
            if (Time.timeScale > 0) Broadcast("FixedUpdate");
            Broadcast("Update");
            foreach (Coroutine routine in routines.ToList())
            {
                if (!routines.Contains(routine)) continue;
                if (routine.owner == null) routines.Remove(routine);
                else if (routine.frame < frameCount && scaledTime + 1e-6 >= routine.wakeTime) Resume(routine);
            }
            Broadcast("LateUpdate");
            while (toDestroy.Count > 0)
            {
                Object o = toDestroy[0];
                toDestroy.RemoveAt(0);
                DestroyNow(o);
            }
            if (sceneToLoad != null)
            {
                string name = sceneToLoad;
                AsyncOperation operation = loadOperation;
                sceneToLoad = null;
                loadOperation = null;
                LoadNow(name);
                // An async load finishes at the end of the frame that asked for it, with progress
                // jumping to 1, whereas Unity spreads an async load over several frames and holds
                // progress at 0.9 while allowSceneActivation is false.
                if (operation != null)
                {
                    operation.progress = 1;
                    operation.isDone = true;
                }
            }
        }

        public static IEnumerable<GameObject> SceneObjects()
        {
            return gameObjects.Where(g => !g.destroyed && !g.isPrefab).ToList();
        }

        static List<Component> Behaviours()
        {
            return SceneObjects().Where(g => g.activeInHierarchy).SelectMany(g => g.components).Where(c => c is MonoBehaviour).ToList();
        }

        static void Broadcast(string message)
        {
            foreach (Component c in Behaviours())
                if (c.enabledNow && !c.destroyed) Send(c, message);
        }

        static void Send(Component c, string message)
        {
            MethodInfo method = Message(c.GetType(), message);
            if (method == null) return;
            // A Start declared as IEnumerator is invoked but its iterator is dropped, so none of
            // its body runs here, while Unity runs such a Start as a coroutine.
            try { method.Invoke(c, null); }
            catch (TargetInvocationException e) { Error(e.InnerException); }
        }

        static MethodInfo Message(Type type, string name)
        {
            string key = type.FullName + ":" + name;
            MethodInfo method;
            if (messages.TryGetValue(key, out method)) return method;
            for (Type t = type; method == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                method = t.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
            return messages[key] = method;
        }

        internal static void Error(Exception e)
        {
            errors.Add(e.ToString());
            Console.Error.WriteLine(e);
        }

        internal static void Register(Object o) { objects[o.instanceID] = o; }
        internal static Object ObjectByID(int id)
        {
            Object o;
            return objects.TryGetValue(id, out o) ? o : null;
        }
        internal static void Created(GameObject g) { gameObjects.Add(g); }

        internal static void Hold(Action build)
        {
            holdDepth++;
            try { build(); }
            finally { holdDepth--; }
            if (holdDepth > 0) return;
            List<Component> list = held;
            held = new List<Component>();
            foreach (Component c in list)
                if (!c.destroyed && !c.gameObject.isPrefab && c.gameObject.activeInHierarchy) Enable(c);
        }

        internal static void Added(Component c)
        {
            if (holdDepth > 0) held.Add(c);
            else if (!c.gameObject.isPrefab && c.gameObject.activeInHierarchy) Enable(c);
        }

        static void Enable(Component c)
        {
            if (!(c is MonoBehaviour) || c.destroyed) return;
            if (!c.awoken)
            {
                c.awoken = true;
                Send(c, "Awake");
            }
            if (!c.enabledNow && !c.destroyed && c.gameObject.activeInHierarchy)
            {
                c.enabledNow = true;
                Send(c, "OnEnable");
            }
        }

        static void Disable(Component c)
        {
            if (c.enabledNow)
            {
                c.enabledNow = false;
                Send(c, "OnDisable");
            }
            routines.RemoveAll(r => r.owner == c);
        }

        internal static void ActivationChanged(GameObject g, bool wasActive)
        {
            bool now = g.activeInHierarchy;
            if (holdDepth > 0 || now == wasActive || g.isPrefab) return;
            foreach (GameObject h in Hierarchy(g))
                foreach (Component c in h.components.ToList())
                    if (!now) Disable(c);
                    else if (h.activeInHierarchy) Enable(c);
        }

        static List<GameObject> Hierarchy(GameObject g)
        {
            List<GameObject> list = new List<GameObject> { g };
            foreach (Transform child in g.transform.children.ToList()) list.AddRange(Hierarchy(child.gameObject));
            return list;
        }

        internal static IEnumerable<Object> Find(Type type)
        {
            return SceneObjects().Where(g => g.activeInHierarchy).SelectMany(g => g.components)
                .Where(c => !c.destroyed && type.IsInstanceOfType(c)).Cast<Object>().ToList();
        }

        internal static void Destroy(Object o)
        {
            if ((object)o != null && !toDestroy.Contains(o)) toDestroy.Add(o);
        }

        internal static void DestroyNow(Object o)
        {
            if ((object)o == null || o.destroyed) return;
            GameObject g = o as GameObject;
            Component component = o as Component;
            List<Component> components = g != null ? Hierarchy(g).SelectMany(h => h.components).ToList() : new List<Component>();
            if ((object)component != null && !(component is Transform)) components.Add(component);
            foreach (Component c in components) Disable(c);
            foreach (Component c in components)
                if (c.awoken) Send(c, "OnDestroy");
            if (g != null)
            {
                if (g.transform.parent != null) g.transform.parent.children.Remove(g.transform);
                foreach (GameObject h in Hierarchy(g))
                {
                    h.destroyed = true;
                    gameObjects.Remove(h);
                    objects.Remove(h.instanceID);
                }
            }
            else if ((object)component != null) component.gameObject.components.Remove(component);
            foreach (Component c in components)
            {
                c.destroyed = true;
                objects.Remove(c.instanceID);
            }
            o.destroyed = true;
            objects.Remove(o.instanceID);
        }

        internal static void KeepOnLoad(GameObject g) { g.transform.root.gameObject.scene = KeptScene; }

        internal static void RequestLoad(string name, AsyncOperation operation)
        {
            sceneToLoad = name;
            loadOperation = operation;
        }

        static void LoadNow(string name)
        {
            foreach (GameObject root in gameObjects.Where(g => g.transform.parent == null && g.scene == CurrentScene).ToList())
                DestroyNow(root);
            CurrentScene++;
            sceneName = name;
            Hold(() => Scenes.Build(name));
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            if (!owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
                return null;
            }
            Coroutine coroutine = new Coroutine { owner = owner, routine = routine };
            routines.Add(coroutine);
            Resume(coroutine);
            return coroutine;
        }

        static void Resume(Coroutine coroutine)
        {
            bool more;
            try { more = coroutine.routine.MoveNext(); }
            catch (Exception e)
            {
                Error(e);
                more = false;
            }
            if (!more)
            {
                routines.Remove(coroutine);
                return;
            }
            WaitForSeconds wait = coroutine.routine.Current as WaitForSeconds;
            // Only WaitForSeconds sets a wake time; any other yielded value, such as null,
            // WaitForEndOfFrame or a nested coroutine, resumes on the next frame after Update,
            // whereas Unity waits for a yielded coroutine to finish and resumes WaitForEndOfFrame
            // at the end of the same frame.
            coroutine.wakeTime = wait == null ? double.MinValue : scaledTime + wait.seconds;
            coroutine.frame = frameCount;
        }

        internal static void StopCoroutines(Predicate<Coroutine> match) { routines.RemoveAll(match); }

        /// <summary>
        /// Copies the hierarchy; references inside it point at the copies, lists and arrays are new,
        /// other objects (assets, scene objects outside) stay shared.
        /// </summary>
        internal static T Instantiate<T>(T original, Transform parent, Vector3? position, Quaternion? rotation) where T : Object
        {
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            GameObject source = Object.GameObjectOf(original);
            if ((object)source == null)
            {
                Object copy = (Object)Activator.CreateInstance(original.GetType(), true);
                CopyFields(original, copy, map);
                copy.name = original.name + "(Clone)";
                return (T)copy;
            }
            Hold(() =>
            {
                GameObject copy = Clone(source, map);
                copy.name = source.name + "(Clone)";
                foreach (KeyValuePair<Object, Object> pair in map.ToList())
                    if (pair.Key is Component && !(pair.Key is Transform)) CopyFields(pair.Key, pair.Value, map);
                if (parent != null) copy.transform.SetParent(parent, false);
                if (position.HasValue) copy.transform.position = position.Value;
                if (rotation.HasValue) copy.transform.rotation = rotation.Value;
            });
            return (T)map[original];
        }

        static GameObject Clone(GameObject source, Dictionary<Object, Object> map)
        {
            GameObject copy = new GameObject(source.name) { tag = source.tag, active = source.active };
            map[source] = copy;
            map[source.transform] = copy.transform;
            copy.transform.localPosition = source.transform.localPosition;
            copy.transform.localRotation = source.transform.localRotation;
            copy.transform.localScale = source.transform.localScale;
            foreach (Component c in source.components)
                if (!(c is Transform)) map[c] = copy.AddComponent(c.GetType());
            foreach (Transform child in source.transform.children)
                Clone(child.gameObject, map).transform.SetParent(copy.transform, false);
            return copy;
        }

        static void CopyFields(object source, object target, Dictionary<Object, Object> map)
        {
            foreach (FieldInfo f in SerializedFields(source.GetType())) f.SetValue(target, CopyValue(f.GetValue(source), map));
        }

        static object CopyValue(object value, Dictionary<Object, Object> map)
        {
            if (value == null) return null;
            Object o = value as Object;
            Object mapped;
            if ((object)o != null) return map.TryGetValue(o, out mapped) ? mapped : o;
            // Delegates, including the listener lists UnityEvent keeps in a [SerializeField]
            // field, are copied with targets inside the hierarchy moved onto the copies; Unity's
            // Instantiate copies neither listeners added with AddListener nor plain delegate
            // fields.
            Delegate d = value as Delegate;
            if (d != null)
            {
                Delegate result = null;
                foreach (Delegate part in d.GetInvocationList())
                {
                    Object target = part.Target as Object;
                    bool inside = (object)target != null && map.TryGetValue(target, out mapped);
                    result = Delegate.Combine(result, inside ? Delegate.CreateDelegate(part.GetType(), map[target], part.Method) : part);
                }
                return result;
            }
            Type type = value.GetType();
            Array array = value as Array;
            if (array != null)
            {
                Array copy = Array.CreateInstance(type.GetElementType(), array.Length);
                for (int i = 0; i < array.Length; i++) copy.SetValue(CopyValue(array.GetValue(i), map), i);
                return copy;
            }
            if (ElementType(type) != null)
            {
                IList copy = (IList)Activator.CreateInstance(type);
                foreach (object item in (IList)value) copy.Add(CopyValue(item, map));
                return copy;
            }
            // A class without [Serializable] is kept as the same shared reference in the copy,
            // whereas Unity does not serialize such a field, so its clone keeps the value from the
            // field's initializer.
            if (!type.IsClass || type == typeof(string) || !type.IsDefined(typeof(SerializableAttribute), false)) return value;
            object instance = Activator.CreateInstance(type, true);
            CopyFields(value, instance, map);
            return instance;
        }

        internal static Type ElementType(Type type)
        {
            if (type.IsArray) return type.GetElementType();
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>)) return type.GetGenericArguments()[0];
            return null;
        }

        /// <summary>
        /// Public and [SerializeField] instance fields, as Unity's serializer sees them.
        /// </summary>
        internal static FieldInfo[] SerializedFields(Type type)
        {
            FieldInfo[] list;
            if (fields.TryGetValue(type, out list)) return list;
            List<FieldInfo> found = new List<FieldInfo>();
            for (Type t = type; t != null && t != typeof(object) && t != typeof(Object) && t != typeof(Component) && t != typeof(Behaviour)
                && t != typeof(MonoBehaviour) && t != typeof(ScriptableObject); t = t.BaseType)
                found.InsertRange(0, t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .Where(f => (f.IsPublic || f.IsDefined(typeof(SerializeField), false)) && !f.IsDefined(typeof(NonSerializedAttribute), false) && !f.IsInitOnly));
            return fields[type] = found.ToArray();
        }

        internal static void GiveEmptyValues(Component c)
        {
            foreach (FieldInfo f in SerializedFields(c.GetType()))
            {
                if (f.GetValue(c) != null) continue;
                if (f.FieldType == typeof(string)) f.SetValue(c, "");
                else if (f.FieldType.IsArray) f.SetValue(c, Array.CreateInstance(f.FieldType.GetElementType(), 0));
                else if (ElementType(f.FieldType) != null) f.SetValue(c, Activator.CreateInstance(f.FieldType));
            }
        }
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float unscaledDeltaTime { get; internal set; }
        public static float timeScale = 1;
    }

    public enum KeyCode { None, Escape, LeftArrow, RightArrow }

    public static class Input
    {
        static HashSet<KeyCode> pressed = new HashSet<KeyCode>(), down = new HashSet<KeyCode>();
        static Dictionary<string, float> axes = new Dictionary<string, float>();

        public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
        public static float GetAxis(string axisName)
        {
            float value;
            // The stored value is returned at once, whereas Unity's GetAxis smooths keyboard axes
            // toward their target using sensitivity and gravity, so there the value moves over
            // several frames.
            return axes.TryGetValue(axisName, out value) ? value : 0;
        }

        /// <summary>
        /// Stub-only: the key reads as down in the next frame.
        /// </summary>
        public static void Press(KeyCode key) { pressed.Add(key); }
        public static void SetAxis(string axisName, float value) { axes[axisName] = Mathf.Clamp(value, -1, 1); }

        internal static void NextFrame()
        {
            down = pressed;
            pressed = new HashSet<KeyCode>();
        }
        internal static void Clear()
        {
            pressed.Clear();
            down.Clear();
            axes.Clear();
        }
    }

    public static class Application
    {
        public static bool isPlaying { get { return true; } }
        /// <summary>
        /// Only a flag is set, and no OnApplicationQuit message is sent as Unity sends one; frames
        /// stop only where Run checks the flag, so a direct Frame call still runs.
        /// </summary>
        public static void Quit() { Engine.quit = true; }
    }

    public static class Cursor
    {
        public static bool visible = true;
    }

    public static class Debug
    {
        public static void Log(object message) { Console.Error.WriteLine(message); }
        public static void LogError(object message)
        {
            Engine.errors.Add(message + "");
            Console.Error.WriteLine("Error: " + message);
        }
    }

    public static class Resources
    {
        static Dictionary<string, Object> assets = new Dictionary<string, Object>();

        /// <summary>
        /// Stub-only: Scenes.RegisterAssets puts each asset here under its path.
        /// </summary>
        public static void Register(string path, Object asset) { assets[path] = asset; }
        public static Object Load(string path)
        {
            if (assets.Count == 0) Engine.Hold(Scenes.RegisterAssets);
            Object asset;
            return assets.TryGetValue(path, out asset) ? asset : null;
        }
        internal static void Clear() { assets.Clear(); }
    }
}

namespace UnityEngine.SceneManagement
{
    /// <summary>
    /// Loads happen at the end of the frame; Scenes.Build makes the new scene.
    /// </summary>
    public static class SceneManager
    {
        public static void LoadScene(string sceneName) { Engine.RequestLoad(sceneName, null); }
        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            AsyncOperation operation = new AsyncOperation();
            Engine.RequestLoad(sceneName, operation);
            return operation;
        }
    }
}
