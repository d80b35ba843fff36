/*
 * Makes this object follow relativeTrans as if it were parented, without reparenting it. Awake
 * makes a helper object at this object's current pose and parents it under relativeTrans, which
 * keeps its world pose, so the offset from relativeTrans at that moment is fixed. Each Update then
 * copies the helper's world position, rotation or both back onto this object, as relativeType
 * selects.
 */
using UnityEngine;
using XLua;

namespace Dravinix
{
    //保持相对坐标系的脚本
    public class KeepRelativeCoord : MonoBehaviour
    {
        public enum RelativeType
        {
            None,
            Position,
            Rotation,
            Both
        }

        public RelativeType relativeType;
        public Transform relativeTrans;
        Transform tmpTrans;

        void Awake() //LUAREWRITE
        {
            // relativeTrans must be set before Awake, since the helper is only made here; with no
            // helper, Update does nothing.
            if (relativeTrans != null)
            {
                GameObject go = new GameObject("tmp_" + base.gameObject.name);
                tmpTrans = go.transform;
                tmpTrans.position = base.transform.position;
                tmpTrans.rotation = base.transform.rotation;
                tmpTrans.parent = relativeTrans;
            }
        }

        void Update() //LUAREWRITE
        {
            if (tmpTrans != null)
            {
                // None, like any other unlisted value, leaves the transform untouched.
                switch (relativeType)
                {
                    case RelativeType.Position:
                        base.transform.position = tmpTrans.position;
                        break;
                    case RelativeType.Rotation:
                        base.transform.rotation = tmpTrans.rotation;
                        break;
                    case RelativeType.Both:
                        base.transform.position = tmpTrans.position;
                        base.transform.rotation = tmpTrans.rotation;
                        break;
                    default:
                        break;
                }

            }
        }
    }
}
