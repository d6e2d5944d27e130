using System;
using System.Web;
using System.Data;
using Microsoft.Win32;
using System.Text;
using System.Windows.Forms;
using System.Resources;
using System.Collections;
using System.Collections.Generic;

namespace Agilent.TMFramework.Connectivity
{
	/// <summary> 
    /// Do not modify the values of any <see cref="System.TimeSpan"/>, as they affect
    /// how discovery times out.
    /// </summary>
	public class LanDiscovery : IDisposable
	{
        public static LanDiscovery CreateInstance(IocInterfaceTcpip iociLan, 
            ApplicationServices appServices)
        {
            return new LanDiscovery(iociLan, appServices) 
               { mTestMode = false, 
                 m_excludeList = new string[] { "0.0.0.0" }
               };
        }

        private void DestroyRemoteClients()
        {
            try
            {
                foreach (IORemoteClient remoteClient in mRemoteClientList)
                {
                    if (remoteClient != null) remoteClient.Dispose();
                }
            }
            catch (System.Exception e)
            {
                IoLog.Error(e.ToString(), "LanDiscovery.DestroyRemoteClient");
            }
        }

		protected LanDiscovery(IocInterfaceTcpip iociLan, ApplicationServices appServices)
		{
            m_iociLan = iociLan;
            m_appServices = appServices;
            GetConfigSettings();
        }

		~LanDiscovery()
		{
			Dispose(false);
		}

		public void Dispose()
		{
			Dispose(true);

			GC.SuppressFinalize(this);
		}

		private void Dispose(bool disposing)
		{
			if(!this.disposed)
			{
				// The finalizer path leaves the clients alone, because they may already have been
				// finalized.
				if (disposing)
                {
                    // Indicates to methods that a pending Dispose is trying to make
                    // the remote clients kill themselves.
                    mDisposing = true;
                    // mDisposing is set first so that KillRemoteClient, if reached meanwhile,
                    // leaves mRemoteClientList alone while it is enumerated.
                    DestroyRemoteClients();
				}
			}
			// This is set on both paths, so later calls do nothing.
			disposed = true;
		}


        /// <summary>
        /// Get the configuration settings that affect the behavior of this
        /// class. 
        /// </summary>
        private void GetConfigSettings()
        {
            // Without application services, the field defaults below stay in force. Otherwise
            // every setting read here replaces its default.
            if (m_appServices != null)
            {
                m_settingsManager = m_appServices.SettingsManager;
                SettingsConstants.InitializeSettings(m_settingsManager);
                m_scanDelayMilliseconds = Convert.ToInt32(m_settingsManager.ConfigSettings.GetValue(
                     "LanDiscovery.ScanDelayMilliseconds"));
                m_maxInstNbr = Convert.ToInt32(m_settingsManager.ConfigSettings.GetValue(
                     "LanDiscovery.MaxInstNumber"));
                m_maxGpibNbr = Convert.ToInt32(m_settingsManager.ConfigSettings.GetValue(
                     "LanDiscovery.MaxGpibNumber"));
                m_maxVxiNbr = Convert.ToInt32(m_settingsManager.ConfigSettings.GetValue(
                     "LanDiscovery.MaxVxiNumber"));
                m_maxSerialNbr = Convert.ToInt32(m_settingsManager.ConfigSettings.GetValue(
                     "LanDiscovery.MaxSerialNumber"));
                m_maxUsbNbr = Convert.ToInt32(m_settingsManager.ConfigSettings.GetValue(
                     "LanDiscovery.MaxUsbNumber"));

                int nonResponsiveDeviceSeconds = 
                        Convert.ToInt32(m_settingsManager.ConfigSettings.GetValue(
                            "LanDiscovery.NonResponsiveDeviceTimeoutSeconds"));
                // The setting is in whole seconds: a value of 5 gives 00:00:05.
                mNonResponsiveDeviceTimeout = new TimeSpan(0, 0, nonResponsiveDeviceSeconds);

                int nonResponsiveHostSeconds =
                        Convert.ToInt32(m_settingsManager.ConfigSettings.GetValue(
                            "LanDiscovery.NonResponsiveHostTimeoutSeconds"));
                mNonResponsiveHostTimeout = new TimeSpan(0, 0, nonResponsiveHostSeconds);

                int waitForRemoteClientSeconds =
                        Convert.ToInt32(m_settingsManager.ConfigSettings.GetValue(
                            "LanDiscovery.WaitForAvailableRemoteClientSeconds"));
                mWaitForAvailableRemoteClientTimeout =
                        new TimeSpan(0, 0, waitForRemoteClientSeconds);

                int remoteClientTimeoutSeconds =
                        Convert.ToInt32(m_settingsManager.ConfigSettings.GetValue(
                            "LanDiscovery.RemoteClientTimeoutSeconds"));
                mRemoteClientTimeout = new TimeSpan(0, 0, remoteClientTimeoutSeconds);

                mRemoteClientCountMax = Convert.ToInt32(m_settingsManager.ConfigSettings.GetValue(
                     "LanDiscovery.RemoteClientCountMax"));
            }
         }
		
        public static string HostNameDefault
        {
            get { return ResMgr.GetString("LanDiscovery_HostNameDefault"); }
        }

        /// <summary>
        /// This is read each time a name list is built, so a change applies from the next discovery
        /// call.
        /// </summary>
        public int MaxInstNbr
        {
            get { return m_maxInstNbr; }
            set { m_maxInstNbr = value; }
        }

        public int MaxGpibNbr
        {
            get { return m_maxGpibNbr; }
            set { m_maxGpibNbr = value; }
        }

        public int MaxVxiNbr
        {
            get { return m_maxVxiNbr; }
            set { m_maxVxiNbr = value; }
        }

        public int MaxSerialNbr
        {
            get { return m_maxSerialNbr; }
            set { m_maxSerialNbr = value; }
        }

        public int MaxUsbNbr
        {
            get { return m_maxUsbNbr; }
            set { m_maxUsbNbr = value; }
        }

        /// <summary>
        /// Reading this property clears the flag, so a single read consumes a cancel. Code that
        /// must pass the cancel on to an outer loop sets m_cancelDiscovery again.
        /// </summary>
        public bool CancelDiscoveryTestAndReset
        {
            get
            {
                bool canceled = m_cancelDiscovery;
                if (canceled) m_cancelDiscovery = false;
                return canceled;
            }
        }

        /// <summary>
        /// Gets or sets the maximum number of <see cref="IORemoteClient"/> instances
        /// that are allowed to exist simultaneously.
        /// </summary>
        public int RemoteClientCountMax
        {
            get { return mRemoteClientCountMax; }
            set { mRemoteClientCountMax = value; }
        }

        /// <summary>
        /// Gets the number of <see cref="IORemoteClient"/> instances that are
        /// currently in existence.
        /// </summary>
        public int RemoteClientCount
        {
            // This counts created clients only. A slot reserved in GetRemoteClient whose client is
            // still being created is not included.
            get { return mRemoteClientList.Count; }
        }

        /// <summary>
        /// Gets or sets the <see cref="System.TimeSpan"/> that determines how long
        /// to wait for a device (such as gpib1) to respond before giving up on it.
        /// </summary>
        public TimeSpan NonResponsiveDeviceTimeout
        {
            get { return mNonResponsiveDeviceTimeout; }
            set { mNonResponsiveDeviceTimeout = value; }
        }

        /// <summary>
        /// Gets or sets the <see cref="System.TimeSpan"/> that determines how long
        /// to wait for an LAN instrument server to respond before giving up on it.
        /// </summary>
        public TimeSpan NonResponsiveHostTimeout
        {
            get { return mNonResponsiveHostTimeout; }
            set { mNonResponsiveHostTimeout = value; }
        }

        public bool RemoteNameRespondsWithTimeout(
            IPAddressEX host, string remoteName, TimeSpan timeout)
        {
            return RemoteNameRespondsWithTimeout(true, host, remoteName, timeout);
        }

        /// <summary>
        /// The probe runs on a thread-pool thread. On timeout the result is false, and the probe
        /// goes on in the background with its outcome discarded, still holding any remote client it
        /// took.
        /// </summary>
        public bool RemoteNameRespondsWithTimeout(
            bool useProgressDialog, IPAddressEX host, string remoteName, TimeSpan timeout)
        {
            bool remoteNameResponds = false;
            RemoteNameRespondsDelegate remoteNameRespondsAsync =
                    new RemoteNameRespondsDelegate(RemoteNameResponds);

            IAsyncResult asyncResult = remoteNameRespondsAsync.BeginInvoke(
                useProgressDialog, host, remoteName, null, null);

            bool completed = asyncResult.AsyncWaitHandle.WaitOne(timeout, true);
            if (completed)
            {
                remoteNameResponds = remoteNameRespondsAsync.EndInvoke(asyncResult);
            }
            return remoteNameResponds;
        }

        public bool RemoteNameResponds(IPAddressEX host, string remoteName)
        {
            return RemoteNameResponds(true, host, remoteName);
        }

        private bool RemoteNameResponds(bool useProgressDialog, IPAddressEX host, string remoteName)
        {
            bool remoteNameResponds = false;

            DateTime beginTime = DateTime.Now;

            if (useProgressDialog)
            {
                LogProgress(string.Format(ResMgr.GetString("Progress_Testing"), 
                    remoteName, host.LanName), m_progressMin, m_progressCurrent, m_progressMax);
            }

            string siclAddress = string.Format("{0}[{1}]:{2}", m_iociLan.SiclInterfaceId,
                host.IpAddressString, remoteName);
            IORemoteClient remoteClient;
            int id = SiclOpenRemote(siclAddress, out remoteClient);

            TimeSpan responseTimeSpan = DateTime.Now - beginTime;
            // For example, 12.4 ms gives 12 and 12.5 ms gives 13.
            int responseTimeMs = (int)(responseTimeSpan.TotalMilliseconds + 0.5); // +0.5 prevents truncating, gives rounding.

            // Only whether the open succeeds matters, so the session is closed at once, which also
            // returns the client to the pool. When the open fails, SiclOpenRemote has already
            // returned or killed the client.
            if (id != 0)
            {
                // Close the sicl address
                this.SiclCloseRemote(id, remoteClient);

                remoteNameResponds = true;
                if (useProgressDialog)
                {
                    LogProgress(string.Format(ResMgr.GetString("Progress_Found"), remoteName,
                        host.LanName), m_progressMin, m_progressCurrent, m_progressMax);
                }
            }

            // Test diagnostic stuff...
            if (!useProgressDialog)
            {
                // Columns are padded and the host name cut to 25 characters so that lines from
                // different probes align.
                IoLog.Message(
                    string.Format("{0,-10} on {1,-25} {2,-15}. ({3,4} mSec)",
                    remoteName,
                    host.LanName.Substring(0, Math.Min(25, host.LanName.Length)),
                    (id != 0) ? "responded" : "did not respond",
                    responseTimeMs),
                    "LAN Device Verification");
            }
            return remoteNameResponds;
        }

        public void AddTcpipInstrumentToModel(IocModel iocm, IPAddressEX host, string lanDeviceName)
        {
            IocInstrumentTcpip iocInstrTcpip;
            // FindElement and AddElement run as one step under the lock, so concurrent searches
            // add the LAN interface only once. Every shown writer locks this same model object.
            lock (iocm)
            {
                if (null == iocm.FindElement(m_iociLan.HashKey, IocElementType.Interface))
                    iocm.AddElement(m_iociLan);
            }
            iocInstrTcpip = new IocInstrumentTcpip();
            iocInstrTcpip.VisaInterfaceId = m_iociLan.VisaInterfaceId;
            iocInstrTcpip.SiclInterfaceId = m_iociLan.SiclInterfaceId;
            iocInstrTcpip.IntfSection = m_iociLan.IntfSection;
            iocInstrTcpip.ParentHashKey = m_iociLan.HashKey;
            iocInstrTcpip.IpAddressEx = new IPAddressEX(host);
            iocInstrTcpip.LanDeviceName = lanDeviceName;

            lock (iocm)
            {
                iocm.AddElement(iocInstrTcpip);
            }
		}

		public void AddTcpipInstrumentsToModel(IocModel iocm, IPAddressEX[] hostArray, string lanDeviceName)
		{
            foreach (IPAddressEX host in hostArray)
            {
                AddTcpipInstrumentToModel(iocm, host, lanDeviceName);
            }
		}
        #region Public calls
        public IocModel GetInstrumentsInstEx(IocModel iocm, IPAddressEX[] hostArray)
        {
            string[] remoteNameArray = GetListInst();

            // There is one unit per host for each name, plus one per host. For example, 4 hosts
            // and inst0..inst3 give 4 * 5 = 20.
            m_progressMax =  hostArray.Length * (remoteNameArray.Length + 1);
            m_progressCurrent = 0;

            IPAddressEX[] remoteNameHostArray = hostArray;
            // remoteNameHostArray narrows on each pass. instN is probed only on hosts that
            // answered every earlier inst name, so a host silent on inst1 is never asked for
            // inst2.
            for (int i = 0; i < remoteNameArray.Length; i++)
            {
                if (CancelDiscoveryTestAndReset) break;

                remoteNameHostArray = GetHostsPerRemoteNameWithDelay(
                    remoteNameHostArray, remoteNameArray[i]);

                // This remote name is checked in a special way
                if (i == 1)
                {
                    // Find all of the hosts that accept any remote name
                    IPAddressEX[] gpibInstHosts = GetHostsPerRemoteNameWithDelay(
                        remoteNameHostArray, AgilentIOServerInterface.cUniversalRemoteName);
                   
                    // Strip out the hosts that accept any remote name
                    IPAddressEX[] hostArrayPrevious = remoteNameHostArray;
                    // The universal-name probe ran on remoteNameHostArray itself and returns only
                    // members of its input. The size cannot go negative, and count ends exactly at
                    // the new length. Those hosts keep the inst0 entry already added, but get no
                    // later ones.
                    remoteNameHostArray = new IPAddressEX[(hostArrayPrevious.Length - gpibInstHosts.Length)];

                    int count = 0;
                    for(int j = 0; j < hostArrayPrevious.Length; j++)
                    {
                        bool keep = true;
                        for (int k = 0; k < gpibInstHosts.Length; k++)
                        {
                            // The probe returns the same objects it was given, so == finds them
                            // whether or not IPAddressEX compares by value.
                            if (hostArrayPrevious[j] == gpibInstHosts[k])
                            {
                                keep = false;
                                break;
                            }
                        }
                        if (keep)
                        {
                            remoteNameHostArray[count] = hostArrayPrevious[j];
                            count++;
                        }
                    }
                }
                

                foreach (IPAddressEX host in remoteNameHostArray)
                {
                    AddTcpipInstrumentToModel(iocm, host, remoteNameArray[i]);
                }
            }
            return iocm;
        }


        public IocModel GetServersGpibEx(IocModel iocm, IPAddressEX[] hostArray)
        {
            // Collect all of the gpib servers in iocm
            GetServersGpib(iocm, hostArray, 0);

            return iocm;
        }
        /// <summary>
		/// Discovers instruments connected to a gpib0 device server and adds instruments to an existing model.
		/// </summary>
		/// <param name="iocm"></param> An existing model.
		/// <param name="hostArray">IPAddress EX</param>
		public IocModel GetInstrumentsGpibEx(IocModel iocm, IPAddressEX[] hostArray)
		{
            string methodName = "GetInstrumentsGpibEx";

            // This method runs multiple calls to GetInstrumentsGpib() asynchronously
            iocm = GetInstrumentsAsync(iocm, hostArray, methodName,
                       new GetInstrumentsDelegate(GetInstrumentsGpib),
                       new GetServersDelegate(GetServersGpib));


			return iocm;
        }

        public IocModel GetServersSerialEx(IocModel iocm, IPAddressEX[] hostArray)
        {
            // Serial servers are looked for only outside VXI-11; otherwise the model is returned
            // unchanged.
            if (this.m_iociLan.LanProtocol != IocInterfaceTcpip.Protocol.Vxi11)
            {
                string[] serialServerList = GetListSerial();

                CreateIoDevicesForServerInformation(hostArray,
                  serialServerList, iocm, 0);
            }
            return iocm;
        }

        public IocModel GetInstrumentsSerialEx(IocModel iocm, IPAddressEX[] hostArray)
        {
            // Don't waste any time checking LAN instrument servers if the IocInterfaceTcpip
            // denotes that we're searching for vxi-11 instruments.
            if (this.m_iociLan.LanProtocol == IocInterfaceTcpip.Protocol.Vxi11)
                return iocm;


            // This method uses a combination of asynchronous and synchronous calls.
            string[] remoteInstrNamesArray = GetListSerial();

            m_progressMax = hostArray.Length * (remoteInstrNamesArray.Length + 1);
            m_progressCurrent = 0;

            // A special test is always done at the beginning of discovery
            // to determine which hosts accept ANY remote name passed to them.
            CheckForHostsThatAcceptAnyRemoteName(hostArray);


            bool canceled = false;

            // The rest of the remoteNames are tested in the normal way.
            for (int i = 0; i < remoteInstrNamesArray.Length; i++)
            {
                if (canceled || CancelDiscoveryTestAndReset)
                {
                    canceled = true;
                    break;
                }

                // Determine which hosts respond to this remoteName
                IPAddressEX[] remoteNameHostArray = GetHostsPerRemoteNameWithDelay(
                    hostArray, remoteInstrNamesArray[i]);

                string serialServerInstrumentInfo;

                // Filter out those that accept any remote name 
                // (they have already been determined during the beginning
                // of discovery, so we don't have to do it again.
                foreach (IPAddressEX host in remoteNameHostArray)
                {
                    if (canceled || CancelDiscoveryTestAndReset)
                    {
                        canceled = true;
                        break;
                    }

                    if (HostDoesNotAcceptAnyRemoteName(host))
                    {
                        // This creates a com port as a child of the host.
                        serialServerInstrumentInfo = string.Format(
                            "{0},488", remoteInstrNamesArray[i]);

                        // The device name is, for example, "COM2,488".
                        this.AddTcpipInstrumentToModel(iocm, host, serialServerInstrumentInfo);
                    }
                }
            }

            return iocm;
        }

        public IocModel GetInstrumentsVxiEx(IocModel iocm, IPAddressEX[] hostArray)
        {
            string methodName = "GetInstrumentsVxiEx";

            // This method runs multiple calls to GetInstrumentsVxi() asynchronously
            iocm = GetInstrumentsAsync(iocm, hostArray, methodName,
                   new GetInstrumentsDelegate(GetInstrumentsVxi),
                   new GetServersDelegate(GetServersVxi));
            return iocm;
        }

        public IocModel GetServersUsbEx(IocModel iocm, IPAddressEX[] hostArray)
        {
            // Collect all of the Usb servers in iocm
            GetServersUsb(iocm, hostArray, 0);
            return iocm;
        }

        public IocModel GetInstrumentsUsbEx(IocModel iocm, IPAddressEX[] hostArray)
        {
            string methodName = "GetInstrumentsUsbEx";

            // This method runs multiple calls to GetInstrumentsUsb() asynchronously
            iocm = GetInstrumentsAsync(iocm, hostArray, methodName,
                   new GetInstrumentsDelegate(GetInstrumentsUsb),
                   new GetServersDelegate(GetServersUsb));
            return iocm;
        }
        
        /// <summary>
		/// Cancels the discovery at the next break in processing.
		/// </summary>
		/// <param name="cancel">Cancel discovery if true; else continue discovery.</param>
		public void CancelDiscovery(bool cancel)
		{
			m_cancelDiscovery = cancel;
        }
        #endregion

        #region progress interface
        /// <summary>
        /// -1 means absent for every number, and min 0 is treated as absent too. ("Testing", 0, 5,
        /// 20) logs "Testing: 5 of 20", ("Testing", 2, 5, -1) logs "Testing: 5 (min=2)", and a
        /// count of -1 logs the description alone. The event receives the raw numbers.
        /// </summary>
        private void LogProgress(string description, int min, int count, int max)
        {
            string progressString = string.Format("{0}", description);
            if (count != -1)
            {
                if (min == -1 || min == 0)
                {
                    if (max == -1)
                    {
                        progressString = string.Format("{0}: {1}", description, count);
                    }
                    else
                    {
                        progressString = string.Format("{0}: {1} of {2}",
                            description, count, max);
                    }
                }
                else
                {
                    if (max == -1)
                    {
                        progressString = string.Format("{0}: {1} (min={2})",
                            description, count, min);
                    }
                    else
                    {
                        progressString = string.Format("{0}: {1} of {2} (min={3})",
                            description, count, max, min);
                    }
                }
            }

            IoLog.Message(progressString, "Progress");

            ProgressEventArgs progressEventArgs = new ProgressEventArgs(
                ProgressEventType.Progress, description, count, min, max);
            // This is raised on whichever thread logs, including the thread-pool threads that run
            // probes and searches.
            if (null != SendProgressEvent)
            {
                SendProgressEvent(this, progressEventArgs);
            }
        }

        private void LogProgress(string description)
        {
            LogProgress(description, -1, -1, -1);
        }

        public event ProgressEventHandler SendProgressEvent;
        #endregion progress interface

        #region logic to make remote names
        /// <summary>
        /// Creates an array of all of the possible "instN"
        /// </summary>
        /// <returns></returns>
        public string[] GetListInst()
        {
            int maxInstance = m_maxInstNbr;
            // The upper bound is inclusive: a maximum of 3 gives inst0..inst3. A maximum of -1
            // gives an empty list; below that the size is negative and array creation throws
            // OverflowException.
            string[] lanNameArray = new string[maxInstance + 1];
            for (int inst = 0; inst <= maxInstance; inst++)
            {
                lanNameArray[inst] = string.Format("inst{0}", inst.ToString());
            }
            return lanNameArray;
        }
        public string[] GetListGpib()
        {
            // boolean to indicate whether or not gpib instrument
            // device servers should be auto discovered.
            // Calculate the number of gpib instrument device servers
            // to auto discover and add them to serverList.            
            bool go = !(m_iociLan.LanProtocol == IocInterfaceTcpip.Protocol.Vxi11);
            int maxInstance = m_maxGpibNbr;
            // Outside VXI-11, hpib, hpib7 and hpib8 follow gpib0..gpibN, so N = 3 gives 7 names.
            // Under VXI-11, N = 3 gives gpib0..gpib3 only.
            int maxInst = maxInstance + (go ? 4 : 1);
            string[] serverList = new string[maxInst];
            for (int inst = 0; inst <= maxInstance; inst++)
            {
                serverList[inst] = string.Format("gpib{0}", inst.ToString());
            }
            if (go)
            {
                serverList[maxInstance + 1] = "hpib";
                serverList[maxInstance + 2] = "hpib7";
                serverList[maxInstance + 3] = "hpib8";
            }
            return serverList;
        }
        public string[] GetListVxi()
        {
            // boolean to indicate whether or not gpib instrument
            // device servers should be auto discovered.
            // Calculate the number of vxi instrument device servers
            // to auto discover and add them to serverList.
            bool go = !(m_iociLan.LanProtocol == IocInterfaceTcpip.Protocol.Vxi11);
            int maxInstance = m_maxVxiNbr;
            // Outside VXI-11, "vxi" comes first, so N = 3 gives vxi, vxi0, vxi1, vxi2 and vxi3.
            // Under VXI-11 the plain "vxi" is left out.
            int maxInst = maxInstance + (go ? 2 : 1);
            string[] serverList = new string[maxInst];
            int srvrInd = 0;
            if (go)
            {
                serverList[srvrInd++] = "vxi";
            }
            for (int inst = 0; inst <= maxInstance; inst++)
            {
                serverList[srvrInd++] = "vxi" + inst.ToString();
            }
            return serverList;
        }
        public string[] GetListUsb()
        {
            // Usb is a special case, since it only supports hpusb0 (not usb)
            // and we're keeping non-zero usb instances names around for 
            // backward compatibility.
            // We always return usb0-1-...-N

            int maxInstance = m_maxUsbNbr;
            // The list is built even under VXI-11; GetServersUsb is what skips the probes in that
            // case.
            string[] lanNameArray = new string[maxInstance + 1];
            for (int inst = 0; inst <= maxInstance; inst++)
            {
                lanNameArray[inst] = string.Format("usb{0}", inst.ToString());
            }
            return lanNameArray;
        }
        public string[] GetListSerial()
        {
            // Not really worth the effort... I'm just going to find
            // as many as the customer has configured for us, 
            // and then run a command on each.	
            int maxSerialInstance = m_maxSerialNbr;
            // Unlike the other lists, this bound is exclusive and numbering starts at 1. A value
            // of 4 gives COM1..COM4, and 0 gives an empty list.
            string[] serialServerList = new string[maxSerialInstance];
            for (int inst = 0; inst < maxSerialInstance; inst++)
            {
                serialServerList[inst] = string.Format("COM{0}", (inst + 1).ToString());
            }
            return serialServerList;
        }
        #endregion logic to make remote names

        #region Server enumeration
        /// <summary>
        /// Inserts all of the Gpib servers that are present on any of the hosts
        /// in hostArray.
        ///
        /// The IocModel returned may have multiple gpib0, gpibN, hpib, hpib7, hpib8
        /// </summary>
        /// <param name="iocm"></param>
        /// <param name="hostArray"></param>
        /// <param name="progressMaxOffset"></param>
        /// <returns></returns>
        private IocModel GetServersGpib(IocModel iocm, IPAddressEX[] hostArray, int progressMaxOffset)
        {
            string[] gpibServerList = this.GetListGpib();
            this.CreateIoDevicesForServerInformation(hostArray,
                gpibServerList, iocm, progressMaxOffset);
            return iocm;
        }
        #endregion



        #region Server enumeration
        /// <summary>
        /// Inserts all of the Usb servers that are present on any of the hosts
        /// in hostArray.
        ///
        /// The IocModel returned will usually have multiple usb0, usbN
        /// </summary>
        /// <param name="iocm"></param>
        /// <param name="hostArray"></param>
        /// <param name="progressMaxOffset"></param>
        /// <returns></returns>
        private IocModel GetServersUsb(IocModel iocm, IPAddressEX[] hostArray, int progressMaxOffset)
        {
            string[] usbServerList = this.GetListUsb();
            if (this.m_iociLan.LanProtocol != IocInterfaceTcpip.Protocol.Vxi11)
            {
                this.CreateIoDevicesForServerInformation(hostArray,
                         usbServerList, iocm, progressMaxOffset);
            }
            return iocm;
        }
        #endregion

        #region Server enumeration
        /// <summary>
        /// Inserts all of the Vxi servers that are present on any of the hosts
        /// in hostArray.
        ///
        /// The IocModel returned will usually have multiple vxi0, vxiN
        /// </summary>
        /// <param name="iocm"></param>
        /// <param name="hostArray"></param>
        /// <returns></returns>
        private IocModel GetServersVxi(IocModel iocm, IPAddressEX[] hostArray, int progressMaxOffset)
        {
            string[] vxiServerList = this.GetListVxi();
            this.CreateIoDevicesForServerInformation(hostArray,
                  vxiServerList, iocm, progressMaxOffset);

            return iocm;
        }
        #endregion

        private void CreateIoDevicesForServerInformation(
                IPAddressEX[] hostArray, string[] remoteInstrNames,
                IocModel iocModel, int progressMaxOffset)
        {
            // The maximum is (hosts + offset) * (names + 1). For example, 4 hosts, an offset of 4
            // from GetInstrumentsAsync and 7 gpib names give 8 * 8 = 64. The *Ex server calls pass
            // an offset of 0.
            m_progressMax = (hostArray.Length + progressMaxOffset) * (remoteInstrNames.Length + 1);
            m_progressCurrent = 0;

            lock (iocModel)
            {
                if (null == iocModel.FindElement(m_iociLan.HashKey, IocElementType.Interface))
                    iocModel.AddElement(m_iociLan);
            }

            // A special test is always done at the beginning of discovery
            // to determine which hosts accept ANY remote name passed to them.
            CheckForHostsThatAcceptAnyRemoteName(hostArray);


            // The rest of the remoteNames are tested in the normal way.
            for (int i = 0; i < remoteInstrNames.Length; i++)
            {
                if (this.CancelDiscoveryTestAndReset)
                {
                    // The getter above cleared the flag. It is set again so that
                    // GetInstrumentsAsync, which polls the same getter after this returns, also
                    // stops.
                    m_cancelDiscovery = true;
                    return;
                }

                // Determine which hosts respond to this remoteName
                IPAddressEX[] remoteNameHostArray = GetHostsPerRemoteNameWithDelay(
                                                           hostArray, remoteInstrNames[i]);

                // Filter out those that accept any remote name 
                // (they have already been determined during the beginning
                // of discovery, so we don't have to do it again.
                foreach (IPAddressEX host in remoteNameHostArray)
                {
                    // This definitely needs to filter out hosts that accept any remote name,
                    // since the non-file-based autodiscovery relies only 100% upon this logic.
                    if (HostDoesNotAcceptAnyRemoteName(host))
                    {
                        IocInstrumentTcpip iocInstrTcpip = new IocInstrumentTcpip();

                        iocInstrTcpip.IpAddressEx = host;
                        iocInstrTcpip.VisaInterfaceId = m_iociLan.VisaInterfaceId;
                        // This stores the full openable address, "<interface>[<LanName>]:<remote
                        // name>", which the GetInstruments methods pass straight to
                        // SiclOpenRemote. It uses LanName, not the IP string.
                        iocInstrTcpip.SiclInterfaceId = string.Format("{0}[{1}]:{2}",
                            m_iociLan.SiclInterfaceId, host.LanName, remoteInstrNames[i]);
                        iocInstrTcpip.IntfSection = m_iociLan.IntfSection;
                        iocInstrTcpip.ParentHashKey = m_iociLan.HashKey;

                        // Add the address field
                        iocInstrTcpip.VisaAddress = string.Format("{0}::{1}::{2}::INTFC",
                                iocInstrTcpip.VisaInterfaceId, host.LanName, remoteInstrNames[i]);

                        lock (iocModel)
                        {
                            iocModel.AddElement(iocInstrTcpip);
                        }
                    }
                }
            }
        }

        private void CheckForHostsThatAcceptAnyRemoteName(IPAddressEX[] hostArray)
        {
            lock (m_acceptsAllRemoteNamesLock)
            {
                // The lock makes concurrent first callers share a single probe. The flag is never
                // cleared, so the result is fixed by the hosts of the first call.
                if (m_acceptsAllRemoteNamesChecked == false)
                {
                    //  Determine which hosts respond to any remote name
                    m_acceptsAllRemoteNamesArray = GetHostsPerRemoteNameWithDelay(
                        hostArray, AgilentIOServerInterface.cUniversalRemoteName);

                    m_acceptsAllRemoteNamesChecked = true;
                }
            }
        }

        private bool HostDoesNotAcceptAnyRemoteName(IPAddressEX host)
        {
            bool hostDoesNotAcceptAnyRemoteName = true;
            foreach (IPAddressEX host2 in m_acceptsAllRemoteNamesArray)
            {
                if (host == host2)
                {
                    hostDoesNotAcceptAnyRemoteName = false;
                    break;
                }
            }
            return hostDoesNotAcceptAnyRemoteName;
        }

        /// <summary>
		/// Determines whether a server is excluded from a scan of LAN instruments.
		/// </summary>
		/// <param name="ipAddressEx">IPAddressEX to use to check exclusion.</param>
		/// <returns>True if excluded; else false.</returns>
		private bool IsServerExcluded(IPAddressEX ipAddressEx)
		{
			bool serverExcluded = false;
            string ipString = ipAddressEx.IpAddressString;
            for (int j = 0; j < m_excludeList.Length; j++)
			{
                if (m_excludeList[j] == ipString)
				{
					serverExcluded = true;
					break;
				}
			}

            if (!serverExcluded)
            {
                foreach (string entry in (string[])m_nonResponsiveArrayList.ToArray(typeof(string)))
                {
                    if (entry == ipString)
                    {
                        serverExcluded = true;
                        break;
                    }
                }
            }

			return serverExcluded;
		}

        #region Asynchronous processing code
        /// <summary>
        /// Inserts all of the Gpib instruments that are visible
        /// on gpibServer.
        ///
        /// For example, if gpibServer is gpib0 on 1.2.3.4 and
        /// 1.2.3.4 has an instrument located at primary address 7,
        /// then iocm will have an element "gpib0,7" inserted.
        /// 
        /// </summary>
        /// <param name="iocm"></param>
        /// <param name="gpibServer"></param>
        /// <returns></returns>
        private IocModel GetInstrumentsGpib(IocModel iocm,
            IocInterfaceTcpip lanInterface, IocInstrumentTcpip gpibServer)
        {
            // do Gpib device discovery on this card
            // Note: this must be called after SiclOpen(), to set 
            // up ini (N.B. GpibSearchUninitialize() must be called before SiclClose().
            // They always belong together.

            IORemoteClient remoteClient;
            int id = SiclOpenRemote(gpibServer.SiclInterfaceId, out remoteClient);
            // When id is 0, SiclOpenRemote has already returned or killed the client, so there is
            // nothing to close here.
            if (id == 0)
            {
                // observed: id == 0 : happens because hpib8 does not exist
                // and id == 0x80 returned as error condition
                // BUT
                // even if id = 0x80, some GpibSearchInit() succeed.
                // Solution... check both conditions.
                return iocm;
            }
            bool bOk;
            int ourGpibaddr;
            // Note: GpibSearchInitialize() OUTPUT Parameters
            // -----------------------------
            bOk = remoteClient.GPIBSearchInitialize(id, out ourGpibaddr);
            // if bOk, then gpibInst has been searched properly.
            //         ourGpibAddr = (encoded) address of the gpib interface card we're searching on
            // if !bOk, then fall thru and close(
            //         ourGpibAddr = Undefined
            //
            if (!bOk)
            {
                // Initialization failed, so no uninitialize call is paired with it. Only the
                // session is closed, and its client goes back to the pool.
                SiclCloseRemote(id, remoteClient);
                return iocm;
            }

            // basic scan loop
            int ourDevAddr = 0;
            int ourSecAddr = -1;
            while (true)
            {
                // ourSecAddr -1 probes the primary address alone, and 0..31 probe secondaries.
                // Passing 31 moves to the next primary, so primaries 0..30 are covered and each
                // takes at most 33 probes.
                if (ourSecAddr > 31)
                {
                    ourDevAddr++;
                    ourSecAddr = -1;
                }
                if (ourDevAddr > 30)
                {
                    break;
                }
                if (CancelDiscoveryTestAndReset)
                {
                    // The getter clears the flag. Setting it again lets the wait loop in
                    // GetInstrumentsAsync see the cancel.
                    m_cancelDiscovery = true;
                    break;
                }

                // This is reached only with ourSecAddr still -1, since every change of primary
                // resets it, so skipping ahead needs no reset. If the card sits at 30, the skip
                // ends the scan.
                if (ourDevAddr == ourGpibaddr)
                {
                    // don't scan our gpib interface card;
                    // the wc doesn't like it
                    ourDevAddr++;
                    continue;
                }

                // does the device exist?
                if (true == remoteClient.GPIBDevFound(id, ourGpibaddr, ourDevAddr, ourSecAddr))
                {
                    string logMessage = string.Empty;
                    if (ourSecAddr == -1)
                    {
                        logMessage = string.Format(ResMgr.GetString("Progress_FoundPrimary"), 
                            gpibServer.RemoteName, ourDevAddr.ToString(), gpibServer.LanName);
                    }
                    else
                    {
                        logMessage = string.Format(ResMgr.GetString("Progress_FoundPrimaryPlusSecondary"), 
                            gpibServer.RemoteName, ourDevAddr.ToString(), ourSecAddr.ToString(), 
                            gpibServer.LanName);
                    }
                    this.LogProgress(logMessage, m_progressMin, m_progressCurrent, m_progressMax);

                    if (ourSecAddr == -1)
                    {
                        string lanDeviceName = string.Format("{0},{1}", 
                            gpibServer.LanDeviceName, ourDevAddr);
                        AddTcpipInstrumentToModel(iocm, gpibServer.IpAddressEx, lanDeviceName);

                        // A primary that answers by itself is recorded as "<prefix>,<primary>",
                        // for example gpib0,7. Setting 32 skips its secondaries, because the
                        // increment below passes 31 and moves on.
                        ourSecAddr = 32;
                    }
                    else
                    {
                        // Secondaries 1..31 are reached only when the primary alone was silent and
                        // secondary 0 answered. Each one that answers is recorded as
                        // "<prefix>,<primary>,<secondary>", for example gpib0,9,3.
                        string lanDeviceName = string.Format("{0},{1},{2}",
                            gpibServer.LanDeviceName, ourDevAddr, ourSecAddr);
                        AddTcpipInstrumentToModel(iocm, gpibServer.IpAddressEx, lanDeviceName);
                    }
                }
                else if (ourSecAddr == 0)
                {
                    // don't do secondary search unless indicated;
                    // wc does not like that either
                    ourSecAddr = 32;
                    continue;
                }

                ourSecAddr++;

            } /* endwhile  (scanning gpib instruments) */

            // close the gpib device
            remoteClient.GPIBSearchUninitialize(id);
            SiclCloseRemote(id, remoteClient);
            return iocm;
		}

        /// <summary>
        /// Insert all of the Usb instruments that are available on
        /// any USB instrument port of the host.
        /// </summary>
        /// <param name="iocm"></param>
        /// <param name="usbServer"></param>
        /// <returns></returns>
        private IocModel GetInstrumentsUsb(IocModel iocm, 
                IocInterfaceTcpip lanInterface, 
                IocInstrumentTcpip usbServer)
        {
            IORemoteClient remoteClient;
            int id = SiclOpenRemote(usbServer.SiclInterfaceId, out remoteClient);
            if (id != 0)
            {
                byte[] usbVisaStr = new byte[256];
                usbVisaStr[0] = 31;  // IOC_USB_FIND_FIRST_CNN
                usbVisaStr[1] = 1;   // IOC_USB_FIND_BY_INSTRUMENTS

                // IOC_USB_FIND_FIRST_CNN:
                // Get the first connection in classList
                int errorNum = remoteClient.USBFindDevice(id, ref usbVisaStr);
                if (errorNum != 0)
                {
                    SiclCloseRemote(id, remoteClient);
                    return iocm;
                }

                // Addresses are read only from the find-next calls below, which repeat until one
                // returns non-zero.
                usbVisaStr[0] = 32;
                do
                {
                    // IOC_USB_FIND_NEXT_CNN:
                    // Get next connection in classList
                    errorNum = remoteClient.USBFindDevice(id, ref usbVisaStr);
                    if (errorNum == 0)
                    {
                        // The address is a zero terminated string starting at the offset in byte 3
                        int usbAddressStart = usbVisaStr[3];
                        // Byte 3 is at most 255, so the start is always inside the 256-byte
                        // buffer. With no terminator, the scan stops at the buffer end and gives a
                        // shorter string, not an overrun.
                        int usbAddressEnd = usbAddressStart;
                        while (usbAddressEnd < 256 && usbVisaStr[usbAddressEnd] != 0)
                        {
                            usbAddressEnd++;
                        }

                        string usbAddressStr = System.Text.Encoding.ASCII.GetString(
                            usbVisaStr, usbAddressStart, usbAddressEnd - usbAddressStart);

                        string[] tmpStrArray;
                        int separatorCount;

                        try
                        {
                            // The address is split on "::" into at most four fields, with the
                            // fourth defaulting to "0", and separatorCount counts the fields seen.
                            // "A::B::C" becomes "A::B::C::0", "A::B::C::D::E" drops "E", and
                            // "A::B" (count 2) is left unchanged.
                            tmpStrArray = new string[] { string.Empty, string.Empty, string.Empty, "0" };
                            separatorCount = 0;
                            int p = 0;
                            string tmpStr = usbAddressStr;
                            for (int i = 0; i < tmpStrArray.Length; i++)
                            {
                                p = tmpStr.IndexOf(":");
                                separatorCount++;
                                if (p < 0)
                                {
                                    tmpStrArray[i] = tmpStr;
                                    break;
                                }
                                tmpStrArray[i] = tmpStr.Substring(0, p);
                                // This skips the two-character "::" separator. An address that
                                // ends in a separator stops the split there.
                                p = p + 2;
                                if (p >= tmpStr.Length)
                                {
                                    break;
                                }
                                tmpStr = tmpStr.Substring(p);
                            }
                            if (separatorCount > 2)
                            {
                                usbAddressStr = string.Format(
                                     "{0}::{1}::{2}::{3}",
                                     tmpStrArray[0], tmpStrArray[1], tmpStrArray[2], tmpStrArray[3]);
                            }
                        }
                        catch
                        {
                            // do nothing; continue looking for other
                            // USB devices
                            IoLog.Error(string.Format(
                                "Parsing error on remote USB name: {0}", 
                                    usbAddressStr), "LanDiscovery.GetInstrumentUsb");
                        }
                        // This line is reached after a parse error as well, with the string as
                        // read from the buffer, so the device is still added as "<server device
                        // name>[<address>]".
                        string usbDeviceName = string.Format(
                            "{0}[{1}]", usbServer.LanDeviceName, usbAddressStr);
                        AddTcpipInstrumentToModel(iocm, usbServer.IpAddressEx, usbDeviceName);
                    }
                }
                while (errorNum == 0);

                // The result of the close request is not checked; the session is closed afterwards
                // either way.
                usbVisaStr[0] = 33;  // IOC_USB_FIND_CLOSE
                remoteClient.USBFindDevice(id, ref usbVisaStr);

                SiclCloseRemote(id, remoteClient);
            }
            return iocm;
        }

        /// <summary>
        /// Inserts all of the Vxi instruments that are visible
        /// on vxi0 of vxiServer.
        ///
        /// For example, if vxiServer is 1.2.3.4 and
        /// 1.2.3.4 has an instrument located at
        /// vxi0,7,
        /// 
        /// then iocm will have an element inserted
        /// 
        /// vxi0,7
        /// 
        /// </summary>
        /// <param name="iocm"></param>
        /// <param name="vxiServer"></param>
        /// <returns></returns>
        private IocModel GetInstrumentsVxi(IocModel iocm, 
             IocInterfaceTcpip lanInterface, IocInstrumentTcpip vxiServer)
        {
            IORemoteClient remoteClient;
            int id = SiclOpenRemote(vxiServer.SiclInterfaceId, out remoteClient);
            if (id != 0)
            {
                bool vxiDeviceFound;
                // Logical addresses 0..255 are each probed once. A hit is recorded as
                // "<prefix>,<address>", for example vxi0,7.
                for (int vxiLogAddr = 0; vxiLogAddr < 256; vxiLogAddr++)
                {
                    // The getter clears the flag. Setting it again lets the wait loop in
                    // GetInstrumentsAsync see the cancel.
                    if (this.CancelDiscoveryTestAndReset)
                    {
                        m_cancelDiscovery = true;
                        break;
                    }

                    vxiDeviceFound = remoteClient.VXIDevFound(id, vxiLogAddr);
                    if (vxiDeviceFound)
                    {
                        string logMessage = string.Format(ResMgr.GetString("Progress_FoundPrimary"), 
                            vxiServer.RemoteName, vxiLogAddr.ToString(),vxiServer.LanName);
                        this.LogProgress(logMessage);

                        string lanDeviceName = string.Format("{0},{1}",
                            vxiServer.LanDeviceName, vxiLogAddr);
                        AddTcpipInstrumentToModel(iocm, vxiServer.IpAddressEx, lanDeviceName);
                    }
                }
                SiclCloseRemote(id, remoteClient);
            }
            return iocm;
        }

        /// <summary>
        /// Finds all of the hosts in serverList that respond to specified remoteName.
        /// </summary>
        /// <param name="serverList"><i>in</i>. List of IP address strings of devices to test 
        /// to see that they respond to the remoteName.</param>
        /// <param name="remoteName"><i>in</i>. Device name to test for.</param>
        private IPAddressEX[] GetHostsPerRemoteNameWithDelay(
                IPAddressEX[] serverList, string remoteName)
        {
            // Consume any unused portion of the configured scan delay
            if (m_scanStartTicks != 0)
            {
                // UtcNow keeps daylight-saving shifts out of the elapsed time.
                DateTime nowUtcDt = DateTime.UtcNow;
                long nowUtcTicks = nowUtcDt.Ticks;
                long elapsedTicks = nowUtcTicks - m_scanStartTicks;
                // Ticks are 100 ns, so this rounds to the nearest millisecond: 1,204,999 ticks
                // give 120 and 1,205,000 give 121. With a 300 ms delay and 120 ms elapsed, the
                // sleep is 180 ms; a round that took longer than the delay does not sleep.
                long tmpMs = (elapsedTicks + 5000) / 10000; // make temporary value for rounding
                if (tmpMs < m_scanDelayMilliseconds)
                {
                    int delayMs = (int)(m_scanDelayMilliseconds - tmpMs);
                    System.Threading.Thread.Sleep(delayMs);
                }
            }
            // The time is stamped before the round runs, so the next delay counts from this
            // round's start. A slow round therefore adds no extra wait.
            m_scanStartTicks = DateTime.UtcNow.Ticks;

            return GetHostsPerRemoteNameAsync(serverList, remoteName);
        }


        /// <summary>
        /// Delegates are used. Processes multiple hosts concurrently.
        /// </summary>
        /// <param name="serverList"></param>
        /// <param name="remoteName"></param>
        /// <returns></returns>
        private IPAddressEX[] GetHostsPerRemoteNameAsync(
                IPAddressEX[] serverList, string remoteName)
        {
            // Up to two idle clients are put in place before the probes start.
            this.PreloadRemoteClientQueue();

            IPAddressEX[] hostArray = new IPAddressEX[0];

            // Filter out the hosts that don't accept any remote name requests
            ArrayList hostArrayList = new ArrayList();
            // Besides the fixed exclude list, this drops hosts that timed out in any earlier
            // round.
            for (int i = 0; i < serverList.Length; i++)
            {
                // Filter out the "0.0.0.0" pseudo device
                // which exists on almost all LAN system using SICL
                if (!this.IsServerExcluded(serverList[i]))
                {
                    hostArrayList.Add(serverList[i]);
                }
            }
            IPAddressEX[] hostArrayFiltered = (IPAddressEX[])hostArrayList.ToArray(typeof(IPAddressEX));


            // These inner ones actually do the work
            // find all devices connected to inst on this system;
            // If this function returns it is either because the device was found,
            // or for the allocated timeout expiration.
            List<RemoteNameRespondsAsyncInfo> remoteNameRespondsAsyncArrayList
                = new List<RemoteNameRespondsAsyncInfo>();
            foreach (IPAddressEX serverEx in hostArrayFiltered)
            {
                // The direct read catches a cancel that another loop has already set again. Either
                // way the flag is left set, so the wait loop below stops without starting more
                // probes.
                if (m_cancelDiscovery || this.CancelDiscoveryTestAndReset)
                {
                    m_cancelDiscovery = true;
                    break;
                }
                RemoteNameRespondsDelegate remoteNameRespondsAsyncPtr
                    = new RemoteNameRespondsDelegate(RemoteNameResponds);
                IAsyncResult asyncResult = remoteNameRespondsAsyncPtr.BeginInvoke(true,
                    serverEx, remoteName, null, null);

                RemoteNameRespondsAsyncInfo remoteNameRespondsAsync =
                    new RemoteNameRespondsAsyncInfo(
                       remoteNameRespondsAsyncPtr, asyncResult, serverEx);
                remoteNameRespondsAsyncArrayList.Add(remoteNameRespondsAsync);

                // This gets rid of a delay that we got in the serial original.
                // This delay appears to have been unnecessarily introduced.
                // At least we can get some parallelism doing this way.
                System.Threading.Thread.Sleep(100);

            }

            // Wait for each of these inner ones to complete
            ArrayList hostList = new ArrayList();
            DateTime dtFirst = DateTime.Now;
            bool timedOut = false;
            {
                bool logProgress = true;
                int waitCount = 0;
                while (true)
                {
                    if (m_cancelDiscovery)
                    {
                        break;
                    }

                    RemoteNameRespondsAsyncInfo remoteNameRespondsAsyncFirst = null;
                    foreach (RemoteNameRespondsAsyncInfo remoteNameRespondsAsync
                            in remoteNameRespondsAsyncArrayList)
                    {
                        remoteNameRespondsAsyncFirst = remoteNameRespondsAsync;
                        if (this.CancelDiscoveryTestAndReset)
                        {
                            m_cancelDiscovery = true;
                            break;
                        }
                        if (remoteNameRespondsAsync.asyncResult.IsCompleted)
                        {

                            bool response = remoteNameRespondsAsync.remoteNameRespondsAsync.EndInvoke(
                                remoteNameRespondsAsync.asyncResult);

                            if (response)
                            {
                                hostList.Add(remoteNameRespondsAsync.ipAddressEX);
                            }
                            // Every finished probe counts toward m_progressMax, whether the host
                            // answered or not.
                            m_progressCurrent++;
                            remoteNameRespondsAsyncArrayList.Remove(remoteNameRespondsAsync);

                            waitCount = 0;
                            logProgress = true;
                            dtFirst = DateTime.Now;

                            // Each pass ends at most one probe and breaks right after Remove,
                            // because continuing the foreach after the list changes would throw.
                            // Every completion therefore costs one 100 ms sleep.
                            break;
                        }
                    }
                    if (remoteNameRespondsAsyncArrayList.Count == 0)
                    {
                        break;
                    }

                    waitCount++;
                    System.Threading.Thread.Sleep(100);

                    // Log how things are progressing
                    if (logProgress && remoteNameRespondsAsyncFirst != null && waitCount > 9)
                    {
                        string remoteNameLog = string.Format(ResMgr.GetString("Progress_Waiting"),
                            remoteName, remoteNameRespondsAsyncFirst.ipAddressEX.LanName);
                        this.LogProgress(remoteNameLog, m_progressMin, m_progressCurrent, m_progressMax);
                        waitCount = 0;
                        logProgress = false;
                    }

                    // Timeout.  If certain servers are unresponsive, stop looking at them.
                    TimeSpan tsDelta = DateTime.Now - dtFirst;
                    // The clock restarts at every completion, so a round ends only when no probe
                    // finishes for mNonResponsiveHostTimeout. With 5 s, probes finishing every 3 s
                    // never time out.
                    if (tsDelta > this.mNonResponsiveHostTimeout)
                    {
                        timedOut = true;
                        break;
                    }
                }

                if (timedOut || m_cancelDiscovery)
                {
                    if (timedOut)
                    {
                        IoLog.Error(string.Format(
                           "Timeout while checking {0}", remoteName), 
                           "LanDiscovery.GetHostsPerRemoteNameAsync");

                        foreach (RemoteNameRespondsAsyncInfo info
                                        in remoteNameRespondsAsyncArrayList)
                        {
                            // Hosts still pending are skipped by every later probe, through
                            // IsServerExcluded, for the life of this instance. Their probes keep
                            // running and keep their remote clients until SiclOpen returns.
                            m_nonResponsiveArrayList.Add(
                                info.ipAddressEX.IpAddressString);
                        }
                    }
                    else
                    {
                        IoLog.Message("Discovery canceled by user:", 
                                "LanDiscovery.GetHostsPerRemoteNameAsync");
                    }

                    IoLog.Indent();
                    foreach (RemoteNameRespondsAsyncInfo info
                            in remoteNameRespondsAsyncArrayList)
                    {
                        IoLog.Message(info.ipAddressEX.LanName, 
                            string.Format("{0} skipped on ", remoteName));
                    }
                    IoLog.Unindent();
                }
            }
            // The result holds the same objects that were passed in, in completion order, so
            // callers can match them with ==.
            hostArray = (IPAddressEX[])hostList.ToArray(typeof(IPAddressEX));
            return hostArray;
        }
        #endregion

        #region Asynchronous calls
        /// <summary>
        /// Template method for GetInstrumentsGpibEx and GetInstrumentsVxiEx
        /// </summary>
        /// <param name="iocm"></param>
        /// <param name="hostArray"></param>
        /// <param name="GetInstrumentsMethodPointer">Pointer to a 
        /// method that calls methodName</param>
        /// <param name="methodName"></param>
        /// <returns></returns>
        private IocModel GetInstrumentsAsync(IocModel iocm, IPAddressEX[] hostArray, 
            string methodName,
            GetInstrumentsDelegate GetInstrumentsMethodPointer, 
            GetServersDelegate GetServersMethodPointer)
        {
            string progressMessage = string.Empty;
            bool canceled = false;

            // "hostArray.Length / 4" ratio previously
            // was added to account for
            // the expected amount of servers there will be per card (gpib/vxi).
            // This is relevant since this is progress counting. For now I will not
            // bother re-creating this feature, since I don't understand it.
            int progressMaxOffset = hostArray.Length;

            // We have to allow also to autodiscover all of the
            // gpib0 or vxi0 servers that exist on hostArray.
            IocModel iocmServerInfo = new IocModel();
            // Servers go into a separate model that is used only to list them. The instruments
            // found go into the caller's iocm, which each search receives and returns.
            iocmServerInfo = GetServersMethodPointer.Invoke(
                   iocmServerInfo, hostArray, progressMaxOffset);


            // Collect all of the server conenctions
            ICollection conns = iocmServerInfo.GetDevices();
            // m_progressCurrent already counts the probes made by the server search, and each
            // instrument search adds one more. For example, 12 probes and 3 servers give a maximum
            // of 15.
            m_progressMax = conns.Count + m_progressCurrent;

            // Instrument TCPIP elements are okay as input elements to GetInstrumentsGpib
            // since they are derived from IocInterfaceSicl
            List<GetInstrumentsAsyncInfo> GetInstrumentsAsyncArrayList
                = new List<GetInstrumentsAsyncInfo>();
            foreach (IocInstrumentTcpip iocInstrTcpip in conns)
            {
                if (CancelDiscoveryTestAndReset)
                {
                    canceled = true;
                    break;
                }

                GetInstrumentsDelegate getInstrumentsAsyncPtr
                    = new GetInstrumentsDelegate(GetInstrumentsMethodPointer);

                // Call the instrument discovery method asynchronously
                IAsyncResult asyncResult = getInstrumentsAsyncPtr.BeginInvoke(iocm, this.m_iociLan,
                     iocInstrTcpip, null, null);

                GetInstrumentsAsyncInfo getInstrumentsGpibAsync = new GetInstrumentsAsyncInfo(
                     getInstrumentsAsyncPtr, asyncResult, iocInstrTcpip);

                GetInstrumentsAsyncArrayList.Add(getInstrumentsGpibAsync);

                // This gets rid of a delay that we got in the serial original.
                // This delay appears to have been unnecessarily introduced.
                // At least we can get some parallelism doing this way.
                System.Threading.Thread.Sleep(100);
            }

            // Wait for each of these inner ones to complete
            DateTime dtFirst = DateTime.Now;
            bool timedOut = false;
            {
                bool logProgress = true;
                int waitCount = 0;
                while (true)
                {
                    if (canceled)
                    {
                        break;
                    }

                    GetInstrumentsAsyncInfo getInstrumentsAsyncFirst = null;
                    foreach (GetInstrumentsAsyncInfo asyncInfo
                                in GetInstrumentsAsyncArrayList)
                    {
                        getInstrumentsAsyncFirst = asyncInfo;
                        if (CancelDiscoveryTestAndReset)
                        {
                            // The windows calls to the TCPIP stack
                            // continue on blocking other threads.
                            canceled = true;
                            break;
                        }
                        if (asyncInfo.asyncResult.IsCompleted)
                        {
                            // EndInvoke has to be called on the delegate that began the call,
                            // which is why the info object keeps it. The shown searches return the
                            // iocm they were given.
                            iocm = asyncInfo.getInstrumentsAsync.EndInvoke(asyncInfo.asyncResult);

                            m_progressCurrent++;
                            progressMessage = string.Format(
                                ResMgr.GetString("Progress_CheckingForInstruments"), 
                                asyncInfo.iocInstrument.RemoteName, 
                                asyncInfo.iocInstrument.LanName);
                            this.LogProgress(progressMessage, m_progressMin,
                                m_progressCurrent, m_progressMax);

                            GetInstrumentsAsyncArrayList.Remove(asyncInfo);

                            waitCount = 0;
                            logProgress = true;
                            dtFirst = DateTime.Now;

                            break;
                        }
                    }
                    if (GetInstrumentsAsyncArrayList.Count == 0)
                    {
                        break;
                    }

                    waitCount++;
                    System.Threading.Thread.Sleep(100);

                    // Log how things are progressing
                    if (logProgress && getInstrumentsAsyncFirst != null && waitCount > 9)
                    {
                        progressMessage = string.Format(
                            ResMgr.GetString("Progress_Waiting"),
                            getInstrumentsAsyncFirst.iocInstrument.RemoteName,
                            getInstrumentsAsyncFirst.iocInstrument.LanName);
                        this.LogProgress(progressMessage, m_progressMin,
                            m_progressCurrent, m_progressMax);
                        waitCount = 0;
                        logProgress = false;
                    }

                    // Timeout.  If certain servers are unresponsive, stop looking at them.
                    TimeSpan tsDelta = DateTime.Now - dtFirst;
                    // As with host probes, the clock restarts at each completion. The wait ends
                    // only after mNonResponsiveDeviceTimeout passes with no search finishing.
                    if (tsDelta > this.mNonResponsiveDeviceTimeout)
                    {
                        timedOut = true;
                        break;
                    }
                }

                if (timedOut || canceled)
                {
                    if (timedOut)
                    {
                        IoLog.Error("Timeout while discovering instruments:", 
                            string.Format("LanDiscovery.{0}", methodName));

                        foreach (GetInstrumentsAsyncInfo asyncInfo
                                        in GetInstrumentsAsyncArrayList)
                        {
                            // The whole host is marked, not just the stalled server, so one
                            // stalled server drops that host from every later probe round.
                            m_nonResponsiveArrayList.Add(
                                asyncInfo.iocInstrument.IpAddressEx.IpAddressString);
                        }
                    }
                    else
                    {
                        IoLog.Message("Discovery canceled by user:", 
                            string.Format("LanDiscovery.{0}", methodName));
                    }

                    IoLog.Indent();
                    foreach (GetInstrumentsAsyncInfo asyncInfo
                            in GetInstrumentsAsyncArrayList)
                    {
                        IoLog.Message(asyncInfo.iocInstrument.IpAddressEx.LanName,
                            string.Empty);
                    }
                    IoLog.Unindent();
                }

                if (canceled == false)
                {
                    progressMessage = ResMgr.GetString(
                        "LanDiscovery_DoneCheckingForInstruments");
                    this.LogProgress(progressMessage, 0,
                        m_progressMax, m_progressMax);
                }

            }

            return iocm;
        }
        #endregion // Asynchronous calls

        /// <summary>
        /// A non-zero id leaves the client with the caller, who releases it through
        /// SiclCloseRemote. A zero id means one of three things: the client is already back in the
        /// queue, it was killed and set to null for not responding, or no client was free.
        /// </summary>
        protected int SiclOpenRemote(string siclAddress, out IORemoteClient remoteClient)
		{
			int id = 0;

            remoteClient = this.GetRemoteClientWait(mWaitForAvailableRemoteClientTimeout);
            if (remoteClient != null)
            {
                // The port name is read first so the log can still name the port after the client
                // is disposed.
                string portName = remoteClient.PortName;

                bool responded;
                id = remoteClient.SiclOpen(siclAddress, mRemoteClientTimeout,
                                                                out responded);
                if (responded)
                {
                    if (id == 0)
                    {
                        this.UnGetRemoteClient(remoteClient);
                    }
                }
                else
                {
                    this.KillRemoteClient(remoteClient);

                    IoLog.Message(string.Format(
                        "{0} failed to respond in {1} seconds.  {2} has been killed.",
                        siclAddress, mRemoteClientTimeout.TotalSeconds, portName),
                        "SiclOpenRemote");
                    remoteClient = null;
                }
            }
            else
            {
                IoLog.Message(string.Format(
                    "No IORemoteServer available to open {0} after {1} seconds",
                    siclAddress, mWaitForAvailableRemoteClientTimeout.TotalSeconds),
                    "SiclOpenRemote");
            }

            return id;
        }

        protected int SiclCloseRemote(int id, IORemoteClient remoteClient)
        {
            // Nothing is closed or returned to the pool unless both an id and a client are
            // present. In that case the initial value is returned unchanged.
            int errorNum = 128;
            if (id != 0 && remoteClient != null)
            {
                errorNum = remoteClient.SiclClose(id);
                this.UnGetRemoteClient(remoteClient);
            }
            return errorNum;
        }





        private IORemoteClient GetRemoteClientWait(TimeSpan timeout)
        {
            DateTime t0 = DateTime.Now;
            IORemoteClient remoteClient = null;
            // The do-while makes at least one attempt even with a zero timeout. After that it
            // polls every 100 ms, which is about 3000 attempts for the default 5 minutes.
            do
            {
                remoteClient = this.GetRemoteClient();
                if (remoteClient != null)
                {
                    break;
                }
                // Wait while other client returns to the queue
                System.Threading.Thread.Sleep(100);
            }
            while (DateTime.Now - t0 < timeout);

            if (remoteClient == null)
            {
                IoLog.Error("Timeout while waiting for an available remote client.",
                        "LanDiscovery.GetRemoteClientWait");
            }

            return remoteClient;
        }

        private IORemoteClient GetRemoteClient()
        {
            IORemoteClient client = null;
            bool isNewClient = false;
            // Idle clients are reused before new ones are made. A new slot is counted under the
            // lock, but the client is created outside it, so mRemoteClientCount can exceed
            // RemoteClientCount while creation runs. A failed creation gives the slot back.
            lock (mManageRemoteClientsLock)
            {
                if (mRemoteClientAvailableQueue.Count != 0)
                {
                    client = mRemoteClientAvailableQueue.Dequeue();
                }
                else if (mRemoteClientCount < mRemoteClientCountMax)
                {
                    isNewClient = true;
                    mRemoteClientCount++;
                }
            }
            if (isNewClient)
            {
                client = IORemoteClient.CreateInstance(mTestMode);
                lock (mManageRemoteClientsLock)
                {
                    if (client != null)
                    {
                        mRemoteClientList.Add(client);
                    }
                    else
                    {
                        mRemoteClientCount--;
                    }
                }
            }
            return client;
        }

        /// <summary>
        /// The queue does not check for duplicates, so a client must be returned once for each time
        /// it was taken.
        /// </summary>
        private void UnGetRemoteClient(IORemoteClient client)
        {
            lock (mManageRemoteClientsLock)
            {
                this.mRemoteClientAvailableQueue.Enqueue(client);
            }
        }

        private void KillRemoteClient(IORemoteClient client)
        {
            // This is skipped during Dispose so that mRemoteClientList does not change while
            // DestroyRemoteClients is enumerating it.
            if (!mDisposing)
            {
                lock (mManageRemoteClientsLock)
                {
                    if (client != null)
                    {
                        if (mRemoteClientAvailableQueue.Contains(client))
                        {
                            IoLog.Error(string.Format(
                                "{0} should not be in the queue", client.PortName),
                                "KillRemoteClient");
                        }

                        mRemoteClientList.Remove(client);
                        mRemoteClientCount--;
                        try
                        {
                            client.Dispose();
                        }
                        catch (Exception x)
                        {
                            IoLog.Error(string.Format(
                                "Failed to dispose {0} in list[{1},{2}]",
                                    client.PortName,
                                    mRemoteClientList.Count, 
                                    mRemoteClientCount), 
                                    "KillRemoteClient");
                            IoLog.Message(x.ToString(), string.Empty);
                        }
                    }
                }
            }
        }

        private void PreloadRemoteClientQueue()
        {
            // This runs only when more than three clients are allowed and fewer than two are idle.
            // It takes two clients and puts them back, so up to two are created ahead of the
            // probes and left idle. With one idle client, rc1 reuses it and rc2 creates a new one.
            if (mRemoteClientCountMax > 3)
            {
                if (mRemoteClientAvailableQueue.Count < 2)
                {
                    DateTime t0 = DateTime.Now;

                    // Initialize the client queue
                    IORemoteClient rc1 = this.GetRemoteClient();
                    IORemoteClient rc2 = this.GetRemoteClient();
                    if (rc1 != null)
                    {
                        // Place them back in the queue
                        this.UnGetRemoteClient(rc1);
                    }
                    if (rc2 != null)
                    {
                        this.UnGetRemoteClient(rc2);
                    }

                    TimeSpan elapsed = DateTime.Now - t0;

                    IoLog.Message(string.Format(
                      "{0} seconds to preload queue", elapsed.TotalSeconds.ToString("#0.000")),
                      "PreloadRemoteClientQueue");

                }
            }
        }

        /// <summary>
		/// Gets all the remote names accessible on the Lan for a specified host.
		/// </summary>
		/// <param name="hostIPAddressEx">Host to use to find accessible remote names.</param>
		/// <returns>List of remote names accessible on the specified host.</returns>
		private string[] GetRemoteNamesPerHost(IPAddressEX hostIPAddressEx,
                string[] remoteNameList)
		{
			string[] remoteNamesArray = new string[0];
            string siclAddress;
            ArrayList remoteNamesList = new ArrayList();

            // Names are probed one at a time, with a 300 ms pause after each. Seven names take at
            // least 2.1 s plus the probes themselves.
            for (int i = 0; i < remoteNameList.Length; i++)
			{
                // Discover inst
				siclAddress = string.Format("{0}[{1}]:{2}",
                    m_iociLan.SiclInterfaceId, hostIPAddressEx.LanName, remoteNameList[i]);

                IORemoteClient remoteClient;
                int id = SiclOpenRemote(siclAddress, out remoteClient);
                if (id != 0)
				{
					// close the sicl address
                    SiclCloseRemote(id, remoteClient);
                    remoteNamesList.Add(remoteNameList[i]);
                }
                System.Threading.Thread.Sleep(300);
			}
            remoteNamesArray = (string[])remoteNamesList.ToArray(typeof(string));
			return remoteNamesArray;
		}

        /// <summary>
        /// This keeps the delegate that began the call, because EndInvoke must be called on that
        /// same instance.
        /// </summary>
        private class RemoteNameRespondsAsyncInfo
        {
            public RemoteNameRespondsDelegate remoteNameRespondsAsync;
            public IAsyncResult asyncResult;
            public IPAddressEX ipAddressEX;
            public RemoteNameRespondsAsyncInfo(
                RemoteNameRespondsDelegate h, IAsyncResult a, IPAddressEX i)
            {
                remoteNameRespondsAsync = h;
                asyncResult = a;
                ipAddressEX = i;
            }
        }

        private class GetInstrumentsAsyncInfo
        {
            public GetInstrumentsDelegate getInstrumentsAsync;
            public IAsyncResult asyncResult;
            public IocInstrumentTcpip iocInstrument;
            public GetInstrumentsAsyncInfo(
                GetInstrumentsDelegate g, IAsyncResult a, IocInstrumentTcpip i)
            {
                getInstrumentsAsync = g;
                asyncResult = a;
                iocInstrument = i;
            }
        }

        private delegate IocModel GetInstrumentsDelegate(IocModel iocm,
           IocInterfaceTcpip lanInterface, IocInstrumentTcpip server);

        private delegate IocModel GetServersDelegate(IocModel iocm,
            IPAddressEX[] hostName, int progressMaxOffset);

        private delegate bool RemoteNameRespondsDelegate(bool useProgressDialog,
            IPAddressEX server, string remoteName);

		#region Private data
        /// <summary>
        /// These defaults are used only when no ApplicationServices is given.
        /// </summary>
        private long m_scanDelayMilliseconds = 300;
        private int m_maxInstNbr = 3;
        private int m_maxGpibNbr = 3;
        private int m_maxVxiNbr = 3;
        private int m_maxSerialNbr = 4;
        private int m_maxUsbNbr = 3;
        private IocInterfaceTcpip m_iociLan;

        private string[] m_excludeList = new string[0];
        /// <summary>
        /// IP strings of hosts that timed out. The list only grows, and every entry is skipped by
        /// later probes.
        /// </summary>
        private ArrayList m_nonResponsiveArrayList = new ArrayList();
        private IPAddressEX[] m_acceptsAllRemoteNamesArray = new IPAddressEX[0];
        private object m_acceptsAllRemoteNamesLock = new object();

        private int mRemoteClientCountMax = 5;
        private object mManageRemoteClientsLock = new object();
        private TimeSpan mWaitForAvailableRemoteClientTimeout = new TimeSpan(0, 5, 0);
        private TimeSpan mRemoteClientTimeout = new TimeSpan(0, 0, 30);
        private TimeSpan mNonResponsiveDeviceTimeout = new TimeSpan(0, 0, 10);
        private TimeSpan mNonResponsiveHostTimeout = new TimeSpan(0, 0, 5);
        private Queue<IORemoteClient> mRemoteClientAvailableQueue
                            = new Queue<IORemoteClient>();
        private List<IORemoteClient> mRemoteClientList = new List<IORemoteClient>();

        /// <summary>
        /// This counts reserved slots as well as created clients, and it changes only under
        /// mManageRemoteClientsLock.
        /// </summary>
        private int mRemoteClientCount = 0;

		private bool disposed = false;
		private bool mDisposing = false;

        /// <summary>
        /// This is zero until the first probe round. After that it holds the UTC tick count of the
        /// start of the last round.
        /// </summary>
        private long m_scanStartTicks;

        private ApplicationServices m_appServices;
        private SettingsManager m_settingsManager;

        private bool m_cancelDiscovery;
        private int m_progressMin;
        private int m_progressCurrent;
        private int m_progressMax;

        /// <summary>
        /// This is set once by the first universal-name probe and never cleared.
        /// </summary>
        private bool m_acceptsAllRemoteNamesChecked = false;

        protected bool mTestMode = false;
        #endregion Private data
    }
}
