/*
 * Wraps a precompiled, culture-invariant pattern matching repeated space-then-CRLF or
 * CRLF-then-space pairs.
 */
namespace Evveto.Formativ.Utilities.RegexLib {
    using System.Text.RegularExpressions;

    public class SpaceNewLineRegex : System.Text.RegularExpressions.Regex {

        /// <summary>
        /// Only CRLF pairs match, not a bare LF, and switching between the two pair orders starts a
        /// new match.
        /// </summary>
        public SpaceNewLineRegex()
            : base("( \\r\\n)+|(\\r\\n )+", RegexOptions.Compiled | RegexOptions.CultureInvariant) {
        }
    }
}
