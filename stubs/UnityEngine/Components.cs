// Stand-in for the Unity engine, not Unity itself: assets, audio, renderers, camera, the legacy
// Animation, the Animator state machine that calls its state behaviours, and sphere colliders.
// Nothing is rendered or heard; there is no physics beyond sphere triggers and a flat ground.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class AudioClip : Object { }
    public class Sprite : Object { }
    public class Texture : Object { }

    public class AudioSource : Behaviour
    {
        public AudioClip clip { get; set; }
        public bool isPlaying { get; private set; }

        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }
    }

    public class Material : Object
    {
        readonly Dictionary<string, Texture> textures = new Dictionary<string, Texture>();

        public void SetTexture(string name, Texture value) { textures[name] = value; }

        public Texture GetTexture(string name)
        {
            Texture t;
            return textures.TryGetValue(name, out t) ? t : null;
        }
    }

    public class Renderer : Component
    {
        Material ownMaterial;

        public bool enabled { get; set; } = true;
        public Material material
        {
            get { return ownMaterial ?? (ownMaterial = new Material { name = name + " (Instance)" }); }
        }
    }

    public class MeshRenderer : Renderer { }
    public class SkinnedMeshRenderer : Renderer { }

    public class Camera : Behaviour
    {
        public float farClipPlane { get; set; } = 1000f;
    }

    public class Canvas : Behaviour { }

    public class AnimationClip : Object
    {
        public float length { get; set; }
    }

    /// <summary>The legacy Animation: one clip plays at a time, queued clips follow it, the last one loops.</summary>
    public class Animation : Behaviour
    {
        readonly Dictionary<string, AnimationClip> clips = new Dictionary<string, AnimationClip>();
        readonly Queue<string> queued = new Queue<string>();
        float clipTime;

        /// <summary>Host: the clip now playing, or null.</summary>
        public string playing { get; private set; }

        public void AddClip(AnimationClip clip, string newName) { clips[newName] = clip; }

        public AnimationClip GetClip(string name)
        {
            AnimationClip clip;
            return clips.TryGetValue(name, out clip) ? clip : null;
        }

        public bool Play(string animation)
        {
            if (!clips.ContainsKey(animation)) return false;
            queued.Clear();
            playing = animation;
            clipTime = 0f;
            return true;
        }

        public void PlayQueued(string animation)
        {
            if (!clips.ContainsKey(animation)) return;
            if (playing == null) Play(animation);
            else queued.Enqueue(animation);
        }

        public void Stop()
        {
            queued.Clear();
            playing = null;
        }

        public bool IsPlaying(string name) { return playing == name; }

        internal void Tick(float dt)
        {
            if (playing == null) return;
            clipTime += dt;
            float length = clips[playing].length;
            if (clipTime < length) return;
            if (queued.Count > 0)
            {
                playing = queued.Dequeue();
                clipTime = 0f;
            }
            else if (length > 0f)
            {
                clipTime %= length;
            }
        }
    }

    public struct AnimatorStateInfo
    {
        readonly float time;

        internal AnimatorStateInfo(float normalizedTime) { time = normalizedTime; }

        /// <summary>0 on entering the state, 1 at the end of its length.</summary>
        public float normalizedTime { get { return time; } }
    }

    public abstract class StateMachineBehaviour : ScriptableObject
    {
        public virtual void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
        public virtual void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
        public virtual void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
    }

    /// <summary>
    /// A state machine that the host builds with AddState and AddTransition. Each frame a set
    /// trigger with a transition from the current state is used up and switches state; the state's
    /// normalizedTime grows by deltaTime / length; a state other than the default that reaches 1
    /// returns to the default, which loops.
    /// </summary>
    public class Animator : Behaviour
    {
        sealed class State
        {
            public string name;
            public float length;
            public StateMachineBehaviour[] behaviours;
        }

        readonly List<State> states = new List<State>();
        readonly Dictionary<(string, string), State> transitions = new Dictionary<(string, string), State>();
        readonly List<string> triggers = new List<string>();
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        State current;
        bool entered;
        float normalized;

        /// <summary>Host: the name of the current state.</summary>
        public string state { get { return current == null ? null : current.name; } }

        public void SetTrigger(string name)
        {
            if (!triggers.Contains(name)) triggers.Add(name);
        }

        public void SetBool(string name, bool value) { bools[name] = value; }

        public bool GetBool(string name)
        {
            bool value;
            return bools.TryGetValue(name, out value) && value;
        }

        public T GetBehaviour<T>() where T : StateMachineBehaviour
        {
            foreach (State s in states)
            {
                foreach (StateMachineBehaviour b in s.behaviours)
                {
                    if (b is T) return (T)b;
                }
            }
            return null;
        }

        /// <summary>Host: adds a state; the first one added is the default.</summary>
        public void AddState(string name, float seconds, params StateMachineBehaviour[] behaviours)
        {
            State s = new State { name = name, length = seconds, behaviours = behaviours };
            states.Add(s);
            if (current == null) current = s;
        }

        /// <summary>Host: the trigger switches from one state to the other.</summary>
        public void AddTransition(string from, string trigger, string to)
        {
            transitions[(from, trigger)] = states.Find(s => s.name == to);
        }

        internal void Tick(float dt)
        {
            if (current == null) return;
            if (!entered)
            {
                entered = true;
                Enter(current);
            }
            foreach (string trigger in triggers.ToArray())
            {
                State next;
                if (transitions.TryGetValue((current.name, trigger), out next))
                {
                    triggers.Remove(trigger);
                    Switch(next);
                    break;
                }
            }
            normalized += current.length > 0f ? dt / current.length : 1f;
            foreach (StateMachineBehaviour b in current.behaviours)
            {
                try { b.OnStateUpdate(this, new AnimatorStateInfo(normalized), 0); }
                catch (Exception e) { Engine.Report(e); }
            }
            if (current != states[0] && normalized >= 1f) Switch(states[0]);
        }

        void Switch(State next)
        {
            foreach (StateMachineBehaviour b in current.behaviours)
            {
                try { b.OnStateExit(this, new AnimatorStateInfo(normalized), 0); }
                catch (Exception e) { Engine.Report(e); }
            }
            current = next;
            Enter(next);
        }

        void Enter(State s)
        {
            normalized = 0f;
            foreach (StateMachineBehaviour b in s.behaviours)
            {
                try { b.OnStateEnter(this, new AnimatorStateInfo(0f), 0); }
                catch (Exception e) { Engine.Report(e); }
            }
        }
    }

    /// <summary>Colliders are spheres about the object's position.</summary>
    public class Collider : Component
    {
        public bool isTrigger { get; set; }
        internal virtual float Radius { get { return 0.5f; } }
    }

    public class SphereCollider : Collider
    {
        public float radius { get; set; } = 0.5f;
        internal override float Radius { get { return radius; } }
    }

    public class CharacterController : Collider
    {
        public float radius { get; set; } = 0.5f;
        internal override float Radius { get { return radius; } }

        /// <summary>Moves the object, but never below the ground plane y = 0.</summary>
        public void Move(Vector3 motion)
        {
            Vector3 p = transform.position + motion;
            if (p.y < 0f) p.y = 0f;
            transform.position = p;
        }
    }
}
