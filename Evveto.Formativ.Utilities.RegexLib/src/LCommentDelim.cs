/*
 * Finds the literal opening marker of an HTML comment, case-sensitively, since IgnoreCase is not
 * set. FindFirstChar scans with shifts keyed on the fourth character. Go then confirms all four
 * characters and captures them as group 0.
 */
using System.Text.RegularExpressions;
namespace Evveto.Formativ.Utilities.RegexLib {
internal class LCommentDelimRegexRunner: System.Text.RegularExpressions.RegexRunner
{
protected override void Go()
{
int runtextpos = base.runtextpos;
string runtext = base.runtext;
int TextEnd__ = base.runtextend;
int Text__ = runtextpos;
if ((4<= TextEnd__-Text__) && (runtext[Text__] == '<') && (runtext[Text__+1] == '!') && (runtext[Text__+2] == '-') && (runtext[Text__+3] == '-'))
{
Text__+= 4;
Capture(0, runtextpos, Text__);
base.runtextpos = Text__;
}
}
protected override bool FindFirstChar()
{
string runtext = base.runtext;
int TextEnd__ = runtextend;
int Text2_ = runtextpos+3;
while (Text2_< TextEnd__)
{
char ch = runtext[Text2_];
if (ch == '-')
{
// For "a<!--", Text2_ starts at 3 and sees '-', but the character before it is '!', so it shifts
// 1. At 4 the three earlier characters match, so runtextpos becomes 1.
if (runtext[Text2_ - 1] == '-' && runtext[Text2_ - 2] == '!' && runtext[Text2_ - 3] == '<')
{
runtextpos = Text2_ - 3;
return true;
}
Text2_+= 1;
}
else if (ch == '!')
{
// '!' sits two places before the end of the literal, so a shift of 2 lines up the final '-'.
Text2_+= 2;
}
else if (ch == '<')
{
Text2_+= 3;
}
else
{
Text2_+= 4;
}
}
runtextpos = runtextend;
return false;
}
protected override void InitTrackCount()
{
base.runtrackcount = 3;
}
}
internal class LCommentDelimRegexFactory: RegexRunnerFactory {
protected override RegexRunner CreateInstance()
{
return new LCommentDelimRegexRunner();
}
}
public class LCommentDelimRegex: System.Text.RegularExpressions.Regex {
public LCommentDelimRegex()
{
pattern = "<!--"; 
roptions = (RegexOptions.Compiled|RegexOptions.CultureInvariant); 
factory = new LCommentDelimRegexFactory(); 
capsize = 1; 
InitializeReferences();}
}
}
