/*
 * Binds a property found through the base class's text lookup, turns its raw value into a string
 * and passes it to the subclass's ApplyNewValue; SetValue writes back into the property without
 * that write echoing into ApplyNewValue again.
 */
using EZData;

namespace EZData
{
    public abstract class TextBinding : BaseBinding
    {
        private Property property;

        protected abstract void ApplyNewValue(string newValue);
        protected override void Unbind()
        {
            if (property != null)
            {
                property.OnChange -= OnChange;
                property = null;
            }
        }

        protected override void Bind()
        {
            property = FillTextProperties(Path);
            
            if (property != null)
                property.OnChange += OnChange;
        }
        
        protected void SetValue(string newValue)
        {   
            // The flag makes the sealed OnChange skip the notification raised by this binding's
            // own write.
            ignoreChanges = true;
            SetTextValue(property, newValue);
            ignoreChanges = false;
        }
        
        private object GetRawValue()
        {
            return GetTextValue(property);
        }
        
        private string GetValue()
        {
            object val = GetRawValue();
            // Raw values are converted with ToString, so numbers come out in their default format,
            // and a null stays null and is not turned into an empty string.
            return val != null ? val.ToString() : null;
        }
        
        /// <summary>
        /// Sealed so that every text binding gets its string through GetValue and receives changes
        /// only through ApplyNewValue.
        /// </summary>
        protected sealed override void OnChange()
        {
            if (ignoreChanges)
                return;
         
            string val = GetValue();
            ApplyNewValue(val);
        }
    }
}
