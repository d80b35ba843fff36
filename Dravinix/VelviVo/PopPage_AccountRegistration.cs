/*
 * Runs a two-step form that either signs up a new account or resets a password, chosen by
 * _isResetPassword. Step 1 takes a phone number and checks it against the phone regex. Step 2
 * takes an SMS code and a password and commits them to UserAcountMgr.SignUp or ResetPassword. A
 * successful code request records its time, and Update uses that time every frame to set whether
 * the request button is enabled and what countdown text it shows. The back, close and success
 * handlers hide the page and pick the next page by whether a Level1 exists in the scene.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using GameFramework;
using Dravinix;

namespace VelviVo
{
    public class PopPage_AccountRegistration : PopPage_Account
    {
        /// <summary>
        /// Step starts at 1, the phone number step; only OnTapNextStep moves it to 2.
        /// </summary>
        private readonly UIBinding.IntProperty _privateStepProperty = new UIBinding.IntProperty(1);

        private readonly UIBinding.Property<string> _privatePhoneNumProperty =
            new UIBinding.Property<string>();

        private readonly UIBinding.Property<string> _privatePasswordProperty =
            new UIBinding.Property<string>();

        private readonly UIBinding.Property<string> _privateSmsCodeProperty =
            new UIBinding.Property<string>();

        private readonly UIBinding.Property<string> _privateRequestSmsCodeTextProperty =
            new UIBinding.Property<string>();

        private readonly UIBinding.BoolProperty _privateCanRequestSmsCodeProperty =
            new UIBinding.BoolProperty();

        private readonly UIBinding.Property<string> _privateTipsProperty =
            new UIBinding.Property<string>();

        /// <summary>
        /// Starting one interval in the past makes diffTime at least 60 on the first Update, so
        /// with the default interval the code button is enabled from the start.
        /// </summary>
        private float _lastRequestSmsCodeTime = -60f;
        public float _requestSmsCodeInterval = 60f;

        private bool _isResetPassword;

        public int Step
        {
            get { return _privateStepProperty.GetValue(); }
            set { _privateStepProperty.SetValue(value); }
        }

        public string PhoneNum
        {
            get { return _privatePhoneNumProperty.GetValue(); }
            set { _privatePhoneNumProperty.SetValue(value); }
        }

        public string Password
        {
            get { return _privatePasswordProperty.GetValue(); }
            set { _privatePasswordProperty.SetValue(value); }
        }

        public string SmsCode
        {
            get { return _privateSmsCodeProperty.GetValue(); }
            set { _privateSmsCodeProperty.SetValue(value); }
        }

        public string RequestSmsCodeText
        {
            get { return _privateRequestSmsCodeTextProperty.GetValue(); }
            set { _privateRequestSmsCodeTextProperty.SetValue(value); }
        }

        public bool CanRequestSmsCode
        {
            get { return _privateCanRequestSmsCodeProperty.GetValue(); }
            set { _privateCanRequestSmsCodeProperty.SetValue(value); }
        }

        public string Tips
        {
            get { return _privateTipsProperty.GetValue(); }
            set { _privateTipsProperty.SetValue(value); }
        }

        /// <summary>
        /// The countdown starts only when the server reports success, so a failed request leaves
        /// the button usable again at once.
        /// </summary>
        public void RequestSmsCode()
        {
            if (!_isResetPassword)
            {
                UserAcountMgr.RequestSmsCode(PhoneNum,
                    result =>
                    {
                        if (result.Success)
                        {
                            _lastRequestSmsCodeTime = Time.realtimeSinceStartup;
                        }
                        else
                        {
                            MonoSingleton<TipsMar>.Inst.Create(result.code.GetAcountResult(), TipsType.Warning);
                        }
                    });
            }
            else
            {
                // In reset mode the code is requested through ForgotPassword, and the same
                // countdown applies to it.
                UserAcountMgr.ForgotPassword(PhoneNum,
                    result =>
                    {
                        if (result.Success)
                        {
                            _lastRequestSmsCodeTime = Time.realtimeSinceStartup;
                        }
                        else
                        {
                            MonoSingleton<TipsMar>.Inst.Create(result.code.GetAcountResult(), TipsType.Warning);
                        }
                    });
            }
        }

        public void OnTapCommit()
        {
            // Checks run in the order SMS code, password presence, password length; the first
            // failure shows its tip and stops the commit.
            if (String.IsNullOrEmpty(SmsCode))
            {
                MonoSingleton <TipsMar>.Inst.Create ("IncorrectSMSCode", TipsType.Warning);
                return;
            }
            
            if (String.IsNullOrEmpty(Password))
            {
                MonoSingleton<TipsMar>.Inst.Create("IncorrectPassword", TipsType.Warning);
                return;
            }

            // Passwords need at least 6 characters: "12345" is rejected and "123456" passes.
            if (Password.Length < 6)
            {
                MonoSingleton<TipsMar>.Inst.Create("PasswordLengthIncorrect", TipsType.Warning);
                return;
            }
            
            if (_isResetPassword)
            {
                // ResetPassword is given only the SMS code and the new password, not the phone
                // number.
                UserAcountMgr.ResetPassword(SmsCode, Password, result =>
                {
                    if (result.Success)
                    {
                        Hide();
                        // After a reset the login page reopens only when a Level1 exists; the
                        // success tip shows either way.
                        var level = UnityEngine.Object.FindObjectOfType<Level1>();
                        if (level != null)
                        {
                            PageMgr.ShowPopPage("PopPage_AccountLogin", null);
                        }
                        MonoSingleton<TipsMar>.Inst.Create("ResetPasswordSuccess", TipsType.Common);
                    }
                    else
                    {
                        MonoSingleton<TipsMar>.Inst.Create(result.code.GetAcountResult(), TipsType.Warning);
                    }
                });
            }
            else
            {
                UserAcountMgr.SignUp(PhoneNum, SmsCode, Password, result =>
                {
                    if (result.Success)
                    {
                        Hide();
                        PlayerPrefs.SetString("SignType", "OfficialAccount");
                        // SignType is stored on every successful sign-up, but the user id, the
                        // welcome page and the level notice all depend on a Level1 being present.
                        var level = UnityEngine.Object.FindObjectOfType<Level1>();
                        if (level != null)
                        {
                            Identifys.UserId = result.userId;
                            PopPage_WelcomePage.Show(PhoneNum);
                            level.AccountLoginSuccess();
                        }
                    }
                    else
                    {
                        MonoSingleton<TipsMar>.Inst.Create(result.code.GetAcountResult(), TipsType.Warning);

                    }
                });
            }
        }

        public void OnTapNextStep()
        {
            // An empty number is caught before the regex runs, so step 2 is reached only with a
            // number the regex matches.
            if (String.IsNullOrEmpty(PhoneNum) || !GameFramework.RegexPools.PhoneNumberRegex.IsMatch(PhoneNum))
            {
                MonoSingleton<TipsMar>.Inst.Create("IncorrectPhoneNumber", TipsType.Warning);
                return;
            }

            Step = 2;
        }

        public void OnTapBack()
        {
            // Back from step 2 returns to step 1 without hiding the page. From step 1 it leaves
            // the page, opening login when a Level1 exists and the binding page otherwise.
            if (Step == 2)
            {
                Step = 1;
            }
            else
            {
                Hide();
                var level = UnityEngine.Object.FindObjectOfType<Level1>();
                if (level != null)
                {
                    PageMgr.ShowPopPage("PopPage_AccountLogin", null);
                }
                else
                {
                    PageMgr.ShowPopPage("PopPage_AccountBinding", null);
                }
            }
        }

        /// <summary>
        /// Example with the 60-second interval: a successful request at 100.0 s and a current time
        /// of 112.3 s give diffTime 12.3 and leftTime 47.7. Mathf.Ceil shows this as 48, and the
        /// button stays disabled until 160 s.
        /// </summary>
        private void Update()
        {
            var nowTime = Time.realtimeSinceStartup;
            var diffTime = nowTime - _lastRequestSmsCodeTime;

            if (diffTime < _requestSmsCodeInterval)
            {
                var leftTime = _requestSmsCodeInterval - diffTime;
                RequestSmsCodeText = LanguageManager.GetValue("SMSCodeLeftTime", Mathf.Ceil(leftTime));
                CanRequestSmsCode = false;
            }
            else
            {
                CanRequestSmsCode = true;
                RequestSmsCodeText = LanguageManager.GetValue("GetSMSCode");
            }
        }
        /// <summary>
        /// Unlike OnTapBack, closing opens no page when no Level1 is present.
        /// </summary>
        public void OnTapClose()
        {
            Hide();
            var level = UnityEngine.Object.FindObjectOfType<Level1>();
            if (level != null)
            {
                PageMgr.ShowPopPage("PopPage_AccountLogin", null);
            }
        }
        public override void OnCreate()
        {
        }
    }
}
