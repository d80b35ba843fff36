// Stand-in for the game's battle room, a plug-in of its Photon game server: the match room that the group lobby made, for its one local player; it hands the client the battle to load and its units, keeps the group's game time and ends the match when it is up or a player leaves early, its report settled by the game server. It decides no damage, no result and no reward.
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Text.Json.Nodes;
using Dravinix;
using UnityEngine;

namespace Photon
{
    public class BattleRoom : MonoBehaviour
    {
        static string _name;
        static Dictionary<byte, object>[] _actors;
        static Dictionary<byte, object> _properties;
        // The hidden object that keeps the room's game time while the battle is on.
        static BattleRoom _clock;

        float _endTime;

        // Takes the events of the rooms that PhotonNetwork's peer enters from now on.
        public static void Listen()
        {
            PhotonNetwork.networkingPeer.RoomPlugin = OnEvent;
        }

        public static void Stop()
        {
            PhotonNetwork.networkingPeer.RoomPlugin = null;
            Close();
        }

        // The match room of a group: its members' and the group's properties.
        public static void Open(string name, Dictionary<byte, object>[] actors, Dictionary<byte, object> properties)
        {
            Close();
            _name = name;
            _actors = actors;
            _properties = properties;
        }

        static void OnEvent(byte code, object content)
        {
            if (_name == null || !PhotonNetwork.inRoom || PhotonNetwork.room.name != _name)
                return;
            switch (code)
            {
                // A member is in: the battle to load.
                case 255:
                    Send(EventCode.StartLoadBattlefield, new Dictionary<byte, object> { [0] = _actors, [1] = _properties });
                    break;
                // Its battlefield is loaded: the members' planes join it.
                case EventCode.ChangeSceneState:
                    var units = new Dictionary<byte, object>[_actors.Length];
                    for (int i = 0; i < _actors.Length; i++)
                    {
                        units[i] = new Dictionary<byte, object>(_actors[i]);
                        units[i][CloudMsgKey.UnitType] = (int)Dravinix.UnitType.Plane;
                        units[i][CloudMsgKey.ActorNr] = i + 1;
                        units[i][CloudMsgKey.HashCode] = HashCodeMgr.GetHashCode((string)_actors[i][CloudMsgKey.UserId]);
                        units[i][CloudMsgKey.Camp] = (int)Camp.Blue;
                        units[i][CloudMsgKey.LifeCount] = 1;
                    }
                    Send(EventCode.UnitJoinBattlefield, new Dictionary<byte, object> { [0] = units });
                    break;
                // The battle is on: the group's game time (seconds) runs.
                case EventCode.LoadingSceneUnloaded:
                    if (_clock == null)
                    {
                        var go = new GameObject("BattleRoom");
                        DontDestroyOnLoad(go);
                        _clock = go.AddComponent<BattleRoom>();
                        _clock._endTime = Time.realtimeSinceStartup + Convert.ToInt32(_properties[CloudMsgKey.GameTime]);
                    }
                    break;
                case EventCode.EarlyExit:
                    End(true);
                    break;
            }
        }

        void Update()
        {
            if (Time.realtimeSinceStartup >= _endTime)
                End(false);
        }

        // The match is over: its report (the members' camp; no score is kept here), settled by the game server at the
        // address that the members hand over (Hosts), whose answer (the rewards) goes with it; and whether a player left early.
        static void End(bool earlyExit)
        {
            var report = new JsonObject { ["camp"] = (int)Camp.Blue, ["score_blue"] = 0, ["score_red"] = 0, ["gameMode"] = Convert.ToInt32(_properties[CloudMsgKey.GameMode]) };
            object hosts;
            if (_actors[0].TryGetValue(CloudMsgKey.Url, out hosts))
            {
                try
                {
                    var call = new JsonObject { ["jsonrpc"] = "2.0", ["method"] = "HandleGameResult", ["params"] = new JsonArray(report.ToJsonString()), ["id"] = 1 };
                    using (var http = new HttpClient())
                    {
                        string answer = http.PostAsync((string)hosts, new StringContent(call.ToJsonString())).Result.Content.ReadAsStringAsync().Result;
                        if (JsonNode.Parse(answer)?["result"] is JsonObject settled)
                            foreach (var pair in settled)
                                if (pair.Key != "ServerTime")
                                    report[pair.Key] = pair.Value?.DeepClone();
                    }
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                }
            }
            Send(EventCode.GameOver, new Dictionary<byte, object> { [0] = report.ToJsonString(), [1] = earlyExit });
            Close();
        }

        static void Close()
        {
            _name = null;
            if (_clock != null)
                Destroy(_clock.gameObject);
            _clock = null;
        }

        static void Send(byte code, Dictionary<byte, object> content)
        {
            PhotonNetwork.networkingPeer.ReceiveEvent(code, content);
        }
    }
}
