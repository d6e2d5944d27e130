using System;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;

// Runs the static method <type> <method> of Tests.dll (beside this program) and exits 0 when it returns,
// 1 with the failure on stderr when it throws. It ends through _exit, not Mono's shutdown: on a loaded machine that
// shutdown now and then waited for ever on the runtime's own idle threads (seen with gdb, no thread of the program
// left), after the method had already run. Nothing the method checks depends on what that shutdown does.
static class Program
{
    [DllImport("libc")]
    private static extern void _exit(int status);

    [STAThread]
    static int Main(string[] args)
    {
        int rc = Run(args);
        Console.Out.Flush();
        Console.Error.Flush();
        _exit(rc);
        return rc;
    }

    private static int Run(string[] args)
    {
        Assembly tests = Assembly.LoadFrom(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Tests.dll"));
        try
        {
            tests.GetType(args[0], true).GetMethod(args[1], BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic).Invoke(null, null);
            return 0;
        }
        catch (TargetInvocationException e)
        {
            Console.Error.WriteLine(e.InnerException);
            return 1;
        }
    }
}
