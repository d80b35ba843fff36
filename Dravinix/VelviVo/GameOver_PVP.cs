/*
 * Fills the PVP result screen after the online base setup. The medal is shown only outside free
 * mode, and the score is written with the player's own camp first. The medal change is shown with
 * a sign, and zero or a missing value shows as "+0".
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UIBinding;

namespace VelviVo
{
    using Dravinix;
    public class GameOver_PVP : GameOver_OnlineBase
    {
        readonly Property<string> _privateMedalProperty = new Property<string>();
        readonly BoolProperty _privateMedalVisibleProperty = new BoolProperty();

        public String Medal
        {
            get
            {
                return _privateMedalProperty.GetValue();
            }
            set
            {
                _privateMedalProperty.SetValue(value, false);
            }
        }

        public Boolean MedalVisible
        {
            get
            {
                return _privateMedalVisibleProperty.GetValue();
            }
            set
            {
                _privateMedalVisibleProperty.SetValue(value, false);
            }
        }

        public override void OnCreate()
        {
            base.OnCreate();
            // Set before the status check, so visibility follows the game mode even when no online
            // status exists.
            MedalVisible = !GameModeHelper.IsFreeMode(BattleContext.GameMode);

            Dictionary<string, object> battleResult = BattleStatusMgr.BattleResult;
            BattleStatus_Online btStatus = BattleStatusMgr.BattleStatus as BattleStatus_Online;

            if (btStatus != null)
            {
                if (btStatus.camp == Camp.Blue)
                {
                    // The player's own camp comes first. With blue 5 and red 3, a blue player sees
                    // "5 : 3" and a red player sees "3 : 5".
                    Score = btStatus.score_blue + " : " + btStatus.score_red;
                }
                else
                {
                    Score = btStatus.score_red + " : " + btStatus.score_blue;
                }
            
                // Medal is written only when it is visible and an online status is present.
                if (MedalVisible)
                {
                    int medal = DataUtil.TryGetInt(battleResult, "medal", 0);
                    if (medal != 0)
                    {
                        // Positive values get a "+" prefix, for example 12 becomes "+12", while
                        // negatives already carry "-", for example -5.
                        Medal = medal > 0 ? "+" + medal : "" + medal;
                    }
                    else
                    {
                        Medal = "+0";
                    }
                }
            }
        }
    }
}
