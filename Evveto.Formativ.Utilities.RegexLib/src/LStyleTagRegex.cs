/*
 * Matches "<style" in any letter case; the constructor sets the Regex base fields directly so each
 * match runs in a runner from LStyleTagRegexFactory.
 */
using System.Text.RegularExpressions;

namespace Evveto.Formativ.Utilities.RegexLib
{
	/// <summary>
	/// Summary description for LStyleTagRegex.
	/// </summary>
	public class LStyleTagRegex : System.Text.RegularExpressions.Regex
	{
		public LStyleTagRegex()
		{
			this.pattern = "<style";
			this.roptions = RegexOptions.IgnoreCase | RegexOptions.Compiled | RegexOptions.CultureInvariant;
			this.factory = new Evveto.Formativ.Utilities.RegexLib.LStyleTagRegexFactory();
			this.capsize = 1;
			InitializeReferences();
		}
	}
}
