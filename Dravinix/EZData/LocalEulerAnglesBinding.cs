/*
 * Links the transform's local euler angles to a Vector3 property through polling, reading and
 * writing the angles unchanged.
 */
using EZData;
using UnityEngine;

namespace EZData
{
    public class LocalEulerAnglesBinding : PollingVector3Binding
    {
        protected override Vector3 GetValue()
        {
            // Unity reports euler angles normalized to the 0 to 360 range, so a value written as
            // -90 reads back as 270.
            return this.gameObject.transform.localEulerAngles;
        }

        protected override void ApplyNewPollingValue(Vector3 value)
        {
            this.gameObject.transform.localEulerAngles = value;
        }
    }
}
