// Stand-in for the VISA assistant program (vaVista\va.exe, vaXP2K\va.exe) that the launcher of part 033 starts:
// prints the arguments it received, one a line.
using System;

internal static class VisaAssistant
{
    private static void Main(string[] args)
    {
        foreach (string arg in args)
        {
            Console.WriteLine(arg);
        }
    }
}
