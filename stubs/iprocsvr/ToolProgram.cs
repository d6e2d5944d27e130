// Stand-in for the programs the main program's View and Tools menus start that no part holds:
// the IO control (bin\iprocsvr.exe: -s0/-s1 hide/show, -e/-h/-r the VXI resource manager),
// Interactive LXI (InteractiveLXI.exe), the VISA find programs (agvisa\viFind32.exe,
// agvisa\viFind64.exe) and the message viewer (bin\ilog.exe). The same program is copied under
// each name; it prints the name it was started under and its arguments, one a line.
using System;
using System.IO;
using System.Reflection;

internal static class ToolProgram
{
    private static void Main(string[] args)
    {
        Console.WriteLine(Path.GetFileName(Assembly.GetEntryAssembly().Location));
        foreach (string arg in args)
        {
            Console.WriteLine(arg);
        }
    }
}
