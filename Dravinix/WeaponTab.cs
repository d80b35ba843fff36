/*
 * Picks the weapon page's starting tab each time it is enabled, by reading a tab name from
 * TempData and clicking the matching button.
 */
using UnityEngine;

public class WeaponTab : MonoBehaviour
{
    public UIButtonObjects cannon;
    public UIButtonObjects missile;
    public UIButtonObjects missileGr;

    void OnEnable()
    {
        var inData = TempData.inst.Get("InitWeaponTab");

        // Defaults to CannonTab when nothing is stored, or when the stored value is not a string.
        string tab = "CannonTab";
        if (inData != null)
        {
            if (inData is string)
            {
                tab = (string) inData;
            }
        }

        InitWeaponTab(tab);
    }

    /// <summary>
    /// A name that matches none of the three strings clicks no button, and the tabs stay as they
    /// were.
    /// </summary>
    void InitWeaponTab(string tab)
    {
        if (tab == "CannonTab")
        {
            cannon.OnClick();
        }
        else if (tab == "MissileTab")
        {
            missile.OnClick();
        }
        else if (tab == "MissileGrTab")
        {
            missileGr.OnClick();
        }
    }
}
