/*
 * Enables or disables a set of 2D colliders from a boolean check and reports each new state to
 * onEnableChanged subscribers before touching the colliders.
 */
using System;
using UnityEngine;
namespace EZData
{
    public class Collider2DEnableBinding : BooleanBinding
    {
        public Collider2D[] colliders;

        public event Action<bool> onEnableChanged;
        protected override void ApplyNewValue(bool newValue)
        {
            // Listeners are told before the colliders change, so while handling the event they
            // still see the old enabled state.
            if(onEnableChanged != null) onEnableChanged(newValue);
            for (int i = 0; i < colliders.Length; i++)
            {
                if(colliders[i] == null) return;
                colliders[i].enabled = newValue;
            }
            
        }
    }
}
