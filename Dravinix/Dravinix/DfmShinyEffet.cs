/*
 * Drives a repeating alpha blink on one UI Image with DOTween. StartEffect kills any earlier
 * tween, sets the flag and calls Fadeout. Fadeout and Fadein then start each other from their
 * OnComplete callbacks, each overwriting the shared tween field, so that field holds the link
 * currently running. StopEffect clears the flag and kills that tween, and Reset does the same and
 * then puts back the colour read in the constructor. Every member except the constructor first
 * checks its static XLua DelegateBridge and, when one is set, hands the call to it instead of
 * running its own body.
 */
namespace Dravinix
{
    using DG.Tweening;
    using UnityEngine;
    using UnityEngine.UI;
    using XLua;

    /// <summary>
    /// Blinks an image's alpha between 0 and 0.99 in 0.1 s steps, each tween starting the next from
    /// its OnComplete.
    /// </summary>
    public class DfmShinyEffet
    {
        private readonly Image shinyImage;
        /// <summary>
        /// Only the latest tween of the chain is kept, because each Fadein or Fadeout replaces it,
        /// so Kill reaches the link that is running now.
        /// </summary>
        private Tween tween;
        /// <summary>
        /// Read once in the constructor. Reset writes it back whole, alpha included.
        /// </summary>
        private Color originColor;
        /// <summary>
        /// Set only by the constructor, StartEffect and StopEffect, so it tells whether a blink was
        /// asked for, not whether a tween is still live.
        /// </summary>
        private bool isTweening;
        private static DelegateBridge _c__Hotfix0_ctor;
        private static DelegateBridge __Hotfix0_get_IsTweening;
        private static DelegateBridge __Hotfix0_set_IsTweening;
        private static DelegateBridge __Hotfix0_Reset;
        private static DelegateBridge __Hotfix0_StartEffect;
        private static DelegateBridge __Hotfix0_StopEffect;
        private static DelegateBridge __Hotfix0_Fadeout;
        private static DelegateBridge __Hotfix0_Fadein;

        public DfmShinyEffet(Image shinyImage)
        {
            this.shinyImage = shinyImage;
            this.originColor = shinyImage.color;
            this.IsTweening = false;
            // Unlike the other members, the constructor runs its own body first and then also
            // calls the bridge when one is set.
            DelegateBridge bridge = _c__Hotfix0_ctor;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp60(this, shinyImage);
            }
        }

        private void Fadein()
        {
            DelegateBridge bridge = __Hotfix0_Fadein;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp70(this);
            }
            else
            {
                Color color = this.shinyImage.color;
                // The getter returns the alpha captured when the tween was created, not the live
                // colour.
                this.tween = DOTween.To(() => color.a, delegate (float x) {
                    // Reading the live colour on each step keeps its red, green and blue and
                    // changes only the alpha.
                    Color current = this.shinyImage.color;
                    current.a = x;
                    this.shinyImage.color = current;
                }, 0.99f, 0.1f).OnComplete(new TweenCallback(this.Fadeout));
            }
        }

        private void Fadeout()
        {
            DelegateBridge bridge = __Hotfix0_Fadeout;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp70(this);
            }
            else
            {
                Color color = this.shinyImage.color;
                // Example: if alpha starts at 1, this fades it from 1 to 0 in 0.1 s. Fadein then
                // goes from 0 to 0.99, and the pair repeats every 0.2 s until the tween is killed.
                this.tween = DOTween.To(() => color.a, delegate (float x) {
                    Color current = this.shinyImage.color;
                    current.a = x;
                    this.shinyImage.color = current;
                }, 0f, 0.1f).OnComplete(new TweenCallback(this.Fadein));
            }
        }

        /// <summary>
        /// Stops the blink, then restores the colour captured at construction. Without the restore
        /// the image could stay half faded.
        /// </summary>
        public void Reset()
        {
            DelegateBridge bridge = __Hotfix0_Reset;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp70(this);
            }
            else
            {
                this.StopEffect();
                this.shinyImage.color = this.originColor;
            }
        }

        public void StartEffect()
        {
            DelegateBridge bridge = __Hotfix0_StartEffect;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp70(this);
            }
            else
            {
                if (this.tween != null)
                {
                    this.tween.Kill(false);
                }
                this.IsTweening = true;
                // Any chain already blinking is killed first, so only one tween is kept for Kill.
                this.Fadeout();
            }
        }

        public void StopEffect()
        {
            DelegateBridge bridge = __Hotfix0_StopEffect;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp70(this);
            }
            else
            {
                // Alpha is left wherever the tween stopped. Only Reset restores the original
                // colour.
                this.IsTweening = false;
                if (this.tween != null)
                {
                    // Kill(false) skips OnComplete, which breaks the Fadein and Fadeout chain.
                    this.tween.Kill(false);
                }
            }
        }

        public bool IsTweening
        {
            get
            {
                DelegateBridge bridge = __Hotfix0_get_IsTweening;
                if (bridge != null)
                {
                    return bridge.__Gen_Delegate_Imp67(this);
                }
                // Reports the stored flag, so it can stay true while no tween is playing if
                // something other than StopEffect ended the chain.
                return this.isTweening;
            }
            private set
            {
                DelegateBridge bridge = __Hotfix0_set_IsTweening;
                if (bridge != null)
                {
                    bridge.__Gen_Delegate_Imp76(this, value);
                }
                else
                {
                    this.isTweening = value;
                }
            }
        }
    }
}
