/*
 * A static Log call that ignores its key and message.
 */
using UnityEngine;

public class DebugGraph 
{
    public static void Log(string key, object msg)
    {
    }
}
