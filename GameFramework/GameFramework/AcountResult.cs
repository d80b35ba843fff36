namespace GameFramework
{
    /// <summary>
    /// The answer of an account request: code is one of AcountResultCode.
    /// </summary>
    public class AcountResult
    {
        public int code;
        public string userId;

        public bool Success
        {
            get { return code == AcountResultCode.SuccessCode; }
        }
    }
}
