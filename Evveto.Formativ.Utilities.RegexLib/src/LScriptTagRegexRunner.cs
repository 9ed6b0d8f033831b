/*
 * Finds "<script" in any case: FindFirstChar jumps through the text by a skip table, testing a
 * full match only on 't', and Go then captures it as group 0.
 */
using System.Text.RegularExpressions;

namespace Evveto.Formativ.Utilities.RegexLib
{
	/// <summary>
	/// Summary description for LScriptTagRegexRunner.
	/// </summary>
	internal class LScriptTagRegexRunner : System.Text.RegularExpressions.RegexRunner
	{
		private const string Literal = "<script";

		protected override void Go()
		{
			int pos = base.runtextpos;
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
			// pos marks where the final 't' would be; e.g. "ab<script" from 0: pos 6 is 'i', shift
			// 2 reaches 't' at 8, and MatchesAt(2) succeeds.
			pos = base.runtextpos + 6;
			while (pos < runtextend)
			{
				ch = System.Char.ToLower( runtext[pos],System.Globalization.CultureInfo.InvariantCulture );
				if (ch != 't')
				{
					pos += GetShift(ch);
					continue;
				}
				if (MatchesAt(runtext, pos - 6))
				{
					base.runtextpos = pos - 6;
					return true;
				}
				pos++;
			}
			base.runtextpos = runtextend;
			return false;
		}

		protected override void InitTrackCount()
		{
			base.runtrackcount = 3;
		}

		/// <summary>
		/// Each shift is the distance from that character's last place in "&lt;script" to the end;
		/// other characters skip the full 7.
		/// </summary>
		private static int GetShift(char ch)
		{
			switch (ch)
			{
				case '<':
					return 6;
				case 's':
					return 5;
				case 'c':
					return 4;
				case 'r':
					return 3;
				case 'i':
					return 2;
				case 'p':
					return 1;
				default:
					return 7;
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
