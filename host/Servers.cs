using System;
using System.IO;
using System.Net;
using System.Text.Json.Nodes;
using GameFramework;
using GameServer;

namespace Host
{
    // The server stand-ins on loopback, at the addresses that the app's own data gives: the update
    // server at AppUpdateSettings' addresses, the RPC server at ServerConfig's address for the
    // GameConfig's region, serving the player record (player.json unless --player names another);
    // the group lobby of the Photon master server, in process.
    public sealed class Servers : IDisposable
    {
        UpdateServer _update;
        RpcServer _rpc;

        public static Servers Start(string assets, string player)
        {
            string config = Path.Combine(assets, "StreamingAssets", "encrypted", "scriptableconfig");
            JsonNode settings = Read(Path.Combine(config, "AppUpdateSettings.asset.json"));
            JsonNode game = Read(Path.Combine(assets, "Resources", "ScriptableObjects", "GameConfig", "GameConfig.asset.json"));
            string region = ((ServerRegion)(int)game["region"]).ToString();
            Photon.LoadBalancing.MasterServer.Group.GroupLobby.Start();
            return new Servers
            {
                _update = Started(() => new UpdateServer((string)settings["AppState"], (string)settings["VersionUpdate"], (string)settings["AssetUpdate"])),
                _rpc = Started(() => new RpcServer((string)Read(Path.Combine(config, "ServerConfig.asset.json"))["_urls"][region], player ?? Path.Combine(AppContext.BaseDirectory, "player.json"))),
            };
        }

        // A server whose address is taken is not started: the game finds no server there, as when offline.
        static T Started<T>(Func<T> start) where T : class
        {
            try { return start(); }
            catch (HttpListenerException e)
            {
                Console.WriteLine("[server] " + typeof(T).Name + " not started: " + e.Message);
                return null;
            }
        }

        static JsonNode Read(string file) { return JsonNode.Parse(File.ReadAllText(file)); }

        public void Dispose()
        {
            Photon.LoadBalancing.MasterServer.Group.GroupLobby.Stop();
            _update?.Dispose();
            _rpc?.Dispose();
        }
    }
}
