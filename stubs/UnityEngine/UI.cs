// Stand-in for the Unity engine, not Unity itself: the UI components, events and pointer handlers
// that the scripts use. Nothing is drawn; the host presses buttons and sends pointer events.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);

    public class UnityEvent
    {
        readonly List<UnityAction> calls = new List<UnityAction>();

        public void AddListener(UnityAction call) { calls.Add(call); }
        public void RemoveAllListeners() { calls.Clear(); }

        /// <summary>
        /// Calls a copy of the list, since a listener may change the listeners while it runs, and
        /// skips a listener whose target is a destroyed object, as the engine does.
        /// </summary>
        public void Invoke()
        {
            foreach (UnityAction call in calls.ToArray())
            {
                Object target = call.Target as Object;
                if (!ReferenceEquals(target, null) && target == null) continue;
                try { call(); }
                catch (Exception e) { Engine.Report(e); }
            }
        }
    }
}

namespace UnityEngine.EventSystems
{
    public interface IEventSystemHandler { }

    public interface IPointerDownHandler : IEventSystemHandler
    {
        void OnPointerDown(PointerEventData eventData);
    }

    public interface IPointerUpHandler : IEventSystemHandler
    {
        void OnPointerUp(PointerEventData eventData);
    }

    public class PointerEventData { }
}

namespace UnityEngine.UI
{
    public class Button : Behaviour
    {
        public UnityEngine.Events.UnityEvent onClick { get; } = new UnityEngine.Events.UnityEvent();
    }

    public class Image : Behaviour
    {
        float fill = 1f;

        public Sprite sprite { get; set; }
        public Color color { get; set; } = Color.white;

        /// <summary>Held within 0 to 1.</summary>
        public float fillAmount { get { return fill; } set { fill = Math.Max(0f, Math.Min(1f, value)); } }
    }

    public class Text : Behaviour
    {
        string content = "";

        /// <summary>Null is stored as the empty string, as in Unity.</summary>
        public string text { get { return content; } set { content = value ?? ""; } }
    }
}
