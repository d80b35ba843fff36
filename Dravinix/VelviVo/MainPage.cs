using System;
using UIBinding;
using UnityEngine;

namespace VelviVo
{
    using Dravinix;
    /// <summary>
    /// Main menu over the hangar. Planes and skins got elsewhere are recorded here and welcomed
    /// (shown in the hangar with their effect) when the page that gave them closes.
    /// </summary>
    public class MainPage : AbstractPage
    {
        // Buttons that the hangar tutorial makes the only clickable area.
        public RectTransform fightBtn;
        public RectTransform singleBtn;
        public RectTransform refitBtn;
        public RectTransform missileBtn;
        /// <summary>
        /// Its children are the function entries; PopPage_Unlock names them by sibling index.
        /// </summary>
        public RectTransform funcMenu;
        /// <summary>
        /// Flash put on an entry while its unlock icon flies in.
        /// </summary>
        public GameObject funcUnlockEffect;
        /// <summary>
        /// Name, power and attributes of the plane that the hangar shows.
        /// </summary>
        public PlaneAttrProgress_UGUI planeAttr;

        int _newPlaneId;
        int _newCoatId;
        Action _onExit;

        readonly BoolProperty _privateModeVisibleProperty = new BoolProperty();

        /// <summary>
        /// The game mode buttons (singleBtn and the online modes) that fightBtn opens.
        /// </summary>
        public bool ModeVisible
        {
            get { return _privateModeVisibleProperty.GetValue(); }
            set { _privateModeVisibleProperty.SetValue(value, false); }
        }

        /// <summary>
        /// The plane panel follows the plane that the hangar shows, for as long as the page lives.
        /// </summary>
        public override void OnCreate()
        {
            Messenger<int>.AddListener("ChangePlane", OnChangePlane);
        }

        public override void OnDestroy()
        {
            base.OnDestroy();
            Messenger<int>.RemoveListener("ChangePlane", OnChangePlane);
        }

        /// <summary>
        /// Each bring-in starts with the mode buttons closed and the hangar's plane cards shown.
        /// </summary>
        public override void OnBringIn()
        {
            ModeVisible = false;
            PageMgr.ShowPopPage(PageNames.PlaneCardPage);
            OnChangePlane(MonoSingleton<Han>.Inst.CurrentPlaneId);
        }

        void OnChangePlane(int planeId)
        {
            if (planeAttr != null)
            {
                planeAttr.Refresh(planeId);
            }
        }

        /// <summary>
        /// Shows the mode buttons, where the hangar tutorial points at singleBtn next.
        /// </summary>
        public void OnTapFight()
        {
            ModeVisible = true;
            GuideClick();
        }

        public void OnTapSingle()
        {
            PageHepler.RedircetToPage((int)PageSwitchID.PageSwitchID_SelectPlane);
        }

        public void OnTapVS()
        {
            PageHepler.RedircetToPage((int)PageSwitchID.PageSwitchID_VS);
        }

        public void OnTapAct()
        {
            PageHepler.RedircetToPage((int)PageSwitchID.PageSwitchID_ActiveRoom);
        }

        /// <summary>
        /// The weapon page opens on its missile tab, which moves the hangar tutorial on itself.
        /// </summary>
        public void OnTapMissile()
        {
            PageHepler.RedircetToPage((int)PageSwitchID.PageSwitchID_Weapon);
        }

        /// <summary>
        /// Research (function menu entry 2): the refit page, once equipment is unlocked; its
        /// equipment tab moves the hangar tutorial on.
        /// </summary>
        public void OnTapRefit()
        {
            if (!GameFuncMgr.IsEquipmentUnlocked)
            {
                TipsMar.Inst.Create(LanguageManager.GetValue("ResearchLockedTip", GameFuncMgr.CrtstalLimitLev), TipsType.Common);
                return;
            }
            PageMgr.HideAllPopPage();
            PageMgr.ShowBasePage("RefitPage");
        }

        /// <summary>
        /// Function menu entry 3: the player's team, or the team search without one.
        /// </summary>
        public void OnTapTeam()
        {
            PageMgr.HideAllPopPage();
            if (Singleton<UserProfile>.Inst.InTeam)
            {
                PageMgr.ShowBasePage("Team_MyPage", PageParam.Hash("TeamProfile", ProfileMgr.TeamProfile));
            }
            else
            {
                PageMgr.ShowBasePage("Team_SearchPage");
            }
        }

        public void OnTapFriend()
        {
            PageHepler.RedircetToPage((int)PageSwitchID.PageSwitchID_FriendPage);
        }

        public void OnTapTask()
        {
            PageHepler.RedircetToPage((int)PageSwitchID.PageSwitchID_TaskPage);
        }

        public void OnTapShop()
        {
            PageHepler.RedircetToPage((int)PageSwitchID.PageSwitchID_Hypermarket_Gold);
        }

        public void OnTapRepository()
        {
            PageHepler.RedircetToPage((int)PageSwitchID.PageSwitchID_Repository);
        }

        // The hangar tutorial waits for a tap on the button it points at.
        static void GuideClick()
        {
            if (TutorialMgr.Inst.IsWork)
            {
                HangarGuider.Inst.OnActiveUIObjClick();
            }
        }

        /// <summary>
        /// A duplicate (a plane already owned, given as other rewards) is not welcomed.
        /// </summary>
        public void RecordNewPlane(int planeId, bool isDuplicate)
        {
            if (!isDuplicate)
            {
                _newPlaneId = planeId;
            }
        }

        public void WelcomeNewPlane()
        {
            if (_newPlaneId <= 0)
            {
                return;
            }
            MonoSingleton<Han>.Inst.FocusPlane(_newPlaneId);
            MonoSingleton<Han>.Inst.PlayNewPlaneParticle();
            _newPlaneId = 0;
        }

        public void RecordNewCoat(int coatId)
        {
            _newCoatId = coatId;
        }

        public void WelcomeNewCoat()
        {
            if (_newCoatId <= 0)
            {
                return;
            }
            var coat = CfgDataCollection.GetCoatCfgData().GetCoatEtcInfo(_newCoatId);
            MonoSingleton<Han>.Inst.FocusPlane(coat.plane, _newCoatId);
            Singleton<ParticleControllerUtil>.Inst.Play("NewCoat");
            _newCoatId = 0;
        }

        public Vector2 GetFuncMenuScreenPos(int sibling)
        {
            return RectTransformUtility.WorldToScreenPoint(PageMgr.UICam, funcMenu.GetChild(sibling).position);
        }

        /// <summary>
        /// Called when the unlock icon has arrived: the entry appears and the flash ends.
        /// </summary>
        public void ShowFuncMenu(int sibling)
        {
            funcMenu.GetChild(sibling).gameObject.SetActive(true);
            if (funcUnlockEffect != null)
            {
                funcUnlockEffect.SetActive(false);
            }
        }

        /// <summary>
        /// Called on every step of the icon's second half; only the first call starts the flash.
        /// </summary>
        public void PlayFuncUnlockAnim(int sibling)
        {
            if (funcUnlockEffect == null || funcUnlockEffect.activeSelf)
            {
                return;
            }
            funcUnlockEffect.transform.SetParent(funcMenu.GetChild(sibling), false);
            funcUnlockEffect.SetActive(true);
        }

        // The menu buttons: each opens its page the way the game's page switch ids do.
        public void OnTapLuckyChest()
        {
            PageHepler.RedircetToPage((int)PageSwitchID.PageSwitchID_LuckyChest);
        }

        public void OnTapChat()
        {
            PageHepler.RedircetToPage((int)PageSwitchID.PageSwitchID_Chat);
        }

        public void OnTapDailySign()
        {
            PageHepler.RedircetToPage((int)PageSwitchID.PageSwitchID_DailySign);
        }

        public void OnTapActivity()
        {
            PageMgr.ShowPopPage("DailyFilexiblePage");
        }

        public void OnTapNewbie()
        {
            PageMgr.ShowPopPage("NewbiePage");
        }

        public void OnTapTopPlayer()
        {
            PageMgr.ShowPopPage("TopPlayerPage");
        }

        public void OnTapTopTeam()
        {
            PageMgr.ShowPopPage("TopTeamPage");
        }

        public void OnTapSetting()
        {
            PageMgr.ShowPopPage("PopPage_Setting");
        }

        /// <summary>
        /// Hides the page; onExit runs once it has finished going out.
        /// </summary>
        public void ExitMe(Action onExit)
        {
            _onExit = onExit;
            Hide();
        }

        public override void OnFinishDismiss()
        {
            var onExit = _onExit;
            _onExit = null;
            if (onExit != null)
            {
                onExit();
            }
        }
    }
}
