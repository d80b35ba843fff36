/*
 * Runs the task screen, which has three tab buttons that each open a sub-page, plus diamond and
 * gold counters. OnCreate fills both lists and subscribes to the profile and money messages, and
 * OnDestroy unsubscribes them; each message refreshes the counters and the tab marks. OnBringIn
 * picks a tab and wires selection, and a selection highlights its button, records ActiveIndex and
 * opens the sub-page. OnDismiss sets the 3D camera active again after OnBringIn turned it off.
 */
using System;
using System.Collections.Generic;

using UnityEngine;

using DG.Tweening;

using UIBinding;

using Common;

using Dravinix;
using UIMark;

namespace VelviVo {
    //GENERATE BEGIN: TaskPage
    //GENERATE END: TaskPage

    public class TaskPage : AbstractPage
    {
        //GENERATE BEGIN: TaskPage
        private readonly IntProperty _privateActiveIndexProperty = new IntProperty();
        private readonly Collection<ResContext> _privateResList = new Collection<ResContext>();
        private readonly Collection<CommonTabBtnContext> _privateBtnList = new Collection<CommonTabBtnContext>();
        //GENERATE END
        
        private readonly List<string> _tabPage = new List<string>() { string.Empty, "Task_DailyPage", "Task_AchievePage", "Task_GrowPage" };
        /// <summary>
        /// Localization keys for the tab buttons, in the same order as the sub-pages from index 1
        /// onward and the cases in RefreshMark.
        /// </summary>
        private readonly List<string> btnTags = new List<string>() { "DailyTask", "AchievementTitle", "GrowUp" };

        /// <summary>
        /// The currently highlighted button, kept so the next selection can switch its highlight
        /// off; it is null until the first selection.
        /// </summary>
        private CommonTabBtnContext lastSelectedBtn;

        //GENERATE BEGIN: TaskPage
	public int ActiveIndex
	{
		get
		{
			return _privateActiveIndexProperty.GetValue();
		}
		set
		{
			_privateActiveIndexProperty.SetValue(value, false);
		}
	}
	
	public Collection<ResContext> ResList
	{
		get
		{
			return _privateResList;
		}
		
	}
	
	public Collection<CommonTabBtnContext> BtnList
	{
		get
		{
			return _privateBtnList;
		}
		
	}
	//GENERATE END

        //GENERATE BEGIN: TaskPage
        //GENERATE END

        public override void OnCreate()
        {
            InitResList();
            InitBtnList();
            Messenger.AddListener("UserProfileUpdated", RefreshEconomy);
            Messenger.AddListener("MoneyUpdate", RefreshEconomy);
        }

        public override void OnBringIn()
        {
            PageHepler.ActiveCamera3D(false);
            RefreshEconomy();

            // A caller-supplied Index wins and must be boxed as an int for the cast. Otherwise the
            // last ActiveIndex is reused, raised to 1 while it is still 0 on the first visit.
            int Index = Param.ContainsKey("Index") ? (int)Param["Index"] : Mathf.Max(ActiveIndex, 1);
            BtnList_OnItemSelect(BtnList.GetItem(Index - 1));
            // Removing before adding keeps a single subscription however often the page is brought
            // in. The direct call above opens the first tab without going through the event.
            BtnList.OnItemSelect -= BtnList_OnItemSelect;
            BtnList.OnItemSelect += BtnList_OnItemSelect;
        }

        public override void OnDismiss()
        {
            PageHepler.ActiveCamera3D(true);
            // Clearing Param means a later bring-in without an Index falls back to ActiveIndex
            // instead of an old value.
            Param.Clear();
            base.OnDismiss();
        }

        public override void OnDestroy()
        {
            Messenger.RemoveListener("UserProfileUpdated", RefreshEconomy);
            Messenger.RemoveListener("MoneyUpdate", RefreshEconomy);
            base.OnDestroy();
        }

        /// <summary>
        /// 刷新标记
        /// </summary>
        void RefreshMark()
        {
            for (int i = 0, len = BtnList.Count; i < len; i++)
            {
                CommonTabBtnContext Btn = BtnList.GetItem(i);
                // Positions 0 to 2 follow the order of btnTags; a button at any other position
                // keeps its mark unchanged.
                switch (Btn.PositionIndex)
                {
                    // 挑战
                    case 0:
                        Btn.MarkVisible = MarkManager.Inst.MarkVisible_DailyTask();
                        break;
                    // 成就
                    case 1:
                        Btn.MarkVisible = MarkManager.Inst.MarkVisible_Achieve();
                        break;
                    // 进阶
                    case 2:
                        Btn.MarkVisible = MarkManager.Inst.MarkVisible_GrowUp();
                        break;
                }
            }
        }

        void InitResList()
        {
            List<string> resList = new List<string>() { "diamond", "gold" };
            for (int i = 0, len = resList.Count; i < len; i++)            
            {
                ResContext Res = UIBindingHelper.GetItem<ResContext>(i, ResList);
                Res.Init(resList[i], true);
                Res.Active = true;
                Res.fromBasePage = "TaskPage";
                Res.Refresh();
            }
        }

        void InitBtnList()
        {
            for (int i = 0, len = btnTags.Count; i < len; i++)
            {
                CommonTabBtnContext Btn = UIBindingHelper.GetItem<CommonTabBtnContext>(i, BtnList);
                Btn.BtnName = LanguageManager.GetValue(btnTags[i]);
            }
        }

        void BtnList_OnItemSelect(ItemContext itemContext)
        {
            CommonTabBtnContext Btn = itemContext as CommonTabBtnContext;
            if (lastSelectedBtn != null)
            {
                lastSelectedBtn.BtnActive = false;
            }
            Btn.BtnActive = true;
            ActiveIndex = Btn.PositionIndex + 1;
            lastSelectedBtn = Btn;
            ShowTabPage(_tabPage[ActiveIndex], null);

            // The selection is dropped from the collection at once; the highlight is tracked only
            // through BtnActive and lastSelectedBtn.
            BtnList.SelectedItem = null;
        }

        void RefreshEconomy()
        {
            for (int i = 0, len = ResList.Count; i < len; i++)
            {
                ResContext Res = ResList.GetItem(i);
                Res.Refresh();
            }
            RefreshMark();
        }



        public void OnTapReturn()
        {
            Hide();
            PageMgr.ShowBasePage("MainPage", null, null, null);
        }
    }
}
