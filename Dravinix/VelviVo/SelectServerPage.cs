using System;
using UnityEngine;
using UnityEngine.UI;

namespace VelviVo
{
    public class SelectServerPage : AbstractPage
    {
        /// <summary>
        /// Invoked at the end of OnTapEnterGame once every check passes; if it is null, the tap
        /// does nothing further after the region is stored.
        /// </summary>
        public Action StartAction;

        #region MVVM property
        private readonly UIBinding.Property<string> _privateFluencyIconProperty = new UIBinding.Property<string>();

        public string FluencyIcon
        {
            get { return _privateFluencyIconProperty.GetValue(); }
            set { _privateFluencyIconProperty.SetValue(value, false); }
        }

        private readonly UIBinding.Property<string> _privateServerNameProperty = new UIBinding.Property<string>();

        public string ServerName
        {
            get { return _privateServerNameProperty.GetValue(); }
            set { _privateServerNameProperty.SetValue(value, false); }
        }

        private readonly UIBinding.Property<string> _privateTipProperty = new UIBinding.Property<string>();

        public string Tip
        {
            get { return _privateTipProperty.GetValue(); }
            set { _privateTipProperty.SetValue(value, false); }
        }

        private readonly UIBinding.BoolProperty _privateIsAgreeProperty = new UIBinding.BoolProperty();

        public bool IsAgree
        {
            get { return _privateIsAgreeProperty.GetValue(); }
            set { _privateIsAgreeProperty.SetValue(value, false); }
        }
        #endregion

        /// <summary>
        /// Loaded in OnCreate. ShowTip and the three Click handlers read it, so they depend on
        /// OnCreate having run first.
        /// </summary>
        private CompanyInfos _companyInfos;

        public override void OnCreate()
        {
            _companyInfos = Loader.ScriptableConfigLoader<CompanyInfos>("CompanyInfos");

            MonoSingleton<Dravinix.BGMController>.Inst.PlayLoginMenuMusic();

            // The saved value is assigned before the OnChange subscription below, so this initial
            // seed never reaches IsAgreePropertyOnChange.
            IsAgree = Dravinix.ProfileMgr.LocalSettings.AgreePolicy;

            _privateIsAgreeProperty.OnChange += IsAgreePropertyOnChange;

            ShowTip();
        }

        public override void OnDestroy()
        {
            base.OnDestroy();
            // Removes the handler added in OnCreate, so the destroyed page stops writing to
            // LocalSettings.
            _privateIsAgreeProperty.OnChange -= IsAgreePropertyOnChange;
        }

        /// <summary>
        /// Changes flagged as forced are ignored. Every other change persists the current IsAgree
        /// value as the saved AgreePolicy.
        /// </summary>
        private void IsAgreePropertyOnChange(bool forcechange)
        {
            if (forcechange) return;
            Dravinix.ProfileMgr.LocalSettings.AgreePolicy = IsAgree;
        }

        public override void OnRefresh()
        {
            UpdatePage();
        }

        public override void OnBringIn()
        {
            UpdatePage();
        }

        /// <summary>
        /// Re-reads the selected region each time, then maps its server state to an icon and the
        /// region to a localized name.
        /// </summary>
        private void UpdatePage()
        {
            var serRegion = Dravinix.Utils.GetSelectRegion();
            var serState = MonoSingletonAC<ServerMgr>.Inst.GetServerState(serRegion);
            FluencyIcon = Dravinix.UIDataUtils.GetFluencyIcon(serState);
            ServerName = Dravinix.LocalizeUtils.GetServerName(serRegion);
        }

        public void ShowTip()
        {
            // The tip shows for Android only when the language is Simplified Chinese, and for EN
            // or FB on any language. For example, Android in another language gets an empty tip.
            if ((GameFramework.GameConfig.Platform == GameFramework.Platform.Android && LanguageManager.IsChineseSimplified()) || (GameFramework.GameConfig.Platform == GameFramework.Platform.EN || GameFramework.GameConfig.Platform == GameFramework.Platform.FB))
            {
                Tip = _companyInfos.CopyrightInfo;
            }
            else
            {
                Tip = string.Empty;
            }
        }

        public override void OnDismiss()
        {

        }

        public void OnTapHead()
        {

        }

        public void OnTapBroacast()
        {

        }

        public void OnTapChangeServer()
        {
            PageMgr.ShowPopPage("PopPage_SelectServer", null);
        }

        public void ClickPermissionInfo()
        {
            Application.OpenURL(_companyInfos.PermissionInfoUrl);
        }

        public void ClickAgreement()
        {
            Application.OpenURL(_companyInfos.AgreementInfoUrl);
        }

        public void ClickPolicy()
        {
            Application.OpenURL(_companyInfos.PolicyInfoUrl);
        }


        /// <summary>
        /// Checks run in order: agreement first, then server state. The music fade runs between
        /// them, so it also happens when maintenance then refuses entry.
        /// </summary>
        public void OnTapEnterGame()
        {
            if (!IsAgree)
            {
                MonoSingleton<TipsMar>.Inst.Create("AgreementNotice", TipsType.Common);
                return;
            }

            MonoSingleton<Dravinix.BGMController>.Inst.FadeOut();
            var serRegion = Dravinix.Utils.GetSelectRegion();
            var serState = MonoSingletonAC<ServerMgr>.Inst.GetServerState(serRegion);
            if (serState == ServerState.Maintain)
            {
                MonoSingleton<TipsMar>.Inst.Create("-32000", TipsType.Warning);
                return;
            }

            // The region is written only after both checks pass, so StartAction runs with the
            // chosen region already in GameConfig.
            GameFramework.GameConfig.Region = serRegion;

            if (StartAction != null)
            {
                StartAction();
            }
           
        }
    }

}
