/*
 * Points a radar arrow from the player's unit toward one enemy warship, and parks it at
 * invisiblePosition while radar arrows are off, no enemy NPC has been created, or the warship is
 * null or dead. The arrow starts from the player unit's keeper model when there is one, else the
 * unit's own transform; while that source is still null, Update looks it up again each frame from
 * BattleContext.PlayerUnitManager.
 */
using UnityEngine;

public class ShipArrow : Arrow
{
    private Dravinix.Warship _warship;

    public void SetUpRadarArrow(UnitManager playerUnit, Dravinix.Warship targetUnit)
    {
        ArrowType = ArrowType.RadarArrow;
        if (playerUnit != null)
        {
            if (playerUnit.Keeper != null)
                Src = playerUnit.Keeper.Model;
            else
                Src = playerUnit.transform;
        }
        else
        {
            Src = null;
        }


        _warship = targetUnit;
        // targetUnit must not be null, since its transform is read here without a check.
        Target = targetUnit.transform;
    }

    void Update()
    {
        if (!Radar.NeedDisplayArrows() || !NavalBattleController.IsCreatedEnemyNPC)
        {
            transform.localPosition = invisiblePosition;
        }
        else
        {
            if (_warship == null || !_warship.IsAlive)
            {
                transform.localPosition = invisiblePosition;
            }
            else
            {
                if (Src == null)
                {
                    var playerUnit = Dravinix.BattleContext.PlayerUnitManager;
                    if (playerUnit != null)
                    {
                        if (playerUnit.Keeper != null)
                            Src = playerUnit.Keeper.Model;
                        else
                            Src = playerUnit.transform;
                    }
                }

                UpdateArror();
            }
        }
    }
}
