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
        /// singleBtn: the single player modes (survival, career, missions).
        /// </summary>
        public void OnTapSingle()
        {
            PageMgr.ShowBasePage("SingleModePage");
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
