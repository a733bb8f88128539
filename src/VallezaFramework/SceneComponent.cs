using System;
using System.Collections.Generic;
using System.Linq;
using Article.VallezaFramework.Util;
using UnityEngine;
using Object = UnityEngine.Object;

namespace VallezaFramework
{
    /// <summary>
    /// Drives part of the 3D scene: looks up and shows its objects and runs timed tasks from its
    /// Update.
    /// </summary>
    public abstract class SceneComponent : MonoBehaviour
    {
        private readonly Dictionary<string, SceneTask> _tasks = new Dictionary<string, SceneTask>();

        public abstract void StartComponent();

        public abstract void EndComponent();

        protected T GetEntity<T>(string entityName) where T : Object
        {
            return EntityUtil.GetEntity<T>(this, entityName);
        }

        protected void DisplayEntity(bool display, string entityName)
        {
            GetEntity<GameObject>(entityName).SetActive(display);
        }

        protected void DisplayEntity(bool display, string[] entityNames)
        {
            foreach (string entityName in entityNames)
            {
                DisplayEntity(display, entityName);
            }
        }

        /// <summary>
        /// Runs action after delay seconds, count times delay apart; start runs when the task
        /// starts and frame on each frame that it runs. A task of the same name is replaced.
        /// </summary>
        protected void AddTask(string taskName, float delay, int count, Action start, Action frame, Action action)
        {
            _tasks[taskName] = new SceneTask { delay = delay, count = count, frame = frame, action = action };
            start?.Invoke();
        }

        protected void DeleteTask(string taskName)
        {
            _tasks.Remove(taskName);
        }

        private void Update()
        {
            foreach (KeyValuePair<string, SceneTask> entry in _tasks.ToArray())
            {
                SceneTask task = entry.Value;
                // A task deleted by one that ran earlier in this frame does not run.
                if (!_tasks.TryGetValue(entry.Key, out SceneTask current) || current != task)
                {
                    continue;
                }
                task.frame?.Invoke();
                task.elapsed += Time.deltaTime;
                if (task.elapsed < task.delay)
                {
                    continue;
                }
                task.elapsed -= task.delay;
                if (--task.count == 0)
                {
                    _tasks.Remove(entry.Key);
                }
                task.action();
            }
        }

        private class SceneTask
        {
            public float delay;
            public float elapsed;
            public int count;
            public Action frame;
            public Action action;
        }
    }
}
