using System;
using UnityEngine;
using Object = UnityEngine.Object;

namespace VallezaFramework
{
    /// <summary>
    /// A view: InitView and InitListener run once, when it is first shown; Init runs each time it is
    /// shown and OnViewHide each time it is hidden.
    /// </summary>
    public abstract class BaseWindow : MonoBehaviour
    {
        public abstract void Init();

        protected abstract void InitView();

        protected abstract void InitListener();

        private void Awake()
        {
            InitView();
            InitListener();
        }

        public virtual void OnViewHide()
        {
            DisPlayObj(false, gameObject);
        }

        public static void ShowView(Type type)
        {
            BaseWindow window = (BaseWindow)FindObjectOfType(type, true);
            window.gameObject.SetActive(true);
            window.Init();
        }

        protected void HideThisView()
        {
            OnViewHide();
        }

        protected void BindUi<T>(ref T field, string nodeName) where T : Object
        {
            GameObject node = GetComponent<BaseWindowGenerateScripts>().GetNode(nodeName);
            field = node as T ?? node.GetComponent<T>();
        }

        protected void DisPlayObj(bool display, GameObject obj)
        {
            obj.SetActive(display);
        }

        protected void DisPlayObj(bool display, Component component)
        {
            component.gameObject.SetActive(display);
        }
    }
}
