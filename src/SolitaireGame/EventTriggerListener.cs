/*
 * Adapts Unity's EventTrigger so that pointer enter, exit, down and up on an object call plain
 * delegates with that object. Get reuses a listener already on the object before adding a new one.
 */
using UnityEngine;
using UnityEngine.EventSystems;

namespace SolitaireGame
{
    /// <summary>
    /// Forwards pointer events of its object to delegates that take the object.
    /// </summary>
    public class EventTriggerListener : EventTrigger
    {
        /// <summary>
        /// The delegates take the GameObject, not the event data, so one handler can serve many
        /// objects and tell them apart.
        /// </summary>
        public delegate void VoidDelegate(GameObject go);
        public VoidDelegate onEnter;
        public VoidDelegate onExit;
        public VoidDelegate onDown;
        public VoidDelegate onUp;

        public static EventTriggerListener Get(GameObject go)
        {
            EventTriggerListener listener = go.GetComponent<EventTriggerListener>();
            if (listener == null)
                listener = go.AddComponent<EventTriggerListener>();
            return listener;
        }

        /// <summary>
        /// Each override calls only its delegate, when set; base is not called, so the
        /// EventTrigger's own entries don't fire.
        /// </summary>
        public override void OnPointerEnter(PointerEventData eventData)
        {
            if (onEnter != null) onEnter(gameObject);
        }

        public override void OnPointerExit(PointerEventData eventData)
        {
            if (onExit != null) onExit(gameObject);
        }

        public override void OnPointerDown(PointerEventData eventData)
        {
            if (onDown != null) onDown(gameObject);
        }

        public override void OnPointerUp(PointerEventData eventData)
        {
            if (onUp != null) onUp(gameObject);
        }
    }
}
