/*
 * Logs a user in by phone number and password, and offers buttons that switch to the registration,
 * password reset, WeChat or guest pages. Typed credentials are checked locally and then sent to
 * UserAcountMgr.Login. On success they are stored in PlayerPrefs, with the password as Base64, so
 * that OnCreate can prefill both fields the next time the page is built. A failed login deletes
 * the stored pair. Both login paths record a SignType and a user id, and notify a Level1 in the
 * scene if one exists.
 */
using System;
using System.Text;
using DG.Tweening;
using GameFramework;
using UnityEngine;
using UnityEngine.UI;
using Random = System.Random;
using Dravinix;

namespace VelviVo
{
	public class PopPage_AccountLogin : PopPage_Account
	{
		private readonly UIBinding.Property<string> _privatePhoneNumProperty =
			new UIBinding.Property<string>();

		private readonly UIBinding.Property<string> _privatePasswordProperty =
			new UIBinding.Property<string>();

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
		

		public void OnTapQuickRegist()
		{
			Hide();
			// Registration and password reset open the same page; the isResetPassword flag in the
			// parameters tells it which flow is meant.
			PageMgr.ShowPopPage("PopPage_AccountRegistration", PageParam.Hash("isResetPassword", false));
		}

		public void OnTapForgetPassWord()
		{
			Hide();
			PageMgr.ShowPopPage("PopPage_AccountRegistration", PageParam.Hash("isResetPassword", true));
		}

		public void OnTapLogin()
		{
			// Empty fields are rejected before the phone regex is tried, so the regex never sees a
			// null string.
			if (String.IsNullOrEmpty(PhoneNum) || String.IsNullOrEmpty(Password))
			{
                MonoSingleton<TipsMar>.Inst.Create("IncorrectUserNameOrPassword", TipsType.Warning);
                return;
			}
            if (!GameFramework.RegexPools.PhoneNumberRegex.IsMatch(PhoneNum))
            {
                MonoSingleton<TipsMar>.Inst.Create("IncorrectPhoneNumber", TipsType.Warning);
                return;
            }
			// The callback runs when the request completes; Remember reads PhoneNum and Password
			// at that moment, not at the time of the tap.
			UserAcountMgr.Login(PhoneNum, Password, result =>
			{
				if (result.Success)
				{

					PlayerPrefs.SetString("SignType", "OfficialAccount");
					Remember();
					Hide();
					PopPage_WelcomePage.Show(PhoneNum);
                    Identifys.UserId = result.userId;

                    // Level1 is looked up by type each time; when none is loaded, login still
                    // succeeds but no level is notified.
                    var level = UnityEngine.Object.FindObjectOfType<Level1>();
                    if (level != null)
                    {
                        level.AccountLoginSuccess();
                    }
                }
				else
				{
					Clear();
                    MonoSingleton<TipsMar>.Inst.Create(result.code.GetAcountResult(), TipsType.Warning);
				}
			});
		}

		public void OnTapWechatLogin()
		{
            UnityEngine.Debug.Log("微信登录");
            Singleton<SocialManager>.Inst.Authenticate(delegate (bool success, string txt) 
            {

                if (success)
                {
                    Identifys.UserId = txt;
                    PlayerPrefs.SetString("SignType", "Weixin");

                    var level = UnityEngine.Object.FindObjectOfType<Level1>();
                    if (level != null)
                    {
                        level.AccountLoginSuccess();
                    }
                }
                else
                {
                    // Retry calls this method again, which starts a fresh Authenticate request.
                    ConfirmPage.Show("Error", "LoginFailed", "Retry", () => { OnTapWechatLogin(); });
                }
            });
        }
        public void OnTapGuestLogin()
        {
            Hide();
            PageMgr.ShowPopPage("PopPage_GuestAccountTip", null);
        }

		private void Remember()
		{
            // OnCreate reverses this encoding with FromBase64String followed by UTF8.GetString.
            var passwordBytes = Encoding.UTF8.GetBytes(Password);

            PlayerPrefs.SetString("UserName", PhoneNum);
            PlayerPrefs.SetString("Password", Convert.ToBase64String(passwordBytes));

            PlayerPrefs.Save();
		}

        private void Clear()
        {
            // SignType is left as it was, and no PlayerPrefs.Save call follows.
            PlayerPrefs.DeleteKey("UserName");
            PlayerPrefs.DeleteKey("Password");
        }

        public override void OnCreate()
        {
            // The password is restored only when a user name is stored too; a stored value that is
            // not valid Base64 makes FromBase64String throw.
            if (PlayerPrefs.HasKey("UserName"))
            {
                PhoneNum = PlayerPrefs.GetString("UserName");
                if (PlayerPrefs.HasKey("Password"))
                {
                    Password = Encoding.UTF8.GetString(Convert.FromBase64String(PlayerPrefs.GetString("Password")));
                }
            }
		}

		/// <summary>
		/// Fields are filled only in OnCreate, so reopening the page keeps whatever text was left
		/// from its last use.
		/// </summary>
		public override void OnBringIn()
		{
			
		}
	}
}
