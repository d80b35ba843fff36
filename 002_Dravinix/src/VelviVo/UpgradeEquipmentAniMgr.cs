using System.Collections;
using UnityEngine;

namespace VelviVo
{
    /// <summary>
    /// Effects of the equipment upgrade popup, driven by the bools of its animator: the arrow while
    /// the upgrade is affordable, and the create, upgrade and advance effects, each held for its
    /// time. Refit_EquipPage ignores taps while one runs.
    /// </summary>
    public class UpgradeEquipmentAniMgr : MonoBehaviour
    {
        public Animator Animator;
        public float CreateAniTime = 1.5f;
        public float UpgradeAniTime = 1f;

        private PopPage_UpgradeEquipment _page;

        public bool RunningCreateAni { get; private set; }
        public bool RunningUpgradeAni { get; private set; }

        public void InitCreateEquipAni(PopPage_UpgradeEquipment page)
        {
            _page = page;
        }

        public void PlayArrowAni()
        {
            Animator.SetBool("Arrow", true);
        }

        public void StopArrowAni()
        {
            Animator.SetBool("Arrow", false);
        }

        public void PlayCreateAni()
        {
            StartCoroutine(Run("Create", CreateAniTime, 0));
        }

        public void PlayUpgradeAni(bool nextIsMaxLevel, bool nextIsTopLevel)
        {
            Animator.SetBool("MaxLevel", nextIsMaxLevel);
            Animator.SetBool("TopLevel", nextIsTopLevel);
            StartCoroutine(Run("Upgrade", UpgradeAniTime, 0));
        }

        public void PlayAdvanceAni(int star)
        {
            StartCoroutine(Run("Advance", UpgradeAniTime, star));
        }

        // An advance shows the new star on the page when its effect ends.
        private IEnumerator Run(string ani, float time, int star)
        {
            bool create = ani == "Create";
            if (create) RunningCreateAni = true; else RunningUpgradeAni = true;
            Animator.SetBool(ani, true);
            yield return new WaitForSeconds(time);
            Animator.SetBool(ani, false);
            if (create) RunningCreateAni = false; else RunningUpgradeAni = false;
            if (star > 0)
                _page.OnShowStarAni(star);
        }
    }
}
