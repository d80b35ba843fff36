/*
 * Represents one row in the language list: it holds the language it stands for plus a bound
 * display name and mark flag, which PopPage_LanguageSetting fills on each bring-in. A click on any
 * language other than the current one opens a confirmation page, and only its OK action applies
 * the change.
 */
namespace VelviVo
{
    using UIBinding;
    using UnityEngine;

    public class LanguageSettingBtn : ItemContext
    {
        private readonly BoolProperty _privateIsMarkProperty;
        private readonly Property<string> _privateLanguageNameProperty;
        public SystemLanguage language;

        public LanguageSettingBtn()
        {
            this._privateIsMarkProperty = new BoolProperty();
            this._privateLanguageNameProperty = new Property<string>();
        }

        /// <summary>
        /// Clicking the row of the language already in use does nothing; otherwise Cancel just
        /// hides ConfirmPage, while OK first stores this.language in the LanguageManager instance
        /// and then calls Dravinix.Utils.SwitchLanguage.
        /// </summary>
        public override void Click()
        {
            if (this.language != LanguageManager.CurrentLanguage)
            {
                ConfirmPage.Show(LanguageManager.GetValue("ChangeLanguageTitle"), LanguageManager.GetValue("ChangeLanguageMsg"), LanguageManager.GetValue("Cancel"), delegate {
                    PageMgr.Hide("ConfirmPage");
                }, LanguageManager.GetValue("Ok"), delegate {
                    MonoSingleton<LanguageManager>.Inst.SetLanguage(this.language);
                    Dravinix.Utils.SwitchLanguage();
                }, true, true, null);
            }
        }

        public bool IsMark
        {
            get
            {
                return this._privateIsMarkProperty.GetValue();
            }
            set
            {
                this._privateIsMarkProperty.SetValue(value, false);
            }
        }

        public string LanguageName
        {
            get
            {
                return this._privateLanguageNameProperty.GetValue();
            }
            set
            {
                this._privateLanguageNameProperty.SetValue(value, false);
            }
        }
    }
}
