using System;

/// <summary>
/// The older phone-number account service (SMS codes, sign-up, binding). It is not reachable in
/// this build, so every request calls back with failure: nobody gets signed in.
/// </summary>
public class UserManager : MonoSingleton<UserManager>
{
    public class User
    {
        public string password;
    }

    /// <summary>
    /// The signed-in user; never set, as no sign-in succeeds.
    /// </summary>
    public User user = new User();

    const string Unavailable = "[\"-99999\",\"NetworkError\"]";

    public void RequestSMSCode(string phoneNumber, Action<bool, string> callback) { callback(false, Unavailable); }
    public void RequestSMSCodeForRegister(string phoneNumber, Action<bool, string> callback) { callback(false, Unavailable); }
    public void RequestPasswordResetBySMSCode(string phoneNumber, Action<bool, string> callback) { callback(false, Unavailable); }
    public void ResetPasswordBySMSCode(string smsCode, string password, Action<bool, string> callback) { callback(false, Unavailable); }
    public void QuikSignUp(string phoneNumber, string smsCode, Action<bool, string> callback) { callback(false, Unavailable); }
    public void UpdatePassword(string oldPassword, string newPassword, Action<bool, string> callback) { callback(false, Unavailable); }
    public void BindingUser(string phoneNumber, string password, string userId, Action<bool, string> callback) { callback(false, Unavailable); }
}
