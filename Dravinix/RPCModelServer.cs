/*
 * Receives server RPC replies already decoded into JSON lists and dictionaries and routes each one
 * by reflection to the public method of this class whose name matches the reply's "method" value.
 * Most handlers call UpdateProfile first, which starts the ImportData coroutine to copy server
 * time, user properties and game settings into singleton managers and then broadcast
 * "UserProfileUpdated". Only when an "UpdateList" entry is present does ImportData yield before
 * importing, so a handler's later calls can run before the profile is refreshed. ProcessError
 * turns error codes into blocking dialogs, and its Skip path replays a deferred call carried as
 * JSON in the error message.
 */
using UnityEngine;
using System.Collections;
using MiniJSON;
using System;
using System.Collections.Generic;
using CYBEVIO;
using MyDebug;
using System.Reflection;
using GameFramework;


public class RPCModelServer : MonoSingleton<RPCModelServer>
{

    /// <summary>
    /// Lists by name four handlers of this class, HandleResponse, DoNothing, UpdateProfile and
    /// ProcessError, each mapped to 1.
    /// </summary>
    static Dictionary<string, int> CannotCachedRPC = new Dictionary<string, int>()
    {
        { "HandleResponse", 1 },
        { "DoNothing", 1 },
        { "UpdateProfile",1},
        { "ProcessError",1},
    };

    /// <summary>
    /// Entry point for a batch of RPC replies: each list entry must be a dictionary holding
    /// "method" and "params", and entries are handled one at a time in list order.
    /// </summary>
    public void HandleResponse(object obj)
    {
        var list = obj as List<object>;
        if (list != null)
        {
            // An empty batch is reported but not returned from; the loop below simply runs zero
            // times.
            if (list.Count == 0)
            {
                JsonRPC.DiaplayErrorDialog("list is empty(1520)");
                Bugly.LogException(new JSONRPCException("list is empty(1520)"), string.Empty);
            }
            for (int i = 0; i < list.Count; i++)
            {
                var dict = list[i] as Dictionary<string, object>;
                if (dict != null)
                {
                    // The dictionary indexer throws KeyNotFoundException when "method" or "params"
                    // is absent, which ends the batch and skips all remaining entries.
                    string methodName = dict["method"].ToString();
                    object paramList = dict["params"];
                    MyDebug.Debug.Log("HandleResponse : " + methodName);

                    // GetMethod(string) only finds public methods, so private helpers such as
                    // Upgrade or ImportUserData can never be reached from a server reply.
                    var methodInfo = this.GetType().GetMethod(methodName);
                    if (methodInfo != null)
                    {
                        // The params value is passed unconverted as the single object argument, so
                        // every dispatch target takes one object parameter and casts it itself; an
                        // exception inside the target surfaces wrapped in
                        // TargetInvocationException.
                        methodInfo.Invoke(this, new object[] { paramList });
                    }
                    else
                    {
                        Bugly.LogException(new JSONRPCException("No Such Method(1558)"), methodName);
                        JsonRPC.DiaplayErrorDialog("没有此方法(1508)");
                    }
                }
                else
                {
                    JsonRPC.DiaplayErrorDialog("dict is null(1560)");
                    Bugly.LogException(new JSONRPCException("dict is null(1560)"), string.Empty);
                }
            }
        }
        else
        {
            JsonRPC.DiaplayErrorDialog("list is null(1559)");
            Bugly.LogException(new JSONRPCException("list is null(1559)"), string.Empty);
        }
    }

    /// <summary>
    /// Refreshes all client state from one profile dictionary; the order matters because later
    /// steps read values set by earlier ones.
    /// </summary>
    public IEnumerator ImportData(Dictionary<string, object> dict)
    {
        // check asset bundle version if needed
        if (dict.ContainsKey("UpdateList"))
        {
            // Waits for the asset bundle check to finish before importing anything, so in that
            // case the rest of this method runs in a later frame rather than inside the
            // StartCoroutine call.
            yield return StartCoroutine(AssetBundleManager.inst.CheckAssetBundleVersion(dict["UpdateList"]));
        }
        // Server time is reset before game data is imported because ImportGameData reads
        // ServerTime_MS for the team info and the chat text restriction.
        InportGameTime(dict);
        // User properties are imported before game data so the PlayerTag branch in ImportGameData
        // sees the server's tag already copied into UserProfile.
        ImportUserData(dict);
        ImportGameData(dict);
        LocalUserProfileManager.inst.ImportLocalUserData();
        CompatibleManager.inst.CompatibleCheck();
        Messenger.Broadcast("UserProfileUpdated");
    }

    /// <summary>
    /// Shared by most reply handlers; a non-dictionary argument is only logged, and nothing is
    /// imported.
    /// </summary>
    public void UpdateProfile(object obj)
    {
        var dict = obj as Dictionary<string, object>;
        if (dict != null)
        {
            StartCoroutine(ImportData(dict));
        }
        else
        {
            MyDebug.Debug.LogError("params not correct");
        }
    }

    /// <summary>
    /// The value goes through ToString and double.Parse, so either a numeric or a string JSON value
    /// is accepted.
    /// </summary>
    void InportGameTime(Dictionary<string, object> dict)
    {
        if (dict.ContainsKey("ServerTime"))
        {
            TimeManager.inst.ResetServerTime(double.Parse(dict["ServerTime"].ToString()));
        }
    }

    /// <summary>
    /// Copies every public property of UserProfile whose name matches a key in the reply, e.g. a
    /// key "PlayerTag" sets UserProfile.inst.PlayerTag after conversion by Utils.ReadType.
    /// </summary>
    void ImportUserData(Dictionary<string, object> dict)
    {
        PropertyInfo[] fields = UserProfile.inst.GetType().GetProperties();
        foreach (PropertyInfo filed in fields)
        {
            if (dict.ContainsKey(filed.Name))
            {
                // A failed conversion or set is logged and skips only that property; the other
                // properties are still imported.
                try
                {
                    filed.SetValue(UserProfile.inst, Utils.ReadType(dict[filed.Name], filed.PropertyType), null);
                }
                catch (Exception)
                {
                    MyDebug.Debug.LogError("data format error");
                }
            }
        }
    }

    /// <summary>
    /// Each key is optional and updates only its own manager, so a partial reply leaves the other
    /// settings unchanged; parse exceptions here are not caught.
    /// </summary>
    void ImportGameData(Dictionary<string, object> dict)
    {
        if (dict.ContainsKey("Team"))
        {
            // The cast yields null when "Team" holds anything other than a dictionary, and that
            // null is passed on as is.
            TeamManager.inst.ImportTeamInfo(dict["Team"] as Dictionary<string, object>, (long)TimeManager.inst.ServerTime_MS);
        }

        if (dict.ContainsKey("SysConvId"))
        {
            AVChatManager.inst.sysConvId = dict["SysConvId"].ToString();
        }

        if (dict.ContainsKey("ChatRoomConvId"))
        {
            AVChatManager.inst.chatRoomConvId = dict["ChatRoomConvId"].ToString();
        }

        if (dict.ContainsKey("IAPEnable"))
        {
            // bool.Parse accepts "True" and "true", which covers how a decoded JSON boolean prints
            // through ToString.
            IAPManager.inst.IAPEnable = bool.Parse(dict["IAPEnable"].ToString());
        }

        if (dict.ContainsKey("PayCallbackUrl"))
        {
            DataMgrSingleton<IAPProductManager>.Inst.PayCallbackURL = dict["PayCallbackUrl"].ToString();
        }

        if (dict.ContainsKey("TapjoyVisible"))
        {
            PointsWall.inst.TapjoyVisible = bool.Parse(dict["TapjoyVisible"].ToString());
        }

        if (dict.ContainsKey("NextAdcolonyTime"))
        {
            VideoAd.inst.NextAdcolonyTime = int.Parse(dict["NextAdcolonyTime"].ToString());
        }

        if (dict.ContainsKey("AdColonyVisible"))
        {
            VideoAd.inst.AdColonyVisible = bool.Parse(dict["AdColonyVisible"].ToString());
        }

        if (dict.ContainsKey("PopAdVisible"))
        {
            PopAd.inst.PopAdVisible = bool.Parse(dict["PopAdVisible"].ToString());
        }

        // The key only triggers a reconciliation: a locally stored tag wins over the server value,
        // and when none is stored the server value imported into UserProfile is saved locally.
        if (dict.ContainsKey("PlayerTag"))
        {
            var localPlayerTag = PlayerTagManager.GetPlayerTag();
            if (!string.IsNullOrEmpty(localPlayerTag))
            {
                UserProfile.inst.PlayerTag = localPlayerTag;
            }
            else
            {
                PlayerTagManager.SavePlayerTag(UserProfile.inst.PlayerTag);
            }
        }

        if (dict.ContainsKey("ForbiddenTextTime"))
        {
            AVChatManager.inst.UpdateForbiddenTextTime(dict["ForbiddenTextTime"].ToString(), TimeManager.inst.ServerTime_MS);
        }

        if (dict.ContainsKey("PushPack"))
        {
            PushPackManager.inst.Init(dict["PushPack"]);
        }

        if (dict.ContainsKey("SpecialPushPack"))
        {
            SpecialPushPackManager.inst.Init(dict["SpecialPushPack"]);
        }

        if (dict.ContainsKey("Announcement"))
        {
            AnnouncementManager.inst.InitAnnouncement(dict["Announcement"]);
        }

        if (dict.ContainsKey("GiftData"))
        {
            DataMgrSingleton<GiftDataManager>.Inst.Init(dict["GiftData"]);
        }

        if (dict.ContainsKey("SeasonTime"))
        {
            SeasonRecordMgr.inst.LoadRecord(dict["SeasonTime"]);
        }
    }

    /// <summary>
    /// Expects a list of at least two items: the error code string first and the message second.
    /// </summary>
    public void ProcessError(object obj)
    {
        var list = obj as List<object>;
        if (list != null)
        {
            string code = list[0].ToString();
            string errorMsg = list[1].ToString();
            MyDebug.Debug.Log(string.Format("{0}:{1}", code, errorMsg));
            switch (code)
            {
                // The Skip button passes the raw message to SkipUpgrade, so for this code the
                // message must itself be JSON with "method" and "params".
                case "-32097":
                    ConfirmDialogPage.Show("Info", LanguageManager.inst.GetValue(code, errorMsg),
                        "Upgrade", () => { Upgrade(); },"Skip",()=> { SkipUpgrade(errorMsg); },false,new Hashtable(){ {"block",true } },true,false);
                    break;
                // Same upgrade prompt as above but with no Skip button, so the player can only
                // upgrade.
                case "-32098":
                    ConfirmDialogPage.Show("Info", LanguageManager.inst.GetValue(code, errorMsg), "Upgrade",()=> { Upgrade(); },false,new Hashtable(){ {"block",true } },true,false);
                    break;
                case "-32006":
                    // Reload restarts the game by loading the scene named "Level1".
                    ConfirmDialogPage.Show("Info",LanguageManager.inst.GetValue(code,errorMsg),"Reload",()=> {
                        Application.LoadLevel("Level1");
                    }, false, new Hashtable() { { "block", true } },true,false);
                    break;
                case "-32009":
                    ConfirmDialogPage.Show("Error", LanguageManager.inst.GetValue(code, errorMsg), "Quit",()=> {
                        Application.Quit();
                    }, false, new Hashtable() { { "block", true } },true,false);
                    break;
                case "-32052":
                    // The manager is told of the failure before the dialog is shown, independent
                    // of how the player dismisses it.
                    IAPManager.inst.VerificationFailed(errorMsg); // go on iapmanager for get result
                    ConfirmDialogPage.Show("Info", LanguageManager.inst.GetValue(code, errorMsg), "OK", null, false, null, true, false);
                    break;
                default:
                    // Any code starting with "-400", e.g. "-40012", gets a Quit-only error dialog;
                    // every other unlisted code gets a plain OK dialog.
                    if (code.StartsWith("-400"))
                    {
                        ConfirmDialogPage.Show("Error", LanguageManager.inst.GetValue(code, errorMsg), "Quit", () =>
                        {
                            Application.Quit();
                        }, false, new Hashtable() { { "block", true } }, true, false);
                    }
                    else
                    {
                        ConfirmDialogPage.Show("Info", LanguageManager.inst.GetValue(code, errorMsg), "OK", null, false, null, true, false);
                    }
                    break;
            }
        }

    }

    public void DoNothing(object obj)
    {
    }

    public void UpdateToken(object obj)
    {

    }

    /// <summary>
    /// Imports the profile, then reports the purchase to IAPManager using the first ID found in the
    /// order ProductId, ReceiptId, TransactionId.
    /// </summary>
    public void VerificationSuccess(object obj)
    {
        UpdateProfile(obj);

        var dict = obj as Dictionary<string, object>;
        // A non-dictionary argument makes dict null here, so ContainsKey throws
        // NullReferenceException.
        if (dict.ContainsKey("ProductId"))
        {
            IAPManager.inst.VerificationSuccess(dict["ProductId"].ToString());
        }
        else if (dict.ContainsKey("ReceiptId"))
        {
            IAPManager.inst.VerificationSuccess(dict["ReceiptId"].ToString());
        }
        else if (dict.ContainsKey("TransactionId"))
        {
            IAPManager.inst.VerificationSuccess(dict["TransactionId"].ToString());
        }

        // The success dialog is shown even when none of the three ID keys is present.
        ConfirmDialogPage.Show("PurchaseSuccess", "PurchaseSuccess", "Ok", null, false, null, true, false);
    }

    /// <summary>
    /// Like the other team handlers, the profile import is started before TeamManager is notified;
    /// with an "UpdateList" present, the notification runs first.
    /// </summary>
    public void CreateTeamSuccess(object obj)
    {
        UpdateProfile(obj);
        TeamManager.inst.CreateTeamSuccess();
    }

    public void EditTeamSuccess(object obj)
    {
        UpdateProfile(obj);
        TeamManager.inst.EditTeamSuccess();
    }

    public void UpdateTeamScaleSuccess(object obj)
    {
        UpdateProfile(obj);
        TeamManager.inst.UpdateTeamScaleSuccess();
    }

    public void ChangeTeamMemberTitleSuccess(object obj)
    {
        UpdateProfile(obj);
        TeamManager.inst.ChangeTeamMemberTitleSuccess(obj);
    }

    public void ChangeTeamMemberTitleFailedForNotInTeam(object obj)
    {
        UpdateProfile(obj);
        ConfirmDialogPage.Show("Info", "PlayerNotInTeam", "OK", null, false, null, true, false);
    }

    public void JoinTeamSuccess(object obj)
    {
        UpdateProfile(obj);
        TeamManager.inst.JoinTeamSuccess();
    }

    public void RequestJoinTeamSuccess(object obj)
    {
        UpdateProfile(obj);
        TeamManager.inst.RequestJoinTeamSuccess();
    }

    public void RefuseJoinTeamSuccess(object obj)
    {
        UpdateProfile(obj);
        TeamManager.inst.RefuseJoinTeamSuccess(obj);
    }

    public void AgreeJoinTeamSuccess(object obj)
    {
        UpdateProfile(obj);
        TeamManager.inst.AgreeJoinTeamSuccess(obj);
    }

    /// <summary>
    /// The three AgreeJoinTeamFailed handlers differ only in the dialog text key shown before
    /// TeamManager is notified.
    /// </summary>
    public void AgreeJoinTeamFailedForTeamCount(object obj)
    {
        UpdateProfile(obj);
        ConfirmDialogPage.Show("Info", "JoinTeamFailed_3", "OK", null, false, null, true, false);
        TeamManager.inst.AgreeJoinTeamFailed(obj);
    }

    public void AgreeJoinTeamFailedForJoinOtherTeam(object obj)
    {
        UpdateProfile(obj);
        ConfirmDialogPage.Show("Info", "JoinTeamFailed_6", "OK", null, false, null, true, false);
        TeamManager.inst.AgreeJoinTeamFailed(obj);
    }

    public void AgreeJoinTeamFailedForProcessed(object obj)
    {
        UpdateProfile(obj);
        ConfirmDialogPage.Show("Info", "RequestProcessed", "OK", null, false, null, true, false);
        TeamManager.inst.AgreeJoinTeamFailed(obj);
    }

    public void KickoutTeamPlayerSuccess(object obj)
    {
        UpdateProfile(obj);
        TeamManager.inst.KickoutTeamPlayerSuccess(obj);
    }

    public void LeftTeamAndChangeCommanderSuccess(object obj)
    {
        UpdateProfile(obj);
        TeamManager.inst.LeftTeamAndChangeCommanderSuccess(obj);
    }

    public void LeftTeamSuccess(object obj)
    {
        UpdateProfile(obj);
        TeamManager.inst.LeftTeamSuccess(obj);
    }

    public void DismissTeamSuccess(object obj)
    {
        UpdateProfile(obj);
        TeamManager.inst.DismissTeamSuccess(obj);
    }

    /// <summary>
    /// Search, player and team info results skip the profile import and go straight to their result
    /// managers.
    /// </summary>
    public void UpdateSearchTeamResult(object obj)
    {
        TeamSearchResultManager.inst.UpdateSearchTeamResult(obj);
    }

    public void UpdateCanJoinedTeamsResult(object obj)
    {
        TeamSearchResultManager.inst.UpdateCanJoinedTeamsResult(obj);
    }

    public void GetPlayerInfoSuccess(object obj)
    {
        PlayerProfilePool.inst.UpdatePlayerInfo(obj);
    }

    public void GetTeamInfoSuccess(object obj)
    {
        TeamInfoPool.inst.UpdateTeamInfo(obj);
    }

    public void GetTeamInfoFailed(object obj)
    {
        MyDebug.Debug.Log("GetTeamInfoFailed");
    }

    public void ReportUserSuccess(object obj)
    {
        ReportManager.inst.ReportSuccess(obj);
    }

    /// <summary>
    /// The leaderboard handlers check the payload shape first; the last-season result is the only
    /// one expecting a list rather than a dictionary.
    /// </summary>
    public void UpdateTopPlayersLeaderboardResult(object obj)
    {
        var dict = obj as Dictionary<string, object>;
        if (dict != null)
        {
            LeaderboardManager.inst.UpdateLeaderboard(dict);
        }
        else
        {
            MyDebug.Debug.LogError("params not correct");
        }

    }

    public void UpdateTopSeasonPlayersLeaderboardResult(object obj)
    {
        var dict = obj as Dictionary<string, object>;
        if (dict != null)
        {
            LeaderboardManager.inst.UpdateSeasonLeaderboard(dict);
        }
        else
        {
            MyDebug.Debug.LogError("params not correct");
        }
    }

    public void UpdateLastTopSeasonPlayersLeaderboardResult(object obj)
    {
        var list = obj as List<object>;
        if (list != null)
        {
            LeaderboardManager.inst.UpdateLastSeasonLeaderboard(list);
        }
        else
        {
            MyDebug.Debug.LogError("params not correct");
        }
    }

    public void UpdateFriendsLeaderboardResult(object obj)
    {
        var dict = obj as Dictionary<string, object>;
        if (dict != null)
        {
            LeaderboardManager.inst.UpdateLeaderboardFriend(dict);
        }
        else
        {
            MyDebug.Debug.LogError("params not correct");
        }
    }

    public void UpdateTopTeamLeaderboardResult(object obj)
    {
        var dict = obj as Dictionary<string, object>;
        if (dict != null)
        {
            TeamLeaderboardManager.inst.UpdateLeaderboard(dict);
        }
        else
        {
            MyDebug.Debug.LogError("params not correct");
        }
    }

    /// <summary>
    /// Broadcasts the new code with its EffectiveTime, parsed as a double, to any
    /// "UpdateSecurityCode" listener; both keys must be present or the indexer throws.
    /// </summary>
    public void CreateSecurityCodeSuccess(object obj)
    {
        UpdateProfile(obj);

        var dict = obj as Dictionary<string, object>;
        string securityCode = dict["SecurityCode"].ToString();
        double effectiveTime = double.Parse(dict["EffectiveTime"].ToString());
        Messenger<string, double>.Broadcast("UpdateSecurityCode", securityCode, effectiveTime);
    }

    public void LinkToOtherDeviceSuccess(object obj)
    {
        var dict = obj as Dictionary<string, object>;
        string UserId = dict["UserId"].ToString();
        string UserAlias = dict["UserAlias"].ToString();
        int level = DataMgrSingleton<ExpDataMgr>.Inst.GetLevel(int.Parse(dict["Exp"].ToString()));
    }

    /// <summary>
    /// The dialog title key is built from the platform enum name, e.g. "Binding" + name + "Title";
    /// Cancel logs out of the social account, and Ok sends BindingAccount only if that account is
    /// already authenticated.
    /// </summary>
    public void RecommendToBinding(object obj)
    {
        UpdateProfile(obj);
        Platform currentPlatform = GameConfigManager.inst.Config.currentPlatform;
        ConfirmDialogPage.Show("Binding" + currentPlatform + "Title", LanguageManager.inst.GetValue("Binding" + currentPlatform + "Confirm"), "Cancel", () => {
            SocialManager.inst.Logout();
        }, "Ok", () => {
            if (SocialManager.inst.Authed())
            {
                Client.inst.Request("BindingAccount", SocialManager.inst.GetUserId());
            }
        }, false, null, true, true);
    }

    public void BindingSuccess(object obj)
    {
        UpdateProfile(obj);
        Messenger.Broadcast("BindingSuccess");
        ConfirmDialogPage.Show("Info", "BindingSuccess", "OK", null, false, null, true, false);
    }

    /// <summary>
    /// Warns before switching to the account already bound on the server, showing its alias and the
    /// level derived from its Exp via ExpDataMgr; Ok switches to that UserId, and Cancel logs out.
    /// </summary>
    public void SwitchBindingData(object obj)
    {
        var dict = obj as Dictionary<string, object>;
        if (dict != null)
        {
            string UserAlias = dict["UserAlias"].ToString();
            string UserId = dict["UserId"].ToString();
            int Exp = int.Parse(dict["Exp"].ToString());
            int Level = DataMgrSingleton<ExpDataMgr>.Inst.GetLevel(Exp);
            Platform currentPlatform = GameConfigManager.inst.Config.currentPlatform;
            ConfirmDialogPage.Show(LanguageManager.inst.GetValue("Switch" + currentPlatform + "BindingDataWarnTitle"),
                LanguageManager.inst.GetValue("Switch" + currentPlatform + "BindingDataWarnMsg", UserAlias, Level), "Cancel", () =>
            {
                SocialManager.inst.Logout();
            }, "Ok", () =>
            {
                Dravinix.Utils.SwitchAccount(UserId);
            }, false, null, true, true);
        }
    }

    /// <summary>
    /// Both the replace and switch results switch immediately to the returned UserId without
    /// asking; a non-dictionary argument is ignored.
    /// </summary>
    public void ReplaceAccountSuccess(object obj)
    {
        var dict = obj as Dictionary<string, object>;
        if (dict != null)
        {
            string UserId = dict["UserId"].ToString();
            Dravinix.Utils.SwitchAccount(UserId);
        }
    }

    public void SwitchAccountSuccess(object obj)
    {
        var dict = obj as Dictionary<string, object>;
        if (dict != null)
        {
            string UserId = dict["UserId"].ToString();
            Dravinix.Utils.SwitchAccount(UserId);
        }
    }

    /// <summary>
    /// Reward amounts come from the GiftData entry for the returned GiftType, its "Diamond" and
    /// "Gold" values, and an unknown type shows nothing.
    /// </summary>
    public void ReceiveGiftSuccess(object obj)
    {
        UpdateProfile(obj);
        var dict = obj as Dictionary<string, object>;
        string giftType = dict["GiftType"].ToString();
        // GiftData can be refreshed by the profile import just started, but that only happens
        // before this lookup when the reply has no "UpdateList".
        if (DataMgrSingleton<GiftDataManager>.Inst.GiftData.ContainsKey(giftType))
        {
            // Diamonds are added before gold, so the popup receives a two-item list in that order.
            var bonusList = new List<BonusItem>();
            var diamondListItem = DataMgrSingleton<GiftDataManager>.Inst.GiftData[giftType] as Dictionary<string, object>;
            var diamondItem = new BonusItem();
            diamondItem.dbType = BonusType.diamond;
            diamondItem.amount = int.Parse(diamondListItem["Diamond"].ToString());
            bonusList.Add(diamondItem);
            var goldItem = new BonusItem();
            goldItem.dbType = BonusType.gold;
            goldItem.amount = int.Parse(diamondListItem["Gold"].ToString());
            bonusList.Add(goldItem);

            var page = new Hashtable();
            page["bonusList"] = bonusList;
            page["giftType"] = giftType;
            PageController.inst.ShowPopPage("ReceiveGiftSuccessPage", page);
        }
    }

    /// <summary>
    /// The award amount is the fixed string "150" in both the message and the award page, whatever
    /// the reply contains.
    /// </summary>
    public void ReceiveCompensation38Success(object obj)
    {
        UpdateProfile(obj);
        string title = LanguageManager.inst.GetValue("Congratulations");
        string msg = LanguageManager.inst.GetValue("ReceiveDiamond", "150");
        string cost = UIDataUtils.GetCostSprite(CostType.diamond);
        PageController.inst.ShowReceiveAwardPage(title, msg, "150", cost);
    }

    public void ReceiveCompensation38Failed(object obj)
    {
        UpdateProfile(obj);
    }

    /// <summary>
    /// Called only from the upgrade dialog buttons; it opens the store address configured for the
    /// current build.
    /// </summary>
    void Upgrade()
    {
        Application.OpenURL(GameConfigManager.inst.Config.Store_url);
    }

    /// <summary>
    /// Replays a single deferred call the same way HandleResponse handles one batch entry, using
    /// method and params decoded from the error message.
    /// </summary>
    void SkipUpgrade(string json)
    {
        // If the message is not a JSON object, dict is null and the indexer below throws
        // NullReferenceException.
        var dict = Json.Deserialize(json) as Dictionary<string, object>;
        var paramList = dict["params"];
        var methodInfo = this.GetType().GetMethod(dict["method"].ToString());
        if (methodInfo != null)
        {
            methodInfo.Invoke(this, new object[] { paramList });
        }
        else
        {
            MyDebug.Debug.LogError("No Such Method");
        }
    }

    /// <summary>
    /// Listeners of "EscapeDelVsPointSuc" are notified right after the import starts, so with an
    /// "UpdateList" present they may see the profile from before the refresh.
    /// </summary>
    public void EscapeDelVsPointSuc(object obj)
    {
        UpdateProfile(obj);
        Messenger.Broadcast("EscapeDelVsPointSuc");
    }

    public override void Release()
    {

    }
}
