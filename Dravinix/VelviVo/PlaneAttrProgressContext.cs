/*
 * Binding data for one attribute progress row: three progress amounts, the attribute's name and
 * value text, and an existence flag. Each value sits in a UIBinding property and is written
 * through SetValue.
 */
using UIBinding;

namespace VelviVo
{
    public class PlaneAttrProgressContext : ItemContext
    {
        /// <summary>
        /// The three progress values are separate floats. Nothing here orders or clamps them
        /// against each other, so whoever fills the row must keep any relation between maximum,
        /// owned and basic.
        /// </summary>
        private readonly FloatProperty _privateMaxProgressProperty = new FloatProperty();

        public float MaxProgress
        {
            get
            {
                return _privateMaxProgressProperty.GetValue();
            }
            set
            {
                _privateMaxProgressProperty.SetValue(value);
            }
        }

        private readonly FloatProperty _privateOwnedProgressProperty = new FloatProperty();

        public float OwnedProgress
        {
            get
            {
                return _privateOwnedProgressProperty.GetValue();
            }
            set
            {
                _privateOwnedProgressProperty.SetValue(value);
            }
        }

        private readonly FloatProperty _privateBasicProgressProperty = new FloatProperty();

        public float BasicProgress
        {
            get
            {
                return _privateBasicProgressProperty.GetValue();
            }
            set
            {
                _privateBasicProgressProperty.SetValue(value);
            }
        }

        private readonly Property<string> _privateAttrNameProperty = new Property<string>();

        public string AttrName
        {
            get
            {
                return _privateAttrNameProperty.GetValue();
            }
            set
            {
                _privateAttrNameProperty.SetValue(value);
            }
        }

        private readonly Property<string> _privateAttrValProperty = new Property<string>();

        public string AttrVal
        {
            get
            {
                return _privateAttrValProperty.GetValue();
            }
            set
            {
                _privateAttrValProperty.SetValue(value);
            }
        }

        /// <summary>
        /// Exist is independent of the other values here and is set separately by whoever fills the
        /// row.
        /// </summary>
        private readonly BoolProperty _privateExistProperty = new BoolProperty();

        public bool Exist
        {
            get
            {
                return _privateExistProperty.GetValue();
            }
            set
            {
                _privateExistProperty.SetValue(value);
            }
        }
    }
}
