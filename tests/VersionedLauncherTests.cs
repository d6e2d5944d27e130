using System.Diagnostics;
using System.IO;
using Agilent.TMFramework.Connectivity;
using Xunit;

public class VersionedLauncherTests
{
    [Fact]
    public void LauncherStartsTheAssistantWithItsArgumentsIntact()
    {
        // The launcher is the program IoPaths.VisaAssistant names; started from another folder.
        ProcessStartInfo start = new ProcessStartInfo("mono", "\"" + IoPaths.VisaAssistant.Replace('\\', '/') + "\" one \"two three\"")
        {
            WorkingDirectory = Path.GetTempPath(),
            UseShellExecute = false,
            RedirectStandardOutput = true,
        };
        using (Process launcher = Process.Start(start))
        {
            string output = launcher.StandardOutput.ReadToEnd();
            Assert.True(launcher.WaitForExit(20000));
            Assert.Contains("\none\ntwo three\n", output.Replace("\r", ""));
        }
    }
}
