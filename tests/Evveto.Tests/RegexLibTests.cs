/*
 * Checks the regex classes of the RegexLib namespace by building each from its Type and flattening
 * its results into one string, which is compared with the row's expected text. Three theories
 * cover three uses: the first match with its groups, Replace with a marker, and every match with
 * its position. Each row creates a fresh instance, so no state passes between rows. In the last
 * theory, an empty expected string asserts that nothing matched.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;
using Evveto.Formativ.Utilities.RegexLib;
using Xunit;

namespace Evveto.Tests
{
    public class RegexLibTests
    {
        /// <summary>
        /// Activator.CreateInstance needs a public parameterless constructor on the type. The cast
        /// throws InvalidCastException if the type does not derive from Regex, which fails only
        /// that row.
        /// </summary>
        private static Regex Create(Type type)
        {
            return (Regex)Activator.CreateInstance(type);
        }

        // The first match's value, then each numbered group, joined by '|'.
        [Theory]
        [InlineData(typeof(ContentTypeRegex), "Content-Type: text/html; charset=x", "Content-Type: text/html|text|html")]
        [InlineData(typeof(ParamValueRegex), "  charset=utf-8; x", "charset=utf-8")]
        [InlineData(typeof(HeaderFoldRegex), "a\r\n\tb", "\r\n\t")]
        [InlineData(typeof(HeaderFieldRegex), "Subject : hi", "Subject :|Subject")]
        [InlineData(typeof(ContentIdRegex), "content-id:\t<id1@x>", "content-id:\t<id1@x>|id1@x")]
        [InlineData(typeof(ContentTransferEncodingRegex), "Content-Transfer-Encoding: base64\r\nX", "Content-Transfer-Encoding: base64\r|base64\r")]
        [InlineData(typeof(EncodedWordRegex), "Subject: =?iso-8859-1?q?=A1Hola?=", "=?iso-8859-1?q?=A1Hola?=|iso-8859-1|q|=A1Hola")]
        [InlineData(typeof(SpacedEncodedWordsRegex), "=?a?B?SGk=?= \t=?a?B?eA==?=", "=?a?B?SGk=?= \t=?|=?a?B?SGk=?=")]
        [InlineData(typeof(ContentIdInTagRegex), "a<IMG src=\"cid:logo1\" alt=\"x\">", "<IMG src=\"cid:logo1\" alt=\"x\">|<IMG src=\"|\"|cid:logo1|logo1|\" alt=\"x\">")]
        [InlineData(typeof(ContentIdInTagRegex), "<td style=\"background: url(cid:bg)\">", "<td style=\"background: url(cid:bg)\">|<td style=\"background: url(|\"|cid:bg|bg|)\">")]
        [InlineData(typeof(MetaTagCharsetRegex), "<META http-equiv='Content-Type' content=\"text/html; charset=utf-8\">", "<META http-equiv='Content-Type' content=\"text/html; charset=utf-8\"|utf-8")]
        [InlineData(typeof(UriHexEncodingRegex), "a%2fb", "%2f|2f")]
        [InlineData(typeof(QPHexEncodingRegex), "=3d=3D", "=3D|3D")]
        [InlineData(typeof(PeriodRegex), "a.b", ".")]
        public void HeaderAndTagRegexesMatchWithGroups(Type type, string input, string expected)
        {
            Match match = Create(type).Match(input);

            // Groups enumerate by number, with group 0, the whole match, first. A group that took
            // no part in the match adds an empty string, which shows as two adjacent bars. In the
            // ContentTypeRegex row, the whole match "Content-Type: text/html" is followed by the
            // groups "text" and "html".
            Assert.Equal(expected, string.Join("|", match.Groups.Cast<Group>().Select(g => g.Value)));
        }

        /// <summary>
        /// Each match becomes a single '|', so the expected text shows both where matches fell and
        /// how far each one reached. In the SpaceSeqRegex row, the run of space, tab, no-break
        /// space and space becomes one bar, giving "a|b". In the TripleNewLineRegex row, two CRLF
        /// pairs stay while four collapse into one bar.
        /// </summary>
        [Theory]
        [InlineData(typeof(LineBreakTagsRegex), "a<DIV class=x>b</div>c<br/>d<dl>", "a|b|c|d<dl>")]
        [InlineData(typeof(DoubleLineBreakTagsRegex), "<h1>T</H1><pre>x</p><div>", "|T||x|<div>")]
        [InlineData(typeof(TagRegex), "<b\n>x</b>", "|x|")]
        [InlineData(typeof(DoubleNewLineRegex), "a\n\nb\r\n\r\n\r\nc", "a\n\nb|\r\nc")]
        [InlineData(typeof(IllegalWinFileNameCharsRegex), "a:b?\t.txt", "a|b||.txt")]
        [InlineData(typeof(SpaceNewLineRegex), "a \r\n \r\nb\r\n c \nd", "a|b|c \nd")]
        [InlineData(typeof(SpaceSeqRegex), "a \t\u00a0 b", "a|b")]
        [InlineData(typeof(TabMultiSpaceRegex), "a b\t\t  c", "a b||c")]
        [InlineData(typeof(TripleNewLineRegex), "a\r\n\r\nb\r\n\r\n\r\n\r\nc", "a\r\n\r\nb|c")]
        public void CleanUpRegexesReplace(Type type, string input, string expected)
        {
            // The replacement string holds no '$', so it is inserted literally with no group
            // substitution.
            Assert.Equal(expected, Create(type).Replace(input, "|"));
        }

        // Each match as index:value, joined by ','. The hand-written runners skip through the text by
        // shifts, so the rows of several matches put gaps of every width, 1 to the literal's length,
        // between them, and each gap makes the scan land on another character of the literal.
        [Theory]
        [InlineData(typeof(BaseTagRegex), "<base href='file:x'>", "0:<base href='file:x'>")]
        [InlineData(typeof(BaseTagRegex), "a<BASE HREF=\"FILE:/x\">", "1:<BASE HREF=\"FILE:/x\">")]
        [InlineData(typeof(BaseTagRegex), "<bas <base href=\"file:a\">", "5:<base href=\"file:a\">")]
        [InlineData(typeof(BaseTagRegex), "<base href=\"http:x\"> <base\thref=\"file:y\">", "21:<base\thref=\"file:y\">")]
        [InlineData(typeof(BaseTagRegex), "<base  target=_self  href = 'file:C:/x/'>z>", "0:<base  target=_self  href = 'file:C:/x/'>")]
        [InlineData(typeof(BaseTagRegex), "<base href=file:x><basehref='file:x'><base href='file:x'", "")]
        [InlineData(typeof(BaseTagRegex), "<base href='file:'>x<BASE HREF='FILE:'>xx<base href='file:'>xxx<Base Href='File:'>xxxx<base href='file:'>xxxxx<base href='file:'>", "0:<base href='file:'>,20:<BASE HREF='FILE:'>,41:<base href='file:'>,63:<Base Href='File:'>,86:<base href='file:'>,110:<base href='file:'>")]
        [InlineData(typeof(C1Regex), "\u0080ab\u007f\u00a0\u0085c\u009f", "0:\u0080,5:\u0085,7:\u009f")]
        [InlineData(typeof(C1Regex), "abc\u00ff", "")]
        [InlineData(typeof(LCommentDelimRegex), "<!--x<!--xx<!--xxx<!--xxxx<!--", "0:<!--,5:<!--,11:<!--,18:<!--,26:<!--")]
        [InlineData(typeof(LCommentDelimRegex), "x<-!-!<!-", "")]
        [InlineData(typeof(LCommentDelimRegex), "ab<!<!--", "4:<!--")]
        [InlineData(typeof(RCommentDelimRegex), "-->x-->xx-->xxx-->", "0:-->,4:-->,9:-->,15:-->")]
        [InlineData(typeof(RCommentDelimRegex), "- ->->-", "")]
        [InlineData(typeof(RCommentDelimRegex), "->--->", "3:-->")]
        [InlineData(typeof(LScriptTagRegex), "<scriptx<SCRIPTxx<Scriptxxx<sCRIPTxxxx<scriptxxxxx<SCRIPTxxxxxx<Scriptxxxxxxx<script", "0:<script,8:<SCRIPT,17:<Script,27:<sCRIPT,38:<script,50:<SCRIPT,63:<Script,77:<script")]
        [InlineData(typeof(LScriptTagRegex), "<scrip t<<scrip", "")]
        [InlineData(typeof(LScriptTagRegex), "<scrip<script", "6:<script")]
        [InlineData(typeof(RScriptTagRegex), "</script>x</SCRIPT>xx</Script>xxx</sCRIPT>xxxx</script>xxxxx</SCRIPT>xxxxxx</Script>xxxxxxx</script>xxxxxxxx</SCRIPT>xxxxxxxxx</script>", "0:</script>,10:</SCRIPT>,21:</Script>,33:</sCRIPT>,46:</script>,60:</SCRIPT>,75:</Script>,91:</script>,108:</SCRIPT>,126:</script>")]
        [InlineData(typeof(RScriptTagRegex), "</script </scriptx>", "")]
        [InlineData(typeof(RScriptTagRegex), "</scrip</script>", "7:</script>")]
        [InlineData(typeof(LStyleTagRegex), "<stylex<STYLExx<Stylexxx<sTYLExxxx<stylexxxxx<STYLExxxxxx<style", "0:<style,7:<STYLE,15:<Style,24:<sTYLE,34:<style,45:<STYLE,57:<style")]
        [InlineData(typeof(LStyleTagRegex), "<styl e <styl", "")]
        [InlineData(typeof(LStyleTagRegex), "<styl<style", "5:<style")]
        public void HandWrittenRunnersFindEveryMatch(Type type, string input, string expected)
        {
            // Matches resumes scanning after the end of each match, so the results never overlap
            // and each carries its own index.
            MatchCollection matches = Create(type).Matches(input);

            // Index counts from the start of the input, not from the previous match. An empty
            // sequence joins to "", which matches the rows that expect no hit. In "ab<!<!--", the
            // "<!" at index 2 is not followed by "--", so the only match starts at 4.
            Assert.Equal(expected, string.Join(",", matches.Cast<Match>().Select(m => m.Index + ":" + m.Value)));
        }
    }
}
