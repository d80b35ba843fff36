/*
 * Sets the object's tag to the bound text value each time that value changes.
 */
using EZData;
using UnityEngine;

namespace EZData
{
    public class TagBinding : TextBinding
    {
        private Transform myTransform;
        
        private void Awake()
        {
            // Cached in Awake; a value applied before Awake runs finds it null and is dropped.
            myTransform = transform;
        }
        
        protected override void ApplyNewValue(string newValue)
        {
            if (myTransform != null)
                myTransform.tag = newValue;
        }
    }
}
