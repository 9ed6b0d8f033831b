/*
 * Builds one compiled, case-insensitive pattern that finds a text/html Content-Type meta tag and
 * captures its charset.
 */
using System;
using System.Text.RegularExpressions;

namespace Evveto.Formativ.Utilities.RegexLib {
	/// <summary>
	/// Matches an HTML Content-Type meta tag and captures its charset in group 1.
	/// </summary>
	public class MetaTagCharsetRegex : System.Text.RegularExpressions.Regex {
		/// <summary>
		/// Quotes are optional and group 1 stops at a quote or '&gt;', so content="text/html;
		/// charset=utf-8" captures utf-8; http-equiv must come before content.
		/// </summary>
		public MetaTagCharsetRegex ()
			: base("<meta[\\s]+http-equiv[\\s]*=[\\s]*[\"\']?Content-Type[\"\']?[\\s]*content[\\s]*=[\\s]*[\"\']?text/html[\\s]*;[\\s]*charset[\\s]*="+
				"[\\s]*([^\"\'>]+)[\"\']?",
				RegexOptions.IgnoreCase | RegexOptions.Compiled | RegexOptions.CultureInvariant) {
		}
	}
}
