namespace Evveto.Formativ.Utilities.RegexLib {
    using System.Text.RegularExpressions;

    /// <summary>
    /// This regular expression is used to match MIME Content-Id
    /// headers, such as:
    /// 
    ///  Content-ID:	&lt;id&gt;
    ///      -- or --
    ///  Content-ID:	id
    /// </summary>
    public class ContentIdRegex : Regex {

        public ContentIdRegex()
            : base("Content-ID[\\s]*:[\\s]*[<]?([^>\\s]+)[>]?",
                   RegexOptions.IgnoreCase | RegexOptions.Compiled | RegexOptions.CultureInvariant) {
        }
    }
}
