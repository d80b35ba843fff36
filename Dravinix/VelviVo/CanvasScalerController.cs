using UnityEngine;
using UnityEngine.UI;

namespace VelviVo
{
    /// <summary>
    /// Size of the UGUI canvas in UI units: the height of its CanvasScaler's reference resolution,
    /// the width that the screen's aspect gives.
    /// </summary>
    public class CanvasScalerController : MonoBehaviour
    {
        static CanvasScaler _scaler;

        void Awake()
        {
            _scaler = GetComponent<CanvasScaler>();
        }

        public static float ActiveHeight
        {
            get { return _scaler != null ? _scaler.referenceResolution.y : Screen.height; }
        }

        public static float ActiveWidth
        {
            get { return ActiveHeight * Screen.width / Screen.height; }
        }
    }
}
