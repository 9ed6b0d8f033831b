/*
 * Finds the literal closing marker of an HTML comment, case-sensitively. FindFirstChar tests the
 * place where a '>' would be and steps on. Go then checks all three characters and captures them
 * as group 0.
 */
using System.Text.RegularExpressions;
namespace Evveto.Formativ.Utilities.RegexLib {
internal class RCommentDelimRegexRunner: System.Text.RegularExpressions.RegexRunner
{
protected override void Go()
{
int runtextpos = base.runtextpos;
string runtext = base.runtext;
int TextEnd__ = base.runtextend;
int Text__ = runtextpos;
if ((3<= TextEnd__-Text__) && (runtext[Text__] == '-') && (runtext[Text__+1] == '-') && (runtext[Text__+2] == '>'))
{
Text__+= 3;
Capture(0, runtextpos, Text__);
base.runtextpos = Text__;
}
}
protected override bool FindFirstChar()
{
string runtext = base.runtext;
int TextEnd__ = runtextend;
int Text2_ = runtextpos+2;
while (Text2_< TextEnd__)
{
char ch = runtext[Text2_];
if (ch == '>')
{
// For "x-->", Text2_ starts at 2 on '-' and steps 1 to the '>' at 3. It finds two dashes before
// that '>', so it sets runtextpos to 1.
if (runtext[Text2_ - 1] == '-' && runtext[Text2_ - 2] == '-')
{
runtextpos = Text2_ - 2;
return true;
}
Text2_+= 1;
}
else if (ch == '-')
{
Text2_+= 1;
}
else
{
// A character not in the literal cannot lie inside a match, so the window jumps its full length of
// 3.
Text2_+= 3;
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
internal class RCommentDelimRegexFactory: RegexRunnerFactory {
protected override RegexRunner CreateInstance()
{
return new RCommentDelimRegexRunner();
}
}
public class RCommentDelimRegex: System.Text.RegularExpressions.Regex {
public RCommentDelimRegex()
{
pattern = "-->"; 
roptions = (RegexOptions.Compiled|RegexOptions.CultureInvariant); 
factory = new RCommentDelimRegexFactory(); 
capsize = 1; 
InitializeReferences();}
}
}
