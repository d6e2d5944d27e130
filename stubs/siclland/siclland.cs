// Stand-in for siclland.exe, the LAN (remote IO) server the IO Libraries service (part 015) starts: prints its
// arguments and runs until the service signals the kill event (IOServiceControllerInterface.LanServerKillEventName),
// through the kernel32 stand-in (stubs/kernel32), named here as its file: the service starts this program as
// bin\siclland.exe, a path under which Mono finds no .config beside it.
using System;
using System.Runtime.InteropServices;

static class Program
{
    [DllImport("libkernel32.so")]
    static extern int CreateEvent(IntPtr attributes, int manualReset, int initialState, string name);
    [DllImport("libkernel32.so")]
    static extern int WaitForSingleObject(int handle, int milliseconds);

    static void Main(string[] args)
    {
        Console.WriteLine("siclland " + string.Join(" ", args));
        int kill = CreateEvent(IntPtr.Zero, 1, 0, @"Global\__Agilent_IOLibs_LanServer_20070223_kill");
        WaitForSingleObject(kill, -1);
        Console.WriteLine("siclland: kill event signaled");
    }
}
