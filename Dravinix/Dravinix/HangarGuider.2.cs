using UnityEngine;

namespace Dravinix
{
    public partial class HangarGuider
    {
        /// <summary>
        /// Points at the row of the tutorial's missile on the weapon page (Sb04), once that page is
        /// up; buying it from there moves the tutorial on.
        /// </summary>
        void GuideToWeaponItem()
        {
            const int missileId = 13;
            VelviVo.WeaponPage weaponPage = PageMgr.GetPage("WeaponPage") as VelviVo.WeaponPage;
            if (guidePage == null || !guidePage.Shown || weaponPage == null || !weaponPage.Shown || weaponPage.scroll == null)
                return;
            for (int i = 0; i < weaponPage.WeaponList.Count && i < weaponPage.scroll.content.childCount; i++)
            {
                if (weaponPage.WeaponList.GetItem(i).weaponId == missileId)
                {
                    guidePage.UpdateClickableArea(weaponPage.scroll.content.GetChild(i) as RectTransform, true);
                    break;
                }
            }
        }
    }
}
