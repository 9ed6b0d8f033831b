/*
 * Hands the regex engine a new RScriptTagRegexRunner each time RScriptTagRegex needs a runner to
 * search text for a match.
 */
using System.Text.RegularExpressions;

namespace Evveto.Formativ.Utilities.RegexLib
{
	/// <summary>
	/// Summary description for RScriptTagRegexFactory.
	/// </summary>
	internal class RScriptTagRegexFactory : System.Text.RegularExpressions.RegexRunnerFactory
	{
		protected override RegexRunner CreateInstance()
		{
			return new Evveto.Formativ.Utilities.RegexLib.RScriptTagRegexRunner();
		}
	}
}
