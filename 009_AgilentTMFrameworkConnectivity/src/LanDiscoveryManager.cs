/*
 * Runs LAN discovery of remote IO servers or of instruments behind them, either inline on the
 * caller's thread or on a worker thread behind a progress dialog. DiscoverServers and
 * DiscoverInstruments store their request in fields, then either call a thread proc directly or
 * hand it to PerformThreadedDiscovery, which starts the thread and blocks until a ManualResetEvent
 * is set. Each thread proc builds an IP list from LXIServers.LocalServers, then for each requested
 * interface type asks LanDiscovery to fill an IocModel, sending Phase events and checking a cancel
 * flag between steps. Progress events flow from this manager and from LanDiscovery to the dialog,
 * and cancel requests flow back through ReceiveProgressEvent. Results are read from the fields
 * once the wait returns.
 */
using System;
using System.Threading;
using Agilent.TMFramework.Connectivity;

namespace Agilent.TMFramework.Connectivity
{
  /// <summary>
  /// Auxiliary class for simplifying creation of threaded LAN discovery dialogs.
  /// </summary>
  /// <remarks>
  /// The LanDiscoveryManager is used to share code for common dialogs, such as the LAN Connection Chooser
  /// and the LXI Configuration Manager.
  /// </remarks>
  internal class LanDiscoveryManager : IDisposable
  {
    /// <summary>
    /// Creates its own LanDiscovery and LXIServers instances; the completion event starts
    /// unsignalled.
    /// </summary>
    public LanDiscoveryManager(IocInterfaceTcpip interfacex, ApplicationServices services)
    {
      this.m_services = services;
      this.m_lanInterface = interfacex;
      this.m_lanDiscovery = LanDiscovery.CreateInstance(interfacex, services);
      this.m_lxiServers = LXIServers.CreateInstance();
      this.m_discoveryThreadCompleted = new ManualResetEvent(false);
    }

    /// <summary>
    /// The finalizer path disposes nothing, because other managed objects may already have been
    /// finalized; it only marks this instance disposed.
    /// </summary>
    ~LanDiscoveryManager()
    {
      Dispose(false);
    }

    public void Dispose()
    {
      Dispose(true);
      GC.SuppressFinalize(this);
    }

    /// <summary>
    /// Only an explicit Dispose releases m_lanDiscovery; later calls find mDisposed set and do
    /// nothing more.
    /// </summary>
    private void Dispose(bool disposing)
    {
      if (!this.mDisposed)
      {
        if (disposing)
        {
          if (this.m_lanDiscovery != null)
          {
            this.m_lanDiscovery.Dispose();
          }
        }
      }
      this.mDisposed = true;
    }

    /// <summary>
    /// Subscribed to the dialog's event during a threaded run; only cancel and abort requests are
    /// acted on, and every other event type is ignored.
    /// </summary>
    public void ReceiveProgressEvent(object sender, ProgressEventArgs e)
    {
      switch (e.Type)
      {
        case ProgressEventType.CancelRequested:
          this.DiscoveryCancelRequested();
          break;

        case ProgressEventType.AbortRequested:
          this.DiscoveryAbortRequested();
          break;

        default:
          break;
      }
    }

    public event ProgressEventHandler SendProgressEvent;

    /// <summary>
    /// Raised on whichever thread calls it, which is the worker thread during a threaded discovery.
    /// </summary>
    public void OnProgressEvent(ProgressEventArgs e)
    {
      if (this.SendProgressEvent != null)
      {
        this.SendProgressEvent(this, e);
      }
    }

    public LanDiscovery LanDiscovery
    {
      get { return this.m_lanDiscovery; }
    }

    /// <summary>
    /// Each call starts a fresh IocModel, which is the value returned. The hostname choice is
    /// stored in the same field the instrument search uses.
    /// </summary>
    public IocModel DiscoverServers(bool threaded, string title, string description, VisaInterfaceType[] interfaceTypes, bool useHostNames)
    {
      this.m_newServers = new IocModel();
      this.m_interfaceTypesForServers = interfaceTypes;
      this.m_useHostNameForInstruments = useHostNames;

      if (threaded)
      {
        string dialogTitle = title;
        string dialogDescription = description;
        // A null title or description falls back to a resource string; an empty string is kept as
        // given.
        if (dialogTitle == null)
        {
          dialogTitle = ResMgr.GetString("Progress_SearchingForRemoteIoServers");
        }
        if (dialogDescription == null)
        {
          dialogDescription = ResMgr.GetString("Progress_DefaultDescription");
        }

        int minDisplayTime = this.ProgressDialogMinimumDisplayTime();
        int cancelTimeout = this.ProgressDialogCancelTimeout();
        // A delay of 0 makes the first wait in PerformThreadedDiscovery return at once, so the
        // dialog is shown unless the thread has already finished.
        int timeDelay = 0;
        IProgressDialog progressDialog = new ProgressDialog(dialogTitle, dialogDescription, minDisplayTime, cancelTimeout);
        this.PerformThreadedDiscovery(new ThreadStart(this.DiscoverServersThreadProc), progressDialog, timeDelay);
      }
      else
      {
        // The inline path skips PerformThreadedDiscovery, so it clears the cancel flag and the
        // LanDiscovery cancel state itself, otherwise a cancel left from an earlier run would stop
        // this one.
        this.m_discoveryCancelRequested = false;
        this.m_lanDiscovery.CancelDiscovery(false);
        this.DiscoverServersThreadProc();
      }

      return this.m_newServers;
    }

    /// <summary>
    /// Search for instruments connected to a LAN IO Manager.
    /// </summary>
    /// <param name="threaded">true to use this function in a thread.</param>
    /// <param name="title">Dialog title, null for selecting a default title.</param>
    /// <param name="description">Dialog description, null for selecting a default description.</param>
    /// <param name="interfaceTypes">Types of instruments over which to search.</param>
    /// <param name="useHostName">Whether to use DNS lookup to provide host name.</param>
    /// <param name="ipList">Output list of IP address strings.</param>
    /// <param name="hostList">Output list of host names or IP addresses.</param>
    /// <param name="cancelled">Whether the operation was cancelled.</param>
    /// <returns>A copy of the IocModel created by this operation.</returns>
    public IocModel DiscoverInstruments(bool threaded, string title, string description, VisaInterfaceType[] interfaceTypes, bool useHostName, out string[] ipList, out string[] hostList, out bool cancelled)
    {
      this.m_newInstruments = new IocModel();
      this.m_interfaceTypesForInstruments = interfaceTypes;
      this.m_useHostNameForInstruments = useHostName;

      if (threaded)
      {
        string dialogTitle = title;
        string dialogDescription = description;
        if (dialogTitle == null)
        {
          dialogTitle = ResMgr.GetString("Progress_SearchingForInstrumentsOnLan");
        }
        if (dialogDescription == null)
        {
          dialogDescription = ResMgr.GetString("Progress_DefaultDescription");
        }

        int minDisplayTime = this.ProgressDialogMinimumDisplayTime();
        int cancelTimeout = this.ProgressDialogCancelTimeout();
        int timeDelay = 0;
        IProgressDialog progressDialog = new ProgressDialog(dialogTitle, dialogDescription, minDisplayTime, cancelTimeout);
        this.PerformThreadedDiscovery(new ThreadStart(this.DiscoverInstrumentsThreadProc), progressDialog, timeDelay);
      }
      else
      {
        this.m_discoveryCancelRequested = false;
        this.m_lanDiscovery.CancelDiscovery(false);
        this.DiscoverInstrumentsThreadProc();
      }

      // Both lists come from the same array, so ipList[i] and hostList[i] describe the same
      // address; with useHostName false they hold identical IP strings.
      ipList = this.ConvertIPAddressEXArrayToStringArray(this.m_ipListForInstruments, false);
      hostList = this.ConvertIPAddressEXArrayToStringArray(this.m_ipListForInstruments, useHostName);
      // Reports whether the dialog requested a cancel during this run; the flag is cleared at the
      // start of each run.
      cancelled = this.m_discoveryCancelRequested;
      return this.m_newInstruments;
    }

    /// <summary>
    /// Output keeps the input order and length. In hostname mode an entry without a valid hostname
    /// is looked up first, which changes the entry in the shared array, and LanName is taken
    /// afterwards.
    /// </summary>
    private string[] ConvertIPAddressEXArrayToStringArray(IPAddressEX[] ipAddressExArray, bool getHostName)
    {
      string[] retList = new string[ipAddressExArray.Length];
      for (int i = 0; i < retList.Length; i++)
      {
        if (getHostName)
        {
          if (!ipAddressExArray[i].IsValidHostname)
          {
            ipAddressExArray[i].LookupHostname();
          }
          retList[i] = ipAddressExArray[i].LanName;
        }
        else
        {
          retList[i] = ipAddressExArray[i].IpAddressString;
        }
      }
      return retList;
    }

    /// <summary>
    /// Utility function to run a discovery in a separate thread with a cancellable progress dialog.
    /// </summary>
    /// <param name="threadProc">Thread proc to run; nothing is done if null.</param>
    /// <param name="progressDialog">Progress dialog; nothing is done if null.</param>
    /// <param name="timeDelay">Number of milliseconds to wait for thread to complete before showing progress.</param>
    private void PerformThreadedDiscovery(ThreadStart threadProc, IProgressDialog progressDialog, int timeDelay)
    {
      // A null thread proc or dialog returns without running any discovery, so the caller returns
      // the empty model it just created.
      if (threadProc == null)
      {
        return;
      }
      if (progressDialog == null)
      {
        return;
      }
      // Negative delays are clamped because WaitOne treats -1 as wait forever, which would block
      // before the dialog is ever shown, and rejects other negative values.
      if (timeDelay < 0)
      {
        timeDelay = 0;
      }

      // Hook up the event handlers for the progress dialog progress bar.
      progressDialog.SendProgressEvent += new ProgressEventHandler(this.ReceiveProgressEvent);
      // Cancel requests go from the dialog to this manager, while this manager and LanDiscovery
      // both send progress to the dialog; all three hookups are removed after the run.
      this.SendProgressEvent += new ProgressEventHandler(progressDialog.ReceiveProgressEvent);
      this.m_lanDiscovery.SendProgressEvent += new ProgressEventHandler(progressDialog.ReceiveProgressEvent);

      // Set up data for the discovery process
      this.m_discoveryCancelRequested = false;
      // Reset is needed before starting, since a Set from a previous run would let both waits
      // below return immediately.
      this.m_discoveryThreadCompleted.Reset();
      // Clears any cancel state left in LanDiscovery by an earlier cancelled run.
      this.m_lanDiscovery.CancelDiscovery(false);
      this.m_discoveryThread = new Thread(threadProc);
      this.m_discoveryThread.Start();

      // If the thread finishes within timeDelay milliseconds, no progress dialog is shown.
      bool completed = this.m_discoveryThreadCompleted.WaitOne(timeDelay, false);
      if (!completed)
      {
        progressDialog.ShowProgress();
      }
      // The unbounded wait keeps this method from returning until the worker has set the event, so
      // the result fields are complete when the caller reads them.
      this.m_discoveryThreadCompleted.WaitOne();

      // Remove the event handlers for the progress dialog progress bar.
      this.m_lanDiscovery.SendProgressEvent -= new ProgressEventHandler(progressDialog.ReceiveProgressEvent);
      // Removing with a new delegate works because delegates with the same target and method
      // compare equal.
      progressDialog.SendProgressEvent -= new ProgressEventHandler(this.ReceiveProgressEvent);
      this.SendProgressEvent -= new ProgressEventHandler(progressDialog.ReceiveProgressEvent);
    }

    /// <summary>
    /// The lock stops two server searches on this instance from overlapping. Every exit, whether
    /// completed or cancelled, sets the completion event that PerformThreadedDiscovery waits on.
    /// </summary>
    private void DiscoverServersThreadProc()
    {
      lock (this.m_discoverServersThreadLock)
      {
        this.DiscoveryPhase(ResMgr.GetString("Progress_CreatingIpAddressList"));

        // The hostname setting is applied before LocalServers is read, so the list is built with
        // that setting.
        this.m_lxiServers.LookupHostNames = this.m_useHostNameForInstruments;
        this.m_ipListForServers = this.m_lxiServers.LocalServers;

        if (this.DiscoveryCancelled())
          return;

        // Only ASRL, GPIB and USB are searched for servers; any other type is logged and skipped.
        foreach (VisaInterfaceType interfaceType in this.m_interfaceTypesForServers)
        {
          switch (interfaceType)
          {
            case VisaInterfaceType.ASRL:
              this.DiscoveryPhase(ResMgr.GetString("Progress_SearchingForAsrlServers"));
              this.m_lanDiscovery.GetServersSerialEx(this.m_newServers, this.m_ipListForServers);
              break;

            case VisaInterfaceType.GPIB:
              this.DiscoveryPhase(ResMgr.GetString("Progress_SearchingForGpibServers"));
              this.m_lanDiscovery.GetServersGpibEx(this.m_newServers, this.m_ipListForServers);
              break;

            case VisaInterfaceType.USB:
              this.DiscoveryPhase(ResMgr.GetString("Progress_SearchingForUsbServers"));
              this.m_lanDiscovery.GetServersUsbEx(this.m_newServers, this.m_ipListForServers);
              break;

            default:
              IoLog.Error(String.Format("Unrecognized VisaInterfaceType {0}", interfaceType.ToString()), "LanDiscoveryManager.DiscoverServersThreadProc");
              break;
          }

          // A cancel takes effect between interface types; the current LanDiscovery call is left
          // to return on its own.
          if (this.DiscoveryCancelled())
            return;
        }

        this.DiscoveryCompleted();
      }
    }

    /// <summary>
    /// Same structure as the server search, with an optional hostname pass and two more interface
    /// types.
    /// </summary>
    private void DiscoverInstrumentsThreadProc()
    {
      lock (this.m_discoverInstrumentsThreadLock)
      {
        this.DiscoveryPhase(ResMgr.GetString("Progress_CreatingIpAddressList"));

        this.m_lxiServers.LookupHostNames = this.m_useHostNameForInstruments;
        this.m_ipListForInstruments = this.m_lxiServers.LocalServers;

        if (this.DiscoveryCancelled())
          return;

        // This phase is reported even when hostname lookup is off, in which case no lookups
        // follow.
        this.DiscoveryPhase(ResMgr.GetString("Progress_CreatingHostNameList"));
        if (this.m_useHostNameForInstruments)
        {
          // Only entries without a valid hostname are looked up, and cancel is checked once, after
          // the whole loop.
          for (int i = 0; i < this.m_ipListForInstruments.Length; i++)
          {
            if (!this.m_ipListForInstruments[i].IsValidHostname)
            {
              this.m_ipListForInstruments[i].LookupHostname();
            }
          }
          if (this.DiscoveryCancelled())
            return;
        }

        // TCPIP and VXI are searched here in addition to ASRL, GPIB and USB; unrecognized types
        // are skipped without logging.
        foreach (VisaInterfaceType interfaceType in this.m_interfaceTypesForInstruments)
        {
          switch (interfaceType)
          {
            case VisaInterfaceType.ASRL:
              this.DiscoveryPhase(ResMgr.GetString("Progress_SearchingForAsrlInstruments"));
              this.m_lanDiscovery.GetInstrumentsSerialEx(this.m_newInstruments, this.m_ipListForInstruments);
              break;

            case VisaInterfaceType.GPIB:
              this.DiscoveryPhase(ResMgr.GetString("Progress_SearchingForGpibInstruments"));
              this.m_lanDiscovery.GetInstrumentsGpibEx(this.m_newInstruments, this.m_ipListForInstruments);
              break;

            case VisaInterfaceType.TCPIP:
              this.DiscoveryPhase(ResMgr.GetString("Progress_SearchingForTcpipInstruments"));
              this.m_lanDiscovery.GetInstrumentsInstEx(this.m_newInstruments, this.m_ipListForInstruments);
              break;

            case VisaInterfaceType.USB:
              this.DiscoveryPhase(ResMgr.GetString("Progress_SearchingForUsbInstruments"));
              this.m_lanDiscovery.GetInstrumentsUsbEx(this.m_newInstruments, this.m_ipListForInstruments);
              break;

            case VisaInterfaceType.VXI:
              this.DiscoveryPhase(ResMgr.GetString("Progress_SearchingForVxiInstruments"));
              this.m_lanDiscovery.GetInstrumentsVxiEx(this.m_newInstruments, this.m_ipListForInstruments);
              break;

            default:
              break;
          }

          if (this.DiscoveryCancelled())
            return;
        }

        this.DiscoveryCompleted();
      }
    }

    /// <summary>
    /// Called on the dialog's event thread. If the worker is still running it sets the flag, which
    /// the worker sees at its next DiscoveryCancelled check, reports Cancelling to the dialog, and
    /// asks LanDiscovery to stop.
    /// </summary>
    private void DiscoveryCancelRequested()
    {
      // Thread is alive, currently no provision for rollback, try to cancel the discover function
      if (this.m_discoveryThread.IsAlive)
      {
        this.m_discoveryCancelRequested = true;
        this.OnProgressEvent(new ProgressEventArgs(ProgressEventType.Cancelling, "Cancelling...", 0, 0, 0));
        this.m_lanDiscovery.CancelDiscovery(true);
      }
    }

    /// <summary>
    /// Optional behavior to be implemented for ProgressDialogAbort.
    /// </summary>
    /// <remarks>
    /// Currently no support for abort or rollback.
    /// </remarks>
    private void DiscoveryAbortRequested()
    {
    }

    /// <summary>
    /// Phase events carry only a message; -1 fills the three numeric fields.
    /// </summary>
    private void DiscoveryPhase(string message)
    {
      this.OnProgressEvent(new ProgressEventArgs(ProgressEventType.Phase, message, -1, -1, -1));
    }

    /// <summary>
    /// Completed is sent before the event is set, so the dialog receives it before
    /// PerformThreadedDiscovery removes its handlers.
    /// </summary>
    private void DiscoveryCompleted()
    {
      this.OnProgressEvent(new ProgressEventArgs(ProgressEventType.Completed, "Completed!", -1, -1, -1));
      this.m_discoveryThreadCompleted.Set();
    }

    private bool DiscoveryCancelled()
    {
      if (this.m_discoveryCancelRequested)
      {
        // Cancelling reports Cancelled rather than Completed and still sets the completion event, so
        // the waiting caller is released.
        this.OnProgressEvent(new ProgressEventArgs(ProgressEventType.Cancelled, "Cancelled!", -1, -1, -1));
        this.m_discoveryThreadCompleted.Set();
      }
      return this.m_discoveryCancelRequested;
    }

    /// <summary>
    /// Convert.ToInt32 returns 0 for a null setting and throws FormatException for non-numeric
    /// text.
    /// </summary>
    private int ProgressDialogTimeDelay()
    {
      string resultString = this.m_services.SettingsManager.ConfigSettings.GetValue("ApplicationUtilities.ProgressDialogTimeDelay");
      int result = Convert.ToInt32(resultString);
      return result;
    }

    private int ProgressDialogMinimumDisplayTime()
    {
      string resultString = this.m_services.SettingsManager.ConfigSettings.GetValue("ApplicationUtilities.ProgressDialogMinimumDisplayTime");
      int result = Convert.ToInt32(resultString);
      return result;
    }

    private int ProgressDialogCancelTimeout()
    {
      string resultString = this.m_services.SettingsManager.ConfigSettings.GetValue("ApplicationUtilities.ProgressDialogMinimumDisplayTime");
      int result = Convert.ToInt32(resultString);
      return result;
    }

    /// <summary>
    /// Server and instrument searches each use their own lock, so each kind is serialized only
    /// against itself.
    /// </summary>
    private object m_discoverServersThreadLock = new object();
    private object m_discoverInstrumentsThreadLock = new object();

    private ApplicationServices m_services;
    private IocInterfaceTcpip m_lanInterface;
    private LanDiscovery m_lanDiscovery;
    private Thread m_discoveryThread;
    /// <summary>
    /// Set by the worker when it completes or is cancelled; reset at the start of each threaded
    /// run.
    /// </summary>
    private ManualResetEvent m_discoveryThreadCompleted;
    /// <summary>
    /// Written on the dialog's event thread and read by the worker between steps.
    /// </summary>
    private bool m_discoveryCancelRequested;

    private IocModel m_newServers;
    private IPAddressEX[] m_ipListForServers;
    private VisaInterfaceType[] m_interfaceTypesForServers;

    private IocModel m_newInstruments;
    private IPAddressEX[] m_ipListForInstruments;
    private VisaInterfaceType[] m_interfaceTypesForInstruments;
    /// <summary>
    /// Set by both DiscoverServers and DiscoverInstruments and read by both thread procs.
    /// </summary>
    private bool m_useHostNameForInstruments;
    private LXIServers m_lxiServers;

    private bool mDisposed = false;
  }
}
