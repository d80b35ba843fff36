/*
 * Test harness for hotfix and messaging. Awake registers Messenger listeners for TestMsg and
 * TestMsg2, the names Calc broadcasts, and OnDestroy removes them. In Update, P logs calc.Add(5,
 * 6), F calls ReloadConfig on LuaScriptMgr, and M runs both of Calc's broadcasts.
 */
using UnityEngine;
using CYBEVIO;

public class VL_TestHotfix : MonoBehaviour {

    private Calc calc = new Calc();
	// Use this for initialization
    void Awake()
    {
        Messenger<string>.AddListener("TestMsg", OnTestMsg);
        Messenger<string,int>.AddListener("TestMsg2", OnTestMsg2);
    }

    void OnDestroy()
    {
        // Removal mirrors Awake with the same names and handlers, so a destroyed object leaves no
        // listeners registered.
        Messenger<string>.RemoveListener("TestMsg", OnTestMsg);
        Messenger<string, int>.RemoveListener("TestMsg2", OnTestMsg2);
    }

    void OnTestMsg(string msg)
    {
        Debug.Log("new Msg :" + msg);
    }

    void OnTestMsg2(string msg,int iMsg)
    {
        Debug.Log("msg:" + msg + "  iMsg:" + iMsg);
    }

	// Update is called once per frame
	void Update () {
        if( Input.GetKeyDown(KeyCode.P))
        {
            // Unpatched, this logs 11; a Lua hotfix of Calc.Add can change the result.
            int c = calc.Add(5, 6);
            Debug.Log(c);
        }

        if( Input.GetKeyDown(KeyCode.F))
        {
            Debug.Log("执行热更新.");
            DataMgrSingleton<LuaScriptMgr>.Inst.ReloadConfig();
        }

        if( Input.GetKeyDown(KeyCode.M))
        {
            calc.BroadcastMessage();
            calc.BroadcastMessage2();
        }
	}
}
