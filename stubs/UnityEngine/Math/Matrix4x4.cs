// Stand-in for Unity's UnityEngine.Matrix4x4: 4x4 transform matrix (column vectors, as in Unity).
using System;
using N = System.Numerics;

namespace UnityEngine
{
    [Serializable]
    public struct Matrix4x4
    {
        public float m00, m10, m20, m30, m01, m11, m21, m31, m02, m12, m22, m32, m03, m13, m23, m33;

        public static Matrix4x4 identity { get { Matrix4x4 m = default; m.m00 = m.m11 = m.m22 = m.m33 = 1f; return m; } }

        public static Matrix4x4 TRS(Vector3 pos, Quaternion q, Vector3 s)
        {
            Matrix4x4 m = identity;
            Vector3 x = q * new Vector3(s.x, 0f, 0f), y = q * new Vector3(0f, s.y, 0f), z = q * new Vector3(0f, 0f, s.z);
            m.m00 = x.x; m.m10 = x.y; m.m20 = x.z;
            m.m01 = y.x; m.m11 = y.y; m.m21 = y.z;
            m.m02 = z.x; m.m12 = z.y; m.m22 = z.z;
            m.m03 = pos.x; m.m13 = pos.y; m.m23 = pos.z;
            return m;
        }

        // System.Numerics keeps row vectors: its M(r)(c) is our m(c)(r).
        N.Matrix4x4 ToN() { return new N.Matrix4x4(m00, m10, m20, m30, m01, m11, m21, m31, m02, m12, m22, m32, m03, m13, m23, m33); }
        static Matrix4x4 From(N.Matrix4x4 n)
        {
            Matrix4x4 m;
            m.m00 = n.M11; m.m10 = n.M12; m.m20 = n.M13; m.m30 = n.M14;
            m.m01 = n.M21; m.m11 = n.M22; m.m21 = n.M23; m.m31 = n.M24;
            m.m02 = n.M31; m.m12 = n.M32; m.m22 = n.M33; m.m32 = n.M34;
            m.m03 = n.M41; m.m13 = n.M42; m.m23 = n.M43; m.m33 = n.M44;
            return m;
        }

        public Matrix4x4 inverse { get { return N.Matrix4x4.Invert(ToN(), out N.Matrix4x4 r) ? From(r) : default; } }

        public static Matrix4x4 operator *(Matrix4x4 a, Matrix4x4 b) { return From(N.Matrix4x4.Multiply(b.ToN(), a.ToN())); }
        public static Vector4 operator *(Matrix4x4 m, Vector4 v)
        {
            N.Vector4 r = N.Vector4.Transform(new N.Vector4(v.x, v.y, v.z, v.w), m.ToN());
            return new Vector4(r.X, r.Y, r.Z, r.W);
        }
    }
}
