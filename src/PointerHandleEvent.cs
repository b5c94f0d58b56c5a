/*
 * Forwards pointer down, up and enter callbacks to OnDown, OnUp and OnEnter with the same data,
 * and does nothing where no handler is subscribed. The control modes subscribe to these events,
 * and Program calls the callbacks directly in place of touches.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class PointerHandleEvent : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IPointerEnterHandler {
    public delegate void PointerEventHandle(PointerEventData eventData);

    public event PointerEventHandle OnDown;
    public event PointerEventHandle OnUp;
    public event PointerEventHandle OnEnter;

    public void OnPointerDown(PointerEventData eventData) {
        if ( OnDown != null ) {
            OnDown(eventData);
        }
    }

    public void OnPointerUp(PointerEventData eventData) {
        if ( OnUp != null ) {
            OnUp(eventData);
        }
    }

    public void OnPointerEnter(PointerEventData eventData) {
        if ( OnEnter != null ) {
            OnEnter(eventData);
        }
    }
}
