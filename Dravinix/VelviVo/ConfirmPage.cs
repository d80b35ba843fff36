/*
 * A pop-up confirm dialog that shows either one center button or a left and right pair, each with
 * an optional callback. A caller uses one of the static Show overloads. These pack text, callbacks
 * and flags into a PageParam under fixed string keys and pass it to PageMgr.ShowPopPage. OnBringIn
 * reads the same keys back from Param into the bound properties and the three handler fields. A
 * button tap clears the other handlers and calls Hide, and OnFinishDismiss later runs whichever
 * handler is left.
 */
using System;
using UIBinding;

namespace VelviVo
{
    public class ConfirmPage : AbstractPage
    {
        /// <summary>
        /// The string, int and bool values live in UIBinding property objects created once in the
        /// constructor; the public properties below are thin get/set wrappers over them.
        /// </summary>
        protected readonly Property<string> _privateTitleProperty;
        protected readonly Property<string> _privateMessageProperty;
        protected readonly Property<string> _privateCenterBtnTxtProperty;
        protected readonly Property<string> _privateLeftBtnTxtProperty;
        protected readonly Property<string> _privateRightBtnTxtProperty;
        protected readonly IntProperty _privateBtnNumProperty;
        private readonly BoolProperty _privateCancelableProperty;
        private readonly BoolProperty _privateCloseVisibleProperty;
        /// <summary>
        /// Callbacks for the three buttons, filled by OnBringIn from Param and cleared by the tap
        /// handlers; after any tap handler at most one of them is still non-null.
        /// </summary>
        private Action _centerBtnEvtHandle;

        private Action _leftBtnEvtHandle;

        private Action _rightBtnEvtHandle;

        public ConfirmPage()
        {
            _privateTitleProperty = new Property<string>();
            _privateMessageProperty = new Property<string>();
            _privateCenterBtnTxtProperty = new Property<string>();
            _privateLeftBtnTxtProperty = new Property<string>();
            _privateRightBtnTxtProperty = new Property<string>();
            _privateBtnNumProperty = new IntProperty();
            _privateCancelableProperty = new BoolProperty();
            _privateCloseVisibleProperty = new BoolProperty();
        }

        public string Title
        {
            get
            {
                return _privateTitleProperty.GetValue();
            }
            set
            {
                _privateTitleProperty.SetValue(value, false);
            }
        }

        public string Message
        {
            get
            {
                return _privateMessageProperty.GetValue();
            }
            set
            {
                _privateMessageProperty.SetValue(value, false);
            }
        }

        public string CenterBtnTxt
        {
            get
            {
                return _privateCenterBtnTxtProperty.GetValue();
            }
            set
            {
                _privateCenterBtnTxtProperty.SetValue(value, false);
            }
        }

        public string LeftBtnTxt
        {
            get
            {
                return _privateLeftBtnTxtProperty.GetValue();
            }
            set
            {
                _privateLeftBtnTxtProperty.SetValue(value, false);
            }
        }

        public string RightBtnTxt
        {
            get
            {
                return _privateRightBtnTxtProperty.GetValue();
            }
            set
            {
                _privateRightBtnTxtProperty.SetValue(value, false);
            }
        }

        /// <summary>
        /// Set in OnBringIn; only 1 and 2 pick a layout there, and any other value leaves the texts
        /// and handlers as they were.
        /// </summary>
        public int BtnNum
        {
            get
            {
                return _privateBtnNumProperty.GetValue();
            }
            set
            {
                _privateBtnNumProperty.SetValue(value, false);
            }
        }

        public bool Cancelable
        {
            get
            {
                return _privateCancelableProperty.GetValue();
            }
            set
            {
                _privateCancelableProperty.SetValue(value, false);
            }
        }

        public bool CloseVisible
        {
            get
            {
                return _privateCloseVisibleProperty.GetValue();
            }
            set
            {
                _privateCloseVisibleProperty.SetValue(value, false);
            }
        }

        /// <summary>
        /// When Cancelable is true, all three handlers are cleared so OnFinishDismiss runs none of
        /// them; when it is false the tap does nothing and Hide is not called.
        /// </summary>
        public virtual void OnTapClose()
        {
            if (Cancelable)
            {
                _leftBtnEvtHandle = null;
                _rightBtnEvtHandle = null;
                _centerBtnEvtHandle = null;
                Hide();
            }
        }

        /// <summary>
        /// Keeps only the center handler before hiding, so OnFinishDismiss, which checks center
        /// first, runs that one alone.
        /// </summary>
        public virtual void OnTapCenterBtn()
        {
            _leftBtnEvtHandle = null;
            _rightBtnEvtHandle = null;
            Hide();
        }

        /// <summary>
        /// Center and right must be cleared because OnFinishDismiss checks both before left.
        /// </summary>
        public virtual void OnTapLeftBtn()
        {
            _centerBtnEvtHandle = null;
            _rightBtnEvtHandle = null;
            Hide();
        }

        public virtual void OnTapRightBtn()
        {
            _centerBtnEvtHandle = null;
            _leftBtnEvtHandle = null;
            Hide();
        }

        /// <summary>
        /// One-button form; the left/right keys are written as null, which OnBringIn takes as not
        /// given.
        /// </summary>
        public static void Show(string title, string message, string centerBtnTxt, Action btnEvtHandle,
            bool closeVisible = true, bool cancelable = true, PageParam pageParam = null)
        {
            // A "pageName" entry in pageParam shows a differently named page with the same keys
            // and must hold a string. The given PageParam is written into, so any title, message,
            // button or flag keys the caller put there are overwritten.
            var pageName = "ConfirmPage";
            if (pageParam == null)
            {
                pageParam = new PageParam();
            }

            if (pageParam.ContainsKey("pageName"))
            {
                pageName = (string)pageParam["pageName"];
            }

            pageParam["title"] = title;
            pageParam["message"] = message;
            pageParam["centerBtnTxt"] = centerBtnTxt;
            // The key is spelled "centerbtnEvtHandle" with a lower-case b, and OnBringIn reads
            // exactly this spelling.
            pageParam["centerbtnEvtHandle"] = btnEvtHandle;

            pageParam["leftBtnTxt"] = null;
            pageParam["leftBtnEvtHandle"] = null;
            pageParam["rightBtnTxt"] = null;
            pageParam["rightBtnEvtHandle"] = null;

            // Both flags are always written by Show, so OnBringIn's fallbacks for them apply only
            // to params that did not come through Show.
            pageParam["cancelable"] = cancelable;
            pageParam["closeVisible"] = closeVisible;

            PageMgr.ShowPopPage(pageName, pageParam);
        }

        public static void Show(string title, string message, string leftBtnTxt, Action leftBtnEvtHandle,
            string rightBtnTxt, Action rightBtnEvtHandle, bool closeVisible = true, bool cancelable = true,
            PageParam pageParam = null)
        {
            var pageName = "ConfirmPage";
            if (pageParam == null)
            {
                pageParam = new PageParam();
            }

            if (pageParam.ContainsKey("pageName"))
            {
                pageName = (string)pageParam["pageName"];
            }

            pageParam["title"] = title;
            pageParam["message"] = message;
            // The center keys exist here too, holding null, so OnBringIn first sets BtnNum to 1
            // for them and then the left/right rule sets it to 2.
            pageParam["centerBtnTxt"] = null;
            pageParam["centerbtnEvtHandle"] = null;
            pageParam["leftBtnTxt"] = leftBtnTxt;
            pageParam["leftBtnEvtHandle"] = leftBtnEvtHandle;
            pageParam["rightBtnTxt"] = rightBtnTxt;
            pageParam["rightBtnEvtHandle"] = rightBtnEvtHandle;
            pageParam["cancelable"] = cancelable;
            pageParam["closeVisible"] = closeVisible;

            PageMgr.ShowPopPage(pageName, pageParam);
        }

        public override void OnCreate()
        {
        }

        /// <summary>
        /// Button count is resolved in order: default 1, then explicit "btnNum", then 1 if any
        /// center key is given, then 2 if any left/right key is given. The last matching rule wins.
        /// </summary>
        public override void OnBringIn()
        {
            // BtnNum keeps its value between showings of the same instance, so 0 means it was
            // never set, and a value from an earlier showing stays unless a later rule replaces
            // it.
            if (BtnNum == 0)
            {
                BtnNum = 1;
            }

            if (Param.ContainsKey("btnNum"))
            {
                BtnNum = (int)Param["btnNum"];
            }

            // These checks test whether a key is present, not its value, so a key written as null
            // still counts. Example: a Param with btnNum = 3 and no button keys ends with BtnNum
            // 3, neither branch below runs, and the texts and handlers from before remain.
            if (Param.ContainsKey("centerBtnTxt") || Param.ContainsKey("centerbtnEvtHandle"))
            {
                BtnNum = 1;
            }

            if (Param.ContainsKey("leftBtnTxt") || Param.ContainsKey("rightBtnTxt") ||
                Param.ContainsKey("leftBtnEvtHandle") || Param.ContainsKey("rightBtnEvtHandle"))
            {
                BtnNum = 2;
            }

            // Title and message are replaced only when their keys are present. Like the button
            // texts and the "Ok"/"Cancel" fallbacks, they pass through LanguageManager.GetValue
            // before being stored.
            if (Param.ContainsKey("title"))
            {
                Title = LanguageManager.GetValue((string)Param["title"]);
            }

            if (Param.ContainsKey("message"))
            {
                Message = LanguageManager.GetValue((string)Param["message"]);
            }

            if (BtnNum == 1)
            {
                // Without a center text, the button gets the "Ok" entry from LanguageManager. The
                // handler is reset to null when its key is missing, so a callback from an earlier
                // showing cannot fire.
                CenterBtnTxt = Param.ContainsKey("centerBtnTxt")
                    ? LanguageManager.GetValue((string)Param["centerBtnTxt"])
                    : LanguageManager.GetValue("Ok");

                if (Param.ContainsKey("centerbtnEvtHandle"))
                {
                    _centerBtnEvtHandle = (Action)Param["centerbtnEvtHandle"];
                }
                else
                {
                    _centerBtnEvtHandle = null;
                }
            }
            else if (BtnNum == 2)
            {
                // Missing texts fall back to "Cancel" on the left and "Ok" on the right. Example:
                // a Param with only leftBtnTxt gives BtnNum 2, a translated left text, the "Ok"
                // right text and two null handlers.
                LeftBtnTxt = Param.ContainsKey("leftBtnTxt")
                    ? LanguageManager.GetValue((string)Param["leftBtnTxt"])
                    : LanguageManager.GetValue("Cancel");

                RightBtnTxt = Param.ContainsKey("rightBtnTxt")
                    ? LanguageManager.GetValue((string)Param["rightBtnTxt"])
                    : LanguageManager.GetValue("Ok");

                if (Param.ContainsKey("leftBtnEvtHandle"))
                {
                    _leftBtnEvtHandle = (Action)Param["leftBtnEvtHandle"];
                }
                else
                {
                    _leftBtnEvtHandle = null;
                }

                if (Param.ContainsKey("rightBtnEvtHandle"))
                {
                    _rightBtnEvtHandle = (Action)Param["rightBtnEvtHandle"];
                }
                else
                {
                    _rightBtnEvtHandle = null;
                }
            }

            // When the keys are absent, the defaults are cancelable true and close button hidden;
            // when present, both values are cast to bool.
            if (Param.ContainsKey("cancelable"))
            {
                Cancelable = (bool)Param["cancelable"];
            }
            else
            {
                Cancelable = true;
            }

            if (Param.ContainsKey("closeVisible"))
            {
                CloseVisible = (bool)Param["closeVisible"];
            }
            else
            {
                CloseVisible = false;
            }
        }

        /// <summary>
        /// Runs at most one handler, checking center, then right, then left, and clears it after
        /// the call so a second dismiss does not run it again. The order only matters when more
        /// than one handler survived, as when the page is dismissed after OnBringIn without any
        /// tap.
        /// </summary>
        public override void OnFinishDismiss()
        {
            if (_centerBtnEvtHandle != null)
            {
                _centerBtnEvtHandle();
                _centerBtnEvtHandle = null;
            }
            else if (_rightBtnEvtHandle != null)
            {
                _rightBtnEvtHandle();
                _rightBtnEvtHandle = null;
            }
            else if (_leftBtnEvtHandle != null)
            {
                _leftBtnEvtHandle();
                _leftBtnEvtHandle = null;
            }
        }
    }
}
