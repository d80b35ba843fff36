/*
 * Implements the world chat page on top of Chat_Message, with a daily quota of free messages and a
 * resource cost once the quota is used up. OnCreate reads the send interval, the quota and the
 * cost from misc config and subscribes UpdateMsg to "UpdateWorldMsg". OnBringIn refreshes the
 * remaining free count, scrolls to the bottom and joins the global chat handler. While no free
 * messages remain, Update rechecks each frame whether the cost is affordable. OnTapSend runs a
 * chain of checks, may require payment, builds a GlobalChatMessage and sends it by RPC, refreshing
 * FreeCount when the request succeeds.
 */
using System;
using UIBinding;
using UnityEngine;
using UnityEngine.UI;

namespace VelviVo
{
    using Dravinix;
    public class Chat_WorldPage : Chat_Message
    {
        private readonly IntProperty _privateFreeCountProperty = new IntProperty();
        public int FreeCount
        {
            get { return _privateFreeCountProperty.GetValue(); }
            set { _privateFreeCountProperty.SetValue(value); }
        }

        private readonly IntProperty _privateTotalFreeCountProperty = new IntProperty();
        public int TotalFreeCount
        {
            get { return _privateTotalFreeCountProperty.GetValue(); }
            set { _privateTotalFreeCountProperty.SetValue(value); }
        }

        private readonly Property<string> _privateChatCostIconProperty = new Property<string>();
        public string ChatCostIcon
        {
            get { return _privateChatCostIconProperty.GetValue(); }
            set { _privateChatCostIconProperty.SetValue(value); }
        }

        private readonly IntProperty _privateChatCostValueProperty = new IntProperty();
        public int ChatCostValue
        {
            get { return _privateChatCostValueProperty.GetValue(); }
            set { _privateChatCostValueProperty.SetValue(value); }
        }

        /// <summary>
        /// Starts true, so the page reports enough money until Update first checks the cost.
        /// </summary>
        private readonly BoolProperty _privateIsEnoughMoneyProperty = new BoolProperty(true);
        public bool IsEnoughMoney
        {
            get { return _privateIsEnoughMoneyProperty.GetValue(); }
            set { _privateIsEnoughMoneyProperty.SetValue(value); }
        }

        /// <summary>
        /// 10 seconds until OnCreate reads WorldChatTimeLimit, which also falls back to 10.
        /// </summary>
        private float _chatInterval = 10;
        private ResCost _chatCost;
        public Vector2 SizeAdd = new Vector2(171, 87);

        public override void OnCreate()
        {
            base.OnCreate();
            _chatInterval = CfgDataCollection.GetMiscCfgData().Get("WorldChatTimeLimit", 10f);
            TotalFreeCount = CfgDataCollection.GetMiscCfgData().Get("WorldChatFreeCount", 20);
            {
                // The WorldChatCost string is parsed into a ResCost. Its type picks the icon and
                // its value is displayed.
                string chatCostStr = CfgDataCollection.GetMiscCfgData().Get<string>("WorldChatCost");
                _chatCost = new ResCost(chatCostStr);
                ChatCostIcon = UIDataUtils.GetResIcon(_chatCost.CostType);
                ChatCostValue = _chatCost.CostValue;
            }

            Messenger.AddListener("UpdateWorldMsg", UpdateMsg);
        }

        protected override float ChatInterval
        {
            get { return _chatInterval; }
        }

        protected override void UpdateRealyMsg(ref int index)
        {
            // Reads from GlobalChatMessageHandler and skips unsent messages and blacklisted
            // senders, like team chat.
            int cnt = MonoSingleton<MessageHandler>.Inst.GlobalChatMessageHandler.Msgs.Count;
            for (int i = 0; i < cnt; i++)
            {
                var msgLog = MonoSingleton<MessageHandler>.Inst.GlobalChatMessageHandler.Msgs[i];
                if (!msgLog.Sent)
                {
                    continue;
                }

                if (ProfileMgr.FriendSysProfile.IsInBlackList(msgLog.SenderId))
                {
                    continue;
                }

                // Each distinct text is measured once and cached. The width is clamped to the text
                // rect, so 900 in a 600-wide rect becomes 600.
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

                // The bubble size is the text size plus SizeAdd. For example, text at 200x30 gives
                // an item of 371x117.
                FakeChatMgr.AddFakeItem(index, alignment, CachedMsgSize[msgLog.TextContent] + SizeAdd, CachedMsgSize[msgLog.TextContent], msgLog);

                index++;
            }
        }

        public override void OnBringIn()
        {
            // FreeCount comes from the profile's count of free messages left today.
            FreeCount = ProfileMgr.ChatEtcProfile.TodayLeftFreeChatCount;
            if (ScrollRect != null)
            {
                ScrollRect.verticalNormalizedPosition = 0;
            }
            MonoSingleton<MessageHandler>.Inst.GlobalChatMessageHandler.Join();
        }

        protected override void Update()
        {
            base.Update();
            // The cost is polled only while no free messages remain, so IsEnoughMoney is not
            // updated while the quota lasts.
            if (FreeCount <= 0)
            {
                IsEnoughMoney = ResHelper.IsResEnough(_chatCost, false);
            }
        }

        public override void OnDismiss()
        {
            // Closes the last bubble only if a BubbleManager exists.
            if (MonoSingletonAC<BubbleManager>.Exist())
            {
                MonoSingletonAC<BubbleManager>.Inst.HideLastBubble();
            }
        }

        public void OnTapSend()
        {
            // The checks run in this order: online, world chat unlocked, not muted, rate limit,
            // non-empty text, then payment. Each failure returns before sending.
            if (!Online)
            {
                MonoSingleton<TipsMar>.Inst.Create("OfflineTip");
                return;
            }

            if (!Dravinix.GameFuncMgr.IsWorldChatUnlocked)
            {
                MonoSingleton<TipsMar>.Inst.Create(LanguageManager.GetValue("WorldChatLockedTip",10), TipsType.Warning);
                return;
            }
            
            // Both times are compared on the server's clock. The remaining time is rounded up, so
            // 12.3 left is formatted as 13.
            if (Singleton<UserProfile>.Inst.ForbiddenChatTime > MonoSingleton<TimeManager>.Inst.ServerTimestamp)
            {
                string timeStr =
                    TimeFormatter.FormatTime(Math.Ceiling(Singleton<UserProfile>.Inst.ForbiddenChatTime -
                                                          MonoSingleton<TimeManager>.Inst.ServerTimestamp), TimeFormatter.TimeUnitType.t1);
                MonoSingleton<TipsMar>.Inst.Create(LanguageManager.GetValue("ForbiddenTextMsg", timeStr), TipsType.Warning);
                return;
            }
            if (!CanSend)
            {
                MonoSingleton<TipsMar>.Inst.Create("messageTooOften", TipsType.Warning);
                return;
            }
            if (string.IsNullOrEmpty(Message))
            {
                MonoSingleton<TipsMar>.Inst.Create("MessageIsNull", TipsType.Warning);
                return;
            }
            // With no free messages, a user who cannot afford the cost gets the need-more-money
            // popup for "diamond" at the cost's value. A user who can afford it has the purchase
            // logged and the send continues.
            if (FreeCount <= 0)
            {
                if (!ResHelper.IsResEnough(_chatCost, false))
                {
                    PageMgr.ShowPopPage("PopPage_NeedMoreMoney",
                        PageParam.Hash(
                        "missingResId", "diamond",
                        "missingResAmt", _chatCost.CostValue,
                        "handle", null,
                        "failHandle", null));
                    return;
                }
                else
                {
                    GA.GameAnalysis.GA_PurchaseChat(_chatCost);
                }
            }

            var msg = new GlobalChatMessage()
            {
                TextContent = InputFilter.Filter(Message, ChatWordLimit),
                    SenderId = Singleton<UserProfile>.Inst.id,
                    SenderAlias = Singleton<UserProfile>.Inst.UserAlias,
                    SenderAvatar = Singleton<UserProfile>.Inst.UserAvatar,
                    IsVip = ProfileMgr.VipProfile.IsVip()
            };

            // Team name and avatar are attached only when the user is in a team.
            if (Singleton<UserProfile>.Inst.InTeam)
            {
                msg.SenderTeamName = ProfileMgr.TeamProfile.TeamName;
                msg.SenderTeamAvatar = ProfileMgr.TeamProfile.TeamAvatar;
            }

            // FreeCount is refreshed from the profile only when the request succeeds.
            AsyncJsonRPC.OnRequestSuccess(Client.Request("SendWordlMsg", msg.Serialize()), t =>
                                          {
                                              FreeCount = ProfileMgr.ChatEtcProfile.TodayLeftFreeChatCount;
                                          });

            // The input is cleared and ChatLeftTime set right after the request starts, whatever
            // its outcome.
            Message = string.Empty;
            ChatLeftTime = Time.realtimeSinceStartup;
        }

        public override void OnDestroy()
        {
            base.OnDestroy();
            // Removes the listener added in OnCreate.
            Messenger.RemoveListener("UpdateWorldMsg", UpdateMsg);
        }
    }
}
