/*
 * Popup for choosing active commands among ten entries, stored as bits 0 to 9 of the local
 * InstructionSetting value. OnBringIn remembers that value, builds the ten InstructionItem entries
 * and ticks each one from its bit. OnDismiss writes every entry's flag back into the bits and
 * refreshes the HUD's command list if the HUD is shown. Entries call GetIsOnCnt through their
 * likeInst reference to enforce the four-entry limit.
 */
using UnityEngine;
using UIBinding;

namespace VelviVo
{
    public class PopPage_Instructions : AbstractPage
    {
        private readonly UIBinding.Property<string> _privateTitleProperty;

        public string Title
        {
            get { return this._privateTitleProperty.GetValue();  }
            set
            {
                this._privateTitleProperty.SetValue(value, false);
            }
        }
    
        private readonly UIBinding.Collection<InstructionItem> _privateItemGrid;

        public UIBinding.Collection<InstructionItem> ItemGrid
        {
            get { return this._privateItemGrid;  }
        }


        public PopPage_Instructions()
        {
            this._privateTitleProperty = new UIBinding.Property<string>();
            this._privateItemGrid = new UIBinding.Collection<InstructionItem>();
        }


        #region HotFix Code
        #endregion

        public void OnTapClose()
        {
            #region HotFix Code
            #endregion

            // lastVal is the setting captured in OnBringIn; the HUD command list is rebuilt only
            // if the current setting differs from it.
            if(lastVal != Dravinix.ProfileMgr.LocalSettings.InstructionSetting)
            {
                var hudPage = PageMgr.GetPage("HUDPage", null, false) as HUDPage;
                if(hudPage != null)
                {
                    hudPage.InitCommandList();
                }
            }
            Dravinix.TimeEx.ResumeTime();
            this.Hide();
        }

        public override void OnCreate()
        {
            #region HotFix Code
            #endregion
        }

        public override void OnBringIn()
        {
            #region HotFix Code
            #endregion

            Title = LanguageManager.GetValue("CustomizeCommands");
            lastVal = Dravinix.ProfileMgr.LocalSettings.InstructionSetting;

            DisplayItem();
            SetInstruction();
            PopPage_Pause.TurnOffInGameAudio();
        }

        public override void OnDismiss()
        {
            #region HotFix Code
            #endregion

            // Fixed at ten entries, matching DisplayItem, with bit i holding entry i.
            for(int i = 0; i < 10; i++)
            {
                RecordInstruction(i, this.ItemGrid.GetItem(i).ItemIsOn);
            }
            var hudPage = PageMgr.GetPage("HUDPage", null, false) as HUDPage;
            if(hudPage != null && hudPage.Shown)
            {
                hudPage.InitCommandList();
            }
            PopPage_Pause.TurnOnInGameAudio();
        }

        private void DisplayItem()
        {
            #region HotFix Code
            #endregion

            for(int i = 0; i < 10; i++)
            {
                var item = UIBindingHelper.GetItem<InstructionItem>(i, this.ItemGrid);
                // Entry i shows command number i + 3, so the grid covers commands 3 to 12;
                // likeInst lets each entry ask this page for the on count.
                item.SetItemInfo(i + 3);
                item.likeInst = this;
            }
        }

        private void SetInstruction()
        {
            #region HotFix Code
            #endregion

            int val = Dravinix.ProfileMgr.LocalSettings.InstructionSetting;
            for(int i = 0; i < this.ItemGrid.Count; i++)
            {
                var item = this.ItemGrid.GetItem(i);
                // Example: a setting of 5 (binary 101) switches on entries 0 and 2 and leaves the
                // rest off.
                var check = val & (1 << i);
                item.ItemIsOn = check > 0;
            }
        }

        /// <summary>
        /// Sets or clears one bit and leaves the others untouched. With a setting of 5, turning on
        /// index 1 gives 7 and turning off index 2 gives 1.
        /// </summary>
        private void RecordInstruction(int index, bool isOn)
        {
            #region HotFix Code
            #endregion

            int val = Dravinix.ProfileMgr.LocalSettings.InstructionSetting;
            if(isOn)
            {
                Dravinix.ProfileMgr.LocalSettings.InstructionSetting = val | (1 << index);
            }
            else
            {
                Dravinix.ProfileMgr.LocalSettings.InstructionSetting = val & ~(1 << index);
            }
        }

        /// <summary>
        /// Setting value captured in OnBringIn for the change check in OnTapClose.
        /// </summary>
        int lastVal;
        /// <summary>
        /// Counts the entries currently on in the grid, which ClickBinding compares against four.
        /// </summary>
        public int GetIsOnCnt()
        {
            #region HotFix Code
            #endregion

            var cnt = 0;
            for(int i = 0; i < this.ItemGrid.Count; i++)
            {
                var item = this.ItemGrid.GetItem(i);
                if(item.ItemIsOn)
                    cnt++;
            }
            return cnt;
        }

        private void fdb()
        {
            base.OnDismiss();
        }
    }
}
