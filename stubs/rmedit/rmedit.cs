// Stand-in for the VXI resource manager editor rmedit.exe: there is no VXI mainframe to edit here, so it
// prints the interface it was started for (its arguments) and exits.
using System;

static class Program
{
    static int Main(string[] args)
    {
        Console.WriteLine("rmedit " + string.Join(" ", args));
        return 0;
    }
}
