using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace VallezaFramework
{
    /// <summary>
    /// Holds a window's named nodes, itself among them, for BindUi.
    /// </summary>
    public class BaseWindowGenerateScripts : MonoBehaviour
    {
        private Dictionary<string, GameObject> _nodes;

        public GameObject GetNode(string nodeName)
        {
            _nodes ??= GetComponentsInChildren<Transform>(true).ToDictionary(node => node.name, node => node.gameObject);
            return _nodes[nodeName];
        }
    }

    public class ChildBaseWindowGenerateScripts : BaseWindowGenerateScripts
    {
    }
}
