/*
 * Network-loss popup with two modes, chosen by BtnVisible. In one mode it shows a message and a
 * button that runs a stored callback. In reconnect mode the button is hidden and Update rewrites
 * Tip every frame with an animated ellipsis. Each static Show method gets the page from PageMgr by
 * name and sets fields on it, so the most recent call decides the mode. HideReconnect closes the
 * page by the same name.
 */
using UIBinding;
using System;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

namespace VelviVo
{
    public class PopPage_WifiBroken : AbstractPage
    {
        #region Properties

        readonly UIBinding.Property<string> _privateTipProperty = new UIBinding.Property<string>();

        public string Tip
        {
            get
            {
                return _privateTipProperty.GetValue();
            }
            set
            {
                _privateTipProperty.SetValue(value, false);
            }
        }

        readonly UIBinding.BoolProperty _privateBtnVisibleProperty = new UIBinding.BoolProperty();

        public bool BtnVisible
        {
            get
            {
                return _privateBtnVisibleProperty.GetValue();
            }
            set
            {
                _privateBtnVisibleProperty.SetValue(value, false);
            }
        }

        readonly UIBinding.Property<string> _privateButtonTextProperty = new UIBinding.Property<string>();

        public string ButtonText
        {
            get
            {
                return _privateButtonTextProperty.GetValue();
            }
            set
            {
                _privateButtonTextProperty.SetValue(value, false);
            }
        }

        #endregion

        /// <summary>
        /// Callback for the button. Click clears it after running it, so a later click with no new
        /// Show runs nothing.
        /// </summary>
        private Action _action;

        /// <summary>
        /// Ellipsis frames, each padded to three characters so the tip length stays the same while
        /// it animates.
        /// </summary>
        private readonly string[] _ellipsisText = new string[] { "   ", ".  ", ".. ", "..." };
        /// <summary>
        /// Unscaled seconds added up by Update; the whole-number part picks the ellipsis frame.
        /// </summary>
        private float _ellipsisValue;

        private int _reconnectCount;
        private int _maxReconnectCount;

        public override void OnCreate()
        {

        }

        public override void OnBringIn()
        {

        }

        public void Click()
        {
            // The page is hidden first, then the callback runs once and is dropped.
            Hide();
            if (this._action != null)
            {
                this._action();
                this._action = null;
            }
        }

        public static void Show(string msg, string button, Action action)
        {
            // The cast gives null if the page registered under this name is a different type, and
            // then nothing is set.
            PopPage_WifiBroken page = PageMgr.ShowPopPage("PopPage_WifiBroken") as PopPage_WifiBroken;
            if (page != null)
            {
                page.BtnVisible = true;
                // msg and button are localization keys looked up through LanguageManager, not
                // display text.
                page.Tip = LanguageManager.GetValue(msg);
                page.ButtonText = LanguageManager.GetValue(button);
                page._action = action;
            }
        }

        void Update()
        {
            // Only in reconnect mode. When the button is visible, the Tip set by Show is left as
            // it is.
            if (!BtnVisible)
            {
                this._ellipsisValue += Time.unscaledDeltaTime;                
                // Unscaled time keeps the animation running even when Time.timeScale is zero.
                // Example: at 2.5 s, (int)2.5 = 2 and 2 % 4 = 2, giving ".. "; at 4 s the index
                // wraps back to 0.
                int index = (int)(this._ellipsisValue) % _ellipsisText.Length;
                string ellipsis = this._ellipsisText[index];
                Tip = LanguageManager.GetValue("Reconnecting", Mathf.Clamp(1, _reconnectCount, _maxReconnectCount), _maxReconnectCount, ellipsis);
            }
        }

        /// <summary>
        /// Switches to reconnect mode by hiding the button. Update reads the stored attempt counts
        /// every frame to build the "Reconnecting" text.
        /// </summary>
        public static void ShowReconnect(int reconnectCount, int maxReconnectCount)
        {
            PopPage_WifiBroken page = PageMgr.ShowPopPage("PopPage_WifiBroken") as PopPage_WifiBroken;
            if (page != null)
            {
                page._reconnectCount = reconnectCount;
                page._maxReconnectCount = maxReconnectCount;
                page.BtnVisible = false;
            }
        }

        public static void ShowReconnectFailed()
        {
            PopPage_WifiBroken page = PageMgr.ShowPopPage("PopPage_WifiBroken") as PopPage_WifiBroken;
            if (page != null)
            {
                // The button is shown here, so Update leaves this "ReturnToHangar" text
                // in place; with no action it only closes the popup.
                page.BtnVisible = true;
                page.Tip = LanguageManager.GetValue("ReturnToHangar");
                page.ButtonText = LanguageManager.GetValue("OK");
                page._action = null;
            }
        }

        public static void HideReconnect()
        {
            PageMgr.Hide("PopPage_WifiBroken");
        }
    }
}
