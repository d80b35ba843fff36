/*
 * Global chat page that binds a GlobalChatModel to the view and refreshes when "UpdateGlobalMsg"
 * is raised. OnSubmit checks that the user is not forbidden, that the input is not empty and that
 * a minimum interval has passed before the model sends. MakeMessageList fills pooled rows from the
 * handler's global messages, skipping blocked senders and messages tagged with another server
 * region. It then hides leftover rows, colors three trailing tip items to continue the row
 * sequence, and clears the global unread count.
 */
using System;
using EZData;
using UnityEngine;

public class GlobalChatPage : ChatPage
{
    private GlobalChatModel model;

    public UIGlobalChatMsgItem systemTip;
    public UIGlobalChatMsgItem chatTip1;
    public UIGlobalChatMsgItem chatTip2;
    private float lastGlobalChatTime = 0;
    public ChatPopupButtonsPage chatPopupButtonsPage;

    public override void Awake()
    {
        base.Awake();
        model = new GlobalChatModel();
        View.SetContext(this.model);
        // Registered from Awake to OnDestroy, so it also fires while the page is inactive;
        // UpdatePage then skips the build but leaves refreshMessage set for OnBringIn.
        Messenger<int, bool>.AddListener("UpdateGlobalMsg", UpdateMsg);

	    this.input.characterLimit = DataMgrSingleton<GameEtcCfgMgr>.Inst.GlobalChatMaxCount;
    }

    public override void OnDestroy()
    {
        base.OnDestroy();
        Messenger<int, bool>.RemoveListener("UpdateGlobalMsg", UpdateMsg);
    }

    public override void OnSubmit()
    {
        if (MonoSingleton<AVChatManager>.inst.Forbiddened()){
            return;
        }

        if (string.IsNullOrEmpty(model.InputMsg))
			return;
        // If the interval is 10 and the last send was at 100 seconds, a send at 105 is rejected
        // because 110 > 105. Because the last send time starts at 0, sends in the first interval
        // after startup are rejected too.
        if (lastGlobalChatTime + DataMgrSingleton<GameEtcCfgMgr>.Inst.GlobalChatInterval > Time.realtimeSinceStartup)
        {
            #region CN_WORDS
            ConfirmDialogPage.Show("Tip", "messageTooOften", "Ok", null, false, null);
            #endregion
            return;
        }
        // The time is recorded before sending, so it is stamped even if the model's send does
        // nothing.
        lastGlobalChatTime = Time.realtimeSinceStartup;
        model.SendMsg();
    }
    
    public override void MakeMessageList()
    {
        MyDebug.Debug.Log("MakeMessageList : globalTable");
        int index = 0;
        int curTextMsgCount = 0;
        this.textMsgCount = MonoBehaviourSingleton<AVChatMessageHandler>.inst.DisplayGlobalTextMessages.Count;
        MyDebug.Debug.Log("globaltextMsgCount : " + textMsgCount);
        for (int i = 0; i < textMsgCount; i++)
        {
            // The cap counts source indexes, not visible rows, so skipped messages still use up
            // part of maxShowMsgCount.
            if(i >= this.maxShowMsgCount){
                break;
            }
            var msg = MonoBehaviourSingleton<AVChatMessageHandler>.inst.DisplayGlobalTextMessages[i];
            // Skipped messages use no row index; senderId must parse as an int or this throws.
            if (MonoSingleton<ReportManager>.inst.blockList.Contains(int.Parse(msg.senderId)))
            {
                continue;
            }
            // Messages with no server value are shown whatever the current region is.
            if (string.IsNullOrEmpty(msg.server) == false && msg.server != ServerSettings.FindRegionOfServerAddress(MonoSingleton<PhotonMatchingManager>.inst.ServerAddress).ToString())
            {
                continue;
            }
            var item = this.GetChatMsgItem<UIGlobalChatMsgItem>(index);
            item.SenderAlias = msg.senderAlias;
            item.SenderAvatar = UIDataUtils.GetAvatarSprite(int.Parse(msg.senderAvatar));
            item.SenderId = msg.senderId;
            item.Msg = msg.msg;
            item.teamId = msg.teamId;
            item.scrollView = this.scrollView;
            item.InTeam = msg.inTeam;
            item.TeamName = msg.teamName;
            item.TeamAvatar = msg.teamAvatar;
            // Colors follow the visible row index, so the alternation stays even when messages are
            // skipped.
            item.BKGColor = UIDataUtils.GetTeamItemColor(index);
            //如果是自己的消息 昵称为绿色
            if (item.SenderId == UserProfile.inst.id.ToString())
            {
                item.NameColor = Color.green;
            }
            else
            {
                item.NameColor = Color.white;
            }
            index++;
            curTextMsgCount++;
        }
        // Pooled rows left over from a longer earlier build are hidden, not destroyed.
        for (; index < msgItems.Count; index++)
        {
            NGUITools.SetActive(msgItems[index].gameObject, false);
        }

        // curTextMsgCount equals the number of rows shown, so the tips continue the same color
        // sequence after the last row.
        this.systemTip.BKGColor = UIDataUtils.GetTeamItemColor(curTextMsgCount);
        this.chatTip1.BKGColor = UIDataUtils.GetTeamItemColor(curTextMsgCount + 1);
        this.chatTip2.BKGColor = UIDataUtils.GetTeamItemColor(curTextMsgCount + 2);
        // Unread messages are cleared only after a build has actually run.
        MonoBehaviourSingleton<AVChatMessageHandler>.inst.ClearGlobalUnreadMessage();
    }

    private void ShowChatPopupButtonPanel(Vector3 pos, int id, int teamId, string alias)
    {
        // Only x and y of the incoming position are kept for the popup anchor.
        pos.z = 0;
        this.chatPopupButtonsPage.Init(id, teamId, alias, this.pageName, 0);
        this.chatPopupButtonsPage.anchor.transform.position = pos;
    }

    private void Update(){
        this.OnUpdate();
        // The model's flag is copied every frame so bound view elements follow the manager.
        this.model.ChatEnable = MonoSingleton<AVChatManager>.inst.ChatEnable;
    }

    private void OnEnable()
    {
        Messenger<Vector3, int, int, string>.AddListener("ShowChatPopupButtonPanel", ShowChatPopupButtonPanel);
    }
    private void OnDisable()
    {
        Messenger<Vector3, int, int, string>.RemoveListener("ShowChatPopupButtonPanel", ShowChatPopupButtonPanel);
    }
}
