/*
 * Finds single characters that fall in one character class, as a case-insensitive,
 * culture-invariant Regex. The engine gets a C1RegexRunner from C1RegexFactory. It calls
 * FindFirstChar to move runtextpos to a candidate, then calls Go to try a match there.
 */
using System.Text.RegularExpressions;
using System;
using System.Globalization;
namespace Evveto.Formativ.Utilities.RegexLib {
internal class C1RegexRunner: System.Text.RegularExpressions.RegexRunner
{
protected override void Go()
{
int runtextpos = base.runtextpos;
string runtext = base.runtext;
int TextEnd__ = base.runtextend;
int Text__ = runtextpos;
// A match is always one character long, and the character is lowercased before the class test. On
// a miss nothing is captured, so the engine moves on.
if ((Text__< TextEnd__) && CharInClass(char.ToLower(runtext[Text__++], CultureInfo.InvariantCulture), "\0\u0002\0\u0080\u00A0"))
{
Capture(0, runtextpos, Text__);
base.runtextpos = Text__;
}
}
protected override bool FindFirstChar()
{
int runtextpos = base.runtextpos;
string runtext = base.runtext;
int Bump__ = runtextend - runtextpos;
while (Bump__-- > 0)
{
if (CharInClass(char.ToLower(runtext[runtextpos++], CultureInfo.InvariantCulture), "\0\u0002\0\u0080\u00A0"))
{
// The scan has already stepped past the hit, so runtextpos is moved back one to point Go at the
// matching character.
base.runtextpos = --runtextpos;
return true;
}
}
base.runtextpos = runtextpos;
return false;
}
protected override void InitTrackCount()
{
base.runtrackcount = 3;
}
}
internal class C1RegexFactory: RegexRunnerFactory {
protected override RegexRunner CreateInstance()
{
return new C1RegexRunner();
}
}
public class C1Regex: System.Text.RegularExpressions.Regex {
public C1Regex()
{
pattern = "[\\x80-\\x9f]"; 
roptions = ((RegexOptions.IgnoreCase|RegexOptions.Compiled)|RegexOptions.CultureInvariant); 
factory = new C1RegexFactory(); 
capsize = 1; 
InitializeReferences();}
}
}
