/*
 * Static input checks: a precompiled email pattern, an MSISDN pattern, a password rule and
 * backslash escaping of punctuation listed in ClassSpecialChars.
 */
using System;
using System.Text.RegularExpressions;

namespace Utils.Text
{
	public class RegularExpressions
	{
	    public static readonly Regex _emailRegex =
	            new Regex (@"^[a-zA-Z0-9]([a-zA-Z0-9\-_]{1,29})(\.[a-zA-Z0-9\-_]{1,29})*\@((([a-zA-Z0-9]((([a-zA-Z0-9\-])*)([a-zA-Z0-9]))|([a-zA-Z0-9]))\.)+(([a-zA-Z]([a-zA-Z0-9\-])*[a-zA-Z0-9])|([a-zA-Z]))\.?)$",
	                       RegexOptions.IgnoreCase | RegexOptions.Compiled | RegexOptions.Singleline | RegexOptions.IgnorePatternWhitespace | RegexOptions.CultureInvariant);
		/// <summary>
		/// Total length is 11 to 15 digits with no leading zero: "12345678901" matches,
		/// "01234567890" does not.
		/// </summary>
		public static readonly Regex MsisdnRegex = new Regex("^[1-9][0-9]{10,14}$");

		public static bool IsPasswordCorrect(string password)
		{
			if (password == null)
				return false;

			// Guards the index reads below for an empty string.
			if (password.Length < 1)
				return false;

			if (password[0] == ' ' ||
				password[password.Length - 1] == ' ')
				return false;

			// " abcdef" fails for its leading space, "abc def" passes, "abcde" fails for length.
			return password.Length >= 6;
		}
		public static Regex EmailRegex
		{
			get { return _emailRegex; }
		}

		/// <summary>
		/// Puts a backslash before every character listed in ClassSpecialChars, other than
		/// letters, digits and "_", in a single pass over the input.
		/// </summary>
		public static string EscapeClassChars(string chars)
		{
			 string result = "";
			 // chars must not be null; "a b" becomes "a\ b" because space is in the list.
			 foreach (char c in chars)
				 result += (ClassSpecialChars.IndexOf(c) >= 0 && !char.IsLetterOrDigit(c) && c != '_' ? "\\" : "") + c;

			return result;
		}

	    public static string ClassSpecialChars
	    {
		    get { return @".,[]{}()\^0-9A-Za-z!@#$%&*\-_=:;?+/|~`'"" ";}
	    }
	}
}
