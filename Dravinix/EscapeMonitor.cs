/*
 * Watches the app's lifecycle and the device IP during a PVP match. When the app is paused or
 * quits, it stores a local record with the current score, marked as a closed game. Each frame it
 * compares the device IP with the last value it saw, and raises a flag in the record manager when
 * that value changes.
 */
using UnityEngine;

/// <summary>
/// 逃跑记录监测（默认切出游戏即逃跑）
/// </summary>
public class EscapeMonitor : MonoBehaviour 
{
    /// <summary>
    /// 应用暂停（切出应用）
    /// </summary>
    /// <param name="isPause"></param>
    void OnApplicationPause(bool isPause)
    {
        // Only the pause edge writes a record. Resuming passes false and does nothing.
        if (isPause)
        {
            record();
        }
    }

    void OnApplicationQuit()
    {
        // Set before record() runs, so the manager can tell that this write came from the program
        // closing.
        PVPFightRecordMgr.Inst.IsExitGame = true;
        //应用结束
        record();
    }

    private bool isFirstUpdate = true;
    private string myIp = string.Empty;
    void Start()
    {
        myIp = string.Empty;
        isFirstUpdate = true;
    }
    void Update()
    {
        string ip = PVPFightRecordMgr.Inst.getIp();
        // The first frame only captures a baseline IP. After that, each change sets the flag and
        // becomes the new baseline.
        if (isFirstUpdate)
        {
            isFirstUpdate = false;
            this.myIp = ip;
        }
        else
        {
            if (!this.myIp.Equals(ip))
            {
                PVPFightRecordMgr.Inst.MyDeviceIpChanged = true;
                Debug.Log("ip change!");
                this.myIp = ip;
            }

        }
    }

    //记录
    private void record()
    {
        // Nothing is written once the record has been posted, or when no PVP controller exists.
        if (!PVPFightRecordMgr.Inst.IsPost && PvpController.Exist)
        {
            PVPFightRecord record_try = PVPFightRecordMgr.Inst.GetRecord();
            // A stored record flagged as a network break is left in place, not overwritten with a
            // closed-game record.
            if (record_try != null && record_try.isNetBreak)
            {
                //断网情况下不覆盖，因为可能存在切出应用，发生其他逻辑影响本地记录
            }
            else
            {
                int myTeamScore = 0;
                int opponentScore = 0;
                PvpController.Inst.CalcScore(ref myTeamScore, ref opponentScore);
                PVPFightRecord record = new PVPFightRecord(myTeamScore, opponentScore, true, false, false, 0);
                PVPFightRecordMgr.Inst.Record(record);
            }
        }
    }
}
