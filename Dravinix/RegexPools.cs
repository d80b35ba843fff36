/*
 * Static Regex objects, built once and reused, for matching part names by suffix and validating
 * input text.
 */
using System.Text.RegularExpressions;
using GameFramework;
using UnityEngine;

public class RegexPools
{
	/// <summary>
	/// Unanchored, so names ending in _SpoilerL or _SpoilerR also match.
	/// </summary>
	public static Regex SpoilerRegex = new Regex("\\w+_Spoiler");
	public static Regex SpoilerLRegex = new Regex("\\w+_SpoilerL");
	public static Regex SpoilerRRegex = new Regex("\\w+_SpoilerR");
	public static Regex WingQRegex = new Regex("\\w+_WingQ[LR]$");
	/// <summary>
	/// The .* lets WingQ names match too.
	/// </summary>
	public static Regex WingMRegex = new Regex("\\w+_Wing.*[LR]$");
	public static Regex TailHRegex = new Regex("\\w+_TailH[LR]");
	public static Regex TailVRegex = new Regex("\\w+_TailV");
	/// <summary>
	/// Matches surrogate halves, used by characters such as many emoji.
	/// </summary>
	public static Regex WordRegex = new Regex("\\p{Cs}");
	public static Regex PhoneNumberRegex = new Regex("^[1]+[3-8]+\\d{9}");
	public static Regex GiftCodeRegex = new Regex("^[0-9a-zA-Z]{10}$");
	public static Regex TimeFormatRegex = new Regex("^(((20[0-3][0-9]-(0[13578]|1[02])-(0[1-9]|[12][0-9]|3[01]))|(20[0-3][0-9]-(0[2469]|11)-(0[1-9]|[12][0-9]|30))) (20|21|22|23|[0-1][0-9]):[0-5][0-9]:[0-5][0-9])$");
}
