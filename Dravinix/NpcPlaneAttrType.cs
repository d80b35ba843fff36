/// <summary>
/// NPC plane kinds valued 0 to 8, where Normal is the default and NULL is last at 8.
/// </summary>
public enum NpcPlaneAttrType
{
    Normal,
    Boss,
    PvpRobot,
    LevelRace,
    LevelRaceX2,
    AWEnemy,
    AWPartner,
    Survival,
    NULL
}
