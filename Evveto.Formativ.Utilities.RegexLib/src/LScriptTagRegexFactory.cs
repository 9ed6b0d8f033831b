/*
 * Hands the regex engine a new LScriptTagRegexRunner each time LScriptTagRegex needs a runner to
 * search text for a match.
 */
using System.Text.RegularExpressions;

namespace Evveto.Formativ.Utilities.RegexLib
{
	/// <summary>
	/// Summary description for LScriptTagRegexFactory.
	/// </summary>
	internal class LScriptTagRegexFactory : System.Text.RegularExpressions.RegexRunnerFactory
	{
		protected override RegexRunner CreateInstance()
		{
			return new Evveto.Formativ.Utilities.RegexLib.LScriptTagRegexRunner();
		}
	}
}
