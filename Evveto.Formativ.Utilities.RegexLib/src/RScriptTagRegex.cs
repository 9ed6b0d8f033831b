/*
 * Matches the closing tag "</script>" in any letter case; the constructor fills the Regex base
 * fields so that matching runs through runners from RScriptTagRegexFactory.
 */
using System.Text.RegularExpressions;

namespace Evveto.Formativ.Utilities.RegexLib
{
	/// <summary>
	/// Summary description for RScriptTagRegex.
	/// </summary>
	public class RScriptTagRegex : System.Text.RegularExpressions.Regex
	{
		public RScriptTagRegex()
		{
			this.pattern = "<\\/script>";
			this.roptions = RegexOptions.IgnoreCase | RegexOptions.Compiled | RegexOptions.CultureInvariant;
			this.factory = new Evveto.Formativ.Utilities.RegexLib.RScriptTagRegexFactory();
			this.capsize = 1;
			InitializeReferences();
		}
	}
}
