/*
 * Links the transform's local position to a Vector3 property, scaling by mul and offsetting by add
 * on each axis so that model and transform units can differ.
 */
using EZData;
using UnityEngine;

namespace EZData
{
    public class LocalPositionBinding : PollingVector3Binding
    {
        public Vector3 mul = Vector3.one;
        public Vector3 add = Vector3.zero;

        protected override Vector3 GetValue()
        {
            Vector3 val = this.gameObject.transform.localPosition;

            // Reading undoes the write formula: with mul.x 2 and add.x 1, a local x of 7 gives (7
            // - 1) / 2 = 3.
            val.x -= this.add.x;
            val.y -= this.add.y;
            val.z -= this.add.z;

            // An axis whose mul is near zero is not divided, so its reading is just the position
            // minus add.
            if (Mathf.Abs(this.mul.x) > float.Epsilon)
                val.x /= this.mul.x;
            if (Mathf.Abs(this.mul.y) > float.Epsilon)
                val.y /= this.mul.y;
            if (Mathf.Abs(this.mul.z) > float.Epsilon)
                val.z /= this.mul.z;

            return val;
        }

        protected override void ApplyNewPollingValue(Vector3 value)
        {
            // Model to transform is value * mul + add per axis, so a model x of 3 with mul 2 and
            // add 1 places the object at x 7.
            this.gameObject.transform.localPosition = new Vector3(value.x * this.mul.x + this.add.x,
                value.y * this.mul.y + this.add.y, value.z * this.mul.z + this.add.z);
        }
    }
}
