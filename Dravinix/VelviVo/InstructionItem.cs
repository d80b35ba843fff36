/*
 * Binds one selectable command entry, made of an image key, a localized text and an on/off flag,
 * plus a reference back to the owning instructions page. The page fills each entry through
 * SetItemInfo. ClickBinding decides whether a click may proceed by checking the page's count of
 * entries already switched on.
 */
using UnityEngine;
using UIBinding;

namespace VelviVo
{
    public class InstructionItem : UIBinding.ItemContext
    {

        private readonly UIBinding.Property<string> _privateItemImageProperty;

        public string ItemImage
        {
            get { return this._privateItemImageProperty.GetValue();  }
            set
            {
                this._privateItemImageProperty.SetValue(value, false);
            }    
        }
    
        private readonly UIBinding.Property<string> _privateItemTextProperty;

        public string ItemText
        {
            get { return this._privateItemTextProperty.GetValue();  }
            set
            {
                this._privateItemTextProperty.SetValue(value, false);
            }    
        }
    
        private readonly UIBinding.BoolProperty _privateItemIsOnProperty;

        public bool ItemIsOn
        {
            get { return this._privateItemIsOnProperty.GetValue();  }
            set
            {
                this._privateItemIsOnProperty.SetValue(value, false);
            } 
        }

        public PopPage_Instructions likeInst;


        public InstructionItem()
        {
            this._privateItemImageProperty = new UIBinding.Property<string>();
            this._privateItemTextProperty = new UIBinding.Property<string>();
            this._privateItemIsOnProperty = new UIBinding.BoolProperty();
        }


        #region HotFix Code
        #endregion

        /// <summary>
        /// Returns whether the toggle may change. Switching an entry off is always allowed.
        /// Switching one on is refused with a warning tip once four entries are already on.
        /// </summary>
        public bool ClickBinding()
        {
            #region HotFix Code
            #endregion

            if(ItemIsOn) // 關閉指令
            {
                return true;
            }
            if(likeInst.GetIsOnCnt() >= 4)
            {
                MonoSingleton<TipsMar>.Inst.Create("CustomizeCommandsTip", TipsType.Warning);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Both keys are built from idx, so idx 3 gives image key Message_M3 and the text stored
        /// under Commands_3.
        /// </summary>
        public void SetItemInfo(int idx)
        {
            #region HotFix Code
            #endregion

            ItemImage = "Message_M" + idx;
            ItemText = LanguageManager.GetValue("Commands_" + idx);
        }
    }
}
