/// <summary>
/// Object categories valued 0 to 9, where Planes is 0 and the default.
/// </summary>
public enum SpecificType
{
    Planes,
    Player,
    RobotPlanes,
    BossPlanes,
    LevelRacePlane,
    CannonBattery,
    MissileBattery,
    AWEnemyPlane,
    AWPartnerPlane,
    LevelRaceX2Plane
}
