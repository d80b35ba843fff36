/*
 * Holds the two camp scores shown at the top of the in-game screen, always ordered so the left
 * value is the local player's own camp. Init runs the base setup, then looks up the scene's
 * mission controller and keeps it only if it also implements ICampScore. Each Update then copies
 * Blue and Red scores from that source into the bound LeftScore and RightScore values, swapped
 * according to the player's camp. Subclasses read LeftScore and RightScore after calling
 * base.Update. Init has to run first: until it does, or when no camp-score source exists, the
 * scores are never written.
 */
using System;
using UIBinding;
using Dravinix;
using XLua;
using UnityEngine;
namespace VelviVo
{
    public class CampScoreInGameTopData : VelviVo.TimeInGameTopData
    {
        /// <summary>
        /// Bound value behind LeftScore; after Update it carries the score of the local player's
        /// camp.
        /// </summary>
        protected readonly UIBinding.IntProperty _privateLeftScoreProperty = new UIBinding.IntProperty();

        /// <summary>
        /// Bound value behind RightScore; after Update it carries the score of the camp that is not
        /// the local player's.
        /// </summary>
        protected readonly UIBinding.IntProperty _privateRightScoreProperty = new UIBinding.IntProperty();

        /// <summary>
        /// Set only by Init; stays null when no controller is found or it lacks ICampScore, and
        /// Update then leaves both scores as they are.
        /// </summary>
        private Photon.ICampScore _campScore = null;

        /// <summary>
        /// Static XLua hotfix bridges; when one is set, the matching member forwards to it and
        /// skips its C# body.
        /// </summary>
        private static XLua.DelegateBridge _c__Hotfix0_ctor;

        private static XLua.DelegateBridge __Hotfix0_get_LeftScore;

        private static XLua.DelegateBridge __Hotfix0_set_LeftScore;

        private static XLua.DelegateBridge __Hotfix0_get_RightScore;

        private static XLua.DelegateBridge __Hotfix0_set_RightScore;

        private static XLua.DelegateBridge __Hotfix0_Init;

        private static XLua.DelegateBridge __Hotfix0_Update;

        public CampScoreInGameTopData()
        {
            if (_c__Hotfix0_ctor != null)
            {
                _c__Hotfix0_ctor.__Gen_Delegate_Imp70(this);
            }
        }

        public int LeftScore
        {
            get
            {
                if (__Hotfix0_get_LeftScore != null)
                {
                    return __Hotfix0_get_LeftScore.__Gen_Delegate_Imp57(this);
                }
                return this._privateLeftScoreProperty.GetValue();
            }

            set
            {
                if (__Hotfix0_set_LeftScore != null)
                {
                    __Hotfix0_set_LeftScore.__Gen_Delegate_Imp58(this, value);
                    return;
                }
                this._privateLeftScoreProperty.SetValue(value, false);
            }
        }

        public int RightScore
        {
            get
            {
                if (__Hotfix0_get_RightScore != null)
                {
                    return __Hotfix0_get_RightScore.__Gen_Delegate_Imp57(this);
                }
                return this._privateRightScoreProperty.GetValue();
            }

            set
            {
                if (__Hotfix0_set_RightScore != null)
                {
                    __Hotfix0_set_RightScore.__Gen_Delegate_Imp58(this, value);
                    return;
                }
                this._privateRightScoreProperty.SetValue(value, false);
            }
        }

        public override void Init(Dravinix.GameMode gameMode)
        {
            if (__Hotfix0_Init != null)
            {
                __Hotfix0_Init.__Gen_Delegate_Imp281(this, gameMode);
                return;
            }
            base.Init(gameMode);

            // FindObjectOfType gives null when no such controller exists in the scene, so
            // _campScore ends up null as well.
            Photon.BaseOnlineMissionController ctrl = UnityEngine.Object.FindObjectOfType<Photon.BaseOnlineMissionController>() as Photon.BaseOnlineMissionController;

            // The as-cast gives null for a controller that does not implement ICampScore, so modes
            // without camp scores simply get no score updates.
            _campScore = ctrl as Photon.ICampScore;
        }

        protected override void Update()
        {
            if (__Hotfix0_Update != null)
            {
                __Hotfix0_Update.__Gen_Delegate_Imp70(this);
                return;
            }
            base.Update();

            if (_campScore != null)
            {
                // Blue players see Blue on the left; any other camp sees Red on the left. Example:
                // Blue 2, Red 5, local camp Red gives LeftScore 5 and RightScore 2.
                if (MonoSingletonAC<Photon.GameRoomMgr>.Inst.MyCamp == Camp.Blue)
                {
                    this.LeftScore = _campScore.BlueScore;

                    this.RightScore = _campScore.RedScore;
                }
                else
                {
                    this.LeftScore = _campScore.RedScore;

                    this.RightScore = _campScore.BlueScore;
                }
            }
        }
    }
}
