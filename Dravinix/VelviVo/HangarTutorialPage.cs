/*
 * Drives the hangar tutorial overlay that highlights one UI element. UpdateClickableArea converts
 * the target's position into this page's local space and hands it, with the target's size, to the
 * mask. It then shows or hides a pulsing finger placed at the mask's resulting center. Without a
 * mask or target it hides the finger and clears the mask.
 */
using DG.Tweening;
using UIBinding;
using UnityEngine;
using Dravinix;

namespace VelviVo
{
    public class HangarTutorialPage : AbstractPage
    {
        private readonly BoolProperty _privateFingerActiveProperty = new BoolProperty();

        public bool FingerActive
        {
            get { return _privateFingerActiveProperty.GetValue(); }
            set { _privateFingerActiveProperty.SetValue(value); }
        }

        private readonly Vector3Property _privateFingerPosProperty = new Vector3Property();

        public Vector3 FingerPos
        {
            get { return _privateFingerPosProperty.GetValue(); }
            set { _privateFingerPosProperty.SetValue(value); }
        }

        public TutorialAreaMask mask;

        public Transform finger;
        Tween fingerTween;

        private RectTransform myRect;

        public override void OnCreate()
        {
        }

        public override void OnBringIn()
        {
        }

        public void UpdateClickableArea(RectTransform targetRect, bool fingerVisible = true, Vector2 offset = new Vector2())
        {
            if (mask != null && targetRect != null)
            {
                // The offset shifts the centre of the highlighted area, not its size.
                mask.UpdateClickableArea(targetRect, GetFingerPos(targetRect) + offset, targetRect.rect.size);

                FingerActive = fingerVisible;
                PlayFingerTween(fingerVisible);
                // Read back from the mask rather than computed here, so the finger follows
                // whatever centre the mask settled on.
                FingerPos = mask.center;
            }
            else
            {
                FingerActive = false;
                if (mask != null)
                {
                    mask.UpdateClickableArea(null, Vector2.zero, Vector2.zero);
                }
            }
        }

        void PlayFingerTween(bool active)
        {
            if (finger == null)
            {
                return;
            }

            if (active)
            {
                if (fingerTween != null)
                {
                    fingerTween.Restart();
                }
                else
                {
                    // Built once and kept. Autokill is off so the same tween can be paused and
                    // restarted, and infinite Restart loops repeat the 1-second shrink to 0.9.
                    // SetUpdate(true) keeps it running when the time scale is zero.
                    fingerTween = finger
                            .DOScale(0.9f, 1f)
                            .SetLoops(-1, LoopType.Restart)
                            .SetEase(Ease.OutQuad)
                            .SetUpdate(true)
                            .SetAutoKill(false);
                }
            }
            else if (fingerTween != null)
            {
                fingerTween.Pause();
            }
        }

        private Vector2 GetFingerPos(RectTransform targetRect)
        {
            if (myRect == null)
            {
                myRect = GetComponent<RectTransform>();
            }

            Vector2 pos = Vector2.zero;

            Camera uiCam = PageMgr.UICam;
            // With no UI camera, pos stays zero and only the anchor offset is returned.
            if (uiCam != null)
            {
                Vector2 worldScreenPoint = RectTransformUtility.WorldToScreenPoint(uiCam, targetRect.transform.position);
                RectTransformUtility.ScreenPointToLocalPointInRectangle(myRect, worldScreenPoint, uiCam, out pos);
            }


            var rect = targetRect.rect;
            var size = rect.size;
            // Shifts from the pivot to the rect centre. For size (200,100) with pivot (0,0) the
            // offset is (100,50); with pivot (0.5,0.5) it is zero.
            var anchorOffset = size * 0.5f - Vector2.Scale(targetRect.pivot, size);

            return pos + anchorOffset;
        }
    }
}
