/*
 * Caches team member profiles by id and shows them. ShowTeamMemberInfo uses a cached profile while
 * it is still fresh, and otherwise asks the server for it. UpdateTeamMemberInfo takes a response
 * dictionary, copies matching keys into the profile by reflection, stamps it with the server time,
 * and shows the page. UpdateTeamMemberTagAndAvatar only seeds or patches the avatar and tag, and
 * leaves the timestamp alone.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using System.Reflection;

public class TeamMemberInfoPool : Singleton<TeamMemberInfoPool>
{
    /// <summary>
    /// Freshness window in TimeManager.ServerTime units: a profile updated at 1000 is reused until
    /// ServerTime reaches 1300.
    /// </summary>
    public const int updateInterval = 300;
    Dictionary<int, TeamMemberProfile> TeamMembersPool = new Dictionary<int, TeamMemberProfile>();

    public void ShowTeamMemberInfo(int id)
    {
        if (TeamMembersPool.ContainsKey(id))
        {
            var profile = TeamMembersPool[id];
            Debug.Log(profile.UpdateTime + updateInterval);
            Debug.Log(TimeManager.Inst.ServerTime);
            if (profile.UpdateTime + updateInterval > TimeManager.Inst.ServerTime)
            {

                MonoSingleton<PageController>.inst.ShowTeamMemberProfilePage();
                Messenger<TeamMemberProfile>.Broadcast("UpdateTeamMemberProfile", profile);

                return;
            }
        }

        // A missing or stale profile falls through to a server request.
        MonoSingleton<Client>.inst.Request("GetTeamMemberInfo", new object[] { id });
    }

    public void UpdateTeamMemberInfo(object obj)
    {
        var resp = obj as Dictionary<string, object>;
        if (resp != null && resp.ContainsKey("id"))
        {
            TeamMemberProfile profile;
            // The id is parsed from its string form, so both numeric and string ids are accepted.
            int id = int.Parse(resp["id"].ToString());
            if (TeamMembersPool.ContainsKey(id))
                profile = TeamMembersPool[id];
            else
            {
                profile = new TeamMemberProfile();
                TeamMembersPool.Add(id, profile);
                // New profiles start with a random avatar from 1 to 41 (the int Range upper bound
                // is exclusive) and an encoded tag; matching response fields below overwrite them.
                profile.UserAvatar = UnityEngine.Random.Range(1, 42).ToString();
                profile.PlayerTag = PlayerTagManager.Encode(id);
            }

            // Every public property whose name matches a response key is converted with
            // Utils.ReadType and set; keys with no matching property are ignored.
            var properties = profile.GetType().GetProperties();
            foreach (var pInfo in properties)
            {
                if (resp.ContainsKey(pInfo.Name))
                    pInfo.SetValue(profile, Utils.ReadType(resp[pInfo.Name], pInfo.PropertyType), null);
            }

            profile.UpdateTime = TimeManager.Inst.ServerTime;
            Debug.Log(profile.UpdateTime);

            MonoSingleton<PageController>.inst.ShowTeamMemberProfilePage();
            Messenger<TeamMemberProfile>.Broadcast("UpdateTeamMemberProfile", profile);
        }
    }

    public void UpdateTeamMemberTagAndAvatar(int id, string avatar, string tag)
    {
        TeamMemberProfile info = null;
        if (TeamMembersPool.ContainsKey(id))
            info = TeamMembersPool[id];
        else
        {
            info = new TeamMemberProfile();
            TeamMembersPool.Add(id, info);
        }

        // Only non-empty values overwrite, so passing null or "" keeps the current avatar or tag.
        if (!string.IsNullOrEmpty(avatar))
            info.UserAvatar = avatar;

        if (!string.IsNullOrEmpty(tag))
            info.PlayerTag = tag;
    }
}
