/*
 * At start, reads the stored PVP fight record; if one exists and PvpEscapeSwitch is on, copies its
 * close-game and net-break flags and asks PVPFightRecordMgr to post records not yet posted.
 */
using UnityEngine;

public class PVPRecordPost : MonoBehaviour
{
    private bool isescape;
    private bool iscloseGame;
    private PVPFightRecord record;

    void Start()
    {
        record = PVPFightRecordMgr.Inst.GetRecord();
        if (null != record && DataMgrSingleton<PhotonParamMgr>.Inst.PvpEscapeSwitch)
        {
            iscloseGame = record.isCloseGame;
            isescape = record.isNetBreak;

            PVPFightRecordMgr.Inst.PostUnPostPvpRecord();
        }
    }
}
