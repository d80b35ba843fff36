/*
 * Saves game-result requests to a per-user JSON file so they can be sent again. SaveGameResult
 * stores "HandleGameResult" calls by id, and RemoveGameResult drops an id and rewrites the file.
 * PostGameResult reloads the file and resends every stored request in numeric id order through
 * Client's RPC coroutine.
 */
using System.Collections.Generic;
using MiniJSON;
using System;
using System.IO;
using System.Linq;

public class GameResultPostGuarantee : Singleton<GameResultPostGuarantee>
{
    private Dictionary<string, object> gameResultDict = new Dictionary<string, object>();

    private string path
    {
        get
        {
            // Named by user id, so each account keeps its own list of pending results.
            return UnityEngine.Application.persistentDataPath + "/" + Identifys.UserId + ".data";
        }
    }

    public void SaveGameResult(string method, string id, string json)
    {
        if (method == "HandleGameResult")
        {
            // Dictionary.Add throws if this id is already pending.
            gameResultDict.Add(id, json);
            string str = Json.Serialize(gameResultDict);
            // Overwrites the whole file with the full dictionary each time.
            using (StreamWriter writer = new StreamWriter(path, false))
            {
                writer.Write(str);
            }
        }

    }

    private void LoadGameResult()
    {
        if (File.Exists(path))
        {
            using (StreamReader reader = new StreamReader(path))
            {
                string str = reader.ReadToEnd();
                // Content that is malformed or not a JSON object leaves the in-memory dictionary
                // unchanged.
                Dictionary<string, object> dict = Json.Deserialize(str) as Dictionary<string, object>;
                if (dict != null)
                {
                    gameResultDict = dict;
                }
            }
        }
    }

    public void PostGameResult()
    {
        LoadGameResult();

        List<string> stringList = gameResultDict.Keys.ToList();
        // Ids are compared as numbers, so "10" sorts after "9", unlike string order; an id that
        // does not parse makes double.Parse throw.
        stringList.Sort((string a, string b) =>
        {
            if (double.Parse(a) > double.Parse(b)) return 1;
            else if (double.Parse(a) < double.Parse(b)) return -1;
            else return 0;
        });

        for (int i = 0; i < stringList.Count; i++)
        {
            UnityEngine.Debug.Log(stringList[i]);
            // Each resend takes the next jsonRPCCount value; entries stay stored until
            // RemoveGameResult removes them, so calling this again resends them all.
            Client.inst.StartCoroutine(Client.inst.JSONRPC_Coroutine(gameResultDict[stringList[i]].ToString(), Client.inst.jsonRPCCount, false));
            Client.inst.jsonRPCCount++;
        }
    }

    public void RemoveGameResult(string id)
    {
        if (gameResultDict.ContainsKey(id))
        {
            gameResultDict.Remove(id);
            string str = Json.Serialize(gameResultDict);
            using (StreamWriter writer = new StreamWriter(path, false))
            {
                writer.Write(str);
            }
        }
    }

}
