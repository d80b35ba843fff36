/*
 * Switches the global fog between two preset parameter sets by assigning one and then calling
 * UpdateForParam to apply it.
 */
using UnityEngine;

public class FogParamsController : MonoBehaviour
{
    public FogParam JK;
    public FogParam Chest;
    public GlobalFogControl GlobalFogControl;

    public void SetJK()
    {
        GlobalFogControl.FogParam = JK;
        GlobalFogControl.UpdateForParam();
    }

    public void SetChest()
    {
        GlobalFogControl.FogParam = Chest;
        GlobalFogControl.UpdateForParam();
    }
}
