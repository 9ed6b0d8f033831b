// Usage: RegexLibExample CLASSNAME [FILE]. Prints every match of the library's Regex class of that
// name in FILE, or in standard input without one: index, length and value, then each group.
using System;
using System.IO;
using System.Text.RegularExpressions;
using Evveto.Formativ.Utilities.RegexLib;

internal static class Program
{
    private static int Main(string[] args)
    {
        Type type = args.Length == 0 ? null : typeof(ContentTypeRegex).Assembly.GetType(typeof(ContentTypeRegex).Namespace + "." + args[0]);
        if (type == null || !type.IsPublic || !type.IsSubclassOf(typeof(Regex)))
        {
            Console.Error.WriteLine("Unknown regex class: {0}", args.Length == 0 ? "(none)" : args[0]);
            return 1;
        }

        Regex regex = (Regex)Activator.CreateInstance(type);
        string text = args.Length > 1 ? File.ReadAllText(args[1]) : Console.In.ReadToEnd();
        foreach (Match match in regex.Matches(text))
        {
            Console.WriteLine("{0} {1} {2}", match.Index, match.Length, match.Value);
            for (int group = 1; group < match.Groups.Count; group++)
            {
                Console.WriteLine("  ${0}: {1}", group, match.Groups[group].Value);
            }
        }
        return 0;
    }
}
