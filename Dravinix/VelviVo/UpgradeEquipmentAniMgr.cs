using System.Collections;
using UnityEngine;

namespace VelviVo
{
    /// <summary>
    /// Plays the create, upgrade and advance animations of PopPage_UpgradeEquipment and refreshes
    /// the page when each ends; the equipment page ignores taps while one runs.
    /// </summary>
    public class UpgradeEquipmentAniMgr : MonoBehaviour
    {
        public GameObject arrowAni;     // shown while the next upgrade can be paid
        public GameObject createAni;
        public GameObject upgradeAni;
        public float createAniTime = 1f;
        public float upgradeAniTime = 0.6f;

        private PopPage_UpgradeEquipment page;

        public bool RunningCreateAni { get; private set; }
        public bool RunningUpgradeAni { get; private set; }

        public void InitCreateEquipAni(PopPage_UpgradeEquipment page)
        {
            this.page = page;
            SetActive(createAni, false);
            SetActive(upgradeAni, false);
        }

        public void PlayArrowAni()
        {
            SetActive(arrowAni, true);
        }

        public void StopArrowAni()
        {
            SetActive(arrowAni, false);
        }

        public void PlayCreateAni()
        {
            StartCoroutine(CreateAni());
        }

        /// <summary>
        /// toTopLevel: the upgrade reaches the last level of the last star, so no next attribute
        /// is left to show.
        /// </summary>
        public void PlayUpgradeAni(bool toMaxLevel, bool toTopLevel)
        {
            StartCoroutine(UpgradeAni(0, !toTopLevel));
        }

        /// <summary>
        /// star: the star the equipment advances to; its star in the next-star list plays its
        /// animation halfway.
        /// </summary>
        public void PlayAdvanceAni(int star)
        {
            StartCoroutine(UpgradeAni(star, true));
        }

        IEnumerator CreateAni()
        {
            RunningCreateAni = true;
            page.CreateBtnIsGray = true;
            SetActive(createAni, true);
            yield return new WaitForSeconds(createAniTime);
            SetActive(createAni, false);
            page.Refresh(false);
            page.CreateBtnIsGray = false;
            RunningCreateAni = false;
        }

        IEnumerator UpgradeAni(int star, bool showUpAttr)
        {
            RunningUpgradeAni = true;
            page.UpAttrVisible = false;
            page.CreateBtnIsGray = true;
            SetActive(upgradeAni, true);
            if (star > 0)
            {
                yield return new WaitForSeconds(upgradeAniTime * 0.5f);
                page.OnShowStarAni(star);
                yield return new WaitForSeconds(upgradeAniTime * 0.5f);
            }
            else
            {
                yield return new WaitForSeconds(upgradeAniTime);
            }
            SetActive(upgradeAni, false);
            page.Refresh(false);
            page.UpAttrVisible = showUpAttr;
            page.CreateBtnIsGray = false;
            RunningUpgradeAni = false;
        }

        static void SetActive(GameObject go, bool active)
        {
            if (go != null)
            {
                go.SetActive(active);
            }
        }
    }
}
