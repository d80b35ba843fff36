/*
 * Keeps per-player match tallies (camp, kills, deaths, xp, credit) and team totals on each client,
 * keyed by string IDs. Each Report method applies its change locally first and then sends the same
 * pipe-delimited string to the other peers as a Photon RPC, so every client runs the same counting
 * code. SendDatas pushes a full snapshot to a single player, replacing that player's table with
 * JSON of per-player strings and overwriting the team totals.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using MiniJSON;
using MyDebug;
using Debug = MyDebug.Debug;

public static class NetConstant
{
    /// <summary>
    /// 红蓝用于计算分数
    /// </summary>
    public static int RedCamp = 0;
    public static int BlueCamp = 1;
}
public class GameResult
{
    public int camp=0;//阵营 0 红 1 蓝
    public int kills=0;
    public int deaths=0;
    public int xp;
    public int credit;
    public GameResult()
    {
        camp = 0;
        kills = 0;
        deaths = 0;
    }
    public GameResult(string str)
    {
        SetByString(str);
    }
    /// <summary>
    /// 阵营|击杀数|死亡
    /// </summary>
    /// <returns></returns>
    public string MyToString()
    {
        // The empty string turns camp into text before the char is added, because camp + '|' alone
        // would be integer addition. xp and credit are not part of this string.
        return camp + "" + '|' + kills + '|' + deaths;
    }
    /// <summary>
    /// A null string leaves the fields as they are, while fewer than three parts or a non-numeric
    /// part throws.
    /// </summary>
    public void SetByString(string str)
    {
        if (str != null)
        {
            string[] a = str.Split('|');
            camp = int.Parse(a[0]);
            kills = int.Parse(a[1]);
            deaths = int.Parse(a[2]);
        }
    }
}

public class UtilGameResult
{
    public int redKills;
    public int blueKills;
    public int redDeaths;
    public int blueDeaths;
    public UtilGameResult() {
    }

    public string MyToString()
    {
        // The order is red kills, blue kills, red deaths, blue deaths, the same order SetByString
        // reads below.
        return redKills + "" + '|' + blueKills + "" + '|' + redDeaths + "" + '|' + blueDeaths;
    }
    public void SetByString(string str)
    {
        if (str != null) {
            string[] a = str.Split('|');
            this.redKills = int.Parse(a[0]);
            this.blueKills = int.Parse(a[1]);
            this.redDeaths = int.Parse(a[2]);
            this.blueDeaths = int.Parse(a[3]);
        }
    }
}
//客户端本地管理游戏结果
public class GameResultManager : Photon.MonoBehaviour
{
    public PhotonView myPhotonView;
    public UtilGameResult utilData = new UtilGameResult();
    public Dictionary<string, GameResult> datas = new Dictionary<string, GameResult>();
    public static GameResultManager _instance = null;
    /// <summary>
    /// Finds the scene's GameResultManager on first use and caches it. If none exists it logs,
    /// returns null and searches again on the next call.
    /// </summary>
    public static GameResultManager inst {
        get {
            if(_instance == null) {
                _instance = FindObjectOfType(typeof(GameResultManager)) as GameResultManager;
                if (_instance == null) {
                    Debug.Log("Could not locate a GameResultManager object. You have to have exactly one GameResultManager in the scene.");
                }
            }
            return _instance;
        }
    }
    /// <summary>
    /// Updates an existing entry in place, so objects already returned by GetResult stay current,
    /// or else adds a new entry.
    /// </summary>
    public void SetResult(string userID, string data)
    {
        if (datas.ContainsKey(userID))
        {
            datas[userID].SetByString(data);
        }
        else {
            datas.Add(userID, new GameResult(data));
        }
    }
    /// <summary>
    /// A missing ID gets a fresh zeroed GameResult that is not stored, so changes made to it are
    /// lost.
    /// </summary>
    public GameResult GetResult(string userID)
    {
        if (datas.ContainsKey(userID))
        {
            return datas[userID];
        }
        else {
            return new GameResult();
        }
    }

    #region 对外提供接口

    /// <summary>
    /// 上报死亡（撞机或者坠毁）
    /// 对外提供的接口
    /// </summary>
    /// <param name="killer"></param>
    public void ReportDeath(string killer)
    {
        // The one who died is identified by this object's PhotonView ID, so the death only counts
        // if datas holds an entry keyed by that ID as a string.
        string deather=  killer+ "|" + myPhotonView.viewID;
        AddDeathById(deather);
        SendMessageToAllPeersReliably("AddDeathById", deather);
    }

    public void ReportAddXp(string who, int num)
    {
        string str=  who + "|" + num;
        AddXpById(str);
        SendMessageToAllPeersReliably("AddXpById", str);
    }

    public void ReportAddCredit(string who, int num)
    {
        string str= who + "|" + num;
        AddCreditById(str);
        SendMessageToAllPeersReliably("AddCreditById", str);
    }

    #endregion

    [RPC]
    private void AddDeathById(string str) {
        string[] a =  str.Split('|');
        string killer = a[0];
        string viewer = a[1];
        if (datas.ContainsKey(viewer)) {
            datas[viewer].deaths++;//谁死亡
            if (datas[viewer].camp == NetConstant.RedCamp) {
                utilData.redDeaths++;
            } else {
                utilData.blueDeaths++;
            }
        }
        if (killer != null) {
            if (datas.ContainsKey(killer)) {
                datas[killer].kills++;//谁击杀
                if (datas[killer].camp == NetConstant.RedCamp) {
                    utilData.redKills++;
                } else {
                    utilData.blueKills++;
                }
            }
        }
    }
    [RPC]
    private void AddXpById(string str) {
        string[] a = str.Split('|');
        string viewer = a[0];
        int num = int.Parse(a[1]);
        if (datas.ContainsKey(viewer)) {
            datas[viewer].xp += num;//谁获得多少xp
        }
    }
    [RPC]
    private void AddCreditById(string str) {
        string[] a = str.Split('|');
        string viewer = a[0];
        int num = int.Parse(a[1]);
        if (datas.ContainsKey(viewer)) {
            datas[viewer].credit += num;//谁奖励多少credit
        }
    }
    [RPC]
    void UpdateDatas(string remoteResultDatas) {
        datas.Clear();
        var dic = Json.Deserialize(remoteResultDatas) as Dictionary<string, object>;
        foreach (KeyValuePair<string, object> item in dic) {
            SetResult(item.Key, item.Value.ToString());
        }
    }

    [RPC]
    void UpdateUtilData(string remoteUtilData) {
        utilData.SetByString(remoteUtilData);
    }
    /// <summary>
    /// 将本类数据transform到remoteplayer中
    /// </summary>
    public void SendDatas(PhotonPlayer player) {
        Dictionary<string, string> jsondatas = new Dictionary<string, string>();
        foreach (KeyValuePair<string, GameResult> kp in datas) {
            jsondatas.Add(kp.Key, kp.Value.MyToString());
        }
        string str = Json.Serialize(jsondatas);
        myPhotonView.RPC("UpdateDatas", player, new object[] { str });
        myPhotonView.RPC("UpdateUtilData", player, new object[] { utilData.MyToString() });
    }

    /// <summary>
    /// Other peers are skipped when offline or disconnected. The caller has already applied the
    /// change locally, so the tallies still work offline.
    /// </summary>
    private void SendMessageToAllPeersReliably(string methodName, string param)
    {
        if (!PhotonNetwork.offlineMode&&PhotonNetwork.connected)
        {
            myPhotonView.RPC(methodName, PhotonTargets.Others, param);
        }
    }
}
