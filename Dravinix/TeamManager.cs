/*
 * Keeps the local player's team snapshot in myTeam and exposes read-only views of it that fall
 * back to defaults whenever the player is not counted as a member. Server data enters through
 * ImportTeamInfo, which ignores snapshots that are not newer than the last accepted updateTime,
 * then creates or updates myTeam and syncs UserProfile.inst.TeamId with the result. The request
 * methods check local membership and title before sending a named request through Client. The
 * server-reply handlers react mostly by broadcasting "UpdateTeam" or by dropping the snapshot
 * through ResetTeam. CanJoin is a static check of whether a given player may apply to a given
 * team, and it reports a reason code.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Dravinix;
using MyDebug;
using Debug = MyDebug.Debug;

public class TeamManager : Singleton<TeamManager>
{
    /// <summary>
    /// The shared team snapshot. It is null until the first import, and it is set back to null when
    /// an import no longer lists the player as a member and whenever ResetTeam runs.
    /// </summary>
    public Team myTeam;

    /// <summary>
    /// Time of the last accepted import. It starts at 0 and ResetTeam does not clear it, so every
    /// later import must carry a strictly larger time to be applied.
    /// </summary>
    public long updateTime;
    public const string defaultTeamAvatar = "101";

    public const int TEAMID_NULL = 0;  //无军团时

    #region "INFO"

    /// <summary>
    /// All three conditions must hold: a nonzero profile TeamId, a non-null snapshot, and the
    /// player's own id among the members. Every INFO getter below uses this as its guard.
    /// </summary>
    public bool IsInTeam
    {
        get
        {
            if (UserProfile.inst.TeamId == 0)
                return false;

            if (myTeam == null)
                return false;

            if (myTeam.TeamMembers.ContainsKey(UserProfile.inst.id))
                return true;

            return false;
        }
    }

    /// <summary>
    /// Yields 0, the same value as TEAMID_NULL, whenever IsInTeam is false.
    /// </summary>
    public int TeamId
    {
        get
        {
            if (!IsInTeam)
            {
                return 0;
            }
            else
            {
                return myTeam.id;
            }
        }
    }

    public string TeamConvId
    {
        get
        {
            if (IsInTeam)
            {
                return myTeam.TeamConvId;
            }
            else
            {
                return string.Empty;
            }
        }
    }

    public int TeamRequire
    {
        get
        {
            if (IsInTeam)
            {
                return myTeam.TeamRequire;
            }
            else
            {
                return 0;
            }
        }
    }

    public string TeamName
    {
        get
        {
            if (IsInTeam)
            {
                return myTeam.TeamName;
            }
            else
            {
                return string.Empty;
            }
        }
    }

    public string TeamTag
    {
        get
        {
            if (IsInTeam)
            {
                return myTeam.TeamTag;
            }
            else
            {
                return string.Empty;
            }
        }
    }

    /// <summary>
    /// Unlike the other string getters, this falls back to defaultTeamAvatar rather than an empty
    /// string.
    /// </summary>
    public string TeamAvatar
    {
        get
        {
            if (IsInTeam)
            {
                return myTeam.TeamAvatar;
            }
            else
            {
                return TeamManager.defaultTeamAvatar;
            }
        }
    }

    /// <summary>
    /// Outside a team this reports TeamType_Allow.
    /// </summary>
    public TeamTypeEnum TeamType
    {
        get
        {
            if (IsInTeam)
            {
                return myTeam.TeamType;
            }
            else
            {
                return TeamTypeEnum.TeamType_Allow;
            }
        }
    }

    /// <summary>
    /// Returns null rather than an empty dictionary when not in a team, so callers must check for
    /// null before enumerating.
    /// </summary>
    public Dictionary<int, TeamMember> TeamMembers
    {
        get
        {
            if (IsInTeam)
            {
                return myTeam.TeamMembers;
            }
            else
            {
                return null;
            }
        }
    }

    public int TeamMemberCount
    {
        get
        {
            if (IsInTeam)
            {
                return myTeam.TeamMemberCount;
            }
            else
            {
                return 0;
            }
        }
    }

    public string TeamDesc
    {
        get
        {
            if (IsInTeam)
            {
                return myTeam.TeamDesc;
            }
            else
            {
                return string.Empty;
            }
        }
    }

    //玩家在军团中职务
    public TeamTitleEnum TeamTitle
    {
        get
        {
            if (!IsInTeam)
                return TeamTitleEnum.TITLE_NULL;

            // The indexer cannot miss here, because IsInTeam has already confirmed that the
            // player's id is a key.
            return myTeam.TeamMembers[UserProfile.inst.id].TeamTitle;
        }
    }

    public int TeamCount
    {
        get
        {
            if (IsInTeam)
            {
                return myTeam.TeamCount;
            }
            else
            {
                return 0;
            }
        }
    }

    /// <summary>
    /// TeamCount acts as the capacity and is compared with the actual member count. For example, a
    /// capacity of 20 with 20 members gives true. Outside a team this reports full.
    /// </summary>
    public bool TeamFull
    {
        get
        {
            if (IsInTeam)
            {
                return (myTeam.TeamCount == myTeam.TeamMembers.Count);
            }
            else
            {
                return true;
            }
        }
    }

    /// <summary>
    /// Compares the capacity with the configured maximum. For example, a capacity of 30 against a
    /// MaxTeamMembers of 50 gives true. Outside a team this is false.
    /// </summary>
    public bool TeamUpgradeable
    {
        get
        {
            if (IsInTeam)
            {
                return (myTeam.TeamCount < DataMgrSingleton<GameEtcCfgMgr>.Inst.MaxTeamMembers);
            }
            else
            {
                return false;
            }
        }
    }

    public int SeasonReward
    {
        get
        {
            if (IsInTeam)
            {
                return myTeam.TeamMembers[UserProfile.inst.id].Reward;
            }
            else
            {
                return 0;
            }
        }
    }

    public int SeasonTime
    {
        get
        {
            if (IsInTeam)
            {
                return myTeam.SeasonTime;
            }
            else
            {
                return 0;
            }
        }
    }

    public bool HasSeasonReward => SeasonReward > 0;

    #endregion

    #region "Misc"

    /// <summary>
    /// Adds the pending reward to the local Diamond balance and then zeroes it, so a second call
    /// adds nothing. No server request is made here.
    /// </summary>
    public void ReceiveSeasonReward()
    {
        if (IsInTeam)
        {
            UserProfile.inst.Diamond += SeasonReward;
            myTeam.TeamMembers[UserProfile.inst.id].Reward = 0;
        }
    }

    /// <summary>
    /// Rejects any snapshot whose time is not strictly newer. For example, with a stored 1000 and
    /// an incoming 1000 it returns early and also skips the chat refresh at the end. A null
    /// dictionary leaves updateTime unchanged but still reaches the chat refresh.
    /// </summary>
    public void ImportTeamInfo(Dictionary<string, object> temp, long updateTime)
    {
        if (temp != null)
        {
            if (updateTime > this.updateTime)
            {
                this.updateTime = updateTime;
            } else
            {
                return;
            }
            Debug.Log("UpdateTeam Realy");
            if (myTeam == null)
            {
                myTeam = new Team(temp, updateTime);
            }
            else
            {
                myTeam.UpdateTeam(temp, updateTime);
            }

            // Membership in the imported data decides the outcome. If the player is absent, the
            // profile TeamId is zeroed and the snapshot is dropped.
            if (myTeam.TeamMembers.ContainsKey(UserProfile.inst.id))
            {
                UserProfile.inst.TeamId = myTeam.id;
            }
            else
            {
                UserProfile.inst.TeamId = 0;
                myTeam = null;


            }
            // Broadcast only after the profile and the snapshot are consistent, so listeners read
            // the new state.
            Messenger.Broadcast("UpdateTeam");
        }
        else
        {
            Debug.Log("temp is null");
        }

        // Runs for both null and non-null input, and loads group messages only while the player is
        // still a member.
        if (IsInTeam)
        {
            AVChatManager.inst.GetInitGroupMessages(TeamConvId);
        }
        AVChatManager.inst.RefreshTeamDisplayMsg();
    }

    /// <summary>
    /// If the JSON does not parse to an object, the dictionary overload receives null, logs it, and
    /// still refreshes the chat display.
    /// </summary>
    public void ImportTeamInfo(string json, long updateTime)
    {
        var temp = MiniJSON.Json.Deserialize(json) as Dictionary<string, object>;
        ImportTeamInfo(temp, updateTime);
    }

    /// <summary>
    /// Adds or replaces the applicant entry keyed by id. It needs only a snapshot, not IsInTeam,
    /// and does nothing without one.
    /// </summary>
    public void UpdateTeamPendingData(int id, string userAlias, string avatar, int vspoint, long updateTime)
    {
        if (myTeam != null)
        {
            var data = new PendingData();
            data.id = id;
            data.avatar = avatar;
            data.name = userAlias;
            // Scales updateTime down by 1000, treating it as milliseconds and storing seconds. For
            // example, 5000 becomes 5.
            data.time = Mathf.RoundToInt(updateTime * 0.001f);
            data.medal = vspoint;
            myTeam.PendingList[id] = data;
            
            AVChatManager.inst.RefreshTeamDisplayMsg();
        }
    }

    #endregion

    #region "Client-ServerOperation"
    //创建军团
    public void CreateTeam(string teamName, string teamAvatar, TeamTypeEnum teamType, int teamRequire, string teamDesc)
    {
        if (IsInTeam != true)
        {
            // Only a single leading '#' is removed. For example, "#Wolves" is sent as "Wolves".
            if (teamName.StartsWith("#"))
            {
                teamName = teamName.Substring(1);
            }
            MonoSingleton<Client>.inst.Request("CreateTeam", teamName, teamAvatar, (int)teamType, teamRequire, teamDesc);
        }
        else
        {
            Debug.LogError("you are in a team");
        }
    }

    //修改军团
    public void EditTeam(string teamAvatar, TeamTypeEnum teamType, int teamRequire, string teamDesc)
    {
        // Only a commander or a deputy commander may edit. Anyone else only gets an error log, and
        // no request is sent.
        if (IsInTeam == true && (((TeamTitle == TeamTitleEnum.TITLE_COMMANDER) || (TeamTitle == TeamTitleEnum.TITLE_DEPUTYCOMMANDER))))
        {
            MonoSingleton<Client>.inst.Request("EditTeam", teamAvatar, (int)teamType, teamRequire, teamDesc);
        }
        else
        {
            Debug.LogError("you are not in a team or not commander");
        }
    }
    //升级军团
    public void UpdateTeamScale()
    {
        if (IsInTeam == true && (((TeamTitle == TeamTitleEnum.TITLE_COMMANDER) || (TeamTitle == TeamTitleEnum.TITLE_DEPUTYCOMMANDER))))
        {
            MonoSingleton<Client>.inst.Request("UpdateTeamScale");
        }
        else
        {
            Debug.LogError("you are not in a team or not commander");
        }
    }

    //获得玩家在军团中职务
    public TeamTitleEnum GetTeamTitle(int id)
    {
        // Unlike TeamTitle, this works for any member id and needs only a snapshot. Unknown ids
        // give TITLE_NULL.
        if (myTeam == null)
            return TeamTitleEnum.TITLE_NULL;

        if (myTeam.TeamMembers.ContainsKey(id))
            return myTeam.TeamMembers[id].TeamTitle;

        return TeamTitleEnum.TITLE_NULL;
    }

    /// <summary>
    /// Checks the snapshot's member list only, without requiring the local player to be a member.
    /// </summary>
    public bool IsInMyTeam(int id)
    {
        if (myTeam == null)
            return false;
        return myTeam.TeamMembers.ContainsKey(id);
    }

    public bool IsInPendingList(int id)
    {
        if (myTeam == null)
            return false;
        if (myTeam.PendingList != null)
            return myTeam.PendingList.ContainsKey(id);
        return false;
    }

    public List<PendingData> GetPendingData()
    {
        if (myTeam == null)
            return new List<PendingData>();
        return myTeam.PendingList.Values.ToList();
        
    }

    public bool IsInBlackList(int id)
    {
        if (myTeam == null)
            return false;
        // A blacklist entry counts only while its stored expiry is later than the current server
        // time.
        if (myTeam.BlackList != null)
            return myTeam.BlackList.ContainsKey(id) && myTeam.BlackList[id] > TimeManager.inst.ServerTime;
        return false;
    }

    public void ChangeTitle(int receiverId, int teamTitle)
    {
        Debug.Log(teamTitle);
        // Two checks combine. The caller's title as an int must be at least the receiver's, and
        // the requested title is capped: up to 4 for a commander and below 3 for a deputy. For
        // example, a deputy requesting 3 is refused, while a deputy requesting 2 passes when the
        // first check also holds.
        if (IsInTeam)
        {
            var receiverTitle = GetTeamTitle(receiverId);
            if (((int)TeamTitle >= (int)receiverTitle) && //不能操作 比自己职位高 或者 和自己职位相同
                ((TeamTitle == TeamTitleEnum.TITLE_COMMANDER && teamTitle <= 4) ||  //领袖 --> （0 <= 领袖变更的职位 <= 4）
                (TeamTitle == TeamTitleEnum.TITLE_DEPUTYCOMMANDER && teamTitle < 3)))  //副领袖 --> （0 <= 副领袖变更的职位 < 3）
            {
                MonoSingleton<Client>.inst.Request("ChangeTeamMemberTitle", receiverId, teamTitle);
            }
            else
            {
                Debug.LogError("no permission");
            }
        }
        else
        {
            Debug.LogError("you are not in a team or not commander");
        }
    }

    /// <summary>
    /// Enum overload that casts to int and goes through the same permission checks.
    /// </summary>
    public void ChangeTitle(int receiverId, TeamTitleEnum teamTitle)
    {
        ChangeTitle(receiverId, (int)teamTitle);
    }

    public void RequestJoinTeam(int teamId, string requestMsg)
    {
        if (IsInTeam != true)
        {
            MonoSingleton<Client>.inst.Request("RequestJoinTeam", teamId, requestMsg);
        }
        else
        {
            Debug.LogError("you are in a team");
        }
    }

    public void HandleRequestJoinTeam(bool agree, int requestJoinId, string requestJoinAlias)
    {
        if (IsInTeam == true && (((TeamTitle == TeamTitleEnum.TITLE_COMMANDER) || (TeamTitle == TeamTitleEnum.TITLE_DEPUTYCOMMANDER))))
        {
            // The agree flag is sent as 1 or 0.
            MonoSingleton<Client>.inst.Request("HandleRequestJoinTeam", agree ? 1 : 0, requestJoinId, requestJoinAlias);
        }
        else
        {
            Debug.LogError("no permission");
        }
    }

    /// <summary>
    /// Only sends the request. The snapshot is cleared later, when LeftTeamSuccess runs.
    /// </summary>
    public void LeftTeam()
    {
        if (IsInTeam == true)
            MonoSingleton<Client>.inst.Request("LeftTeam");
        else
            Debug.LogError("you are not in a team");
    }

    public void KickoutPlayer(int receiverId, string receiverAlias)
    {
        if (IsInTeam == true && (((TeamTitle == TeamTitleEnum.TITLE_COMMANDER) || (TeamTitle == TeamTitleEnum.TITLE_DEPUTYCOMMANDER))))
        {
            MonoSingleton<Client>.inst.Request("KickoutTeamPlayer", receiverId);
        }
        else
        {
            Debug.LogError("no permission");
        }
    }
    #endregion

    #region "Server-ClientOperation"
    /// <summary>
    /// This and the next two handlers change no state. They broadcast only while IsInTeam still
    /// holds.
    /// </summary>
    public void CreateTeamSuccess()
    {
        if (IsInTeam == true)
        {
            Messenger.Broadcast("UpdateTeam");
        }
    }

    public void EditTeamSuccess()
    {
        if (IsInTeam == true)
        {
            Messenger.Broadcast("UpdateTeam");
        }
    }

    public void UpdateTeamScaleSuccess()
    {
        if (IsInTeam == true)
        {
            Messenger.Broadcast("UpdateTeam");
        }
    }

    public void RequestJoinTeamSuccess()
    {
        // Shows a fixed informational dialog and does not touch the snapshot.
        ConfirmDialogPage.Show("Info", "RequestJoinTeamSuccessMsg", "OK", null, false, null, true, false);
    }

    public void JoinTeamSuccess()
    {
        if (IsInTeam == true)
        {
            // Broadcasts first, then shows a localized message formatted with the current
            // TeamName.
            Messenger.Broadcast("JoinTeam");
            ConfirmDialogPage.Show("Info",
                LanguageManager.inst.GetValue("HasJoinTeam", TeamName), "OK", null, false, null, true, false);
        }
    }

    /// <summary>
    /// Reads the applicant's id and alias from the reply as strings.
    /// </summary>
    public void RefuseJoinTeamSuccess(object obj)
    {
        Dictionary<string, object> data = obj as Dictionary<string, object>;

        var requestJoinId = data["RequestJoinId"].ToString();
        var requestJoinAlias = data["RequestJoinAlias"].ToString();
    }

    public void AgreeJoinTeamSuccess(object obj)
    {
        Dictionary<string, object> data = obj as Dictionary<string, object>;

        var requestJoinId = data["RequestJoinId"].ToString();
        var requestJoinAlias = data["RequestJoinAlias"].ToString();

        // Listeners are told to refresh, but the snapshot itself is not modified here.
        Messenger.Broadcast("UpdateTeam");
    }

    public void AgreeJoinTeamFailed(object obj)
    {
        Dictionary<string, object> data = obj as Dictionary<string, object>;
        var requestJoinId = data["RequestJoinId"].ToString();
        var requestJoinAlias = data["RequestJoinAlias"].ToString();
    }

    public void ChangeTeamMemberTitleSuccess(object obj)
    {
        Dictionary<string, object> data = obj as Dictionary<string, object>;
        // The Demotion and Promotion sections are optional, and each is read only when its key is
        // present.
        if (data.ContainsKey("Demotion"))
        {
            var demotion = data["Demotion"] as Dictionary<string, object>;
            var passive = demotion["passive"] as Dictionary<string, object>;
        }
        if (data.ContainsKey("Promotion"))
        {
            var promotion = data["Promotion"] as Dictionary<string, object>;
            var passive = promotion["passive"] as Dictionary<string, object>;
        }

        Messenger.Broadcast("UpdateTeam");
    }

    public void DismissTeamSuccess(object obj)
    {
        // Drops the snapshot first, so listeners handling the broadcast see IsInTeam as false.
        ResetTeam();
        Messenger.Broadcast("UpdateTeam");
    }

    public void LeftTeamAndChangeCommanderSuccess(object obj)
    {
        Dictionary<string, object> data = obj as Dictionary<string, object>;
        var originTeamId = data["OriginTeamId"].ToString();
        // Same sequence as the dismiss handler: clear the snapshot, then notify.
        ResetTeam();
        Messenger.Broadcast("UpdateTeam");
    }

    public void LeftTeamSuccess(object obj)
    {
        Dictionary<string, object> data = obj as Dictionary<string, object>;
        var originTeamId = data["OriginTeamId"].ToString();
        ResetTeam();
        Messenger.Broadcast("UpdateTeam");
    }

    /// <summary>
    /// The kicked member is not removed from the snapshot here. Only a refresh broadcast is sent.
    /// </summary>
    public void KickoutTeamPlayerSuccess(object obj)
    {
        Dictionary<string, object> data = obj as Dictionary<string, object>;
        var beKickoutId = data["BeKickoutId"].ToString();
        var beKickoutAlias = data["BeKickoutIdAlias"].ToString();
        Messenger.Broadcast("UpdateTeam");
    }
    #endregion

    #region "Static-API"
    /// <param name="reason"> 0：可以加入，1：请求列表，2：只允许邀请，3：人员已满，4：拒绝期限，5：实力不够 </param>
    /// <param name="days">拒绝剩余时间（天）</param>
    public static bool CanJoin(int id, int vspoint, Team team, out int reason, out int days)
    {
        // The checks run in a fixed order and the first failure decides the reason. On success,
        // both outputs stay 0.
        reason = 0;
        days = 0;
        if (team.Status == TeamStatusEnum.TEAM_UNAVAILABLE)
        {
            reason = 1;
            return false;
        }

        //不允许申请加入军团
        if (team.TeamType == TeamTypeEnum.TeamType_Closed)
        {
            reason = 2;
            return false;
        }

        //军团人数已满
        if (team.IsFull)
        {
            reason = 3;
            return false;
        }

        //拒绝期限内
        if (team.BlackList.ContainsKey(id) && team.BlackList[id] > TimeManager.inst.ServerTime)
        {
            // Remaining blacklist seconds are divided by 86400 and truncated. For example, 200000
            // seconds gives 2.31, which becomes 2, and under one day gives 0 while still refusing.
            days = (int)((team.BlackList[id] - TimeManager.inst.ServerTime) / 86400d);
            reason = 4;
            return false;
        }

        //最低VS门限
        if (team.TeamRequire > vspoint)
        {
            reason = 5;
            return false;
        }

        return true;
    }
    #endregion

    #region "Misc"
    public void ResetTeam()
    {
        // Leaves updateTime and UserProfile.inst.TeamId unchanged. IsInTeam still reports false
        // because the snapshot is gone.
        myTeam = null;
        AVChatManager.inst.RefreshTeamDisplayMsg();
    }

    #endregion
}
