namespace Evveto.Formativ.Utilities.RegexLib {
    using System.Text.RegularExpressions;

    /// <summary>
    /// This regular expression matches spaced encoded words following the
    /// pattern: {white_space} "=?"
    /// 
    /// This regex is needed since the use of '=?' and '?=' is legal in
    /// BASE64 encoded text
    /// </summary>
    public class SpacedEncodedWordsRegex : Regex {

        public SpacedEncodedWordsRegex()
            : base("(=\\?[^\\?]+\\?[B|Q]\\?[^\\?]+\\?=)[ \\t]+=\\?",
                   RegexOptions.IgnoreCase | RegexOptions.Compiled | RegexOptions.CultureInvariant) {
        }
    }
}
