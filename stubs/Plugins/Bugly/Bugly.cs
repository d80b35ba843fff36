// Stand-in for the Bugly crash-report SDK: reported exceptions go to the log instead of the report server.
using System;
using UnityEngine;

public static class Bugly
{
    public static void LogException(Exception e, string message)
    {
        Debug.LogError("Bugly: " + e + "\n" + message);
    }
}
