/// <summary>
/// Ways a plane unlocks, with implicit values 0 to 5 and gift as the default.
/// </summary>
public enum PlaneUnlockType
{
    gift,
    level,
    starNum,
    achi,
    medal,
    cashPackOnly
}
