/*
 * Damages any fighter whose collider, or a parent of it, holds a FighterOnTrigger.
 */
using UnityEngine;

namespace Dravinix
{
    public class PlaneCrashTrigger : MonoBehaviour
    {
        void OnTriggerEnter(Collider col)
        {
            var onTrigger = col.transform.GetComponentInParent<FighterOnTrigger>();
            if (onTrigger != null)
            {
                onTrigger.ApplyDamage();
            }
        }
    }
}
