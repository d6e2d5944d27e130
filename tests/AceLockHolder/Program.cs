using System;
using Agilent.TMFramework.Connectivity;

// Asks for the start lock as the main program does, says whether it got it, and exits (which frees it).
static class Program
{
    static void Main()
    {
        Console.WriteLine(IocUtility.AceLock(true) ? "taken" : "refused");
    }
}
