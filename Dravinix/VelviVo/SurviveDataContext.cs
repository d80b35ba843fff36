/*
 * Shows the local player's alias with kill and death totals for survival results, filling them
 * each time the object is enabled.
 */
using UIBinding;
using UnityEngine;
using Dravinix;

namespace VelviVo
{
    public class SurviveDataContext : UGUIMonoContext
    {
        private readonly Property<string> _privateUserAliasProperty = new Property<string>();

        private readonly IntProperty _privateKillProperty = new IntProperty();
        private readonly IntProperty _privateDeathProperty = new IntProperty();

        public string UserAlias
        {
			get
			{
				return _privateUserAliasProperty.GetValue();
			}
			set
			{
				_privateUserAliasProperty.SetValue(value, false);
			}
		}
		public int Kill
		{
			get
			{
				return _privateKillProperty.GetValue();
			}
			set
			{
				_privateKillProperty.SetValue(value, false);
			}
		}
        public int Death
        {
            get
            {
                return _privateDeathProperty.GetValue();
            }
            set
            {
                _privateDeathProperty.SetValue(value, false);
            }
        }

        private void OnEnable()
        {
            UserAlias = Singleton<UserProfile>.Inst.UserAlias;
            BattleStatus battleStatus = BattleStatusMgr.BattleStatus;
            // With no battle status, only the alias is refreshed and Kill and Death keep whatever
            // values they held before.
            if (battleStatus != null)
            {
                // Kill comes from the count of NPCs killed, and Death from the times the player
                // was killed, both as reported by the battle status.
                Kill = battleStatus.GetKillNpcCount();
                Death = battleStatus.GetPlayerKilledCount();
            }
        }
    }
}
