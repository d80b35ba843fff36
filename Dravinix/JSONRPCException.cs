using System;

/// <summary>
/// A JSON-RPC answer that could not be handled, as reported to the crash log.
/// </summary>
public class JSONRPCException : Exception
{
    public JSONRPCException(string message) : base(message)
    {
    }
}
