/*
 * AddListener and RemoveListener both go through Wire, which walks the same six event and handler
 * pairs and applies either UnityEvent.AddListener or UnityEvent.RemoveListener, so removal mirrors
 * addition exactly. The interactable needs at least two InteractableEvents whose receivers hold
 * focus and press events in that order.
 */
using System;
using Microsoft.MixedReality.Toolkit.UI;
using UnityEngine.Events;

namespace Article.VallezaFramework.Manager
{
    /// <summary>
    /// Wires a button's focus events (event slot 0), press events (slot 1) and pressable button to
    /// its handlers, and unwires them.
    /// </summary>
    public static class MRTKButtonListener
    {
        public static void AddListener(Interactable interactable, PressableButtonHoloLens2 pressableButton, UnityAction enter, UnityAction exit, UnityAction pressed, UnityAction release)
        {
            Wire(interactable, pressableButton, enter, exit, pressed, release, (unityEvent, call) => unityEvent.AddListener(call));
        }

        public static void RemoveListener(Interactable interactable, PressableButtonHoloLens2 pressableButton, UnityAction enter, UnityAction exit, UnityAction pressed, UnityAction release)
        {
            Wire(interactable, pressableButton, enter, exit, pressed, release, (unityEvent, call) => unityEvent.RemoveListener(call));
        }

        private static void Wire(Interactable interactable, PressableButtonHoloLens2 pressableButton, UnityAction enter, UnityAction exit, UnityAction pressed, UnityAction release, Action<UnityEvent, UnityAction> wire)
        {
            // The receivers are cast by no one here, so slot 0 must hold a receiver with OnFocusOn
            // and OnFocusOff, and slot 1 one with OnPress and OnRelease.
            wire(interactable.InteractableEvents[0].Receiver.OnFocusOn, enter);
            wire(interactable.InteractableEvents[0].Receiver.OnFocusOff, exit);
            wire(interactable.InteractableEvents[1].Receiver.OnPress, pressed);
            wire(interactable.InteractableEvents[1].Receiver.OnRelease, release);
            // pressed and release also go on the pressable button's events, so an air tap and a
            // finger push reach the same handlers.
            wire(pressableButton.ButtonPressed, pressed);
            wire(pressableButton.ButtonReleased, release);
        }
    }
}
