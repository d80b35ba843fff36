using System;
using System.Collections;
using System.Text;
using System.Threading.Tasks;
using GameFramework;
using UnityAsyncHttp;

/// <summary>
/// The game's RPC client. The static Request sends a call through AsyncJsonRPC and blocks input
/// (ServerConfig.ShowWaitingCircle) until the answer comes; RequestWithoutMask does not block.
/// The instance forms, reached through MonoSingleton&lt;Client&gt;.inst, post a JsonRPC call whose
/// answer JsonRPC.ParseJSONRPC hands to RPCModel; "in" only keeps their signature apart from the
/// static one.
/// </summary>
public class Client : MonoSingleton<Client>
{
    static int _masked;

    int _requesting;

    /// <summary>
    /// Id of the next instance call.
    /// </summary>
    public int jsonRPCCount;

    public GameConfig config
    {
        get { return GameConfig.Current; }
    }

    public static Task<JsonRPCResult> Request(string method, params object[] values)
    {
        return Masked(RequestWithoutMask(method, values));
    }

    /// <summary>
    /// resultProcesser sees the answer after AsyncJsonRPC.ResultProcesser has imported it.
    /// </summary>
    public static Task<JsonRPCResult> Request(JsonRPCParam rpcParam, Action<JsonRPCParam, JsonRPCResult> resultProcesser)
    {
        return Masked(AsyncJsonRPC.Request(ServerConfig.Url, GameConfig.Region, rpcParam, AsyncJsonRPC.ResultProcesser + resultProcesser));
    }

    public static Task<JsonRPCResult> RequestWithoutMask(string method, params object[] values)
    {
        return AsyncJsonRPC.Request(method, values);
    }

    static Task<JsonRPCResult> Masked(Task<JsonRPCResult> task)
    {
        if (ServerConfig.ShowWaitingCircle)
        {
            if (_masked++ == 0)
            {
                VelviVo.PageHepler.InputEnabled = false;
            }
            task.ContinueWith(t => Dispatcher.Post(() =>
            {
                if (--_masked == 0)
                {
                    VelviVo.PageHepler.InputEnabled = true;
                }
            }));
        }
        return task;
    }

    /// <summary>
    /// Always true: the call has been sent.
    /// </summary>
    public bool Request(in string method, params object[] values)
    {
        StartCoroutine(JSONRPC_Coroutine(JsonRPC.ConstructJSONRPC(method, MonoSingleton<TimeManager>.Inst.ServerTime, values), jsonRPCCount++, true));
        return true;
    }

    public bool RequestWithoutMask(in string method, params object[] values)
    {
        StartCoroutine(JSONRPC_Coroutine(JsonRPC.ConstructJSONRPC(method, MonoSingleton<TimeManager>.Inst.ServerTime, values), jsonRPCCount++, false));
        return true;
    }

    /// <summary>
    /// True while an instance call waits for its answer.
    /// </summary>
    public bool IsRequesting()
    {
        return _requesting > 0;
    }

    /// <summary>
    /// Posts a built call and hands the answer to RPCModel; mask blocks input meanwhile.
    /// </summary>
    public IEnumerator JSONRPC_Coroutine(string json, int id, bool mask)
    {
        if (mask)
        {
            VelviVo.PageHepler.InputEnabled = false;
        }
        _requesting++;
        var task = HttpClient.ExecuteAsync(new HttpRequest { Uri = ServerConfig.Url, Method = "POST", Data = Encoding.UTF8.GetBytes(json), Timeout = ServerConfig.TimeOut });
        while (!task.IsCompleted)
        {
            yield return null;
        }
        _requesting--;
        if (mask)
        {
            VelviVo.PageHepler.InputEnabled = true;
        }
        if (task.Status == TaskStatus.RanToCompletion && task.Result.Item1 == System.Net.HttpStatusCode.OK)
        {
            JsonRPC.ParseJSONRPC(MonoSingleton<RPCModel>.Inst, task.Result.Item2);
        }
    }
}
