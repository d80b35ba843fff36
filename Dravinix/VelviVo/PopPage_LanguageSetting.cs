/*
 * Pop-up page that lists the supported languages; each time it is brought in it sets the localised
 * title and fills one LanguageSettingBtn per entry of LanguageManager.SupportedLanguages, and
 * those buttons handle the actual switch.
 */
namespace VelviVo
{
    using System.Collections.Generic;
    using UIBinding;
    using UnityEngine;

    public class PopPage_LanguageSetting : AbstractPage
    {
        private readonly Property<string> _privateTitleProperty;
        private readonly Collection<LanguageSettingBtn> _privateItemList;

        public PopPage_LanguageSetting()
        {
            this._privateTitleProperty = new Property<string>();
            this._privateItemList = new Collection<LanguageSettingBtn>();
        }

        public void OnTapClose()
        {
            base.Hide();
        }

        public override void OnBringIn()
        {
            this.Title = LanguageManager.GetValue("Setting");
            int index = 0;
            // Slots follow the enumeration order of SupportedLanguages, so item i gets the i-th
            // language; only the entry equal to the current language is marked, and the marks are
            // recomputed on every bring-in.
            foreach (KeyValuePair<SystemLanguage, string> pair in LanguageManager.SupportedLanguages)
            {
                LanguageSettingBtn item = UIBindingHelper.GetItem<LanguageSettingBtn>(index, this.ItemList);
                item.language = pair.Key;
                item.LanguageName = pair.Value;
                item.IsMark = LanguageManager.CurrentLanguage == pair.Key;
                index++;
            }
        }

        /// <summary>
        /// Empty: all setup happens in OnBringIn.
        /// </summary>
        public override void OnCreate()
        {
        }

        public Collection<LanguageSettingBtn> ItemList
        {
            get
            {
                return this._privateItemList;
            }
        }

        public string Title
        {
            get
            {
                return this._privateTitleProperty.GetValue();
            }
            set
            {
                this._privateTitleProperty.SetValue(value, false);
            }
        }
    }
}
