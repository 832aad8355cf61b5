// Stand-in for the Unity engine, not Unity itself: the frame loop that the host drives (Engine),
// engine time, input that the host sets, and the small static services the scripts call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    /// <summary>
    /// Host API of the stand-in: runs frames, keeps the world, and counts the exceptions thrown by
    /// scripts (printed to standard error, the frame going on, as in Unity).
    /// </summary>
    public static class Engine
    {
        public const float FixedStep = 0.02f;

        internal static readonly List<GameObject> objects = new List<GameObject>();
        static readonly Dictionary<string, List<GameObject>> byName = new Dictionary<string, List<GameObject>>();
        static readonly List<MonoBehaviour> scripts = new List<MonoBehaviour>();
        static readonly List<object> pendingAwake = new List<object>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<Animator> animators = new List<Animator>();
        internal static readonly List<Animation> animations = new List<Animation>();
        internal static readonly List<Collider> colliders = new List<Collider>();
        static readonly HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
        static readonly List<(Object obj, double due)> pendingDestroy = new List<(Object, double)>();
        static readonly List<(string name, LoadSceneMode mode)> pendingLoads = new List<(string, LoadSceneMode)>();
        static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();

        static double now;
        static double fixedNow;
        static int frame;
        internal static string activeScene = "";
        static string loadingScene;

        /// <summary>Exceptions thrown by scripts' messages, coroutines and listeners since Reset.</summary>
        public static int ErrorCount { get; private set; }

        internal static string SceneForNewObjects { get { return loadingScene ?? activeScene; } }

        /// <summary>Empties the world, time, input and scene state for the next run.</summary>
        public static void Reset()
        {
            objects.Clear();
            byName.Clear();
            scripts.Clear();
            pendingAwake.Clear();
            coroutines.Clear();
            animators.Clear();
            animations.Clear();
            colliders.Clear();
            touching.Clear();
            pendingDestroy.Clear();
            pendingLoads.Clear();
            now = fixedNow = 0;
            frame = 0;
            activeScene = "";
            loadingScene = null;
            ErrorCount = 0;
            Time.time = 0f;
            Time.deltaTime = 0f;
            Input.Clear();
            Resources.Clear();
            QualitySettings.masterTextureLimit = 0;
            SceneManager.ClearHandlers();
        }

        /// <summary>Prints a script's exception and counts it.</summary>
        public static void Report(Exception e)
        {
            if (e is TargetInvocationException && e.InnerException != null) e = e.InnerException;
            ErrorCount++;
            Console.Error.WriteLine(e);
        }

        /// <summary>Runs host code that calls into scripts, reporting what it throws.</summary>
        public static void Guard(Action action)
        {
            try { action(); }
            catch (Exception e) { Report(e); }
        }

        /// <summary>Calls the named message (such as OnMouseDown) on every script of the object.</summary>
        public static void SendMessage(GameObject target, string message, params object[] args)
        {
            foreach (MonoBehaviour mb in target.GetComponents<MonoBehaviour>())
            {
                MethodInfo m = Message(mb.GetType(), message, args.Length);
                if (m != null) Guard(() => m.Invoke(mb, args));
            }
        }

        /// <summary>Runs frames of 1/60 s until the given time has passed.</summary>
        public static void Run(float seconds)
        {
            double left = seconds;
            while (left > 1e-6)
            {
                float dt = (float)Math.Min(1.0 / 60.0, left);
                Step(dt);
                left -= dt;
            }
        }

        /// <summary>
        /// One frame: pending Awakes, Starts, the fixed steps that fall in it (FixedUpdate and
        /// triggers), Update, coroutines, animators, LateUpdate, then the end of the frame.
        /// </summary>
        public static void Step(float seconds)
        {
            frame++;
            now += seconds;
            Time.time = (float)now;
            Time.deltaTime = seconds;
            RunAwakes();
            foreach (MonoBehaviour mb in scripts.ToArray())
            {
                if (!mb.destroyed && mb.enabled && !mb.started)
                {
                    mb.started = true;
                    if (mb.start != null) Guard(mb.start);
                }
            }
            while (fixedNow + FixedStep <= now + 1e-7)
            {
                fixedNow += FixedStep;
                Time.time = (float)fixedNow;
                Time.deltaTime = FixedStep;
                foreach (MonoBehaviour mb in scripts.ToArray())
                {
                    if (Live(mb) && mb.fixedUpdate != null) Guard(mb.fixedUpdate);
                }
                Triggers();
            }
            Time.time = (float)now;
            Time.deltaTime = seconds;
            foreach (MonoBehaviour mb in scripts.ToArray())
            {
                if (Live(mb) && mb.update != null) Guard(mb.update);
            }
            RunCoroutines();
            foreach (Animator a in animators.ToArray())
            {
                if (!a.destroyed && a.enabled) a.Tick(seconds);
            }
            foreach (Animation a in animations.ToArray())
            {
                if (!a.destroyed) a.Tick(seconds);
            }
            foreach (MonoBehaviour mb in scripts.ToArray())
            {
                if (Live(mb) && mb.lateUpdate != null) Guard(mb.lateUpdate);
            }
            EndOfFrame();
        }

        static bool Live(MonoBehaviour mb) { return !mb.destroyed && mb.enabled && mb.started; }

        static void RunAwakes()
        {
            while (pendingAwake.Count > 0)
            {
                object[] batch = pendingAwake.ToArray();
                pendingAwake.Clear();
                foreach (object o in batch)
                {
                    MonoBehaviour mb = o as MonoBehaviour;
                    if (mb != null)
                    {
                        if (mb.destroyed) continue;
                        mb.awoken = true;
                        scripts.Add(mb);
                    }
                    MethodInfo awake = Message(o.GetType(), "Awake", 0);
                    if (awake != null) Guard(() => awake.Invoke(o, null));
                }
            }
        }

        static void EndOfFrame()
        {
            foreach (var pending in pendingDestroy.ToArray())
            {
                if (pending.due <= now + 1e-7)
                {
                    pendingDestroy.Remove(pending);
                    DestroyNow(pending.obj);
                }
            }
            while (pendingLoads.Count > 0)
            {
                var load = pendingLoads[0];
                pendingLoads.RemoveAt(0);
                if (load.mode == LoadSceneMode.Single)
                {
                    foreach (GameObject go in objects.ToArray())
                    {
                        if (!go.destroyed && go.transform.parent == null && !go.kept) DestroyNow(go);
                    }
                    activeScene = load.name;
                }
                loadingScene = load.name;
                try { SceneManager.RaiseLoaded(new Scene(load.name), load.mode); }
                catch (Exception e) { Report(e); }
                finally { loadingScene = null; }
            }
            Input.EndFrame();
            if (frame % 120 == 0) Compact();
        }

        static void Compact()
        {
            objects.RemoveAll(o => o.destroyed);
            scripts.RemoveAll(s => s.destroyed);
            coroutines.RemoveAll(c => c.done);
            animators.RemoveAll(a => a.destroyed);
            animations.RemoveAll(a => a.destroyed);
            colliders.RemoveAll(c => c.destroyed);
        }

        internal static void Register(GameObject go)
        {
            objects.Add(go);
            List<GameObject> list;
            if (!byName.TryGetValue(go.name, out list)) byName[go.name] = list = new List<GameObject>();
            list.Add(go);
        }

        internal static void Rename(GameObject go, string oldName, string newName)
        {
            List<GameObject> list;
            if (byName.TryGetValue(oldName, out list)) list.Remove(go);
            if (!byName.TryGetValue(newName, out list)) byName[newName] = list = new List<GameObject>();
            list.Add(go);
        }

        internal static GameObject FindByName(string name)
        {
            List<GameObject> list;
            if (name == null || !byName.TryGetValue(name, out list)) return null;
            list.RemoveAll(o => o.destroyed);
            return list.Count > 0 ? list[0] : null;
        }

        internal static void Created(Component c)
        {
            MonoBehaviour mb = c as MonoBehaviour;
            if (mb != null)
            {
                Type t = mb.GetType();
                mb.start = Bind(mb, t, "Start");
                mb.update = Bind(mb, t, "Update");
                mb.fixedUpdate = Bind(mb, t, "FixedUpdate");
                mb.lateUpdate = Bind(mb, t, "LateUpdate");
                QueueAwake(mb);
            }
            if (c is Animator) animators.Add((Animator)c);
            if (c is Animation) animations.Add((Animation)c);
            if (c is Collider) colliders.Add((Collider)c);
        }

        internal static void QueueAwake(object o) { pendingAwake.Add(o); }

        static Action Bind(object target, Type t, string name)
        {
            MethodInfo m = Message(t, name, 0);
            if (m == null) return null;
            if (m.ReturnType == typeof(void)) return (Action)Delegate.CreateDelegate(typeof(Action), target, m);
            // A Start that returns IEnumerator is only invoked here, and the enumerator it returns
            // is dropped, so none of its body runs; Unity runs such a Start as a coroutine.
            return () => m.Invoke(target, null);
        }

        /// <summary>Finds a message at any access level, on the type or its bases.</summary>
        static MethodInfo Message(Type type, string name, int parameters)
        {
            MethodInfo found;
            if (messages.TryGetValue((type, name + parameters), out found)) return found;
            for (Type t = type; t != null && t != typeof(object) && found == null; t = t.BaseType)
            {
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (m.Name == name && m.GetParameters().Length == parameters) { found = m; break; }
                }
            }
            messages[(type, name + parameters)] = found;
            return found;
        }

        internal static void ScheduleDestroy(Object obj, float t)
        {
            pendingDestroy.Add((obj, now + Math.Max(0f, t)));
        }

        static void DestroyNow(Object obj)
        {
            if (obj.destroyed) return;
            GameObject go = obj as GameObject;
            if (go == null)
            {
                obj.destroyed = true;
                return;
            }
            foreach (Transform child in go.transform.children.ToArray()) DestroyNow(child.gameObject);
            foreach (Component c in go.components) c.destroyed = true;
            go.destroyed = true;
            if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
        }

        internal static void LoadScene(string name, LoadSceneMode mode) { pendingLoads.Add((name, mode)); }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            Coroutine c = new Coroutine { owner = owner, routine = routine };
            Advance(c);
            if (!c.done) coroutines.Add(c);
            return c;
        }

        static void Advance(Coroutine c)
        {
            bool more;
            try { more = c.routine.MoveNext(); }
            catch (Exception e) { Report(e); more = false; }
            if (!more)
            {
                c.done = true;
                return;
            }
            object current = c.routine.Current;
            c.yieldFrame = frame;
            WaitForSeconds wait = current as WaitForSeconds;
            // Only WaitForSeconds delays here; any other yielded value, such as a nested
            // Coroutine, resumes on the next frame, whereas Unity waits for a yielded Coroutine to
            // finish.
            c.wakeTime = wait != null ? Time.time + wait.seconds : 0;
        }

        static void RunCoroutines()
        {
            foreach (Coroutine c in coroutines.ToArray())
            {
                if (c.done) continue;
                if (c.owner.destroyed) { c.done = true; continue; }
                if (c.yieldFrame >= frame) continue;
                if (c.wakeTime > now + 1e-6) continue;
                Advance(c);
            }
            coroutines.RemoveAll(c => c.done);
        }

        /// <summary>Sphere triggers: enter on the step a pair begins to overlap, exit when it parts.</summary>
        static void Triggers()
        {
            Collider[] all = colliders.FindAll(c => !c.destroyed).ToArray();
            touching.RemoveWhere(p => p.Item1.destroyed || p.Item2.destroyed);
            for (int i = 0; i < all.Length; i++)
            {
                for (int j = i + 1; j < all.Length; j++)
                {
                    Collider a = all[i], b = all[j];
                    // Here a pair reports as soon as one of the two is a trigger; Unity also needs
                    // a Rigidbody or a CharacterController on one of them, so two bare colliders
                    // never report there.
                    if (!a.isTrigger && !b.isTrigger) continue;
                    if (a.gameObject == b.gameObject) continue;
                    // Each collider is a sphere of its Radius about its position, with no account
                    // of the object's scale, which Unity applies to a collider's size.
                    bool overlap = Vector3.Distance(a.transform.position, b.transform.position) < a.Radius + b.Radius;
                    bool was = touching.Contains((a, b));
                    if (overlap && !was)
                    {
                        touching.Add((a, b));
                        SendMessage(a.gameObject, "OnTriggerEnter", b);
                        SendMessage(b.gameObject, "OnTriggerEnter", a);
                    }
                    else if (!overlap && was)
                    {
                        touching.Remove((a, b));
                        SendMessage(a.gameObject, "OnTriggerExit", b);
                        SendMessage(b.gameObject, "OnTriggerExit", a);
                    }
                }
            }
        }
    }

    public static class Time
    {
        /// <summary>Seconds the frame took; 0.02 inside FixedUpdate.</summary>
        public static float deltaTime { get; internal set; }
        /// <summary>Engine time at the start of the frame.</summary>
        public static float time { get; internal set; }
    }

    public enum KeyCode
    {
        /// <summary>
        /// Only these two keys exist here; Unity's KeyCode names every key, with Return also 13.
        /// </summary>
        None = 0,
        Return = 13
    }

    public struct Touch
    {
        public Vector2 position;
    }

    /// <summary>Input as the host sets it: keys down for the next frame, axis values, touches.</summary>
    public static class Input
    {
        static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
        static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        static Vector2[] touches = new Vector2[0];

        public static bool GetKeyDown(KeyCode key) { return keysDown.Contains(key); }

        /// <summary>
        /// An axis that was never set gives 0 here; Unity throws an ArgumentException for an axis
        /// name not set up in its Input Manager. Mouse X also changes every frame there, while here
        /// a value stays until the host sets another.
        /// </summary>
        public static float GetAxis(string axisName)
        {
            float value;
            return axes.TryGetValue(axisName, out value) ? value : 0f;
        }

        public static int touchCount { get { return touches.Length; } }

        public static Touch GetTouch(int index)
        {
            if (index < 0 || index >= touches.Length) throw new ArgumentException("Index out of bounds.");
            return new Touch { position = touches[index] };
        }

        /// <summary>Host: the key is down during the next frame.</summary>
        public static void SetKeyDown(KeyCode key) { keysDown.Add(key); }

        /// <summary>Host: the axis keeps this value until it is set again.</summary>
        public static void SetAxis(string axisName, float value) { axes[axisName] = value; }

        /// <summary>Host: the fingers held, in screen points; none lifts them all.</summary>
        public static void SetTouches(params Vector2[] points) { touches = points; }

        internal static void EndFrame() { keysDown.Clear(); }

        internal static void Clear()
        {
            keysDown.Clear();
            axes.Clear();
            touches = new Vector2[0];
        }
    }

    /// <summary>Nothing is drawn, so a resolution changes nothing.</summary>
    public static class Screen
    {
        public static void SetResolution(int width, int height, bool fullscreen) { }
    }

    public static class QualitySettings
    {
        public static int masterTextureLimit { get; set; }
    }

    public static class Application
    {
        static string dataPath;

        /// <summary>A folder under the user's local data, named after the program; the host may point it elsewhere.</summary>
        public static string persistentDataPath
        {
            get
            {
                if (dataPath == null)
                {
                    string program = Assembly.GetEntryAssembly()?.GetName().Name ?? "UnityEngine";
                    dataPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create), program);
                }
                Directory.CreateDirectory(dataPath);
                return dataPath;
            }
            // Unity's persistentDataPath is read-only; this setter lets the host choose the
            // folder.
            set { dataPath = value; }
        }
    }

    public static class Debug
    {
        /// <summary>
        /// Writes to standard output here, where Unity writes to its Console window and the player
        /// log.
        /// </summary>
        public static void Log(object message) { Console.WriteLine(message); }
    }

    /// <summary>The game's art, sounds and textures are missing: each load gives a blank placeholder named after its path.</summary>
    public static class Resources
    {
        static readonly Dictionary<(Type, string), Object> loaded = new Dictionary<(Type, string), Object>();

        /// <summary>
        /// A path with no asset still gives a new blank object here, where Unity's Resources.Load
        /// gives null.
        /// </summary>
        public static T Load<T>(string path) where T : Object
        {
            if (path == null) return null;
            Object asset;
            if (!loaded.TryGetValue((typeof(T), path), out asset))
            {
                asset = Activator.CreateInstance<T>();
                asset.name = path.Substring(path.LastIndexOf('/') + 1);
                loaded[(typeof(T), path)] = asset;
            }
            return (T)asset;
        }

        internal static void Clear() { loaded.Clear(); }
    }
}
