/*
 * Shows the list of open groups as chat items and lets the player create or return to a group. On
 * bring-in it subscribes to the group list, and each update event stores
 * PhotonPlugin.DisplayGroupList in List and calls UpdateMsg, which fills items through
 * UpdateRealyMsg. The button label is recomputed every frame from whether PhotonPlugin.Group is
 * set.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Photon;
using UnityEngine.Serialization;
using XLua;
using UI = UIBinding;

namespace VelviVo
{
    /// <summary>
    /// Chat-组队页面
    /// </summary>
    public class Chat_GroupPage : Chat_Abstract
    {
        private readonly UIBinding.Property<string> _privateButtonTextProperty = new UIBinding.Property<string>();
        private FakeGroupMgr _fakeGroupMgr;
        [FormerlySerializedAs("list")]
        public List<PhotonPlugin.DisplayGroup> List;

        #region Propertys

        public string ButtonText
        {
            get
            {
                return this._privateButtonTextProperty.GetValue();
            }
            set
            {
                this._privateButtonTextProperty.SetValue(value, false);
            }
        }

        #endregion

        /// <summary>
        /// With no current group, it auto-matches first and opens GroupRoomPage only on success,
        /// otherwise the disconnect page; the continuation runs on the caller's synchronization
        /// context, so those page calls happen there.
        /// </summary>
        public void OnTapCreate()
        {
            if (PhotonPlugin.Group == null)
                PhotonHelper.GroupAutoMatch().ContinueWith(t =>
                {
                    if (t.Result.Success)
                    {
                        PageMgr.ShowBasePage("GroupRoomPage");
                    }
                    else
                    {
                        PageHepler.ShowDisconnectPage();
                    }
                }, TaskScheduler.FromCurrentSynchronizationContext());
            else
                PageMgr.ShowBasePage("GroupRoomPage");
        }


        public override void OnCreate()
        {
            base.OnCreate();
            // Unsubscribed in OnDestroy so the destroyed page stops receiving list updates.
            PhotonPlugin.OnGroupListUpdateEvent += OnGroupListUpdateEvent;
        }

        public override void OnBringIn()
        {
            PhotonHelper.SubscribeGroupList();
            MessageHandler.Inst.GroupBattleMessageHandler.Join();
        }

        public override void OnDismiss()
        {
            base.OnDismiss();
            if (BubbleManager.Exist())
            {
                BubbleManager.Inst.HideLastBubble();
            }
        }

        public override void OnDestroy()
        {
            base.OnDestroy();
            PhotonPlugin.OnGroupListUpdateEvent -= OnGroupListUpdateEvent;
        }

        #region Events

        public FakeGroupMgr FakeGroupMgr
        {
            get
            {
                // Lazily casts FakeMgr; the result is null when it is not a FakeGroupMgr, and the
                // cast is retried on each access until it succeeds.
                if (_fakeGroupMgr == null)
                {
                    _fakeGroupMgr = FakeMgr as FakeGroupMgr;
                }

                return _fakeGroupMgr;
            }
        }

        protected override void Update()
        {
            base.Update();

            // Evaluated every frame, so the label follows group changes without any event.
            ButtonText = PhotonPlugin.Group == null ? LanguageManager.GetValue("CreatGroup") : LanguageManager.GetValue("BackToRoom");
        }

        private void OnGroupListUpdateEvent()
        {
            List = PhotonPlugin.DisplayGroupList;

            UpdateMsg();
        }

        protected override void UpdateRealyMsg(ref int index)
        {
            if (List != null)
            {
                foreach (var info in List)
                {
                    // Groups whose creator is blacklisted are skipped and do not advance index.
                    if (Dravinix.ProfileMgr.FriendSysProfile.IsInBlackList(info.CreatId))
                    {
                        continue;
                    }

                    FakeGroupMgr.AddFakeItem(index, info);

                    ++index;
                }
            }
        }

        #endregion
    }
}
