using UnityEngine;
using UnityEngine.UI;
using UIBinding;

namespace VelviVo
{
    public class GiveFilterBtnContext : UIBinding.ItemContext
    {
        public PlaneCategory cat;

        private readonly UIBinding.BoolProperty _privateSelectedProperty = new UIBinding.BoolProperty();
        private readonly UIBinding.Property<string> _privateCatIconProperty = new UIBinding.Property<string>();
        private readonly UIBinding.Property<string> _privateCatLabelProperty = new UIBinding.Property<string>();

        public bool Selected
        {
            get { return _privateSelectedProperty.GetValue(); }
            set { _privateSelectedProperty.SetValue(value, false); }
        }

        public string CatIcon
        {
            get { return _privateCatIconProperty.GetValue(); }
            set { _privateCatIconProperty.SetValue(value, false); }
        }

        public string CatLabel
        {
            get { return _privateCatLabelProperty.GetValue(); }
            set { _privateCatLabelProperty.SetValue(value, false); }
        }
    }
}
