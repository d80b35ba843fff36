using System.Collections.Generic;

/// <summary>
/// The answer to one JSON-RPC call: the entries of its result, or the error's code and message.
/// </summary>
public class JsonRPCResult : Dictionary<string, object>
{
    public int Code = RPCCode.SuccessCode;

    public string ErrorMsg;

    public bool Success
    {
        get { return Code == RPCCode.SuccessCode; }
    }
}
