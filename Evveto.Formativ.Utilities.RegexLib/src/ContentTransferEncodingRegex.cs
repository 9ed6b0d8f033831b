/*
 * Subclasses Regex so callers build one preset pattern with no arguments and use the inherited
 * matching methods directly.
 */
namespace Evveto.Formativ.Utilities.RegexLib {
    using System.Text.RegularExpressions;

    public class ContentTransferEncodingRegex : System.Text.RegularExpressions.Regex {
        #region Constructors

        /// <summary>
        /// Group 1 stops before a newline because Singleline is off, but a trailing carriage return
        /// stays in it.
        /// </summary>
        public ContentTransferEncodingRegex()
            : base("Content-Transfer-Encoding[\\s]*:[\\s]*(.*)", (RegexOptions.IgnoreCase | (RegexOptions.Compiled | RegexOptions.CultureInvariant))) {
        }

        #endregion Constructors

    }
}
