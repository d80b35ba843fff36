/*
 * Backs the preparation screen shown before a naval battle mission, exposing every value the view
 * shows as a bound property that the page's methods fill in. OnBringIn reads the mission id and
 * terrain from the page parameters, then Refresh loads the mission config and the player's current
 * level into nbBean, nbLevelBean and canChoosePlaneCnt, which the title, the plane lookups and the
 * wingman slots all read afterwards. RefreshWhenBringin then fills the player loadout, the enemy
 * lineup and the wingman slots, and starts a once-per-second poll of the reward reset state. A
 * change in that state, kept in hasRewardFlag, makes the page recount the reward totals. OnDismiss
 * stops the poll and the listener and clears the one-shot server request guard, so the next
 * bring-in starts that cycle again.
 */
using System.Collections.Generic;
using Photon;
using UIBinding;

namespace VelviVo
{
    using Dravinix;
    /// <summary>
    /// Each public property wraps a private binding property object, so assigning to it pushes the
    /// value into the bound UI element instead of storing it in a plain field.
    /// </summary>
    public class AntiWarshipPreparePage : AbstractPage
    {
        private readonly Property<string> _privateRewardHintProperty;

        private readonly IntProperty _privateRewardXPProperty;

        private readonly IntProperty _privateRewardGoldProperty;

        private readonly IntProperty _privateRewardCrystalProperty;

        private readonly Property<string> _privateMissileProperty;

        private readonly Property<string> _privateCannonProperty;

        private readonly Property<string> _privatePlayerNameProperty;

        private readonly Property<string> _privateAvatarProperty;

        private readonly Property<string> _privatePlane1Property;

        private readonly Property<string> _privatePlane2Property;

        private readonly Property<string> _privatePlane3Property;

        private readonly Property<string> _privatePlaneNameProperty;

        private readonly Property<string> _privateFriendPlane1Property;

        private readonly Property<string> _privateFriendPlane2Property;

        private readonly Property<string> _privateFriendPlane3Property;

        private readonly IntProperty _privateFriendPlaneActiveIndex1Property;

        private readonly IntProperty _privateFriendPlaneActiveIndex2Property;

        private readonly IntProperty _privateFriendPlaneActiveIndex3Property;

        private readonly Property<string> _privateShipCodeProperty;

        private readonly Property<string> _privateMissionNameProperty;

        private readonly Property<string> _privateShipNameProperty;

        private readonly Property<string> _privatePlaneCntProperty;

        private readonly Property<string> _privateMissionPlane1Property;

        private readonly Property<string> _privateMissionPlane2Property;

        private readonly Property<string> _privateMissionPlane3Property;

        private readonly IntProperty _privatePlaneCnt1Property;

        private readonly IntProperty _privatePlaneCnt2Property;

        private readonly IntProperty _privatePlaneCnt3Property;

        private readonly Property<string> _privateCrystalSpriteProperty;

        private readonly Property<string> _privateStepProperty;

        private readonly Property<string> _privateTitleProperty;

        private readonly BoolProperty _privateIsShowTimeIconProperty;

        /// <summary>
        /// Mission id read from the page parameters on each bring-in; every config and profile
        /// lookup on this page is keyed by it.
        /// </summary>
        private int _missionID;

        /// <summary>
        /// Number of wingman slots the current mission level opens, copied from
        /// nbLevelBean.maxWingmanAmt. The slot states and the tap handlers compare against it, so a
        /// value of 2 unlocks slots one and two and locks slot three.
        /// </summary>
        private int canChoosePlaneCnt;

        /// <summary>
        /// Config for the whole mission, cached by Refresh and used for the level count in Step.
        /// </summary>
        private NavalBattleBean nbBean;

        /// <summary>
        /// Config for the player's current level of the mission. It must be loaded by Refresh
        /// before Title or GetChoosePlane read planeCategory from it.
        /// </summary>
        private NavalBattleLevelBean nbLevelBean;

        /// <summary>
        /// Guard so RequestServerResetReward is sent at most once per bring-in while the reset
        /// timer has run out. OnDismiss resets it to false.
        /// </summary>
        private bool requested;

        /// <summary>
        /// Last reward state seen by RefreshRewardHint: 1 when rewards can be gained, 0 while a
        /// reset timer runs. The constructor sets it to -1, so the first poll always differs and
        /// triggers a recount. Reward amounts are only added while it equals 1.
        /// </summary>
        private int hasRewardFlag;

        /// <summary>
        /// Value for FriendPlaneActiveIndexN when the slot is unlocked and holds a chosen wingman
        /// plane. RefreshWingmanSlot writes the literal 1 for this state.
        /// </summary>
        public const int SLOT_STATE_READY = 1;

        /// <summary>
        /// Value for a slot that is unlocked but has no wingman chosen yet, written as the literal
        /// 2.
        /// </summary>
        public const int SLOT_STATE_EMPTY = 2;

        /// <summary>
        /// Value for a slot beyond canChoosePlaneCnt, written as the literal 3.
        /// </summary>
        public const int SLOT_STATE_LOCKED = 3;

        /// <summary>
        /// Terrain read from the page parameters and handed to the offline match in OnTapStart.
        /// </summary>
        private TerrainName _terrainName;

        public string RewardHint
        {
            get
            {
                return _privateRewardHintProperty.GetValue();
            }
            set
            {
                _privateRewardHintProperty.SetValue(value);
            }
        }

        public int RewardXP
        {
            get
            {
                return _privateRewardXPProperty.GetValue();
            }
            set
            {
                _privateRewardXPProperty.SetValue(value);
            }
        }

        public int RewardGold
        {
            get
            {
                return _privateRewardGoldProperty.GetValue();
            }
            set
            {
                _privateRewardGoldProperty.SetValue(value);
            }
        }

        public int RewardCrystal
        {
            get
            {
                return _privateRewardCrystalProperty.GetValue();
            }
            set
            {
                _privateRewardCrystalProperty.SetValue(value);
            }
        }

        public string Missile
        {
            get
            {
                return _privateMissileProperty.GetValue();
            }
            set
            {
                _privateMissileProperty.SetValue(value);
            }
        }

        public string Cannon
        {
            get
            {
                return _privateCannonProperty.GetValue();
            }
            set
            {
                _privateCannonProperty.SetValue(value);
            }
        }

        public string PlayerName
        {
            get
            {
                return _privatePlayerNameProperty.GetValue();
            }
            set
            {
                _privatePlayerNameProperty.SetValue(value);
            }
        }

        public string Avatar
        {
            get
            {
                return _privateAvatarProperty.GetValue();
            }
            set
            {
                _privateAvatarProperty.SetValue(value);
            }
        }

        public string Plane1
        {
            get
            {
                return _privatePlane1Property.GetValue();
            }
            set
            {
                _privatePlane1Property.SetValue(value);
            }
        }

        public string Plane2
        {
            get
            {
                return _privatePlane2Property.GetValue();
            }
            set
            {
                _privatePlane2Property.SetValue(value);
            }
        }

        public string Plane3
        {
            get
            {
                return _privatePlane3Property.GetValue();
            }
            set
            {
                _privatePlane3Property.SetValue(value);
            }
        }

        public string PlaneName
        {
            get
            {
                return _privatePlaneNameProperty.GetValue();
            }
            set
            {
                _privatePlaneNameProperty.SetValue(value);
            }
        }

        public string FriendPlane1
        {
            get
            {
                return _privateFriendPlane1Property.GetValue();
            }
            set
            {
                _privateFriendPlane1Property.SetValue(value);
            }
        }

        public string FriendPlane2
        {
            get
            {
                return _privateFriendPlane2Property.GetValue();
            }
            set
            {
                _privateFriendPlane2Property.SetValue(value);
            }
        }

        public string FriendPlane3
        {
            get
            {
                return _privateFriendPlane3Property.GetValue();
            }
            set
            {
                _privateFriendPlane3Property.SetValue(value);
            }
        }

        public int FriendPlaneActiveIndex1
        {
            get
            {
                return _privateFriendPlaneActiveIndex1Property.GetValue();
            }
            set
            {
                _privateFriendPlaneActiveIndex1Property.SetValue(value);
            }
        }

        public int FriendPlaneActiveIndex2
        {
            get
            {
                return _privateFriendPlaneActiveIndex2Property.GetValue();
            }
            set
            {
                _privateFriendPlaneActiveIndex2Property.SetValue(value);
            }
        }

        public int FriendPlaneActiveIndex3
        {
            get
            {
                return _privateFriendPlaneActiveIndex3Property.GetValue();
            }
            set
            {
                _privateFriendPlaneActiveIndex3Property.SetValue(value);
            }
        }

        public string ShipCode
        {
            get
            {
                return _privateShipCodeProperty.GetValue();
            }
            set
            {
                _privateShipCodeProperty.SetValue(value);
            }
        }

        public string MissionName
        {
            get
            {
                return _privateMissionNameProperty.GetValue();
            }
            set
            {
                _privateMissionNameProperty.SetValue(value);
            }
        }

        public string ShipName
        {
            get
            {
                return _privateShipNameProperty.GetValue();
            }
            set
            {
                _privateShipNameProperty.SetValue(value);
            }
        }

        public string PlaneCnt
        {
            get
            {
                return _privatePlaneCntProperty.GetValue();
            }
            set
            {
                _privatePlaneCntProperty.SetValue(value);
            }
        }

        public string MissionPlane1
        {
            get
            {
                return _privateMissionPlane1Property.GetValue();
            }
            set
            {
                _privateMissionPlane1Property.SetValue(value);
            }
        }

        public string MissionPlane2
        {
            get
            {
                return _privateMissionPlane2Property.GetValue();
            }
            set
            {
                _privateMissionPlane2Property.SetValue(value);
            }
        }

        public string MissionPlane3
        {
            get
            {
                return _privateMissionPlane3Property.GetValue();
            }
            set
            {
                _privateMissionPlane3Property.SetValue(value);
            }
        }

        public int PlaneCnt1
        {
            get
            {
                return _privatePlaneCnt1Property.GetValue();
            }
            set
            {
                _privatePlaneCnt1Property.SetValue(value);
            }
        }

        public int PlaneCnt2
        {
            get
            {
                return _privatePlaneCnt2Property.GetValue();
            }
            set
            {
                _privatePlaneCnt2Property.SetValue(value);
            }
        }

        public int PlaneCnt3
        {
            get
            {
                return _privatePlaneCnt3Property.GetValue();
            }
            set
            {
                _privatePlaneCnt3Property.SetValue(value);
            }
        }

        public string CrystalSprite
        {
            get
            {
                return _privateCrystalSpriteProperty.GetValue();
            }
            set
            {
                _privateCrystalSpriteProperty.SetValue(value);
            }
        }

        public string Step
        {
            get
            {
                return _privateStepProperty.GetValue();
            }
            set
            {
                _privateStepProperty.SetValue(value);
            }
        }

        public string Title
        {
            get
            {
                return _privateTitleProperty.GetValue();
            }
            set
            {
                _privateTitleProperty.SetValue(value);
            }
        }

        public bool IsShowTimeIcon
        {
            get
            {
                return _privateIsShowTimeIconProperty.GetValue();
            }
            set
            {
                _privateIsShowTimeIconProperty.SetValue(value);
            }
        }

        public AntiWarshipPreparePage()
            : base()
        {
            _privateRewardHintProperty = new Property<string>();
            _privateRewardXPProperty = new IntProperty();
            _privateRewardGoldProperty = new IntProperty();
            _privateRewardCrystalProperty = new IntProperty();
            _privateMissileProperty = new Property<string>();
            _privateCannonProperty = new Property<string>();
            _privatePlayerNameProperty = new Property<string>();
            _privateAvatarProperty = new Property<string>();
            _privatePlane1Property = new Property<string>();
            _privatePlane2Property = new Property<string>();
            _privatePlane3Property = new Property<string>();
            _privatePlaneNameProperty = new Property<string>();
            _privateFriendPlane1Property = new Property<string>();
            _privateFriendPlane2Property = new Property<string>();
            _privateFriendPlane3Property = new Property<string>();
            _privateFriendPlaneActiveIndex1Property = new IntProperty();
            _privateFriendPlaneActiveIndex2Property = new IntProperty();
            _privateFriendPlaneActiveIndex3Property = new IntProperty();
            _privateShipCodeProperty = new Property<string>();
            _privateMissionNameProperty = new Property<string>();
            _privateShipNameProperty = new Property<string>();
            _privatePlaneCntProperty = new Property<string>();
            _privateMissionPlane1Property = new Property<string>();
            _privateMissionPlane2Property = new Property<string>();
            _privateMissionPlane3Property = new Property<string>();
            _privatePlaneCnt1Property = new IntProperty();
            _privatePlaneCnt2Property = new IntProperty();
            _privatePlaneCnt3Property = new IntProperty();
            _privateCrystalSpriteProperty = new Property<string>();
            _privateStepProperty = new Property<string>();
            _privateTitleProperty = new Property<string>();
            _privateIsShowTimeIconProperty = new BoolProperty();
            // Starting at -1 rather than 0 or 1 makes the first RefreshRewardHint call see a
            // change whatever the state is, so the reward totals are recounted once the real state
            // is known.
            hasRewardFlag = -1;
        }

        /// <summary>
        /// No setup is done at creation; all state is loaded in OnBringIn, because the mission id
        /// only arrives through Param.
        /// </summary>
        public override void OnCreate()
        {
        }

        public override void OnBringIn()
        {
            // The casts expect Param to hold an int under "missionId" and a TerrainName under
            // "terrain". A missing key or a value of another type throws here, before the listener
            // is added.
            _missionID = (int)Param["missionId"];
            _terrainName = (TerrainName)Param["terrain"];
            // SelectPlanePage is shown as a pop page without leaving this one, so the slots are
            // redrawn when it broadcasts that a wingman choice is finished. The listener is
            // removed again in OnDismiss.
            Messenger.AddListener("WingmanChoosePlaneFinish", RefreshWingmanSlot);
            // Refresh has to run before the next line, because the title reads
            // nbLevelBean.planeCategory, which stays unset until Refresh loads it.
            Refresh();
            // Formats the localized subtitle template with the mission's localized name and the
            // plane category of the current level.
            Title = string.Format(LanguageManager.GetValue("MissionModeSubTitle"), LocalizeUtils.GetNavalBattleMissionName(_missionID), nbLevelBean.planeCategory);
            RefreshWhenBringin();
        }

        public override void OnDismiss()
        {
            // Stops the once-per-second RefreshRewardHint poll started in RefreshWhenBringin, so
            // it does not keep firing, or stack a second poll on the next bring-in.
            CancelInvoke("RefreshRewardHint");
            Messenger.RemoveListener("WingmanChoosePlaneFinish", RefreshWingmanSlot);
            // Lets the next bring-in send one more reset request if the reset timer has expired by
            // then.
            requested = false;
        }

        /// <summary>
        /// Loads the mission and current-level config and derives the wingman slot count and the
        /// step text. It then recounts rewards, using whatever hasRewardFlag holds at that moment.
        /// </summary>
        private void Refresh()
        {
            nbBean = CfgDataCollection.GetNavalBattleCfgData().GetNavalBattleBean(_missionID);
            int missionLevel = ProfileMgr.NavalBattleProfile.GetMissionLevel(_missionID);
            nbLevelBean = nbBean.GetLevelBean(missionLevel);
            canChoosePlaneCnt = nbLevelBean.maxWingmanAmt;
            // Builds the progress text from the localized colon string followed by level/count.
            // Level 2 of a mission with 5 levels gives the colon text followed by "2/5".
            Step = "" + LanguageManager.GetLanguageColon() + missionLevel + "/" + nbBean.LevelCnt;
            RefreshReward();
        }

        /// <summary>
        /// Totals the major reward of every subtask at the current level that the player has not
        /// yet passed, but only while hasRewardFlag is 1. In any other state the three totals are
        /// written as 0.
        /// </summary>
        private void RefreshReward()
        {
            // Level and config are looked up again here rather than read from nbLevelBean, so the
            // totals follow the profile's level as it stands when the poll calls this method.
            int missionLevel = ProfileMgr.NavalBattleProfile.GetMissionLevel(_missionID);
            NavalBattleBean navalBattleBean = CfgDataCollection.GetNavalBattleCfgData().GetNavalBattleBean(_missionID);
            NavalBattleLevelBean levelBean = navalBattleBean.GetLevelBean(missionLevel);
            int gold = 0;
            int exp = 0;
            int crystal = 0;
            // Subtask numbers run from 1 to SubtaskCnt inclusive, and the same 1-based number keys
            // both IsTaskPassed and the reward config lookup.
            for (int i = 1; i <= levelBean.SubtaskCnt; i++)
            {
                bool taskPassed = ProfileMgr.NavalBattleProfile.IsTaskPassed(_missionID, missionLevel, i);
                NavalBattleRewardBean navalBattleRewardBean = CfgDataCollection.GetNavalBattleCfgData().GetNavalBattleRewardBean(_missionID, missionLevel, i);
                NavalBattleTaskReward majorReward = navalBattleRewardBean.GetMajorReward();
                // Reward types not listed in this switch add nothing. Example with the flag at 1:
                // unpassed subtasks paying 100 gold, 50 exp and 3 power shards, plus a passed one
                // paying 200 gold, give RewardGold 100, RewardXP 50 and RewardCrystal 3.
                switch (majorReward.rewardType)
                {
                    case NavalBattleTaskRewardType.exp:
                        if (!taskPassed && hasRewardFlag == 1)
                        {
                            exp += majorReward.rewardAmount;
                        }
                        break;
                    case NavalBattleTaskRewardType.gold:
                        if (!taskPassed && hasRewardFlag == 1)
                        {
                            gold += majorReward.rewardAmount;
                        }
                        break;
                    case NavalBattleTaskRewardType.powerCrystal:
                        if (!taskPassed && hasRewardFlag == 1)
                        {
                            crystal += majorReward.rewardAmount;
                        }
                        // The sprite is set whether or not the amount is counted, so it shows the
                        // crystal type even when the total is 0. If subtasks mix types, the last
                        // one in the loop decides the sprite.
                        CrystalSprite = "Energy_crystal";
                        break;
                    case NavalBattleTaskRewardType.powerFragment:
                        // Fragments and shards add to the same crystal total as full crystals;
                        // only the sprite tells the three kinds apart.
                        if (!taskPassed && hasRewardFlag == 1)
                        {
                            crystal += majorReward.rewardAmount;
                        }
                        CrystalSprite = "Energy_fragment";
                        break;
                    case NavalBattleTaskRewardType.powerShard:
                        if (!taskPassed && hasRewardFlag == 1)
                        {
                            crystal += majorReward.rewardAmount;
                        }
                        CrystalSprite = "Energy_shard";
                        break;
                }
            }

            // The totals are written all at once after the loop, so the bound UI never shows a
            // partial sum.
            RewardGold = gold;
            RewardXP = exp;
            RewardCrystal = crystal;
        }

        /// <summary>
        /// Fills the player's card: the alias, the avatar, the sprites of the active cannon and
        /// missile weapons, and the textures of the planes chosen for slots 0 to 2 in the current
        /// plane category.
        /// </summary>
        private void SetPlayerItemInfo()
        {
            PlayerName = Singleton<UserProfile>.Inst.UserAlias;
            Avatar = Singleton<UserProfile>.Inst.UserAvatar;
            int activeWeapon = ProfileMgr.LocalUserProfile.GetActiveWeapon(WeaponType.Cannon);
            WeaponAttr weaponAttr = CfgDataCollection.GetWeaponAttrCfgData().GetWeaponAttr(activeWeapon);
            // The sprite is looked up by the Id of the config entry found for the active weapon,
            // not by the raw active weapon value.
            Cannon = UIDataUtils.GetWeaponSprite(weaponAttr.Id);
            activeWeapon = ProfileMgr.LocalUserProfile.GetActiveWeapon(WeaponType.Missile);
            WeaponAttr weaponAttr2 = CfgDataCollection.GetWeaponAttrCfgData().GetWeaponAttr(activeWeapon);
            Missile = UIDataUtils.GetWeaponSprite(weaponAttr2.Id);
            // The plane name shown is that of slot 0 only. Each texture comes from the active coat
            // of the chosen plane model, so it follows the player's paint choice.
            PlaneName = LocalizeUtils.GetPlaneName(GetChoosePlane(0));
            Plane1 = UIDataUtils.GetPlaneTexture(ProfileMgr.CoatProfile.GetActiveCoat(GetChoosePlane(0)));
            Plane2 = UIDataUtils.GetPlaneTexture(ProfileMgr.CoatProfile.GetActiveCoat(GetChoosePlane(1)));
            Plane3 = UIDataUtils.GetPlaneTexture(ProfileMgr.CoatProfile.GetActiveCoat(GetChoosePlane(2)));
        }

        /// <summary>
        /// Returns the plane stored for this slot, this mission and the level's plane category, so
        /// it depends on Refresh having set nbLevelBean first.
        /// </summary>
        private int GetChoosePlane(int slot)
        {
            return ProfileMgr.NavalBattlePlaneProfile.GetChoosePlane(slot, _missionID, nbLevelBean.planeCategory);
        }

        /// <summary>
        /// Fills the enemy side from the current level's subtasks: the warship counts per subtask,
        /// the mission label, the ship texture and name from the ship short code, and up to three
        /// distinct enemy plane models with their amounts.
        /// </summary>
        private void SetMissioInfo()
        {
            string navalBattleShipShortcode = CfgDataCollection.GetNavalBattleCfgData().GetShipShortCode(_missionID);
            int missionLevel = ProfileMgr.NavalBattleProfile.GetMissionLevel(_missionID);
            NavalBattleBean navalBattleBean = CfgDataCollection.GetNavalBattleCfgData().GetNavalBattleBean(_missionID);
            NavalBattleLevelBean levelBean = navalBattleBean.GetLevelBean(missionLevel);
            List<int> planeModels = new List<int>();
            List<int> planeAmounts = new List<int>();
            string warshipCounts = string.Empty;
            foreach (NavalBattleSubtaskBean subtask in levelBean.subtaskList)
            {
                int planeModel = subtask.enemyPlaneModel;
                // Only the first subtask that uses a given plane model records an amount; later
                // subtasks with the same model are skipped. Models [5, 7, 5] with amounts [10, 4,
                // 6] give models [5, 7] and amounts [10, 4].
                if (!planeModels.Contains(planeModel))
                {
                    planeModels.Add(planeModel);
                    planeAmounts.Add(subtask.enemyPlaneAmt);
                }
                // Every subtask adds its warship count and a slash, whether or not its plane model
                // was new.
                warshipCounts = warshipCounts + subtask.enemyWarshipList.Count + "/";
            }

            // Drops the trailing slash, so counts 2, 3 and 1 give "2/3/1". With no subtasks the
            // text is empty.
            PlaneCnt = warshipCounts.Trim('/');
            int count = planeModels.Count;
            MissionName = LanguageManager.GetValue("invader");
            ShipCode = UIDataUtils.GetWarshipMissionTexture(navalBattleShipShortcode);
            ShipName = UIDataUtils.GetShipLevel(navalBattleShipShortcode);
            // Only the first three distinct models are shown. Slots above count are not cleared,
            // so they keep the values from an earlier bring-in.
            if (count > 0)
            {
                // Enemy plane textures are also chosen through CoatProfile.GetActiveCoat with the
                // enemy model id.
                PlaneCnt1 = planeAmounts[0];
                MissionPlane1 = UIDataUtils.GetPlaneTexture(ProfileMgr.CoatProfile.GetActiveCoat(planeModels[0]));
            }

            if (count > 1)
            {
                PlaneCnt2 = planeAmounts[1];
                MissionPlane2 = UIDataUtils.GetPlaneTexture(ProfileMgr.CoatProfile.GetActiveCoat(planeModels[1]));
            }

            if (count > 2)
            {
                PlaneCnt3 = planeAmounts[2];
                MissionPlane3 = UIDataUtils.GetPlaneTexture(ProfileMgr.CoatProfile.GetActiveCoat(planeModels[2]));
            }
        }

        /// <summary>
        /// Fills the wingman slots on bring-in through the same method the
        /// "WingmanChoosePlaneFinish" listener calls.
        /// </summary>
        private void SetWingmanInfo()
        {
            RefreshWingmanSlot();
        }

        /// <summary>
        /// Sets the state of each of the three slots from two counts. A slot is locked (3) if its
        /// number exceeds canChoosePlaneCnt, ready (1) with a plane texture if WingmanPlaneCnt
        /// reaches it, and empty (2) otherwise. With canChoosePlaneCnt 2 and WingmanPlaneCnt 1 the
        /// states are 1, 2 and 3.
        /// </summary>
        private void RefreshWingmanSlot()
        {
            if (canChoosePlaneCnt >= 1)
            {
                if (ProfileMgr.NavalBattlePlaneProfile.WingmanPlaneCnt >= 1)
                {
                    FriendPlaneActiveIndex1 = 1;
                    // Slot numbers 1 to 3 map to wingman indices 0 to 2 in the profile.
                    int wingmanChoosedPlane = ProfileMgr.NavalBattlePlaneProfile.GetWingmanChoosedPlane(0);
                    FriendPlane1 = UIDataUtils.GetPlaneTexture(ProfileMgr.CoatProfile.GetActiveCoat(wingmanChoosedPlane));
                }
                else
                {
                    // The FriendPlane1 texture is left as it was; the state value alone decides
                    // how the slot is drawn.
                    FriendPlaneActiveIndex1 = 2;
                }
            }
            else
            {
                FriendPlaneActiveIndex1 = 3;
            }

            if (canChoosePlaneCnt >= 2)
            {
                if (ProfileMgr.NavalBattlePlaneProfile.WingmanPlaneCnt >= 2)
                {
                    FriendPlaneActiveIndex2 = 1;
                    int wingmanChoosedPlane2 = ProfileMgr.NavalBattlePlaneProfile.GetWingmanChoosedPlane(1);
                    FriendPlane2 = UIDataUtils.GetPlaneTexture(ProfileMgr.CoatProfile.GetActiveCoat(wingmanChoosedPlane2));
                }
                else
                {
                    FriendPlaneActiveIndex2 = 2;
                }
            }
            else
            {
                FriendPlaneActiveIndex2 = 3;
            }

            if (canChoosePlaneCnt >= 3)
            {
                if (ProfileMgr.NavalBattlePlaneProfile.WingmanPlaneCnt >= 3)
                {
                    FriendPlaneActiveIndex3 = 1;
                    int wingmanChoosedPlane3 = ProfileMgr.NavalBattlePlaneProfile.GetWingmanChoosedPlane(2);
                    FriendPlane3 = UIDataUtils.GetPlaneTexture(ProfileMgr.CoatProfile.GetActiveCoat(wingmanChoosedPlane3));
                }
                else
                {
                    FriendPlaneActiveIndex3 = 2;
                }
            }
            else
            {
                FriendPlaneActiveIndex3 = 3;
            }
        }

        /// <summary>
        /// Hides this page and goes back to the naval battle tab of the single mode page. It then
        /// broadcasts a title change that formats the mission mode title with the localized
        /// "Thalassocracy" text.
        /// </summary>
        public void OnTapReturn()
        {
            Hide();
            PageMgr.ShowBaseTabPage("SingleModePage", "LABS_NAVAL_BATTLEPage");
            Messenger<string, ModePage>.Broadcast("ChangeTitle", string.Format(LanguageManager.GetValue("MissionModeTitle"), LanguageManager.GetValue("Thalassocracy")), ModePage.MissionMode);
        }

        /// <summary>
        /// Each of the three tap handlers opens the chooser only when its slot is unlocked, using
        /// the same thresholds that mark slots as locked in RefreshWingmanSlot. Taps on locked
        /// slots do nothing.
        /// </summary>
        public void OnTapWingman1()
        {
            if (canChoosePlaneCnt > 0)
            {
                ShowWingmanChoosePlanePage();
            }
        }

        public void OnTapWingman2()
        {
            if (canChoosePlaneCnt > 1)
            {
                ShowWingmanChoosePlanePage();
            }
        }

        public void OnTapWingman3()
        {
            if (canChoosePlaneCnt > 2)
            {
                ShowWingmanChoosePlanePage();
            }
        }

        private void ShowWingmanChoosePlanePage()
        {
            // Opens the plane chooser as a pop page in naval battle mode with this mission id and
            // the number of wingmen that may be chosen. Which slot was tapped is not passed.
            PageMgr.ShowPopPage("SelectPlanePage", PageParam.Hash("Mode", GameMode.LABS_NAVAL_BATTLE, "MissionID", _missionID, "CanChoosePlaneCnt", canChoosePlaneCnt));
        }

        /// <summary>
        /// Runs once per bring-in after Refresh. Clearing the wingman planes first means every
        /// visit starts with empty or locked slots rather than the choices from a previous visit.
        /// </summary>
        private void RefreshWhenBringin()
        {
            ProfileMgr.NavalBattlePlaneProfile.ClearWingmanPlane();
            SetWingmanInfo();
            SetPlayerItemInfo();
            SetMissioInfo();
            // Starts the hint poll at once (delay 0) and repeats it every second, which keeps the
            // countdown text current. OnDismiss cancels it by the same method name.
            InvokeRepeating("RefreshRewardHint", 0f, 1f);
        }

        /// <summary>
        /// Starts the battle through PhotonHelper's offline mode with this page's terrain, passing
        /// the mission id in a parameter dictionary under byte key 153.
        /// </summary>
        public void OnTapStart()
        {
            PhotonHelper.OfflineMode(GameMode.LABS_NAVAL_BATTLE, _terrainName, new Dictionary<byte, object>
            {
                { 153, _missionID }
            });
        }

        /// <summary>
        /// Runs every second. State 0 means the mission is already passed for the current period
        /// and the reset timer is still above zero; the hint then shows the remaining time in a
        /// color tag and the time icon is shown. Every other case is state 1 and shows the "can
        /// gain" hint.
        /// </summary>
        private void RefreshRewardHint()
        {
            int rewardState = 0;
            if (ProfileMgr.NavalBattleProfile.IsMissionPassedCurrent(_missionID))
            {
                // The remaining time is taken as a double and cast to float for formatting. A
                // value of 0 or less counts as expired.
                double timeToResetReward = ProfileMgr.NavalBattleProfile.GetTimeToResetReward(_missionID);
                if (timeToResetReward > 0.0)
                {
                    string timeText = TimeFormatter.ConvertToTime((float)timeToResetReward);
                    RewardHint = LanguageManager.GetAddColonValue("RewardResetInTime") + "<color=#748FA9FF>" + timeText + "</color>";
                    rewardState = 0;
                }
                else
                {
                    RewardHint = LanguageManager.GetAddColonValue("CanGainReward");
                    // When the timer has run out on a passed mission, asks the server to reset the
                    // reward, but only once until OnDismiss clears the guard. The state is 1 on
                    // this and every later poll, so the totals are recounted only when the state
                    // first switches.
                    if (!requested)
                    {
                        ProfileMgr.NavalBattleProfile.RequestServerResetReward();
                        requested = true;
                    }

                    rewardState = 1;
                }
            }
            else
            {
                RewardHint = LanguageManager.GetAddColonValue("CanGainReward");
                rewardState = 1;
            }

            IsShowTimeIcon = (rewardState == 0);
            // Reward totals are recounted only when the state changes, for example from 0 to 1
            // once the timer ends, and not on every tick.
            if (hasRewardFlag != rewardState)
            {
                hasRewardFlag = rewardState;
                RefreshReward();
            }
        }
    }
}
