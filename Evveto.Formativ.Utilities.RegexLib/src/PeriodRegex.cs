namespace Evveto.Formativ.Utilities.RegexLib {
    using System.Text.RegularExpressions;

    /// <summary>
    /// This regular expression is used to match periods
    /// </summary>
    public class PeriodRegex : Regex {

        public PeriodRegex()
            : base("\\.",
                   RegexOptions.Compiled | RegexOptions.CultureInvariant) {
        }
    }
}
