/*
 * Implements the team chat page on top of Chat_Message. OnCreate reads the send interval from
 * config and subscribes UpdateMsg to "UpdateTeamMsg"; OnDestroy removes that subscription. On
 * bring-in the page asks the team handler for history since the user joined the team and marks
 * messages read. OnTapSend checks the connection, the rate limit and the input, then sends the
 * filtered text with the user's and team's profile. UpdateRealyMsg turns the handler's list into
 * list items: sent team chat messages from non-blacklisted senders become left or right bubbles,
 * and any other entry becomes a centered fixed-size row.
 */
using System;
using UnityEngine;

namespace VelviVo
{
    using Dravinix;
    public class Chat_TeamPage : Chat_Message
    {
        /// <summary>
        /// 5 seconds until OnCreate reads TeamChatTimeLimit, which also falls back to 5.
        /// </summary>
        private float _chatInterval = 5;
        /// <summary>
        /// Padding added to the measured text size to get a bubble's size. For example, text
        /// measured at 300x40 gives an item of 471x127.
        /// </summary>
        public Vector2 SizeAdd = new Vector2(171, 87);

        protected override float ChatInterval
        {
            get { return _chatInterval; }
        }

        public override void OnCreate()
        {
            base.OnCreate();
            _chatInterval = CfgDataCollection.GetMiscCfgData().Get("TeamChatTimeLimit", 5f);
            Messenger.AddListener("UpdateTeamMsg", UpdateMsg);
        }

        public override void OnBringIn()
        {
            if (ScrollRect != null)
            {
                // A vertical normalized position of 0 is the bottom of a ScrollRect, so the newest
                // messages show.
                ScrollRect.verticalNormalizedPosition = 0;
            }
            // The join time is a count of seconds added to UNIX_START to get the DateTime passed
            // with the team conversation id.
            MonoSingleton<MessageHandler>.Inst.TeamMessageHandler.GetHistoryMessage(ProfileMgr.TeamProfile.TeamConvId,
                TimeManager.UNIX_START.AddSeconds(ProfileMgr.TeamProfile.GetJoinTime(Singleton<UserProfile>.Inst.id)));
            MonoSingleton<MessageHandler>.Inst.TeamMessageHandler.ReadMsg();
        }

        public void OnTapSend()
        {
            // The checks run in this order: online, rate limit, then a non-empty message. Each
            // failure shows a tip and returns before anything is sent.
            if (!Online)
            {
                MonoSingleton<TipsMar>.Inst.Create("OfflineTip");
                return;
            }
            if (!CanSend)
            {
                MonoSingleton<TipsMar>.Inst.Create("messageTooOften", TipsType.Warning);
                return;
            }
            if (String.IsNullOrEmpty(Message))
            {
                MonoSingleton<TipsMar>.Inst.Create("MessageIsNull");
                return;
            }
            MonoSingleton<MessageHandler>.Inst.SendTeamChatMsg
                (
                    InputFilter.Filter(Message, ChatWordLimit),
                    Singleton<UserProfile>.Inst.id,
                    Singleton<UserProfile>.Inst.UserAlias,
                    Singleton<UserProfile>.Inst.UserAvatar,
                    ProfileMgr.TeamProfile.TeamName,
                    ProfileMgr.TeamProfile.TeamAvatar
                );

            // Increments the stored @sendTeamMsgCount counter after each send.
            int count = SGData.GetInt("@sendTeamMsgCount", 0, SGData.DataScope.Game);
            count++;
            SGData.Put("@sendTeamMsgCount", count, SGData.DataScope.Scene);

            // Clears the input and records the send time in ChatLeftTime.
            Message = string.Empty;
            ChatLeftTime = Time.realtimeSinceStartup;
        }

        public void SearchBtn()
        {
            PageMgr.ShowBasePage("Team_SearchPage");
        }

        /// <summary>
        /// index is shared with the caller and advances once per item added, so numbering continues
        /// from where the caller left it.
        /// </summary>
        protected override void UpdateRealyMsg(ref int index)
        {
            // With no message list, no items are added and messages are not marked read.
            if (MonoSingleton<MessageHandler>.Inst.TeamMessageHandler.Msgs == null)
            {
                return;
            }

            int cnt = MonoSingleton<MessageHandler>.Inst.TeamMessageHandler.Msgs.Count;
            for (int i = 0; i < cnt; i++)
            {
                var itemData = MonoSingleton<MessageHandler>.Inst.TeamMessageHandler.Msgs[i];
                var msgLog = itemData as TeamChatMessage;
                if (msgLog != null)
                {
                    if (!msgLog.Sent)
                    {
                        continue;
                    }

                    if (ProfileMgr.FriendSysProfile.IsInBlackList(msgLog.SenderId))
                    {
                        continue;
                    }

                    // Sizes are cached by text, so each distinct text is measured once by
                    // assigning it to MsgTextComponent. The width is clamped to the component's
                    // rect: a preferred width of 900 in a 600-wide rect becomes 600, and the
                    // measured height is kept.
                    if (!CachedMsgSize.ContainsKey(msgLog.TextContent))
                    {
                        MsgTextComponent.text = msgLog.TextContent;
                        var size = new Vector2(MsgTextComponent.preferredWidth, MsgTextComponent.preferredHeight);
                        if (size.x > MsgTextComponent.rectTransform.rect.size.x)
                        {
                            size.x = MsgTextComponent.rectTransform.rect.size.x;
                        }

                        CachedMsgSize.Add(msgLog.TextContent, size);
                    }

                    var alignment = ChatAlignment.Left;
                    if (msgLog.SenderId == Singleton<UserProfile>.Inst.id)
                    {
                        alignment = ChatAlignment.Right;
                    }

                    FakeChatMgr.AddFakeItem(index, alignment, CachedMsgSize[msgLog.TextContent] + SizeAdd, CachedMsgSize[msgLog.TextContent], msgLog);
                    index++;
                }
                else
                {
                    // Non-team-chat entries get a centered 1288x62 row. Their text size is
                    // MsgTextComponent's current preferred size, read without setting its text.
                    FakeChatMgr.AddFakeItem(index, ChatAlignment.Center, new Vector2(1288, 62),
                        new Vector2(MsgTextComponent.preferredWidth, MsgTextComponent.preferredHeight), itemData);
                    index++;
                }
            }

            // Messages are marked read only while the page is active in the hierarchy.
            if (this.gameObject.activeInHierarchy)
            {
                MonoSingleton<MessageHandler>.Inst.TeamMessageHandler.ReadMsg();
            }
        }

        public override void OnDismiss()
        {
            base.OnDismiss();
            // Exist() is checked first so that closing the page does not touch a BubbleManager
            // that is not there.
            if (MonoSingletonAC<BubbleManager>.Exist())
            {
                MonoSingletonAC<BubbleManager>.Inst.HideLastBubble();
            }
        }

        public override void OnDestroy()
        {
            base.OnDestroy();
            Messenger.RemoveListener("UpdateTeamMsg", UpdateMsg);
            // Cancels any Invoke calls still pending on this component.
            CancelInvoke();
        }
    }
}
