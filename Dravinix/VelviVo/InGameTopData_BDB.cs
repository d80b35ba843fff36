/*
 * Camp-score top bar that also lists a health entry for each building. Init runs the camp-score
 * setup and then takes a single pass over every battlefield unit, splitting the Building units
 * into the local player's camp (BlueList) and all other camps (RedList), and binding one
 * TopHpContext to each. Update first refreshes the scores through the base class, then calls
 * Update on every entry in both lists. Because the lists are built only in Init, buildings that
 * appear later never get an entry.
 */
using UIBinding;
using Dravinix;
using XLua;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
namespace VelviVo
{
    public class InGameTopData_BDB : VelviVo.CampScoreInGameTopData
    {
        /// <summary>
        /// Despite the name, holds the local player's buildings whatever that camp's color is.
        /// </summary>
        private readonly UIBinding.Collection<VelviVo.TopHpContext> _privateBlueList = new UIBinding.Collection<VelviVo.TopHpContext>();

        /// <summary>
        /// Holds buildings of every camp other than the local player's.
        /// </summary>
        private readonly UIBinding.Collection<VelviVo.TopHpContext> _privateRedList = new UIBinding.Collection<VelviVo.TopHpContext>();

        private static XLua.DelegateBridge _c__Hotfix0_ctor;

        private static XLua.DelegateBridge __Hotfix0_get_BlueList;

        private static XLua.DelegateBridge __Hotfix0_get_RedList;

        private static XLua.DelegateBridge __Hotfix0_Init;

        private static XLua.DelegateBridge __Hotfix0_Update;

        private static XLua.DelegateBridge __Hotfix0_InitList;

        public InGameTopData_BDB()
        {
            if (_c__Hotfix0_ctor != null)
            {
                _c__Hotfix0_ctor.__Gen_Delegate_Imp70(this);
            }
        }

        public UIBinding.Collection<VelviVo.TopHpContext> BlueList
        {
            get
            {
                if (__Hotfix0_get_BlueList != null)
                {
                    return __Hotfix0_get_BlueList.__Gen_Delegate_Imp282(this);
                }
                return this._privateBlueList;
            }
        }

        public UIBinding.Collection<VelviVo.TopHpContext> RedList
        {
            get
            {
                if (__Hotfix0_get_RedList != null)
                {
                    return __Hotfix0_get_RedList.__Gen_Delegate_Imp282(this);
                }
                return this._privateRedList;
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
            this.InitList();
        }

        protected override void Update()
        {
            if (__Hotfix0_Update != null)
            {
                __Hotfix0_Update.__Gen_Delegate_Imp70(this);
                return;
            }
            base.Update();
            // Runs after base.Update, so the scores are already fresh when each entry refreshes.
            for (int i = 0; i < this.BlueList.Count; i++)
            {
                this.BlueList.GetItem(i).Update();
            }
            for (int i = 0; i < this.RedList.Count; i++)
            {
                this.RedList.GetItem(i).Update();
            }
        }

        private void InitList()
        {
            if (__Hotfix0_InitList != null)
            {
                __Hotfix0_InitList.__Gen_Delegate_Imp70(this);
                return;
            }
            List<Photon.Unit> unitListBlue = new List<Photon.Unit>();
            List<Photon.Unit> unitListRed = new List<Photon.Unit>();

            // A snapshot of AllUnits taken at Init time.
            foreach (Photon.Unit unit in MonoSingleton<Photon.BattlefieldMgr>.Inst.AllUnits)
            {
                // Only buildings get an entry; planes and other units are skipped.
                if (unit is Photon.Building)
                {
                    // Units whose camp is not exactly MyCamp all go to the red side.
                    if (unit.Camp == MonoSingletonAC<Photon.GameRoomMgr>.Inst.MyCamp)
                    {
                        unitListBlue.Add(unit);
                    }
                    else
                    {
                        unitListRed.Add(unit);
                    }
                }
            }

            for (int i = 0; i < unitListBlue.Count; i++)
            {
                // Index i of the bound list is paired with unit i of the snapshot, so the entries
                // keep the order of AllUnits.
                VelviVo.TopHpContext topHpContext = UIBinding.UIBindingHelper.GetItem<VelviVo.TopHpContext>(i, this.BlueList);

                topHpContext.Setup(unitListBlue[i]);
            }

            for (int i = 0; i < unitListRed.Count; i++)
            {
                VelviVo.TopHpContext topHpContext = UIBinding.UIBindingHelper.GetItem<VelviVo.TopHpContext>(i, this.RedList);

                topHpContext.Setup(unitListRed[i]);
            }
        }
    }
}
