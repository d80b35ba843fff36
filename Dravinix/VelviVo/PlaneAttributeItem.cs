/*
 * Holds one plane attribute, its name and its value, as two bound string properties for a list
 * row.
 */
using UnityEngine;
using XLua;
using Dravinix;

namespace VelviVo
{
    /// <summary>
    /// Each setter passes false as the second argument to SetValue, as the other bound properties
    /// on these pages do.
    /// </summary>
    public class PlaneAttributeItem : UIBinding.ItemContext
    {
        private readonly UIBinding.Property<string> _privateAttrNameProperty = new UIBinding.Property<string>();

        public string AttrName
        {
            get
            {
                return this._privateAttrNameProperty.GetValue();
            }
            set
            {
                this._privateAttrNameProperty.SetValue(value, false);
            }
        }

        private readonly UIBinding.Property<string> _privateAttrValueProperty = new UIBinding.Property<string>();

        public string AttrValue
        {
            get
            {
                return this._privateAttrValueProperty.GetValue();
            }
            set
            {
                this._privateAttrValueProperty.SetValue(value, false);
            }
        }
    }
}
