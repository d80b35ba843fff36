/*
 * Keeps a client-side copy of one team's state, built from server dictionaries. LoadProfile takes
 * the "Team" entry and passes it to LoadTeam, using server time in milliseconds as the sequence
 * number. LoadTeam drops snapshots older than the stored SN, then overwrites only the fields whose
 * keys are present, so a partial update leaves the other fields as they were. The query methods
 * read the member, pending, blacklist and gift collections, which stay null until a load supplies
 * them, and each method checks for that null before use.
 */
namespace Dravinix
{
    using MiniJSON;
    using System;
    using System.Collections.Generic;
    using UnityEngine;
    using XLua;

    [Hotfix]
    public class TeamProfile
    {
        public const int TEAMID_NULL = 0;
        public int id;
        public string TeamName;
        public string TeamTag;
        public string TeamAvatar;
        public TeamTypeEnum TeamType;
        public int TeamRequire;
        public int TeamCount;
        public int TotalHonorValue;
        public int TeamRank;
        public string TeamDesc;
        public Dictionary<int, PendingData> PendingList;
        public Dictionary<int, TeamMember> TeamMembers;
        public Dictionary<int, long> BlackList;
        public string TeamConvId;
        public List<TeamGift> TeamGifts;
        public long SN;
        public int TeamMemberCount;

        /// <summary>
        /// Takes the player's team from the "Team" entry of a server reply, ordered by server time.
        /// </summary>
        public void LoadProfile(Dictionary<string, object> dict)
        {
            if (dict.ContainsKey("Team"))
                LoadTeam(dict["Team"] as Dictionary<string, object>, (long)TimeManager.Inst.ServerTime_MS);
        }

        /// <summary>
        /// Staleness rule: a positive sn at or below SN is ignored, so with SN=1000 both 900 and
        /// 1000 are dropped. A zero or negative sn is always applied and stored, which lowers SN so
        /// that any later positive sn passes.
        /// </summary>
        public void LoadTeam(Dictionary<string, object> dict, long sn)
        {
            if ((sn > 0) && (sn <= this.SN))
            {
                UnityEngine.Debug.LogFormat("下发的战队数据SN({0})比本地的SN{1}小,忽略", new object[] { sn, this.SN });
            }
            else
            {
                // SN advances even when dict is null, so a null snapshot still blocks older ones.
                this.SN = sn;
                if (dict != null)
                {
                    if (dict.ContainsKey("id"))
                    {
                        this.id = Convert.ToInt32(dict["id"]);
                    }
                    if (dict.ContainsKey("TN"))
                    {
                        this.TeamName = dict["TN"].ToString();
                    }
                    if (dict.ContainsKey("TAG"))
                    {
                        this.TeamTag = dict["TAG"].ToString();
                    }
                    if (dict.ContainsKey("TA"))
                    {
                        this.TeamAvatar = dict["TA"].ToString();
                    }
                    if (dict.ContainsKey("TT"))
                    {
                        this.TeamType = (TeamTypeEnum) Convert.ToInt32(dict["TT"]);
                    }
                    if (dict.ContainsKey("HV"))
                    {
                        this.TotalHonorValue = Convert.ToInt32(dict["HV"]);
                    }
                    if (dict.ContainsKey("TR"))
                    {
                        this.TeamRequire = Convert.ToInt32(dict["TR"]);
                    }
                    if (dict.ContainsKey("TC"))
                    {
                        this.TeamCount = Convert.ToInt32(dict["TC"]);
                    }
                    if (dict.ContainsKey("TD"))
                    {
                        this.TeamDesc = dict["TD"].ToString();
                    }
                    // "BL" holds a JSON string that is parsed a second time. The list is rebuilt
                    // from scratch, so a value that fails to parse leaves it empty rather than
                    // unchanged. Each value is an expiry time that InBlackList compares with
                    // ServerTimestamp.
                    if (dict.ContainsKey("BL"))
                    {
                        this.BlackList = new Dictionary<int, long>();
                        string json = dict["BL"].ToString();
                        Dictionary<string, object> dictionary = Json.Deserialize(json) as Dictionary<string, object>;
                        if (dictionary != null)
                        {
                            foreach (KeyValuePair<string, object> pair in dictionary)
                            {
                                this.BlackList.Add(Convert.ToInt32(pair.Key), Convert.ToInt64(pair.Value));
                            }
                        }
                    }
                    // "PL" is also a nested JSON string. Each entry must carry name, time, medal,
                    // avatar and level, or the indexer throws. The "level" value is stored in exp.
                    if (dict.ContainsKey("PL"))
                    {
                        this.PendingList = new Dictionary<int, PendingData>();
                        string s = dict["PL"].ToString();
                        Dictionary<string, object> dictionary3 = Json.Deserialize(s) as Dictionary<string, object>;
                        if (dictionary3 != null)
                        {
                            foreach (KeyValuePair<string, object> pair2 in dictionary3)
                            {
                                int item = int.Parse(pair2.Key);
                                Dictionary<string, object> dictionary5 = pair2.Value as Dictionary<string, object>;
                                if (dictionary5 != null)
                                {
                                    PendingData data = new PendingData {
                                        id = item,
                                        name = dictionary5["name"].ToString(),
                                        time = Convert.ToInt64(dictionary5["time"]),
                                        medal = Convert.ToInt32(dictionary5["medal"]),
                                        avatar = dictionary5["avatar"].ToString(),
                                        exp = Convert.ToInt32(dictionary5["level"])
                                    };
                                    this.PendingList.Add(item, data);
                                }
                            }
                            // The mark refresh runs only when the pending JSON parsed into a
                            // dictionary, even if that dictionary is empty.
                            if (MonoSingleton<UIMark.MarkManager>.Exist())
                            {
                                MonoSingleton<UIMark.MarkManager>.Inst.RefreshMark("Team", "JoinApply");
                            }
                        }
                    }
                    if (dict.ContainsKey("TMS"))
                    {
                        // "TMS" is a real list, not a string. If it is not a list, TeamMembers
                        // keeps its earlier contents. Each member is keyed by its own "id".
                        List<object> list = dict["TMS"] as List<object>;
                        if (list != null)
                        {
                            this.TeamMembers = new Dictionary<int, TeamMember>(list.Count);
                            foreach (object obj2 in list)
                            {
                                Dictionary<string, object> dictionary6 = obj2 as Dictionary<string, object>;
                                if (dictionary6 != null)
                                {
                                    int key = Convert.ToInt32(dictionary6["id"]);
                                    TeamMember member = new TeamMember(key, dictionary6);
                                    this.TeamMembers.Add(key, member);
                                }
                            }
                        }
                    }
                    if (dict.ContainsKey("TG"))
                    {
                        // TeamGifts is reset as soon as "TG" is present, so a non-list value
                        // clears the gifts.
                        this.TeamGifts = new List<TeamGift>();
                        List<object> list2 = dict["TG"] as List<object>;
                        if (list2 != null)
                        {
                            foreach (object obj3 in list2)
                            {
                                TeamGift item = TeamGift.Load(obj3 as Dictionary<string, object>);
                                if (item != null)
                                {
                                    this.TeamGifts.Add(item);
                                }
                            }
                        }
                        if (this.TeamGifts.Count > 1)
                        {
                            // Gifts are handed to Sort.QuikSort with a less-than on Time. A single
                            // gift needs no sort.
                            Sort.QuikSort(this.TeamGifts, (left, right) => left.Time < right.Time);
                        }
                    }
                    if (dict.ContainsKey("TRK"))
                    {
                        this.TeamRank = Convert.ToInt32(dict["TRK"]);
                    }
                    else
                    {
                        // Unlike the other fields, a missing "TRK" resets TeamRank to -1 instead
                        // of keeping the old rank.
                        this.TeamRank = -1;
                    }
                    if (dict.ContainsKey("CID"))
                    {
                        // A null "CID" value clears TeamConvId instead of throwing from ToString.
                        this.TeamConvId = (dict["CID"] != null) ? dict["CID"].ToString() : null;
                    }
                    // The loaded member count takes priority over "TMC". This may be a member
                    // dictionary kept from an earlier load. "TMC" is used only when no members are
                    // known.
                    if ((this.TeamMembers != null) && (this.TeamMembers.Count > 0))
                    {
                        this.TeamMemberCount = this.TeamMembers.Count;
                    }
                    else if (dict.ContainsKey("TMC"))
                    {
                        this.TeamMemberCount = Convert.ToInt32(dict["TMC"]);
                    }
                }
            }
        }

        public TeamMember GetTeamMember(int memberId)
        {
            if (this.TeamMembers == null)
            {
                return null;
            }
            TeamMember member = null;
            if (this.TeamMembers.TryGetValue(memberId, out member))
            {
                return member;
            }
            return null;
        }

        /// <summary>
        /// Returns 2147483647 (int.MaxValue as a long) when the member list is missing or the id is
        /// not in it.
        /// </summary>
        public long GetJoinTime(int id)
        {
            if ((this.TeamMembers != null) && this.TeamMembers.ContainsKey(id))
            {
                return this.TeamMembers[id].JoinTeamTime;
            }
            return 0x7fffffffL;
        }

        /// <summary>
        /// Only the commander and deputy commander titles may edit. Non-members get TITLE_NULL and
        /// are refused.
        /// </summary>
        public bool CanEditTeam(int id)
        {
            TeamTitleEnum teamTitle = this.GetTeamTitle(id);
            return ((teamTitle == TeamTitleEnum.TITLE_COMMANDER) || (teamTitle == TeamTitleEnum.TITLE_DEPUTYCOMMANDER));
        }

        public TeamTitleEnum GetTeamTitle(int id)
        {
            if ((this.TeamMembers != null) && this.TeamMembers.ContainsKey(id))
            {
                return this.TeamMembers[id].TeamTitle;
            }
            return TeamTitleEnum.TITLE_NULL;
        }

        /// <summary>
        /// Counts gifts the current user can still claim: gifts not sent by that user, with
        /// LeftCount above zero, where the user's id is not already in ReceiveInfo.
        /// </summary>
        public int GetCanReceiveTeamGiftCount()
        {
            int num = 0;
            if (this.TeamGifts != null)
            {
                foreach (TeamGift gift in this.TeamGifts)
                {
                    if (((gift.TycoonId != Singleton<UserProfile>.Inst.id) && (gift.LeftCount > 0)) && !gift.ReceiveInfo.Contains(Singleton<UserProfile>.Inst.id))
                    {
                        num++;
                    }
                }
            }
            return num;
        }

        /// <summary>
        /// Compares the loaded members with the "TC" capacity. For example, 30 members against a
        /// TeamCount of 30 is full. With no member dictionary it reports not full.
        /// </summary>
        public bool IsFull
        {
            get
            {
                return ((this.TeamMembers != null) && (this.TeamMembers.Count >= this.TeamCount));
            }
        }

        public bool InPendingList(int id)
        {
            return ((this.PendingList != null) && this.PendingList.ContainsKey(id));
        }

        public bool InBlackList(int id)
        {
            long num;
            return this.InBlackList(id, out num);
        }

        /// <summary>
        /// leftTime is expiry minus ServerTimestamp. With an expiry of 1000 and a time of 900, it
        /// gives 100 and true. At a time of 1200 it gives -200 and false, so an expired entry
        /// reports a negative time. An unknown id leaves leftTime at 0.
        /// </summary>
        public bool InBlackList(int id, out long leftTime)
        {
            leftTime = 0L;
            if ((this.BlackList != null) && this.BlackList.ContainsKey(id))
            {
                leftTime = this.BlackList[id] - (long) MonoSingleton<TimeManager>.Inst.ServerTimestamp;
                if (leftTime > 0L)
                {
                    return true;
                }
            }
            return false;
        }

        public bool InTeam(int id)
        {
            return ((this.TeamMembers != null) && this.TeamMembers.ContainsKey(id));
        }

        /// <summary>
        /// Serializes only TeamMembers, not the other team fields.
        /// </summary>
        public override string ToString()
        {
            return ("战队成员: " + Json.Serialize(this.TeamMembers));
        }
    }
}
