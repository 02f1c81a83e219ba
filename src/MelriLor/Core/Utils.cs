/*
 * Parents one GameObject under another, keeping the child's local position, rotation and scale.
 */
using UnityEngine;

namespace MelriLor.Core
{
    public static class Utils
    {
        public static void AddChild(GameObject parent, GameObject child)
        {
            child.transform.SetParent(parent.transform, false);
        }
    }
}
