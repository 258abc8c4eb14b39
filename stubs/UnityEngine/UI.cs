// Stand-in for Unity's UI, events, event-system and editor event members that the scripts, the example and the tests use.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        // Persistent listeners are the inspector's; runtime ones come from AddListener and are not copied.
        internal List<UnityAction> persistent = new List<UnityAction>();
        [NonSerialized] List<UnityAction> runtime = new List<UnityAction>();

        public void AddListener(UnityAction call) => runtime.Add(call);
        public int GetPersistentEventCount() => persistent.Count;

        public void Invoke()
        {
            foreach (var call in persistent.ToArray())
                call();
            foreach (var call in runtime.ToArray())
                call();
        }
    }
}

namespace UnityEditor.Events
{
    public static class UnityEventTools
    {
        /// <summary>What the inspector does when a listener is set on an event.</summary>
        public static void AddPersistentListener(UnityEngine.Events.UnityEvent unityEvent, UnityEngine.Events.UnityAction call) => unityEvent.persistent.Add(call);
    }
}

namespace UnityEngine.EventSystems
{
    public class PointerEventData { }

    public interface IPointerClickHandler
    {
        void OnPointerClick(PointerEventData eventData);
    }
}

namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        public Sprite sprite;
        public float fillAmount = 1f;

        /// <summary>The stand-in has no rectangles to size.</summary>
        public void SetNativeSize() { }
    }

    public class Text : Behaviour
    {
        public string text = "";
    }

    public class Button : Behaviour
    {
        public Image image;
        public Events.UnityEvent onClick = new Events.UnityEvent();
    }
}
