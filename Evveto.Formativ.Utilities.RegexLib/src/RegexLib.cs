/*
 * Two reusable Regex subclasses that fix their pattern and options at construction, so callers
 * create one and use the normal Regex methods. One finds consecutive CRLF pairs; the other matches
 * single characters to strip from file names.
 */
namespace Evveto.Formativ.Utilities.RegexLib {
    using System.Text.RegularExpressions;
    
    
    /// <summary>
    /// This represents a regular expression that matches the
    /// sequence "\r\n\r\n".
    /// </summary>
    public class DoubleNewLineRegex : System.Text.RegularExpressions.Regex {
        
        /// <summary>
        /// Only two back-to-back "\r\n" pairs match, so a bare "\n\n" is not found, and
        /// "\r\n\r\n\r\n" yields one match plus a leftover pair.
        /// </summary>
        public DoubleNewLineRegex() : base(
                    "(\\r\\n){2}",
                    (System.Text.RegularExpressions.RegexOptions.Compiled | System.Text.RegularExpressions.RegexOptions.CultureInvariant)) {
        }
    }
    
    /// <summary>
    /// This represents a regular expression that matches illegal
    /// Windows file name characters. Note that "\r\n" and tab are
    /// matched as well.
    /// </summary>
    public class IllegalWinFileNameCharsRegex : System.Text.RegularExpressions.Regex {
        
        /// <summary>
        /// Each match is one character from the class (tab, colon, angle brackets, ?, /, \, |,
        /// quote, *, CR, LF), so "a:b?.txt" gives two separate matches.
        /// </summary>
        public IllegalWinFileNameCharsRegex() : base(
                    "[\\t\\:<>\\?\\/\\\\\\|\"\\*\\r\\n]",
                    (System.Text.RegularExpressions.RegexOptions.Compiled | System.Text.RegularExpressions.RegexOptions.CultureInvariant)) {
        }
    }
}
