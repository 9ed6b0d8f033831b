/*
 * Finds "</script>" in any case by skipping through the text with a shift table and fully checking
 * only where '>' lands; Go records the hit as group 0.
 */
using System.Text.RegularExpressions;

namespace Evveto.Formativ.Utilities.RegexLib
{
	/// <summary>
	/// Summary description for RScriptTagRegexRunner.
	/// </summary>
	internal class RScriptTagRegexRunner : System.Text.RegularExpressions.RegexRunner
	{
		private const string Literal = "</script>";

		protected override void Go()
		{
			int pos = base.runtextpos;
			// A mismatch captures nothing and leaves runtextpos unchanged.
			if (base.runtextend - pos >= Literal.Length && MatchesAt(base.runtext, pos))
			{
				this.Capture(0, pos, pos + Literal.Length);
				base.runtextpos = pos + Literal.Length;
			}
		}

		protected override bool FindFirstChar()
		{
			int pos;
			string runtext = base.runtext;
			char ch;
			int runtextend = base.runtextend;
			// pos marks where the closing '>' would be; e.g. "x</script>" from 0: pos 8 is 't',
			// shift 1 reaches '>' at 9, and MatchesAt(1) succeeds.
			pos = base.runtextpos + 8;
			while (pos < runtextend)
			{
				ch = System.Char.ToLower( runtext[pos],System.Globalization.CultureInfo.InvariantCulture );
				if (ch != '>')
				{
					pos += GetShift(ch);
					continue;
				}
				if (MatchesAt(runtext, pos - 8))
				{
					base.runtextpos = pos - 8;
					return true;
				}
				pos++;
			}
			// No candidate remains before the end.
			base.runtextpos = runtextend;
			return false;
		}	
		
		protected override void InitTrackCount()
		{
			base.runtrackcount = 3;
		}

		/// <summary>
		/// Shifts count from each character's last place in "&lt;/script&gt;" to its end; others
		/// skip all 9.
		/// </summary>
		private static int GetShift(char ch)
		{
			switch (ch)
			{
				case '<':
					return 8;
				case '/':
					return 7;
				case 's':
					return 6;
				case 'c':
					return 5;
				case 'r':
					return 4;
				case 'i':
					return 3;
				case 'p':
					return 2;
				case 't':
					return 1;
				default:
					return 9;
			}
		}

		private static bool MatchesAt(string text, int pos)
		{
			for (int i = 0; i < Literal.Length; i++)
			{
				if (System.Char.ToLower( text[pos + i],System.Globalization.CultureInfo.InvariantCulture ) != Literal[i])
				{
					return false;
				}
			}
			return true;
		}
	}
}
