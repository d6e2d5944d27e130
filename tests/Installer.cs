using System;
using System.Diagnostics;
using System.IO;

// Before any test runs: this checkout's own HKLM (bin/registry, unless MONO_REGISTRY_PATH is set), seeded by the
// installer stand-in stubs/installer/seed-registry.sh, and its own folder for the native configuration library's locks,
// tables and queue (bin/cfutil32), so a program running elsewhere on this machine doesn't meet ours. Programs the
// tests start inherit both variables.
internal static class Installer
{
    internal static readonly string Root = Path.GetDirectoryName(Path.GetDirectoryName(typeof(Installer).Assembly.Location));

    [System.Runtime.CompilerServices.ModuleInitializer]
    internal static void Seed()
    {
        if (Environment.GetEnvironmentVariable("MONO_REGISTRY_PATH") == null)
            Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", Path.Combine(Root, "bin", "registry"));
        if (Environment.GetEnvironmentVariable("CFUTIL32_DIR") == null)
            Environment.SetEnvironmentVariable("CFUTIL32_DIR", Path.Combine(Root, "bin", "cfutil32"));
        using (Process seed = Process.Start(new ProcessStartInfo("bash", "stubs/installer/seed-registry.sh") { WorkingDirectory = Root, UseShellExecute = false }))
            seed.WaitForExit();
    }
}

namespace System.Runtime.CompilerServices
{
    [AttributeUsage(AttributeTargets.Method)]
    internal sealed class ModuleInitializerAttribute : Attribute { }
}
