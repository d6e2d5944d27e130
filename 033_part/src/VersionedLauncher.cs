/*
 * Chooses a build subfolder from the OS major version, then starts va.exe from that subfolder of
 * the launcher's startup folder, passing this program's arguments re-quoted as one command line.
 * Main does not wait for the child process.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using System.Windows.Forms;

internal class VersionedLauncher
{
    private static void Main(string[] args)
    {
        OperatingSystem operatingSystem = Environment.OSVersion;
        int majorVersion = operatingSystem.Version.Major;
        // Only major version 6 selects vaVista; any other major, such as 5 or 10, keeps vaXP2K.
        bool isVista = majorVersion == 6;

        string buildFolder = "vaXP2K";
        if (isVista)
        {
            buildFolder = "vaVista";
        }

        Process process = new Process();
        ProcessStartInfo startInfo = new ProcessStartInfo();
        startInfo.WorkingDirectory = Application.StartupPath;
        // Rooted at the startup folder: a relative name would resolve against the caller's
        // current directory under Mono.
        startInfo.FileName = Path.Combine(startInfo.WorkingDirectory, Path.Combine(buildFolder, "va.exe"));

        string arguments = string.Empty;
        // Arguments are joined with single spaces, and a null argument still adds its separator.
        for (int index = 0; index < args.Length; index++)
        {
            if (index > 0)
            {
                arguments += " ";
            }
            arguments += QuoteArgument(args[index]);
        }
        startInfo.Arguments = arguments;

        // FileName is already rooted, so Path.Combine returns it unchanged.
        string fullPath = Path.Combine(startInfo.WorkingDirectory, startInfo.FileName);
        Console.WriteLine(string.Format("Starting {0}", fullPath));

        try
        {
            process.StartInfo = startInfo;
            process.Start();
        }
        catch (Exception exception)
        {
            Console.WriteLine(string.Format("{0} failed to start.\n", fullPath));
            Console.WriteLine(exception.ToString());
            // Pauses ten seconds before Main returns.
            Thread.Sleep(10000);
        }
    }

    private static string QuoteArgument(string argument)
    {
        if (argument == null)
        {
            return string.Empty;
        }
        // A non-empty argument with no space, tab or quote passes through bare, while the empty
        // string becomes "".
        if (argument.Length > 0 && argument.IndexOfAny(new[] { ' ', '\t', '"' }) < 0)
        {
            return argument;
        }
        string escaped = argument.Replace("\"", "\\\"");
        // Doubling a trailing backslash stops it escaping the closing quote, so C:\a b\ becomes
        // "C:\a b\\".
        if (escaped.EndsWith("\\"))
        {
            escaped += "\\";
        }
        return "\"" + escaped + "\"";
    }

    public VersionedLauncher()
    {
    }
}
