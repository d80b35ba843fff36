using System.Text.RegularExpressions;

namespace GameFramework
{
    /// <summary>
    /// Shared compiled patterns: input checks, and the part names of plane models that the
    /// rudder animation sorts by.
    /// </summary>
    public static class RegexPools
    {
        /// <summary>
        /// A mainland China mobile number: 11 digits starting with 1.
        /// </summary>
        public static readonly Regex PhoneNumberRegex = new Regex(@"^1\d{10}$", RegexOptions.Compiled);

        /// <summary>
        /// A date laid out as yyyy-MM-dd at the start.
        /// </summary>
        public static readonly Regex TimeFormatRegex = new Regex(@"^\d{4}-\d{2}-\d{2}", RegexOptions.Compiled);

        public static readonly Regex SpoilerRegex = new Regex("Spoiler", RegexOptions.Compiled);
        public static readonly Regex SpoilerLRegex = new Regex("Spoiler.*L", RegexOptions.Compiled);
        public static readonly Regex SpoilerRRegex = new Regex("Spoiler.*R", RegexOptions.Compiled);
        public static readonly Regex TailHRegex = new Regex("Tail.*H", RegexOptions.Compiled);
        public static readonly Regex TailVRegex = new Regex("Tail.*V", RegexOptions.Compiled);
        public static readonly Regex WingMRegex = new Regex("Wing.*M", RegexOptions.Compiled);
        public static readonly Regex WingQRegex = new Regex("Wing.*Q", RegexOptions.Compiled);
    }
}
