// Stand-in for siclland.exe, the LAN (remote IO) server the IO Libraries service (part 015) starts: prints its
// arguments and runs until the service signals the kill event (IOServiceControllerInterface.LanServerKillEventName).
using System;
using System.Runtime.InteropServices;

static class Program
{
    [DllImport("kernel32.dll")]
    static extern int CreateEvent(IntPtr attributes, int manualReset, int initialState, string name);
    [DllImport("kernel32.dll")]
    static extern int WaitForSingleObject(int handle, int milliseconds);

    static void Main(string[] args)
    {
        Console.WriteLine("siclland " + string.Join(" ", args));
        int kill = CreateEvent(IntPtr.Zero, 1, 0, @"Global\__Agilent_IOLibs_LanServer_20070223_kill");
        WaitForSingleObject(kill, -1);
        Console.WriteLine("siclland: kill event signaled");
    }
}
