// Stand-in for the Unity engine, not Unity itself: objects, game objects, components and scripts.
// Their messages (Awake, Start, Update, ...) are run by Engine, the frame loop in Engine.cs.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public class Object
    {
        string objectName = "";
        internal bool destroyed;

        public virtual string name { get { return objectName; } set { objectName = value; } }

        /// <summary>A destroyed object compares equal to null, as in Unity.</summary>
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = ReferenceEquals(a, null) || a.destroyed;
            bool bNull = ReferenceEquals(b, null) || b.destroyed;
            if (aNull || bNull) return aNull && bNull;
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) { return !(a == b); }
        /// <summary>
        /// Compares references only, so a destroyed object does not equal null here, while Unity's
        /// Equals treats a destroyed object as null just as == does.
        /// </summary>
        public override bool Equals(object other) { return ReferenceEquals(this, other); }
        public override int GetHashCode() { return base.GetHashCode(); }
        /// <summary>
        /// Unity writes the full type name, such as UnityEngine.GameObject, where this stub writes
        /// the short name.
        /// </summary>
        public override string ToString() { return name + " (" + GetType().Name + ")"; }

        /// <summary>Takes effect at the end of the frame, or of the first frame t seconds on.</summary>
        public static void Destroy(Object obj) { Destroy(obj, 0f); }
        public static void Destroy(Object obj, float t)
        {
            if (!ReferenceEquals(obj, null)) Engine.ScheduleDestroy(obj, t);
        }

        /// <summary>Marks the root of the object to survive a Single scene load.</summary>
        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject;
            if (ReferenceEquals(go, null) && target is Component) go = ((Component)target).gameObject;
            if (!ReferenceEquals(go, null)) go.kept = true;
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            foreach (GameObject go in Engine.objects)
            {
                if (go.destroyed) continue;
                T found = go.GetComponent<T>();
                if (found != null) return found;
            }
            return null;
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool kept;
        internal string sceneName;
        readonly Transform ownTransform;
        string objectTag = "Untagged";

        public GameObject(string name)
        {
            base.name = name;
            sceneName = Engine.SceneForNewObjects;
            ownTransform = new Transform();
            Attach(ownTransform);
            Engine.Register(this);
        }

        public override string name
        {
            get { return base.name; }
            set { Engine.Rename(this, base.name, value); base.name = value; }
        }

        /// <summary>
        /// Any tag is accepted here; Unity throws a UnityException when the tag is not defined in
        /// the project.
        /// </summary>
        public string tag { get { return objectTag; } set { objectTag = value; } }
        public Transform transform { get { return ownTransform; } }
        public GameObject gameObject { get { return this; } }

        /// <summary>The scene the object was made in, or DontDestroyOnLoad once its root is kept.</summary>
        public Scene scene { get { return new Scene(transform.root.gameObject.kept ? "DontDestroyOnLoad" : sceneName); } }

        void Attach(Component c)
        {
            c.owner = this;
            components.Add(c);
        }

        public T AddComponent<T>() where T : Component
        {
            T c = Activator.CreateInstance<T>();
            Attach(c);
            Engine.Created(c);
            return c;
        }

        public T GetComponent<T>()
        {
            foreach (Component c in components)
            {
                if (!c.destroyed && c is T) return (T)(object)c;
            }
            return default(T);
        }

        public T[] GetComponents<T>()
        {
            List<T> found = new List<T>();
            foreach (Component c in components)
            {
                if (!c.destroyed && c is T) found.Add((T)(object)c);
            }
            return found.ToArray();
        }

        public bool CompareTag(string tag) { return objectTag == tag; }

        /// <summary>The first living object of that name at any depth, or null.</summary>
        public static GameObject Find(string name)
        {
            return Engine.FindByName(name);
        }

        /// <summary>
        /// An undefined tag just yields an empty array in this stub, where Unity throws a
        /// UnityException.
        /// </summary>
        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            List<GameObject> found = new List<GameObject>();
            foreach (GameObject go in Engine.objects)
            {
                if (!go.destroyed && go.objectTag == tag) found.Add(go);
            }
            return found.ToArray();
        }
    }

    public class Component : Object
    {
        internal GameObject owner;

        public GameObject gameObject { get { return owner; } }
        public Transform transform { get { return owner.transform; } }
        public string tag { get { return owner.tag; } set { owner.tag = value; } }
        public override string name { get { return owner.name; } set { owner.name = value; } }

        public T GetComponent<T>() { return owner.GetComponent<T>(); }
        public T[] GetComponents<T>() { return owner.GetComponents<T>(); }
        public bool CompareTag(string tag) { return owner.CompareTag(tag); }
    }

    public class Behaviour : Component
    {
        bool isEnabled = true;

        /// <summary>A disabled script gets no Start, Update, FixedUpdate or LateUpdate.</summary>
        public bool enabled { get { return isEnabled; } set { isEnabled = value; } }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken;
        internal bool started;
        internal Action start;
        internal Action update;
        internal Action fixedUpdate;
        internal Action lateUpdate;

        /// <summary>Runs the routine at once up to its first yield; the rest runs on engine time.</summary>
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            return Engine.StartCoroutine(this, routine);
        }
    }

    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject
        {
            T instance = Activator.CreateInstance<T>();
            Engine.QueueAwake(instance);
            return instance;
        }
    }

    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal bool done;
        internal double wakeTime;
        internal int yieldFrame;
    }
}
