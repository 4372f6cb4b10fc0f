// Stands in for the Unity engine (not the engine itself): UI components, events and the event system.
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        readonly List<UnityAction> listeners = new List<UnityAction>();
        public void AddListener(UnityAction call) { listeners.Add(call); }
        public void Invoke() { foreach (UnityAction a in listeners.ToArray()) a(); }
    }
}

namespace UnityEngine
{
    public class Canvas : Behaviour { }
}

namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        public Color color = Color.white;
    }

    public class Image : Graphic
    {
        public Sprite sprite;
        float fill = 1;
        /// <summary>Kept between 0 and 1.</summary>
        public float fillAmount { get { return fill; } set { fill = value < 0 ? 0 : value > 1 ? 1 : value; } }
    }

    public class Text : Graphic
    {
        public string text = "";
    }

    public class Button : Behaviour
    {
        public class ButtonClickedEvent : Events.UnityEvent { }
        public ButtonClickedEvent onClick = new ButtonClickedEvent();
    }

    public static class LayoutRebuilder
    {
        /// <summary>
        /// Does nothing; Unity lays out layoutRoot and its children at once.
        /// </summary>
        public static void ForceRebuildLayoutImmediate(RectTransform layoutRoot) { }
    }
}

namespace UnityEngine.EventSystems
{
    public class BaseEventData { }

    public class PointerEventData : BaseEventData
    {
        public Vector2 position;
    }

    public class AxisEventData : BaseEventData { }

    public class EventTrigger : MonoBehaviour
    {
        public virtual void OnPointerDown(PointerEventData eventData) { }
        public virtual void OnPointerUp(PointerEventData eventData) { }
        public virtual void OnPointerClick(PointerEventData eventData) { }
        public virtual void OnPointerEnter(PointerEventData eventData) { }
        public virtual void OnPointerExit(PointerEventData eventData) { }
        public virtual void OnBeginDrag(PointerEventData eventData) { }
        public virtual void OnDrag(PointerEventData eventData) { }
        public virtual void OnEndDrag(PointerEventData eventData) { }
        public virtual void OnMove(AxisEventData eventData) { }
    }

    public class EventSystem
    {
        /// <summary>
        /// Never null here, while Unity's current is null when no event system is active.
        /// </summary>
        public static EventSystem current = new EventSystem();
        /// <summary>Set by the host while the pointer is down over a UI object.</summary>
        public bool pointerOverGameObject;
        public bool IsPointerOverGameObject() { return pointerOverGameObject; }
    }
}
