using System;

namespace GameFramework
{
    /// <summary>
    /// Phone-number accounts (sign-up by SMS code, login, password reset). The account service is
    /// not reachable in this build, so every request answers AcountResultCode.NetworkError: nobody
    /// gets signed in.
    /// </summary>
    public static class UserAcountMgr
    {
        public static void RequestSmsCode(string phoneNum, Action<AcountResult> callback)
        {
            Unavailable(callback);
        }

        public static void ForgotPassword(string phoneNum, Action<AcountResult> callback)
        {
            Unavailable(callback);
        }

        public static void ResetPassword(string smsCode, string password, Action<AcountResult> callback)
        {
            Unavailable(callback);
        }

        public static void SignUp(string phoneNum, string smsCode, string password, Action<AcountResult> callback)
        {
            Unavailable(callback);
        }

        public static void Login(string phoneNum, string password, Action<AcountResult> callback)
        {
            Unavailable(callback);
        }

        static void Unavailable(Action<AcountResult> callback)
        {
            callback(new AcountResult { code = AcountResultCode.NetworkError });
        }
    }
}
