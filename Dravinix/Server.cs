/*
 * Queues outgoing game calls as JSON strings, keeps some of them in a per-user file so they can be
 * replayed after a restart, and hands them to ServerHelper in batches. HandRequest is the entry
 * point: names in FlushMethods are queued and flushed at once, and any other name is run locally
 * on RPCModelClient by reflection and queued only if that method returns true. Queued strings
 * collect in RPCDatas until Flush copies them out and passes them to
 * ServerHelper.InsertPrimaryQueue together with the accumulated mask flag. LoadRPCData rebuilds
 * RPCDatas from disk and does not flush it.
 */
using MyDebug;
using System.Collections.Generic;
using MiniJSON;
using UnityEngine;
using System;

public class Server : MonoSingleton<Server>
{
    /// <summary>
    /// Methods listed here skip RPCModelClient and are sent immediately. The bool is the saveToDisk
    /// flag given to CreateRPCData, so true entries are also appended to the user file, while false
    /// entries live only in RPCDatas until flushed.
    /// </summary>
    Dictionary<string, bool> FlushMethods = new Dictionary<string, bool>()
    { 
        { "LoginWithChannel", false },
        { "GetToken", false},
        { "SyncInbox", false },
        { "GetInboxReward", false },
        { "GetTopPlayersLeaderboard", false },
        { "GetTopSeasonPlayersLeaderboard", false },
        { "GetLastTopSeasonPlayersLeaderboard", false },
        { "GetFriendsLeaderboard", false },
        { "CreateTeam", false },
        { "EditTeam", false },
        { "UpdateTeamScale", false },
        { "RequestJoinTeam", false },
        { "HandleRequestJoinTeam", false },
        { "ChangeTeamMemberTitle", false },
        { "LeftTeam", false },
        { "KickoutTeamPlayer", false },
        { "SearchTeam", false },
        { "RecommendTeam", false },
        { "GetTopTeamsLeaderboard", false },
        { "GetCanJoinedTeams", false },
        { "GoldExchange", false },
        { "InAppPurchase_GooglePlay", true },
        { "InAppPurchase_AppStore", true },
        { "InAppPurchase_Amazon", true },
        { "InAppPurchase_Editor", false },
        { "PurchasePushPlane", true },
        { "PurchaseFestivalPushPlane", false },
        { "CreateEquipment", false },
        { "RefreshMap", false },
        { "ReceiveLoginBonus", false },
		{ "ReceiveFestivalGift", false },
		{ "MarketPurchase", false },
		{ "MarketFresh", false },
        { "PurchaseSupplyBox", false },
		{ "FreshPushPlane", false },
        { "GetPlayerInfo", false },
        { "GetTeamInfo", false },
		{ "CreateSecurityCode", false  },
		{ "LinkToOtherDevice", false  },
        { "ReportUser", false  },
        { "ReceiveMonthlyReward", false },
        { "BindingAccount", false },
        { "ReplaceAccount", false },
        { "CheckAccount", false },
        { "FlushTestMetod",true}, //调用这个只为了测试网络
        { "UpdateWeekInfo", false},  //更新活动周信息
        { "ReceiveDailyBonusAmt", false}, //领取礼包
        { "ReceiveSpecialDailyBonus", false},
        { "ReceiveIapBonusAmt", false},
        { "PurchasePremium",false},
        { "PurchasePlane",true},
        { "ReceivePvpBonusPackage", false},  //领取pvp奖励
        { "ReceiveLevelRaceBonus", false},//领取闯关
        { "ReceiveLevelRaceX2Bonus", false},
        { "ResetNBReward", false},
        { "EscapeDelVSPoint", false},
        { "ReceiveGift",false},
        { "PostResult",true},
        { "HandleGameResult",true},
        { "ReceiveTeamSeasonReward",false},
        { "ReceivePlayerSeasonReward",false},
        {"UpdateStarterPackData",false },
        { "ReceiveVSPointReward",false},
        { "UpdateTime",false},

        { "InvalidAPK",false},
        { "ReceiveCompensation38",false},
        { "ReceiveNewSeasonReward",false},
        { "PurchaseStorePushPlane",false},

    };

    public ServerHelper helper;
    /// <summary>
    /// Pending serialized calls in creation order; emptied by Flush, ClearRPCData and LoadRPCData.
    /// </summary>
    public List<string> RPCDatas = new List<string>();

    /// <summary>
    /// Combined with OR across calls, so one masked request makes the whole next batch masked;
    /// reset once Flush hands the batch over.
    /// </summary>
    public bool withMask;

    /// <summary>
    /// Returns true when the call was queued, and false when the RPCModelClient method returns
    /// false or no public method of that name exists.
    /// </summary>
    public bool HandRequest(bool withMask, string method, params object[] param)
    {

        MyDebug.Debug.Log("HandRequest : " + method + "\nparams : " + Json.Serialize(param) + "\nwithMask:" + withMask);
        if (FlushMethods.ContainsKey(method))
        {
            if (withMask)
            {
                MonoSingleton<PageController>.inst.ShowPopPage("MaskPage", UIDataUtils.Hash("depth", 1000, "block", true));
            }
            // OR keeps a mask request from an earlier call that has not been flushed yet.
            this.withMask |= withMask;
            CreateRPCData(FlushMethods[method], method, param);
            Flush();
            return true;
        }
        else
        {
            // GetMethod looks up a public method by name only, so the param values must fit its
            // parameter list for Invoke to succeed.
            var m = MonoSingleton<RPCModelClient>.inst.GetType().GetMethod(method);

            if (m != null)
            {
                // The client method runs first; its result decides whether the server must also be
                // told. Such calls are always saved to disk but not flushed here, so they go out
                // with the next Flush.
                bool flushToServer = (bool)m.Invoke(MonoSingleton<RPCModelClient>.inst, param);
                if (flushToServer)
                {
                    CreateRPCData(true, method, param);
                }
                return flushToServer;
            }

        }




        return false;
    }

    /// <summary>
    /// Example: CreateRPCData(false, "GetToken", "abc") gives {"method":"GetToken","params":["abc",
    /// ServerTime_MS]}; the current server time is always appended as the last parameter.
    /// </summary>
    private void CreateRPCData(bool saveToDisk, string method, params object[] param)
    {
        var rpc = new Dictionary<string, object>();

        rpc.Add("method", method);

        var pp = new List<object>();
        pp.AddRange(param);
        pp.Add(MonoBehaviourSingleton<TimeManager>.inst.ServerTime_MS);

        rpc.Add("params", pp);
        var data = Json.Serialize(rpc);

        SaveRPCData(data, saveToDisk);
    }

    private void SaveRPCData(string data, bool saveToDisk = true)
    {
        // The call is kept in memory whether or not it is also written to disk.
        RPCDatas.Add(data);
        if (saveToDisk)
        {
            // The file is named by the user id and holds a JSON array of call strings,
            // DES-encrypted when Config.encrypt is set.
            string path = System.IO.Path.Combine(Application.persistentDataPath, Identifys.UserId);
            var temp = new List<string>();
            if (System.IO.File.Exists(path))
            {
                using (var reader = new System.IO.StreamReader(path))
                {
                    string str = reader.ReadToEnd();
                    if (MonoSingleton<GameConfigManager>.inst.Config.encrypt)
                    {
                        str = DESEncryption.Decrypt(str, MonoSingleton<GameConfigManager>.inst.Config.privateKey);
                    }
                    // If the content does not parse to a list, the old entries are not carried
                    // over and the file is rewritten with only the new call.
                    var ss = Json.Deserialize(str) as List<object>;
                    if (ss != null)
                        foreach (var m in ss)
                        {
                            temp.Add(m.ToString());
                        }
                }
            }
            temp.Add(data);
            string save = Json.Serialize(temp);
            if (MonoSingleton<GameConfigManager>.inst.Config.encrypt)
            {
                save = DESEncryption.Encrypt(save, MonoSingleton<GameConfigManager>.inst.Config.privateKey);
            }
            using (var sw = new System.IO.StreamWriter(path, false))
            {
                sw.Write(save);
            }

        }
    }

    /// <summary>
    /// The "~" file holds a batch ServerHelper moved aside while sending and never saw confirmed.
    /// It is read and deleted first so those older calls come before the ones saved later in the
    /// main file, and the merged list is written back to the main file so it survives another
    /// restart.
    /// </summary>
    public void LoadRPCData()
    {

        MyDebug.Debug.Log(Application.persistentDataPath);

        var pathBak = System.IO.Path.Combine(Application.persistentDataPath, "~"+Identifys.UserId);
        var path = System.IO.Path.Combine(Application.persistentDataPath, Identifys.UserId);
        RPCDatas.Clear();
        if (System.IO.File.Exists(pathBak))
        {
            using (var reader = new System.IO.StreamReader(pathBak))
            {
                string str = reader.ReadToEnd();
                if (MonoSingleton<GameConfigManager>.inst.Config.encrypt)
                {
                    str = DESEncryption.Decrypt(str, MonoSingleton<GameConfigManager>.inst.Config.privateKey);
                }
                var ss = Json.Deserialize(str) as List<object>;
                if (ss != null)
                    foreach (var m in ss)
                    {
                        RPCDatas.Add(m.ToString());
                    }
            }
            System.IO.File.Delete(pathBak);
        }
        if (System.IO.File.Exists(path))
        {
            using (var reader = new System.IO.StreamReader(path))
            {
                string str = reader.ReadToEnd();
                if (MonoSingleton<GameConfigManager>.inst.Config.encrypt)
                {
                    str = DESEncryption.Decrypt(str, MonoSingleton<GameConfigManager>.inst.Config.privateKey);
                }
                var ss = Json.Deserialize(str) as List<object>;
                if (ss != null)
                    foreach (var m in ss)
                    {
                        RPCDatas.Add(m.ToString());
                    }
            }

        }

        // With nothing loaded, the main file is left untouched.
        if (RPCDatas.Count > 0)
        {
            string save = Json.Serialize(RPCDatas);
            if (MonoSingleton<GameConfigManager>.inst.Config.encrypt)
            {
                save = DESEncryption.Encrypt(save, MonoSingleton<GameConfigManager>.inst.Config.privateKey);
            }
            using (var sw = new System.IO.StreamWriter(path, false))
            {
                sw.Write(save);
            }

        }
    }


    /// <summary>
    /// ContextMenu lets this be run from the Inspector.
    /// </summary>
    [ContextMenu("Flush")]
    public void Flush()
    {

        if (RPCDatas.Count > 0)
        {

            // The snapshot goes to the helper and the list is emptied, so later calls start a new
            // batch.
            var temp = new string[RPCDatas.Count];
            RPCDatas.CopyTo(temp);
            RPCDatas.Clear();

            helper.InsertPrimaryQueue(temp, withMask);
            withMask = false;
        }
    }

    public void ClearRPCData()
    {
        RPCDatas.Clear();
    }

    /// <summary>
    /// Handing the queue over on pause and quit starts its send before the app is suspended or
    /// closed.
    /// </summary>
    void OnApplicationPause(bool pause)
    {
        if (pause)
        {
            Flush();
        }
    }

    void OnApplicationQuit()
    {
        Flush();
    }

    public override void Release()
    {
    }

}
