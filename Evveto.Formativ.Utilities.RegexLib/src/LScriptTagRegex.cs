/*
 * Matches "<script" in any letter case: the constructor sets the Regex base fields directly, so
 * each match runs in a runner built by LScriptTagRegexFactory.
 */
using System.Text.RegularExpressions;

namespace Evveto.Formativ.Utilities.RegexLib
{
	/// <summary>
	/// Summary description for LScriptTagRegex.
	/// </summary>
	public class LScriptTagRegex : System.Text.RegularExpressions.Regex
	{
		public LScriptTagRegex()
		{
			this.pattern = "<script";
			this.roptions = RegexOptions.IgnoreCase | RegexOptions.Compiled | RegexOptions.CultureInvariant;
			this.factory = new Evveto.Formativ.Utilities.RegexLib.LScriptTagRegexFactory();
			this.capsize = 1;
			InitializeReferences();
		}
	}
}
