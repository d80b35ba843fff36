/*
 * Sends one JSON-RPC call over HTTP POST and turns the reply into a JsonRPCResult. Request builds
 * the call, encrypts it if configured, and posts it with a Region header and the server timeout.
 * It then either records a network error or passes the body, decrypted if needed, to ReadAnswer.
 * Every call draws a new id from the shared _id counter.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Text;
using System.Threading.Tasks;
using GameFramework;
using MiniJSON;
using UnityAsyncHttp;

public static partial class AsyncJsonRPC
{
    /// <summary>
    /// Posts the call to url as JSON-RPC 2.0 (params: the values, user id, device id, server time;
    /// DES-encrypted when the GameConfig says so) and turns the answer into a JsonRPCResult, which
    /// resultProcesser sees first. A failed post gives AcountResultCode.NetworkError, an answer
    /// that is no JSON RPCCode.JsonParseError.
    /// </summary>
    public static async Task<JsonRPCResult> Request(string url, ServerRegion region, JsonRPCParam rpcParam, Action<JsonRPCParam, JsonRPCResult> resultProcesser)
    {
        var config = GameConfig.Current;
        var call = new Dictionary<string, object>
        {
            { "jsonrpc", "2.0" },
            { "method", rpcParam.Method },
            { "params", new List<object> { rpcParam.Values ?? new object[0], Identifys.UserId, Identifys.DeviceId, MonoSingleton<TimeManager>.Inst.ServerTime } },
            { "id", ++_id },
        };
        string json = Json.Serialize(call);
        if (ShowLog)
        {
            UnityEngine.Debug.Log(url + "\n" + json);
        }
        // Encryption comes after the log line, so logs show the plain JSON.
        if (config.encrypt)
        {
            json = _encrypt(json, config.privateKey);
        }

        var response = await HttpClient.ExecuteAsync(new HttpRequest
        {
            Uri = url,
            Method = "POST",
            Headers = new List<KeyValuePair<string, string>> { new KeyValuePair<string, string>("Region", region.ToString()) },
            Data = Encoding.UTF8.GetBytes(json),
            Timeout = ServerConfig.TimeOut,
        });

        var result = new JsonRPCResult();
        // Any status other than 200 counts as a network error, with the body text as the message.
        if (response.Item1 != HttpStatusCode.OK)
        {
            result.Code = AcountResultCode.NetworkError;
            result.ErrorMsg = response.Item2;
        }
        else
        {
            ReadAnswer(config.encrypt ? _decrypt(response.Item2, config.privateKey) : response.Item2, result);
        }
        // Called for failures as well as successes, after the result is complete.
        if (resultProcesser != null)
        {
            resultProcesser(rpcParam, result);
        }
        return result;
    }

    // Fills result from {"result": {...}} or {"error": {"code": .., "message": ..}}.
    static void ReadAnswer(string text, JsonRPCResult result)
    {
        if (ShowLog)
        {
            UnityEngine.Debug.Log(text);
        }
        // Both "error" and "result" are read, so an answer that has both gets the error code and
        // the result entries.
        var answer = Json.Deserialize(text) as Dictionary<string, object>;
        if (answer == null)
        {
            result.Code = RPCCode.JsonParseError;
            result.ErrorMsg = text;
            return;
        }
        object value;
        var error = answer.TryGetValue("error", out value) ? value as Dictionary<string, object> : null;
        if (error != null)
        {
            // An error object without "code" still leaves the result with an error code.
            result.Code = error.TryGetValue("code", out value) ? Convert.ToInt32(value) : RPCCode.JsonParseError;
            result.ErrorMsg = error.TryGetValue("message", out value) ? Convert.ToString(value) : null;
        }
        // A "result" that is not a JSON object, such as a bare number, adds nothing.
        var entries = answer.TryGetValue("result", out value) ? value as Dictionary<string, object> : null;
        if (entries != null)
        {
            foreach (var entry in entries)
            {
                result[entry.Key] = entry.Value;
            }
        }
    }
}
