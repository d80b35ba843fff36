/// <summary>
/// The hangar's plane card page; DenyAutoSwitch holds back its switching to another plane while a
/// new plane is being welcomed.
/// </summary>
public class PlaneCardPage : AbstractPage
{
    public bool DenyAutoSwitch;
}
