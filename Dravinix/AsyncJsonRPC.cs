/*
 * Sends JSON-RPC style requests. JsonRPCParam pairs a method name with its argument values, and
 * the Request overloads fill in the server URL, region and the shared ResultProcesser callback.
 * OnRequestSuccess attaches a continuation that runs on the caller's synchronization context and
 * only ever receives results marked successful.
 */
using UnityEngine;
using System;
using System.Threading.Tasks;

public class JsonRPCParam
{
    public string Method;
    public object[] Values;
    public JsonRPCParam() { }
    /// <summary>
    /// With params, a call with no extra arguments leaves Values as an empty array, not null.
    /// </summary>
    public JsonRPCParam(string method, params object[] values)
    {
        Method = method;
        Values = values;
    }
}

public static partial class AsyncJsonRPC
{
    private static int _id = 0;
    public static Action<JsonRPCParam, JsonRPCResult> ResultProcesser;
    public static bool ShowLog = false;

    private static Func<string, string, string> _decrypt = DESEncryption.Decrypt;
    private static Func<string, string, string> _encrypt = DESEncryption.Encrypt;

    public static Task<JsonRPCResult> Request(string method, params object[] values)
    {
        return Request(new JsonRPCParam()
        {
            Method = method,
            Values = values,
        });
    }

    public static Task<JsonRPCResult> Request(JsonRPCParam rpcParam)
    {
        // ResultProcesser is read at call time, so assigning it later affects only later requests.
        return Request(ServerConfig.Url, GameFramework.GameConfig.Region, rpcParam, ResultProcesser);
    }

    public static void OnRequestSuccess(this Task<JsonRPCResult> task, Action<JsonRPCResult> continuation)
    {
        // TaskScheduler.FromCurrentSynchronizationContext throws if the calling thread has no
        // synchronization context, so this must be called from a thread such as Unity's main
        // thread.
        task.ContinueWith(t =>
        {
            if (t.IsFaulted)
            {
                var e = t.Exception.Flatten();
                // A single inner exception is rethrown by itself with its original stack trace
                // kept; several are rethrown together as the flattened AggregateException.
                if (e.InnerExceptions.Count == 1)
                {
                    System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerExceptions[0]).Throw();
                }
                else
                {
                    System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e).Throw();
                }
            }
            else if (t.IsCanceled)
            {
                return;
            }
            else
            {
                // The continuation never sees a result whose Success is false.
                if (t.Result.Success)
                {
                    continuation(t.Result);
                }
            }
        }, TaskScheduler.FromCurrentSynchronizationContext());
    }
}
