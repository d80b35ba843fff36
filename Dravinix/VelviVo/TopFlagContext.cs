/*
 * Bindable item context holding two flags, Got and IsMate, each read and written through its own
 * BoolProperty. No logic here sets them, so they keep their defaults until a caller assigns them.
 */
namespace VelviVo
{
    public class TopFlagContext : UIBinding.ItemContext
    {
        private readonly UIBinding.BoolProperty _privateGotProperty = new UIBinding.BoolProperty();
        private readonly UIBinding.BoolProperty _privateIsMateProperty = new UIBinding.BoolProperty();

        public bool Got
        {
            get { return _privateGotProperty.GetValue(); }
            set { _privateGotProperty.SetValue(value, false); }
        }

        public bool IsMate
        {
            get { return _privateIsMateProperty.GetValue(); }
            set { _privateIsMateProperty.SetValue(value, false); }
        }
    }
}
