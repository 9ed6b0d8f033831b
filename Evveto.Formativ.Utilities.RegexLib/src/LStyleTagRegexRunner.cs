/*
 * Finds "<style" in any case: FindFirstChar jumps through the text by a skip table and tests a
 * full match only on 'e'; Go captures the hit as group 0 and moves past it.
 */
using System.Text.RegularExpressions;

namespace Evveto.Formativ.Utilities.RegexLib
{
	/// <summary>
	/// Summary description for LStyleTagRegexRunner.
	/// </summary>
	internal class LStyleTagRegexRunner : System.Text.RegularExpressions.RegexRunner
	{
		private const string Literal = "<style";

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
			// pos marks where the final 'e' would be; e.g. "a <style" from 0: pos 5 is 'y', shift
			// 2 reaches 'e' at 7, and MatchesAt(2) succeeds.
			pos = base.runtextpos + 5;
			while (pos < runtextend)
			{
				ch = System.Char.ToLower( runtext[pos],System.Globalization.CultureInfo.InvariantCulture );
				if (ch != 'e')
				{
					pos += GetShift(ch);
					continue;
				}
				if (MatchesAt(runtext, pos - 5))
				{
					base.runtextpos = pos - 5;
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

		private static int GetShift(char ch)
		{
			switch (ch)
			{
				case '<':
					return 5;
				case 's':
					return 4;
				case 't':
					return 3;
				case 'y':
					return 2;
				case 'l':
					return 1;
				default:
					return 6;
			}
		}

		/// <summary>
		/// Callers keep all six indexes inside the text; invariant lowering mirrors IgnoreCase with
		/// CultureInvariant.
		/// </summary>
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
