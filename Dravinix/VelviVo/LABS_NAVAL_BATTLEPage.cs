/*
 * Builds and maintains the list of naval battle missions on a selection page, and starts a mission
 * when one is tapped. When the page is brought in, it fills its model's MissionItem collection
 * with one item for each mission whose config bean is open. Each MissionItem reads profile and
 * config data into bindable string and bool properties. A one-second repeating refresh and the
 * plane-selection-finished message both pass through the model's Refresh to rewrite every item's
 * labels. Every constructor, accessor and method first checks a static DelegateBridge and, when
 * one is set, hands the call to it instead of running its own body.
 */
namespace VelviVo
{
    using UnityEngine;
    using UIBinding;
    using Dravinix;
    #region ReMove on AssemblyTool!!!
    using XLua;
    #endregion
    /// <summary>
    /// One row in the mission list; Click and Refresh both depend on BindMission having set the
    /// mission id, page model and config beans first.
    /// </summary>
    public class MissionItem : ItemContext
    {
        /// <summary>
        /// The public Property objects are what the UI binds to; the string and bool properties
        /// below only read and write through them.
        /// </summary>
        public readonly UIBinding.Property<string> _privateItemNameProperty = new UIBinding.Property<string>();
        public readonly UIBinding.Property<string> _privateMissionNameProperty = new UIBinding.Property<string>();
        public readonly UIBinding.Property<string> _privateCompleteNumProperty = new UIBinding.Property<string>();
        public readonly UIBinding.Property<string> _privateLevelDesProperty = new UIBinding.Property<string>();
        public readonly UIBinding.Property<string> _privateMissionIconProperty = new UIBinding.Property<string>();
        public readonly UIBinding.BoolProperty _privateIsLockProperty = new UIBinding.BoolProperty();
        /// <summary>
        /// Set by BindMission; Click calls OnTapClose on it before leaving for the prepare page.
        /// </summary>
        private LABS_NAVAL_BATTLEModel pageModel;
        /// <summary>
        /// Config mission id, counted from 1 by RefresPage; 0 means the item was never bound, and
        /// Refresh then does nothing.
        /// </summary>
        private int missionID;
        /// <summary>
        /// The player's current level for this mission, taken from the profile at bind time and not
        /// reread on the periodic refresh.
        /// </summary>
        private int missionLevel;
        /// <summary>
        /// Level config for missionLevel; its planeCategory drives the plane-count check, the icon
        /// name and the level text, so it must be set before Click or Refresh use it.
        /// </summary>
        private NavalBattleLevelBean nbLevelBean;
        private NavalBattleBean nbBean;
        #region ReMove on AssemblyTool!!!
        /// <summary>
        /// Static bridges, one per member; while a bridge is null, that member runs the C# code
        /// below it.
        /// </summary>
        private static DelegateBridge _c__Hotfix0_ctor;
        private static DelegateBridge __Hotfix0_get_ItemName;
        private static DelegateBridge __Hotfix0_set_ItemName;
        private static DelegateBridge __Hotfix0_get_MissionName;
        private static DelegateBridge __Hotfix0_set_MissionName;
        private static DelegateBridge __Hotfix0_get_CompleteNum;
        private static DelegateBridge __Hotfix0_set_CompleteNum;
        private static DelegateBridge __Hotfix0_get_LevelDes;
        private static DelegateBridge __Hotfix0_set_LevelDes;
        private static DelegateBridge __Hotfix0_get_MissionIcon;
        private static DelegateBridge __Hotfix0_set_MissionIcon;
        private static DelegateBridge __Hotfix0_get_IsLock;
        private static DelegateBridge __Hotfix0_set_IsLock;
        private static DelegateBridge __Hotfix0_Click;
        private static DelegateBridge __Hotfix0_SelectPlane;
        private static DelegateBridge __Hotfix0_BindMission;
        private static DelegateBridge __Hotfix0_Refresh;
        #endregion
        public MissionItem()
        {
            #region ReMove on AssemblyTool!!!
            // The constructor still finishes normally after the bridge call, because nothing
            // follows it.
            if (_c__Hotfix0_ctor != null)
                _c__Hotfix0_ctor.__Gen_Delegate_Imp70(this);
            #endregion
        }
        public string ItemName
        {
            get
            {
                #region ReMove on AssemblyTool!!!
                if (__Hotfix0_get_ItemName != null)
                    return __Hotfix0_get_ItemName.__Gen_Delegate_Imp59(this);
                #endregion
                // The getters return whatever value the bound property holds last, so the values
                // are only as fresh as the last BindMission or Refresh.
                return this._privateItemNameProperty.GetValue();
            }
            set
            {
                #region ReMove on AssemblyTool!!!
            if (__Hotfix0_set_ItemName != null)
            {
                __Hotfix0_set_ItemName.__Gen_Delegate_Imp60(this, value);
                return;
            }
                #endregion
                this._privateItemNameProperty.SetValue(value, false);
            }
        }
        public string MissionName
        {
            get
            {
                 #region ReMove on AssemblyTool!!!
                if (__Hotfix0_get_MissionName != null)
                    return __Hotfix0_get_MissionName.__Gen_Delegate_Imp59(this);
                #endregion
                return this._privateMissionNameProperty.GetValue();
            }
            set
            {
                #region ReMove on AssemblyTool!!!
            if (__Hotfix0_set_MissionName != null)
            {
                __Hotfix0_set_MissionName.__Gen_Delegate_Imp60(this, value);
                return;
            }
                #endregion
                this._privateMissionNameProperty.SetValue(value, false);
            }
        }
        public string CompleteNum
        {
            get
            {
                #region ReMove on AssemblyTool!!!
                if (__Hotfix0_get_CompleteNum != null)
                    return __Hotfix0_get_CompleteNum.__Gen_Delegate_Imp59(this);
                #endregion
                return this._privateCompleteNumProperty.GetValue();
            }
            set
            {
                #region ReMove on AssemblyTool!!!
            if (__Hotfix0_set_CompleteNum != null)
            {
                __Hotfix0_set_CompleteNum.__Gen_Delegate_Imp60(this, value);
                return;
            }
                #endregion
                this._privateCompleteNumProperty.SetValue(value, false);
            }
        }
        public string LevelDes
        {
            get
            {
                #region ReMove on AssemblyTool!!!
                if (__Hotfix0_get_LevelDes != null)
                    return __Hotfix0_get_LevelDes.__Gen_Delegate_Imp59(this);
                #endregion
                return this._privateLevelDesProperty.GetValue();
            }
            set
            {
                #region ReMove on AssemblyTool!!!
            if (__Hotfix0_set_LevelDes != null)
            {
                __Hotfix0_set_LevelDes.__Gen_Delegate_Imp60(this, value);
                return;
            }
                #endregion
                this._privateLevelDesProperty.SetValue(value, false);
            }
        }
        public string MissionIcon
        {
            get
            {
                #region ReMove on AssemblyTool!!!
                if (__Hotfix0_get_MissionIcon != null)
                    return __Hotfix0_get_MissionIcon.__Gen_Delegate_Imp59(this);
                #endregion
                return this._privateMissionIconProperty.GetValue();
            }
            set
            {
                #region ReMove on AssemblyTool!!!
            if (__Hotfix0_set_MissionIcon != null)
            {
                __Hotfix0_set_MissionIcon.__Gen_Delegate_Imp60(this, value);
                return;
            }
                #endregion
                this._privateMissionIconProperty.SetValue(value, false);
            }
        }
        public bool IsLock
        {
            get
            {
                #region ReMove on AssemblyTool!!!
                if (__Hotfix0_get_IsLock != null)
                    return __Hotfix0_get_IsLock.__Gen_Delegate_Imp67(this);
                #endregion
                return this._privateIsLockProperty.GetValue();
            }
            set
            {
                #region ReMove on AssemblyTool!!!
            if (__Hotfix0_set_IsLock != null)
            {
                __Hotfix0_set_IsLock.__Gen_Delegate_Imp76(this, value);
                return;
            }
                #endregion
                this._privateIsLockProperty.SetValue(value, false);
            }
        }
        /// <summary>
        /// Runs gate checks in a fixed order: the mission must be open, then the previous mission
        /// must have its first stage passed, then enough planes of the level's category are needed.
        /// Each failed check stops the flow, either with a dialog or with the plane picker.
        /// </summary>
        public override void Click()
        {
            #region ReMove on AssemblyTool!!!
            if (__Hotfix0_Click != null)
            {
                __Hotfix0_Click.__Gen_Delegate_Imp70(this);
                return;
            }
            #endregion
            Debug.LogWarning("OnTapMission");
            // A closed mission gets the "ComingSoon" dialog even though the list only holds
            // missions whose bean is open, since IsOpen on the config is a separate check.
            bool missionCanEnter = CfgDataCollection.GetNavalBattleCfgData(true).IsOpen(this.missionID);
            if (!missionCanEnter)
            {
                string title = LanguageManager.GetValue("MissionLockTitle");
                string content = LanguageManager.GetValue("ComingSoon");

                ConfirmPage.Show(title, content, "Ok", null, true);
            }
            else
            {
                bool previousPassedLevel1 = ProfileMgr.NavalBattleProfile.IsPreviousMissionPassedLevel1(this.missionID);
                if (!previousPassedLevel1)
                {
                    string title = LanguageManager.GetValue("MissionLockTitle");
                    string content = LanguageManager.GetValue("PassPreviousMissionFirstStage");

                    ConfirmPage.Show(title, content, "Ok", null, true);
                }
                else
                {
                    // Too few planes for this mission's plane category opens the picker instead of
                    // starting; when the picker finishes it sends the message the page listens
                    // for, and the labels are then refreshed.
                    if (!ProfileMgr.NavalBattlePlaneProfile.IsEnoughPlaneCnt(this.missionID, this.nbLevelBean.planeCategory))
                        SelectPlane();
                    else
                    {
                        // Closes this page through the model before the battle context is written
                        // and the prepare page opens.
                        this.pageModel.OnTapClose();
                        BattleContext.GameMode = GameMode.LABS_NAVAL_BATTLE;
                        // TerrainName must be assigned before the PageParam below is built,
                        // because that call reads it back from BattleContext.
                        BattleContext.TerrainName = CfgDataCollection.GetNavalBattleCfgData(true).GetTerrainName(this.missionID, missionLevel);
                        BattleContext.MissionIndex = this.missionID;

                        // The profile snapshot is taken after the battle context is set and before
                        // any page change.
                        Singleton<UserProfile>.Inst.TakeSnapshot();

                        PageMgr.Hide("SinglePersonModeSelectionPage");
                        PageMgr.ShowBasePage("AntiWarshipPreparePage", PageParam.Hash("missionId", this.missionID, "terrain", BattleContext.TerrainName));
                    }
                }
            }
        }
        
        public void SelectPlane()
        {
            #region ReMove on AssemblyTool!!!
            if (__Hotfix0_SelectPlane != null)
            {
                __Hotfix0_SelectPlane.__Gen_Delegate_Imp70(this);
                return;
            }
            #endregion
            // Opens the plane picker as a pop page in naval battle mode for this mission, with
            // CanChoosePlaneCnt passed as 0.
            PageMgr.ShowPopPage("SelectPlanePage", PageParam.Hash("Mode", GameMode.LABS_NAVAL_BATTLE, "MissionID", this.missionID, "CanChoosePlaneCnt", 0));
        }
        
        /// <summary>
        /// Loads everything the item needs for one mission, sets the name and icon once, then calls
        /// Refresh for the text that changes over time.
        /// </summary>
        public void BindMission(int missionID, LABS_NAVAL_BATTLEModel pageModel)
        {
            #region ReMove on AssemblyTool!!!
            if (__Hotfix0_BindMission != null)
            {
                __Hotfix0_BindMission.__Gen_Delegate_Imp192(this, missionID, pageModel);
                return;
            }
            #endregion
            this.missionID = missionID;
            this.pageModel = pageModel;

            // The level comes from the profile, so the level bean and the icon reflect the
            // player's progress at bind time.
            this.missionLevel = ProfileMgr.NavalBattleProfile.GetMissionLevel(missionID);

            this.nbBean = CfgDataCollection.GetNavalBattleCfgData(true).GetNavalBattleBean(missionID);
            // The level bean is looked up on the mission bean with the profile level, so the
            // config must hold a level entry for every level the profile can report.
            this.nbLevelBean = this.nbBean.GetLevelBean(this.missionLevel);
            
            bool isOpen = CfgDataCollection.GetNavalBattleCfgData(true).IsOpen(this.missionID);
            this.MissionName = LocalizeUtils.GetNavalBattleMissionName(missionID);
            this.ItemName = LocalizeUtils.GetShipName(missionID);

            if (isOpen)
            {
                // Compares the localized mission name against the localized "MissionName_3" entry,
                // so this special icon follows the language table rather than the mission id.
                if (MissionName == LanguageManager.GetValue("MissionName_3"))
                {
                    this.MissionIcon = "Image_Mission_A2";
                }
                else
                {
                    // The sprite name is the prefix joined to the plane category's string form,
                    // for example a category of 2 gives "Image_Mission_2".
                    this.MissionIcon = "Image_Mission_" + this.nbLevelBean.planeCategory;
                }
            }
            else
            {
                // A closed mission gets an empty icon name rather than a category image.
                this.MissionIcon = string.Empty;
            }

            // Refresh runs last because it reads nbBean, nbLevelBean and missionLevel, which are
            // set above.
            this.Refresh();
        }

        
        /// <summary>
        /// Rewrites the progress text, the lock flag and the level text from the current profile;
        /// the page calls it every second through the model.
        /// </summary>
        public void Refresh()
        {
            #region ReMove on AssemblyTool!!!
            if (__Hotfix0_Refresh != null)
            {
                __Hotfix0_Refresh.__Gen_Delegate_Imp70(this);
                return;
            }
            #endregion
            // Guards items that exist in the collection but have not been bound yet.
            if (this.missionID != 0)
            {
                bool isOpen = CfgDataCollection.GetNavalBattleCfgData(true).IsOpen(this.missionID);

                if (isOpen)
                {
                    int totalLevel = this.nbBean.LevelCnt;

                    bool previousPassedLevel1 = ProfileMgr.NavalBattleProfile.IsPreviousMissionPassedLevel1(this.missionID);
                    if (previousPassedLevel1)
                    {
                        // The shown count depends on whether the mission has been passed at least
                        // once. With missionLevel 3 and 5 levels, a passed mission shows 3/5 after
                        // the "completed" prefix, and one not yet passed shows 2/5.
                        bool isPassedLevel1 = ProfileMgr.NavalBattleProfile.IsMissionPassedIncludeOnce(this.missionID);
                        if (isPassedLevel1)
                            this.CompleteNum = LanguageManager.GetAddColonValue("completed", AppendPos.Rear) + this.missionLevel + "/" + totalLevel;
                        else
                            this.CompleteNum = LanguageManager.GetAddColonValue("completed", AppendPos.Rear) + (this.missionLevel - 1) + "/" + totalLevel;
                        // IsLock changes only on an open mission; when IsOpen is false, the
                        // previous value and CompleteNum stay as they were.
                        this.IsLock = false;
                    }
                    else
                    {
                        this.IsLock = true;
                    }

                    // The "PlaneLevel" entry is used as a format string, with the plane category
                    // filling its first placeholder.
                    this.LevelDes = string.Format(LanguageManager.GetValue("PlaneLevel"), this.nbLevelBean.planeCategory);
                }
                else
                {
                    // A closed mission shows the "Lock" text in place of the plane level.
                    this.LevelDes = LanguageManager.GetValue("Lock");
                }
            }
        }
    }

    /// <summary>
    /// Model behind the page; holds the bindable list of mission items and forwards periodic
    /// refreshes and back taps.
    /// </summary>
    public class LABS_NAVAL_BATTLEModel : AbstractMode
    {
        /// <summary>
        /// Items are only added by the page's GetItem and are never removed here, so the list keeps
        /// its largest size across bring-ins.
        /// </summary>
        public readonly UIBinding.Collection<MissionItem> _privateMissionItem = new UIBinding.Collection<MissionItem>();
        #region ReMove on AssemblyTool!!!
        private static DelegateBridge _c__Hotfix0_ctor;
        private static DelegateBridge __Hotfix0_get_MissionItem;
        private static DelegateBridge __Hotfix0_Refresh;
        private static DelegateBridge __Hotfix0_BackClick;
        #endregion
        public LABS_NAVAL_BATTLEModel(LABS_NAVAL_BATTLEPage pMissionModeController)
            : base(pMissionModeController)
        {
            #region ReMove on AssemblyTool!!!
            if (_c__Hotfix0_ctor != null)
                _c__Hotfix0_ctor.__Gen_Delegate_Imp60(this, pMissionModeController);
            #endregion
        }
        public UIBinding.Collection<MissionItem> MissionItem
        {
            get
            {  
                #region ReMove on AssemblyTool!!!
                if (__Hotfix0_get_MissionItem != null)
                    return __Hotfix0_get_MissionItem.__Gen_Delegate_Imp292(this);
                #endregion
                return this._privateMissionItem;
            }
        }
        
        public void Refresh()
        {
            #region ReMove on AssemblyTool!!!
            if (__Hotfix0_Refresh != null)
            {
                __Hotfix0_Refresh.__Gen_Delegate_Imp70(this);
                return;
            }
            #endregion
            
                // Refreshes every item in the collection in index order, including any item left
                // over from an earlier bind that was not rebound.
                for (int i = 0; i < this.MissionItem.Count; i++)
                {
                    this.MissionItem.GetItem(i).Refresh();
                }
        }
        
        
        public void BackClick()
        {
           #region ReMove on AssemblyTool!!!
            if (__Hotfix0_BackClick != null)
            {
                __Hotfix0_BackClick.__Gen_Delegate_Imp70(this);
                return;
            }
            #endregion
            // Closes this page first, then shows the single-person mode selection page as the new
            // base page.
            OnTapClose();
            PageMgr.ShowBasePage("SinglePersonModeSelectionPage");
        }
    }
    
    /// <summary>
    /// View side of the mission list; it fills the model on bring-in and keeps the item labels
    /// current while it is shown.
    /// </summary>
    public class LABS_NAVAL_BATTLEPage : AbstractPage<LABS_NAVAL_BATTLEModel>
    {
        #region ReMove on AssemblyTool!!!
        private static DelegateBridge _c__Hotfix0_ctor;
        private static DelegateBridge __Hotfix0_OnCreate;
        private static DelegateBridge __Hotfix0_OnBringIn;
        private static DelegateBridge __Hotfix0_OnDismiss;
        private static DelegateBridge __Hotfix0_RefresPage;
        private static DelegateBridge __Hotfix0_GetItem;
        private static DelegateBridge __Hotfix0_RefreshItems;
        private static DelegateBridge __Hotfix0_OnAntiWarshipChoosePlaneFinish;
        #endregion
        
        public LABS_NAVAL_BATTLEPage()
        {
            #region ReMove on AssemblyTool!!!
            if (_c__Hotfix0_ctor != null)
                _c__Hotfix0_ctor.__Gen_Delegate_Imp70(this);
            #endregion
        }
        
        /// <summary>
        /// With no bridge set, creation does no extra work; all setup happens in OnBringIn.
        /// </summary>
        public override void OnCreate()
        {
            #region ReMove on AssemblyTool!!!
            if (__Hotfix0_OnCreate != null)
            {
                __Hotfix0_OnCreate.__Gen_Delegate_Imp70(this);
                return;
            }
            #endregion
        }

        public override void OnBringIn()
        {
            #region ReMove on AssemblyTool!!!
            if (__Hotfix0_OnBringIn != null)
            {
                __Hotfix0_OnBringIn.__Gen_Delegate_Imp70(this);
                return;
            }
            #endregion
            // Binds the items first, so the first repeating refresh already has bound items to
            // update.
            this.RefresPage();
            // Unity calls RefreshItems by name right away and then every second, until
            // CancelInvoke in OnDismiss stops it.
            this.InvokeRepeating("RefreshItems", 0, 1f);

            // Added here and removed in OnDismiss, so the handler is attached only between a
            // bring-in and the matching dismiss.
            Messenger.AddListener("AntiWarshipChoosePlaneFinish", this.OnAntiWarshipChoosePlaneFinish);
        }

        public override void OnDismiss()
        {
            #region ReMove on AssemblyTool!!!
            if (__Hotfix0_OnDismiss != null)
            {
                __Hotfix0_OnDismiss.__Gen_Delegate_Imp70(this);
                return;
            }
            #endregion
            // The method name must match the one given to InvokeRepeating, or the repeating
            // refresh keeps running after the page is dismissed.
            this.CancelInvoke("RefreshItems");

            Messenger.RemoveListener("AntiWarshipChoosePlaneFinish", this.OnAntiWarshipChoosePlaneFinish);
        }

        /// <summary>
        /// Walks the config missions in id order and binds the open ones to list slots packed from
        /// index 0.
        /// </summary>
        private void RefresPage()
        {
            #region ReMove on AssemblyTool!!!
            if (__Hotfix0_RefresPage != null)
            {
                __Hotfix0_RefresPage.__Gen_Delegate_Imp70(this);
                return;
            }
            #endregion
            int index = 0;
            for (int i = 0; i < Dravinix.CfgDataCollection.GetNavalBattleCfgData(true).MissionCnt; i++)
            {
                // Mission ids start at 1 while the loop counts from 0.
                int missionId = i + 1;
                NavalBattleBean bean = Dravinix.CfgDataCollection.GetNavalBattleCfgData(true).GetNavalBattleBean(missionId);
            // Skipping does not move index forward, so with 4 missions and mission 2 closed, slots
            // 0, 1 and 2 get missions 1, 3 and 4.
            if (!bean.isOpen)
            {
                continue;
            }
                MissionItem item = this.GetItem(index);
                // The model is passed in so that the item's Click can close the page through it.
                item.BindMission(missionId, this.StandardModel);
                index++;
            }
        }
        
        /// <summary>
        /// Reuses the existing item at pIndex when the collection is long enough. Otherwise it
        /// creates one and appends it, which gives index pIndex only when pIndex equals the current
        /// count, as it does in RefresPage's sequential calls.
        /// </summary>
        private MissionItem GetItem(int pIndex)
        {
           #region ReMove on AssemblyTool!!!
            if (__Hotfix0_GetItem != null)
                return __Hotfix0_GetItem.__Gen_Delegate_Imp293(this, pIndex);
            #endregion
            if (this.StandardModel.MissionItem.Count > pIndex)
                return this.StandardModel.MissionItem.GetItem(pIndex);
            else
            {
                MissionItem item = new MissionItem();
                this.StandardModel.MissionItem.Add(item);
                return item;
            }
        }
        
        private void RefreshItems()
        {
            #region ReMove on AssemblyTool!!!
            if (__Hotfix0_RefreshItems != null)
            {
                __Hotfix0_RefreshItems.__Gen_Delegate_Imp70(this);
                return;
            }
            #endregion
            // The timer can fire when there is no model, so a null model skips the refresh.
            if (this.StandardModel != null)
            {
                this.StandardModel.Refresh();
            }
        }

        private void OnAntiWarshipChoosePlaneFinish()
        {
            #region ReMove on AssemblyTool!!!
            if (__Hotfix0_OnAntiWarshipChoosePlaneFinish != null)
            {
                __Hotfix0_OnAntiWarshipChoosePlaneFinish.__Gen_Delegate_Imp70(this);
                return;
            }
            #endregion
            // Refreshes at once after a plane choice, so the labels do not wait for the next
            // one-second tick.
            this.RefreshItems();
        }
    }
}
