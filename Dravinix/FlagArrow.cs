/// <summary>
/// Radar arrow pointing from the player's unit toward a battle flag.
/// </summary>
public class FlagArrow : Arrow
{
    public void SetUpRadarArrow(Dravinix.FlagHierarchyKeeper flagKeeper)
    {
        ArrowType = ArrowType.RadarArrow;
        Target = flagKeeper.transform;
    }

    void Update()
    {
        // The player's unit may come later than the flag, so it is looked up until found.
        if (Src == null)
        {
            var playerUnit = Dravinix.BattleContext.PlayerUnitManager;
            if (playerUnit != null)
                Src = playerUnit.Keeper != null ? playerUnit.Keeper.Model : playerUnit.transform;
        }
        if (Radar.NeedDisplayArrows())
            UpdateArror();
        else
            transform.localPosition = invisiblePosition;
    }
}
