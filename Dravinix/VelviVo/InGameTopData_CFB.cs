/*
 * Camp-score top bar that shows three flag slots per side. Init runs the camp-score setup, then
 * creates three own-camp slots in BlueList and three opposing slots in RedList. Each Update, after
 * the base class refreshes the scores, marks the first LeftScore blue slots and the first
 * RightScore red slots as got. Example: LeftScore 2 marks blue slots 0 and 1 and leaves slot 2
 * unmarked; a score of 3 or more marks all three, and a score of 0 or less marks none.
 */
using UIBinding;
using Dravinix;
using XLua;
using UnityEngine;
using UnityEngine.UI;
namespace VelviVo
{
    public class InGameTopData_CFB : VelviVo.CampScoreInGameTopData
    {
        /// <summary>
        /// The local player's flag slots, matched against LeftScore.
        /// </summary>
        private readonly UIBinding.Collection<VelviVo.TopFlagContext> _privateBlueList = new UIBinding.Collection<VelviVo.TopFlagContext>();

        /// <summary>
        /// The opposing camp's flag slots, matched against RightScore.
        /// </summary>
        private readonly UIBinding.Collection<VelviVo.TopFlagContext> _privateRedList = new UIBinding.Collection<VelviVo.TopFlagContext>();

        private static XLua.DelegateBridge _c__Hotfix0_ctor;

        private static XLua.DelegateBridge __Hotfix0_get_BlueList;

        private static XLua.DelegateBridge __Hotfix0_get_RedList;

        private static XLua.DelegateBridge __Hotfix0_Init;

        private static XLua.DelegateBridge __Hotfix0_Update;

        private static XLua.DelegateBridge __Hotfix0_InitList;

        public InGameTopData_CFB()
        {
            if (_c__Hotfix0_ctor != null)
            {
                _c__Hotfix0_ctor.__Gen_Delegate_Imp70(this);
            }
        }

        public UIBinding.Collection<VelviVo.TopFlagContext> BlueList
        {
            get
            {
                if (__Hotfix0_get_BlueList != null)
                {
                    return __Hotfix0_get_BlueList.__Gen_Delegate_Imp286(this);
                }
                return this._privateBlueList;
            }
        }

        public UIBinding.Collection<VelviVo.TopFlagContext> RedList
        {
            get
            {
                if (__Hotfix0_get_RedList != null)
                {
                    return __Hotfix0_get_RedList.__Gen_Delegate_Imp286(this);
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
            // Every slot's Got flag is set on each Update, so a score that drops also clears
            // slots.
            for (int i = 0; i < this.BlueList.Count; i++)
            {
                this.BlueList.GetItem(i).Got = (i < this.LeftScore);
            }
            for (int i = 0; i < this.RedList.Count; i++)
            {
                this.RedList.GetItem(i).Got = (i < this.RightScore);
            }
        }

        private void InitList()
        {
            if (__Hotfix0_InitList != null)
            {
                __Hotfix0_InitList.__Gen_Delegate_Imp70(this);
                return;
            }
            // The count of three slots per side is fixed here and does not depend on the game
            // mode.
            for (int i = 0; i < 3; i++)
            {
                VelviVo.TopFlagContext topFlagContext2 = UIBinding.UIBindingHelper.GetItem<VelviVo.TopFlagContext>(i, this.BlueList);
                // IsMate tells own-camp slots (true) apart from the opposing slots (false).
                topFlagContext2.IsMate = true;
            }
            for (int i = 0; i < 3; i++)
            {
                VelviVo.TopFlagContext topFlagContext2 = UIBinding.UIBindingHelper.GetItem<VelviVo.TopFlagContext>(i, this.RedList);
                topFlagContext2.IsMate = false;
            }
        }
    }
}
