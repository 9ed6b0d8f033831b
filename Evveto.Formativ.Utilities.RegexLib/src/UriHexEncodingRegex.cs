/*
 * Matches a percent sign followed by exactly two hexadecimal digits in either case, capturing the
 * digits as group 1.
 */
namespace Evveto.Formativ.Utilities.RegexLib
{
	using System.Text.RegularExpressions;

	// %([A-F0-9]{2})
	public class UriHexEncodingRegex : Regex
	{
		public UriHexEncodingRegex()
			: base("%([A-F0-9]{2})",
			       RegexOptions.IgnoreCase | RegexOptions.Compiled | RegexOptions.CultureInvariant)
		{
		}
	}//class UriHexEncodingRegex
}
