// Stand-in for Photon's ExitGames.Client.Photon.Protocol: writes and reads numbers big-endian into a byte buffer at a moving index.
using System;
using System.Buffers.Binary;
using ObscuredTypes;

namespace ExitGames.Client.Photon
{
    /// <summary>
    /// Each call moves the offset past its value's width (byte 1, short 2, int and float 4), so
    /// reads must follow the order of the writes; the obscured overloads read a plain int or float
    /// and convert it.
    /// </summary>
    public static class Protocol
    {
        public static void Serialize(byte value, byte[] target, ref int targetOffset)
        {
            target[targetOffset++] = value;
        }

        public static void Serialize(short value, byte[] target, ref int targetOffset)
        {
            BinaryPrimitives.WriteInt16BigEndian(target.AsSpan(targetOffset), value);
            targetOffset += 2;
        }

        public static void Serialize(int value, byte[] target, ref int targetOffset)
        {
            BinaryPrimitives.WriteInt32BigEndian(target.AsSpan(targetOffset), value);
            targetOffset += 4;
        }

        public static void Serialize(float value, byte[] target, ref int targetOffset)
        {
            BinaryPrimitives.WriteSingleBigEndian(target.AsSpan(targetOffset), value);
            targetOffset += 4;
        }

        public static void Deserialize(out byte value, byte[] source, ref int offset)
        {
            value = source[offset++];
        }

        public static void Deserialize(out short value, byte[] source, ref int offset)
        {
            value = BinaryPrimitives.ReadInt16BigEndian(source.AsSpan(offset));
            offset += 2;
        }

        public static void Deserialize(out int value, byte[] source, ref int offset)
        {
            value = BinaryPrimitives.ReadInt32BigEndian(source.AsSpan(offset));
            offset += 4;
        }

        public static void Deserialize(out float value, byte[] source, ref int offset)
        {
            value = BinaryPrimitives.ReadSingleBigEndian(source.AsSpan(offset));
            offset += 4;
        }

        // The game reads straight into its obscured fields.
        public static void Deserialize(out ObscuredInt value, byte[] source, ref int offset)
        {
            int v;
            Deserialize(out v, source, ref offset);
            value = v;
        }

        public static void Deserialize(out ObscuredFloat value, byte[] source, ref int offset)
        {
            float v;
            Deserialize(out v, source, ref offset);
            value = v;
        }
    }
}
