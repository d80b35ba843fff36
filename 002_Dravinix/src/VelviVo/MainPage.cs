using System;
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

        int _newPlaneId;
        int _newCoatId;
        Action _onExit;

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
        public void OnTapHypermarket()
        {
            PageHepler.RedircetToPage((int)PageSwitchID.PageSwitchID_Hypermarket_Gold);
        }

        public void OnTapLuckyChest()
        {
            PageHepler.RedircetToPage((int)PageSwitchID.PageSwitchID_LuckyChest);
        }

        public void OnTapTask()
        {
            PageHepler.RedircetToPage((int)PageSwitchID.PageSwitchID_TaskPage);
        }

        public void OnTapChat()
        {
            PageHepler.RedircetToPage((int)PageSwitchID.PageSwitchID_Chat);
        }

        public void OnTapFriend()
        {
            PageHepler.RedircetToPage((int)PageSwitchID.PageSwitchID_FriendPage);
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
