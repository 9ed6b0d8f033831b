namespace Evveto.Formativ.Utilities.RegexLib {
    using System.Text.RegularExpressions;

    /// <summary>
    /// This regular expression is used to find Hex attributes in
    /// Quoted Printable encoded text
    /// </summary>
    public class QPHexEncodingRegex : Regex {

        public QPHexEncodingRegex()
            : base("=([A-F0-9]{2})",
                   RegexOptions.Compiled | RegexOptions.CultureInvariant) {
        }
    }
}
