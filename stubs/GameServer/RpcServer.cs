// Stand-in for the game's RPC server: answers each JSON-RPC 2.0 call from one player's record in memory and refuses purchases (billing stays unpaid).
using System;
using System.IO;
using System.Text.Json;
using System.Text.Json.Nodes;

namespace GameServer
{
    public class RpcServer : LoopbackServer
    {
        /// <summary>
        /// The code of a refused purchase: a receipt that did not verify.
        /// </summary>
        public const int ReceiptVerifyFailed = -50401;
        public const int ParseError = -32700;

        readonly JsonObject _profile;
        readonly JsonObject _calls;

        /// <summary>
        /// Serves at url the record of the file recordPath: under "profile" the player's fields, each
        /// named as the UserProfile property it fills; under "calls", by a call's name, the data that
        /// this call answers with besides.
        /// </summary>
        public RpcServer(string url, string recordPath)
        {
            JsonObject record = JsonNode.Parse(File.ReadAllText(recordPath), null,
                new JsonDocumentOptions { CommentHandling = JsonCommentHandling.Skip }).AsObject();
            _profile = record["profile"] as JsonObject ?? new JsonObject();
            _calls = record["calls"] as JsonObject ?? new JsonObject();
            // Also at the address that the client hands its Photon server for the match results (Hosts).
            Listen(url, url.Replace("index", "Photon"));
        }

        /// <summary>
        /// {"result": ...} with the server time (milliseconds since 1970), the record's fields (to
        /// Login and UpdateUserProfile) and the call's own data, which the record keeps from then on;
        /// {"error": ...} to a purchase (method InAppPurchase_*) or to a body that is no call.
        /// </summary>
        protected override string Answer(string path, string body)
        {
            JsonObject call = null;
            try
            {
                call = JsonNode.Parse(body) as JsonObject;
            }
            catch (JsonException)
            {
            }
            JsonNode id = call?["id"]?.DeepClone();
            string method = call?["method"]?.GetValue<string>();
            if (method == null)
            {
                return Reply(id, "error", Error(ParseError, "no JSON-RPC call"));
            }
            if (method.StartsWith("InAppPurchase_", StringComparison.Ordinal))
            {
                return Reply(id, "error", Error(ReceiptVerifyFailed, "billing is not available"));
            }
            var result = new JsonObject { ["ServerTime"] = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds() };
            if (_calls[method] is JsonObject data)
            {
                foreach (var entry in data)
                {
                    _profile[entry.Key] = entry.Value?.DeepClone();
                    result[entry.Key] = entry.Value?.DeepClone();
                }
            }
            if (method == "Login" || method == "UpdateUserProfile")
            {
                foreach (var field in _profile)
                {
                    result[field.Key] = field.Value?.DeepClone();
                }
            }
            return Reply(id, "result", result);
        }

        static JsonObject Error(int code, string message)
        {
            return new JsonObject { ["code"] = code, ["message"] = message };
        }

        static string Reply(JsonNode id, string kind, JsonObject content)
        {
            return new JsonObject { ["jsonrpc"] = "2.0", ["id"] = id, [kind] = content }.ToJsonString();
        }
    }
}
