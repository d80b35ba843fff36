/*
 * Runs a multi-step popup that moves a game account between devices. One path shows a
 * server-issued 12-character security code with a live expiry countdown; the other accepts such a
 * code typed on another device. The integer Step property selects the panel shown, and the step
 * list records earlier Step values so OnTapClose can walk back one panel at a time. ClickStart
 * picks the entry panel from the social login state, the Click methods advance Step, and server
 * replies arrive through task continuations on the caller's synchronization context. Every member
 * first checks its static XLua delegate bridge and forwards to it when one is set; OnCreate must
 * run before any Click method.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace VelviVo
{
	/// <summary>
	/// Step transitions as coded: ClickStart sets 1 or 3; from 1, ClickOldDevice moves to 2 and
	/// ClickNewDevice to 5; from 2, ClickSameSystem moves to 3, and ClickOtherSystem moves to 6 or,
	/// once the server replies, to 4.
	/// </summary>
	public class PopPage_DeviceLink : AbstractPage
	{
		/// <summary>
		/// When the constructor bridge is set it is called with the new instance; the constructor
		/// does nothing else in either case.
		/// </summary>
		public PopPage_DeviceLink()
		{
			XLua.DelegateBridge _c__Hotfix0_ctor = PopPage_DeviceLink._c__Hotfix0_ctor;
			if (_c__Hotfix0_ctor != null)
			{
				_c__Hotfix0_ctor.__Gen_Delegate_Imp70(this);
			}
		}

        /// <summary>
        /// Back stack of Step values to return to. ClickOldDevice, ClickNewDevice, ClickSameSystem
        /// and the request path of ClickOtherSystem push the panel being left, OnTapClose pops the
        /// last entry, and ClickLinkDevice and ClickButton empty it. It stays null until OnCreate
        /// runs.
        /// </summary>
        List<int> step;
        /// <summary>
        /// Expiry time of the current security code, taken from the server's EffectiveTime field
        /// and compared against TimeManager's ServerTimestamp in CountDown; -1 until a code
        /// arrives.
        /// </summary>
        double effectiveTime = -1;

        /// <summary>
        /// Backing stores for the public bindable properties below: each public property reads
        /// GetValue and writes SetValue(value, false) on its own store.
        /// </summary>
        private readonly global::UIBinding.Property<string> _privateButtonTextProperty = new global::UIBinding.Property<string>();
        private readonly global::UIBinding.IntProperty _privateStepProperty = new global::UIBinding.IntProperty();
        private readonly global::UIBinding.Property<string> _privateLinkSameSystemProperty = new global::UIBinding.Property<string>();
        private readonly global::UIBinding.Property<string> _privateLinkSameSystemTitleProperty = new global::UIBinding.Property<string>();
        private readonly global::UIBinding.Property<string> _privateLinkSameSystemMsgProperty = new global::UIBinding.Property<string>();
        private readonly global::UIBinding.BoolProperty _privateButtonVisibleProperty = new global::UIBinding.BoolProperty();
        private readonly global::UIBinding.Property<string> _privateDataBindingWarningProperty = new global::UIBinding.Property<string>();
        private readonly global::UIBinding.Property<string> _privateSecurityCodeProperty = new global::UIBinding.Property<string>();
        private readonly global::UIBinding.IntProperty _privateEffectiveTimeProperty = new global::UIBinding.IntProperty();
        private readonly global::UIBinding.Property<string> _privateEffectiveTimeStrProperty = new global::UIBinding.Property<string>();
        private readonly global::UIBinding.Property<string> _privateInputCodeProperty = new global::UIBinding.Property<string>();
        private readonly global::UIBinding.BoolProperty _privateButtonEnableProperty = new global::UIBinding.BoolProperty();
        private readonly global::UIBinding.Property<string> _privateWrongAccountErrorTitleProperty = new global::UIBinding.Property<string>();
        private readonly global::UIBinding.Property<string> _privateWrongAccountErrorMsgProperty = new global::UIBinding.Property<string>();
        private readonly global::UIBinding.Property<string> _privateTitleProperty = new global::UIBinding.Property<string>();

        /// <summary>
        /// When one of these static bridges is non-null, the member it is named for forwards to it
        /// and skips its C# body, so edits to that body have no effect while the bridge is set.
        /// </summary>
        private static XLua.DelegateBridge _c__Hotfix0_ctor;
        private static XLua.DelegateBridge __Hotfix0_OnBringIn;
        private static XLua.DelegateBridge __Hotfix0_InputCodePropertyOnChange;
        private static XLua.DelegateBridge __Hotfix0_OnDismiss;
        private static XLua.DelegateBridge __Hotfix0_BindingSuccess;
        private static XLua.DelegateBridge __Hotfix0_OnCreate;
        private static XLua.DelegateBridge __Hotfix0_UpdateSecurityCode;
        private static XLua.DelegateBridge __Hotfix0_CountDown;
        private static XLua.DelegateBridge __Hotfix0_ClickStart;
        private static XLua.DelegateBridge __Hotfix0_ClickOldDevice;
        private static XLua.DelegateBridge __Hotfix0_ClickNewDevice;
        private static XLua.DelegateBridge __Hotfix0_ClickSameSystem;
        private static XLua.DelegateBridge __Hotfix0_ClickOtherSystem;
        private static XLua.DelegateBridge __Hotfix0_ClickLinkDevice;
        private static XLua.DelegateBridge __Hotfix0_ClickButton;
        private static XLua.DelegateBridge __Hotfix0_OnTapClose;
        private static XLua.DelegateBridge __Hotfix0_get_ButtonText;
        private static XLua.DelegateBridge __Hotfix0_set_ButtonText;
        private static XLua.DelegateBridge __Hotfix0_get_Step;
        private static XLua.DelegateBridge __Hotfix0_set_Step;
        private static XLua.DelegateBridge __Hotfix0_get_LinkSameSystem;
        private static XLua.DelegateBridge __Hotfix0_set_LinkSameSystem;
        private static XLua.DelegateBridge __Hotfix0_get_LinkSameSystemTitle;
        private static XLua.DelegateBridge __Hotfix0_set_LinkSameSystemTitle;
        private static XLua.DelegateBridge __Hotfix0_get_LinkSameSystemMsg;
        private static XLua.DelegateBridge __Hotfix0_set_LinkSameSystemMsg;
        private static XLua.DelegateBridge __Hotfix0_get_ButtonVisible;
        private static XLua.DelegateBridge __Hotfix0_set_ButtonVisible;
        private static XLua.DelegateBridge __Hotfix0_get_DataBindingWarning;
        private static XLua.DelegateBridge __Hotfix0_set_DataBindingWarning;
        private static XLua.DelegateBridge __Hotfix0_get_SecurityCode;
        private static XLua.DelegateBridge __Hotfix0_set_SecurityCode;
        private static XLua.DelegateBridge __Hotfix0_get_EffectiveTime;
        private static XLua.DelegateBridge __Hotfix0_set_EffectiveTime;
        private static XLua.DelegateBridge __Hotfix0_get_EffectiveTimeStr;
        private static XLua.DelegateBridge __Hotfix0_set_EffectiveTimeStr;
        private static XLua.DelegateBridge __Hotfix0_get_InputCode;
        private static XLua.DelegateBridge __Hotfix0_set_InputCode;
        private static XLua.DelegateBridge __Hotfix0_get_ButtonEnable;
        private static XLua.DelegateBridge __Hotfix0_set_ButtonEnable;
        private static XLua.DelegateBridge __Hotfix0_get_WrongAccountErrorTitle;
        private static XLua.DelegateBridge __Hotfix0_set_WrongAccountErrorTitle;
        private static XLua.DelegateBridge __Hotfix0_get_WrongAccountErrorMsg;
        private static XLua.DelegateBridge __Hotfix0_set_WrongAccountErrorMsg;
        private static XLua.DelegateBridge __Hotfix0_get_Title;
        private static XLua.DelegateBridge __Hotfix0_set_Title;

        /// <summary>
        /// Sets the title, subscribes to the BindingSuccess message, picks the entry panel through
        /// ClickStart, then starts watching the typed code. OnDismiss removes both subscriptions,
        /// so each show must be balanced by a dismiss to avoid handlers being attached twice.
        /// </summary>
        public override void OnBringIn()
        {
            XLua.DelegateBridge _c__Hotfix0_OnBringIn = __Hotfix0_OnBringIn;
            if (_c__Hotfix0_OnBringIn != null)
            {
                _c__Hotfix0_OnBringIn.__Gen_Delegate_Imp70(this);
                return;
            }
            Title = LanguageManager.GetValue("Info");
            Messenger.AddListener("BindingSuccess", BindingSuccess);
            ClickStart();
            // From here until OnDismiss, ButtonEnable follows the length of the typed code.
            _privateInputCodeProperty.OnChange += InputCodePropertyOnChange;
        }

        /// <summary>
        /// Keeps the link button enabled only when exactly 12 characters are entered. For example,
        /// "ABCD1234EFGH" has 12 and enables it, while 11 or 13 characters disable it.
        /// </summary>
        private void InputCodePropertyOnChange(bool forcechange)
        {
            XLua.DelegateBridge _c__Hotfix0_InputCodePropertyOnChange = __Hotfix0_InputCodePropertyOnChange;
            if (_c__Hotfix0_InputCodePropertyOnChange != null)
            {
                _c__Hotfix0_InputCodePropertyOnChange.__Gen_Delegate_Imp76(this, forcechange);
                return;
            }

            // Changes flagged forcechange leave ButtonEnable exactly as it was.
            if (forcechange)
                return;

            ButtonEnable = InputCode.Length == 12;
        }

        public override void OnDismiss()
        {
            XLua.DelegateBridge _c__Hotfix0_OnDismiss = __Hotfix0_OnDismiss;
            if (_c__Hotfix0_OnDismiss != null)
            {
                _c__Hotfix0_OnDismiss.__Gen_Delegate_Imp70(this);
                return;
            }
            // Removes exactly the two handlers OnBringIn added; base.OnDismiss is not called here.
            Messenger.RemoveListener("BindingSuccess", BindingSuccess);
            _privateInputCodeProperty.OnChange -= InputCodePropertyOnChange;
        }

        /// <summary>
        /// Acts on the BindingSuccess message only while Step is 3, re-running ClickStart so the
        /// entry panel is chosen again from the current social state; on every other panel the
        /// message is ignored.
        /// </summary>
        void BindingSuccess()
        {
            XLua.DelegateBridge _c__Hotfix0_BindingSuccess = __Hotfix0_BindingSuccess;
            if (_c__Hotfix0_BindingSuccess != null)
            {
                _c__Hotfix0_BindingSuccess.__Gen_Delegate_Imp70(this);
                return;
            }

            if (Step == 3)
            {
                ClickStart();
            }
        }

        /// <summary>
        /// Allocates the back stack once per page instance; the Click methods and OnTapClose
        /// dereference it, so they must not run before this.
        /// </summary>
        public override void OnCreate()
        {
            XLua.DelegateBridge _c__Hotfix0_OnCreate = __Hotfix0_OnCreate;
            if (_c__Hotfix0_OnCreate != null)
            {
                _c__Hotfix0_OnCreate.__Gen_Delegate_Imp70(this);
                return;
            }
            step = new List<int>();
        }

        /// <summary>
        /// Applies a server reply only if the page is still on Step 2 when it arrives; if the user
        /// went back or moved on, the code is dropped. Otherwise it moves to Step 4, shows the code
        /// in three groups of four and restarts the countdown.
        /// </summary>
        void UpdateSecurityCode(string securityCode, double time)
        {
            XLua.DelegateBridge _c__Hotfix0_UpdateSecurityCode = __Hotfix0_UpdateSecurityCode;
            if (_c__Hotfix0_UpdateSecurityCode != null)
            {
                _c__Hotfix0_UpdateSecurityCode.__Gen_Delegate_Imp326(this, securityCode, time);
                return;
            }
            if (Step == 2)
            {
                Step = 4;
                // Expects at least 12 characters: "ABCDEFGHIJKL" becomes "ABCD EFGH IJKL".
                // Characters after the 12th are dropped, and a shorter string makes Substring
                // throw ArgumentOutOfRangeException.
                SecurityCode = securityCode.Substring(0, 4) + " " + securityCode.Substring(4, 4) + " " + securityCode.Substring(8, 4);
                effectiveTime = time;

                // CancelInvoke first stops any countdown already repeating, so two codes in a row
                // never leave two timers running; the 0 and 1 arguments run CountDown at once and
                // then every second.
                CancelInvoke();
                InvokeRepeating("CountDown", 0, 1);
            }
        }
        /// <summary>
        /// Recomputes the remaining whole seconds on each tick from the stored expiry and the
        /// server clock, rather than decrementing a counter, so a late tick does not drift. Trace:
        /// effectiveTime 1000.0 and ServerTimestamp 940.6 give 59.4, which the int cast truncates
        /// to 59; 0.9 seconds left gives 0 and already counts as expired.
        /// </summary>
        void CountDown()
        {
            XLua.DelegateBridge _c__Hotfix0_CountDown = __Hotfix0_CountDown;
            if (_c__Hotfix0_CountDown != null)
            {
                _c__Hotfix0_CountDown.__Gen_Delegate_Imp70(this);
                return;
            }
            if (Step == 4)
            {

                EffectiveTime = (int)(effectiveTime - MonoSingleton<TimeManager>.Inst.ServerTimestamp);
                EffectiveTimeStr = Dravinix.TimeFormatter.FormatTimeForPvpBounds(EffectiveTime, Dravinix.TimeFormatter.TimeUnitType.t1);
                // At zero or below, the timer stops and a dialog reports the code as invalid.
                // Confirming the dialog runs ClickStart, which resets Step but does not touch the
                // back stack.
                if (EffectiveTime <= 0)
                {
                    CancelInvoke();
                    ConfirmPage.Show("SecurityCodeInvalid", "SecurityCodeInvalidMsg", "OK", () =>
                    {
                        ClickStart();
                    });
                }
            }
            else
            {
                CancelInvoke();
            }
        }

        /// <summary>
        /// Chooses the entry panel. If the user is not logged in to the social service, it shows
        /// Step 3 with a login button, and GameCenter gets its own button label. If the user is
        /// logged in on QQ, GameCenter or Facebook but the profile has no SocialUserId, it shows
        /// Step 3 with the button hidden and the data-binding warning. In every other case it shows
        /// Step 1.
        /// </summary>
        public void ClickStart()
        {
            XLua.DelegateBridge _c__Hotfix0_ClickStart = __Hotfix0_ClickStart;
            if (_c__Hotfix0_ClickStart != null)
            {
                _c__Hotfix0_ClickStart.__Gen_Delegate_Imp70(this);
                return;
            }
            var platform = GameFramework.GameConfig.Platform;

            // Cleared first so the warning appears only in the not-bound case below.
            DataBindingWarning = string.Empty;
            if (!Singleton<SocialManager>.Inst.Authed())
            {
                //如果没绑定
                Step = 3;
                // Keys are built by appending the platform enum name, as in "NotLogin" +
                // GameCenter + "Title"; on other platforms these two texts keep whatever they held
                // before.
                if (platform == GameFramework.Platform.QQ || platform == GameFramework.Platform.GameCenter || platform == GameFramework.Platform.Facebook)
                {
                    LinkSameSystemTitle = LanguageManager.GetValue("NotLogin" + platform + "Title");
                    LinkSameSystemMsg = LanguageManager.GetValue("NotLogin" + platform + "Msg");
                }
                ButtonVisible = true;
                if (platform == GameFramework.Platform.GameCenter)
                    ButtonText = LanguageManager.GetValue("LoginGameCenter");
                else
                    ButtonText = LanguageManager.GetValue("Login");
            }
            else
            {
                // This if has no braces, so the SocialUserId check belongs to this platform test
                // only; on any other platform a logged-in user goes straight to Step 1.
                if (platform == GameFramework.Platform.QQ || platform == GameFramework.Platform.GameCenter || platform == GameFramework.Platform.Facebook)
                    if (string.IsNullOrEmpty(Singleton<UserProfile>.Inst.SocialUserId))
                    {
                        Step = 3;
                        ButtonVisible = false;
                        LinkSameSystemTitle = LanguageManager.GetValue("NotBinding" + platform + "Title");
                        LinkSameSystemMsg =LanguageManager.GetValue("NotBinding" + platform + "Msg");
                        DataBindingWarning = LanguageManager.GetValue("DataBindingWarning");
                        // Returns before Step = 1 so the page stays on the binding notice.
                        return;
                    }
                Step = 1;
            }
        }
        /// <summary>
        /// Moves from the entry panel to Step 2 and records 1 so that going back returns there;
        /// LinkSameSystem is set only here.
        /// </summary>
        public void ClickOldDevice()
        {
            XLua.DelegateBridge _c__Hotfix0_ClickOldDevice = __Hotfix0_ClickOldDevice;
            if (_c__Hotfix0_ClickOldDevice != null)
            {
                _c__Hotfix0_ClickOldDevice.__Gen_Delegate_Imp70(this);
                return;
            }
            LinkSameSystem = LanguageManager.GetValue("LinkAndroidDevice");
            Step = 2;
            step.Add(1);
        }
        /// <summary>
        /// Refuses with a dialog and changes no state when the current social login matches the
        /// profile's SocialUserId and the profile either is level 6 or higher, has BuyIAP equal to
        /// 1, or has Identifys.UserId equal to that SocialUserId. The nested ifs without braces act
        /// as one AND of these tests; for example, level 5 with BuyIAP 0 passes.
        /// </summary>
        public void ClickNewDevice()
        {
            XLua.DelegateBridge _c__Hotfix0_ClickNewDevice = __Hotfix0_ClickNewDevice;
            if (_c__Hotfix0_ClickNewDevice != null)
            {
                _c__Hotfix0_ClickNewDevice.__Gen_Delegate_Imp70(this);
                return;
            }
            if (Singleton<SocialManager>.Inst.Authed())
                if (Singleton<SocialManager>.Inst.GetUserId() == Singleton<UserProfile>.Inst.SocialUserId)
                    if (Singleton<UserProfile>.Inst.Level >= 6 || Singleton<UserProfile>.Inst.BuyIAP == 1 || Identifys.UserId == Singleton<UserProfile>.Inst.SocialUserId)
                    {
                        ConfirmPage.Show("UnableReplaceTitle", "UnableReplaceMsg", "OK", null);
                        return;
                    }

            // Clears both codes and disables the button until 12 characters are typed, then moves
            // to Step 5 and records 1.
            SecurityCode = string.Empty;
            InputCode = string.Empty;
            ButtonEnable = false;
            Step = 5;
            step.Add(1);
        }

        /// <summary>
        /// Moves to Step 3 with an OK button. QQ, GameCenter and Facebook get texts from "Link" +
        /// platform keys, and every other platform uses the LinkChinaDevice keys; records 2.
        /// </summary>
        public void ClickSameSystem()
        {
            XLua.DelegateBridge _c__Hotfix0_ClickSameSystem = __Hotfix0_ClickSameSystem;
            if (_c__Hotfix0_ClickSameSystem != null)
            {
                _c__Hotfix0_ClickSameSystem.__Gen_Delegate_Imp70(this);
                return;
            }
            Step = 3;
            var platform = GameFramework.GameConfig.Platform;
            ButtonVisible = true;
            ButtonText = LanguageManager.GetValue("Ok");
            if (platform == GameFramework.Platform.QQ || platform == GameFramework.Platform.GameCenter || platform == GameFramework.Platform.Facebook)
            {
                LinkSameSystemTitle = LanguageManager.GetValue("Link" + platform + "DeviceTitle");
                LinkSameSystemMsg = LanguageManager.GetValue("Link" + platform + "DeviceMsg");
            }
            else
            {
                LinkSameSystemTitle = LanguageManager.GetValue("LinkChinaDeviceTitle");
                LinkSameSystemMsg = LanguageManager.GetValue("LinkChinaDeviceMsg");
            }
            step.Add(2);
        }
        /// <summary>
        /// Checks three outcomes in order. If the user is logged in as a different social account
        /// than the one stored in the profile, it shows Step 6 and records nothing. If the profile
        /// has Linked equal to 1, it shows a dialog and stays put. Otherwise it asks the server for
        /// a new code, and Step stays 2 until UpdateSecurityCode handles the reply.
        /// </summary>
        public void ClickOtherSystem()
        {
            XLua.DelegateBridge _c__Hotfix0_ClickOtherSystem = __Hotfix0_ClickOtherSystem;
            if (_c__Hotfix0_ClickOtherSystem != null)
            {
                _c__Hotfix0_ClickOtherSystem.__Gen_Delegate_Imp70(this);
                return;
            }
            //检测当前绑定账户与原来账户，如果不同提示错误
            if (Singleton<SocialManager>.Inst.Authed() //已绑定
                && !string.IsNullOrEmpty(Singleton<UserProfile>.Inst.SocialUserId)//原账户存在
                && Singleton<UserProfile>.Inst.SocialUserId != Singleton<SocialManager>.Inst.GetUserId())//当前账户与原账户
            {
                var platform = GameFramework.GameConfig.Platform;
                Step = 6;
                WrongAccountErrorTitle = LanguageManager.GetValue("WrongAccountTitle");
                WrongAccountErrorMsg = LanguageManager.GetValue("WrongAccount" + platform + "Msg");
                return;
            }

            // Reached only when the account check above passed or did not apply.
            if (Singleton<UserProfile>.Inst.Linked == 1)
            {
                ConfirmPage.Show("AlreadyLinkedTitle", "AlreadyLinkedMsg", "OK", null);
                return;
            }
            // The continuation is scheduled on the synchronization context current at the click,
            // so the reply updates bindable properties on that same thread. A reply without
            // Success is ignored and the page stays on Step 2. EffectiveTime is read from its
            // string form with double.Parse.
            Client.Request("CreateSecurityCode").ContinueWith(t =>
            {
                if (t.Result.Success)
                {
                    var securityCode = t.Result["SecurityCode"].ToString();
                    double time = double.Parse(t.Result["EffectiveTime"].ToString());
                    UpdateSecurityCode(securityCode, time);
                }
            }, TaskScheduler.FromCurrentSynchronizationContext());
            // Pushed as soon as the request is sent, not when the reply comes, so going back from
            // the code panel returns to Step 2.
            step.Add(2);
        }

        /// <summary>
        /// Does nothing unless exactly 12 characters are typed. It hides the page before sending
        /// the code, so later feedback comes only from tips or the replace-account popup.
        /// </summary>
        public void ClickLinkDevice()
        {
            XLua.DelegateBridge _c__Hotfix0_ClickLinkDevice = __Hotfix0_ClickLinkDevice;
            if (_c__Hotfix0_ClickLinkDevice != null)
            {
                _c__Hotfix0_ClickLinkDevice.__Gen_Delegate_Imp70(this);
                return;
            }
            if (InputCode.Length == 12)
            {
                Hide();
                Client.Request("LinkToOtherDevice", InputCode).ContinueWith(t =>
                {
                    if (t.Result.Success)
                    {
                        // Reads the other account's id, alias and Exp, with empty strings and 0
                        // passed as fallbacks; the level shown comes from converting that Exp
                        // through the exp config table.
                        var otherProfile = t.Result["OtherProfile"] as Dictionary<string, object>;
                        string userId = Dravinix.DataUtil.TryGetString(otherProfile, "UserId", string.Empty);
                        string userAlias = Dravinix.DataUtil.TryGetString(otherProfile, "UserAlias", string.Empty);
                        int level = Dravinix.CfgDataCollection.GetExpCfgData(true).GetLevel(Dravinix.DataUtil.TryGetInt(otherProfile, "Exp", 0));
                        string confirm = LanguageManager.GetValue("Confirm");
                        // The account swap is deferred into this callback and runs only if the
                        // popup invokes it. On success the client switches to the NewUserId the
                        // server returns; otherwise a fixed tip id is shown.
                        Action handle = () =>
                        {
                            Client.Request("ReplaceAccount", userId).ContinueWith(result =>
                            {
                                if (result.Result.Success)
                                {
                                    string newUserId = result.Result["NewUserId"].ToString();
                                    Dravinix.Utils.SwitchAccount(newUserId);
                                }
                                else
                                {
                                    MonoSingleton<TipsMar>.Inst.Create("-44444", TipsType.Common);
                                }
                            }, TaskScheduler.FromCurrentSynchronizationContext());
                        };
                        // The alias and level fill the message format, and the localized Confirm
                        // word fills the tip format.
                        PageMgr.ShowPopPage(
                            "PopPage_ReplaceAccountConfirmPage",
                            PageParam.Hash(
                                "msg", LanguageManager.GetValue("ReplaceConfirmMsg", userAlias, level),
                                "tip", LanguageManager.GetValue("ReplaceConfirmTip", confirm),
                                "handle", handle));
                    }
                    else
                    {
                        // The server's numeric result code is turned into a string and used
                        // directly as the tip id.
                        int code = t.Result.Code;
                        MonoSingleton<TipsMar>.Inst.Create(code.ToString(), TipsType.Common);
                    }
                }, TaskScheduler.FromCurrentSynchronizationContext());
                // Runs right after the request is sent, before any reply, since the page is
                // already hidden.
                step.Clear();
            }
        }

        /// <summary>
        /// If the user is not logged in, starts social authentication. If the returned id equals
        /// the profile's SocialUserId, the entry panel is recomputed; a different id goes to
        /// SocialAccountChecker with true, and a failed login shows an error dialog. If the user is
        /// already logged in, it only hides the page.
        /// </summary>
        public void ClickButton()
        {
            XLua.DelegateBridge _c__Hotfix0_ClickButton = __Hotfix0_ClickButton;
            if (_c__Hotfix0_ClickButton != null)
            {
                _c__Hotfix0_ClickButton.__Gen_Delegate_Imp70(this);
                return;
            }
            if (!Singleton<SocialManager>.Inst.Authed())
                Singleton<SocialManager>.Inst.Authenticate((success, result) =>
                {
                    if (success)
                    {
                        string socialId = result;
                        if (socialId == Singleton<UserProfile>.Inst.SocialUserId)
                            ClickStart();
                        else
                            SocialAccountChecker.CheckAccountRequest(socialId, true);
                    }
                    else
                        ConfirmPage.Show("Error", "LoginFailed", "OK", null);
                });
            else
                Hide();
            // Cleared in both branches once Authenticate returns, whether or not its callback has
            // run yet.
            step.Clear();
        }

        /// <summary>
        /// Goes back one panel by popping the most recent Step from the back stack, or hides the
        /// page when the stack is empty. Trace: at Step 1, ClickOldDevice gives stack [1] and Step
        /// 2, then ClickSameSystem gives [1,2] and Step 3. The first close shows 2, the second
        /// shows 1, and the third hides the page.
        /// </summary>
        public void OnTapClose()
        {
            XLua.DelegateBridge _c__Hotfix0_OnTapClose = __Hotfix0_OnTapClose;
            if (_c__Hotfix0_OnTapClose != null)
            {
                _c__Hotfix0_OnTapClose.__Gen_Delegate_Imp70(this);
                return;
            }
            if (step.Count > 0)
            {
                Step = step[step.Count - 1];
                step.RemoveAt(step.Count - 1);
            }
            else
            {
                Hide();
            }
        }

        /// <summary>
        /// Each public property below follows the same pattern: getter and setter forward to their
        /// bridges when set, and otherwise read or write the matching private store, always passing
        /// false as SetValue's second argument.
        /// </summary>
        public string ButtonText
		{
			get
			{
				XLua.DelegateBridge _c__Hotfix0_get_ButtonText = __Hotfix0_get_ButtonText;
				if (_c__Hotfix0_get_ButtonText != null)
				{
					return _c__Hotfix0_get_ButtonText.__Gen_Delegate_Imp59(this);
				}
				return this._privateButtonTextProperty.GetValue();
			}
			set
			{
				XLua.DelegateBridge _c__Hotfix0_set_ButtonText = __Hotfix0_set_ButtonText;
				if (_c__Hotfix0_set_ButtonText != null)
				{
					_c__Hotfix0_set_ButtonText.__Gen_Delegate_Imp60(this, value);
				}
				else
				{
					this._privateButtonTextProperty.SetValue(value, false);
				}
			}
		}

		/// <summary>
		/// The panel selector read or written by the Click methods, CountDown, BindingSuccess and
		/// UpdateSecurityCode; the values used are 1 to 6.
		/// </summary>
		public int Step
		{
			get
			{
				XLua.DelegateBridge _c__Hotfix0_get_Step = __Hotfix0_get_Step;
				if (_c__Hotfix0_get_Step != null)
				{
					return _c__Hotfix0_get_Step.__Gen_Delegate_Imp57(this);
				}
				return this._privateStepProperty.GetValue();
			}
			set
			{
				XLua.DelegateBridge _c__Hotfix0_set_Step = __Hotfix0_set_Step;
				if (_c__Hotfix0_set_Step != null)
				{
					_c__Hotfix0_set_Step.__Gen_Delegate_Imp58(this, value);
				}
				else
				{
					this._privateStepProperty.SetValue(value, false);
				}
			}
		}

		public string LinkSameSystem
		{
			get
			{
				XLua.DelegateBridge _c__Hotfix0_get_LinkSameSystem = __Hotfix0_get_LinkSameSystem;
				if (_c__Hotfix0_get_LinkSameSystem != null)
				{
					return _c__Hotfix0_get_LinkSameSystem.__Gen_Delegate_Imp59(this);
				}
				return this._privateLinkSameSystemProperty.GetValue();
			}
			set
			{
				XLua.DelegateBridge _c__Hotfix0_set_LinkSameSystem = __Hotfix0_set_LinkSameSystem;
				if (_c__Hotfix0_set_LinkSameSystem != null)
				{
					_c__Hotfix0_set_LinkSameSystem.__Gen_Delegate_Imp60(this, value);
				}
				else
				{
					this._privateLinkSameSystemProperty.SetValue(value, false);
				}
			}
		}

		public string LinkSameSystemTitle
		{
			get
			{
				XLua.DelegateBridge _c__Hotfix0_get_LinkSameSystemTitle = __Hotfix0_get_LinkSameSystemTitle;
				if (_c__Hotfix0_get_LinkSameSystemTitle != null)
				{
					return _c__Hotfix0_get_LinkSameSystemTitle.__Gen_Delegate_Imp59(this);
				}
				return this._privateLinkSameSystemTitleProperty.GetValue();
			}
			set
			{
				XLua.DelegateBridge _c__Hotfix0_set_LinkSameSystemTitle = __Hotfix0_set_LinkSameSystemTitle;
				if (_c__Hotfix0_set_LinkSameSystemTitle != null)
				{
					_c__Hotfix0_set_LinkSameSystemTitle.__Gen_Delegate_Imp60(this, value);
				}
				else
				{
					this._privateLinkSameSystemTitleProperty.SetValue(value, false);
				}
			}
		}

		public string LinkSameSystemMsg
		{
			get
			{
				XLua.DelegateBridge _c__Hotfix0_get_LinkSameSystemMsg = __Hotfix0_get_LinkSameSystemMsg;
				if (_c__Hotfix0_get_LinkSameSystemMsg != null)
				{
					return _c__Hotfix0_get_LinkSameSystemMsg.__Gen_Delegate_Imp59(this);
				}
				return this._privateLinkSameSystemMsgProperty.GetValue();
			}
			set
			{
				XLua.DelegateBridge _c__Hotfix0_set_LinkSameSystemMsg = __Hotfix0_set_LinkSameSystemMsg;
				if (_c__Hotfix0_set_LinkSameSystemMsg != null)
				{
					_c__Hotfix0_set_LinkSameSystemMsg.__Gen_Delegate_Imp60(this, value);
				}
				else
				{
					this._privateLinkSameSystemMsgProperty.SetValue(value, false);
				}
			}
		}

		public bool ButtonVisible
		{
			get
			{
				XLua.DelegateBridge _c__Hotfix0_get_ButtonVisible = __Hotfix0_get_ButtonVisible;
				if (_c__Hotfix0_get_ButtonVisible != null)
				{
					return _c__Hotfix0_get_ButtonVisible.__Gen_Delegate_Imp67(this);
				}
				return this._privateButtonVisibleProperty.GetValue();
			}
			set
			{
				XLua.DelegateBridge _c__Hotfix0_set_ButtonVisible = __Hotfix0_set_ButtonVisible;
				if (_c__Hotfix0_set_ButtonVisible != null)
				{
					_c__Hotfix0_set_ButtonVisible.__Gen_Delegate_Imp76(this, value);
				}
				else
				{
					this._privateButtonVisibleProperty.SetValue(value, false);
				}
			}
		}

		public string DataBindingWarning
		{
			get
			{
				XLua.DelegateBridge _c__Hotfix0_get_DataBindingWarning = __Hotfix0_get_DataBindingWarning;
				if (_c__Hotfix0_get_DataBindingWarning != null)
				{
					return _c__Hotfix0_get_DataBindingWarning.__Gen_Delegate_Imp59(this);
				}
				return this._privateDataBindingWarningProperty.GetValue();
			}
			set
			{
				XLua.DelegateBridge _c__Hotfix0_set_DataBindingWarning = __Hotfix0_set_DataBindingWarning;
				if (_c__Hotfix0_set_DataBindingWarning != null)
				{
					_c__Hotfix0_set_DataBindingWarning.__Gen_Delegate_Imp60(this, value);
				}
				else
				{
					this._privateDataBindingWarningProperty.SetValue(value, false);
				}
			}
		}

		/// <summary>
		/// Holds the code in its spaced display form set by UpdateSecurityCode, or empty after
		/// ClickNewDevice.
		/// </summary>
		public string SecurityCode
		{
			get
			{
				XLua.DelegateBridge _c__Hotfix0_get_SecurityCode = __Hotfix0_get_SecurityCode;
				if (_c__Hotfix0_get_SecurityCode != null)
				{
					return _c__Hotfix0_get_SecurityCode.__Gen_Delegate_Imp59(this);
				}
				return this._privateSecurityCodeProperty.GetValue();
			}
			set
			{
				XLua.DelegateBridge _c__Hotfix0_set_SecurityCode = __Hotfix0_set_SecurityCode;
				if (_c__Hotfix0_set_SecurityCode != null)
				{
					_c__Hotfix0_set_SecurityCode.__Gen_Delegate_Imp60(this, value);
				}
				else
				{
					this._privateSecurityCodeProperty.SetValue(value, false);
				}
			}
		}

		/// <summary>
		/// Whole seconds left on the current code, written on each CountDown tick; it is zero or
		/// negative on the tick that stops the timer.
		/// </summary>
		public int EffectiveTime
		{
			get
			{
				XLua.DelegateBridge _c__Hotfix0_get_EffectiveTime = __Hotfix0_get_EffectiveTime;
				if (_c__Hotfix0_get_EffectiveTime != null)
				{
					return _c__Hotfix0_get_EffectiveTime.__Gen_Delegate_Imp57(this);
				}
				return this._privateEffectiveTimeProperty.GetValue();
			}
			set
			{
				XLua.DelegateBridge _c__Hotfix0_set_EffectiveTime = __Hotfix0_set_EffectiveTime;
				if (_c__Hotfix0_set_EffectiveTime != null)
				{
					_c__Hotfix0_set_EffectiveTime.__Gen_Delegate_Imp58(this, value);
				}
				else
				{
					this._privateEffectiveTimeProperty.SetValue(value, false);
				}
			}
		}

		/// <summary>
		/// Display text built from EffectiveTime by TimeFormatter on each tick.
		/// </summary>
		public string EffectiveTimeStr
		{
			get
			{
				XLua.DelegateBridge _c__Hotfix0_get_EffectiveTimeStr = __Hotfix0_get_EffectiveTimeStr;
				if (_c__Hotfix0_get_EffectiveTimeStr != null)
				{
					return _c__Hotfix0_get_EffectiveTimeStr.__Gen_Delegate_Imp59(this);
				}
				return this._privateEffectiveTimeStrProperty.GetValue();
			}
			set
			{
				XLua.DelegateBridge _c__Hotfix0_set_EffectiveTimeStr = __Hotfix0_set_EffectiveTimeStr;
				if (_c__Hotfix0_set_EffectiveTimeStr != null)
				{
					_c__Hotfix0_set_EffectiveTimeStr.__Gen_Delegate_Imp60(this, value);
				}
				else
				{
					this._privateEffectiveTimeStrProperty.SetValue(value, false);
				}
			}
		}

		/// <summary>
		/// Changes on its store drive ButtonEnable through InputCodePropertyOnChange, and
		/// ClickLinkDevice sends this value to the server unchanged.
		/// </summary>
		public string InputCode
		{
			get
			{
				XLua.DelegateBridge _c__Hotfix0_get_InputCode = __Hotfix0_get_InputCode;
				if (_c__Hotfix0_get_InputCode != null)
				{
					return _c__Hotfix0_get_InputCode.__Gen_Delegate_Imp59(this);
				}
				return this._privateInputCodeProperty.GetValue();
			}
			set
			{
				XLua.DelegateBridge _c__Hotfix0_set_InputCode = __Hotfix0_set_InputCode;
				if (_c__Hotfix0_set_InputCode != null)
				{
					_c__Hotfix0_set_InputCode.__Gen_Delegate_Imp60(this, value);
				}
				else
				{
					this._privateInputCodeProperty.SetValue(value, false);
				}
			}
		}

		/// <summary>
		/// Set false by ClickNewDevice and then recomputed from the code length on each non-forced
		/// input change.
		/// </summary>
		public bool ButtonEnable
		{
			get
			{
				XLua.DelegateBridge _c__Hotfix0_get_ButtonEnable = __Hotfix0_get_ButtonEnable;
				if (_c__Hotfix0_get_ButtonEnable != null)
				{
					return _c__Hotfix0_get_ButtonEnable.__Gen_Delegate_Imp67(this);
				}
				return this._privateButtonEnableProperty.GetValue();
			}
			set
			{
				XLua.DelegateBridge _c__Hotfix0_set_ButtonEnable = __Hotfix0_set_ButtonEnable;
				if (_c__Hotfix0_set_ButtonEnable != null)
				{
					_c__Hotfix0_set_ButtonEnable.__Gen_Delegate_Imp76(this, value);
				}
				else
				{
					this._privateButtonEnableProperty.SetValue(value, false);
				}
			}
		}

		public string WrongAccountErrorTitle
		{
			get
			{
				XLua.DelegateBridge _c__Hotfix0_get_WrongAccountErrorTitle = __Hotfix0_get_WrongAccountErrorTitle;
				if (_c__Hotfix0_get_WrongAccountErrorTitle != null)
				{
					return _c__Hotfix0_get_WrongAccountErrorTitle.__Gen_Delegate_Imp59(this);
				}
				return this._privateWrongAccountErrorTitleProperty.GetValue();
			}
			set
			{
				XLua.DelegateBridge _c__Hotfix0_set_WrongAccountErrorTitle = __Hotfix0_set_WrongAccountErrorTitle;
				if (_c__Hotfix0_set_WrongAccountErrorTitle != null)
				{
					_c__Hotfix0_set_WrongAccountErrorTitle.__Gen_Delegate_Imp60(this, value);
				}
				else
				{
					this._privateWrongAccountErrorTitleProperty.SetValue(value, false);
				}
			}
		}

		public string WrongAccountErrorMsg
		{
			get
			{
				XLua.DelegateBridge _c__Hotfix0_get_WrongAccountErrorMsg = __Hotfix0_get_WrongAccountErrorMsg;
				if (_c__Hotfix0_get_WrongAccountErrorMsg != null)
				{
					return _c__Hotfix0_get_WrongAccountErrorMsg.__Gen_Delegate_Imp59(this);
				}
				return this._privateWrongAccountErrorMsgProperty.GetValue();
			}
			set
			{
				XLua.DelegateBridge _c__Hotfix0_set_WrongAccountErrorMsg = __Hotfix0_set_WrongAccountErrorMsg;
				if (_c__Hotfix0_set_WrongAccountErrorMsg != null)
				{
					_c__Hotfix0_set_WrongAccountErrorMsg.__Gen_Delegate_Imp60(this, value);
				}
				else
				{
					this._privateWrongAccountErrorMsgProperty.SetValue(value, false);
				}
			}
		}

		public string Title
		{
			get
			{
				XLua.DelegateBridge _c__Hotfix0_get_Title = __Hotfix0_get_Title;
				if (_c__Hotfix0_get_Title != null)
				{
					return _c__Hotfix0_get_Title.__Gen_Delegate_Imp59(this);
				}
				return this._privateTitleProperty.GetValue();
			}
			set
			{
				XLua.DelegateBridge _c__Hotfix0_set_Title = __Hotfix0_set_Title;
				if (_c__Hotfix0_set_Title != null)
				{
					_c__Hotfix0_set_Title.__Gen_Delegate_Imp60(this, value);
				}
				else
				{
					this._privateTitleProperty.SetValue(value, false);
				}
			}
		}

        /// <summary>
        /// Calls AbstractPage's OnDismiss directly, which the override above does not do; the
        /// override only removes listeners.
        /// </summary>
        private void BaseOnDismiss()
        {
            base.OnDismiss();
        }
    }
}
