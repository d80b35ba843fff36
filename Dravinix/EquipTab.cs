/*
 * When enabled, selects the tab named under "InitEquipTab" by calling that button's OnClick,
 * defaulting to the engine tab. Any other name selects nothing.
 */
using UnityEngine;

public class EquipTab : MonoBehaviour
{
    public UIButtonObjects engine;
    public UIButtonObjects airfoil;
    public UIButtonObjects armor;

    void OnEnable()
    {
        string tabName = "EngineTab";
        object tabTemp = TempData.inst.Get("InitEquipTab");
        if (tabTemp != null)
        {
            tabName = tabTemp.ToString();
        }
        if (tabName == "EngineTab")
            engine.OnClick();
        else if (tabName == "AirfoilTab")
            airfoil.OnClick();
        else if (tabName == "ArmorTab")
            armor.OnClick();
    }
}
