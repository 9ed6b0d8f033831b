/*
 * Hands the regex engine a new LStyleTagRegexRunner each time LStyleTagRegex needs a runner to
 * search text for a match.
 */
using System.Text.RegularExpressions;

namespace Evveto.Formativ.Utilities.RegexLib
{
	/// <summary>
	/// Summary description for LStyleTagRegexFactory.
	/// </summary>
	internal class LStyleTagRegexFactory : System.Text.RegularExpressions.RegexRunnerFactory
	{
		protected override RegexRunner CreateInstance()
		{
			return new Evveto.Formativ.Utilities.RegexLib.LStyleTagRegexRunner();
		}
	}
}
