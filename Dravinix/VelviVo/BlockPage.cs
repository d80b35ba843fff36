using UnityEngine;

namespace VelviVo
{
    /// <summary>
    /// The block page over everything that takes no input while shown (PageHepler.InputEnabled);
    /// its waiting circle shows unless the param "CircleActive" is false.
    /// </summary>
    public class BlockPage : AbstractPage
    {
        public GameObject Circle;

        public override void OnBringIn()
        {
            if (Circle != null)
            {
                Circle.SetActive(!Param.ContainsKey("CircleActive") || (bool)Param["CircleActive"]);
            }
        }
    }
}
