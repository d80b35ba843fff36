/*
 * Provides static helpers for working with Unity Transforms: searching a hierarchy by name, easing
 * a rotation toward a direction, and building a slash-separated path for a transform.
 */
using UnityEngine;

namespace Dravinix
{
    public static class TransformHelper
    {
        /// <summary>
        /// Tries a direct Transform.Find first, then searches depth-first through each child in
        /// index order. It returns the first match or null.
        /// </summary>
        public static Transform FindChild(Transform parentTF, string childName)
        {
            Transform child = parentTF.Find(childName);
            if (child != null)
            {
                return child;
            }
            for (int i = 0; i < parentTF.childCount; i++)
            {
                Transform childTF = parentTF.GetChild(i);
                child = FindChild(childTF, childName);
                if (child != null)
                {
                    return child;
                }
            }
            return null;
        }

        /// <summary>
        /// rotationSpeed is used as the Lerp fraction per call, so 1 snaps to the target rotation
        /// and 0 leaves the rotation as it is. A zero direction is skipped because LookRotation
        /// needs a nonzero vector.
        /// </summary>
        public static void LookAtTarget(Transform transform, Vector3 targetDir, float rotationSpeed)
        {
            if ((transform != null) && (targetDir != Vector3.zero))
            {
                Quaternion to = Quaternion.LookRotation(targetDir);
                transform.rotation = Quaternion.Lerp(transform.rotation, to, rotationSpeed);
            }
        }

        /// <summary>
        /// Walks up to the root and prefixes each parent's name, for example "Root/Panel/Button". A
        /// null transform gives an empty string.
        /// </summary>
        public static string GetHierarchy(Transform trans)
        {
            if (trans == null)
            {
                return string.Empty;
            }
            string str = trans.gameObject.name;
            while (trans.parent != null)
            {
                trans = trans.parent;
                str = trans.gameObject.name + "/" + str;
            }
            return str;
        }
    }
}
