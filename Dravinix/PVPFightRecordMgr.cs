/*
 * Lazily created singleton that keeps one escape record for the current PVP match as a string
 * under the PvpRecord key of the local profile. It also holds flags for an IP change, a quit, a
 * pause, and whether the record was posted. StartPvpRecord resets the flags and stores a
 * zero-score closed-game record, and later writes overwrite it. PostUnPostPvpRecord reads a
 * leftover record and requests EscapeDelVSPoint. When EscapeDelVsPointSuc arrives, ClearRecord
 * blanks the stored string and sets IsPost.
 */
using System;
using MyDebug;

/// <summary>
/// PVP战斗记录管理
/// </summary>
public class PVPFightRecordMgr
{
    private const string sPvpRecord = "PvpRecord";

    private bool myDeviceIpChanged = false;                         //是否是自己主动断开操作，或者网络环境的更换
    private bool isExitGame = false;                                //是否是程序关闭
    private bool isPause = false;                                   //应用是否暂停
    private bool isPaused = false;                                  //暂停的应用是否已经生效
    private bool isPost = false;                                    //是否已提交了逃跑记录（对方为房主，读取逃跑记录）

    private static PVPFightRecordMgr inst = null;
    public static PVPFightRecordMgr Inst
    {
        get 
        {
            if (inst == null)
            {
                inst = new PVPFightRecordMgr();
            }
            return inst;
        }
    }

    public bool MyDeviceIpChanged
    {
        get { return myDeviceIpChanged; }
        set { myDeviceIpChanged = value; }
    }

    public bool IsExitGame
    {
        set { isExitGame = value; }
        get { return isExitGame; }
    }

    public bool IsPause
    {
        get { return isPause; }
        set { isPause = value; }
    }

    public bool IsPaused
    {
        get { return isPaused; }
        set { isPaused = value; }
    }

    public bool IsPost
    {
        get { return isPost; }
        set { isPost = value; }
    }

    /// <summary>
    /// 开始PVP时开始记录
    /// </summary>
    public void StartPvpRecord()
    {
        isPause = false;
        isPaused = false;

        isPost = false;
        isExitGame = false;
        myDeviceIpChanged = false;

        // Written at the start of a match. If no later write happens, the next PostUnPostPvpRecord
        // still finds a closed-game record.
        PVPFightRecord record = new PVPFightRecord(0, 0, true, false, false, 0);
        Record(record);
    }

    /// <summary>
    /// 发送后未存在记录
    /// </summary>
    public void PostUnPostPvpRecord()
    {
        string pvpRecordStr = MonoSingleton<LocalUserProfileManager>.inst.GetString(sPvpRecord,string.Empty);
        // An empty string means nothing is pending, since ClearRecord writes an empty string.
        if (!pvpRecordStr.Equals(string.Empty))
        {
            PVPFightRecord record = new PVPFightRecord(pvpRecordStr);
            Debug.Log("record:" + record.ToString());
            // Posts only records that are not marked normal and that belong to the current user.
            if (!record.isNormalGame && record.userID == UserProfile.inst.id)
            {
                RegisterRPC();//每次游戏开始时由于OnPlayerEx会重载RPC，因此要再注册一次
                PostLogic(record);
            }
        }
    }

    private void PostLogic(PVPFightRecord record)
    {
        // isCloseGame is checked first. A closed game sends -3 when auto-join was on and -1
        // otherwise. A network-break record sends its stored vspoint. A record with neither flag
        // sends nothing.
        if (record.isCloseGame)
        {
            if (record.isAutoJoinRoom)
            {//无限匹配正常退出方式
                MonoSingleton<Client>.inst.Request("EscapeDelVSPoint", -3);
            }
            else
            {//出于正常退出方式 传入-1
                MonoSingleton<Client>.inst.Request("EscapeDelVSPoint", -1);
            }
        }
        else if (record.isNetBreak)
        {//非正常退出方式
            MonoSingleton<Client>.inst.Request("EscapeDelVSPoint", record.vspoint);
        }
    }

    public PVPFightRecord GetRecord()
    {
        string pvpRecordStr = MonoSingleton<LocalUserProfileManager>.inst.GetString(sPvpRecord, string.Empty);
        if (!pvpRecordStr.Equals(string.Empty))
        {
            PVPFightRecord record = new PVPFightRecord(pvpRecordStr);
            Debug.Log("record:" + record.ToString());
            return record;
        }
        // Returns null when nothing is stored.
        return null;
    }

    public void Record(PVPFightRecord record)
    {
        if (record != null)
        {
			RegisterRPC();//每次游戏开始时由于OnPlayerEx会重载RPC，因此要再注册一次
            // Replaces the previous record and saves at once, so the record persists on the device
            // after the process ends.
            MonoSingleton<LocalUserProfileManager>.inst.SetString(sPvpRecord, record.ToString());
            MonoSingleton<LocalUserProfileManager>.inst.Save();
        }
        else
        {
            Debug.LogError("the record is null!");
        }
    }

    private void RegisterRPC()
    {
        try
        {
            Messenger.AddListener("EscapeDelVsPointSuc", ClearRecord);
        }
        catch (Exception ex)
        {
            Debug.LogError(ex);
        }
    }

    private void UnRegisterRPC()
    {
        try
        {
            // Any exception here is ignored, so ClearRecord still blanks the stored record.
            Messenger.RemoveListener("EscapeDelVsPointSuc", ClearRecord);
        }
        catch (Exception)
        {
        }
    }

    public void ClearRecord()
    {
        UnRegisterRPC();
        // IsPost stops EscapeMonitor from writing again until StartPvpRecord resets it.
        isPost = true;
        MonoSingleton<LocalUserProfileManager>.inst.SetString(sPvpRecord, string.Empty);
        MonoSingleton<LocalUserProfileManager>.inst.Save();
    }

    public string getIp()
    {
        string ip = string.Empty;
        try
        {
            // A failure yields an empty string, which EscapeMonitor compares like any other IP.
            ip = UnityEngine.Network.player.ipAddress;
        }
        catch (Exception ex)
        {
            Debug.LogError(ex);
            ip = string.Empty;
        }
        return ip;
    }
}
