using System;
using System.IO;
using System.Reflection;

// Runs the static method <type> <method> of Tests.dll (beside this program) and exits 0 when it returns,
// 1 with the failure on stderr when it throws.
static class Program
{
    [STAThread]
    static int Main(string[] args)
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
