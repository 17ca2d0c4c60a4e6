/*
 * Forwards pointer events from the attached EventTriggerListener to the object tagged "GamePanel"
 * through SendMessage, passing this button's Pos. Enter and exit are forwarded only while the left
 * mouse button is held, so dragging across buttons is reported but plain hovering is not.
 */
using UnityEngine;

namespace SolitaireGame
{
    public class ButtonInfo : MonoBehaviour
    {
        [SerializeField]
        private EventTriggerListener TriigerListener;
        /// <summary>
        /// Sent as the argument of every forwarded message, and stays -1 unless set.
        /// </summary>
        public int Pos = -1;

        // Use this for initialization
        void Start()
        {
            // Replaces any serialized value with the listener on this same object.
            TriigerListener = this.GetComponent<EventTriggerListener>();
            TriigerListener.onEnter += OnEnterButton;
            TriigerListener.onExit += OnExitButton;
            TriigerListener.onDown += OnDownButton;
            TriigerListener.onUp += OnUpButton;
        }

        void OnUpButton(GameObject go)
        {
            // The tag lookup runs on every event. The panel must have a method with this name
            // taking an int.
            GameObject.FindGameObjectWithTag("GamePanel").gameObject.SendMessage("OnUpButton", Pos);
        }

        void OnDownButton(GameObject go)
        {
            GameObject.FindGameObjectWithTag("GamePanel").gameObject.SendMessage("OnDownButton", Pos);
        }

        void OnExitButton(GameObject go)
        {
            if (Input.GetMouseButton(0)) {
                GameObject.FindGameObjectWithTag("GamePanel").gameObject.SendMessage("OnExitButton", Pos);
            }
        }

        void OnEnterButton(GameObject go)
        {
            if (Input.GetMouseButton(0)) {
                GameObject.FindGameObjectWithTag("GamePanel").gameObject.SendMessage("OnEnterButton", Pos);
            }
        }

    }
}
