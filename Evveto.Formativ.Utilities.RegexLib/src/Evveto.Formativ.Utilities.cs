/*
 * Three Regex subclasses fix their pattern and options in parameterless constructors, so callers
 * construct one and use inherited methods such as Replace; they share no state.
 */
namespace Evveto.Formativ.Utilities.RegexLib {
    #pragma warning disable 1591

    public class LineBreakTagsRegex : System.Text.RegularExpressions.Regex {
        public LineBreakTagsRegex()
            : base("<div[^>]*>|<\\/div>|<li[^>]*>|<\\/li>|<dt[^>]*>|<\\/dt>|<dd[^>]*>|<\\/dd>|<tr[^>]*>|<\\/tr>|<br[^>]*>",
                   System.Text.RegularExpressions.RegexOptions.IgnoreCase|System.Text.RegularExpressions.RegexOptions.Compiled|System.Text.RegularExpressions.RegexOptions.CultureInvariant) {
        }
    }

    /// <summary>
    /// [^&gt;]* follows only the tag name, so any tag starting with those letters matches too, e.g.
    /// &lt;pre&gt; through &lt;p[^&gt;]*&gt;.
    /// </summary>
    public class DoubleLineBreakTagsRegex : System.Text.RegularExpressions.Regex {
        public DoubleLineBreakTagsRegex()
            : base("<h[1-6][^>]*>|<\\/h[1-6]>|<p[^>]*>|<\\/p>|<dl[^>]*>|<\\/dl>|<ol[^>]*>|<\\/ol>|<ul[^>]*>|<\\/ul>",
                   System.Text.RegularExpressions.RegexOptions.IgnoreCase|System.Text.RegularExpressions.RegexOptions.Compiled|System.Text.RegularExpressions.RegexOptions.CultureInvariant) {
        }
    }

    /// <summary>
    /// IgnoreCase is left out because the pattern holds no letters; [^&gt;]* also crosses newlines,
    /// removing a tag split over lines whole.
    /// </summary>
    public class TagRegex : System.Text.RegularExpressions.Regex {
        public TagRegex()
            : base("<[^>]*>",
                   System.Text.RegularExpressions.RegexOptions.Compiled|System.Text.RegularExpressions.RegexOptions.CultureInvariant) {
        }
    }
}
