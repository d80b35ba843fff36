/*
 * Resizes a RectTransform so that an image of originalSize is scaled by a single factor against a
 * target size. AdapteSize takes the target from fixedSize or from CanvasScalerController's active
 * width and height. CalcAdaptScale picks the factor, and SetSize writes the rounded-up result to
 * sizeDelta. It runs in both OnEnable and Start, so the first activation sizes twice; callers can
 * call AdapteSize again after the target changes.
 */
using UnityEngine;

namespace VelviVo
{
    /// <summary>
    /// 根据屏幕高度宽度和背景图片高度宽度自己选择缩放 
    /// </summary>
    public class UGUIBackgroundSizeAdapter : MonoBehaviour
    {
        /// <summary>
        /// 修改的RectTransform，不填就自己获取这个组件上的
        /// </summary>
        public RectTransform rect;

        /// <summary>
        /// 背景图片原始尺寸
        /// </summary>
        [Header("背景图片原始尺寸")]
        public Vector2 originalSize = Vector2.one;

        /// <summary>
        /// 是否使用固定尺寸，填固定尺寸适应，不然用屏幕的宽高
        /// </summary>
        [Header("是否使用固定尺寸")]
        public bool useFixedSize;

        /// <summary>
        /// 固定尺寸宽高
        /// </summary>
        [Header("只有在 useFixedSize 尺寸的时候才有效")]
        public Vector2 fixedSize = Vector2.one;

        void Start()
        {
            AdapteSize();
        }

        void OnEnable()
        {
            AdapteSize();
        }

        /// <summary>
        /// 根据尺寸去做适配
        /// </summary>
        public void AdapteSize()
        {
            float width = 1f;
            float height = 1f;

            if (useFixedSize)
            {
                width = fixedSize.x;
                height = fixedSize.y;
            }
            else
            {
                // Without a fixed size, the target is the active size reported by
                // CanvasScalerController.
                width = CanvasScalerController.ActiveWidth;
                height = CanvasScalerController.ActiveHeight;
            }
            Vector2 size = new Vector2(width, height);
            var _nScale = CalcAdaptScale(size, originalSize);
            SetSize(_nScale);
        }

        /// <summary>
        /// 实际在缩放
        /// </summary>
        /// <param name="scale"></param>
        void SetSize(float scale)
        {
            // Rounding is upward, so 333 × 1.5 = 499.5 becomes 500.
            int adaptWidth = Mathf.CeilToInt(originalSize.x * scale);
            int adaptHeight = Mathf.CeilToInt(originalSize.y * scale);
            // Without an assigned rect, this object's own RectTransform is used.
            if (rect == null)
                rect = GetComponent<RectTransform>();
            // With no RectTransform on the object either, nothing is resized.
            if (rect != null)
            {
                Vector2 size = new Vector2(adaptWidth, adaptHeight);
                rect.sizeDelta = size;
            }
        }

        /// <summary>
        /// 计算缩放比例
        /// </summary>
        /// <param name="screenActiveSize"></param>
        /// <param name="itemOriginalSize"></param>
        /// <returns></returns>
        public static float CalcAdaptScale(Vector2 screenActiveSize, Vector2 itemOriginalSize)
        {
            float activeWidth = screenActiveSize.x;
            float activeHeight = screenActiveSize.y;

            float originalWidth = itemOriginalSize.x;
            float originalHeight = itemOriginalSize.y;

            //原始宽度放大的比例
            float widthFitScale = activeWidth / originalWidth;
            //原始高度放大的比例
            float heightFitScale = activeHeight / originalHeight;

            //适配缩放的比例
            float scale = 1.0f;

            //原始尺寸比屏幕尺寸都大 保证较长的那条边能完全显示 
            if (originalWidth >= activeWidth && originalHeight >= activeHeight)
            {
                // Original 2000×1000 on a 800×600 target gives factors 0.4 and 0.6; the larger
                // factor, 0.6, yields 1200×600.
                scale = Mathf.Max(widthFitScale, heightFitScale);
            }
            //原始尺寸比屏幕尺寸都小 放大最小的 保证较小的那条边能填充完整
            else if (originalWidth < activeWidth && originalHeight < activeHeight)
            {
                // Original 400×300 on a 800×600 target gives a factor of 2 on both sides, so the
                // size becomes 800×600.
                scale = Mathf.Max(widthFitScale, heightFitScale);
            }
            //原始尺寸的 宽大于屏幕 高度小于屏幕
            else if (originalWidth >= activeWidth && originalHeight < activeHeight)
            {
                // Original 1000×500 on a 800×600 target gives factors 0.8 and 1.2; heightFitScale
                // 1.2 yields 1200×600, which fills the height while the width overflows.
                scale = heightFitScale;
            }
            //原始尺寸的 宽小于屏幕 高度大于屏幕
            else if (originalWidth < activeWidth && originalHeight >= activeHeight)
            {
                // This is the mirror case: the width factor is used, so the width is filled and
                // the height stays at or above the target.
                scale = widthFitScale;
            }
            else
            {
                scale = Mathf.Max(widthFitScale, heightFitScale);
            }

            return scale;
        }
    }
}
