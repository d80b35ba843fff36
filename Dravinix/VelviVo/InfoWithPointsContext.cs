/*
 * A single bindable list entry holding one message string, kept in a UI binding property so
 * reading and writing Msg both go through that property.
 */
using UnityEngine;
using UIBinding;

namespace VelviVo
{
    public class InfoWithPointsContext : UIBinding.ItemContext
    {
        private readonly UIBinding.Property<string> _privateMsgProperty;

        public string Msg
        {
            get { return this._privateMsgProperty.GetValue();  }
            set
            {
                this._privateMsgProperty.SetValue(value, false);
            }
        }


        public InfoWithPointsContext()
        {
            this._privateMsgProperty = new UIBinding.Property<string>();
        }
    }
}
