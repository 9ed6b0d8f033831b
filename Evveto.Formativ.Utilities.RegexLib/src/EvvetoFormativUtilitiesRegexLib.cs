/*
 * Each class fixes one compiled, culture-invariant pattern for parts of MIME-style header text,
 * used through inherited Regex methods.
 */
using System;
using System.Text.RegularExpressions;
namespace Evveto.Formativ.Utilities.RegexLib
{
public class ContentTypeRegex : Regex
{
/// <summary>
/// Ignoring case, "content-type: text/html; x" yields group 1 text and group 2 html.
/// </summary>
public ContentTypeRegex()
 : base("Content-Type[\\s]*:[\\s]*([^\\/\\s]+)\\/([^;\\(\\s]+)",
 RegexOptions.IgnoreCase | RegexOptions.Compiled | RegexOptions.CultureInvariant)
{
}


}

public class ParamValueRegex : Regex
{
public ParamValueRegex()
 : base("[^ \\t;\\(]+",
 RegexOptions.Compiled | RegexOptions.CultureInvariant)
{
}


}

public class HeaderFoldRegex : Regex
{
/// <summary>
/// Matches a CRLF followed by a space or tab, which marks a folded header line.
/// </summary>
public HeaderFoldRegex()
 : base("\\r\\n[ \\t]",
 RegexOptions.Compiled | RegexOptions.CultureInvariant)
{
}


}

public class HeaderFieldRegex : Regex
{
public HeaderFieldRegex()
 : base("([\\S]+)[\\s]*:",
 RegexOptions.Compiled | RegexOptions.CultureInvariant)
{
}


}
} // end namespace
