// Stand-in for iproc488.exe, the GPIB helper program the IO Libraries service (part 015) starts with its own process id:
// prints its arguments and runs until that process exits.
using System;
using System.Diagnostics;
using System.Threading;

static class Program
{
    static void Main(string[] args)
    {
        Console.WriteLine("iproc488 " + string.Join(" ", args));
        int launcher;
        if (args.Length > 0 && int.TryParse(args[0], out launcher))
        {
            try
            {
                // Mono's WaitForExit returns at once on a process that is not a child, so this polls.
                Process process = Process.GetProcessById(launcher);
                while (!process.HasExited)
                    Thread.Sleep(500);
            }
            catch (ArgumentException) { }
        }
    }
}
