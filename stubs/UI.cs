// Stand-in for the Unity engine, written for this project: events, the UI controls and the EventSystem parts the scripts use.
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public delegate void UnityAction<T0>(T0 arg0);

    public class UnityEvent
    {
        private UnityAction listeners;
        public void AddListener(UnityAction call) { listeners += call; }
        public void Invoke() { listeners?.Invoke(); }
    }

    public class UnityEvent<T0>
    {
        private UnityAction<T0> listeners;
        public void AddListener(UnityAction<T0> call) { listeners += call; }
        public void Invoke(T0 arg0) { listeners?.Invoke(arg0); }
    }
}

namespace UnityEngine.EventSystems
{
    public class UIBehaviour : MonoBehaviour { }

    public class BaseEventData { }

    public class PointerEventData : BaseEventData { }

    public interface IPointerDownHandler
    {
        void OnPointerDown(PointerEventData eventData);
    }

    public enum EventTriggerType { PointerEnter, PointerExit }

    public class EventTrigger : MonoBehaviour
    {
        public class TriggerEvent : Events.UnityEvent<BaseEventData> { }

        public class Entry
        {
            public EventTriggerType eventID;
            public TriggerEvent callback = new TriggerEvent();
        }

        public List<Entry> triggers = new List<Entry>();

        public void OnPointerEnter(PointerEventData eventData) { Run(EventTriggerType.PointerEnter, eventData); }

        public void OnPointerExit(PointerEventData eventData) { Run(EventTriggerType.PointerExit, eventData); }

        private void Run(EventTriggerType type, BaseEventData eventData)
        {
            foreach (Entry entry in triggers.ToArray())
                if (entry.eventID == type) entry.callback.Invoke(eventData);
        }
    }
}

namespace UnityEngine.UI
{
    using UnityEngine.Events;
    using UnityEngine.EventSystems;

    public class Button : UIBehaviour
    {
        public UnityEvent onClick { get; } = new UnityEvent();
    }

    public class Text : UIBehaviour
    {
        public string text = "";
    }

    public class Image : UIBehaviour
    {
        /// <summary>
        /// Any value is kept as set here, unlike Unity, whose fillAmount clamps to 0 to 1.
        /// </summary>
        public float fillAmount = 1;
    }

    public class InputField : UIBehaviour
    {
        public string text = "";
    }

    public class Slider : UIBehaviour
    {
        [SerializeField] private float m_Value;

        public UnityEvent<float> onValueChanged { get; } = new UnityEvent<float>();

        /// <summary>Setting another value raises onValueChanged.</summary>
        public float value
        {
            get { return m_Value; }
            set
            {
                // The value is neither clamped nor rounded here, unlike Unity's Slider, which
                // keeps it between its minValue and maxValue.
                if (m_Value == value) return;
                m_Value = value;
                onValueChanged.Invoke(value);
            }
        }
    }
}
