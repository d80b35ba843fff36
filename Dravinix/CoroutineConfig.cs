/*
 * Lists the Unity yield types WaitForSeconds and WWW for xLua's LuaCallCSharp configuration,
 * building a new list on each read.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public static class CoroutineConfig
{
    [XLua.LuaCallCSharp(XLua.GenFlag.No)]
    public static List<Type> LuaCallCSharp
    {
        get
        {
            return new List<Type>()
            {
                typeof(WaitForSeconds),
                typeof(WWW),
            };
        }
    }
}
