/*
 * Backs one row in the list of pending team join requests, exposing a requester's alias, avatar,
 * level and medal as bound UI properties. Update fills the row from a PendingData record and marks
 * it visible. The accept and refuse taps both send one HandleRequestJoinTeam request and then
 * reopen the team page and this request popup.
 */
using UIBinding;
using UnityEngine.UI;
using Dravinix;

namespace VelviVo
{
    public class JoinTeamRequestItem : ItemContext
    {
		private readonly Property<string> _privateUserAliasProperty = new Property<string> (null);

		private readonly Property<string> _privateUserAvatarProperty = new Property<string> (null);

		private readonly IntProperty _privateLevelProperty = new IntProperty ();

		private readonly IntProperty _privateMedalProperty = new IntProperty ();

		private readonly BoolProperty _privateVisibleProperty = new BoolProperty ();

		private int _id;
        public string UserAlias
        {
            get
            {
                return this._privateUserAliasProperty.GetValue();
            }
            set
            {
                this._privateUserAliasProperty.SetValue(value, false);
            }
        }

        public string UserAvatar
        {
            get
            {
                return this._privateUserAvatarProperty.GetValue();
            }
            set
            {
                this._privateUserAvatarProperty.SetValue(value, false);
            }
        }

        public int Level
        {
            get
            {
                return this._privateLevelProperty.GetValue();
            }
            set
            {
                this._privateLevelProperty.SetValue(value, false);
            }
        }

        public int Medal
        {
            get
            {
                return this._privateMedalProperty.GetValue();
            }
            set
            {
                this._privateMedalProperty.SetValue(value, false);
            }
        }

        public bool Visible
        {
            get
            {
                return this._privateVisibleProperty.GetValue();
            }
            set
            {
                this._privateVisibleProperty.SetValue(value, false);
            }
        }



        public void OnTapRefuse() {
            HandleRequestJoinTeam (false);
        }

        public void OnTapAccept() {
            HandleRequestJoinTeam (true);
        }

        /// <summary>
        /// Sends 1 for accept or 0 for refuse, plus the stored request id and alias. Whatever the
        /// result, the continuation shows Team_MyPage with the current team profile and reopens
        /// Team_JoinRequestPage, so the list is rebuilt. Only a failed result with code -50117 also
        /// shows the JoinTeamFailed_7 tip.
        /// </summary>
        private void HandleRequestJoinTeam(bool agree) {
            Client.Request ("HandleRequestJoinTeam", agree ? 1 : 0, _id, UserAlias).ContinueWith ((t) => {
                PageMgr.ShowBasePage("Team_MyPage", PageParam.Hash("TeamProfile",ProfileMgr.TeamProfile));
                PageMgr.ShowPopPage("Team_JoinRequestPage");
                if (!t.Result.Success && t.Result.Code == -50117) {
					MonoSingleton<TipsMar>.Inst.Create("JoinTeamFailed_7");
                }

            });
        }

		/// <summary>
		/// Stores the id for a later accept or refuse. Level is taken from the record's exp field.
		/// Visible is set to true because the list page hides rows it does not use.
		/// </summary>
		public void Update(PendingData pendingData) {
			_id = pendingData.id;
			UserAlias = pendingData.name;
			UserAvatar = pendingData.avatar;
			Medal = pendingData.medal;
			Level = pendingData.exp;

			Visible = true;
		}
    }
}
