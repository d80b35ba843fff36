/*
 * Timing test component. OnDestroy logs the real time, and Test2 logs the real time before and
 * after a one-second wait. Temp logs Time.time every second without end, while TestInvoke and Re
 * log timestamps. Start does nothing.
 */
using MyDebug;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class TestCoroutinue : MonoBehaviour {

	// Use this for initialization
	void Start () {
    }

    void OnDestroy()
    {
        MyDebug.Debug.Log("OnDestroy:" + Time.realtimeSinceStartup);
    }

    void TestInvoke()
    {
        
        MyDebug.Debug.Log("TestInvoke:" + Time.realtimeSinceStartup);
    }

    IEnumerator Test2()
    {
        MyDebug.Debug.LogError(Time.realtimeSinceStartup);
        // WaitForSeconds counts scaled time while the logs use realtimeSinceStartup, so the gap
        // shown changes with Time.timeScale.
        yield return new WaitForSeconds(1);

        MyDebug.Debug.LogError("Do it  ");
        MyDebug.Debug.LogError(Time.realtimeSinceStartup);
    }

    IEnumerator Temp()
    {
        // Loops until the coroutine is stopped or its object is disabled or destroyed.
        while(true)
        {
            yield return new WaitForSeconds(1);
            MyDebug.Debug.LogError(">>>>>>" + Time.time);
        }
    }

    void Re()
    {
        MyDebug.Debug.Log("invoke repeate" + Time.time);
    }
}
