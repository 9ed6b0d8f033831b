// Prints each property of a GroupWiseClient, or the exception that reading it raises.
using System;
using Evveto.Formativ.Windows.Client.Information;

internal static class Program
{
    private static void Main()
    {
        // Disposes the client after the eight reads.
        using (GroupWiseClient client = new GroupWiseClient())
        {
            // Each read is wrapped in a lambda so that Print runs it inside its try; a property
            // that throws prints its exception instead of ending the program.
            Print("IsInstalled", () => client.IsInstalled);
            Print("InstallationFolder", () => client.InstallationFolder);
            Print("VersionInformation", () => client.VersionInformation);
            Print("VersionInformationAPLT", () => client.VersionInformationAPLT);
            Print("VersionDate", () => client.VersionDate);
            Print("IsRunning", () => client.IsRunning);
            Print("MainHandle", () => client.MainHandle);
            Print("InterfaceLanguage", () => client.InterfaceLanguage);
        }
    }

    private static void Print(string name, Func<object> read)
    {
        try
        {
            Console.WriteLine("{0}: {1}", name, read());
        }
        catch (Exception ex)
        {
            // Prints the exception's full type name and message, e.g.
            // System.ComponentModel.LicenseException when no licence is granted.
            Console.WriteLine("{0}: {1}: {2}", name, ex.GetType().FullName, ex.Message);
        }
    }
}
