/*
 * Serves as the scene's entry point. Awake stores the instance and the three components other
 * scripts call through it; Start calls StartComponent on every SceneComponent under it, shown or
 * hidden, and gathers their methods marked [AddListenerEvent] into one UnityEvent per method name,
 * then shows PracticeMode. TriggerEvent invokes every gathered method of a name, which is how
 * views such as NormalRun reach scene components without holding references.
 */
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.Events;
using VallezaFramework;

namespace Article
{
    /// <summary>
    /// The scene's frame: starts the scene components under it, registers their [AddListenerEvent]
    /// methods by name, and shows the first view.
    /// </summary>
    public class ListenerFrameComponent : MonoBehaviour
    {
        public static ListenerFrameComponent Instance;

        public DeviceNameSelect deviceNameSelect;
        public ButtonAudioSceneComponent buttonAudioSceneComponent;
        public DeviceSplitSceneComponent deviceSplitSceneComponent;

        private readonly Dictionary<string, UnityEvent> _events = new Dictionary<string, UnityEvent>();

        private void Awake()
        {
            Instance = this;
            // Indexing [0] throws if no such component is under this object, so all three must
            // exist when it wakes.
            deviceNameSelect = GetComponentsInChildren<DeviceNameSelect>(true)[0];
            buttonAudioSceneComponent = GetComponentsInChildren<ButtonAudioSceneComponent>(true)[0];
            deviceSplitSceneComponent = GetComponentsInChildren<DeviceSplitSceneComponent>(true)[0];
        }

        private void Start()
        {
            foreach (SceneComponent sceneComponent in GetComponentsInChildren<SceneComponent>(true))
            {
                sceneComponent.StartComponent();
                foreach (MethodInfo method in sceneComponent.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                {
                    if (method.IsDefined(typeof(AddListenerEventAttribute)))
                    {
                        if (!_events.TryGetValue(method.Name, out UnityEvent listenerEvent))
                        {
                            // Methods of the same name on different components share one event, so
                            // one trigger calls them all.
                            _events[method.Name] = listenerEvent = new UnityEvent();
                        }
                        // CreateDelegate to UnityAction needs a parameterless void method, so any
                        // other marked method throws here.
                        listenerEvent.AddListener((UnityAction)method.CreateDelegate(typeof(UnityAction), sceneComponent));
                    }
                }
            }
            BaseWindow.ShowView(typeof(PracticeMode));
        }

        public void TriggerEvent(string eventName)
        {
            // A name that no marked method has throws KeyNotFoundException.
            _events[eventName].Invoke();
        }
    }
}
