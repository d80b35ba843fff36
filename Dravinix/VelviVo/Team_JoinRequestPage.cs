/*
 * Popup listing pending join requests for the current team, with the member count shown as
 * "members/capacity". OnRefresh maps each pending entry onto a reused JoinTeamRequestItem by
 * position and hides any rows left over.
 */
using UIBinding;
using UnityEngine;
using UnityEngine.UI;
using Dravinix;

namespace VelviVo
{
    public class Team_JoinRequestPage : AbstractPage
    {
		private readonly Property<string> _privateTitleProperty = new Property<string> (null);

		private readonly Property<string> _privateTeamMemberValueProperty = new Property<string> (null);

		private readonly Collection<JoinTeamRequestItem> _privateRequestList = new Collection<JoinTeamRequestItem> ();

		private readonly IntProperty _privateRequestListCountProperty = new IntProperty ();
        public string Title
        {
            get
            {
                return this._privateTitleProperty.GetValue();
            }
            set
            {
                this._privateTitleProperty.SetValue(value, false);
            }
        }

        public string TeamMemberValue
        {
            get
            {
                return this._privateTeamMemberValueProperty.GetValue();
            }
            set
            {
                this._privateTeamMemberValueProperty.SetValue(value, false);
            }
        }

        public Collection<JoinTeamRequestItem> RequestList
        {
            get
            {
                return this._privateRequestList;
            }
        }

        public int RequestListCount
        {
            get
            {
                return this._privateRequestListCountProperty.GetValue();
            }
            set
            {
                this._privateRequestListCountProperty.SetValue(value, false);
            }
        }



		public override void OnCreate ()
		{
			Title = LanguageManager.GetValue ("TeamRequestTitle");
		}

		public override void OnBringIn ()
		{
			// Builds the text from the member list size and TeamCount, e.g. 12 members with
			// TeamCount 20 gives "12/20".
			TeamMemberValue = ProfileMgr.TeamProfile.TeamMembers.Count + "/" + ProfileMgr.TeamProfile.TeamCount;
		}

        public void OnTapClose()
        {
            Hide();
        }

		/// <summary>
		/// Reuses item slots by index instead of clearing the collection. For example, with 3
		/// pending entries and 5 existing items, items 0 to 2 are updated, items 3 and 4 are
		/// hidden, and RequestListCount becomes 3.
		/// </summary>
		public override void OnRefresh ()
		{
			int index = 0;
			foreach (PendingData pendingData in ProfileMgr.TeamProfile.PendingList.Values) {
				JoinTeamRequestItem item = UIBindingHelper.GetItem<JoinTeamRequestItem> (index, this.RequestList);
				item.Update (pendingData);
				index++;
			}

			// Leftover items from an earlier, longer list stay in the collection but are hidden,
			// so they do not show stale requests.
			for(int i = index;i < RequestList.Count;i ++)
			{
				RequestList.GetItem(i).Visible = false;
			}

			RequestListCount = index;
		}
    }
}
