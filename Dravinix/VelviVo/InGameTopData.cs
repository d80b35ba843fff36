/*
 * Abstract base for the data shown at the top of the in-game screen. Init stores the game mode and
 * derives the player count from it, and Update does nothing beyond its hotfix hook. Subclasses
 * override both methods and call the base version first.
 */
using UIBinding;
using Dravinix;
using XLua;
using UnityEngine;
namespace VelviVo
{
    public abstract class InGameTopData : UGUIMonoContext
    {
        /// <summary>
        /// Set by Init; subclasses and outside code read it afterwards.
        /// </summary>
        public Dravinix.GameMode GameMode;

        /// <summary>
        /// Derived from GameMode in Init and left at 0 until Init runs.
        /// </summary>
        protected int PlayerCount;

        private static XLua.DelegateBridge _c__Hotfix0_ctor;

        private static XLua.DelegateBridge __Hotfix0_Init;

        private static XLua.DelegateBridge __Hotfix0_Update;

        protected InGameTopData()
        {
            if (_c__Hotfix0_ctor != null)
            {
                _c__Hotfix0_ctor.__Gen_Delegate_Imp70(this);
            }
        }

        public virtual void Init(Dravinix.GameMode gameMode)
        {
            if (__Hotfix0_Init != null)
            {
                __Hotfix0_Init.__Gen_Delegate_Imp281(this, gameMode);
                return;
            }
            this.GameMode = gameMode;

            this.PlayerCount = Dravinix.GameModeHelper.GetPlayerCount(this.GameMode);
        }

        protected virtual void Update()
        {
            if (__Hotfix0_Update != null)
            {
                __Hotfix0_Update.__Gen_Delegate_Imp70(this);
                return;
            }
        }
    }
}
