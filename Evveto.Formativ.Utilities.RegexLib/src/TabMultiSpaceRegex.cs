/*
 * Wraps a precompiled, culture-invariant pattern matching runs of tabs or runs of two or more
 * spaces.
 */
namespace Evveto.Formativ.Utilities.RegexLib {
    using System.Text.RegularExpressions;

    public class TabMultiSpaceRegex : System.Text.RegularExpressions.Regex {

        /// <summary>
        /// A single space never matches, and a tab followed by spaces yields two separate matches.
        /// </summary>
        public TabMultiSpaceRegex()
            : base("\\t+|( {2,})", RegexOptions.Compiled | RegexOptions.CultureInvariant) {
        }
    }
}
