/*
 * Adds an encouragement tip chosen by the player's rank to the shared online result screen; it is
 * set only after the base OnCreate has run.
 */
using System;
using UIBinding;
using Dravinix;

namespace VelviVo
{
    public class GameOver_SC : GameOver_OnlineBase
    {
        readonly Property<string> _privateTipProperty = new Property<string>();

        public String Tip
        { 
            get
            {
                return _privateTipProperty.GetValue();
            }
            set
            {
                _privateTipProperty.SetValue(value, false);
            }
        }

        public override void OnCreate()
        {
            base.OnCreate();
            var battleStatus = BattleStatusMgr.BattleStatus as BattleStatus_Online;
            // Without an online status Tip is never set.
            if (battleStatus != null)
            {
                // Tip text key is built from the rank, e.g. rank 2 reads "EncourageTip_2".
                Tip = LanguageManager.GetValue("EncourageTip_" + battleStatus.fightRank);
            }
        }
    }
}
