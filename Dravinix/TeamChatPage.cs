/*
 * Team chat page that lists pending join requests above the text messages, reusing pooled item
 * objects for both kinds. Awake binds a new TeamChatModel to the view and subscribes to three
 * Messenger events, which OnDestroy removes. The team-update and toggle events both call
 * UpdatePage(true). MakeMessageList fills the request items first and the text items second, then
 * hides leftover pooled items of each kind, and finally clears the team unread count.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using MyDebug;
using UnityEngine.UI;
using Dravinix;
public class TeamChatPage : ChatPage
{
    TeamChatModel model;

    public List<UITeamRequestMsgItem> msgRequestItems = new List<UITeamRequestMsgItem>();

    public List<UITeamVersusMsgItem> msgVersusItems = new List<UITeamVersusMsgItem>();

    public GameObject chatRequestItemPrefab;
    public GameObject chatVersusItemPrefab;

    /// <summary>
    /// When true, MakeMessageList fills only the first request item. ToggleMoreRequest flips the
    /// flag.
    /// </summary>
    public bool IsInRequestLessView = false;

    public override void Awake()
    {
        base.Awake();

        this.model = new TeamChatModel();
        View.SetContext(this.model);

        Messenger<int, bool>.AddListener("UpdateTeamMsg", UpdateMsg);
        Messenger.AddListener("UpdateTeam", UpdateTeam);
        Messenger.AddListener("ToggleMoreRequest", ToggleMoreRequest);

        model.InBattleRoom = false;
        model.CancelEnable = true;
    }
    public override void OnDestroy()
    {
        base.OnDestroy();
        Messenger<int, bool>.RemoveListener("UpdateTeamMsg", UpdateMsg);
        Messenger.RemoveListener("UpdateTeam", UpdateTeam);
        Messenger.RemoveListener("ToggleMoreRequest", ToggleMoreRequest);
    }

    public override void OnBringIn(Hashtable data)
    {
        base.OnBringIn(data);
        model.TeamAvatar = Singleton<TeamManager>.inst.TeamAvatar;
    }

    void UpdateTeam()
    {
        UpdatePage(true);
    }

    public void ToggleMoreRequest()
    {
        IsInRequestLessView = ! IsInRequestLessView;
        UpdatePage(true);
    }

    public override void OnSubmit()
    {
        model.SendMsg();
    }

    public override void MakeMessageList()
    {
        MyDebug.Debug.Log("MakeMessageList : teamChatTable");
        int index = 0;
        int request = 0;
        // Each pass reads by request rather than i; both start at 0 and advance together, so they
        // always match.
        for (int i = 0; i < MonoBehaviourSingleton<AVChatMessageHandler>.inst.DisplayTeamRequestMessages.Count; i++)
        {
            DisplayTeamRequestMsg message = MonoBehaviourSingleton<AVChatMessageHandler>.inst.DisplayTeamRequestMessages[request];
            UITeamRequestMsgItem item = GetRequestMsgItem(request);
            item.UpdateParams(message);

            item.SenderVSPoint = message.medal;

            // Only officer rank and above get the accept and refuse buttons; this depends on
            // how the TeamTitleEnum enum is ordered.
            if (Singleton<TeamManager>.inst.TeamTitle >= TeamTitleEnum.TITLE_OFFICER)
            {
                item.ButtonVisible = true;
            }
            else
            {
                item.ButtonVisible = false;
            }
            // index keeps counting across both loops. With 2 requests, the first text message gets
            // colour index 2.
            item.BKGColor = UIDataUtils.GetTeamItemColor(index);

            item.ChatItemType = 1;

            item.SetRequestIndex(
                request, 
                MonoBehaviourSingleton<AVChatMessageHandler>.inst.DisplayTeamRequestMessages.Count,
                IsInRequestLessView);

            // Request 0 is named "-1000000" and request 1 is named "-999999". Text items start at
            // "1000000", so the two kinds never share a name.
            item.gameObject.name = (request - 1000000).ToString();

            request++;
            index++;

            // In the compact view the loop stops after one item, so only request 0 is filled.
            // SetRequestIndex has already received the full count, so it can still show the
            // toggle.
            if(IsInRequestLessView)
            {
                break;
            }
        }

        // Continues from where filling stopped and hides the pooled request items that were not
        // used this time.
        for (; request < msgRequestItems.Count; request ++)
        {
            NGUITools.SetActive(msgRequestItems[request].gameObject, false);

        }

        // At most maxShowMsgCount messages are handled, starting from index 0.
        textMsgCount = MonoBehaviourSingleton<AVChatMessageHandler>.inst.DisplayTeamTextMessages.Count;

        int i_Text = 0;
        for (; i_Text < textMsgCount; i_Text++)
        {
            if(i_Text >= maxShowMsgCount)
            {
                break;
            }

            DisplayTextMsg message = MonoBehaviourSingleton<AVChatMessageHandler>.inst.DisplayTeamTextMessages[i_Text];

            // Blocked senders are matched by numeric id, so a senderId that is not numeric makes
            // int.Parse throw and ends the rebuild.
            if( MonoSingleton<ReportManager>.inst.blockList.Contains( int.Parse(message.senderId) ) )
            {
                // A skipped message hides its pooled item, if one exists, so no old content shows.
                if (i_Text < msgItems.Count)
                {
                    NGUITools.SetActive(msgItems[i_Text].gameObject, false);
                }
                continue;
            }

            // Item slots follow message positions rather than the number shown, so a blocked
            // message leaves its own slot hidden.
            UITeamChatMsgItem item = GetChatMsgItem<UITeamChatMsgItem>(i_Text);
            
            item.UpdateParams(message);

            item.SenderTitle = UIDataUtils.GetTeamTitle(message.teamTitle);

            item.ChatItemType = 0;

            item.BKGColor = UIDataUtils.GetTeamItemColor(index);

            item.gameObject.name = (i_Text + 1000000).ToString();

            // The local player's messages get a green name. The check compares ids as strings.
            if (item.SenderId == UserProfile.inst.id.ToString())
            {
                item.NameColor = Color.green;
            }
            else
            {
                item.NameColor = Color.white;
            }

            index++;
        }

        // Hides the pooled text items past the last position handled, including those beyond the
        // maxShowMsgCount cap.
        for (; i_Text < msgItems.Count; i_Text++)
        {
            NGUITools.SetActive(msgItems[i_Text].gameObject, false);
        }


        // Runs after every rebuild, so each refresh of the page counts the team messages as read.
        MonoBehaviourSingleton<AVChatMessageHandler>.inst.ClearTeamUnreadMessage();
    }

    /// <summary>
    /// Returns the pooled item at index after reactivating it, or instantiates a new one under the
    /// table and appends it. Callers ask for indices in order 0, 1, 2, and so on, so an appended
    /// item lands at the requested index.
    /// </summary>
    UITeamRequestMsgItem GetRequestMsgItem(int index)
    {   
        UITeamRequestMsgItem item;
        if(msgRequestItems.Count > index)
        {
            item = msgRequestItems[index];
            NGUITools.SetActive (item.gameObject, true);
        }
        else
        {
            GameObject itemObj = (GameObject)GameObject.Instantiate (chatRequestItemPrefab);
            itemObj.transform.parent = table.transform;
            itemObj.transform.position = Vector3.up * 5000;
            itemObj.transform.localScale = Vector3.one;

            item = itemObj.GetComponent<UITeamRequestMsgItem>();
            msgRequestItems.Add(item);
        }
        return item;
    }

    /// <summary>
    /// Uses the same pooling as GetRequestMsgItem, but with the versus prefab and the versus list.
    /// </summary>
    UITeamVersusMsgItem GetVersusMsgItem(int index)
    {   
        UITeamVersusMsgItem item;
        if(msgVersusItems.Count > index)
        {
            item = msgVersusItems[index];
            NGUITools.SetActive (item.gameObject, true);
        }
        else
        {
            GameObject itemObj = (GameObject)GameObject.Instantiate (chatVersusItemPrefab);
            itemObj.transform.parent = table.transform;
            itemObj.transform.position = Vector3.up * 5000;
            itemObj.transform.localScale = Vector3.one;

            item = itemObj.GetComponent<UITeamVersusMsgItem>();
            msgVersusItems.Add(item);
        }
        return item;
    }
}
