/*
 * One player's row on the two-sided scoreboard, adding damage, points and a teammate flag to the
 * base online row. SetUp records whether the player shares the local camp. Update copies the
 * player's current score and total damage into the bound properties.
 */
using Photon;
using UIBinding;
using UnityEngine;

namespace VelviVo
{
    public class TSCItemDataContext : OnlineItemDataContext
    {
        private readonly IntProperty _privateDamageProperty;
        public int Damage
        {
            get
            {
                return _privateDamageProperty.GetValue();
            }

            set
            {
                _privateDamageProperty.SetValue(value, false);
            }
        }
        
        private readonly IntProperty _privatePointProperty;
        public int Point
        {
            get
            {
                return _privatePointProperty.GetValue();
            }

            set
            {
                _privatePointProperty.SetValue(value, false);
            }
        }
        
        private readonly BoolProperty _privateIsTeammateProperty;
        
        public bool IsTeammate
        {
            get
            {
                return _privateIsTeammateProperty.GetValue();
            }

            set
            {
                _privateIsTeammateProperty.SetValue(value, false);
            }
        }

        public TSCItemDataContext()
        {
            _privateDamageProperty = new IntProperty();
            _privatePointProperty = new IntProperty();
            _privateIsTeammateProperty = new BoolProperty();
        }

        public override void SetUp(PlayerAgent playerAgent)
        {
            base.SetUp(playerAgent);
            // Set only here and not refreshed by Update, so a later camp change is not shown.
            IsTeammate = playerAgent.Camp == MonoSingletonAC<GameRoomMgr>.Inst.MyCamp;
        }
        
        /// <summary>
        /// Runs the base update first, then refreshes the two numbers on each call, so the row
        /// follows the live values.
        /// </summary>
        public override void Update()
        {
            base.Update();
            // The int cast truncates toward zero, so a score of 12.9 shows as 12; damage is
            // truncated the same way.
            Point = (int) PlayerAgent.Score;
            Damage = (int) PlayerAgent.TotalDamage;
        }
    }
}
