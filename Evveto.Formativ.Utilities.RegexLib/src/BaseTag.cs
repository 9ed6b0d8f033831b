/*
 * Finds a base tag whose href value starts with file: inside a quote, ignoring case. FindFirstChar
 * jumps to each "<base". Go checks that literal and one whitespace character, then MatchRest
 * backtracks through the rest of the pattern, trying the longest run first at each repeat. Every
 * comparison lowercases the text and compares it to a lowercase literal.
 */
using System.Text.RegularExpressions;
using System;
using System.Globalization;
namespace Evveto.Formativ.Utilities.RegexLib {
internal class BaseTagRegexRunner: System.Text.RegularExpressions.RegexRunner
{
protected override void Go()
{
int runtextpos = base.runtextpos;
string runtext = base.runtext;
int TextEnd__ = base.runtextend;
int Text__ = runtextpos;
if (!MatchesAt(runtext, Text__, TextEnd__, "<base"))
{
return;
}
Text__+= 5;
if (Text__>= TextEnd__ || !IsSpace(runtext[Text__]))
{
return;
}
Text__++;
// MatchRest returns the index just past the closing '>', or -1. For <base  href='file:C:/x/'>, the
// space run takes the second space and the attribute run backs off to zero, so href is found at 7.
// The path run then covers 18 to 23, and the '>' at 24 gives End__ 25.
int End__ = MatchRest(runtext, Text__, TextEnd__);
if (End__< 0)
{
return;
}
Capture(0, runtextpos, End__);
base.runtextpos = End__;
}
private static int MatchRest(string runtext, int Text__, int TextEnd__)
{
int SpaceCount__ = SpaceRun(runtext, Text__, TextEnd__);
// Each loop starts at its greediest count and backs off by one, so the first success is the one a
// greedy regex would pick.
for (int SpaceTaken__ = SpaceCount__; SpaceTaken__ >= 0; SpaceTaken__--)
{
int AttrStart__ = Text__ + SpaceTaken__;
int AttrCount__ = NonCloseRun(runtext, AttrStart__, TextEnd__);
for (int AttrTaken__ = AttrCount__; AttrTaken__ >= 0; AttrTaken__--)
{
int HrefPos__ = AttrStart__ + AttrTaken__;
if (!MatchesAt(runtext, HrefPos__, TextEnd__, "href"))
{
continue;
}
HrefPos__+= 4;
int BeforeEqCount__ = SpaceRun(runtext, HrefPos__, TextEnd__);
for (int BeforeEqTaken__ = BeforeEqCount__; BeforeEqTaken__ >= 0; BeforeEqTaken__--)
{
int EqPos__ = HrefPos__ + BeforeEqTaken__;
if (EqPos__>= TextEnd__ || char.ToLower(runtext[EqPos__], CultureInfo.InvariantCulture) != '=')
{
continue;
}
EqPos__++;
int AfterEqCount__ = SpaceRun(runtext, EqPos__, TextEnd__);
for (int AfterEqTaken__ = AfterEqCount__; AfterEqTaken__ >= 0; AfterEqTaken__--)
{
int QuotePos__ = EqPos__ + AfterEqTaken__;
if (QuotePos__>= TextEnd__ || !CharInClass(char.ToLower(runtext[QuotePos__], CultureInfo.InvariantCulture), "\0\u0004\0\"#'("))
{
continue;
}
QuotePos__++;
if (!MatchesAt(runtext, QuotePos__, TextEnd__, "file:"))
{
continue;
}
int PathStart__ = QuotePos__ + 5;
int PathCount__ = NonCloseRun(runtext, PathStart__, TextEnd__);
for (int PathTaken__ = PathCount__; PathTaken__ >= 0; PathTaken__--)
{
int ClosePos__ = PathStart__ + PathTaken__;
// The path run stops at the first '>', so only its full count can land on one. If the text ends
// first, every count here fails.
if (ClosePos__< TextEnd__ && char.ToLower(runtext[ClosePos__], CultureInfo.InvariantCulture) == '>')
{
return ClosePos__ + 1;
}
}
}
}
}
}
return -1;
}
private static bool IsSpace(char ch)
{
return CharInClass(char.ToLower(ch, CultureInfo.InvariantCulture), "\0\0\u0001d");
}
private static int SpaceRun(string runtext, int Text__, int TextEnd__)
{
int Count__ = 0;
while (Text__ + Count__< TextEnd__ && IsSpace(runtext[Text__ + Count__]))
{
Count__++;
}
return Count__;
}
private static int NonCloseRun(string runtext, int Text__, int TextEnd__)
{
int Count__ = 0;
while (Text__ + Count__< TextEnd__ && char.ToLower(runtext[Text__ + Count__], CultureInfo.InvariantCulture) != '>')
{
Count__++;
}
return Count__;
}
private static bool MatchesAt(string runtext, int Text__, int TextEnd__, string Literal__)
{
// Failing early when the literal would run past TextEnd__ keeps the indexer in range.
if (Literal__.Length > TextEnd__ - Text__)
{
return false;
}
for (int I__ = 0; I__< Literal__.Length; I__++)
{
// Only the text is lowercased, so literals must be written in lowercase for the match to ignore
// case.
if (char.ToLower(runtext[Text__ + I__], CultureInfo.InvariantCulture) != Literal__[I__])
{
return false;
}
}
return true;
}
protected override bool FindFirstChar()
{
string runtext = base.runtext;
int TextEnd__ = runtextend;
// Text2_ looks at the fifth character of a possible "<base" and shifts by that character's
// distance from the end of the literal. For example, 'b' moves 3, and a character not in the
// literal moves the full 5.
int Text2_ = runtextpos+4;
while (Text2_< TextEnd__)
{
char ch = char.ToLower(runtext[Text2_], CultureInfo.InvariantCulture);
if (ch == 'e')
{
if (char.ToLower(runtext[Text2_ - 1], CultureInfo.InvariantCulture) == 's'
&& char.ToLower(runtext[Text2_ - 2], CultureInfo.InvariantCulture) == 'a'
&& char.ToLower(runtext[Text2_ - 3], CultureInfo.InvariantCulture) == 'b'
&& char.ToLower(runtext[Text2_ - 4], CultureInfo.InvariantCulture) == '<')
{
runtextpos = Text2_ - 4;
return true;
}
Text2_+= 1;
}
else if (ch == '<')
{
Text2_+= 4;
}
else if (ch == 'b')
{
Text2_+= 3;
}
else if (ch == 'a')
{
Text2_+= 2;
}
else if (ch == 's')
{
Text2_+= 1;
}
else
{
Text2_+= 5;
}
}
runtextpos = runtextend;
return false;
}
protected override void InitTrackCount()
{
base.runtrackcount = 8;
}
}
internal class BaseTagRegexFactory: RegexRunnerFactory {
protected override RegexRunner CreateInstance()
{
return new BaseTagRegexRunner();
}
}
public class BaseTagRegex: System.Text.RegularExpressions.Regex {
public BaseTagRegex()
{
pattern = "<base[\\s]+[^>]*href[\\s]*=[\\s]*[\"\']file:[^>]*>"; 
roptions = ((RegexOptions.IgnoreCase|RegexOptions.Compiled)|RegexOptions.CultureInvariant); 
factory = new BaseTagRegexFactory(); 
capsize = 1; 
InitializeReferences();}
}
}
