namespace Evveto.Formativ.Utilities.RegexLib {
    using System.Text.RegularExpressions;

    /// <summary>
    /// This regular expression matches "Encoded Words" used
    /// in MIME headers. These headers can be either the "Q" or "B" type.
    /// 
    /// For example:
    /// 
    /// Subject: =?iso-8859-1?Q?=A1Hola,_se=F1or!?=
    ///    =?iso-8859-1?Q?_Qu=E9_tal=3F?=
    /// 
    /// To: =?ISO-8859-1?B?SWYgeW91IGNhbiByZWFkIHRoaXMgeW8=?=
    ///     = =?ISO-8859-2?B?dSB1bmRlcnN0YW5kIHRoZSBleGFtcGxlLg==?=
    /// 
    /// The pattern is described formally as follows:
    /// 
    ///		encoded_word = "=?" charset "?" encoding "?" encoded_text "?="
    /// </summary>
    public class EncodedWordRegex : Regex {

        public EncodedWordRegex()
            : base("=\\?([^\\?]+)\\?([B|Q])\\?([^\\?]+)\\?=",
                   RegexOptions.IgnoreCase | RegexOptions.Compiled | RegexOptions.CultureInvariant) {
        }
    }
}
