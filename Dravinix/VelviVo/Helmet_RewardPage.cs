/*
 * Runs a reward-track page for a levelled helmet event. It reads score, tickets and season from
 * ProfileMgr.GoldenHelmetProfile and the helmet config, and turns them into bindable properties.
 * It also fills RewardList with one HelmetRewardContext per level; each entry has a silver slot
 * and a gold slot whose state is 0 (not available), 1 (can be received) or 2 (received). OnBringIn
 * runs RefreshBaseInfo first, so GoldUnlock and the level are known, then either builds the list
 * once through InitRewardList or re-evaluates states through RefreshList; profile updates repeat
 * the level math and call RefreshList again. receivedDic and newReceiveDic let received slots be
 * marked by OnPlayTickAni rather than straight away, and each accessor and method except
 * UnlockFadeOutRoutine first hands the call to its static XLua DelegateBridge when one is set.
 */
using System;
using System.CodeDom.Compiler;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using DG.Tweening;
using UIBinding;
using UnityEngine;
using UnityEngine.UI;
using XLua;
using Debug = UnityEngine.Debug;
using Ease = DG.Tweening.Ease;
using Object = UnityEngine.Object;

namespace VelviVo
{ 
    using Dravinix;
    /// <summary>
    /// The public properties below are the binding surface for the view. Each one is backed by one
    /// of the readonly binding objects and written with SetValue(value, false), so the page's logic
    /// only ever assigns properties and never touches the view directly.
    /// </summary>
    public class Helmet_RewardPage : AbstractPage
    { 
        /// <summary>
        /// Backing stores for the bound properties. They are readonly and created in the field
        /// initializers, so every binding keeps the same object for the lifetime of the page.
        /// </summary>
        private readonly IntProperty _privateHelmetLevelProperty = new IntProperty();
        private readonly IntProperty _privateSeasonProperty = new IntProperty();
        private readonly Property<string> _privateProgressStrProperty = new Property<string>();
        private readonly Property<string> _privateLeftTimeProperty = new Property<string>();
        private readonly Property<string> _privateRewardIconProperty = new Property<string>();
        private readonly Property<string> _privateRewardAdProperty = new Property<string>();
        private readonly Vector3Property _privateRewardIconEulerProperty = new Vector3Property();
        private readonly Vector3Property _privateRewardIconScaleProperty = new Vector3Property();
        private readonly Property<string> _privateRewardNameProperty = new Property<string>();
        private readonly IntProperty _privateRewardAmtProperty = new IntProperty();
        private readonly Property<string> _privateRewardDesProperty = new Property<string>();
        private readonly FloatProperty _privateLevProgressProperty = new FloatProperty();
        private readonly BoolProperty _privateGoldUnlockProperty = new BoolProperty();
        private readonly IntProperty _privateLockLargenProperty = new IntProperty();
        private readonly BoolProperty _privateGoldLockVisProperty = new BoolProperty();
        private readonly BoolProperty _privateGoldUnlockVisProperty = new BoolProperty();
        private readonly IntProperty _privateGdUnlockFadeOutProperty = new IntProperty();
        private readonly BoolProperty _privateCanViewProperty = new BoolProperty();
        private readonly BoolProperty _privateIsMaxProperty = new BoolProperty();
        private readonly BoolProperty _privateCanReceiveAllProperty = new BoolProperty();
        private readonly BoolProperty _privateShowCoatAdProperty = new BoolProperty();
        /// <summary>
        /// Holds one entry per helmet level, where index i is level i + 1. Entries are obtained
        /// through UIBindingHelper.GetItem in InitRewardList and are then changed in place by
        /// RefreshList, OnPlayTickAni and RefreshSelectedReward.
        /// </summary>
        private readonly UIBinding.Collection<HelmetRewardContext> _privateRewardList = new UIBinding.Collection<HelmetRewardContext>();
        /// <summary>
        /// Set true only at the end of InitRewardList. OnBringIn uses it to choose between building
        /// the list and refreshing it, and FocusToFirstCanReceiveItem returns at once while it is
        /// false.
        /// </summary>
        private bool inited;
        /// <summary>
        /// Close time of the current season as a server timestamp. RefreshBaseInfo caches it so
        /// that RefreshPerSec can recompute the countdown every second without asking the config
        /// again; it stays 0 when no season was found.
        /// </summary>
        private double closeTimeStamp;
        /// <summary>
        /// Level of the last selected entry. A value of 0 or less means nothing has been selected
        /// yet, which makes RefreshBaseInfo show the max-level golden reward as the default detail.
        /// </summary>
        private int currentSelectLevel;
        /// <summary>
        /// Whether the last selection was the silver slot. RefreshBaseInfo uses it to restore the
        /// same slot on re-entry, and OnTapViewReward uses it to choose between the silver and the
        /// gold reward id.
        /// </summary>
        private bool currentSelectIsSilver;
        /// <summary>
        /// Level last shown to the user, kept apart from the bound HelmetLevel. OnUserProfileUpdate
        /// compares the freshly computed level with it to decide whether to defer the unlock
        /// animation and open LevelUpPage, and only then raises it.
        /// </summary>
        private int helmetLevel;
        /// <summary>
        /// Entry whose slot is currently selected. RefreshSelectedReward clears this entry's
        /// selection flags before it flags the new one, so at most one slot shows as selected at a
        /// time.
        /// </summary>
        private HelmetRewardContext currentRwdModel;
        /// <summary>
        /// Scroll view of the reward list. It is reset to the top on each bring-in and is used to
        /// move the first claimable entry into view; every use checks it for null first.
        /// </summary>
        public ScrollRect scroll;
        /// <summary>
        /// Loop list wrapper that is told the number of entries, which is the max level, once
        /// InitRewardList has built the list.
        /// </summary>
        public LoopItemWrapperExtend LoopItemWrapper;
        /// <summary>
        /// Maps a level to a tag for rewards that were received but are not yet shown as ticked: 1
        /// means silver, 2 means gold and 3 means both. OnPlayTickAni applies these tags and then
        /// clears the dictionary.
        /// </summary>
        public Dictionary<int, int> newReceiveDic = new Dictionary<int, int>();
        /// <summary>
        /// Maps a level to the sum of the tags already shown as received on this page.
        /// AddToReceivedDic adds 1 for silver and 2 for gold, so 0 is none, 1 silver, 2 gold and 3
        /// both. RefreshList reads it so a slot is not moved to state 2 before its tick has been
        /// played.
        /// </summary>
        public Dictionary<int, int> receivedDic = new Dictionary<int, int>();

        /// <summary>
        /// Static hook slots, one for each member below. When a slot holds a bridge, the matching
        /// member forwards the call through the generated __Gen_Delegate_Imp method of the fitting
        /// signature and returns without running its own body. Nothing in this class assigns them.
        /// </summary>
        private static DelegateBridge _c__Hotfix0_ctor;
        private static DelegateBridge __Hotfix0_get_HelmetLevel;
        private static DelegateBridge __Hotfix0_set_HelmetLevel;
        private static DelegateBridge __Hotfix0_get_Season;
        private static DelegateBridge __Hotfix0_set_Season;
        private static DelegateBridge __Hotfix0_get_ProgressStr;
        private static DelegateBridge __Hotfix0_set_ProgressStr;
        private static DelegateBridge __Hotfix0_get_LeftTime;
        private static DelegateBridge __Hotfix0_set_LeftTime;
        private static DelegateBridge __Hotfix0_get_RewardIcon;
        private static DelegateBridge __Hotfix0_set_RewardIcon;
        private static DelegateBridge __Hotfix0_get_RewardAd;
        private static DelegateBridge __Hotfix0_set_RewardAd;
        private static DelegateBridge __Hotfix0_get_RewardIconEuler;
        private static DelegateBridge __Hotfix0_set_RewardIconEuler;
        private static DelegateBridge __Hotfix0_get_RewardIconScale;
        private static DelegateBridge __Hotfix0_set_RewardIconScale;
        private static DelegateBridge __Hotfix0_get_RewardName;
        private static DelegateBridge __Hotfix0_set_RewardName;
        private static DelegateBridge __Hotfix0_get_RewardAmt;
        private static DelegateBridge __Hotfix0_set_RewardAmt;
        private static DelegateBridge __Hotfix0_get_RewardDes;
        private static DelegateBridge __Hotfix0_set_RewardDes;
        private static DelegateBridge __Hotfix0_get_LevProgress;
        private static DelegateBridge __Hotfix0_set_LevProgress;
        private static DelegateBridge __Hotfix0_get_GoldUnlock;
        private static DelegateBridge __Hotfix0_set_GoldUnlock;
        private static DelegateBridge __Hotfix0_get_LockLargen;
        private static DelegateBridge __Hotfix0_set_LockLargen;
        private static DelegateBridge __Hotfix0_get_GoldLockVis;
        private static DelegateBridge __Hotfix0_set_GoldLockVis;
        private static DelegateBridge __Hotfix0_get_GoldUnlockVis;
        private static DelegateBridge __Hotfix0_set_GoldUnlockVis;
        private static DelegateBridge __Hotfix0_get_GdUnlockFadeOut;
        private static DelegateBridge __Hotfix0_set_GdUnlockFadeOut;
        private static DelegateBridge __Hotfix0_get_CanView;
        private static DelegateBridge __Hotfix0_set_CanView;
        private static DelegateBridge __Hotfix0_get_IsMax;
        private static DelegateBridge __Hotfix0_set_IsMax;
        private static DelegateBridge __Hotfix0_get_CanReceiveAll;
        private static DelegateBridge __Hotfix0_set_CanReceiveAll;
        private static DelegateBridge __Hotfix0_get_ShowCoatAd;
        private static DelegateBridge __Hotfix0_set_ShowCoatAd;
        private static DelegateBridge __Hotfix0_get_RewardList;
        private static DelegateBridge __Hotfix0_OnCreate;
        private static DelegateBridge __Hotfix0_OnBringIn;
        private static DelegateBridge __Hotfix0_OnFinishBringIn;
        private static DelegateBridge __Hotfix0_OnDismiss;
        private static DelegateBridge __Hotfix0_FocusToFirstCanReceiveItem;
        private static DelegateBridge __Hotfix0_OnUserProfileUpdate;
        private static DelegateBridge __Hotfix0_RefreshBaseInfo;
        private static DelegateBridge __Hotfix0_ShowBestCoat;
        private static DelegateBridge __Hotfix0_OnPlayUnlockAni;
        private static DelegateBridge __Hotfix0_OnTapTest;
        private static DelegateBridge __Hotfix0_OnPlayAniFinish;
        private static DelegateBridge __Hotfix0_StartUnlockFadeOut;
        private static DelegateBridge __Hotfix0_OnFadeOutFinish;
        private static DelegateBridge __Hotfix0_OnPlayTickAni;
        private static DelegateBridge __Hotfix0_AddToReceivedDic;
        private static DelegateBridge __Hotfix0_RefreshSelectedReward;
        private static DelegateBridge __Hotfix0_RefreshPerSec;
        private static DelegateBridge __Hotfix0_RefreshList;
        private static DelegateBridge __Hotfix0_InitRewardList;
        private static DelegateBridge __Hotfix0_OnTapGetPoint;
        private static DelegateBridge __Hotfix0_OnTapBuyLevel;
        private static DelegateBridge __Hotfix0_OnTapViewReward;
        private static DelegateBridge __Hotfix0_OnTapAdvance;
        private static DelegateBridge __Hotfix0_OnTapGoldLock;
        private static DelegateBridge __Hotfix0_OnTapReceiveAll;
 
        #region Auto Generated Code
        /// <summary>
        /// Only the hook check lives here. The field initializers above already create every
        /// binding object and both dictionaries.
        /// </summary>
        public Helmet_RewardPage()
        {
            DelegateBridge __Hotfix_ctor = _c__Hotfix0_ctor;
            if(__Hotfix_ctor != null)
            {
                __Hotfix_ctor.__Gen_Delegate_Imp70(this);
                return;
            }
            
        }
		
		/// <summary>
		/// Level computed from the current score through the helmet config, written by
		/// RefreshBaseInfo and OnUserProfileUpdate. Like every property here, it reads from and
		/// writes to its backing binding object unless a hook is set.
		/// </summary>
		public int HelmetLevel
        {
            get
            {
                DelegateBridge __Hotfix_get_HelmetLevel = __Hotfix0_get_HelmetLevel;
                if(__Hotfix_get_HelmetLevel != null)
                {
                    return __Hotfix_get_HelmetLevel.__Gen_Delegate_Imp57(this);
                }
                
                return _privateHelmetLevelProperty.GetValue();
            }

            set
            {
                DelegateBridge __Hotfix_set_HelmetLevel = __Hotfix0_set_HelmetLevel;
                if(__Hotfix_set_HelmetLevel != null)
                {
                    __Hotfix_set_HelmetLevel.__Gen_Delegate_Imp58(this, value);
                    return;
                }
                
                _privateHelmetLevelProperty.SetValue(value, false);

            }
		}
		
		/// <summary>
		/// Season number of the config season that is active at server time, or the profile's
		/// season id when no season is found. ShowBestCoat reads it to pick its images, so it must
		/// be set before that call.
		/// </summary>
		public int Season
        {
            get
            {
                DelegateBridge __Hotfix_get_Season = __Hotfix0_get_Season;
                if(__Hotfix_get_Season != null)
                {
                    return __Hotfix_get_Season.__Gen_Delegate_Imp57(this);
                }
                
                return _privateSeasonProperty.GetValue();
            }

            set
            {
                DelegateBridge __Hotfix_set_Season = __Hotfix0_set_Season;
                if(__Hotfix_set_Season != null)
                {
                    __Hotfix_set_Season.__Gen_Delegate_Imp58(this, value);
                    return;
                }
                
                _privateSeasonProperty.SetValue(value, false);

            }
		}
		
		/// <summary>
		/// Holds either the localized "Max" text or the points gained within the current level over
		/// the points it needs. For example, a score of 250 with a level minimum of 200 and a need
		/// of 100 gives "50/100".
		/// </summary>
		public string ProgressStr
        {
            get
            {
                DelegateBridge __Hotfix_get_ProgressStr = __Hotfix0_get_ProgressStr;
                if(__Hotfix_get_ProgressStr != null)
                {
                    return __Hotfix_get_ProgressStr.__Gen_Delegate_Imp59(this);
                }
                
                return _privateProgressStrProperty.GetValue();
            }

            set
            {
                DelegateBridge __Hotfix_set_ProgressStr = __Hotfix0_set_ProgressStr;
                if(__Hotfix_set_ProgressStr != null)
                {
                    __Hotfix_set_ProgressStr.__Gen_Delegate_Imp60(this, value);
                    return;
                }
                
                _privateProgressStrProperty.SetValue(value, false);

            }
		}
		
		/// <summary>
		/// Countdown text that RefreshPerSec rewrites every second, replaced by the localized ended
		/// text once the season close time has passed.
		/// </summary>
		public string LeftTime
        {
            get
            {
                DelegateBridge __Hotfix_get_LeftTime = __Hotfix0_get_LeftTime;
                if(__Hotfix_get_LeftTime != null)
                {
                    return __Hotfix_get_LeftTime.__Gen_Delegate_Imp59(this);
                }
                
                return _privateLeftTimeProperty.GetValue();
            }

            set
            {
                DelegateBridge __Hotfix_set_LeftTime = __Hotfix0_set_LeftTime;
                if(__Hotfix_set_LeftTime != null)
                {
                    __Hotfix_set_LeftTime.__Gen_Delegate_Imp60(this, value);
                    return;
                }
                
                _privateLeftTimeProperty.SetValue(value, false);

            }
		}
		
		/// <summary>
		/// Icon of the selected reward in the detail area. It comes from the season coat ad image,
		/// a coat icon or a generic reward icon, depending on the reward id.
		/// </summary>
		public string RewardIcon
        {
            get
            {
                DelegateBridge __Hotfix_get_RewardIcon = __Hotfix0_get_RewardIcon;
                if(__Hotfix_get_RewardIcon != null)
                {
                    return __Hotfix_get_RewardIcon.__Gen_Delegate_Imp59(this);
                }
                
                return _privateRewardIconProperty.GetValue();
            }

            set
            {
                DelegateBridge __Hotfix_set_RewardIcon = __Hotfix0_set_RewardIcon;
                if(__Hotfix_set_RewardIcon != null)
                {
                    __Hotfix_set_RewardIcon.__Gen_Delegate_Imp60(this, value);
                    return;
                }
                
                _privateRewardIconProperty.SetValue(value, false);

            }
		}
		
		/// <summary>
		/// Second season image set by ShowBestCoat alongside RewardIcon. No other code here writes
		/// it.
		/// </summary>
		public string RewardAd
        {
            get
            {
                DelegateBridge __Hotfix_get_RewardAd = __Hotfix0_get_RewardAd;
                if(__Hotfix_get_RewardAd != null)
                {
                    return __Hotfix_get_RewardAd.__Gen_Delegate_Imp59(this);
                }
                
                return _privateRewardAdProperty.GetValue();
            }

            set
            {
                DelegateBridge __Hotfix_set_RewardAd = __Hotfix0_set_RewardAd;
                if(__Hotfix_set_RewardAd != null)
                {
                    __Hotfix_set_RewardAd.__Gen_Delegate_Imp60(this, value);
                    return;
                }
                
                _privateRewardAdProperty.SetValue(value, false);

            }
		}
		
		/// <summary>
		/// Rotation of the detail icon. Generic rewards get it back from UIDataUtils.GetRewardIcon,
		/// while coats and the best coat reset it to zero.
		/// </summary>
		public Vector3 RewardIconEuler
        {
            get
            {
                DelegateBridge __Hotfix_get_RewardIconEuler = __Hotfix0_get_RewardIconEuler;
                if(__Hotfix_get_RewardIconEuler != null)
                {
                    return __Hotfix_get_RewardIconEuler.__Gen_Delegate_Imp118(this);
                }
                
                return _privateRewardIconEulerProperty.GetValue();
            }

            set
            {
                DelegateBridge __Hotfix_set_RewardIconEuler = __Hotfix0_set_RewardIconEuler;
                if(__Hotfix_set_RewardIconEuler != null)
                {
                    __Hotfix_set_RewardIconEuler.__Gen_Delegate_Imp185(this, value);
                    return;
                }
                
                _privateRewardIconEulerProperty.SetValue(value, false);

            }
		}
		
		/// <summary>
		/// Scale of the detail icon. It is taken from GetRewardIcon for generic rewards and forced
		/// to unit scale for coats.
		/// </summary>
		public Vector3 RewardIconScale
        {
            get
            {
                DelegateBridge __Hotfix_get_RewardIconScale = __Hotfix0_get_RewardIconScale;
                if(__Hotfix_get_RewardIconScale != null)
                {
                    return __Hotfix_get_RewardIconScale.__Gen_Delegate_Imp118(this);
                }
                
                return _privateRewardIconScaleProperty.GetValue();
            }

            set
            {
                DelegateBridge __Hotfix_set_RewardIconScale = __Hotfix0_set_RewardIconScale;
                if(__Hotfix_set_RewardIconScale != null)
                {
                    __Hotfix_set_RewardIconScale.__Gen_Delegate_Imp185(this, value);
                    return;
                }
                
                _privateRewardIconScaleProperty.SetValue(value, false);

            }
		}
		
		public string RewardName
        {
            get
            {
                DelegateBridge __Hotfix_get_RewardName = __Hotfix0_get_RewardName;
                if(__Hotfix_get_RewardName != null)
                {
                    return __Hotfix_get_RewardName.__Gen_Delegate_Imp59(this);
                }
                
                return _privateRewardNameProperty.GetValue();
            }

            set
            {
                DelegateBridge __Hotfix_set_RewardName = __Hotfix0_set_RewardName;
                if(__Hotfix_set_RewardName != null)
                {
                    __Hotfix_set_RewardName.__Gen_Delegate_Imp60(this, value);
                    return;
                }
                
                _privateRewardNameProperty.SetValue(value, false);

            }
		}
		
		/// <summary>
		/// Amount for the selected slot, which is the silver or gold amount of the entry, or 1 for
		/// the best coat shown by ShowBestCoat.
		/// </summary>
		public int RewardAmt
        {
            get
            {
                DelegateBridge __Hotfix_get_RewardAmt = __Hotfix0_get_RewardAmt;
                if(__Hotfix_get_RewardAmt != null)
                {
                    return __Hotfix_get_RewardAmt.__Gen_Delegate_Imp57(this);
                }
                
                return _privateRewardAmtProperty.GetValue();
            }

            set
            {
                DelegateBridge __Hotfix_set_RewardAmt = __Hotfix0_set_RewardAmt;
                if(__Hotfix_set_RewardAmt != null)
                {
                    __Hotfix_set_RewardAmt.__Gen_Delegate_Imp58(this, value);
                    return;
                }
                
                _privateRewardAmtProperty.SetValue(value, false);

            }
		}
		
		public string RewardDes
        {
            get
            {
                DelegateBridge __Hotfix_get_RewardDes = __Hotfix0_get_RewardDes;
                if(__Hotfix_get_RewardDes != null)
                {
                    return __Hotfix_get_RewardDes.__Gen_Delegate_Imp59(this);
                }
                
                return _privateRewardDesProperty.GetValue();
            }

            set
            {
                DelegateBridge __Hotfix_set_RewardDes = __Hotfix0_set_RewardDes;
                if(__Hotfix_set_RewardDes != null)
                {
                    __Hotfix_set_RewardDes.__Gen_Delegate_Imp60(this, value);
                    return;
                }
                
                _privateRewardDesProperty.SetValue(value, false);

            }
		}
		
		/// <summary>
		/// Fill value of the level bar, taken from CalcLevelProgress below max level and set to
		/// exactly 1 at max level.
		/// </summary>
		public float LevProgress
        {
            get
            {
                DelegateBridge __Hotfix_get_LevProgress = __Hotfix0_get_LevProgress;
                if(__Hotfix_get_LevProgress != null)
                {
                    return __Hotfix_get_LevProgress.__Gen_Delegate_Imp91(this);
                }
                
                return _privateLevProgressProperty.GetValue();
            }

            set
            {
                DelegateBridge __Hotfix_set_LevProgress = __Hotfix0_set_LevProgress;
                if(__Hotfix_set_LevProgress != null)
                {
                    __Hotfix_set_LevProgress.__Gen_Delegate_Imp84(this, value);
                    return;
                }
                
                _privateLevProgressProperty.SetValue(value, false);

            }
		}
		
		/// <summary>
		/// Set by OnPlayUnlockAni to whether the profile holds at least one ticket. It gates the
		/// gold states in RefreshList, the gold ticks in OnPlayTickAni and CanReceiveAll.
		/// </summary>
		public bool GoldUnlock
        {
            get
            {
                DelegateBridge __Hotfix_get_GoldUnlock = __Hotfix0_get_GoldUnlock;
                if(__Hotfix_get_GoldUnlock != null)
                {
                    return __Hotfix_get_GoldUnlock.__Gen_Delegate_Imp67(this);
                }
                
                return _privateGoldUnlockProperty.GetValue();
            }

            set
            {
                DelegateBridge __Hotfix_set_GoldUnlock = __Hotfix0_set_GoldUnlock;
                if(__Hotfix_set_GoldUnlock != null)
                {
                    __Hotfix_set_GoldUnlock.__Gen_Delegate_Imp76(this, value);
                    return;
                }
                
                _privateGoldUnlockProperty.SetValue(value, false);

            }
		}
		
		/// <summary>
		/// Integer trigger for the lock animation, which OnPlayUnlockAni and OnTapTest set to 1.
		/// </summary>
		public int LockLargen
        {
            get
            {
                DelegateBridge __Hotfix_get_LockLargen = __Hotfix0_get_LockLargen;
                if(__Hotfix_get_LockLargen != null)
                {
                    return __Hotfix_get_LockLargen.__Gen_Delegate_Imp57(this);
                }
                
                return _privateLockLargenProperty.GetValue();
            }

            set
            {
                DelegateBridge __Hotfix_set_LockLargen = __Hotfix0_set_LockLargen;
                if(__Hotfix_set_LockLargen != null)
                {
                    __Hotfix_set_LockLargen.__Gen_Delegate_Imp58(this, value);
                    return;
                }
                
                _privateLockLargenProperty.SetValue(value, false);

            }
		}
		
		/// <summary>
		/// Visibility of the locked gold badge. Without a pending animation it is true exactly when
		/// gold is not unlocked, and OnPlayAniFinish turns it off when it shows the unlocked badge.
		/// </summary>
		public bool GoldLockVis
        {
            get
            {
                DelegateBridge __Hotfix_get_GoldLockVis = __Hotfix0_get_GoldLockVis;
                if(__Hotfix_get_GoldLockVis != null)
                {
                    return __Hotfix_get_GoldLockVis.__Gen_Delegate_Imp67(this);
                }
                
                return _privateGoldLockVisProperty.GetValue();
            }

            set
            {
                DelegateBridge __Hotfix_set_GoldLockVis = __Hotfix0_set_GoldLockVis;
                if(__Hotfix_set_GoldLockVis != null)
                {
                    __Hotfix_set_GoldLockVis.__Gen_Delegate_Imp76(this, value);
                    return;
                }
                
                _privateGoldLockVisProperty.SetValue(value, false);

            }
		}
		
		/// <summary>
		/// Visibility of the unlocked gold badge. OnPlayUnlockAni always clears it, and only
		/// OnPlayAniFinish sets it.
		/// </summary>
		public bool GoldUnlockVis
        {
            get
            {
                DelegateBridge __Hotfix_get_GoldUnlockVis = __Hotfix0_get_GoldUnlockVis;
                if(__Hotfix_get_GoldUnlockVis != null)
                {
                    return __Hotfix_get_GoldUnlockVis.__Gen_Delegate_Imp67(this);
                }
                
                return _privateGoldUnlockVisProperty.GetValue();
            }

            set
            {
                DelegateBridge __Hotfix_set_GoldUnlockVis = __Hotfix0_set_GoldUnlockVis;
                if(__Hotfix_set_GoldUnlockVis != null)
                {
                    __Hotfix_set_GoldUnlockVis.__Gen_Delegate_Imp76(this, value);
                    return;
                }
                
                _privateGoldUnlockVisProperty.SetValue(value, false);

            }
		}
		
		/// <summary>
		/// Trigger for the fade of the unlocked badge. UnlockFadeOutRoutine resets it to 0 and sets
		/// it to 1 after 1.5 real seconds.
		/// </summary>
		public int GdUnlockFadeOut
        {
            get
            {
                DelegateBridge __Hotfix_get_GdUnlockFadeOut = __Hotfix0_get_GdUnlockFadeOut;
                if(__Hotfix_get_GdUnlockFadeOut != null)
                {
                    return __Hotfix_get_GdUnlockFadeOut.__Gen_Delegate_Imp57(this);
                }
                
                return _privateGdUnlockFadeOutProperty.GetValue();
            }

            set
            {
                DelegateBridge __Hotfix_set_GdUnlockFadeOut = __Hotfix0_set_GdUnlockFadeOut;
                if(__Hotfix_set_GdUnlockFadeOut != null)
                {
                    __Hotfix_set_GdUnlockFadeOut.__Gen_Delegate_Imp58(this, value);
                    return;
                }
                
                _privateGdUnlockFadeOutProperty.SetValue(value, false);

            }
		}
		
		/// <summary>
		/// True when the detail area shows a coat, meaning a reward id starting with TZ_ or the
		/// default max-level golden reward. OnTapViewReward does nothing while it is false.
		/// </summary>
		public bool CanView
        {
            get
            {
                DelegateBridge __Hotfix_get_CanView = __Hotfix0_get_CanView;
                if(__Hotfix_get_CanView != null)
                {
                    return __Hotfix_get_CanView.__Gen_Delegate_Imp67(this);
                }
                
                return _privateCanViewProperty.GetValue();
            }

            set
            {
                DelegateBridge __Hotfix_set_CanView = __Hotfix0_set_CanView;
                if(__Hotfix_set_CanView != null)
                {
                    __Hotfix_set_CanView.__Gen_Delegate_Imp76(this, value);
                    return;
                }
                
                _privateCanViewProperty.SetValue(value, false);

            }
		}
		
		/// <summary>
		/// True once HelmetLevel reaches the config's MaxLevel. At that point the progress text and
		/// bar switch to their max forms.
		/// </summary>
		public bool IsMax
        {
            get
            {
                DelegateBridge __Hotfix_get_IsMax = __Hotfix0_get_IsMax;
                if(__Hotfix_get_IsMax != null)
                {
                    return __Hotfix_get_IsMax.__Gen_Delegate_Imp67(this);
                }
                
                return _privateIsMaxProperty.GetValue();
            }

            set
            {
                DelegateBridge __Hotfix_set_IsMax = __Hotfix0_set_IsMax;
                if(__Hotfix_set_IsMax != null)
                {
                    __Hotfix_set_IsMax.__Gen_Delegate_Imp76(this, value);
                    return;
                }
                
                _privateIsMaxProperty.SetValue(value, false);

            }
		}
		
		/// <summary>
		/// True only when gold is unlocked and at least one silver or gold slot is claimable.
		/// InitRewardList and RefreshList recompute it.
		/// </summary>
		public bool CanReceiveAll
        {
            get
            {
                DelegateBridge __Hotfix_get_CanReceiveAll = __Hotfix0_get_CanReceiveAll;
                if(__Hotfix_get_CanReceiveAll != null)
                {
                    return __Hotfix_get_CanReceiveAll.__Gen_Delegate_Imp67(this);
                }
                
                return _privateCanReceiveAllProperty.GetValue();
            }

            set
            {
                DelegateBridge __Hotfix_set_CanReceiveAll = __Hotfix0_set_CanReceiveAll;
                if(__Hotfix_set_CanReceiveAll != null)
                {
                    __Hotfix_set_CanReceiveAll.__Gen_Delegate_Imp76(this, value);
                    return;
                }
                
                _privateCanReceiveAllProperty.SetValue(value, false);

            }
		}
		
		/// <summary>
		/// True while the detail area shows the season coat ad from ShowBestCoat. It is cleared at
		/// the start of each RefreshSelectedReward.
		/// </summary>
		public bool ShowCoatAd
        {
            get
            {
                DelegateBridge __Hotfix_get_ShowCoatAd = __Hotfix0_get_ShowCoatAd;
                if(__Hotfix_get_ShowCoatAd != null)
                {
                    return __Hotfix_get_ShowCoatAd.__Gen_Delegate_Imp67(this);
                }
                
                return _privateShowCoatAdProperty.GetValue();
            }

            set
            {
                DelegateBridge __Hotfix_set_ShowCoatAd = __Hotfix0_set_ShowCoatAd;
                if(__Hotfix_set_ShowCoatAd != null)
                {
                    __Hotfix_set_ShowCoatAd.__Gen_Delegate_Imp76(this, value);
                    return;
                }
                
                _privateShowCoatAdProperty.SetValue(value, false);

            }
		}
		
		/// <summary>
		/// Has no setter. The collection object itself is fixed, and only its items change.
		/// </summary>
		public UIBinding.Collection<HelmetRewardContext> RewardList
        {
            get
            {
                DelegateBridge __Hotfix_get_RewardList = __Hotfix0_get_RewardList;
                if(__Hotfix_get_RewardList != null)
                {
                    return __Hotfix_get_RewardList.__Gen_Delegate_Imp273(this);
                }
                
                return _privateRewardList;
            }
		}

        /// <summary>
        /// Does nothing beyond the hook check; all setup of the page happens in OnBringIn.
        /// </summary>
        public override void OnCreate()
        {
            DelegateBridge __Hotfix_OnCreate = __Hotfix0_OnCreate;
            if(__Hotfix_OnCreate != null)
            {
                __Hotfix_OnCreate.__Gen_Delegate_Imp70(this);
                return;
            }
            
        }

        public override void OnBringIn()
        {
            DelegateBridge __Hotfix_OnBringIn = __Hotfix0_OnBringIn;
            if(__Hotfix_OnBringIn != null)
            {
                __Hotfix_OnBringIn.__Gen_Delegate_Imp70(this);
                return;
            }
            
            // Runs first so that GoldUnlock, HelmetLevel and the helmetLevel baseline are current
            // before the slot states are computed from them.
            RefreshBaseInfo();
            
            if (scroll != null)
			{
				// In Unity's ScrollRect, a vertical normalized position of 1 is the top, so each
				// bring-in starts at the top of the list.
				scroll.verticalNormalizedPosition = 1f;
			}
            
            // The list is built once. Later bring-ins only recompute the slot states on the
            // existing entries.
            if (!inited)
			{
				InitRewardList();
			}
			else
			{
				RefreshList();
			}
			// Paired with the RemoveListener in OnDismiss. Delegates over the same instance method
			// compare equal in .NET, so the new Callback built there matches this one.
			Messenger.AddListener("UserProfileUpdated", new Messegers.Callback(OnUserProfileUpdate));
			// The listener is already in place when the season refresh is requested.
			ProfileMgr.GoldenHelmetProfile.TryRefreshSeason();
        }

        public override void OnFinishBringIn()
        {
            DelegateBridge __Hotfix_OnFinishBringIn = __Hotfix0_OnFinishBringIn;
            if(__Hotfix_OnFinishBringIn != null)
            {
                __Hotfix_OnFinishBringIn.__Gen_Delegate_Imp70(this);
                return;
            }
            
            // The base bring-in finishes first; the scroll to a claimable entry follows it.
            base.OnFinishBringIn();
            
            // Before InitRewardList has run, this call returns without scrolling.
            FocusToFirstCanReceiveItem();
        }

        public override void OnDismiss()
        {
            DelegateBridge __Hotfix_OnDismiss = __Hotfix0_OnDismiss;
            if(__Hotfix_OnDismiss != null)
            {
                __Hotfix_OnDismiss.__Gen_Delegate_Imp70(this);
                return;
            }
            
            // Unsubscribe so that a dismissed page no longer reacts to profile updates.
            Messenger.RemoveListener("UserProfileUpdated", new Messegers.Callback(OnUserProfileUpdate));
			// Stops the RefreshPerSec repetition that RefreshBaseInfo started, so each bring-in
			// starts with no repetition active.
			CancelInvoke();
			// Stops a pending UnlockFadeOutRoutine. If the page is dismissed within the 1.5
			// seconds, GdUnlockFadeOut stays at 0.
			StopAllCoroutines();
			base.OnDismiss();
        }

        private void FocusToFirstCanReceiveItem()
        {
            DelegateBridge __Hotfix_FocusToFirstCanReceiveItem = __Hotfix0_FocusToFirstCanReceiveItem;
            if(__Hotfix_FocusToFirstCanReceiveItem != null)
            {
                __Hotfix_FocusToFirstCanReceiveItem.__Gen_Delegate_Imp70(this);
                return;
            }
            
            if (!inited)
			{
				return;
			}
			// Fallback target when nothing is claimable: the list index equal to the current
			// level. Because index i is level i + 1, level 5 gives index 5, which is the level 6
			// entry.
			int targetIndex = HelmetLevel;
			int i = 0;
			for (int j = RewardList.Count; i < j; i++)
			{
				HelmetRewardContext item = RewardList.GetItem(i);
				// The first entry with either slot in state 1 wins, and the search stops there.
				if (item.SilverState == 1 || item.GoldState == 1)
				{
					targetIndex = i;
					break;
				}
			}
			if (scroll != null)
			{
				// The scroll is animated over 0.5 seconds with linear easing.
				scroll.MoveTargetToViewportInLoopList(targetIndex, new Vector2(185f, 760f), Vector2.zero, 0.5f, false, Ease.Linear);
			}
        }

        private void OnUserProfileUpdate()
        {
            DelegateBridge __Hotfix_OnUserProfileUpdate = __Hotfix0_OnUserProfileUpdate;
            if(__Hotfix_OnUserProfileUpdate != null)
            {
                __Hotfix_OnUserProfileUpdate.__Gen_Delegate_Imp70(this);
                return;
            }
            
            // Uses the same level and progress math as RefreshBaseInfo, but compares the result
            // with the earlier helmetLevel before updating it.
            IGoldenHelmetCfgData goldenHelmetCfgData = CfgDataCollection.GetGoldenHelmetCfgData(true);
			int ticket = ProfileMgr.GoldenHelmetProfile.GetTicket();
			int currentScore = ProfileMgr.GoldenHelmetProfile.GetCurrentScore();
			HelmetLevel = goldenHelmetCfgData.GetLevel(currentScore);
			if (HelmetLevel >= goldenHelmetCfgData.MaxLevel)
			{
				IsMax = true;
				ProgressStr = LanguageManager.GetValue("Max");
				LevProgress = 1f;
			}
			else
			{
				IsMax = false;
				int minScore = goldenHelmetCfgData.GetMinScore(HelmetLevel);
				int levelUpNeedScore = goldenHelmetCfgData.GetLevelUpNeedScore(HelmetLevel);
				ProgressStr = currentScore - minScore + "/" + levelUpNeedScore;
				LevProgress = goldenHelmetCfgData.CalcLevelProgress(currentScore);
			}
			// immediatelyShow is false when the level has just changed. In that case a pending
			// unlock animation is deferred and the PlayUnlockAni preference stays set; with an
			// unchanged level, it plays now.
			OnPlayUnlockAni(ticket > 0, helmetLevel == HelmetLevel);
			// Only a rise opens LevelUpPage, after which the baseline is raised so the same rise
			// is not reported twice. A drop leaves helmetLevel unchanged.
			if (HelmetLevel > helmetLevel)
			{
				PageMgr.ShowPopPage("LevelUpPage", PageParam.Hash("isLevelUp", false));
				helmetLevel = HelmetLevel;
			}
			// Re-evaluates the slot states against the new level and the GoldUnlock value just set
			// by OnPlayUnlockAni.
			RefreshList();
        }

        private void RefreshBaseInfo()
        {
            DelegateBridge __Hotfix_RefreshBaseInfo = __Hotfix0_RefreshBaseInfo;
            if(__Hotfix_RefreshBaseInfo != null)
            {
                __Hotfix_RefreshBaseInfo.__Gen_Delegate_Imp70(this);
                return;
            }
            
            IGoldenHelmetCfgData goldenHelmetCfgData = CfgDataCollection.GetGoldenHelmetCfgData(true);
			int ticket = ProfileMgr.GoldenHelmetProfile.GetTicket();
			double serverTimestamp = TimeManager.Inst.ServerTimestamp;
			// Null when no configured season covers the current server time.
			GoldenHelmetSeason seasonAtGivenTime = goldenHelmetCfgData.GetSeasonAtGivenTime(serverTimestamp);
			if (seasonAtGivenTime != null)
			{
				Season = seasonAtGivenTime.number;
				DateTime now = TimeManager.TimestampToLocalTime(serverTimestamp);
				DateTime closeTime = TimeManager.TimestampToLocalTime(seasonAtGivenTime.closeTimestamp);
				// Cached for RefreshPerSec, which reads only this field on each tick.
				if (this.closeTimeStamp != seasonAtGivenTime.closeTimestamp)
				{
					this.closeTimeStamp = seasonAtGivenTime.closeTimestamp;
				}
				// Both times are converted to local time before subtracting, and the difference is
				// the remaining time of the season.
				TimeSpan timeSpan = closeTime - now;
				double totalSeconds = timeSpan.TotalSeconds;
				if (totalSeconds > 0.0)
				{
					// Starts the countdown with an immediate first tick followed by one each
					// second. RefreshPerSec cancels it once the time runs out.
					InvokeRepeating("RefreshPerSec", 0f, 1f);
				}
				else
				{
					LeftTime = LanguageManager.GetValue("ActivityEnds");
				}
			}
			else
			{
				// With no active season, the page falls back to the profile's season id and shows
				// the ended text directly, without a countdown.
				Season = ProfileMgr.GoldenHelmetProfile.GetSeasonId();
				LeftTime = LanguageManager.GetValue("ActivityEnds");
			}
			// When nothing is selected yet, the golden reward of the max level is shown as the
			// default. Its id is the part of the config string before the first ':'.
			if (this.currentSelectLevel <= 0 || this.currentRwdModel == null)
			{
				string goldenRwd = goldenHelmetCfgData.GetGoldenRwd(goldenHelmetCfgData.MaxLevel);
				string[] rewardParts = goldenRwd.Split(':');
				string rewardId = rewardParts[0];
				CanView = true;
				// Season was set above, so ShowBestCoat picks this season's images.
				ShowBestCoat();
				RewardName = LocalizeUtils.GetRewardName(rewardId);
				RewardDes = LocalizeUtils.GetRewardDes(rewardId);
			}
			else if (this.currentRwdModel != null)
			{
				// Re-selecting the saved entry and slot restores the detail area after re-entry.
				RefreshSelectedReward(this.currentRwdModel, this.currentSelectIsSilver);
			}
			// Called before HelmetLevel is recomputed. It sets GoldUnlock from ticket > 0, so
			// InitRewardList and RefreshList see the current value.
			OnPlayUnlockAni(ticket > 0, true);
			int currentScore = ProfileMgr.GoldenHelmetProfile.GetCurrentScore();
			HelmetLevel = goldenHelmetCfgData.GetLevel(currentScore);
			if (HelmetLevel >= goldenHelmetCfgData.MaxLevel)
			{
				IsMax = true;
				ProgressStr = LanguageManager.GetValue("Max");
				LevProgress = 1f;
			}
			else
			{
				IsMax = false;
				int minScore = goldenHelmetCfgData.GetMinScore(HelmetLevel);
				int levelUpNeedScore = goldenHelmetCfgData.GetLevelUpNeedScore(HelmetLevel);
				ProgressStr = currentScore - minScore + "/" + levelUpNeedScore;
				LevProgress = goldenHelmetCfgData.CalcLevelProgress(currentScore);
			}
			// Baseline that OnUserProfileUpdate uses for its level-change check.
			this.helmetLevel = HelmetLevel;
        }

        private void ShowBestCoat()
        {
            DelegateBridge __Hotfix_ShowBestCoat = __Hotfix0_ShowBestCoat;
            if(__Hotfix_ShowBestCoat != null)
            {
                __Hotfix_ShowBestCoat.__Gen_Delegate_Imp70(this);
                return;
            }
            
            // Both images are looked up by Season, so every caller sets Season first.
            RewardIcon = UIDataUtils.GetHelmetCoatAdImage(Season);
			RewardAd = UIDataUtils.GetHelmetCoatAdIcon(Season);
			// Rotation, scale and amount are reset so that values left by an earlier generic
			// reward do not carry over to the coat.
			RewardIconEuler = Vector3.zero;
			RewardIconScale = Vector3.one;
			RewardAmt = 1;
			ShowCoatAd = true;
        }

        public void OnPlayUnlockAni(bool unlock = false, bool immediatelyShow = true)
        {
            DelegateBridge __Hotfix_OnPlayUnlockAni = __Hotfix0_OnPlayUnlockAni;
            if(__Hotfix_OnPlayUnlockAni != null)
            {
                __Hotfix_OnPlayUnlockAni.__Gen_Delegate_Imp274(this, unlock, immediatelyShow);
                return;
            }
            
            // GoldUnlock follows the ticket state. The unlocked badge is hidden here and only
            // shown again by OnPlayAniFinish.
            GoldUnlock = unlock;
			GoldUnlockVis = false;
			// A nonzero PlayUnlockAni preference marks a pending unlock animation. It only plays
			// when gold is actually unlocked.
			int playUnlockAni = PlayerPrefs.GetInt("PlayUnlockAni", 0);
			if (playUnlockAni != 0 && unlock)
			{
				// Deferred case: the preference stays set and GoldLockVis is left untouched, so a
				// later call with immediatelyShow true plays the animation.
				if (!immediatelyShow)
				{
					return;
				}
				// The block page covers the screen while the animation runs, and OnFadeOutFinish
				// hides it again.
				PageMgr.ShowBlockPage("BlockPage", PageParam.Hash("CircleActive", false));
				LockLargen = 1;
				// The preference is cleared so the animation plays once per pending flag.
				PlayerPrefs.SetInt("PlayUnlockAni", 0);
				return;
			}
			// Without a pending animation, the lock badge simply reflects the state: shown when
			// gold is not unlocked and hidden when it is.
			GoldLockVis = !unlock;
        }

        public void OnTapTest()
        {
            DelegateBridge __Hotfix_OnTapTest = __Hotfix0_OnTapTest;
            if(__Hotfix_OnTapTest != null)
            {
                __Hotfix_OnTapTest.__Gen_Delegate_Imp70(this);
                return;
            }
            
            // Replays the lock animation whatever the ticket or the preference holds, using the
            // same block page as the real path.
            this.GoldLockVis = true;
			this.GoldUnlockVis = false;
			// LockLargen is written 0 and then 1, so its binding receives both values in that
			// order.
			this.LockLargen = 0;
			this.LockLargen = 1;
			PageMgr.ShowBlockPage("BlockPage", PageParam.Hash("CircleActive", false));
        }

        public void OnPlayAniFinish()
        {
            DelegateBridge __Hotfix_OnPlayAniFinish = __Hotfix0_OnPlayAniFinish;
            if(__Hotfix_OnPlayAniFinish != null)
            {
                __Hotfix_OnPlayAniFinish.__Gen_Delegate_Imp70(this);
                return;
            }
            
            // Swaps the locked badge for the unlocked one, plays the unlock particle and then
            // starts the delayed fade.
            this.GoldLockVis = false;
			this.GoldUnlockVis = true;
			ParticleControllerUtil.Inst.Play("UnlockParticle", 0);
			// Goes through StartUnlockFadeOut, so a hook can replace the routine that
			// StartCoroutine drives.
			StartCoroutine(this.StartUnlockFadeOut());
        }

		private IEnumerator StartUnlockFadeOut()
		{
            DelegateBridge __Hotfix_StartUnlockFadeOut = __Hotfix0_StartUnlockFadeOut;
            if(__Hotfix_StartUnlockFadeOut != null)
            {
                return __Hotfix_StartUnlockFadeOut.__Gen_Delegate_Imp169(this);
            }
            
            // Returns the enumerator without running it; StartCoroutine in OnPlayAniFinish drives
            // it.
            return UnlockFadeOutRoutine();
        }

        private IEnumerator UnlockFadeOutRoutine()
        {
            // Resets the fade trigger, waits 1.5 seconds of unscaled real time so that
            // Time.timeScale does not stretch the wait, and then sets the trigger to 1.
            this.GdUnlockFadeOut = 0;
            yield return new WaitForSecondsRealtime(1.5f);
            this.GdUnlockFadeOut = 1;
        }

        public void OnFadeOutFinish()
        {
            DelegateBridge __Hotfix_OnFadeOutFinish = __Hotfix0_OnFadeOutFinish;
            if(__Hotfix_OnFadeOutFinish != null)
            {
                __Hotfix_OnFadeOutFinish.__Gen_Delegate_Imp70(this);
                return;
            }
            
			// Ends the unlock sequence by releasing the block page shown by OnPlayUnlockAni or
			// OnTapTest and then playing the helmet particle.
			PageMgr.Hide("BlockPage");
			ParticleControllerUtil.Inst.Play("GoldHelmetParticle", 0);
        }

        public void OnPlayTickAni()
        {
            DelegateBridge __Hotfix_OnPlayTickAni = __Hotfix0_OnPlayTickAni;
            if(__Hotfix_OnPlayTickAni != null)
            {
                __Hotfix_OnPlayTickAni.__Gen_Delegate_Imp70(this);
                return;
            }
            
            int i = 0;
			int j = RewardList.Count;
			while (i < j)
			{
				HelmetRewardContext item = RewardList.GetItem(i);
				// Only entries whose level has a pending tag are changed.
				if (this.newReceiveDic.ContainsKey(item.Lev))
				{
					int lev = item.Lev;
					int receiveTag = this.newReceiveDic[lev];
					if (item.Lev == lev)
					{
						// An odd tag, 1 or 3, means silver was received. Entries without a silver
						// reward, where SilverAmt is 0, are skipped.
						if (receiveTag % 2 != 0 && item.SilverAmt > 0)
						{
							// SilverTick is written 1 and then 5, and the state moves to 2. The
							// level is then recorded in receivedDic so RefreshList treats the slot
							// as already shown.
							item.SilverTick = 1;
							item.SilverTick = 5;
							item.SilverState = 2;
							this.AddToReceivedDic(lev, 1);
						}
						// A tag of 2 or 3 means gold was received, and it is applied only while
						// GoldUnlock is true. For example, tag 3 ticks both slots and raises
						// receivedDic for that level by 3.
						if (receiveTag >= 2 && this.GoldUnlock)
						{
							item.GoldTick = 1;
							item.GoldTick = 5;
							item.GoldState = 2;
							this.AddToReceivedDic(lev, 2);
						}
					}
				}
				i++;
			}
			// Cleared after one pass so the same tags are not applied twice. Tags for levels that
			// have no entry are dropped as well.
			this.newReceiveDic.Clear();
        }

        public void AddToReceivedDic(int level, int tag)
        {
            DelegateBridge __Hotfix_AddToReceivedDic = __Hotfix0_AddToReceivedDic;
            if(__Hotfix_AddToReceivedDic != null)
            {
                __Hotfix_AddToReceivedDic.__Gen_Delegate_Imp73(this, level, tag);
                return;
            }
            
            // Sums the tags per level, creating the entry at 0 first. A duplicate call with the
            // same tag counts twice; for example, 1 + 1 gives 2, which RefreshList reads as gold
            // recorded.
            if (!this.receivedDic.ContainsKey(level))
			{
				this.receivedDic.Add(level, 0);
			}
			this.receivedDic[level] += tag;
        }

        public void RefreshSelectedReward(HelmetRewardContext model, bool isSilver)
        {
            DelegateBridge __Hotfix_RefreshSelectedReward = __Hotfix0_RefreshSelectedReward;
            if(__Hotfix_RefreshSelectedReward != null)
            {
                __Hotfix_RefreshSelectedReward.__Gen_Delegate_Imp107(this, model, isSilver);
                return;
            }
            
            // Any explicit selection hides the coat ad. ShowBestCoat below turns it back on for
            // the max-level entry.
            ShowCoatAd = false;
			// The old entry is cleared first. If model is that same entry, its flags are set again
			// just below.
			if (this.currentRwdModel != null)
			{
				this.currentRwdModel.SilverSelected = false;
				this.currentRwdModel.GoldSelected = false;
			}
			// Starts from the silver slot and switches the id and amount to the gold slot when
			// isSilver is false.
			string rewardId = model.silverRewardId;
			int amount = model.SilverAmt;
			if (isSilver)
			{
				model.SilverSelected = true;
				model.GoldSelected = false;
			}
			else
			{
				model.SilverSelected = false;
				model.GoldSelected = true;
				rewardId = model.goldRewardId;
				amount = model.GoldAmt;
			}
			Vector3 euler = Vector3.zero;
			Vector3 scale = Vector3.one;
			// Ids with the TZ_ prefix are treated as coats, whose detail can open the close-up
			// view.
			CanView = rewardId.StartsWith("TZ_");
			if (CanView)
			{
				// The number after the first '_' is the coat id, so "TZ_12" gives 12. int.Parse
				// throws if that part is not an integer.
				int coatId = int.Parse(rewardId.Split('_')[1]);
				// The max-level coat shows the season ad images instead of its plain coat icon.
				if (model.Lev == CfgDataCollection.GetGoldenHelmetCfgData(true).MaxLevel)
				{
					ShowBestCoat();
				}
				else
				{
					RewardIcon = UIDataUtils.GetCoatIcon(coatId);
				}
			}
			else
			{
				// Generic rewards get their icon, rotation and scale from GetRewardIcon through
				// the ref arguments.
				RewardIcon = UIDataUtils.GetRewardIcon(rewardId, ref euler, ref scale, 1, true);
			}
			RewardIconEuler = euler;
			// Coats always use unit scale, and euler is still zero for them, so their rotation is
			// reset too.
			RewardIconScale = (CanView ? Vector3.one : scale);
			RewardAmt = amount;
			RewardName = LocalizeUtils.GetRewardName(rewardId);
			RewardDes = LocalizeUtils.GetRewardDes(rewardId);
			// Stored so that RefreshBaseInfo and OnTapViewReward can restore and reuse the
			// selection.
			this.currentRwdModel = model;
			this.currentSelectLevel = model.Lev;
			this.currentSelectIsSilver = isSilver;
        }

        private void RefreshPerSec()
        {
            DelegateBridge __Hotfix_RefreshPerSec = __Hotfix0_RefreshPerSec;
            if(__Hotfix_RefreshPerSec != null)
            {
                __Hotfix_RefreshPerSec.__Gen_Delegate_Imp70(this);
                return;
            }
            
            double serverTimestamp = TimeManager.Inst.ServerTimestamp;
			DateTime now = TimeManager.TimestampToLocalTime(serverTimestamp);
			DateTime closeTime = TimeManager.TimestampToLocalTime(this.closeTimeStamp);
			TimeSpan timeSpan = closeTime - now;
			double totalSeconds = timeSpan.TotalSeconds;
			// When time is up, the repetition stops and the ended text is shown. CancelInvoke with
			// no arguments stops every Invoke on this component.
			if (totalSeconds <= 0.0)
			{
				CancelInvoke();
				LeftTime = LanguageManager.GetValue("ActivityEnds");
			}
			else
			{
				// Builds the localized label with its colon, followed by the remaining seconds
				// formatted by TimeFormatter inside a rich-text colour tag.
				LeftTime = LanguageManager.GetAddColonValue("LeftIn", AppendPos.Rear) + "<color=#93BFF4FF>" + TimeFormatter.FormatTime(totalSeconds, TimeFormatter.TimeUnitType.t3) + "</color>";
			}
        }

        private void RefreshList()
        {
            DelegateBridge __Hotfix_RefreshList = __Hotfix0_RefreshList;
            if(__Hotfix_RefreshList != null)
            {
                __Hotfix_RefreshList.__Gen_Delegate_Imp70(this);
                return;
            }
            
            // The level is read fresh from the profile here, not from HelmetLevel.
            int currentScore = ProfileMgr.GoldenHelmetProfile.GetCurrentScore();
			int level = CfgDataCollection.GetGoldenHelmetCfgData(true).GetLevel(currentScore);
			int canReceiveCount = 0;
			int i = 0;
			int j = RewardList.Count;
			while (i < j)
			{
				HelmetRewardContext item = RewardList.GetItem(i);
				// Silver states are only changed for entries that have a silver reward.
				if (item.SilverAmt > 0)
				{
					if (item.Lev <= level)
					{
						if (ProfileMgr.GoldenHelmetProfile.IsReceivedPlatinumReward(item.Lev))
						{
							// Received on the profile, but receivedDic is still even, so silver
							// has not yet been recorded on the page. The entry is skipped so a
							// later tick can move it to 2, and this continue also skips the gold
							// check for the entry.
							if (this.receivedDic.ContainsKey(item.Lev) && this.receivedDic[item.Lev] % 2 == 0)
							{
								i++;
								continue;
							}
							item.SilverState = 2;
						}
						else
						{
							// Reached but not yet received, so the slot is claimable and counts
							// toward CanReceiveAll.
							item.SilverState = 1;
							canReceiveCount++;
						}
					}
					else
					{
						item.SilverState = 0;
					}
				}
				// Gold needs both GoldUnlock and a reached level. Otherwise its state is set to 0,
				// even if it was received.
				if (this.GoldUnlock && item.Lev <= level)
				{
					if (ProfileMgr.GoldenHelmetProfile.IsReceivedGoldenReward(item.Lev))
					{
						// Gold is received, but receivedDic is 0 or 1, meaning gold is not
						// recorded on the page. The entry is skipped so its tick can still mark
						// it; for example, a value of 1 means silver is shown and gold is pending.
						if (this.receivedDic.ContainsKey(item.Lev) && this.receivedDic[item.Lev] <= 1)
						{
							i++;
							continue;
						}
						item.GoldState = 2;
					}
					else
					{
						item.GoldState = 1;
						canReceiveCount++;
					}
				}
				else
				{
					item.GoldState = 0;
				}
				i++;
			}
			// Claimable silver slots alone do not enable receive-all: gold must be unlocked as
			// well.
			CanReceiveAll = (this.GoldUnlock && canReceiveCount > 0);
        }

        private void InitRewardList()
        {
            DelegateBridge __Hotfix_InitRewardList = __Hotfix0_InitRewardList;
            if(__Hotfix_InitRewardList != null)
            {
                __Hotfix_InitRewardList.__Gen_Delegate_Imp70(this);
                return;
            }
            
            IGoldenHelmetCfgData goldenHelmetCfgData = CfgDataCollection.GetGoldenHelmetCfgData(true);
			int maxLevel = goldenHelmetCfgData.MaxLevel;
			int currentScore = ProfileMgr.GoldenHelmetProfile.GetCurrentScore();
			int level = CfgDataCollection.GetGoldenHelmetCfgData(true).GetLevel(currentScore);
			int ticket = ProfileMgr.GoldenHelmetProfile.GetTicket();
			// These are shared across all iterations and passed by ref to GetRewardIcon, and each
			// slot copies them right after its own call.
			Vector3 euler = Vector3.zero;
			Vector3 scale = Vector3.one;
			int canReceiveCount = 0;
			// Index i maps to level i + 1, so a maxLevel of 30 yields levels 1 to 30.
			for (int i = 0; i < maxLevel; i++)
			{
				HelmetRewardContext item = UIBindingHelper.GetItem<HelmetRewardContext>(i, RewardList);
				int lev = i + 1;
				item.Lev = lev;
				// Makes sure every level has a receivedDic entry before tags are added to it.
				if (!this.receivedDic.ContainsKey(lev))
				{
					this.receivedDic.Add(lev, 0);
				}
				// Config strings have the form "id:amount". A null or empty string means the level
				// has no silver reward, and the amount of 0 marks that for RefreshList and
				// OnPlayTickAni.
				string platinumRwd = goldenHelmetCfgData.GetPlatinumRwd(lev);
				if (string.IsNullOrEmpty(platinumRwd))
				{
					item.SilverAmt = 0;
					item.SilverState = 0;
				}
				else
				{
					string[] silverParts = platinumRwd.Split(':');
					item.silverRewardId = silverParts[0];
					item.SilverIcon = UIDataUtils.GetRewardIcon(silverParts[0], ref euler, ref scale, 0, true);
					item.SilverIsPlane = silverParts[0].StartsWith("FJ_");
					item.SilverIconScale = scale;
					item.SilverIconEuler = euler;
					// A string without a ':' makes the index throw, and a non-numeric amount makes
					// int.Parse throw.
					item.SilverAmt = int.Parse(silverParts[1]);
					// For XK_ ids, the text after the first '_' is kept as the id string; every
					// other id gets an empty string.
					if (silverParts[0].StartsWith("XK_"))
					{
						item.SilverId = silverParts[0].Split('_')[1];
					}
					else
					{
						item.SilverId = string.Empty;
					}
					if (lev <= level)
					{
						// A reward already received at build time is recorded at once, so
						// RefreshList does not wait for a tick.
						if (ProfileMgr.GoldenHelmetProfile.IsReceivedPlatinumReward(lev))
						{
							item.SilverState = 2;
							AddToReceivedDic(lev, 1);
						}
						else
						{
							item.SilverState = 1;
							canReceiveCount++;
						}
					}
					else
					{
						item.SilverState = 0;
					}
				}
				// The gold slot is parsed the same way, reusing the string variable for the golden
				// reward.
				platinumRwd = goldenHelmetCfgData.GetGoldenRwd(lev);
				if (string.IsNullOrEmpty(platinumRwd))
				{
					item.GoldState = 0;
					item.GoldAmt = 0;
				}
				else
				{
					string[] goldParts = platinumRwd.Split(':');
					item.goldRewardId = goldParts[0];
					item.GoldIcon = UIDataUtils.GetRewardIcon(goldParts[0], ref euler, ref scale, 0, true);
					item.GoldIsPlane = goldParts[0].StartsWith("FJ_");
					item.GoldIconScale = scale;
					item.GoldIconEuler = euler;
					item.GoldAmt = int.Parse(goldParts[1]);
					if (goldParts[0].StartsWith("XK_"))
					{
						item.GoldId = goldParts[0].Split('_')[1];
					}
					else
					{
						item.GoldId = string.Empty;
					}
					// Gold is claimable only when a ticket is held, which matches how
					// RefreshBaseInfo sets GoldUnlock.
					if (ticket > 0 && lev <= level)
					{
						if (ProfileMgr.GoldenHelmetProfile.IsReceivedGoldenReward(lev))
						{
							item.GoldState = 2;
							// Records gold as shown, so the page's total becomes 2 or 3 for this
							// level.
							AddToReceivedDic(lev, 2);
						}
						else
						{
							item.GoldState = 1;
							canReceiveCount++;
						}
					}
					else
					{
						item.GoldState = 0;
					}
				}
			}
			// Tells the loop list how many entries to show.
			this.LoopItemWrapper.SetMaxIndex(maxLevel);
			// The count covers both silver and gold slots, but the result also needs GoldUnlock,
			// which is why RefreshBaseInfo must run first.
			this.CanReceiveAll = (this.GoldUnlock && canReceiveCount > 0);
			this.inited = true;
        }

        public void OnTapGetPoint()
        {
            DelegateBridge __Hotfix_OnTapGetPoint = __Hotfix0_OnTapGetPoint;
            if(__Hotfix_OnTapGetPoint != null)
            {
                __Hotfix_OnTapGetPoint.__Gen_Delegate_Imp70(this);
                return;
            }
            
            // A static flag on GoldenHelmetPage is checked first; when it is set, only a tip is
            // shown.
            if (GoldenHelmetPage.helmetExpire)
			{
				MonoSingleton<TipsMar>.Inst.Create("EventClosed_Tip1", TipsType.Common);
				return;
			}
			// Acts only when the parent page is shown and is a GoldenHelmetPage. It then sets that
			// page's Index parameter to 1 and runs its OnBringIn again.
			if (this.ParentPage != null && this.ParentPage.Shown)
			{
				GoldenHelmetPage goldenHelmetPage = this.ParentPage as GoldenHelmetPage;
				if (goldenHelmetPage != null)
				{
					goldenHelmetPage.Param["Index"] = 1;
					goldenHelmetPage.OnBringIn();
				}
			}
        }

        public void OnTapBuyLevel()
        {
            DelegateBridge __Hotfix_OnTapBuyLevel = __Hotfix0_OnTapBuyLevel;
            if(__Hotfix_OnTapBuyLevel != null)
            {
                __Hotfix_OnTapBuyLevel.__Gen_Delegate_Imp70(this);
                return;
            }
            
            // Same expiry guard as the other tap handlers, then the level purchase popup opens
            // with no parameters.
            if (GoldenHelmetPage.helmetExpire)
			{
				MonoSingleton<TipsMar>.Inst.Create("EventClosed_Tip1", TipsType.Common);
				return;
			}
			PageMgr.ShowPopPage("PopPage_BuyHelmetLevel", null);
        }

        public void OnTapViewReward()
        {
            DelegateBridge __Hotfix_OnTapViewReward = __Hotfix0_OnTapViewReward;
            if(__Hotfix_OnTapViewReward != null)
            {
                __Hotfix_OnTapViewReward.__Gen_Delegate_Imp70(this);
                return;
            }
            
            // Does nothing unless the detail area currently shows a coat.
            if (CanView)
			{
				string rewardId = string.Empty;
				if (this.currentRwdModel != null)
				{
					// Reads the slot last chosen in RefreshSelectedReward.
					rewardId = (this.currentSelectIsSilver ? this.currentRwdModel.silverRewardId : this.currentRwdModel.goldRewardId);
				}
				else
				{
					// With no selection, this is the same max-level golden reward that
					// RefreshBaseInfo shows by default.
					IGoldenHelmetCfgData goldenHelmetCfgData = CfgDataCollection.GetGoldenHelmetCfgData(true);
					string goldenRwd = goldenHelmetCfgData.GetGoldenRwd(goldenHelmetCfgData.MaxLevel);
					string[] rewardParts = goldenRwd.Split(':');
					rewardId = rewardParts[0];
				}
				if (!string.IsNullOrEmpty(rewardId))
				{
					// The coat id after the first '_' is parsed as in RefreshSelectedReward. An id
					// without '_' makes the index throw.
					int coatId = int.Parse(rewardId.Split('_')[1]);
					// A coat id of 0 or less opens nothing.
					if (coatId > 0)
					{
						CoatEtcInfo coatEtcInfo = CfgDataCollection.GetCoatCfgData(true).GetCoatEtcInfo(coatId);
						// Opens CloseUpPage with the coat's plane and id, passing GoldenHelmetPage
						// and this page's name as the pages involved in the redirect.
						PageHepler.RedircetToBasePage("CloseUpPage", "GoldenHelmetPage", null, base.PageName, null, PageParam.Hash("planeId", coatEtcInfo.plane, "coatId", coatId));
					}
				}
			}
        }

        public void OnTapAdvance()
        {
            DelegateBridge __Hotfix_OnTapAdvance = __Hotfix0_OnTapAdvance;
            if(__Hotfix_OnTapAdvance != null)
            {
                __Hotfix_OnTapAdvance.__Gen_Delegate_Imp70(this);
                return;
            }
            
            if (GoldenHelmetPage.helmetExpire)
			{
				MonoSingleton<TipsMar>.Inst.Create("EventClosed_Tip1", TipsType.Common);
				return;
			}
			// Looks up the page by name rather than through ParentPage, and acts only if it is
			// shown.
			GoldenHelmetPage goldenHelmetPage = PageMgr.GetPage("GoldenHelmetPage", null, false, null) as GoldenHelmetPage;
			if (goldenHelmetPage != null && goldenHelmetPage.Shown)
			{
				goldenHelmetPage.ShowAdvancePage();
			}
        }

        public void OnTapGoldLock()
        {
            DelegateBridge __Hotfix_OnTapGoldLock = __Hotfix0_OnTapGoldLock;
            if(__Hotfix_OnTapGoldLock != null)
            {
                __Hotfix_OnTapGoldLock.__Gen_Delegate_Imp70(this);
                return;
            }
            
            // Only shows a tip and changes no state.
            MonoSingleton<TipsMar>.Inst.Create("GoldVersionLockTip", TipsType.Common);
        }

        public void OnTapReceiveAll()
        {
            DelegateBridge __Hotfix_OnTapReceiveAll = __Hotfix0_OnTapReceiveAll;
            if(__Hotfix_OnTapReceiveAll != null)
            {
                __Hotfix_OnTapReceiveAll.__Gen_Delegate_Imp70(this);
                return;
            }
            
            // Only asks the profile to receive all level rewards. The page itself changes nothing
            // here; its slot states change when OnUserProfileUpdate or a later refresh runs.
            ProfileMgr.GoldenHelmetProfile.ReceiveAllLevelReward();
        }


        #endregion
    }
}
