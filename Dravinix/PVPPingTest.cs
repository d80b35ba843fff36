/*
 * On Start, begins one 8-attempt ping run, unless MyPingManager has already pinged.
 */
using UnityEngine;

public class PVPPingTest : MonoBehaviour 
{
	// Use this for initialization
	void Start () 
	{  //同步进入PvpTest和MyPingManager
        if (MyPingManager.isPinged == false)
		{
            ////读取PING配置文件
            DataMgrSingleton<PhotonParamMgr>.MakeSureExist();
			MyPingManager.Attempts = 8;
            MyPingManager.startPing();
        }
	}
}
