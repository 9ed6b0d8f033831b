/*
 * Wraps a precompiled, culture-invariant pattern matching any run of whitespace.
 */
using System.Text.RegularExpressions;

namespace Evveto.Formativ.Utilities.RegexLib {
    public class SpaceSeqRegex : System.Text.RegularExpressions.Regex {

        /// <summary>
        /// The pattern covers tabs, line breaks and Unicode spaces such as the non-breaking space.
        /// </summary>
        public SpaceSeqRegex()
            : base("\\s+", RegexOptions.Compiled | RegexOptions.CultureInvariant) {
        }
    }
}
