/*
 * Fills the other-team detail page from messages. Awake creates the model, makes it the View's
 * context and subscribes to two Messenger events, and OnDestroy removes the same two listeners.
 * UpdateOtherTeamInfoPage copies a SearchTeam into the model. It then groups the members by title,
 * sorts each group by HonorValue from high to low, joins the groups from commanders down to
 * teammates, and builds rows with alternating backgrounds. ShowOtherTeamPopupButtonPanel moves the
 * popup sprite and passes a member id to the popup page.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using EZData;
using Dravinix;

public class OtherTeamInfoPageLogic : CommonPage
{
    public GameObject PopupSprite;
    public OtherTeamPopupButtonsPage otherTeamPopupButtonsPage;

    /// <summary>
    /// Created in Awake; InitPage and the message handlers rely on Awake having run first.
    /// </summary>
    private OtherTeamInfoModel teamInfoModel;

    void Awake()
    {
        teamInfoModel = new OtherTeamInfoModel();
        View.SetContext(teamInfoModel);
        
        Messenger<SearchTeam>.AddListener("UpdateOtherTeamInfoPage", UpdateOtherTeamInfoPage);
        Messenger<Vector3, int>.AddListener("ShowOtherTeamPopupButtonPanel", ShowOtherTeamPopupButtonPanel);
    }
    

    void UpdateOtherTeamInfoPage(SearchTeam item)
    {
        Debug.Log("UpdateOtherTeamInfoPage :" + item);
        
        teamInfoModel.Team = item;

        teamInfoModel.TeamId = item.TeamId;
        teamInfoModel.TeamName = item.TeamName;
        teamInfoModel.TeamDesc = item.TeamDesc;
        // The tag is shown with a "#" prefix.
        teamInfoModel.TeamTag = "#" + item.TeamTag;
        teamInfoModel.TeamType = UIDataUtils.GetTeamType((int)item.TeamType);
        teamInfoModel.TeamAvatar = item.TeamAvatar;
        teamInfoModel.TeamMemberCount = item.TeamMemberCount;
        teamInfoModel.TeamPoint = item.TeamPoint;
        
        
        // Clearing first stops a second update from stacking its rows under the old ones.
        teamInfoModel.TeamMemberList.Clear();

        // Join is hidden while the local user is in any team.
        teamInfoModel.JoinButtonVisible = !Singleton<TeamManager>.inst.IsInTeam;

        // Each map goes from member id, a key of TeamMembers, to that member's HonorValue.
        Dictionary<int, int> commanders = new Dictionary<int, int>();
        Dictionary<int, int> deputyCommanders = new Dictionary<int, int>();
        Dictionary<int, int> officers = new Dictionary<int, int>();
        Dictionary<int, int> teamMates = new Dictionary<int, int>();

        // A member whose title is none of the four checked here gets no row.
        foreach (var teamMember in item.TeamMembers)
        {
            if (teamMember.Value.TeamTitle == Dravinix.TeamTitleEnum.TITLE_COMMANDER)
            {
                commanders.Add(teamMember.Key, teamMember.Value.HonorValue);
            }
            else if (teamMember.Value.TeamTitle == Dravinix.TeamTitleEnum.TITLE_DEPUTYCOMMANDER)
            {
                deputyCommanders.Add(teamMember.Key, teamMember.Value.HonorValue);
            }
            else if (teamMember.Value.TeamTitle == Dravinix.TeamTitleEnum.TITLE_OFFICER)
            {
                officers.Add(teamMember.Key, teamMember.Value.HonorValue);
            }
            else if (teamMember.Value.TeamTitle == Dravinix.TeamTitleEnum.TITLE_TEAMMATE)
            {
                teamMates.Add(teamMember.Key, teamMember.Value.HonorValue);
            }
        }

        // Final row order: commanders, then deputies, officers and teammates, with higher
        // HonorValue first inside each group.
        List<int> memberList = new List<int>();
        memberList.AddRange(DictionarySort(commanders));
        memberList.AddRange(DictionarySort(deputyCommanders));
        memberList.AddRange(DictionarySort(officers));
        memberList.AddRange(DictionarySort(teamMates));

        Color bkgColorA = new Color(1, 1, 1, 0.1f);
        Color bkgColorB = new Color(1, 1, 1, 1);

        // The swap keeps the last row opaque. With 3 rows there is no swap, giving opaque, faint,
        // opaque. With 4 rows the colours swap, giving faint, opaque, faint, opaque.
        if (memberList.Count % 2 == 0)
        {
            Color t = bkgColorA;
            bkgColorA = bkgColorB;
            bkgColorB = t;
        }

        for (int i = 0; i < memberList.Count; ++i)
        {
            // Each id came from TeamMembers' own keys, so this lookup finds the member.
            var member = item.TeamMembers[memberList[i]];
            TeamMemberItem tmpItem = new TeamMemberItem();
            tmpItem.id = memberList[i];
            tmpItem.IsOtherTeam = true;
            tmpItem.UserAlias = member.UserAlias;
            tmpItem.Level = member.Level;
            tmpItem.VSPoint = member.HonorValue;
            tmpItem.TeamTitle = UIDataUtils.GetTeamTitle((int)member.TeamTitle);
            tmpItem.BKGColor = i % 2 == 0 ? bkgColorB : bkgColorA;
            teamInfoModel.TeamMemberList.Add(tmpItem);
        }
        
    }

    /// <summary>
    /// Returns the dictionary's keys ordered by value from high to low, and an empty list for an
    /// empty dictionary. List.Sort is not stable, so keys with equal values can come out in any
    /// order.
    /// </summary>
    private List<int> DictionarySort(Dictionary<int, int> dic)
    {
        List<int> res = new List<int>();
        if (dic.Count > 0)
        {
            Comparison<KeyValuePair<int,int>> comparison = (s1,s2)=>
            {
                // s2 is compared to s1 to sort high to low: {5:100, 7:300} gives [7, 5].
                return s2.Value.CompareTo(s1.Value);
            };

            List<KeyValuePair<int,int>> l = new List<KeyValuePair<int, int>>(dic);
            l.Sort(comparison);

            for (int i = 0; i < l.Count; ++i)
            {
                res.Add(l[i].Key);
            }

            return res;
        }
        return res;
    }

    public void ShowOtherTeamPopupButtonPanel(Vector3 pos,int id)
    {
        // Only x and y come from the sender; z is set to 0 before the sprite is placed.
        pos.z = 0;
        PopupSprite.transform.position = pos;
        otherTeamPopupButtonsPage.Init(id);
    }

    public override void InitPage()
    {
        // Only the title is set here; the team fields come from the update message.
        teamInfoModel.Title = LanguageManager.inst.GetValue("OtherTeamInfoTitle");
    }

    void OnDestroy()
    {
        // These must match the Awake subscriptions so that a destroyed page receives no more
        // messages.
        Messenger<SearchTeam>.RemoveListener("UpdateOtherTeamInfoPage", UpdateOtherTeamInfoPage);
        Messenger<Vector3, int>.RemoveListener("ShowOtherTeamPopupButtonPanel", ShowOtherTeamPopupButtonPanel);

    }
}
