using System;
using System.Diagnostics;
using System.IO;
using System.IO.Pipes;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using Agilent.TMFramework.Connectivity;
using Xunit;

// The IO Libraries service (part 015, ElviZa) and the NKO server it starts (part 016), on the kernel object
// stand-in (stubs/kernel32) in folders of the tests' own. The pipe is the fixed NKO pipe in /tmp, so these run
// alone.
[CollectionDefinition("Service", DisableParallelization = true)]
public class ServiceCollection { }

internal static class Service
{
    internal static readonly string Bin = Path.Combine(Installer.Root, "bin");

    /// <summary>A folder of kernel objects for each class: the service run in this process keeps some open.</summary>
    internal static void UseTestObjects(string folder)
    {
        Environment.SetEnvironmentVariable("KERNEL32_OBJECTS_DIR", Path.Combine(Path.GetTempPath(), folder));
        Environment.SetEnvironmentVariable("MONO_IOMAP", "all");
    }

    /// <summary>Opens the named event within the timeout, or gives 0.</summary>
    internal static int OpenEvent(string name, int milliseconds)
    {
        var watch = Stopwatch.StartNew();
        int handle;
        while ((handle = GlobalObjectsNative.OpenEvent(GlobalObjectsNative.EVENT_ALL_ACCESS, false, name)) == 0
            && watch.ElapsedMilliseconds < milliseconds)
            Thread.Sleep(200);
        return handle;
    }

    /// <summary>The running processes with an argument for each word: the word, or a path to a file of that name.</summary>
    internal static int[] Processes(params string[] words)
    {
        return Directory.GetDirectories("/proc").Select(Path.GetFileName).Where(d => d.All(char.IsDigit))
            .Where(pid => Running(pid) && words.All(word => Read(pid, "cmdline").Split('\0')
                .Any(arg => arg == word || arg.EndsWith("/" + word) || arg.EndsWith("\\" + word))))
            .Select(int.Parse).ToArray();
    }

    private static string Read(string pid, string file)
    {
        try { return File.ReadAllText("/proc/" + pid + "/" + file); }
        catch (IOException) { return string.Empty; }
        catch (UnauthorizedAccessException) { return string.Empty; }
    }

    private static bool Running(string pid)
    {
        string stat = Read(pid, "stat");
        return stat.Length > 0 && !stat.Contains(") Z ");
    }

    internal static bool Exited(int pid, int milliseconds)
    {
        var watch = Stopwatch.StartNew();
        while (Running(pid.ToString()) && watch.ElapsedMilliseconds < milliseconds)
            Thread.Sleep(100);
        return !Running(pid.ToString());
    }

    internal static void Kill(int pid)
    {
        try { Process.GetProcessById(pid).Kill(); }
        catch (ArgumentException) { }
        catch (InvalidOperationException) { }
    }
}

/// <summary>The service as `mono-service` starts it (README), stopped with SIGTERM at the end.</summary>
public sealed class MonoServiceFixture : IDisposable
{
    internal readonly DateTime Started = DateTime.Now;
    internal readonly string EventLog = Path.Combine(Path.GetTempPath(), "elviza-tests-eventlog");
    internal readonly Process Host;
    internal readonly int ReadyForIO;

    public MonoServiceFixture()
    {
        Service.UseTestObjects("kernel32-objects-mono-service");
        if (Directory.Exists(EventLog))
            Directory.Delete(EventLog, true);
        var info = new ProcessStartInfo("mono-service",
            "--no-daemon -l:" + Path.Combine(Path.GetTempPath(), "elviza-tests.lock") + " bin/ElviZa.exe")
            { WorkingDirectory = Installer.Root, UseShellExecute = false };
        info.EnvironmentVariables["MONO_EVENTLOG_TYPE"] = "local:" + EventLog;
        Host = Process.Start(info);
        ReadyForIO = Service.OpenEvent(IOServiceControllerInterface.ReadyForIOEventName, 60000);
        if (ReadyForIO != 0)
            GlobalObjectsNative.WaitForSingleObject(ReadyForIO, 60000);
    }

    public void Dispose()
    {
        int[] nko = Service.Processes("AgilentNkoServer.exe", Host.Id.ToString());
        if (ReadyForIO != 0)
            GlobalObjectsNative.CloseHandle(ReadyForIO);
        using (Process kill = Process.Start("kill", Host.Id.ToString()))
            kill.WaitForExit();
        if (!Host.WaitForExit(10000))
            Host.Kill();
        foreach (int pid in nko)
            if (!Service.Exited(pid, 10000))
                Service.Kill(pid);
    }
}

[Collection("Service")]
public class MonoServiceTests : IClassFixture<MonoServiceFixture>
{
    private readonly MonoServiceFixture _service;

    public MonoServiceTests(MonoServiceFixture service)
    {
        _service = service;
        Service.UseTestObjects("kernel32-objects-mono-service");
    }

    [Fact]
    public void MonoService_StartsTheNkoServer_WhichSignalsRunningAndLogs_AndTheServiceReportsReady()
    {
        Assert.NotEqual(0, _service.ReadyForIO);
        Assert.Equal(GlobalObjectsNative.WAIT_OBJECT_0, GlobalObjectsNative.WaitForSingleObject(_service.ReadyForIO, 0));

        int running = Service.OpenEvent(IOServiceControllerInterface.NkoServerRunningEventName, 0);
        Assert.NotEqual(0, running);
        Assert.Equal(GlobalObjectsNative.WAIT_OBJECT_0, GlobalObjectsNative.WaitForSingleObject(running, 0));
        GlobalObjectsNative.CloseHandle(running);
        Assert.Single(Service.Processes("AgilentNkoServer.exe", _service.Host.Id.ToString()));

        // Mono names the common application data folder of the NKO server after its Main class's namespace.
        string logs = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "Agilent", "Connectivity");
        foreach (string log in new[] { "Nko.log", "NkoPipe.log" })
            Assert.True(File.GetLastWriteTime(Path.Combine(logs, log)) >= _service.Started.AddSeconds(-1), log);
        string events = string.Join("\n", Directory.GetFiles(Path.Combine(_service.EventLog, "AgilentIOLibraries"), "*.log")
            .Select(File.ReadAllText));
        Assert.Contains("ReadyForIOEvent has been signaled", events);
    }

    [Fact]
    public void SharedMemory_HoldsTheExpiryStateTheServiceWrote()
    {
        int mapping = GlobalObjectsNative.OpenFileMapping(GlobalObjectsNative.FILE_MAP_READ, false,
            IOServiceControllerInterface.ServiceSharedMemoryInfoName);
        Assert.NotEqual(0, mapping);
        int view = GlobalObjectsNative.MapViewOfFile(mapping, GlobalObjectsNative.FILE_MAP_READ, 0, 0, 0);
        try
        {
            var memory = (IOServiceControllerInterface.ServiceSharedMemoryStruct)Marshal.PtrToStructure(
                new IntPtr(view), typeof(IOServiceControllerInterface.ServiceSharedMemoryStruct));
            Assert.Equal(IOServiceControllerInterface.ServiceSharedMemoryStructSize, memory.size);
            Assert.Equal(TimeBomb.TimeBombEnabled, memory.expirationEnabled);
            Assert.Equal(TimeBomb.HasExpired, memory.hasExpired);
            Assert.Equal(TimeBomb.HasExpired || TimeBomb.InWarningPeriod, memory.displayMessage);
            Assert.StartsWith("Agilent IO Libraries", memory.message);
        }
        finally
        {
            GlobalObjectsNative.UnmapViewOfFile(view);
            GlobalObjectsNative.CloseHandle(mapping);
        }
    }

    [Fact]
    public void PipeRequest_CreatesANamedEventAnotherProcessOpens_UntilTheClientProcessExits()
    {
        string name = @"Global\__ServiceTestsClientEvent";
        using (Process client = Process.Start(new ProcessStartInfo("sleep", "60") { UseShellExecute = false }))
        {
            try
            {
                string reply = CreateEvent(client.Id, name);
                Assert.EndsWith(",0", reply);
                Assert.NotEqual("0,0", reply);

                int opened = Service.OpenEvent(name, 0);
                Assert.NotEqual(0, opened);
                Assert.Equal(GlobalObjectsNative.WAIT_OBJECT_0, GlobalObjectsNative.WaitForSingleObject(opened, 0));
                GlobalObjectsNative.CloseHandle(opened);
            }
            finally
            {
                client.Kill();
                client.WaitForExit();
            }
            Assert.True(EventGoes(name));
        }
    }

    [Fact]
    public void PipeRequest_ForAClientThatHasAlreadyExited_LeavesNoEvent()
    {
        string name = @"Global\__ServiceTestsExitedClientEvent";
        int pid;
        using (Process client = Process.Start(new ProcessStartInfo("true") { UseShellExecute = false }))
        {
            client.WaitForExit();
            pid = client.Id;
        }
        Assert.NotEqual("0,0", CreateEvent(pid, name));
        Assert.True(EventGoes(name));
    }

    /// <summary>Asks the NKO server, over its pipe, to create a named event for the process; gives its reply.</summary>
    private static string CreateEvent(int pid, string name)
    {
        using (var pipe = new NamedPipeClientStream(".", IOServiceControllerInterface.NkoPipeName, PipeDirection.InOut))
        {
            pipe.Connect(5000);
            byte[] request = Encoding.UTF8.GetBytes(string.Format(
                "<CreateEvent procid=\"{0}\" lpName=\"{1}\" bManualReset=\"1\" bInitialState=\"1\"/>", pid, name));
            pipe.Write(BitConverter.GetBytes((uint)request.Length), 0, 4);
            pipe.Write(request, 0, request.Length);
            byte[] header = new byte[4];
            Assert.Equal(4, pipe.Read(header, 0, 4));
            byte[] answer = new byte[BitConverter.ToUInt32(header, 0)];
            Assert.Equal(answer.Length, pipe.Read(answer, 0, answer.Length));
            return Encoding.UTF8.GetString(answer);
        }
    }

    /// <summary>Whether the named event ceases to exist within 10 s.</summary>
    private static bool EventGoes(string name)
    {
        var watch = Stopwatch.StartNew();
        int handle;
        while ((handle = Service.OpenEvent(name, 0)) != 0 && watch.ElapsedMilliseconds < 10000)
        {
            GlobalObjectsNative.CloseHandle(handle);
            Thread.Sleep(200);
        }
        return handle == 0;
    }
}

/// <summary>The service's own handler, run in this process: mono-service passes no custom commands.</summary>
public class ServiceHost : ElviZa
{
    public void Start() { OnStart(new string[0]); }
    public void Stop() { OnStop(); }
    public void Command(IOServiceControllerInterface.Command command) { OnCustomCommand((int)command); }
}

[Collection("Service")]
public class ServiceTests
{
    public ServiceTests()
    {
        Service.UseTestObjects("kernel32-objects-service-host");
    }

    [Fact]
    public void NkoServer_ExitsWhenItsLauncherExits()
    {
        using (Process launcher = Process.Start(new ProcessStartInfo("sleep", "60") { UseShellExecute = false }))
        using (Process nko = Process.Start(new ProcessStartInfo("mono", "AgilentNkoServer.exe " + launcher.Id)
            { WorkingDirectory = Service.Bin, UseShellExecute = false }))
        {
            try
            {
                int running = Service.OpenEvent(IOServiceControllerInterface.NkoServerRunningEventName, 30000);
                Assert.NotEqual(0, running);
                GlobalObjectsNative.CloseHandle(running);
                Assert.False(nko.HasExited);
                launcher.Kill();
                Assert.True(nko.WaitForExit(10000));
            }
            finally
            {
                if (!launcher.HasExited)
                    launcher.Kill();
                if (!nko.HasExited)
                    nko.Kill();
            }
        }
    }

    /// <summary>What 009's IOServiceController.ExecuteCustomCommand does, with the command handed to the handler.</summary>
    private static bool Execute(ServiceHost service, IOServiceControllerInterface.Command command)
    {
        int completed = GlobalObjectsNative.OpenEvent(GlobalObjectsNative.EVENT_MODIFY_STATE | GlobalObjectsNative.SYNCHRONIZE,
            false, IOServiceControllerInterface.CommandCompletedEventName);
        int successful = GlobalObjectsNative.OpenEvent(GlobalObjectsNative.EVENT_MODIFY_STATE | GlobalObjectsNative.SYNCHRONIZE,
            false, IOServiceControllerInterface.CommandSuccessfulEventName);
        int mutex = GlobalObjectsNative.OpenMutex(GlobalObjectsNative.MUTEX_MODIFY_STATE | GlobalObjectsNative.SYNCHRONIZE,
            false, IOServiceControllerInterface.CommandMutexName);
        bool itTakes = false;
        if (GlobalObjectsNative.WaitForSingleObject(mutex, 10000) == GlobalObjectsNative.WAIT_OBJECT_0)
        {
            GlobalObjectsNative.ResetEvent(completed);
            service.Command(command);
            itTakes = GlobalObjectsNative.WaitForSingleObject(completed, 10000) == GlobalObjectsNative.WAIT_OBJECT_0
                && GlobalObjectsNative.WaitForSingleObject(successful, 0) == GlobalObjectsNative.WAIT_OBJECT_0;
            GlobalObjectsNative.ReleaseMutex(mutex);
        }
        GlobalObjectsNative.CloseHandle(completed);
        GlobalObjectsNative.CloseHandle(successful);
        GlobalObjectsNative.CloseHandle(mutex);
        return itTakes;
    }

    [Fact]
    public void CustomCommands_StartAndStopTheLanServer_AndSignalSuccess()
    {
        string self = Process.GetCurrentProcess().Id.ToString();
        var service = new ServiceHost();
        try
        {
            service.Start();
            int ready = Service.OpenEvent(IOServiceControllerInterface.ReadyForIOEventName, 60000);
            Assert.Equal(GlobalObjectsNative.WAIT_OBJECT_0, GlobalObjectsNative.WaitForSingleObject(ready, 60000));
            GlobalObjectsNative.CloseHandle(ready);

            Assert.True(Execute(service, IOServiceControllerInterface.Command.StartRemoteIOServer));
            int[] lanServer = Service.Processes("siclland.exe");
            Assert.Single(lanServer);

            Assert.True(Execute(service, IOServiceControllerInterface.Command.StopRemoteIOServer));
            Assert.True(Service.Exited(lanServer[0], 10000));
        }
        finally
        {
            service.Stop();
            foreach (int pid in Service.Processes("AgilentNkoServer.exe", self).Concat(Service.Processes("siclland.exe")))
                Service.Kill(pid);
        }
    }
}
