// Stand-in for Unity's UI: Text, Image, Button with its click event, and the event trigger that
// hands pointer down and pointer up to the methods a scene wires to it.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        readonly List<UnityAction> calls = new List<UnityAction>();
        public void AddListener(UnityAction call) => calls.Add(call);
        public void RemoveListener(UnityAction call) => calls.Remove(call);
        /// <summary>Calls each listener; an exception is printed and the rest still run.</summary>
        public void Invoke()
        {
            foreach (var call in calls.ToArray())
            {
                try { call(); }
                catch (Exception e) { Engine.Report(e); }
            }
        }
    }
}

namespace UnityEngine.UI
{
    using UnityEngine.Events;

    public class Text : Behaviour
    {
        public string text = "";
    }

    public class Image : Behaviour
    {
        public enum Type { Simple, Filled }
        public Type type;
        float fill = 1;
        public float fillAmount { get => fill; set => fill = Mathf.Clamp01(value); }
    }

    public class Button : Behaviour
    {
        public class ButtonClickedEvent : UnityEvent { }
        public ButtonClickedEvent onClick = new ButtonClickedEvent();
    }
}

namespace UnityEngine.EventSystems
{
    using UnityEngine.Events;

    public enum EventTriggerType { PointerDown, PointerUp }

    /// <summary>Calls what the scene wired to a pointer going down or up on its object.</summary>
    public class EventTrigger : MonoBehaviour
    {
        public class Entry
        {
            public EventTriggerType eventID;
            public UnityEvent callback = new UnityEvent();
        }

        public List<Entry> triggers = new List<Entry>();

        public void OnPointerDown() => Fire(EventTriggerType.PointerDown);
        public void OnPointerUp() => Fire(EventTriggerType.PointerUp);

        void Fire(EventTriggerType id)
        {
            foreach (var e in triggers) if (e.eventID == id) e.callback.Invoke();
        }
    }
}
