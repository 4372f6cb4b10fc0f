/*
 * Turns EventSystem callbacks into assignable delegate fields: Get attaches the component to a
 * GameObject if absent, and each override forwards its event to the matching field when one is
 * assigned.
 */
using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// 统一事件
/// </summary>
public class EventTriggerListener : EventTrigger
{

    public delegate void VoidDelegate(PointerEventData obj);
    public delegate void VoidAxisDelegate(AxisEventData obj);

    /// <summary>
    /// These are public fields, so assigning with = replaces any earlier handler, while += chains
    /// them.
    /// </summary>
    public VoidDelegate onClick;
    public VoidDelegate onDown;
    public VoidDelegate onUp;
    public VoidDelegate onEnter;
    public VoidDelegate onExit;
    public VoidDelegate onDrag;
    public VoidDelegate onSelect;
    public VoidDelegate onUpdateSelect;
    public VoidDelegate onStartDrag;
    public VoidDelegate onDraging;
    public VoidDelegate onStopDrag;
    public VoidAxisDelegate OnMoveing;

    /// <summary>
    /// Returns the existing listener, so repeated calls share one component and its assigned
    /// handlers.
    /// </summary>
    static public EventTriggerListener Get(GameObject obj)
    {
        EventTriggerListener listener = obj.GetComponent<EventTriggerListener>();
        if (listener == null) listener = obj.AddComponent<EventTriggerListener>();
        return listener;
    }

    public override void OnPointerDown(PointerEventData eventData)
    {
        // The null check means events with no handler are ignored.
        if (onDown != null) onDown(eventData);
    }

    public override void OnPointerUp(PointerEventData eventData)
    {
        if (onUp != null) onUp(eventData);
    }

    public override void OnPointerClick(PointerEventData eventData)
    {
        if (onClick != null) onClick(eventData);
    }

    public override void OnPointerEnter(PointerEventData eventData)
    {
        if (onEnter != null) onEnter(eventData);
    }

    public override void OnPointerExit(PointerEventData eventData)
    {
        if (onExit != null) onExit(eventData);
    }

    /// <summary>
    /// Dragging raises onStartDrag once, then onDraging for each move, then onStopDrag once.
    /// </summary>
    public override void OnBeginDrag(PointerEventData eventData)
    {
        if (onStartDrag != null) onStartDrag(eventData);
    }

    public override void OnDrag(PointerEventData eventData)
    {
        if (onDraging != null) onDraging(eventData);
    }

    public override void OnEndDrag(PointerEventData eventData)
    {
        if (onStopDrag != null) onStopDrag(eventData);
    }

    /// <summary>
    /// Receives navigation moves from keyboard or gamepad input as AxisEventData.
    /// </summary>
    public override void OnMove(AxisEventData eventData)
    {
        if (OnMoveing != null) OnMoveing(eventData);
    }

}
