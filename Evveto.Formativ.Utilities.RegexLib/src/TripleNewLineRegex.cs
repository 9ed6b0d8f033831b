/*
 * Wraps a precompiled, culture-invariant pattern matching three or more consecutive CRLF line
 * breaks.
 */
namespace Evveto.Formativ.Utilities.RegexLib {
	using System.Text.RegularExpressions;
	
	public class TripleNewLineRegex: System.Text.RegularExpressions.Regex {
		
		/// <summary>
		/// Two CRLFs never match, and a space or bare LF between them breaks the run.
		/// </summary>
		public TripleNewLineRegex()
			: base("(\\r\\n){3,}", RegexOptions.Compiled | RegexOptions.CultureInvariant) {
		}
	}
}
