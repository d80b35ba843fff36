/*
 * When this object is disabled, tells the HUDPage (found among parents in the editor if unset) to
 * release its cannon button.
 */
using UnityEngine;
using VelviVo;

public class CannonButtomDisableBinding : MonoBehaviour
{
    public HUDPage HUDPage;

    void OnValidate()
    {
        if (HUDPage == null)
        {
            HUDPage = this.GetComponentInParent<HUDPage>();
        }
    }

    void OnDisable()
    {
        if (HUDPage != null)
        {
            HUDPage.CannonBtnRelease();
        }
    }

}
