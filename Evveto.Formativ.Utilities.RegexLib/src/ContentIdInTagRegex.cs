/*
 * Finds an HTML start tag whose background, src or style attribute points at a "cid:" content id,
 * capturing the tag in pieces around that id so a caller can rebuild it. The tag text before the
 * id (and any opening quote) is group 1. The quote is also captured alone, and a backreference to
 * it requires the same quote to close the value. Tag names and keywords match in any case.
 */
namespace Evveto.Formativ.Utilities.RegexLib
{
	using System.Text.RegularExpressions;

	/// <summary>
	///  Recognizes a start tag containing a content id in a background, src
	///  or style attribute.
	///  Groups: $1 is everything from '<' up to but excluding the "cid:",
	///    $2 is a (possibly empty) quote that must be matched again after the value.
	///    $3 is the content id including "cid:", and $4 is just its value.
	///    $5 is the rest of the tag through the closing '>'.
	/// </summary>
	public class ContentIdInTagRegex : Regex
	{
		/// <summary>
		/// Example: for &lt;img src="cid:logo1" alt="x"&gt;, the id value first runs to the space,
		/// taking the quote with it; the quote backreference then fails, so it backtracks to logo1,
		/// giving groups 1-5 as &lt;img src=", ", cid:logo1, logo1 and " alt="x"&gt;.
		/// </summary>
		public ContentIdInTagRegex()
			: base(@"(<[a-z]+[\s]+[^>]*          # Group 1: tag name + optional text (irrelevant attributes)
				  (?:background|src|style)    # Non-captured match: relevant attributes
				  [\s]*=[\s]*                 # Optional whitespace around '='
				  ([""']?)                    # Group 2: optional double or single quote
				                              #   for background or src attribute
				  (?:[^>]+url\([""']?)?)      # Non-captured match (style attribute): CSS attribute + 'url('
				                              #   with (group 3) optional double or single quote
				  (cid:([^\x20\)>]+))         # Group 4: content ID, including group 5 - content ID value -
				                              #   up to but excluding a space or right parenthesis
				  ((?:[""']?\)[^>]*)?         # Group 6 (style attribute): optional double or single quote
				                              #   + ')' + optional text
				  \2[^>]*>)                   # Back-reference to match group 2 + optional text + '>'",
			       RegexOptions.IgnoreCase | RegexOptions.Compiled | RegexOptions.IgnorePatternWhitespace | RegexOptions.CultureInvariant)
		{
		}
	}//class ContentIdInTagRegex
}
