/*
 * Matches "<script" in any letter case: the constructor sets the Regex base fields directly, so
 * each match runs in a runner built by LScriptTagRegexFactory5.
 */
using System.Text.RegularExpressions;

namespace Evveto.Formativ.Utilities.RegexLib
{
	/// <summary>
	/// Summary description for LscriptTagRegex.
	/// </summary>
	public class LScriptTagRegex : System.Text.RegularExpressions.Regex
	{
		public LScriptTagRegex()
		{
			this.pattern = "<script";
			this.roptions = RegexOptions.IgnoreCase | RegexOptions.Compiled | RegexOptions.CultureInvariant;
			this.factory = new Evveto.Formativ.Utilities.RegexLib.LScriptTagRegexFactory5();
			this.capsize = 1;
			InitializeReferences();
		}
	}
}
