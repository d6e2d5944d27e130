///
//  IORemoteClient.cs
//  Functionality: 
//      To provide remote client access to the Agilent IO Libraries. Each instance of the class creates a remote
//      server process (AgilentIOServer.exe) and initializes communications with this process. Function calls may then be made to the server via 
//      basic (VXIpnp) Library calls remotely over IPC.
///

using System;
using System.Text;
using System.Diagnostics;
using System.Threading;

namespace Agilent.TMFramework.Connectivity
{
  /// <summary>
  /// Manages the creation of a unique AgIOServerInterface instance and
  /// its associated local (remote client) instance count/reference
  /// </summary>
  public class IORemoteClient : IDisposable
  {
    /// <summary>
    /// Wrappers return these codes when the remote call throws or, for SICL, when the session id is
    /// 0. They are never produced by the server itself here.
    /// </summary>
    private const int SiclError = 128;
    private const int ViErrorSystemError = -1073807360;

    /// <summary>
    /// VISA attributes of VXI instruments that callers read through ViGetAttribute.
    /// </summary>
    public enum VisaAttribs
    {
      VI_ATTR_MANF_ID = 0x3FFF00D9,
      VI_ATTR_MODEL_CODE = 0x3FFF00DF,
      VI_ATTR_SLOT = 0x3FFF00E8,
      VI_ATTR_DEV_CLASS = 0x3FFF006C,
    }

    private System.Diagnostics.Process mServer = null;
    private string mPortName;
    private AgilentIOServerInterface mIORemoteClient = null;
    private bool mDisposed = false;
    private bool mDisposing = false;
    private static int msRemoteServerNumber = 0;   // global number used to make the port specifier unique.
    private static object msRemoteServerNumberLock = new object();
    /// <summary>
    /// Guards only Activator.GetObject. Calls made through the proxy are not serialized by this
    /// class.
    /// </summary>
    private static object msRemoteGetObjectLock = new object();

    // Singleton instance
    private static IORemoteClient m_remoteClient = null;
    /// <summary>
    /// Singleton pattern, gets class-wide instance of IORemoteClient
    /// </summary>
    public static IORemoteClient RemoteClient
    {
      get
      {
        // A failed creation leaves m_remoteClient null, so every later access tries again to start
        // a server and logs again if that fails.
        if (m_remoteClient == null)
        {
          // The shared instance always starts in normal mode with the default server build for
          // this process's bitness.
          m_remoteClient = IORemoteClient.CreateInstance(false);
          if (m_remoteClient == null)
          {
            IoLog.Error("Unable to create remote client.", "IocElement");
          }
        }
        // May return null when the server could not be started.
        return m_remoteClient;
      }
      set
      {
        if (value != null)
        {
          // Only null is accepted, so the shared instance is always created by the getter and
          // never replaced from outside.
          throw new Exception("IocElement.RemoteClient can only be set to 'null'");
        }
        if (m_remoteClient != null)
        {
          // Disposing kills the shared server. The next get then starts a fresh server on a new
          // port number.
          m_remoteClient.Dispose();
          m_remoteClient = null;
        }  
      }
    }

    /// Constructor
    private IORemoteClient()
    {
      // NOTE: This constructor deliberately leaves the mIORemoteClient value set to null.
    }

    /// Destructor
    ~IORemoteClient()
    {
      Dispose(false);
    }

    /// To manually perform garbage collection on an object
    public void Dispose()
    {
      Dispose(true);
      // The server is already stopped here, so the finalizer would only repeat a no-op.
      GC.SuppressFinalize(this);
    }

    private void Dispose(bool disposing)
    {
      // Only the first Dispose or finalization stops the server.
      if (!this.mDisposed)
      {
        if (disposing)
        {
          // Only an explicit Dispose() sets mDisposing, so wrapper errors raised during
          // finalization are still logged.
          this.mDisposing = true;
        }
        // Both the Dispose and finalizer paths kill the server process, so a client that is never
        // disposed still ends its server when it is collected.
        this.StopRemoteServer();
      }
      // mDisposed is set even when already true, so a second Dispose or the finalizer after
      // Dispose does nothing.
      this.mDisposed = true;
    }

    /// <summary>
    /// To create an instance of Remote Client
    /// </summary>
    /// <returns></returns>
    public static IORemoteClient CreateInstance()
    {
        // Equivalent to CreateInstance(false, false): normal mode with the default server build.
        return CreateInstance(false);
    }

    /// <summary>
    /// To create an instance of Remote Client
    /// </summary>
    /// <param name="testMode"></param>
    /// <returns></returns>
    public static IORemoteClient CreateInstance(bool testMode)
    {
        return CreateInstance(testMode, false);
    }

    /// <summary>
    /// To create an instance of Remote Client
    /// </summary>
    /// <param name="testMode"></param>
    /// <param name="start32bit">if true, starts 32-bit server on 64-bit machines</param>
    /// <returns></returns>
    public static IORemoteClient CreateInstance(bool testMode, bool start32bit)
    {
      IORemoteClient client = new IORemoteClient();
      client.InitializeRemoteServer(testMode, start32bit);
      if (client.RemoteLibraryObject == null)
      {
        // A null RemoteLibraryObject means the server did not start or no proxy was obtained. In
        // both cases InitializeRemoteServer has already stopped the server, so nothing needs to be
        // cleaned up here.
        client = null;
      }
      else
      {
        // Initialize the remote IO Server.
        int maxTries = 200;
        // At most 200 Ready() calls with 100 ms sleeps between them: about the 20 s that the start
        // allows the server to become idle, for a server that WaitForInputIdle could not wait for.
        for (int attempt = 1; attempt <= maxTries; attempt++)
        {
          try
          {
            // Ready() is the first real round trip to the server. Any channel or connection
            // failure surfaces here as an exception.
            client.RemoteLibraryObject.Ready();
            if (attempt>1)
            {
              IoLog.Message(string.Format("{0} succeeded on try {1} of {2}", client.PortName, attempt, maxTries), "IORemoteClient.CreateInstance");
            }
            break;
          }
          catch (Exception exc)
          {
            if (attempt < maxTries)
            {
              IoLog.Message(string.Format("{0} failed on try {1} of {2}", client.PortName, attempt, maxTries), "IORemoteClient.CreateInstance");
              // if this is not the last try, wait a little while and try again
              Thread.Sleep(100);
            }
            else
            {
              IoLog.Message(string.Format("{0} failed on try {1} of {2}", client.PortName, attempt, maxTries), "IORemoteClient.CreateInstance");
              IoLog.Error(exc.ToString(), string.Empty);
              // Kill the server before dropping the client so a failed creation does not leave the
              // server process running.
              client.StopRemoteServer();
              client = null;
            }
          }
        }
      }
      // Returns null on any startup failure, never a partly initialized client. Callers must check
      // for null.
      return client;
    }

    /// <summary>
    /// The remote IO library interface
    /// </summary>
    public AgilentIOServerInterface RemoteLibraryObject
    {
      // Non-null for any client returned by CreateInstance. It is not cleared by Dispose.
      get { return this.mIORemoteClient;}
    }

    /// <summary>
    /// To get the port name
    /// </summary>
    public string PortName
    {
      get { return this.mPortName; }
    }

    /// ---- Private functions ---- ///

    // Start the IO server and get a handle to its remote class.
    private bool InitializeRemoteServer(bool testMode, bool start32bit)
    {
      bool result = false;
      // Stops any server left from a previous start so a client never owns two server processes.
      if (mServer != null)
      {
        StopRemoteServer();
        mServer = null;
      }
      int remoteServerNumber;
      // The counter is shared by all instances, so the increment is locked to give concurrent
      // creations distinct numbers.
      lock (msRemoteServerNumberLock)
      {
        remoteServerNumber = msRemoteServerNumber++;
      }
      // Combining the process id with a per-process counter keeps ports distinct across processes
      // and across instances in one process. For example, process 4321 creating its first and
      // second clients gets base + "4321_0" and base + "4321_1".
      mPortName = AgilentIOServerInterface.ipcPortNameBase + Process.GetCurrentProcess().Id + "_" + remoteServerNumber;
      StartRemoteServer(mPortName, testMode, start32bit);
      if (mServer != null)
      {
        // Proxy creation is serialized across all instances by a separate lock from the counter
        // lock.
        lock (msRemoteGetObjectLock)
        {
          // In .NET Remoting, Activator.GetObject only builds a proxy for the URL and does not
          // contact the server. A server that is not yet listening is detected later, at the first
          // real call, which is why CreateInstance retries Ready().
          mIORemoteClient = (AgilentIOServerInterface)Activator.GetObject(
                        typeof(AgilentIOServerInterface),
                        @"ipc://" + mPortName + "/" + AgilentIOServerInterface.ipcURIName);
        }
        if (mIORemoteClient != null)
        {
          result = true;
        }
        else
        {
          // Without a proxy the started server is unusable, so it is killed rather than left
          // running.
          StopRemoteServer();
          mServer = null;
        }
      }
      return result;
    }

    // Start the IO remote server process.
    private void StartRemoteServer(string portName, bool testMode, bool start32bit)
    {
      bool started = false;
      // IntPtr.Size reports the bitness of this client process, not of Windows. A 32-bit client on
      // 64-bit Windows therefore also ignores start32bit and launches the default server.
      if (IntPtr.Size == 4)
      { // disallow starting the the 32-bit version on 32-bit machines
        start32bit = false;
      }
      try
      {
        // mServer is assigned before Start so StopRemoteServer can still reach the Process object
        // if starting fails.
        mServer = new Process();
        ProcessStartInfo startInfo = new ProcessStartInfo();
        if (start32bit)
        {
          // Relative paths are resolved at launch against the working directory of the start, not
          // the folder of this assembly.
          startInfo.FileName = "32-bit\\AgilentIOServer32.exe";
        }
        else
        {
          startInfo.FileName = "AgilentIOServer.exe";
        }
        // The server receives the client's process id, the port name and the test flag as text.
        // For example: "4321 <port> False", where bool.ToString() gives "True" or "False".
        startInfo.Arguments = Process.GetCurrentProcess().Id + " " + portName + " " + testMode.ToString();
        mServer.StartInfo = startInfo;
        mServer.Start();
        // Waits up to 20000 ms (20 s) for the server to reach an idle message loop. It returns
        // false on timeout (under Mono at once); a server still running then counts as started
        // and CreateInstance waits for it through its Ready() calls. It throws if the process has
        // no graphical message loop, and in that case the catch below logs it and started stays
        // false, so the server must run a message loop to be accepted.
        started = mServer.WaitForInputIdle(20000) || !mServer.HasExited;
        mServer.Refresh();
        bool responding = mServer.Responding;
        // Adds a fixed one-second delay after the idle check, even on success, before the caller
        // connects to the port. Together with the wait above, startup can take up to about 21 s.
        Thread.Sleep(1000);
      }
      catch (Exception exc)
      {
        IoLog.Error(exc.ToString(), "IORemoteClient.StartRemoteServer exception");
      }
      // Covers both a server that exited before it became idle and any exception from Start, so
      // such a server is killed and mServer is null on return.
      if (!started)
      {
        StopRemoteServer();
      }
    }

    // Stop the IO Server.
    private void StopRemoteServer()
    {
      if (mServer != null)
      {
        try
        {
          // Refresh discards cached process information so HasExited reflects the current state.
          mServer.Refresh();
          if (!mServer.HasExited)
          {
            // Exceptions are swallowed. For example, the process may exit between the check and
            // Kill, or the Process object may never have been started, which makes HasExited
            // throw.
            mServer.Kill();
          }
        }
        catch
        {
        }
      }
      // mServer is always null afterward, so calling this again has no effect.
      mServer = null;
    }

    private delegate int SiclOpenDelegate(string siclAddress);

    /// <summary>
    /// Sicl open with timeout.
    /// </summary>
    /// <param name="siclAddress"></param>
    /// <param name="timeout">raise an error if the call does not return in this ammount of time</param>
    /// <param name="hasCompleted">returns true if the call finished before the error was raised</param>
    /// <returns></returns>
    public int SiclOpen(string siclAddress, TimeSpan timeout, out bool hasCompleted)
    {
      int id = 0;
      hasCompleted = false;
      // The delegate is bound to the single-argument overload. That overload catches and logs
      // every exception and returns 0, so EndInvoke below yields 0 rather than rethrowing a remote
      // failure.
      SiclOpenDelegate callSicl = new SiclOpenDelegate(SiclOpen);
      // The open runs on a thread-pool thread so the caller can stop waiting without blocking on a
      // hung remote call.
      IAsyncResult ar = callSicl.BeginInvoke(siclAddress, null, null);
      // The boolean returned by WaitOne is ignored; IsCompleted is read instead to decide whether
      // a result exists.
      ar.AsyncWaitHandle.WaitOne(timeout ,false /* false=allow results to be returned later*/);
      // If the wait timed out, the background call keeps running, and this method returns 0 with
      // hasCompleted false without waiting for it. A call that finishes just after the timeout can
      // still read as completed here.
      hasCompleted = ar.IsCompleted;
      if (hasCompleted)
      {
        id = callSicl.EndInvoke(ar);  // when complete get the value from the call
      }
      return id;
    }

    /// <summary>
    /// Open a sicl instance
    /// </summary>
    /// <param name="siclAddress"></param>
    /// <returns></returns>
    public int SiclOpen(string siclAddress)
    {
      // 0 is returned both when the server reports failure and when the remote call throws.
      int sessionId = 0;
      try
      {
        sessionId = this.RemoteLibraryObject.SiclOpen(siclAddress);
      }
      catch (Exception exc)
      {
        // After Dispose() the proxy in mIORemoteClient is still set but its server has been
        // killed. Calls then throw, and this flag keeps those expected failures out of the log.
        // Every wrapper below follows the same pattern.
        if (!this.mDisposing)
        {
          IoLog.Error(exc.ToString(), "IORemoteClient.SiclOpen");
        }
      }
      return sessionId;
    }

    /// <summary>
    /// Close a sicl instance
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    public int SiclClose(int id)
    {
      // An id of 0 means no session, the same value SiclOpen returns on failure. The server is not
      // called and SiclError is returned.
      int result = SiclError;
      try
      {
        // Every SICL wrapper that takes an id skips the remote call when the id is 0. Any ref data
        // argument is then returned unchanged.
        if (id != 0)
        {
          result = this.RemoteLibraryObject.SiclClose(id);
        }
      }
      catch (Exception exc)
      {
        if (!this.mDisposing)
        {
          IoLog.Error(exc.ToString(), "IORemoteClient.SiclClose");
        }
      }
      return result;
    }

    /// <summary>
    /// Set the timeout interval for sicl calls
    /// </summary>
    /// <param name="id"></param>
    /// <param name="timeoutval"></param>
    /// <returns></returns>
    public int SiclItimeout(int id, int timeoutval)
    {
      int result = SiclError;
      try
      {
        if (id != 0)
        {
          result = this.RemoteLibraryObject.SiclItimeout(id, timeoutval);
        }
      }
      catch (Exception exc)
      {
        if (!this.mDisposing)
        {
          IoLog.Error(exc.ToString(), "IORemoteClient.SiclItimeout");
        }
      }
      return result;
    }

    /// <summary>
    /// Sicl io control using Byte
    /// </summary>
    /// <param name="id"></param>
    /// <param name="docmd"></param>
    /// <param name="data"></param>
    /// <returns></returns>
    public int SiclIcmd(int id, int docmd, ref Byte[] data)
    {
      int result = SiclError;
      try
      {
        if (id != 0)
        {
          result = this.RemoteLibraryObject.SiclIcmd(id, docmd, ref data);
        }
      }
      catch (Exception exc)
      {
        if (!this.mDisposing)
        {
          IoLog.Error(exc.ToString(), "IORemoteClient.SiclIcmd");
        }
      }
      return result;
    }

    /// <summary>
    /// Sicl Io control usin Int32
    /// </summary>
    /// <param name="id"></param>
    /// <param name="docmd"></param>
    /// <param name="data"></param>
    /// <returns></returns>
    public int SiclIcmd(int id, int docmd, ref Int32[] data)
    {
      int result = SiclError;
      try
      {
        if (id != 0)
        {
          result = this.RemoteLibraryObject.SiclIcmd(id, docmd, ref data);
        }
      }
      catch (Exception exc)
      {
        if (!this.mDisposing)
        {
          IoLog.Error(exc.ToString(), "IORemoteClient.SiclIcmd");
        }
      }
      return result;
    }

    /// <summary>
    /// Get the sicl error
    /// </summary>
    /// <returns></returns>
    public int SiclIgeterrno()
    {
      int result = SiclError;
      try
      {
        // Unlike the session calls, this has no id and always goes to the server.
        result = this.RemoteLibraryObject.SiclIgeterrno();
      }
      catch (Exception exc)
      {
        if (!this.mDisposing)
        {
          IoLog.Error(exc.ToString(), "IORemoteClient.SiclIgeterrno");
        }
      }
      return result;
    }

    /// <summary>
    /// Get the Sicl error string
    /// </summary>
    /// <param name="errno"></param>
    /// <returns></returns>
    public String SiclIgeterrstr(int errno)
    {
      String result = String.Empty;
      try
      {
        result = this.RemoteLibraryObject.SiclIgeterrstr(errno);
      }
      catch (Exception exc)
      {
        if (!this.mDisposing)
        {
          IoLog.Error(exc.ToString(), "IORemoteClient.SiclIgeterrstr");
        }
      }
      return result;
    }

    /// <summary>
    /// Get the sicl interface type
    /// </summary>
    /// <param name="id"></param>
    /// <param name="pdata"></param>
    /// <returns></returns>
    public int SiclIgetintftype(int id, ref int pdata)
    {
      int result = SiclError;
      try
      {
        if (id != 0)
        {
          result = this.RemoteLibraryObject.SiclIgetintftype(id, ref pdata);
        }
      }
      catch (Exception exc)
      {
        if (!this.mDisposing)
        {
          IoLog.Error(exc.ToString(), "IORemoteClient.SiclIgetintftype");
        }
      }
      return result;
    }

    /// <summary>
    /// Get the Sicl session type
    /// </summary>
    /// <param name="id"></param>
    /// <param name="pdata"></param>
    /// <returns></returns>
    public int SiclIgetsesstype(int id, ref int pdata)
    {
      int result = SiclError;
      try
      {
        if (id != 0)
        {
          result = this.RemoteLibraryObject.SiclIgetsesstype(id, ref pdata);
        }
      }
      catch (Exception exc)
      {
        if (!this.mDisposing)
        {
          IoLog.Error(exc.ToString(), "IORemoteClient.SiclIgetsesstype");
        }
      }
      return result;
    }

    /// <summary>
    /// Get the Gpib bus status
    /// </summary>
    /// <param name="id"></param>
    /// <param name="request"></param>
    /// <param name="result"></param>
    /// <returns></returns>
    public int SiclIgpibbusstatus(int id, int request, ref int result)
    {
      int lresult = SiclError;
      try
      {
        if (id != 0)
        {
          lresult = this.RemoteLibraryObject.SiclIgpibbusstatus(id, request, ref result);
        }
      }
      catch (Exception exc)
      {
        if (!this.mDisposing)
        {
          IoLog.Error(exc.ToString(), "IORemoteClient.SiclIgpibbusstatus");
        }
      }
      return lresult;
    }

    /// <summary>
    /// Get Vxi Mainframe information
    /// </summary>
    /// <param name="id"></param>
    /// <param name="laddr"></param>
    /// <param name="info"></param>
    /// <returns></returns>
    public int SiclIvxirminfo(int id, int laddr, ref Sicl.VxiInfo info)
    {
      int result = SiclError;
      try
      {
        if (id != 0)
        {
          result = this.RemoteLibraryObject.SiclIvxirminfo(id, laddr, ref info);
        }
      }
      catch (Exception exc)
      {
        if (!this.mDisposing)
        {
          IoLog.Error(exc.ToString(), "IORemoteClient.SiclIvxirminfo");
        }
      }
      return result;
    }

    /// <summary>
    /// Wait for vxi
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    public int SiclIvxiwaitnormop(int id)
    {
      int result = SiclError;
      try
      {
        if (id != 0)
        {
          result = this.RemoteLibraryObject.SiclIvxiwaitnormop(id);
        }
      }
      catch (Exception exc)
      {
        if (!this.mDisposing)
        {
          IoLog.Error(exc.ToString(), "IORemoteClient.SiclIvxiwaitnormop");
        }
      }
      return result;
    }

    /// <summary>
    /// Read all the hardware installed
    /// </summary>
    public void Sicl_read_hw_info()
    {
      try
      {
        // No status is returned, so a failure is visible only in the log.
        this.RemoteLibraryObject.Sicl_read_hw_info();
      }
      catch (Exception exc)
      {
        if (!this.mDisposing)
        {
          IoLog.Error(exc.ToString(), "IORemoteClient.Sicl_read_hw_info");
        }
      }
    }

    /// <summary>
    /// GPIB search.
    /// </summary>
    /// <param name="id">controller id</param>
    /// <param name="controllerAddress">The returned address</param>
    /// <returns>True if successful</returns>
    public bool GPIBSearchInitialize(int id, out int controllerAddress)
    {
      bool result = true;
      // Preset so the out value is defined if the remote call throws before assigning it.
      controllerAddress = -1;
      try
      {
        result = this.RemoteLibraryObject.GPIBSearchInitialize(id, out controllerAddress);
      }
      catch (Exception exc)
      {
        if (!this.mDisposing)
        {
          IoLog.Error(exc.ToString(), "IORemoteClient.GPIBSearchInitialize");
        }
      }
      // Only the low five bits are kept, giving 0..31. For example, 0x25 becomes 5, and the preset
      // -1 becomes 31 when the remote call throws.
      controllerAddress = controllerAddress & 0x1F;
      return result;
    }

    /// <summary>
    /// End the gpib search
    /// </summary>
    /// <param name="id"></param>
    public void GPIBSearchUninitialize(int id)
    {
      try
      {
        // No status is returned, so a failure is visible only in the log.
        this.RemoteLibraryObject.GPIBSearchUninitialize(id);
      }
      catch (Exception exc)
      {
        if (!this.mDisposing)
        {
          IoLog.Error(exc.ToString(), "IORemoteClient.GPIBSearchUninitialize");
        }
      }
    }

    /// <summary>
    /// GPIB search the controller using the id and
    /// primary address and seconday address. This
    /// can be used in a loop to check all the
    /// primary and secondary addresses
    /// </summary>
    /// <param name="id">cantroller id</param>
    /// <param name="ctlrPrimAddr">controller address</param>
    /// <param name="primAddr">used a loop index baised off 0 after the bit 0x400 is removed</param>
    /// <param name="secAddr">same loop index</param>
    /// <returns>true if the controller is found</returns>
    public bool GPIBDevFound(int id, int ctlrPrimAddr, int primAddr, int secAddr)
    {
      // false both when no device answers and when the remote call throws, so callers cannot tell
      // the two apart.
      bool result = false;
      try
      {
        result = this.RemoteLibraryObject.GPIBDevFound(id, ctlrPrimAddr, primAddr, secAddr);
      }
      catch (Exception exc)
      {
        if (!this.mDisposing)
        {
          IoLog.Error(exc.ToString(), "IORemoteClient.GPIBDevFound");
        }
      }
      return result;
    }

    /// <summary>
    /// Check to see if the vxi device is found
    /// </summary>
    /// <param name="id"></param>
    /// <param name="logicalAddress"></param>
    /// <returns></returns>
    public bool VXIDevFound(int id, int logicalAddress)
    {
      bool result = false;
      try
      {
        result = this.RemoteLibraryObject.VXIDevFound(id, logicalAddress);
      }
      catch (Exception exc)
      {
        if (!this.mDisposing)
        {
          IoLog.Error(exc.ToString(), "IORemoteClient.VXIDevFound");
        }
      }
      return result;
    }

    /// <summary>
    /// USB device found
    /// </summary>
    /// <param name="id"></param>
    /// <param name="findData"></param>
    /// <returns></returns>
    public int USBFindDevice(int id, ref Byte[] findData)
    {
      // There is no id-0 guard here, unlike the other SICL session calls; the id is passed
      // straight to the server.
      int result = SiclError;
      try
      {
        result = this.RemoteLibraryObject.USBFindDevice(id, ref findData);
      }
      catch (Exception exc)
      {
        if (!this.mDisposing)
        {
          IoLog.Error(exc.ToString(), "IORemoteClient.USBFindDevice");
        }
      }
      return result;
    }

    /// <summary>
    /// Is server present
    /// </summary>
    /// <param name="ipAddressEX"></param>
    /// <param name="protocol"></param>
    /// <param name="timeoutMilliSecs"></param>
    /// <returns></returns>
    public bool IsServerPresent(IPAddressEX ipAddressEX, IPAddressEX.LanProtocolEnum protocol, int timeoutMilliSecs)
    {
      // Returns false both for an absent server and for a failed remote call.
      bool result = false;
      try
      {
        result = this.RemoteLibraryObject.IsServerPresent(ipAddressEX, protocol, timeoutMilliSecs);
      }
      catch (Exception exc)
      {
        if (!this.mDisposing)
        {
          IoLog.Error(exc.ToString(), "IORemoteClient.IsServerPresent");
        }
      }
      return result;
    }

    /// <summary>
    /// Check to see if inst0 exists
    /// </summary>
    /// <param name="ipAddressEX"></param>
    /// <returns></returns>
    public bool IsInst0Present(IPAddressEX ipAddressEX)
    {
      bool result = false;
      try
      {
        result = this.RemoteLibraryObject.IsInst0Present(ipAddressEX);
      }
      catch (Exception exc)
      {
        if (!this.mDisposing)
        {
          IoLog.Error(exc.ToString(), "IORemoteClient.IsInst0Present");
        }
      }
      return result;
    }

    #region VISA

    /// <summary>
    /// Visa open
    /// </summary>
    /// <param name="session">returned session</param>
    /// <returns>Visa result</returns>
    public int ViOpenDefaultRM(out int session)
    {
      int visaStatus = ViErrorSystemError;
      // Preset to VI_NULL so a caller that ignores the status still gets an unusable session value
      // when the call throws.
      session = VisaConstants.VI_NULL;
      try
      {
        // A DllNotFoundException raised in the server arrives here through remoting and is matched
        // by the first catch.
        visaStatus = this.RemoteLibraryObject.ViOpenDefaultRM(out session);
      }
      catch (System.DllNotFoundException exc)
      {
        // treat this error different than a general exception so we can tell the client there was no Visa library
        visaStatus = VisaStatusCode.VI_ERROR_LIBRARY_NFOUND;
        // Only this failure maps to VI_ERROR_LIBRARY_NFOUND. Any other exception leaves the status
        // at ViErrorSystemError.
        if (!this.mDisposing)
        {
          IoLog.Error(exc.ToString(), "IORemoteClient.ViOpenDefaultRM");
        }
      }
      catch (Exception exc)
      {
        if (!this.mDisposing)
        {
          IoLog.Error(exc.ToString(), "IORemoteClient.ViOpenDefaultRM");
        }
      }
      return visaStatus;
    }

    /// <summary>
    /// Visa open
    /// </summary>
    /// <param name="sesn"></param>
    /// <param name="viDesc"></param>
    /// <param name="mode"></param>
    /// <param name="timeout"></param>
    /// <param name="vi"></param>
    /// <returns></returns>
    public int ViOpen(int sesn, string viDesc, int mode, int timeout, out int vi)
    {
      int visaStatus = ViErrorSystemError;
      // Same rule as ViOpenDefaultRM: vi stays VI_NULL unless the server assigns it.
      vi = VisaConstants.VI_NULL;
      try
      {
        visaStatus = this.RemoteLibraryObject.ViOpen(sesn, viDesc, mode, timeout, out vi);
      }
      catch (Exception exc)
      {
        if (!this.mDisposing)
        {
          IoLog.Error(exc.ToString(), "IORemoteClient.ViOpen");
        }
      }
      return visaStatus;
    }

    /// <summary>
    /// Visa close
    /// </summary>
    /// <param name="vi"></param>
    /// <returns></returns>
    public int ViClose(int vi)
    {
      int visaStatus = ViErrorSystemError;
      try
      {
        visaStatus = this.RemoteLibraryObject.ViClose(vi);
      }
      catch (Exception exc)
      {
        if (!this.mDisposing)
        {
          IoLog.Error(exc.ToString(), "IORemoteClient.ViClose");
        }
      }
      return visaStatus;
    }

    /// <summary>
    /// Visa find Rsrc
    /// </summary>
    /// <param name="sesn"></param>
    /// <param name="expr"></param>
    /// <param name="vi"></param>
    /// <param name="retCount"></param>
    /// <param name="desc"></param>
    /// <returns></returns>
    public int ViFindRsrc(int sesn, string expr, out int vi, out int retCount, ref StringBuilder desc)
    {
      int visaStatus = ViErrorSystemError;
      // vi and retCount read 0 when the remote call throws.
      vi = 0;
      retCount = 0;
      try
      {
        // desc is passed by ref so the description filled in by the server comes back across the
        // process boundary. The StringBuilder parameters below work the same way.
        visaStatus = this.RemoteLibraryObject.ViFindRsrc(sesn, expr, out vi, out retCount, ref desc);
      }
      catch (Exception exc)
      {
        if (!this.mDisposing)
        {
          IoLog.Error(exc.ToString(), "IORemoteClient.ViFindRsrc");
        }
      }
      return visaStatus;
    }

    /// <summary>
    /// Visa find next
    /// </summary>
    /// <param name="vi"></param>
    /// <param name="desc"></param>
    /// <returns></returns>
    public int ViFindNext(int vi, ref StringBuilder desc)
    {
      int visaStatus = ViErrorSystemError;
      try
      {
        visaStatus = this.RemoteLibraryObject.ViFindNext(vi, ref desc);
      }
      catch (Exception exc)
      {
        if (!this.mDisposing)
        {
          IoLog.Error(exc.ToString(), "IORemoteClient.ViFindNext");
        }
      }
      return visaStatus;
    }

    /// <summary>
    /// Visa parse resource
    /// </summary>
    /// <param name="sesn"></param>
    /// <param name="desc"></param>
    /// <param name="intfType"></param>
    /// <param name="intfNum"></param>
    /// <param name="rsrcClass"></param>
    /// <param name="expandedUnaliasedName"></param>
    /// <param name="aliasIfExists"></param>
    /// <returns></returns>
    public int ViParseRsrcEx(int sesn, string desc, ref Int16 intfType, ref Int16 intfNum, ref StringBuilder rsrcClass, ref StringBuilder expandedUnaliasedName, ref StringBuilder aliasIfExists)
    {
      int visaStatus = ViErrorSystemError;
      try
      {
        visaStatus = this.RemoteLibraryObject.ViParseRsrcEx(sesn, desc, ref intfType, ref intfNum, ref rsrcClass, ref expandedUnaliasedName, ref aliasIfExists);
      }
      catch (Exception exc)
      {
        if (!this.mDisposing)
        {
          IoLog.Error(exc.ToString(), "IORemoteClient.ViParseRsrcEx");
        }
      }
      return visaStatus;
    }

    /// <summary>
    /// Visa get attribute using byte
    /// </summary>
    /// <param name="vi"></param>
    /// <param name="attrName"></param>
    /// <param name="attrValue"></param>
    /// <returns></returns>
    public int ViGetAttribute(int vi, int attrName, out Byte attrValue)
    {
      int visaStatus = ViErrorSystemError;
      // Each typed overload presets its out value to 0. The attribute name decides which width the
      // caller must use.
      attrValue = 0;
      try
      {
        visaStatus = this.RemoteLibraryObject.ViGetAttribute(vi, attrName, out attrValue);
      }
      catch (Exception exc)
      {
        if (!this.mDisposing)
        {
          IoLog.Error(exc.ToString(), "IORemoteClient.ViGetAttribute");
        }
      }
      return visaStatus;
    }

    /// <summary>
    /// Visa get attribute using Int16
    /// </summary>
    /// <param name="vi"></param>
    /// <param name="attrName"></param>
    /// <param name="attrValue"></param>
    /// <returns></returns>
    public int ViGetAttribute(int vi, int attrName, out Int16 attrValue)
    {
      int visaStatus = ViErrorSystemError;
      attrValue = 0;
      try
      {
        visaStatus = this.RemoteLibraryObject.ViGetAttribute(vi, attrName, out attrValue);
      }
      catch (Exception exc)
      {
        if (!this.mDisposing)
        {
          IoLog.Error(exc.ToString(), "IORemoteClient.ViGetAttribute");
        }
      }
      return visaStatus;
    }

    /// <summary>
    /// Visa get attribute using Int32
    /// </summary>
    /// <param name="vi"></param>
    /// <param name="attrName"></param>
    /// <param name="attrValue"></param>
    /// <returns></returns>
    public int ViGetAttribute(int vi, int attrName, out Int32 attrValue)
    {
      int visaStatus = ViErrorSystemError;
      attrValue = 0;
      try
      {
        visaStatus = this.RemoteLibraryObject.ViGetAttribute(vi, attrName, out attrValue);
      }
      catch (Exception exc)
      {
        if (!this.mDisposing)
        {
          IoLog.Error(exc.ToString(), "IORemoteClient.ViGetAttribute");
        }
      }
      return visaStatus;
    }

    /// <summary>
    /// Visa get attribute using String Builder
    /// </summary>
    /// <param name="vi"></param>
    /// <param name="attrName"></param>
    /// <param name="attrValue"></param>
    /// <returns></returns>
    public int ViGetAttribute(int vi, int attrName, ref StringBuilder attrValue)
    {
      int visaStatus = ViErrorSystemError;
      try
      {
        visaStatus = this.RemoteLibraryObject.ViGetAttribute(vi, attrName, ref attrValue);
      }
      catch (Exception exc)
      {
        if (!this.mDisposing)
        {
          IoLog.Error(exc.ToString(), "IORemoteClient.ViGetAttribute");
        }
      }
      return visaStatus;
    }

    /// <summary>
    /// Visa Set attribute using byte
    /// </summary>
    /// <param name="vi"></param>
    /// <param name="attrName"></param>
    /// <param name="attrValue"></param>
    /// <returns></returns>
    public int ViSetAttribute(int vi, int attrName, Byte attrValue)
    {
      int visaStatus = ViErrorSystemError;
      try
      {
        visaStatus = this.RemoteLibraryObject.ViSetAttribute(vi, attrName, attrValue);
      }
      catch (Exception exc)
      {
        if (!this.mDisposing)
        {
          IoLog.Error(exc.ToString(), "IORemoteClient.ViSetAttribute");
        }
      }
      return visaStatus;
    }

    /// <summary>
    /// Visa Set attribute using Int16
    /// </summary>
    /// <param name="vi"></param>
    /// <param name="attrName"></param>
    /// <param name="attrValue"></param>
    /// <returns></returns>
    public int ViSetAttribute(int vi, int attrName, Int16 attrValue)
    {
      int visaStatus = ViErrorSystemError;
      try
      {
        visaStatus = this.RemoteLibraryObject.ViSetAttribute(vi, attrName, attrValue);
      }
      catch (Exception exc)
      {
        if (!this.mDisposing)
        {
          IoLog.Error(exc.ToString(), "IORemoteClient.ViSetAttribute");
        }
      }
      return visaStatus;
    }

    /// <summary>
    /// Visa set attribute using Int32
    /// </summary>
    /// <param name="vi"></param>
    /// <param name="attrName"></param>
    /// <param name="attrValue"></param>
    /// <returns></returns>
    public int ViSetAttribute(int vi, int attrName, Int32 attrValue)
    {
      int visaStatus = ViErrorSystemError;
      try
      {
        visaStatus = this.RemoteLibraryObject.ViSetAttribute(vi, attrName, attrValue);
      }
      catch (Exception exc)
      {
        if (!this.mDisposing)
        {
          IoLog.Error(exc.ToString(), "IORemoteClient.ViSetAttribute");
        }
      }
      return visaStatus;
    }

    /// <summary>
    /// Used for IEEE binary data formats
    /// </summary>
    /// <param name="vi"></param>
    /// <param name="buffer"></param>
    /// <param name="count"></param>
    /// <param name="retCount"></param>
    /// <returns></returns>
    public int ViRead(int vi, ref Byte[] buffer, int count, out int retCount)
    {
      int visaStatus = ViErrorSystemError;
      // retCount stays 0 if the remote call throws, so a caller can use it as the number of valid
      // bytes in buffer.
      retCount = 0;
      try
      {
        // buffer is passed by ref so the bytes read in the server come back to this process. count
        // is the requested maximum.
        visaStatus = this.RemoteLibraryObject.ViRead(vi, ref buffer, count, out retCount);
      }
      catch (Exception exc)
      {
        if (!this.mDisposing)
        {
          IoLog.Error(exc.ToString(), "IORemoteClient.ViRead");
        }
      }
      return visaStatus;
    }

    /// <summary>
    /// Visa use for all Ascii reponse formats
    /// and IEEE floating point
    /// </summary>
    /// <param name="vi"></param>
    /// <param name="asciiResults"></param>
    /// <param name="maxCount"></param>
    /// <returns></returns>
    public int ViRead(int vi, out String asciiResults, int maxCount)
    {
      int visaStatus = ViErrorSystemError;
      // On failure the string is empty rather than null.
      asciiResults = String.Empty;
      try
      {
        visaStatus = this.RemoteLibraryObject.ViRead(vi, out asciiResults, maxCount);
      }
      catch (Exception exc)
      {
        if (!this.mDisposing)
        {
          IoLog.Error(exc.ToString(), "IORemoteClient.ViRead");
        }
      }
      return visaStatus;
    }

    /// <summary>
    /// Visa write data
    /// </summary>
    /// <param name="vi"></param>
    /// <param name="buffer"></param>
    /// <param name="count"></param>
    /// <param name="retCount"></param>
    /// <returns></returns>
    public int ViWrite(int vi, Byte[] buffer, int count, out int retCount)
    {
      int visaStatus = ViErrorSystemError;
      // retCount stays 0 on failure, so no bytes are reported as written.
      retCount = 0;
      try
      {
        visaStatus = this.RemoteLibraryObject.ViWrite(vi, buffer, count, out retCount);
      }
      catch (Exception exc)
      {
        if (!this.mDisposing)
        {
          IoLog.Error(exc.ToString(), "IORemoteClient.ViWrite");
        }
      }
      return visaStatus;
    }

    /// <summary>
    /// Visa Printf
    /// </summary>
    /// <param name="vi"></param>
    /// <param name="writeFmt"></param>
    /// <returns></returns>
    public int ViPrintf(int vi, String writeFmt)
    {
      int visaStatus = ViErrorSystemError;
      try
      {
        visaStatus = this.RemoteLibraryObject.ViPrintf(vi, writeFmt);
      }
      catch (Exception exc)
      {
        if (!this.mDisposing)
        {
          IoLog.Error(exc.ToString(), "IORemoteClient.ViPrintf");
        }
      }
      return visaStatus;
    }

    /// <summary>
    /// Visa Status Desc
    /// </summary>
    /// <param name="vi"></param>
    /// <param name="status"></param>
    /// <param name="desc"></param>
    /// <returns></returns>
    public int ViStatusDesc(int vi, int status, ref StringBuilder desc)
    {
      int visaStatus = ViErrorSystemError;
      try
      {
        visaStatus = this.RemoteLibraryObject.ViStatusDesc(vi, status, ref desc);
      }
      catch (Exception exc)
      {
        if (!this.mDisposing)
        {
          IoLog.Error(exc.ToString(), "IORemoteClient.ViStatusDesc");
        }
      }
      return visaStatus;
    }

    /// <summary>
    /// AgVisa open
    /// </summary>
    /// <param name="session"></param>
    /// <returns></returns>
    public int AgViOpenDefaultRM(out int session)
    {
      // Mirrors ViOpenDefaultRM, including the separate library-not-found status, but goes through
      // the server's Ag-prefixed entry points.
      int visaStatus = ViErrorSystemError;
      session = VisaConstants.VI_NULL;
      try
      {
        visaStatus = this.RemoteLibraryObject.AgViOpenDefaultRM(out session);
      }
      catch (System.DllNotFoundException exc)
      {
        // treat this error different than a general exception so we can tell the client there was no Visa library
        visaStatus = VisaStatusCode.VI_ERROR_LIBRARY_NFOUND;
        if (!this.mDisposing)
        {
          IoLog.Error(exc.ToString(), "IORemoteClient.AgViOpenDefaultRM");
        }
      }
      catch (Exception exc)
      {
        if (!this.mDisposing)
        {
          IoLog.Error(exc.ToString(), "IORemoteClient.AgViOpenDefaultRM");
        }
      }
      return visaStatus;
    }

    /// <summary>
    /// AgVisa open
    /// </summary>
    /// <param name="sesn"></param>
    /// <param name="viDesc"></param>
    /// <param name="mode"></param>
    /// <param name="timeout"></param>
    /// <param name="vi"></param>
    /// <returns></returns>
    public int AgViOpen(int sesn, string viDesc, int mode, int timeout, out int vi)
    {
      int visaStatus = ViErrorSystemError;
      vi = VisaConstants.VI_NULL;
      try
      {
        visaStatus = this.RemoteLibraryObject.AgViOpen(sesn, viDesc, mode, timeout, out vi);
      }
      catch (Exception exc)
      {
        if (!this.mDisposing)
        {
          IoLog.Error(exc.ToString(), "IORemoteClient.AgViOpen");
        }
      }
      return visaStatus;
    }

    /// <summary>
    /// AgVisa close
    /// </summary>
    /// <param name="vi"></param>
    /// <returns></returns>
    public int AgViClose(int vi)
    {
      int visaStatus = ViErrorSystemError;
      try
      {
        visaStatus = this.RemoteLibraryObject.AgViClose(vi);
      }
      catch (Exception exc)
      {
        if (!this.mDisposing)
        {
          IoLog.Error(exc.ToString(), "IORemoteClient.AgViClose");
        }
      }
      return visaStatus;
    }

    /// <summary>
    /// AgVisa find Resource
    /// </summary>
    /// <param name="sesn"></param>
    /// <param name="expr"></param>
    /// <param name="vi"></param>
    /// <param name="retCount"></param>
    /// <param name="desc"></param>
    /// <returns></returns>
    public int AgViFindRsrc(int sesn, string expr, out int vi, out int retCount, ref StringBuilder desc)
    {
      int visaStatus = ViErrorSystemError;
      vi = 0;
      retCount = 0;
      try
      {
        visaStatus = this.RemoteLibraryObject.AgViFindRsrc(sesn, expr, out vi, out retCount, ref desc);
      }
      catch (Exception exc)
      {
        if (!this.mDisposing)
        {
          IoLog.Error(exc.ToString(), "IORemoteClient.AgViFindRsrc");
        }
      }
      return visaStatus;
    }

    /// <summary>
    /// AgVisa find next
    /// </summary>
    /// <param name="vi"></param>
    /// <param name="desc"></param>
    /// <returns></returns>
    public int AgViFindNext(int vi, ref StringBuilder desc)
    {
      int visaStatus = ViErrorSystemError;
      try
      {
        visaStatus = this.RemoteLibraryObject.AgViFindNext(vi, ref desc);
      }
      catch (Exception exc)
      {
        if (!this.mDisposing)
        {
          IoLog.Error(exc.ToString(), "IORemoteClient.AgViFindNext");
        }
      }
      return visaStatus;
    }

    /// <summary>
    /// Parses desc into its constituent parts intfType, intfNum, rsrcClass and unaliased expanded descriptor and returns them to the caller.
    /// </summary>
    /// <param name="sesn"></param>
    /// <param name="desc"></param>
    /// <param name="intfType"></param>
    /// <param name="intfNum"></param>
    /// <param name="rsrcClass"></param>
    /// <param name="expandedUnaliasedName"></param>
    /// <param name="aliasIfExists"></param>
    /// <returns></returns>
    public int AgViParseRsrcEx(int sesn, string desc, ref Int16 intfType, ref Int16 intfNum, ref StringBuilder rsrcClass, ref StringBuilder expandedUnaliasedName, ref StringBuilder aliasIfExists)
    {
      int visaStatus = ViErrorSystemError;
      try
      {
        visaStatus = this.RemoteLibraryObject.AgViParseRsrcEx(sesn, desc, ref intfType, ref intfNum, ref rsrcClass, ref expandedUnaliasedName, ref aliasIfExists);
      }
      catch (Exception exc)
      {
        if (!this.mDisposing)
        {
          IoLog.Error(exc.ToString(), "IORemoteClient.AgViParseRsrcEx");
        }
      }
      return visaStatus;
    }

    /// <summary>
    /// AgVisa get attribute using Byte 
    /// </summary>
    /// <param name="vi"></param>
    /// <param name="attrName"></param>
    /// <param name="attrValue"></param>
    /// <returns></returns>
    public int AgViGetAttribute(int vi, int attrName, out Byte attrValue)
    {
      int visaStatus = ViErrorSystemError;
      attrValue = 0;
      try
      {
        visaStatus = this.RemoteLibraryObject.AgViGetAttribute(vi, attrName, out attrValue);
      }
      catch (Exception exc)
      {
        if (!this.mDisposing)
        {
          IoLog.Error(exc.ToString(), "IORemoteClient.AgViGetAttribute");
        }
      }
      return visaStatus;
    }

    /// <summary>
    /// AgVisa get attribute using Int16
    /// </summary>
    /// <param name="vi"></param>
    /// <param name="attrName"></param>
    /// <param name="attrValue"></param>
    /// <returns></returns>
    public int AgViGetAttribute(int vi, int attrName, out Int16 attrValue)
    {
      int visaStatus = ViErrorSystemError;
      attrValue = 0;
      try
      {
        visaStatus = this.RemoteLibraryObject.AgViGetAttribute(vi, attrName, out attrValue);
      }
      catch (Exception exc)
      {
        if (!this.mDisposing)
        {
          IoLog.Error(exc.ToString(), "IORemoteClient.AgViGetAttribute");
        }
      }
      return visaStatus;
    }

    /// <summary>
    /// AgVisa get attribute using Int32
    /// </summary>
    /// <param name="vi"></param>
    /// <param name="attrName"></param>
    /// <param name="attrValue"></param>
    /// <returns></returns>
    public int AgViGetAttribute(int vi, int attrName, out Int32 attrValue)
    {
      int visaStatus = ViErrorSystemError;
      attrValue = 0;
      try
      {
        visaStatus = this.RemoteLibraryObject.AgViGetAttribute(vi, attrName, out attrValue);
      }
      catch (Exception exc)
      {
        if (!this.mDisposing)
        {
          IoLog.Error(exc.ToString(), "IORemoteClient.AgViGetAttribute");
        }
      }
      return visaStatus;
    }

    /// <summary>
    /// AgVisa get attribute using String Builder
    /// </summary>
    /// <param name="vi"></param>
    /// <param name="attrName"></param>
    /// <param name="attrValue"></param>
    /// <returns></returns>
    public int AgViGetAttribute(int vi, int attrName, ref StringBuilder attrValue)
    {
      int visaStatus = ViErrorSystemError;
      try
      {
        visaStatus = this.RemoteLibraryObject.AgViGetAttribute(vi, attrName, ref attrValue);
      }
      catch (Exception exc)
      {
        if (!this.mDisposing)
        {
          IoLog.Error(exc.ToString(), "IORemoteClient.AgViGetAttribute");
        }
      }
      return visaStatus;
    }

    /// <summary>
    /// AgVisa set attribute using Byte
    /// </summary>
    /// <param name="vi"></param>
    /// <param name="attrName"></param>
    /// <param name="attrValue"></param>
    /// <returns></returns>
    public int AgViSetAttribute(int vi, int attrName, Byte attrValue)
    {
      int visaStatus = ViErrorSystemError;
      try
      {
        visaStatus = this.RemoteLibraryObject.AgViSetAttribute(vi, attrName, attrValue);
      }
      catch (Exception exc)
      {
        if (!this.mDisposing)
        {
          IoLog.Error(exc.ToString(), "IORemoteClient.AgViSetAttribute");
        }
      }
      return visaStatus;
    }

    /// <summary>
    /// AgVisa set attribute using Int16
    /// </summary>
    /// <param name="vi"></param>
    /// <param name="attrName"></param>
    /// <param name="attrValue"></param>
    /// <returns></returns>
    public int AgViSetAttribute(int vi, int attrName, Int16 attrValue)
    {
      int visaStatus = ViErrorSystemError;
      try
      {
        visaStatus = this.RemoteLibraryObject.AgViSetAttribute(vi, attrName, attrValue);
      }
      catch (Exception exc)
      {
        if (!this.mDisposing)
        {
          IoLog.Error(exc.ToString(), "IORemoteClient.AgViSetAttribute");
        }
      }
      return visaStatus;
    }

    /// <summary>
    /// AgVisa set attribute using Int32
    /// </summary>
    /// <param name="vi"></param>
    /// <param name="attrName"></param>
    /// <param name="attrValue"></param>
    /// <returns></returns>
    public int AgViSetAttribute(int vi, int attrName, Int32 attrValue)
    {
      int visaStatus = ViErrorSystemError;
      try
      {
        visaStatus = this.RemoteLibraryObject.AgViSetAttribute(vi, attrName, attrValue);
      }
      catch (Exception exc)
      {
        if (!this.mDisposing)
        {
          IoLog.Error(exc.ToString(), "IORemoteClient.AgViSetAttribute");
        }
      }
      return visaStatus;
    }

    /// <summary>
    /// AgVisa read using Byte
    /// </summary>
    /// <param name="vi"></param>
    /// <param name="buffer"></param>
    /// <param name="count"></param>
    /// <param name="retCount"></param>
    /// <returns></returns>
    public int AgViRead(int vi, ref Byte[] buffer, int count, out int retCount)
    {
      int visaStatus = ViErrorSystemError;
      retCount = 0;
      try
      {
        visaStatus = this.RemoteLibraryObject.AgViRead(vi, ref buffer, count, out retCount);
      }
      catch (Exception exc)
      {
        if (!this.mDisposing)
        {
          IoLog.Error(exc.ToString(), "IORemoteClient.AgViRead");
        }
      }
      return visaStatus;
    }

    /// <summary>
    /// AgVisa read using String
    /// </summary>
    /// <param name="vi"></param>
    /// <param name="asciiResults"></param>
    /// <param name="maxCount"></param>
    /// <returns></returns>
    public int AgViRead(int vi, out String asciiResults, int maxCount)
    {
      int visaStatus = ViErrorSystemError;
      asciiResults = String.Empty;
      try
      {
        visaStatus = this.RemoteLibraryObject.AgViRead(vi, out asciiResults, maxCount);
      }
      catch (Exception exc)
      {
        if (!this.mDisposing)
        {
          IoLog.Error(exc.ToString(), "IORemoteClient.AgViRead");
        }
      }
      return visaStatus;
    }

    /// <summary>
    /// AgVisa write
    /// </summary>
    /// <param name="vi"></param>
    /// <param name="buffer"></param>
    /// <param name="count"></param>
    /// <param name="retCount"></param>
    /// <returns></returns>
    public int AgViWrite(int vi, Byte[] buffer, int count, out int retCount)
    {
      int visaStatus = ViErrorSystemError;
      retCount = 0;
      try
      {
        visaStatus = this.RemoteLibraryObject.AgViWrite(vi, buffer, count, out retCount);
      }
      catch (Exception exc)
      {
        if (!this.mDisposing)
        {
          IoLog.Error(exc.ToString(), "IORemoteClient.AgViWrite");
        }
      }
      return visaStatus;
    }

    /// <summary>
    /// AgVisa Printf
    /// </summary>
    /// <param name="vi"></param>
    /// <param name="writeFmt"></param>
    /// <returns></returns>
    public int AgViPrintf(int vi, String writeFmt)
    {
      int visaStatus = ViErrorSystemError;
      try
      {
        visaStatus = this.RemoteLibraryObject.AgViPrintf(vi, writeFmt);
      }
      catch (Exception exc)
      {
        if (!this.mDisposing)
        {
          IoLog.Error(exc.ToString(), "IORemoteClient.AgViPrintf");
        }
      }
      return visaStatus;
    }

    /// <summary>
    /// AgVisa status description
    /// </summary>
    /// <param name="vi"></param>
    /// <param name="status"></param>
    /// <param name="desc"></param>
    /// <returns></returns>
    public int AgViStatusDesc(int vi, int status, ref StringBuilder desc)
    {
      int visaStatus = ViErrorSystemError;
      try
      {
        visaStatus = this.RemoteLibraryObject.AgViStatusDesc(vi, status, ref desc);
      }
      catch (Exception exc)
      {
        if (!this.mDisposing)
        {
          IoLog.Error(exc.ToString(), "IORemoteClient.AgViStatusDesc");
        }
      }
      return visaStatus;
    }

    /// <summary>
    /// Purpose: Initialize the VISA Conflict Manager.
    /// </summary>
    /// <returns>Visa status</returns>
    public int VISACM_Initialize()
    {
      int visaStatus = ViErrorSystemError;
      try
      {
        // The conflict-manager wrappers forward their arguments unchanged. Each returns
        // ViErrorSystemError when the remote call throws.
        visaStatus = this.RemoteLibraryObject.VISACM_Initialize();
      }
      catch (Exception exc)
      {
        if (!this.mDisposing)
        {
          IoLog.Error(exc.ToString(), "IORemoteClient.VISACM_Initialize");
        }
      }
      return visaStatus;
    }

    /// <summary>
    /// Purpose: Close the VISA Conflict Manager.
    /// </summary>
    /// <returns>Visa status</returns>
    public int VISACM_Close()
    {
      int visaStatus = ViErrorSystemError;
      try
      {
        visaStatus = this.RemoteLibraryObject.VISACM_Close();
      }
      catch (Exception exc)
      {
        if (!this.mDisposing)
        {
          IoLog.Error(exc.ToString(), "IORemoteClient.VISACM_Close");
        }
      }
      return visaStatus;
    }

    /// <summary>
    /// Purpose: Only save user-made changes, not the entire conflict table.
    /// </summary>
    /// <param name="storeConflicts">On or off</param>
    /// <returns>Visa status</returns>
    public int VISACM_SetStoreConflictsOnly(Int16 storeConflicts)
    {
      int visaStatus = ViErrorSystemError;
      try
      {
        visaStatus = this.RemoteLibraryObject.VISACM_SetStoreConflictsOnly(storeConflicts);
      }
      catch (Exception exc)
      {
        if (!this.mDisposing)
        {
          IoLog.Error(exc.ToString(), "IORemoteClient.VISACM_SetStoreConflictsOnly");
        }
      }
      return visaStatus;
    }

    /// <summary>
    /// Purpose: Get whether user-made changes only are saved or the entire conflict table.
    /// </summary>
    /// <param name="conflictSetting">store only conflicts or all settings</param>
    /// <returns>Visa status</returns>
    public int VISACM_GetStoreConflictsOnly(out Int16 conflictSetting)
    {
      int visaStatus = ViErrorSystemError;
      // Out values in the conflict-manager wrappers are preset to 0, so a thrown call reads as
      // off, empty or zero.
      conflictSetting = 0;
      try
      {
        visaStatus = this.RemoteLibraryObject.VISACM_GetStoreConflictsOnly(out conflictSetting);
      }
      catch (Exception exc)
      {
        if (!this.mDisposing)
        {
          IoLog.Error(exc.ToString(), "IORemoteClient.VISACM_GetStoreConflictsOnly");
        }
      }
      return visaStatus;
    }

    /// <summary>
    /// Purpose: Get the conflict table filename location.
    /// </summary>
    /// <param name="filename">the name of the conflict file</param>
    /// <returns>Visa status</returns>
    public int VISACM_GetConflictTableFilename(ref StringBuilder filename)
    {
      int visaStatus = ViErrorSystemError;
      try
      {
        visaStatus = this.RemoteLibraryObject.VISACM_GetConflictTableFilename(ref filename);
      }
      catch (Exception exc)
      {
        if (!this.mDisposing)
        {
          IoLog.Error(exc.ToString(), "IORemoteClient.VISACM_GetConflictTableFilename");
        }
      }
      return visaStatus;
    }

    /// <summary>
    /// Purpose: Get the number of resources in the current conflict table.
    /// </summary>
    /// <param name="numberRsrcs">number of resources</param>
    /// <returns>Visa status</returns>
    public int VISACM_GetResourceCount(out int numberRsrcs)
    {
      int visaStatus = ViErrorSystemError;
      // A count of 0 is also what a failed call reports, so check the status before treating the
      // table as empty.
      numberRsrcs = 0;
      try
      {
        visaStatus = this.RemoteLibraryObject.VISACM_GetResourceCount(out numberRsrcs);
      }
      catch (Exception exc)
      {
        if (!this.mDisposing)
        {
          IoLog.Error(exc.ToString(), "IORemoteClient.VISACM_GetResourceCount");
        }
      }
      return visaStatus;
    }

    /// <summary>
    /// Purpose: Removes all resources from the conflict table but not from the Conflict file.
    /// </summary>
    /// <returns>Visa status</returns>
    public int VISACM_ClearResourceHandlersFromTable()
    {
      int visaStatus = ViErrorSystemError;
      try
      {
        visaStatus = this.RemoteLibraryObject.VISACM_ClearResourceHandlersFromTable();
      }
      catch (Exception exc)
      {
        if (!this.mDisposing)
        {
          IoLog.Error(exc.ToString(), "IORemoteClient.VISACM_ClearResourceHandlersFromTable");
        }
      }
      return visaStatus;
    }

    /// <summary>
    /// Purpose: Creates a new installed VISA handler for handling the resource specified.
    /// </summary>
    /// <param name="interfaceType">interface type</param>
    /// <param name="interfaceNumber">interface number</param>
    /// <param name="sessionType">session type</param>
    /// <param name="guid_SRM">the visa guid</param>
    /// <param name="conflictHandlerType">the conflict handler type</param>
    /// <param name="comments">comments</param>
    /// <returns>Visa status</returns>
    public int VISACM_CreateHandler(Int16 interfaceType, Int16 interfaceNumber, String sessionType, String guid_SRM, Int16 conflictHandlerType, String comments)
    {
      int visaStatus = ViErrorSystemError;
      try
      {
        visaStatus = this.RemoteLibraryObject.VISACM_CreateHandler(interfaceType, interfaceNumber, sessionType, guid_SRM, conflictHandlerType, comments);
      }
      catch (Exception exc)
      {
        if (!this.mDisposing)
        {
          IoLog.Error(exc.ToString(), "IORemoteClient.VISACM_CreateHandler");
        }
      }
      return visaStatus;
    }

    /// <summary>
    /// Purpose: Deletes a VISA handler from the conflict table for the resource specified.
    /// </summary>
    /// <param name="interfaceType">interface type</param>
    /// <param name="interfaceNumber">interface number</param>
    /// <param name="sessionType">session type</param>
    /// <param name="guid_SRM">the visa guid</param>
    /// <returns>Visa status</returns>
    public int VISACM_DeleteHandler(Int16 interfaceType, Int16 interfaceNumber, String sessionType, String guid_SRM)
    {
      int visaStatus = ViErrorSystemError;
      try
      {
        visaStatus = this.RemoteLibraryObject.VISACM_DeleteHandler(interfaceType, interfaceNumber, sessionType, guid_SRM);
      }
      catch (Exception exc)
      {
        if (!this.mDisposing)
        {
          IoLog.Error(exc.ToString(), "IORemoteClient.VISACM_DeleteHandler");
        }
      }
      return visaStatus;
    }

    /// <summary>
    /// Purpose: Deletes a VISA handler from the conflict table for the resource specified by the guidProviderSRM.
    /// </summary>
    /// <param name="guid_SRM">the visa guid</param>
    /// <returns>Visa status</returns>
    public int VISACM_DeleteHandlerByGUID(String guid_SRM)
    {
      int visaStatus = ViErrorSystemError;
      try
      {
        visaStatus = this.RemoteLibraryObject.VISACM_DeleteHandlerByGUID(guid_SRM);
      }
      catch (Exception exc)
      {
        if (!this.mDisposing)
        {
          IoLog.Error(exc.ToString(), "IORemoteClient.VISACM_DeleteHandlerByGUID");
        }
      }
      return visaStatus;
    }

    /// <summary>
    /// Purpose: Remove a resource from the conflict.
    /// </summary>
    /// <param name="resourceIndex">index of the resource to delete</param>
    /// <returns>Visa status</returns>
    public int VISACM_DeleteResourceByIndex(int resourceIndex)
    {
      int visaStatus = ViErrorSystemError;
      try
      {
        visaStatus = this.RemoteLibraryObject.VISACM_DeleteResourceByIndex(resourceIndex);
      }
      catch (Exception exc)
      {
        if (!this.mDisposing)
        {
          IoLog.Error(exc.ToString(), "IORemoteClient.VISACM_DeleteResourceByIndex");
        }
      }
      return visaStatus;
    }

    /// <summary>
    /// Purpose: Finds which is the chosenHandler for the interface/session type specified.
    /// </summary>
    /// <param name="interfaceType">interface type</param>
    /// <param name="interfaceNumber">interface number</param>
    /// <param name="sessionType">session type</param>
    /// <param name="guid_SRM">the visa guid</param>
    /// <param name="conflictHandlerType">the conflict handler type</param>
    /// <returns>Visa status</returns>
    public int VISACM_FindChosenHandler(Int16 interfaceType, Int16 interfaceNumber, String sessionType, ref StringBuilder guid_SRM, out Int16 conflictHandlerType)
    {
      int visaStatus = ViErrorSystemError;
      // conflictHandlerType reads 0 when the remote call throws.
      conflictHandlerType = 0;
      try
      {
        visaStatus = this.RemoteLibraryObject.VISACM_FindChosenHandler(interfaceType, interfaceNumber, sessionType, guid_SRM, out conflictHandlerType);
      }
      catch (Exception exc)
      {
        if (!this.mDisposing)
        {
          IoLog.Error(exc.ToString(), "IORemoteClient.VISACM_FindChosenHandler");
        }
      }
      return visaStatus;
    }

    /// <summary>
    /// Purpose: Query a resource from the ConflictTable.
    /// </summary>
    /// <param name="resourceIndex">resource index</param>
    /// <param name="interfaceType">interface type</param>
    /// <param name="interfaceNumber">interface number</param>
    /// <param name="sessionType">session type</param>
    /// <param name="numHandlers">number of handlers</param>
    /// <returns>Visa status</returns>
    public int VISACM_QueryResource(int resourceIndex, out Int16 interfaceType, out Int16 interfaceNumber, ref StringBuilder sessionType, out Int16 numHandlers)
    {
      int visaStatus = ViErrorSystemError;
      // All three numeric outputs read 0 when the remote call throws; sessionType is left as
      // passed in.
      interfaceType = 0;
      interfaceNumber = 0;
      numHandlers = 0;
      try
      {
        visaStatus = this.RemoteLibraryObject.VISACM_QueryResource(resourceIndex, out interfaceType, out interfaceNumber, ref sessionType, out numHandlers);
      }
      catch (Exception exc)
      {
        if (!this.mDisposing)
        {
          IoLog.Error(exc.ToString(), "IORemoteClient.VISACM_QueryResource");
        }
      }
      return visaStatus;
    }

    /// <summary>
    /// Purpose: Query a resource's handler from the ConflictTable.
    /// </summary>
    /// <param name="resourceIndex">index of the resource</param>
    /// <param name="handlerIndex">index of handler</param>
    /// <param name="guid_SRM">the visa guid</param>
    /// <param name="conflictHandlerType">the conflict handler type</param>
    /// <param name="comments">comments</param>
    /// <returns>Visa status</returns>
    public int VISACM_QueryResourceHandler(int resourceIndex, int handlerIndex, ref StringBuilder guid_SRM, out Int16 conflictHandlerType, ref StringBuilder comments)
    {
      int visaStatus = ViErrorSystemError;
      conflictHandlerType = 0;
      try
      {
        visaStatus = this.RemoteLibraryObject.VISACM_QueryResourceHandler(resourceIndex, handlerIndex, ref guid_SRM, out conflictHandlerType, ref comments);
      }
      catch (Exception exc)
      {
        if (!this.mDisposing)
        {
          IoLog.Error(exc.ToString(), "IORemoteClient.VISACM_QueryResourceHandler");
        }
      }
      return visaStatus;
    }

    /// <summary>
    /// Purpose: Get the VisaPreferred handler.
    /// </summary>
    /// <param name="guid_SRM">the visa guid</param>
    /// <returns>Visa status</returns>
    public int VISACM_GetVisaPreferred(ref StringBuilder guid_SRM)
    {
      int visaStatus = ViErrorSystemError;
      try
      {
        visaStatus = this.RemoteLibraryObject.VISACM_GetVisaPreferred(ref guid_SRM);
      }
      catch (Exception exc)
      {
        if (!this.mDisposing)
        {
          IoLog.Error(exc.ToString(), "IORemoteClient.VISACM_GetVisaPreferred");
        }
      }
      return visaStatus;
    }

    /// <summary>
    /// Purpose: Set the VisaPreferred handler.
    /// </summary>
    /// <param name="guid_SRM">the visa guid</param>
    /// <returns></returns>
    public int VISACM_SetVisaPreferred(String guid_SRM)
    {
      int visaStatus = ViErrorSystemError;
      try
      {
        visaStatus = this.RemoteLibraryObject.VISACM_SetVisaPreferred(guid_SRM);
      }
      catch (Exception exc)
      {
        if (!this.mDisposing)
        {
          IoLog.Error(exc.ToString(), "IORemoteClient.VISACM_SetVisaPreferred");
        }
      }
      return visaStatus;
    }

    /// <summary>
    /// Purpose: Get the number of VISA installations visible to the conflict manager.
    /// </summary>
    /// <param name="numberOfVisas">number of visas</param>
    /// <returns>Visa status</returns>
    public int VISACM_GetInstalledVisaCount(out int numberOfVisas)
    {
      int visaStatus = ViErrorSystemError;
      // A count of 0 is also reported when the remote call throws.
      numberOfVisas = 0;
      try
      {
        visaStatus = this.RemoteLibraryObject.VISACM_GetInstalledVisaCount(out numberOfVisas);
      }
      catch (Exception exc)
      {
        if (!this.mDisposing)
        {
          IoLog.Error(exc.ToString(), "IORemoteClient.VISACM_GetInstalledVisaCount");
        }
      }
      return visaStatus;
    }

    /// <summary>
    /// Purpose: Get the info about a VISA installation.
    /// </summary>
    /// <param name="index">index</param>
    /// <param name="vendorID">Vendor ID</param>
    /// <param name="guid_SRM">the visa guid</param>
    /// <param name="visaPathLocation">visa file path</param>
    /// <param name="visaFriendlyName">visa friendly name</param>
    /// <param name="comments">comments</param>
    /// <returns>Visa status</returns>
    public int VISACM_GetInstalledVisa(int index, out Int16 vendorID, ref StringBuilder guid_SRM, ref StringBuilder visaPathLocation, ref StringBuilder visaFriendlyName, ref StringBuilder comments)
    {
      int visaStatus = ViErrorSystemError;
      // vendorID reads 0 when the remote call throws; the string builders are left as passed in.
      vendorID = 0;
      try
      {
        visaStatus = this.RemoteLibraryObject.VISACM_GetInstalledVisa(index, out vendorID, ref guid_SRM, ref visaPathLocation, ref visaFriendlyName, ref comments);
      }
      catch (Exception exc)
      {
        if (!this.mDisposing)
        {
          IoLog.Error(exc.ToString(), "IORemoteClient.VISACM_GetInstalledVisa");
        }
      }
      return visaStatus;
    }

    /// <summary>
    /// Gets enabled status of the specified VISA installation.
    /// </summary>
    /// <param name="guid_SRM">the visa guid</param>
    /// <param name="enabled">enabled status</param>
    /// <returns>Visa status</returns>
    public int VISACM_GetVisaEnabled(String guid_SRM, out Int16 enabled)
    {
      int visaStatus = ViErrorSystemError;
      // enabled reads 0, the same as disabled, when the remote call throws.
      enabled = 0;
      try
      {
        visaStatus = this.RemoteLibraryObject.VISACM_GetVisaEnabled(guid_SRM, out enabled);
      }
      catch (Exception exc)
      {
        if (!this.mDisposing)
        {
          IoLog.Error(exc.ToString(), "IORemoteClient.VISACM_GetVisaEnabled");
        }
      }
      return visaStatus;
    }

    /// <summary>
    /// Sets enabled status of the specified VISA installation.
    /// </summary>
    /// <param name="guid_SRM">the visa guid</param>
    /// <param name="enabled">enabled status</param>
    /// <returns></returns>
    public int VISACM_SetVisaEnabled(String guid_SRM, Int16 enabled)
    {
      int visaStatus = ViErrorSystemError;
      try
      {
        visaStatus = this.RemoteLibraryObject.VISACM_SetVisaEnabled(guid_SRM, enabled);
      }
      catch (Exception exc)
      {
        if (!this.mDisposing)
        {
          IoLog.Error(exc.ToString(), "IORemoteClient.VISACM_SetVisaEnabled");
        }
      }
      return visaStatus;
    }

    /// <summary>
    /// Save the conflict manager data to the conflict client file
    /// </summary>
    /// <param name="behavior"></param>
    /// <param name="fileOnDiskWasNewer"></param>
    /// <returns></returns>
    public int VISACM_FlushConflictFile(Int16 behavior, out Int16 fileOnDiskWasNewer)
    {
      int visaStatus = ViErrorSystemError;
      // Reads 0 when the remote call throws, so a failed flush does not report the file on disk as
      // newer.
      fileOnDiskWasNewer = 0;
      try
      {
        visaStatus = this.RemoteLibraryObject.VISACM_FlushConflictFile(behavior, out fileOnDiskWasNewer);
      }
      catch (Exception exc)
      {
        if (!this.mDisposing)
        {
          IoLog.Error(exc.ToString(), "IORemoteClient.VISACM_FlushConflictFile");
        }
      }
      return visaStatus;
    }

    /// <summary>
    /// Call this to find out if the Conflict data has changed or not
    /// </summary>
    /// <param name="isDirty"></param>
    /// <returns></returns>
    public int VISACM_GetIsDirty(out Int16 isDirty)
    {
      int visaStatus = ViErrorSystemError;
      // A thrown call reads as not dirty, so check the status before skipping a save.
      isDirty = 0;
      try
      {
        visaStatus = this.RemoteLibraryObject.VISACM_GetIsDirty(out isDirty);
      }
      catch (Exception exc)
      {
        if (!this.mDisposing)
        {
          IoLog.Error(exc.ToString(), "IORemoteClient.VISACM_GetIsDirty");
        }
      }
      return visaStatus;
    }

    /// <summary>
    /// Reload the conflict file
    /// </summary>
    /// <returns></returns>
    public int VISACM_ReloadFile()
    {
      int visaStatus = ViErrorSystemError;
      try
      {
        visaStatus = this.RemoteLibraryObject.VISACM_ReloadFile();
      }
      catch (Exception exc)
      {
        if (!this.mDisposing)
        {
          IoLog.Error(exc.ToString(), "IORemoteClient.VISACM_ReloadFile");
        }
      }
      return visaStatus;
    }

    /// <summary>
    /// Clear the Conflict manager data
    /// </summary>
    /// <returns></returns>
    public int VISACM_ClearEntireTable()
    {
      int visaStatus = ViErrorSystemError;
      try
      {
        visaStatus = this.RemoteLibraryObject.VISACM_ClearEntireTable();
      }
      catch (Exception exc)
      {
        if (!this.mDisposing)
        {
          IoLog.Error(exc.ToString(), "IORemoteClient.VISACM_ClearEntireTable");
        }
      }
      return visaStatus;
    }

    #endregion // VISA functions
  }
}
