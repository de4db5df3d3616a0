/*
 * Static helpers for transform hierarchies: a name search below a parent, and a reparent that
 * resets the child's local transform.
 */
using UnityEngine;

namespace Utilities
{
    public class BoneHelper : MonoBehaviour
    {
        /// <summary>
        /// Checks the direct children first, then searches each child's subtree in order, and
        /// returns the first match or null. The parent itself is never compared, and a match one
        /// level down wins over a deeper one with the same name.
        /// </summary>
        public static Transform getBone(string bone, Transform parent)
        {
            for (int i = 0; i < parent.childCount; i++)
            {
                Transform child = parent.GetChild(i);
                if (child.gameObject.name == bone)
                {
                    return child;
                }
            }

            for (int i = 0; i < parent.childCount; i++)
            {
                Transform child = getBone(bone, parent.GetChild(i));
                if (child != null)
                {
                    return child;
                }
            }

            return null;
        }

        //bind child with parent , and reset position.
        public static void bindAndClear(Transform parent, Transform child)
        {
            // Setting parent keeps the world pose, so scale, rotation and position are reset
            // afterwards to put the child exactly on the parent's origin.
            child.parent = parent;
            child.localScale = Vector3.one;
            child.localRotation = Quaternion.identity;
            child.localPosition = Vector3.zero;
        }
    }
}
