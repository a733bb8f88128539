using System.Linq;
using UnityEngine;

namespace Article.VallezaFramework.Util
{
    public static class EntityUtil
    {
        /// <summary>
        /// The scene object of that name, shown or hidden, or its component T.
        /// </summary>
        public static T GetEntity<T>(this Component owner, string entityName) where T : Object
        {
            GameObject entity = Object.FindObjectsOfType<Transform>(true).First(t => t.name == entityName).gameObject;
            return entity as T ?? entity.GetComponent<T>();
        }
    }
}
