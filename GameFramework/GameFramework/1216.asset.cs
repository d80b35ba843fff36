/*
 * Build metadata lives in a ScriptableObject asset that the editor's create menu can make, beside
 * a holder of integer result codes with zero for success and negative values for each failure.
 */
using UnityEngine;

namespace GameFramework
{
    [CreateAssetMenu(fileName = "About.asset", menuName = "About", order = 1000)]
    public sealed class About : ScriptableObject
    {
        [InspectorReadOnly]
        public string Builder;
        [InspectorReadOnly]
        public string BuildTime;
        [InspectorReadOnly]
        public string CommitId;
        [InspectorReadOnly]
        public string UnityVersion;
        [InspectorReadOnly]
        public int VersionCode;



        public override string ToString()
        {
            // UnityVersion is left out of the text, and each of the four values goes on its own
            // line.
            return string.Format("Builder:{0}\nTime:{1}\nVersionCode:{2}\nCommitId:{3}", Builder, BuildTime, VersionCode, CommitId);
        }
    }

    /// <summary>
    /// Codes -1 to -5 are kept apart from -99998 and -99999, so the two groups cannot collide.
    /// </summary>
    public class AcountResultCode
    {
        public const int SuccessCode = 0;
        public const int ParamInComplete = -1;
        public const int PhoneNumError = -2;
        public const int SmsCodeError = -3;
        public const int PasswordTooShort = -4;
        public const int GameSymbolError = -5;

        public const int JSONParseError = -99998;
        public const int NetworkError = -99999;
    }

}
