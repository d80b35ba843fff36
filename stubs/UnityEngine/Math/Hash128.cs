// Stand-in for Unity's UnityEngine.Hash128: a 128-bit hash parsed from and written as 32 hex digits.
using System;

namespace UnityEngine
{
    [Serializable]
    public struct Hash128 : IEquatable<Hash128>
    {
        ulong m_Hi, m_Lo;


        public static Hash128 Parse(string hashString)
        {
            string s = (hashString ?? "").PadRight(32, '0').Substring(0, 32);
            Hash128 h;
            h.m_Hi = ulong.TryParse(s.Substring(0, 16), System.Globalization.NumberStyles.HexNumber, null, out ulong hi) ? hi : 0;
            h.m_Lo = ulong.TryParse(s.Substring(16), System.Globalization.NumberStyles.HexNumber, null, out ulong lo) ? lo : 0;
            return h;
        }

        public override string ToString() { return m_Hi.ToString("x16") + m_Lo.ToString("x16"); }
        public bool Equals(Hash128 o) { return m_Hi == o.m_Hi && m_Lo == o.m_Lo; }
        public override bool Equals(object o) { return o is Hash128 h && Equals(h); }
        public override int GetHashCode() { return HashCode.Combine(m_Hi, m_Lo); }
        public static bool operator ==(Hash128 a, Hash128 b) { return a.Equals(b); }
        public static bool operator !=(Hash128 a, Hash128 b) { return !a.Equals(b); }
    }
}
