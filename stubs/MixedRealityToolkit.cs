// Plain stand-in for the Mixed Reality Toolkit (Microsoft.MixedReality.Toolkit), not the real
// package: buttons whose headset input comes in through the stand-in-only calls SetFocus, SetPress
// and SetTouch.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

namespace Microsoft.MixedReality.Toolkit.UI
{
    public class Interactable : MonoBehaviour
    {
        public UnityEvent OnClick = new UnityEvent();
        public List<InteractableEvent> InteractableEvents = new List<InteractableEvent>();

        public bool HasFocus { get; private set; }

        // Stand-in only: a gaze or hand ray comes onto the button or leaves it.
        public void SetFocus(bool focus)
        {
            HasFocus = focus;
            foreach (InteractableEvent interactableEvent in InteractableEvents)
            {
                (focus ? interactableEvent.Receiver.OnFocusOn : interactableEvent.Receiver.OnFocusOff).Invoke();
            }
        }

        // Stand-in only: an air tap goes down or up; going up while focused is a click.
        public void SetPress(bool press)
        {
            foreach (InteractableEvent interactableEvent in InteractableEvents)
            {
                (press ? interactableEvent.Receiver.OnPress : interactableEvent.Receiver.OnRelease).Invoke();
            }
            if (!press && HasFocus)
            {
                OnClick.Invoke();
            }
        }
    }

    public class InteractableEvent
    {
        public InteractableReceiver Receiver = new InteractableReceiver();
    }

    public class InteractableReceiver
    {
        public UnityEvent OnFocusOn = new UnityEvent();
        public UnityEvent OnFocusOff = new UnityEvent();
        public UnityEvent OnPress = new UnityEvent();
        public UnityEvent OnRelease = new UnityEvent();
    }

    public class PressableButtonHoloLens2 : MonoBehaviour
    {
        public UnityEvent ButtonPressed = new UnityEvent();
        public UnityEvent ButtonReleased = new UnityEvent();

        public bool IsTouching { get; private set; }

        // Stand-in only: a finger pushes the button in or lets it go.
        public void SetTouch(bool touch)
        {
            if (touch)
            {
                IsTouching = true;
                ButtonPressed.Invoke();
                return;
            }
            ButtonReleased.Invoke();
            IsTouching = false;
        }
    }
}

namespace Microsoft.MixedReality.Toolkit.Utilities
{
    public class MeshOutline : Behaviour
    {
    }
}
