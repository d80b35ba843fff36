/*
 * A Dropdown whose opening on click or submit can be vetoed: a set OnClick that returns false
 * keeps it closed, while a null OnClick opens it as usual.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using UnityEngine.EventSystems;

namespace UGUIExtend
{
    /// <summary>
    /// Dropdown Component.
    /// @see Dropdown in v4.6.
    /// </summary>

    [RequireComponent(typeof(RectTransform))]
    [AddComponentMenu("UI/AdvancedDropdown", 13)]
    public class AdvancedDropdown : Dropdown
    {
        /// <summary>
        /// Called on every click or submit before Show; its return value decides whether the list
        /// opens.
        /// </summary>
        public Func<bool> OnClick;

        public override void OnPointerClick(PointerEventData eventData)
        {
            if (OnClick != null)
            {
                if (OnClick())
                {
                    Show();
                }
            }
            else
            {
                Show();
            }
        }

        /// <summary>
        /// Keyboard or controller submit follows the same rule as a pointer click.
        /// </summary>
        public override void OnSubmit(BaseEventData eventData)
        {
            if (OnClick != null)
            {
                if (OnClick())
                {
                    Show();
                }
            }
            else
            {
                Show();
            }
        }

    }
}
