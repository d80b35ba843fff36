/*
 * Lets callers wait on a Unity yield value and then run a callback: YieldAndCallback starts
 * CoBody, which waits out the value and then invokes the callback.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using XLua;

[XLua.LuaCallCSharp(XLua.GenFlag.No)]
public class Coroutine_Runner : MonoBehaviour
{
    void Awake()
    {
        // Keeps the runner alive across scene loads so its coroutines keep running.
        GameObject.DontDestroyOnLoad(this.gameObject);
    }

    public void YieldAndCallback(object to_yield, Action callback)
    {
        StartCoroutine(CoBody(to_yield, callback));
    }

    IEnumerator CoBody(object to_yield, Action callback)
    {
        // An IEnumerator is started as its own nested coroutine so it runs to completion; any
        // other object, such as WaitForSeconds, is yielded for Unity to handle.
        if (to_yield is IEnumerator)
        {
            yield return StartCoroutine((IEnumerator)to_yield);
        }
        else
        {
            yield return to_yield;
        }
        callback();
    }
}
