// Stand-in for Unity's UI, events and event system: buttons, texts and images keep their state,
// and a click sends pointer down, pointer up and click as Unity's event system does.
using System;
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    public abstract class UnityEventBase<TAction>
    {
        protected readonly List<TAction> calls = new List<TAction>();
        public void AddListener(TAction call) => calls.Add(call);
        public void RemoveAllListeners() => calls.Clear();
    }

    public class UnityEvent : UnityEventBase<UnityAction>
    {
        public void Invoke() { foreach (var call in calls.ToArray()) { call(); } }
    }

    public class UnityEvent<T0> : UnityEventBase<UnityAction<T0>>
    {
        public void Invoke(T0 arg0) { foreach (var call in calls.ToArray()) { call(arg0); } }
    }
}

namespace UnityEngine.UI
{
    public class Button : MonoBehaviour
    {
        public class ButtonClickedEvent : UnityEvent { }
        public ButtonClickedEvent onClick = new ButtonClickedEvent();
    }

    public class Text : MonoBehaviour
    {
        public string text = "";
    }

    public class Image : MonoBehaviour { }

    public class RawImage : MonoBehaviour
    {
        public Texture2D texture;
    }
}

namespace UnityEngine.EventSystems
{
    public enum EventTriggerType { PointerDown = 2, PointerUp = 3 }

    public class BaseEventData { }

    public class EventTrigger : MonoBehaviour
    {
        public class TriggerEvent : UnityEvent<BaseEventData> { }

        public class Entry
        {
            public EventTriggerType eventID;
            public TriggerEvent callback = new TriggerEvent();
        }

        public List<Entry> triggers = new List<Entry>();
    }
}

namespace UnityEngine
{
    public static partial class Engine
    {
        static GameObject tapped;

        // A tap on the object, handled in the next frame once its Starts have run: the triggers'
        // pointer down, then pointer up, then the button's click.
        public static void Click(GameObject target) => tapped = target;

        static void HandleTap()
        {
            var target = tapped;
            tapped = null;
            try
            {
                if (target != null) { Tap(target); }
            }
            catch (Exception e) { Debug.LogError(e); }
        }

        static void Tap(GameObject target)
        {
            foreach (var type in new[] { EventTriggerType.PointerDown, EventTriggerType.PointerUp })
            {
                foreach (var trigger in target.GetComponents<EventTrigger>())
                {
                    foreach (var entry in trigger.triggers.FindAll(e => e.eventID == type)) { entry.callback.Invoke(new BaseEventData()); }
                }
            }
            target.GetComponent<Button>()?.onClick.Invoke();
        }
    }
}
