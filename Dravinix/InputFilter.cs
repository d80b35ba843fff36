/*
 * Cleans user-entered text. The main Filter trims the text, strips rich-text tags, masks surrogate
 * characters with '*', passes the result through FilterWordManager and then truncates it. Other
 * helpers keep only letters, digits, underscore and space, remove newlines, or cap the number of
 * lines.
 */
using UnityEngine;
using System;
using System.Text.RegularExpressions;

public static class InputFilter 
{

	public static string Filter(string text, int maxLength = 0)
	{
		if (string.IsNullOrEmpty (text)) {
			return string.Empty;
		}
		// Null or empty text returns an empty string. Trimming happens before tag removal, so
		// spaces that a removed tag leaves at the edges stay.
		text = text.Trim();
		bool match = false;

		text = CullingRichText (text);
		// The regex works on single UTF-16 units, so an emoji made of a surrogate pair becomes
		// "**".
		text = WordRegex.Replace (text, "*");
		text = FilterWordManager.Filter (text, out match);

		// A maxLength of zero or less means no limit. The cut is applied to the already filtered
		// text.
		if (maxLength > 0 && text.Length > maxLength)
		{
			text = text.Substring(0, maxLength);
		}
		return text;
	}

	/// <summary>
	/// Filter with newlines first removed when removeNewline is set (single-line names).
	/// </summary>
	public static string Filter(string text, int maxLength, bool removeNewline)
	{
		return Filter(removeNewline && text != null ? RemoveNewline(text) : text, maxLength);
	}

	public static string Filter(string text, InputFilterType type)
	{
		// Everything except letters, digits, underscore and space is removed; for example "a-b!"
		// becomes "ab".
		return string.IsNullOrEmpty(text) ? string.Empty : IllegalSymbolRegex.Replace(text, string.Empty);
	}

	private static readonly Regex IllegalSymbolRegex = new Regex(@"[^\p{L}\p{N}_ ]");

	private static readonly Regex WordRegex = new Regex( @"\p{Cs}");

	public static string RemoveNewline(string text)
	{
		return text.Replace ("\n", string.Empty)
				   .Replace ("\r", string.Empty)
				   .Replace ("\n", string.Empty)
				   .Replace ("\r", string.Empty);
	}
	
	public static string SplitNewline(string text , int maxline = 8)
	{
		// A "\r\n" pair splits into two pieces, the second empty, and both count toward maxline.
		string[] strarr = text.Split(new char[] { '\n','\r','\n','\r' });
		System.Text.StringBuilder sb = new System.Text.StringBuilder();

		int temp = Mathf.Min (strarr.Length , maxline);
		for(int i = 0 ; i < temp ; i ++)
		{
			sb.Append(strarr[i]);
			if(i != temp - 1)
				sb.Append("\n");
		}
		
		return sb.ToString ();
	}

	private static string richTextPattern = string.Empty;
	private static string richTextFormat = "(</?{0}=?[^>]*>)";
	private static string[] richTextKeyWord = new string[] { 
		"align", 
		"alpha",
		"color",
		"[b|B]",		//b is conflict
		"[i|I]",		//i is conflict
		"cspace",
		"font",
		"indent",
		"line-height",
		"line-indent",
		"link",
		"lowercase",
		"uppercase",
		"smallcaps",
		"margin",
		"mark",
		"mspace",
		"noparse",
		"nobr",
		"page",
		"pos",
		"size",
		"space",
		"sprite",
		"[s|S]",		//s is conflict
		"[u|U]",		//u is conflict
		"style",
		"sub",
		"sup",
		"voffset",
		"width"
	};

	public static string CullingRichText(string str)
	{
		// The alternation is built once and reused. For "color" the format yields
		// "(</?color=?[^>]*>)", which removes both "<color=red>" and "</color>".
		if (richTextPattern == string.Empty)
		{
			for (int i = 0, endIdx = richTextKeyWord.Length; i < endIdx; i++)
			{
				richTextPattern += string.Format(richTextFormat, richTextKeyWord[i]);
				if (i != endIdx - 1)
				{
					richTextPattern += "|";
				}
			}
		}
		return Regex.Replace(str, richTextPattern, string.Empty);
	}
}
