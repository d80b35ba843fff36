namespace MyDebug
{
    /// <summary>
    /// Lowest kind of message that Debug still prints; Off prints nothing.
    /// </summary>
    public enum LogLevel
    {
        Log,
        Warning,
        Error,
        Off,
    }
}
