// Stand-in for PUN classic's small types: targets of an RPC, client states, the connection state handed to the game, event options.
using System;

public enum PhotonTargets { Others = 1, MasterClient = 2 }

public enum ClientState { PeerCreated, ConnectingToMasterserver, ConnectedToMaster, JoinedLobby, Joined, Disconnected }

// Why a connection failed; no connection fails in process.
public enum DisconnectCause { }

// The user id the client connects under.
public class AuthenticationValues
{
    public string UserId;

    public AuthenticationValues(string userId)
    {
        UserId = userId;
    }
}

// Options of RaiseEvent; without options an event goes to the other players of the room.
public class RaiseEventOptions { }

// PhotonNetwork.connectionState. PUN's ConnectionState enum is declared by the game itself (Photon/Photon.cs), out of
// this assembly's sight, so the state travels as its number (Disconnected 0, Connecting 1, Connected 2) and compares with that enum.
public struct ConnectionStateValue
{
    private static readonly string[] Names = { "Disconnected", "Connecting", "Connected" };
    private readonly int _value;

    internal ConnectionStateValue(int value)
    {
        _value = value;
    }

    public static bool operator ==(ConnectionStateValue a, Enum b) { return b != null && a._value == Convert.ToInt32(b); }
    public static bool operator !=(ConnectionStateValue a, Enum b) { return !(a == b); }

    public override bool Equals(object obj) { return obj is Enum e && this == e; }
    public override int GetHashCode() { return _value; }
    public override string ToString() { return Names[_value]; }
}

// A custom lobby (its type is the game's LobbyType); rooms here are not split by lobby.
public class TypedLobby
{
    public TypedLobby() { }

    public TypedLobby(string name, Enum type) { }
}
