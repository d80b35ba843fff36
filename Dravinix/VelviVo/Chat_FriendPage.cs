/*
 * Drives the friend chat page: on each bring-in it loads and sorts the friend list into reusable
 * list items, then after a short delay selects the current chat target and scrolls to it.
 * Selecting an item sets mUserId and mConvId, which every other step reads: the per-friend send
 * cooldown, the message rebuild in UpdateRealyMsg and the unread marks refreshed once a second.
 * Sending moves the target to the top of the list and reselects it. Listeners added in OnCreate
 * are removed in OnDestroy, and the repeating refresh started in OnFinishBringIn is cancelled in
 * OnDismiss.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using XLua;
using UI = UIBinding;

namespace VelviVo
{
    /// <summary>
    /// 聊天-好友页面
    /// </summary>
    public class Chat_FriendPage : Chat_Message
    {
        #region Fields
        /// <summary>
        /// Backs IsHaveFriend, which OnBringIn sets to true when the friend list is empty; AutoMove
        /// runs only when it is false.
        /// </summary>
        private readonly UIBinding.BoolProperty _privateIsHaveFriendProperty = new UIBinding.BoolProperty();
        private readonly UIBinding.Property<string> _privateOnlineCountProperty = new UIBinding.Property<string>();
        private readonly UIBinding.Property<string> _privateOnlineWithProperty = new UIBinding.Property<string>();
        /// <summary>
        /// Pool of list items that DisplayFriendList reuses by index; items beyond the current
        /// friend count are hidden, not removed.
        /// </summary>
        private readonly UIBinding.Collection<FriendListItem> _privateFriendItemList = new UIBinding.Collection<FriendListItem>();

        /// <summary>
        /// 聊天联系人（当前）的ScrollRect
        /// </summary>
        public ScrollRect mFriendRect;

        /// <summary>
        /// Currently highlighted item; its convId is the conversation UpdateRealyMsg reads, and
        /// SelectFriend clears its IsSelected before highlighting the next one.
        /// </summary>
        private FriendListItem mLastItem;
        /// <summary>
        /// Sorted friend list from the last bring-in; OnTapSend reorders it in place so the friend
        /// just messaged moves to index 0.
        /// </summary>
        private List<Dravinix.PlayerFriendInfo> friends;

        /// <summary>
        /// 聊天对象Id
        /// </summary>
        private int mUserId;

        /// <summary>
        /// 聊天对象Conv
        /// </summary>
        public string mConvId;

        /// <summary>
        /// Send cooldown in seconds, replaced in OnCreate by the FriendChatTimeLimit config value,
        /// which falls back to 5 when absent.
        /// </summary>
        private float _chatInterval = 5f;

        /// <summary>
        /// Time of the last sent message keyed by friend id, so each friend has an independent
        /// cooldown.
        /// </summary>
        private Dictionary<int, float> chatLeftTimes = new Dictionary<int, float>();

        /// <summary>
        /// RealMsgList每个item大小增加值
        /// </summary>
        public Vector2 SizeAdd = new Vector2(171, 87);

        #endregion

        #region Properties


        public bool IsHaveFriend
        {
            get
            {
                return ((UIBinding.Property<bool>)this._privateIsHaveFriendProperty).GetValue();
            }
            set
            {
                ((UIBinding.Property<bool>)this._privateIsHaveFriendProperty).SetValue(value, false);
            }
        }
        public string OnlineCount
        {
            get
            {
                return this._privateOnlineCountProperty.GetValue();
            }
            set
            {
                this._privateOnlineCountProperty.SetValue(value, false);
            }
        }
        public string OnlineWith
        {
            get
            {
                return this._privateOnlineWithProperty.GetValue();
            }
            set
            {
                this._privateOnlineWithProperty.SetValue(value, false);
            }
        }
        public UI.Collection<FriendListItem> FriendItemList
        {
            get
            {
                return this._privateFriendItemList;
            }
        }
        /// <summary>
        /// Reads and writes the send timestamp of the current target mUserId; a friend never
        /// messaged yields 0.
        /// </summary>
        protected override float ChatLeftTime
        {
            get
            {
                if (!chatLeftTimes.ContainsKey(mUserId))
                {
                    return 0;
                }

                return chatLeftTimes[mUserId];
            }
            set
            {
                chatLeftTimes[mUserId] = value;
            }
        }

        protected override float ChatInterval
        {
            get
            {
                return _chatInterval;
            }
        }

        #endregion

        #region Methods

        public override void OnCreate()
        {
            base.OnCreate();

            Messenger.AddListener("UpdateFriendMsg", UpdateMsg);

            _chatInterval = Dravinix.CfgDataCollection.GetMiscCfgData().Get<float>("FriendChatTimeLimit", 5);

            FriendItemList.OnItemSelect += SelectFriend;
        }

        public override void OnBringIn()
        {
            // Param must hold an int under "id", or the unboxing cast throws; this is the friend
            // AutoMove later selects.
            mUserId = (int)Param["id"];

            friends = Dravinix.ProfileMgr.FriendSysProfile.GetFriendList();
            // Ordered by FriendLeftTime, which compares only lastLoginTime.
            Sort.QuikSort(friends, FriendLeftTime);
            // Shows "0/N" with N the total friend count, e.g. "0/12".
            OnlineCount = 0 + "/" + Dravinix.ProfileMgr.FriendSysProfile.GetFriendsCount();

            IsHaveFriend = friends.Count == 0;

            DisplayFriendList(friends);
        }

        public override void OnFinishBringIn()
        {
            // Auto-selection is deferred by half a second after the page finishes appearing.
            Dravinix.Invoker.Inst.InvokeDelayRealTime(AutoMove, 0.5f);

            // Refreshes unread marks every second from now on; CancelInvoke in OnDismiss stops it.
            InvokeRepeating("RefreshMark", 0, 1);
        }

        public override void OnDismiss()
        {
            CancelInvoke();

            if (BubbleManager.Exist())
            {
                BubbleManager.Inst.HideLastBubble();
            }

            base.OnDismiss();
        }

        private void RefreshMark()
        {
            // Only visible items are checked, since hidden pooled items still hold data from an
            // earlier, longer list.
            for (int i = 0, length = FriendItemList.Count; i < length; i++)
            {
                var FriendItem = FriendItemList.GetItem(i);
                if (FriendItem.Visible)
                {
                    // The open conversation never shows a mark; other items show one only when the
                    // friend is not blacklisted and the handler reports unread messages for its
                    // convId.
                    if (FriendItem.IsSelected)
                    {
                        FriendItem.HasUnreadMsg = false;
                    }
                    else
                    {
                        FriendItem.HasUnreadMsg = !Dravinix.ProfileMgr.FriendSysProfile.IsInBlackList(FriendItem.mUserId) &&
                                                   MessageHandler.Inst.FriendChatMessageHandler.HasUnreadMsg(FriendItem.convId);
                    }
                }
            }
        }

        private void AutoMove()
        {
            if (!IsHaveFriend)
            {
                // Falls back to index 0 when mUserId is not in the list, e.g. when the Param id
                // was 0.
                var index = CommunicatWithNow(mUserId);
                SelectFriend(FriendItemList.GetItem(index));

                // Scroll position is 1 at the top; e.g. index 2 of 10 friends gives 1 - 2/10 =
                // 0.8.
                mFriendRect.verticalNormalizedPosition = 1 - ((float)index / Dravinix.ProfileMgr.FriendSysProfile.GetFriendsCount());
            }
        }

        /// <summary>
        /// 获取正在通信的人在FriendItemList中的位置索引
        /// </summary>
        private int CommunicatWithNow(int pUserId)
        {
            for (int i = 0; i < FriendItemList.Count; i++)
            {
                if (FriendItemList.GetItem(i).mUserId == pUserId)
                {
                    return i;
                }
            }

            return 0;
        }

        public void OnTapSend()
        {
            // With the debug setting on, the typed text is run as a Lua chunk in the XLua
            // environment instead of being sent, and the input is cleared.
            var isDebugMsg = Dravinix.SGData.PopBool("#SettingDebug", false);

            if (isDebugMsg)
            {
                XLuaEnvManager.Inst.Env.DoString(Message);
                Message = string.Empty;
                return;
            }

            // Checks run in this order, each showing its own tip and stopping: offline, empty
            // text, no target (mUserId 0), target no longer a friend, cooldown not over.
            if (!Online)
            {
                TipsMar.Inst.Create("OfflineTip");
                return;
            }

            if (string.IsNullOrEmpty(Message))
            {
                TipsMar.Inst.Create("MessageIsNull", TipsType.Warning);
                return;
            }

            if (mUserId == 0)
            {
                TipsMar.Inst.Create("SelectAFriendToChat", TipsType.Warning);
                return;
            }

            if (!Dravinix.ProfileMgr.FriendSysProfile.IsFriend(mUserId))
            {
                TipsMar.Inst.Create("AlreadyNotFriendTip", TipsType.Warning);
                return;
            }

            if (!CanSend)
            {
                TipsMar.Inst.Create("messageTooOften", TipsType.Warning);
                return;
            }

            // Text is passed through InputFilter with ChatWordLimit before sending; the send time
            // is then stored as this friend's cooldown start.
            MessageHandler.Inst.SendFriendChatMsg(InputFilter.Filter(Message, ChatWordLimit), mUserId);
            ChatLeftTime = Time.realtimeSinceStartup;
            Message = string.Empty;

            // Moves the target to the front of friends, redraws the list and reselects item 0 so
            // the highlight follows the moved entry; break ends the loop right after the list was
            // modified.
            for (int i = 0; i < friends.Count; i++)
            {
                if (mUserId == friends[i].id)
                {
                    var friendInfo = friends[i];
                    friends.Remove(friends[i]);
                    friends.Insert(0, friendInfo);
                    DisplayFriendList(friends);
                    SelectFriend(FriendItemList.GetItem(0));
                    break;
                }
            }
        }

        public void AddFriend()
        {
            PageMgr.ShowBasePage("FriendPage", PageParam.Hash(
                new object[] { "id", 2 }
            ));
        }

        /// <summary>
        /// Writes pList into pooled items by index; e.g. 3 friends and 5 existing items fill items
        /// 0 to 2 and hide 3 and 4.
        /// </summary>
        private void DisplayFriendList(IList<Dravinix.PlayerFriendInfo> pList)
        {
            int i = 0;
            for (; i < pList.Count; i++)
            {
                var item = UI.UIBindingHelper.GetItem<FriendListItem>(i, FriendItemList);
                var itemInfo = pList[i];
                item.mUserId = itemInfo.id;
                item.AvatarIcon = itemInfo.Avatar;
                item.Name = itemInfo.UserAlias;

                item.convId = itemInfo.convId;

                item.Visible = true;
            }

            for (; i < FriendItemList.Count; i++)
            {
                FriendItemList.GetItem(i).Visible = false;
            }
        }


        /// <summary>
        /// 排序规则
        /// </summary>
        private bool FriendLeftTime(Dravinix.PlayerFriendInfo a, Dravinix.PlayerFriendInfo b)
        {
            return a.lastLoginTime < b.lastLoginTime;
        }

        private void SelectFriend(UI.ItemContext pItem)
        {
            var item = pItem as FriendListItem;
            // Ignores selections that are not a FriendListItem, including null.
            if (item == null) return;

            mUserId = item.mUserId;
            mConvId = item.convId;

            if (mLastItem != null)
            {
                mLastItem.IsSelected = false;
            }
            item.IsSelected = true;
            mLastItem = item;

            SetOnlineInfo();
            // Clears the collection's own selection; the highlight is tracked through IsSelected
            // and mLastItem instead.
            FriendItemList.SelectedItem = null;
        }

        private void SetOnlineInfo()
        {
            // When the profile has no info for mUserId, nothing changes, so the header and
            // messages keep their previous content.
            var i = Dravinix.ProfileMgr.FriendSysProfile.GetFriendInfo(mUserId);

            if (i != null)
            {
                // The alias is wrapped in a rich-text color tag and placed into the localized
                // CommunicateWith format string.
                OnlineWith = string.Format(LanguageManager.GetValue("CommunicateWith"), "<color=#27D7FFFF>" + i.UserAlias + "</color>");

                UpdateMsg();
            }
        }

        protected override void UpdateRealyMsg(ref int index)
        {
            // Uses mLastItem's convId, which is null before any selection; a null result ends the
            // rebuild without adding items.
            var ChatMessages = MessageHandler.Inst.FriendChatMessageHandler.GetFriendChatMessage(mLastItem?.convId);
            if (ChatMessages == null) return;

            int count = ChatMessages.Count;
            for (int i = 0; i < count; i++)
            {
                var item = ChatMessages[i];

                // Unsent messages and those from blacklisted senders are skipped, so index
                // advances only for drawn items.
                if (!item.Sent)
                {
                    continue;
                }

                if (Dravinix.ProfileMgr.FriendSysProfile.IsInBlackList(item.SenderId))
                {
                    continue;
                }

                // Measured sizes are cached by text in the static CachedMsgSize, so repeated text
                // is measured once; width is capped at the text rect width while height keeps the
                // measured value.
                if (!CachedMsgSize.ContainsKey(item.TextContent))
                {
                    MsgTextComponent.text = item.TextContent;
                    Vector2 size = new Vector2(MsgTextComponent.preferredWidth, MsgTextComponent.preferredHeight);

                    if (size.x > MsgTextComponent.rectTransform.rect.size.x)
                    {
                        size.x = MsgTextComponent.rectTransform.rect.size.x;
                    }

                    Chat_Abstract.CachedMsgSize.Add(item.TextContent, size);
                }

                // The local user's own messages go on the right, everything else on the left.
                var aignment = ChatAlignment.Left;
                if (item.SenderId == Singleton<UserProfile>.Inst.id)
                {
                    aignment = ChatAlignment.Right;
                }

                // Item size is text size plus SizeAdd; e.g. text of 200x40 gives an item of
                // 371x127.
                FakeChatMgr.AddFakeItem(index, aignment, Chat_Abstract.CachedMsgSize[item.TextContent] + SizeAdd, Chat_Abstract.CachedMsgSize[item.TextContent], item);

                // index is shared with the caller through ref, so it ends one past the last added
                // item.
                ++index;
            }

            //清除红点
            if (gameObject.activeInHierarchy && !string.IsNullOrEmpty(mConvId))
            {
                // Marks the conversation read only while the page is active and a conversation is
                // chosen.
                MessageHandler.Inst.FriendChatMessageHandler.ReadMsg(mConvId);
            }
        }

        public override void OnDestroy()
        {
            base.OnDestroy();

            // Mirrors OnCreate so the destroyed page no longer receives UpdateFriendMsg or
            // selection callbacks.
            Messenger.RemoveListener("UpdateFriendMsg", UpdateMsg);

            FriendItemList.OnItemSelect -= SelectFriend;
        }

        #endregion
    }
}
