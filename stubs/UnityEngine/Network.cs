// Stand-in for Unity's legacy networking (Network, NetworkPlayer, NetworkView, RPCMode; removed from Unity in 2018):
// this machine can host, but no other peer ever connects and connecting elsewhere fails.
namespace UnityEngine
{
    public static class Network
    {
        public static bool isServer { get; private set; }
        public static bool isClient { get { return false; } }
        /// <summary>
        /// Always the loopback address in this stub, whereas Unity reports this machine's own
        /// network address.
        /// </summary>
        public static NetworkPlayer player { get { return new NetworkPlayer { ipAddress = "127.0.0.1", port = s_Port }; } }
        static int s_Port;

        public static NetworkConnectionError InitializeServer(int connections, int listenPort, bool useNat)
        {
            isServer = true;
            s_Port = listenPort;
            EngineLoop.SendAll("OnServerInitialized");
            return NetworkConnectionError.NoError;
        }
        public static NetworkConnectionError Connect(string IP, int remotePort)
        {
            EngineLoop.SendAll("OnFailedToConnect", NetworkConnectionError.ConnectionFailed);
            return NetworkConnectionError.ConnectionFailed;
        }
        public static void Disconnect() { isServer = false; s_Port = 0; }
        /// <summary>
        /// Always false in this stub, whereas Unity checks whether this machine has a public
        /// address.
        /// </summary>
        public static bool HavePublicAddress() { return false; }
        public static void RemoveRPCs(NetworkPlayer playerToClean) { }
        public static void DestroyPlayerObjects(NetworkPlayer playerToDestroy) { }
    }

    public struct NetworkPlayer
    {
        public string ipAddress { get; internal set; }
        public int port { get; internal set; }
        public override string ToString() { return ipAddress + ":" + port; }
    }

    // No peer to send to: remote calls go nowhere.
    public sealed class NetworkView : Behaviour
    {
        public void RPC(string name, RPCMode mode, params object[] args) { }
    }

    public enum RPCMode { Server = 0, Others = 1, OthersBuffered = 5, All = 2, AllBuffered = 6 }

    public enum NetworkConnectionError { NoError = 0, CreateSocketOrThreadFailure = -1, ConnectionFailed = 15 }
}
