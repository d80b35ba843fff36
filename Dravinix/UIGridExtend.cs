/// <summary>
/// The UIGrid of the reward pages.
/// </summary>
public class UIGridExtend : UIGrid
{
}
