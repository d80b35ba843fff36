/*
 * Drives a growth milestone page. When the page is shown it fills GrowList from the grow-up config
 * a batch of items per frame, then selects and scrolls to the first milestone whose status is
 * Achieve, or to the user's current level when there is none. Selecting an item copies its level,
 * unlock text, daily gold limit, parsed rewards and profile status into the page's bindable
 * properties for bound UI to read. OnBringIn and OnDismiss pair the item-select and
 * UserProfileUpdated subscriptions and the loading coroutine, and the inited flag tells a repeat
 * showing whether the list is already built. Every member first defers to its xLua hotfix bridge
 * when one is set.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using UIBinding;

namespace VelviVo
{
	using Dravinix;
	public class Task_GrowPage : AbstractPage
	{
		/// <summary>
		/// Level of the selected milestone, and the key for the config, daily gold and status
		/// lookups.
		/// </summary>
		readonly IntProperty _privateLevelProperty = new IntProperty ();

		readonly BoolProperty _privateHasFuncUnlockProperty = new BoolProperty ();

		readonly Property<string> _privateUnlockTipProperty = new Property<string> ();

		readonly IntProperty _privateGoldLimitProperty = new IntProperty ();

		readonly IntProperty _privateRewardGoldProperty = new IntProperty ();

		readonly BoolProperty _privateHasRewardSecondProperty = new BoolProperty ();

		readonly IntProperty _privateRewardSecondValProperty = new IntProperty ();

		/// <summary>
		/// Position of the selected item in the list, used to pick the scroll content child and to
		/// re-select on profile updates.
		/// </summary>
		readonly IntProperty _privateSelectedIndexProperty = new IntProperty ();

		/// <summary>
		/// Holds a GrowUpPointStatus value cast to int.
		/// </summary>
		readonly IntProperty _privateStateProperty = new IntProperty ();

		/// <summary>
		/// Filled by index through UIBindingHelper.GetItem while the milestones load.
		/// </summary>
		readonly Collection<GrowContext> _privateGrowList = new Collection<GrowContext> ();

		public ScrollRect scroll;

		/// <summary>
		/// True only after InitMileStoneRoutine has run to its end. The routine clears it at its
		/// start, so a page dismissed mid-load comes back with it false and falls back to
		/// InitSelectModel.
		/// </summary>
		bool inited = false;

		/// <summary>
		/// Set once the first Achieve item has been auto-selected during loading. Nothing in this
		/// class clears it, so later loads of the same page skip the in-loop auto-select and rely
		/// on the final scroll step.
		/// </summary>
		bool findFirstCanReceive = false;

		public Task_GrowPage ()
        {
			if (null != _c__Hotfix0_ctor) {
				_c__Hotfix0_ctor.__Gen_Delegate_Imp70 (this);
				return;
			}
		}

		public int Level {
			get { 
				if (null != __Hotfix0_get_Level) {
					return __Hotfix0_get_Level.__Gen_Delegate_Imp57 (this);
				}
				return _privateLevelProperty.GetValue (); 
			}
			set { 
				if (null != __Hotfix0_set_Level) {
					__Hotfix0_set_Level.__Gen_Delegate_Imp58 (this, value);
					return;
				}
				_privateLevelProperty.SetValue (value); 
			}
		}

		public bool HasFuncUnlock {
			get { 
				if (null != __Hotfix0_get_HasFuncUnlock) {
					return __Hotfix0_get_HasFuncUnlock.__Gen_Delegate_Imp67 (this);
				}
				return _privateHasFuncUnlockProperty.GetValue (); 
			}
			set { 
				if (null != __Hotfix0_set_HasFuncUnlock) {
					__Hotfix0_set_HasFuncUnlock.__Gen_Delegate_Imp76 (this, value);
					return;
				}
				_privateHasFuncUnlockProperty.SetValue (value); 
			}
		}

		public string UnlockTip {
			get { 
				if (null != __Hotfix0_get_UnlockTip) {
					return __Hotfix0_get_UnlockTip.__Gen_Delegate_Imp59 (this);
				}
				return _privateUnlockTipProperty.GetValue (); 
			}
			set { 
				if (null != __Hotfix0_set_UnlockTip) {
					__Hotfix0_set_UnlockTip.__Gen_Delegate_Imp60 (this, value);
					return;
				}
				_privateUnlockTipProperty.SetValue (value); 
			}
		}

		public int GoldLimit {
			get { 
				if (null != __Hotfix0_get_GoldLimit) {
					return __Hotfix0_get_GoldLimit.__Gen_Delegate_Imp57 (this);
				}
				return _privateGoldLimitProperty.GetValue (); 
			}
			set { 
				if (null != __Hotfix0_set_GoldLimit) {
					__Hotfix0_set_GoldLimit.__Gen_Delegate_Imp58 (this, value);
					return;
				}
				_privateGoldLimitProperty.SetValue (value); 
			}
		}

		public int RewardGold {
			get { 
				if (null != __Hotfix0_get_RewardGold) {
					return __Hotfix0_get_RewardGold.__Gen_Delegate_Imp57 (this);
				}
				return _privateRewardGoldProperty.GetValue (); 
			}
			set { 
				if (null != __Hotfix0_set_RewardGold) {
					__Hotfix0_set_RewardGold.__Gen_Delegate_Imp58 (this, value);
					return;
				}
				_privateRewardGoldProperty.SetValue (value); 
			}
		}

		public bool HasRewardSecond {
			get { 
				if (null != __Hotfix0_get_HasRewardSecond) {
					return __Hotfix0_get_HasRewardSecond.__Gen_Delegate_Imp67 (this);
				}
				return _privateHasRewardSecondProperty.GetValue (); 
			}
			set { 
				if (null != __Hotfix0_set_HasRewardSecond) {
					__Hotfix0_set_HasRewardSecond.__Gen_Delegate_Imp76 (this, value);
					return;
				}
				_privateHasRewardSecondProperty.SetValue (value); 
			}
		}

		public int RewardSecondVal {
			get { 
				if (null != __Hotfix0_get_RewardSecondVal) {
					return __Hotfix0_get_RewardSecondVal.__Gen_Delegate_Imp57 (this);
				}
				return _privateRewardSecondValProperty.GetValue (); 
			}
			set { 
				if (null != __Hotfix0_set_RewardSecondVal) {
					__Hotfix0_set_RewardSecondVal.__Gen_Delegate_Imp58 (this, value);
					return;
				}
				_privateRewardSecondValProperty.SetValue (value); 
			}
		}

		public int SelectedIndex {
			get { 
				if (null != __Hotfix0_get_SelectedIndex) {
					return __Hotfix0_get_SelectedIndex.__Gen_Delegate_Imp57 (this);
				}
				return _privateSelectedIndexProperty.GetValue (); 
			}
			set { 
				if (null != __Hotfix0_set_SelectedIndex) {
					__Hotfix0_set_SelectedIndex.__Gen_Delegate_Imp58 (this, value);
					return;
				}
				_privateSelectedIndexProperty.SetValue (value); 
			}
		}

		public int State {
			get { 
				if (null != __Hotfix0_get_State) {
					return __Hotfix0_get_State.__Gen_Delegate_Imp57 (this);
				}
				return _privateStateProperty.GetValue (); 
			}
			set { 
				if (null != __Hotfix0_set_State) {
					__Hotfix0_set_State.__Gen_Delegate_Imp58 (this, value);
					return;
				}
				_privateStateProperty.SetValue (value); 
			}
		}

		/// <summary>
		/// Read-only: the collection instance is fixed and only its items change.
		/// </summary>
		public Collection<GrowContext> GrowList {
			get { 
				if (null != __Hotfix0_get_GrowList) {
					return __Hotfix0_get_GrowList.__Gen_Delegate_Imp366 (this);
				}
				return _privateGrowList; 
			}
		}

		public override void OnCreate()
		{
			if (null != __Hotfix0_OnCreate) {
				__Hotfix0_OnCreate.__Gen_Delegate_Imp70 (this);
				return;
			}
			return;
		}

		public override void OnBringIn ()
		{
			if (null != __Hotfix0_OnBringIn) {
				__Hotfix0_OnBringIn.__Gen_Delegate_Imp70 (this);
				return;
			}
            // StartCoroutine runs the routine synchronously up to its first yield, so the first
            // batch of items is configured before the lines below run.
            StartCoroutine(InitMileStone());
            GrowList.OnItemSelect += GrowList_OnItemSelect;

            // On a repeat showing the list is already built, so selection jumps straight to the
            // right milestone. On a first showing the panel shows level 1 defaults until the
            // routine finishes and scrolls.
            if (inited)
            {
                ScrollToFirstCanReceiveMileStone();
            }
            else
            {
                InitSelectModel();
            }

            // Paired with the removal in OnDismiss; adding without removing would leave duplicate
            // handlers on the next showing.
            Messenger.AddListener("UserProfileUpdated", OnUserProfileUpdate);
        }

		public override void OnDismiss ()
		{
			if (null != __Hotfix0_OnDismiss) {
				__Hotfix0_OnDismiss.__Gen_Delegate_Imp70 (this);
				return;
			}
            // Stops a load still in progress, which leaves inited false.
            StopAllCoroutines();
            GrowList.OnItemSelect -= GrowList_OnItemSelect;
            Messenger.RemoveListener("UserProfileUpdated", OnUserProfileUpdate);
            base.OnDismiss();
        }

		/// <summary>
		/// An iterator method runs nothing until it is enumerated, so this wrapper can return
		/// either a hotfix-supplied enumerator or the C# routine before StartCoroutine drives it.
		/// </summary>
		IEnumerator InitMileStone ()
		{
			if (null != __Hotfix0_InitMileStone) {
				return __Hotfix0_InitMileStone.__Gen_Delegate_Imp169 (this);
			}
			return InitMileStoneRoutine ();
		}

		IEnumerator InitMileStoneRoutine ()
		{
            inited = false;
            // Creates one list item per configured growth point, in config order; a point's index
            // becomes its list position.
            List<GrowUpPoint> fakerList = CfgDataCollection.GetGrowUpCfgData().GetAllGrowUpPoints();
            int num = 0;
            int totalNum = fakerList.Count;
            while (num < totalNum)
            {
                GrowUpPoint fakerCfg = fakerList[num];
                GrowContext itemFaker = UIBindingHelper.GetItem<GrowContext>(num, GrowList);
                itemFaker.Level = fakerCfg.level;

                // The tip is the localized function names joined by newlines, with the trailing
                // newline trimmed; funcs [3, 7] give "name3\nname7". An empty but non-null list
                // gives an empty tip while the bubble still shows.
                string tip = string.Empty;
                List<int> funcList = fakerCfg.func;
                bool hasFunc = funcList != null;
                if (hasFunc)
                {
                    int count = funcList.Count;
                    if (count > 0)
                    {
                        for (int i = 0; i < count; i++)
                        {
                            tip += LocalizeUtils.GetFunctionName(fakerCfg.func[i]);
                            tip += "\n";
                        }
                        tip = tip.TrimEnd('\n');
                    }
                }

                itemFaker.BubbleVisible = hasFunc;
                itemFaker.UnlockTip = tip;
                // Hides the connecting line on the last item only.
                itemFaker.LineVisible = num != totalNum - 1;
                itemFaker.Refresh();

                // Auto-selects the first item whose status is Achieve, once per page instance.
                if (!findFirstCanReceive && itemFaker.state == GrowUpPointStatus.Achieve)
                {
                    GrowList_OnItemSelect(itemFaker);
                    findFirstCanReceive = true;
                }

                // Yields after indexes 10, 20, 30 and so on. With 25 points, items 0–10 are set up
                // in the first frame, 11–20 in the next and 21–24 in the third.
                if (num > 0 && num % 10 == 0)
                {
                    yield return null;
                }
                num++;
            }
            // The scroll reads children of scroll.content, so it runs only after the whole list is
            // filled and one more frame has passed.
            yield return null;
            ScrollToFirstCanReceiveMileStone();

            inited = true;
		}

		/// <summary>
		/// Fills the panel for level 1 and index 0 straight from config, without a list item; it is
		/// used while the list is still loading.
		/// </summary>
		void InitSelectModel()
		{
			if (null != __Hotfix0_InitSelectModel) {
				__Hotfix0_InitSelectModel.__Gen_Delegate_Imp70 (this);
				return;
			}
            SelectedIndex = 0;
            Level = 1;
            var fakerCfg = CfgDataCollection.GetGrowUpCfgData ().GetGrowUpPoint (Level);
            // Function presence here means a non-null list, which matches BubbleVisible on the
            // list items.
            HasFuncUnlock = fakerCfg.func != null;
            GoldLimit = CfgDataCollection.GetExpCfgData().GetDailyGold(Level);

            string tip = string.Empty;
            List<int> funcList = fakerCfg.func;
            bool hasFunc = HasFuncUnlock;
            if (hasFunc)
            {
                int count = funcList.Count;
                if (count > 0)
                {
                    for (int i = 0; i < count; i++)
                    {
                        tip += LocalizeUtils.GetFunctionName(fakerCfg.func[i]);
                        tip += "\n";
                    }
                    tip = tip.TrimEnd('\n');
                }
            }
            UnlockTip = tip;

            // Only when parsing returns a list do the values change: the first reward sets
            // RewardGold and a second, if any, sets RewardSecondVal. Rewards of 100 and 5 give
            // RewardGold 100, HasRewardSecond true and RewardSecondVal 5.
            List<Reward> rewards = CfgDataUtils.ParseReward(fakerCfg.reward);
            if(rewards != null)
            {
                HasRewardSecond = rewards.Count > 1;
                RewardGold = rewards[0].amt;
                RewardSecondVal = HasRewardSecond ? rewards[1].amt : 0;
            }

            var status = ProfileMgr.GrowUpProfile.GetGrowUpPointStatus(Level);
            State = (int)status;
        }

		/// <summary>
		/// Handles GrowList selection and is also called directly; null input does nothing. Level,
		/// the bubble flag and the tip come from the item, while the gold limit, rewards and status
		/// are looked up again by level so they reflect the current profile.
		/// </summary>
		void GrowList_OnItemSelect (ItemContext itemContext)
		{
			if (null != __Hotfix0_GrowList_OnItemSelect) {
				__Hotfix0_GrowList_OnItemSelect.__Gen_Delegate_Imp60 (this, itemContext);
				return;
			}
            if (itemContext != null)
            {
                GrowContext faker = itemContext as GrowContext;
                Level = faker.Level;
                HasFuncUnlock = faker.BubbleVisible;
                UnlockTip = faker.UnlockTip;

                GoldLimit = CfgDataCollection.GetExpCfgData().GetDailyGold(Level);
                var fakerCfg = CfgDataCollection.GetGrowUpCfgData().GetGrowUpPoint(Level);
                List<Reward> rewards = CfgDataUtils.ParseReward(fakerCfg.reward);
                if (rewards != null)
                {
                    HasRewardSecond = rewards.Count > 1;
                    RewardGold = rewards[0].amt;
                    RewardSecondVal = HasRewardSecond ? rewards[1].amt : 0;
                }

                var status = ProfileMgr.GrowUpProfile.GetGrowUpPointStatus(Level);
                State = (int)status;

                // Set last, because ScrollToFirstCanReceiveMileStone reads it right after this
                // call to find the content child.
                SelectedIndex = faker.PositionIndex;
            }

        }

		void ScrollToFirstCanReceiveMileStone ()
		{
			if (null != __Hotfix0_ScrollToFirstCanReceiveMileStone) {
				__Hotfix0_ScrollToFirstCanReceiveMileStone.__Gen_Delegate_Imp70 (this);
				return;
			}
			// Searches in list order; -1 marks that no Achieve item was found.
			int firstCanReceiveMileStoneIndex = -1;
			for (int i = 0, len = GrowList.Count; i < len; i++)
			{
				GrowContext fakerCtx = GrowList.GetItem(i);
				if (fakerCtx.state == GrowUpPointStatus.Achieve)
				{
					firstCanReceiveMileStoneIndex = i;
					break;
				}
			}

            if (firstCanReceiveMileStoneIndex < 0)
            {
                // Falls back to the user's level as a zero-based index, so level 5 selects index
                // 4.
                firstCanReceiveMileStoneIndex = Singleton<UserProfile>.Inst.Level - 1;
            }

            GrowList_OnItemSelect (GrowList.GetItem(firstCanReceiveMileStoneIndex));

			if(scroll != null)
			{
				// Content children are taken in GrowList order, so SelectedIndex picks the
				// matching child. The move takes 0.5 seconds with linear easing.
				RectTransform rectTransform = scroll.content.GetChild(SelectedIndex).GetComponent<RectTransform>();
				scroll.Move2TargetPosition(rectTransform, 0.5f, false, default(Vector2), Ease.Linear);
			}  
		}

		void OnUserProfileUpdate()
        {
			if (null != __Hotfix0_OnUserProfileUpdate) {
				__Hotfix0_OnUserProfileUpdate.__Gen_Delegate_Imp70 (this);
				return;
			}
            // Re-runs selection on the same item so looked-up values such as status and rewards
            // pick up the new profile, then refreshes that item's own display.
            GrowContext context = GrowList.GetItem(SelectedIndex);
            GrowList_OnItemSelect(context);
            context.Refresh();
        }

		public void OnTapReceive ()
		{
			if (null != __Hotfix0_OnTapReceive) {
				__Hotfix0_OnTapReceive.__Gen_Delegate_Imp70 (this);
				return;
			}
			// Only passes the selected Level to the profile; it sets no page values itself.
			ProfileMgr.GrowUpProfile.ReceiveGrowUpPointReward(Level);
        }

		/// <summary>
		/// Exposes base.OnDismiss as an ordinary method so code outside the override can reach the
		/// base implementation.
		/// </summary>
		void __callBase_OnDismiss()
		{
			base.OnDismiss();
		}

        #region Hotfix
        /// <summary>
        /// When a static bridge is non-null, it replaces the C# body of the matching member.
        /// </summary>
        static XLua.DelegateBridge _c__Hotfix0_ctor;
		static XLua.DelegateBridge __Hotfix0_get_Level;
		static XLua.DelegateBridge __Hotfix0_set_Level;
		static XLua.DelegateBridge __Hotfix0_get_HasFuncUnlock;
		static XLua.DelegateBridge __Hotfix0_set_HasFuncUnlock;
		static XLua.DelegateBridge __Hotfix0_get_UnlockTip;
		static XLua.DelegateBridge __Hotfix0_set_UnlockTip;
		static XLua.DelegateBridge __Hotfix0_get_GoldLimit;
		static XLua.DelegateBridge __Hotfix0_set_GoldLimit;
		static XLua.DelegateBridge __Hotfix0_get_RewardGold;
		static XLua.DelegateBridge __Hotfix0_set_RewardGold;
		static XLua.DelegateBridge __Hotfix0_get_HasRewardSecond;
		static XLua.DelegateBridge __Hotfix0_set_HasRewardSecond;
		static XLua.DelegateBridge __Hotfix0_get_RewardSecondVal;
		static XLua.DelegateBridge __Hotfix0_set_RewardSecondVal;
		static XLua.DelegateBridge __Hotfix0_get_SelectedIndex;
		static XLua.DelegateBridge __Hotfix0_set_SelectedIndex;
		static XLua.DelegateBridge __Hotfix0_get_State;
		static XLua.DelegateBridge __Hotfix0_set_State;
		static XLua.DelegateBridge __Hotfix0_get_GrowList;

		static XLua.DelegateBridge __Hotfix0_OnCreate;
		static XLua.DelegateBridge __Hotfix0_OnBringIn;
		static XLua.DelegateBridge __Hotfix0_OnDismiss;
		static XLua.DelegateBridge __Hotfix0_InitMileStone;
		static XLua.DelegateBridge __Hotfix0_InitSelectModel;
		static XLua.DelegateBridge __Hotfix0_GrowList_OnItemSelect;
		static XLua.DelegateBridge __Hotfix0_ScrollToFirstCanReceiveMileStone;
		static XLua.DelegateBridge __Hotfix0_OnUserProfileUpdate;
		static XLua.DelegateBridge __Hotfix0_OnTapReceive;
		#endregion
	}
}
