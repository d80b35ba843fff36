/*
 * Links the transform's local scale to a Vector3 property, mapping it per axis as value * mul +
 * add when writing and reversing that mapping when reading.
 */
using EZData;
using UnityEngine;

namespace EZData
{
    public class LocalScaleBinding : PollingVector3Binding
    {
        public Vector3 mul = Vector3.one;
        public Vector3 add = Vector3.zero;

        protected override Vector3 GetValue()
        {
            Vector3 val = this.gameObject.transform.localScale;

            // Removes the offset first, then divides by mul; with mul.y 0.5 and add.y 1, a local
            // scale y of 2 reads as (2 - 1) / 0.5 = 2.
            val.x -= this.add.x;
            val.y -= this.add.y;
            val.z -= this.add.z;

            // A near-zero mul would divide by almost nothing, so that axis keeps the offset-only
            // value.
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
            // Writing applies mul before add; a model y of 2 with mul 0.5 and add 1 gives a local
            // scale y of 2.
            this.gameObject.transform.localScale = new Vector3(value.x * this.mul.x + this.add.x,
                value.y * this.mul.y + this.add.y, value.z * this.mul.z + this.add.z);
        }
    }
}
