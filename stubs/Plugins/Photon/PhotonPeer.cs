// Stand-in for Photon's ExitGames.Client.Photon.PhotonPeer: the registry of custom types, one code per type.
using System;
using System.Collections.Generic;

namespace ExitGames.Client.Photon
{
    public delegate byte[] SerializeMethod(object customObject);

    public delegate object DeserializeMethod(byte[] serializedCustomObject);

    public class PhotonPeer
    {
        private static readonly Dictionary<Type, byte> TypeCodes = new Dictionary<Type, byte>();

        // Registers the (de)serializer of a custom type under a one-byte code; false if the type or the code is taken.
        public static bool RegisterType(Type customType, byte code, SerializeMethod serializeMethod, DeserializeMethod constructor)
        {
            if (TypeCodes.ContainsKey(customType) || TypeCodes.ContainsValue(code))
            {
                return false;
            }
            TypeCodes[customType] = code;
            return true;
        }
    }
}
