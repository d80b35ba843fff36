// Stand-in for the Anti-Cheat Toolkit's obscured types: they keep the plain value (no memory encryption) and convert to and from it implicitly.
using System;
using UnityEngine;

namespace ObscuredTypes
{
    /// <summary>
    /// Each struct keeps its value in one private field, so equality, hashing, ToString and Unity
    /// serialization all see the plain number. The Anti-Cheat Toolkit's structs instead store an
    /// encrypted value together with its crypto key.
    /// </summary>
    [Serializable]
    public struct ObscuredInt : IEquatable<ObscuredInt>
    {
        private int _value;

        public static implicit operator ObscuredInt(int value) { return new ObscuredInt { _value = value }; }
        public static implicit operator int(ObscuredInt value) { return value._value; }
        public static ObscuredInt operator ++(ObscuredInt value) { return value._value + 1; }
        public static ObscuredInt operator --(ObscuredInt value) { return value._value - 1; }

        public int GetDecrypted() { return _value; }
        public int ToInt() { return _value; }
        // No key is kept, so there is none to renew.
        public void RandomizeCryptoKey() { }

        public bool Equals(ObscuredInt other) { return _value == other._value; }
        public override bool Equals(object obj) { return obj is ObscuredInt o && Equals(o); }
        public override int GetHashCode() { return _value.GetHashCode(); }
        public override string ToString() { return _value.ToString(); }
        public string ToString(string format) { return _value.ToString(format); }
    }

    [Serializable]
    public struct ObscuredLong : IEquatable<ObscuredLong>
    {
        private long _value;

        public static implicit operator ObscuredLong(long value) { return new ObscuredLong { _value = value }; }
        public static implicit operator long(ObscuredLong value) { return value._value; }

        public bool Equals(ObscuredLong other) { return _value == other._value; }
        public override bool Equals(object obj) { return obj is ObscuredLong o && Equals(o); }
        public override int GetHashCode() { return _value.GetHashCode(); }
        public override string ToString() { return _value.ToString(); }
    }

    [Serializable]
    public struct ObscuredFloat : IEquatable<ObscuredFloat>
    {
        private float _value;

        public static implicit operator ObscuredFloat(float value) { return new ObscuredFloat { _value = value }; }
        public static implicit operator float(ObscuredFloat value) { return value._value; }

        public float ToFloat() { return _value; }
        /// <summary>
        /// Empty, like the ObscuredInt one, whereas the toolkit re-encrypts the value here under a
        /// new random key.
        /// </summary>
        public void RandomizeCryptoKey() { }

        public bool Equals(ObscuredFloat other) { return _value.Equals(other._value); }
        public override bool Equals(object obj) { return obj is ObscuredFloat o && Equals(o); }
        public override int GetHashCode() { return _value.GetHashCode(); }
        public override string ToString() { return _value.ToString(); }
        public string ToString(string format) { return _value.ToString(format); }
    }

    [Serializable]
    public struct ObscuredVector2 : IEquatable<ObscuredVector2>
    {
        private Vector2 _value;

        public float x { get { return _value.x; } set { _value.x = value; } }
        public float y { get { return _value.y; } set { _value.y = value; } }

        public static implicit operator ObscuredVector2(Vector2 value) { return new ObscuredVector2 { _value = value }; }
        public static implicit operator Vector2(ObscuredVector2 value) { return value._value; }
        public static implicit operator Vector3(ObscuredVector2 value) { return value._value; }

        public bool Equals(ObscuredVector2 other) { return _value == other._value; }
        public override bool Equals(object obj) { return obj is ObscuredVector2 o && Equals(o); }
        public override int GetHashCode() { return _value.GetHashCode(); }
        public override string ToString() { return _value.ToString(); }
    }

    [Serializable]
    public struct ObscuredVector3 : IEquatable<ObscuredVector3>
    {
        private Vector3 _value;

        public float x { get { return _value.x; } set { _value.x = value; } }
        public float y { get { return _value.y; } set { _value.y = value; } }
        public float z { get { return _value.z; } set { _value.z = value; } }

        public static implicit operator ObscuredVector3(Vector3 value) { return new ObscuredVector3 { _value = value }; }
        public static implicit operator Vector3(ObscuredVector3 value) { return value._value; }
        public static Vector3 operator *(ObscuredVector3 a, float d) { return a._value * d; }

        public bool Equals(ObscuredVector3 other) { return _value == other._value; }
        public override bool Equals(object obj) { return obj is ObscuredVector3 o && Equals(o); }
        public override int GetHashCode() { return _value.GetHashCode(); }
        public override string ToString() { return _value.ToString(); }
    }
}
