/*
 * Coord pairs a position with an angle. CoordType registers Coord with Photon as custom type 68,
 * writing six floats, position x, y, z then angle x, y, z, into 24 bytes and reading them back in
 * the same order. Register has to run before Coord values are sent or received.
 */
using UnityEngine;
using Dravinix;
using ExitGames.Client.Photon;
using System;

[Serializable]
public class Coord
{
	public Vector3 Position;

    public Vector3 Angle;

    public override string ToString()
    {
        return string.Format("[BirthPoint: position={0}, angle={1}]", Position, Angle);
    }
}

namespace Photon
{
    public class CoordType
    {
        /// <summary>
        /// 6 floats of 4 bytes each make 24 bytes. The one buffer is reused by every call, hence
        /// the lock, and each call returns that same array, so the next serialization overwrites
        /// it.
        /// </summary>
        private static readonly byte[] MemCoord = new byte[4 * 6];

        public static void Register()
        {
            PhotonPeer.RegisterType(typeof(Coord), (byte)68, SerializeCoord, DeserializeCoord);
        }

        private static byte[] SerializeCoord(object customobject)
        {
            Coord coord = (Coord)customobject;
            lock (MemCoord)
            {
                byte[] bytes = MemCoord;
                int offset = 0;
                Protocol.Serialize(coord.Position.x, bytes, ref offset);
                Protocol.Serialize(coord.Position.y, bytes, ref offset);
                Protocol.Serialize(coord.Position.z, bytes, ref offset);
                Protocol.Serialize(coord.Angle.x, bytes, ref offset);
                Protocol.Serialize(coord.Angle.y, bytes, ref offset);
                Protocol.Serialize(coord.Angle.z, bytes, ref offset);
                return bytes;
            }
        }

        private static object DeserializeCoord(byte[] bytes)
        {
            Coord coord = new Coord();
            // The offset moves 4 bytes per float, and the read order must match SerializeCoord
            // exactly.
            int offset = 0;
            Vector3 position = new Vector3();
            Protocol.Deserialize(out position.x, bytes, ref offset);
            Protocol.Deserialize(out position.y, bytes, ref offset);
            Protocol.Deserialize(out position.z, bytes, ref offset);
            coord.Position = position;
            Vector3 angle = new Vector3();
            Protocol.Deserialize(out angle.x, bytes, ref offset);
            Protocol.Deserialize(out angle.y, bytes, ref offset);
            Protocol.Deserialize(out angle.z, bytes, ref offset);
            coord.Angle = angle;
            return coord;
        }
    }
}
