/*
 * Builds or refreshes an instrument-connection model by querying VISA through the shared remote
 * client, using one default resource-manager session held in m_defaultRmSession. DiscoverModel and
 * DiscoverElement first reopen that session and verify interfaces with a TestDevice. They then run
 * the find-resource loop on a worker thread under a timeout, and that loop creates interface,
 * device and alias elements as each resource name arrives. Each new instrument is checked by a
 * ping or connect test and, if enabled, by an identification query, which set its Verified, Failed
 * and FailedReason fields. One cancel flag, set by callers or by the timeout path, is polled by
 * the loops and decides whether the model is marked discovered or cancelled. Progress goes to the
 * log and to any SendProgressEvent subscriber.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.Collections;
using System.Text;
using System.Net;
using System.Net.NetworkInformation;
using Ivi.ConfigServer.Interop;

namespace Agilent.TMFramework.Connectivity
{
    #region comment
/// <summary>
///    This class provides methods for discovering instruments with VISA
///    and VISA aliases.
/// </summary>
    #endregion
    public class VisaDiscovery
    {
        #region Local variables
        /// <summary>
        /// Connect timeout passed to the test device for presence and identification checks.
        /// GetConfigSettings overwrites it from LanDiscovery.ConnectTimeoutMilliseconds when that
        /// read and conversion succeed.
        /// </summary>
        private int m_connectTimeoutMilliseconds = 1000;
        /// <summary>
        /// Upper bound in seconds for one find-resource pass. The timeout path also uses it as the
        /// extra time a timed-out worker gets to stop, so 180 allows up to 3 minutes for the search
        /// plus 3 more for shutdown.
        /// </summary>
        private int m_visaDiscoveryTimeoutSeconds = 180;
        /// <summary>
        /// Supplies the settings manager and, during web identification, the LXI info file path and
        /// timeout settings.
        /// </summary>
        private ApplicationServices m_appServices = null;
        /// <summary>
        /// Stays null until GetConfigSettings assigns it. VisaCheckInstrument reads the TCPIP
        /// ping-delay setting through it.
        /// </summary>
        private SettingsManager m_settings = null;

        /// <summary>
        /// Cancel flag shared between the calling thread and the discovery worker. It stays set
        /// until CancelDiscovery(false), the DiscoveryCancelled setter or
        /// CancelDiscoveryTestAndReset clears it.
        /// </summary>
        private bool m_cancelDiscovery = false;
        /// <summary>
        /// Default resource-manager session handle from the remote client. Zero means no session is
        /// open; VisaOk and UninitializeVisa treat any positive value as a valid session.
        /// </summary>
        private int m_defaultRmSession = 0;
        #endregion

        #region Events
        /// <summary>
        /// Raised by LogProgress after each progress line is logged, carrying the raw counters.
        /// Because LogProgress runs inside the discovery worker too, handlers can be called on a
        /// thread-pool thread.
        /// </summary>
        public event ProgressEventHandler SendProgressEvent;
        #endregion

        #region Constructors and Destructors
        /// <summary>
        /// Builds its own ApplicationServices instead of sharing the caller's, then reads settings
        /// the same way as the other constructor.
        /// </summary>
        [Obsolete("Use the VisaDiscovery(ApplicationServices appServices) instead!")]
        public VisaDiscovery()
        {
            m_appServices = new ApplicationServices();
            GetConfigSettings();
        }
        /// <summary>
        /// Settings are read here so the connect and discovery timeouts are in place before any
        /// discovery call.
        /// </summary>
        public VisaDiscovery(ApplicationServices appServices)
        {
            m_appServices = appServices;
            GetConfigSettings();
        }
        /// <summary>
        /// The finalizer releases any open resource-manager session. It runs on the runtime's
        /// finalizer thread, so the shared remote client may be cleared at a time the caller does
        /// not control.
        /// </summary>
        ~VisaDiscovery()
        {
            UninitializeVisa();
        }
        #endregion

        #region Public members
        #region Initialize and Uninitialize
        /// <summary>
        /// Closes any earlier session, then asks the remote client to read hardware info and open a
        /// new default resource manager. When no remote client exists, m_defaultRmSession stays 0
        /// and VisaOk reports false.
        /// </summary>
        private void InitializeVisa()
        {
            // Closing first keeps a repeated DiscoverModel or DiscoverElement call from leaving
            // the previous session open. It also clears the shared remote client reference (see
            // UninitializeVisa).
            UninitializeVisa();
            if(IORemoteClient.RemoteClient != null)
            {
                IORemoteClient.RemoteClient.Sicl_read_hw_info();
                IORemoteClient.RemoteClient.AgViOpenDefaultRM(out m_defaultRmSession);
            }
        }
        /// <summary>
        /// Acts only when a positive session is held: closes it, resets the handle to 0 and drops
        /// the static remote client reference. When no session is open it changes nothing,
        /// including the client reference.
        /// </summary>
        private void UninitializeVisa()
        {
            if (m_defaultRmSession > 0)
            {
                IORemoteClient.RemoteClient.AgViClose(m_defaultRmSession);
                m_defaultRmSession = 0;
                IORemoteClient.RemoteClient = null;
            }
        }
        #endregion

        #region Configuration Settings
        /// <summary>
        /// Any exception while reading or converting settings is swallowed. Fields that were not
        /// assigned yet keep their defaults of 1000 ms and 180 s.
        /// </summary>
        private void GetConfigSettings()
        {
            try
            {
                m_settings = m_appServices.SettingsManager;
                SettingsConstants.InitializeSettings(m_settings);
                m_connectTimeoutMilliseconds = Convert.ToInt32(m_settings.ConfigSettings.GetValue("LanDiscovery.ConnectTimeoutMilliseconds"));
                m_visaDiscoveryTimeoutSeconds = Convert.ToInt32(m_settings.ConfigSettings.GetValue("VisaDiscovery.TimeoutSeconds"));
            }
            catch { }
        }
        #endregion


        #region Properties
        /// <summary>
        /// This getter has side effects: when no session is held it tries to open one, so the first
        /// read can contact the remote client. It returns true only when a positive session handle
        /// results. A false result does not stick, and the next read retries.
        /// </summary>
        public bool VisaOk
        {
            get
            {
                // try and initialize VISA
                if (m_defaultRmSession <= 0)
                {
                    InitializeVisa();
                }

                return (m_defaultRmSession > 0);
            }
        }
        /// <summary>
        /// Reads the cancel flag and clears it in the same get, so a single cancel request reports
        /// true once and false afterwards.
        /// </summary>
        public bool CancelDiscoveryTestAndReset
        {
            get
            {
                bool retVal = m_cancelDiscovery;
                if (retVal)
                {
                    m_cancelDiscovery = false;
                }
                return retVal;
            }
        }
        /// <summary>
        /// Plain access to the cancel flag with no reset. DiscoverModel and DiscoverElement read it
        /// at the end to choose between the discovered and cancelled markings.
        /// </summary>
        public bool DiscoveryCancelled
        {
            get
            {
                return m_cancelDiscovery;
            }
            set
            {
                this.m_cancelDiscovery = value;
            }
        }
        #endregion


        #region DiscoverModel
        /// <summary>
        /// Starts from an empty model, so DiscoverModel below also creates the system root element.
        /// </summary>
        public IocModel DiscoverModel()
        {
            IocModel iocm = new IocModel();
            return this.DiscoverModel(iocm);
        }


        /// <summary>
        /// Fills the given model in a fixed order: root element, fresh VISA session, interface
        /// verification, timed resource search, ignored-interface marking, then the final
        /// discovered or cancelled marking. It returns the same model object it was given.
        /// </summary>
        public IocModel DiscoverModel(IocModel iocm)
        {
            IoLog.Message("********** Enter **********", "VisaDiscovery.DiscoverModel");
            IoLog.Indent();
            IocSystem iocs = iocm.SystemElement;
            // A root element is created only when the model has none, named after the local
            // computer. Repeated calls on the same model keep the existing root and its
            // description.
            if (iocs == null)
            {
                iocs = new IocSystem();
                iocs.SystemName = SystemInformation.ComputerName;
                iocs.Description = "Discovery Using VISA";
                iocs.DiscoverySources = @"viFindRsrc/viFindNext";
                iocm.AddElement(iocs);
            }

            // The session must be reopened before VerifyInterfaces, because its GPIB-VXI branch
            // opens instruments on m_defaultRmSession.
            InitializeVisa();
            // Interfaces get their Verified and Failed state before the search adds devices under
            // them.
            this.VerifyInterfaces(iocm);
            // "?*" matches every resource. The search runs on a worker and is abandoned after the
            // configured number of seconds.
            this.VisaDiscoverResourcesWithTimeout(iocm, "?*", 
                                                    new TimeSpan(0, 0, m_visaDiscoveryTimeoutSeconds));
            // Runs whether or not the search finished, so devices found before a timeout or cancel
            // are still marked.
            IocModelUtility.MarkDevicesOnIgnoredInterfaces(iocm);
            // The flag may have been set by a caller during discovery or by the timeout path in
            // VisaDiscoverResourcesWithTimeout.
            if (!DiscoveryCancelled)
            {
                // Mark model as discovered
                IocModelUtility.MarkModelAsVisaDiscovered(iocm);
            }
            else
            {
                // Mark model as not discovered
                IocModelUtility.MarkModelAsVisaCanceled(iocm);
            }
            IoLog.Unindent();
            IoLog.Message("********** Exit  **********", "VisaDiscovery.DiscoverModel");
            return iocm;
        }
        #endregion

        #region DiscoverElement
        /// <summary>
        /// Rediscovers starting from one element and dispatches on its runtime type: a system runs
        /// a full DiscoverModel, an interface is verified and searched, a device is checked and its
        /// aliases are read. Any other element type only gets the final marking.
        /// </summary>
        public IocModel DiscoverElement(IocElement element,
                                        IocModel iocm)
        {
            // Only the log text uses this trimmed type name. For example "A.B.IocInterface"
            // becomes "IocInterface", while a name with no dot is kept whole.
            string elementType = element.GetType().ToString();
            int index = elementType.LastIndexOf(".");
            if (index > 0)
            {
                elementType = elementType.Substring(index+1);
            }
            IoLog.Message(String.Format("********** Enter **********: {1}, type = {0}",
                                          elementType, element.DisplayName), "VisaDiscovery.DiscoverElement");
            IoLog.Indent();
            // Discovery works on a copy, so the caller's element is never modified; the copy is
            // what goes into the model.
            IocElement newElement = element.MakeCopy();
            if (newElement is IocSystem)
            {
                iocm.AddElement((IocSystem)newElement);
                iocm = this.DiscoverModel(iocm);
            }
            else if (newElement is IocInterface)
            {
                // The session is reopened and every interface in the model is verified again, not
                // only the new one.
                InitializeVisa();
                iocm.AddElement(newElement);
                this.VerifyInterfaces(iocm);

                // The interface might not validate, so need to recheck...
                IocElement element2 = iocm.FindElement(newElement.HashKey,
                                                       newElement.PrimaryElementType);
                // The lookup goes by hash key and type to read the entry as the model holds it
                // after verification. Only a verified, enabled interface is searched, with a
                // string such as "GPIB0::?*" for interface id "GPIB0".
                if(element2 != null && element2.Verified && !newElement.Disabled)
                {
                    // dig deeper, if interface verifies
                    string visaInterfaceIdString = ((IocInterface)newElement).VisaInterfaceId + @"::?*";  
                    this.VisaDiscoverResourcesWithTimeout(iocm, visaInterfaceIdString, 
                                                            new TimeSpan(0, 0, m_visaDiscoveryTimeoutSeconds));
                    IocModelUtility.MarkModelAsVisaDiscovered(iocm);
                }
            }
            else if (newElement is IocDevice)
            {
                // Instruments get the full presence and identification check against this model.
                // Other devices are simply marked verified. Registry aliases are added for both.
                InitializeVisa();
                iocm.AddElement(newElement);
                if (newElement is IocInstrument)
                {
                    IocInstrument ioci = (IocInstrument)newElement;
                    VisaCheckInstrument(ioci, iocm);
                }
                else
                {
                    newElement.Verified = true;
                }
                VisaDiscoverAliases(iocm, (IocDevice)newElement);
                IocModelUtility.MarkModelAsVisaDiscovered(iocm);
            }
            // For the interface and device branches the model was already marked discovered above.
            // A cancel seen here replaces that with the cancelled marking.
            if (!DiscoveryCancelled)
            {
                // Mark model as discovered
                IocModelUtility.MarkModelAsVisaDiscovered(iocm);
            }
            else
            {
                // Mark model as not discovered
                IocModelUtility.MarkModelAsVisaCanceled(iocm);
            }
            IoLog.Unindent();
            IoLog.Message("********** Exit  **********", "VisaDiscovery.DiscoverElement");
            return iocm;
        }
        #endregion

        #region CancelDiscovery
        /// <summary>
        /// Sets the shared flag either way, so passing false also clears an earlier cancel request.
        /// </summary>
        public void CancelDiscovery(bool cancel)
        {
            m_cancelDiscovery = cancel;
        }
        #endregion

        #region Identify Instruments
        /// <summary>
        /// Checks each device in place, with no model. The parent-interface disabled check and the
        /// ASRL interface update are skipped. When no VISA session can be opened, the array comes
        /// back untouched.
        /// </summary>
        public IocDevice[] IdentifyDevices(IocDevice[] devices)
        {
            if (this.VisaOk)
            {
                for (int i = 0; i < devices.Length; i++)
                {
                    VisaCheckInstrument(devices[i], null);
                }
            }
            return devices;
        }
        #endregion

        #region IdentifyDevice
        /// <summary>
        /// Single-device form of IdentifyDevices. It also passes no model and returns the same
        /// object it was given.
        /// </summary>
        public IocDevice IdentifyDevice(IocDevice DeviceObject)
        {
            if (VisaOk)
                this.VisaCheckInstrument(DeviceObject, null);
            return DeviceObject;
        }
        #endregion

        #region LogProgress
        /// <summary>
        /// A value of -1 means absent, and min 0 is treated the same as -1 in the text. For example
        /// ("Scan", 0, 3, 10) logs "Scan: 3 of 10", ("Scan", 2, 3, -1) logs "Scan: 3 (min=2)", and
        /// count -1 logs "Scan" alone. The event always carries the raw values.
        /// </summary>
        public void LogProgress(string description, int min, int count, int max)
        {
            string message = string.Format("{0}", description);
            if (count != -1)
            {
                if (min == -1 || min == 0)
                {
                    if (max == -1)
                    {
                        message = string.Format("{0}: {1}", description, count);
                    }
                    else
                    {
                        message = string.Format("{0}: {1} of {2}", description, count, max);
                    }
                }
                else
                {
                    if (max == -1)
                    {
                        message = string.Format("{0}: {1} (min={2})", description, count, min);
                    }
                    else
                    {
                        message = string.Format("{0}: {1} of {2} (min={3})",
                                                description, count, max, min);
                    }
                }
            }
            IoLog.Message(message, "Progress");
            ProgressEventArgs ppea = new ProgressEventArgs(ProgressEventType.Progress,
                                                           description, count, min, max);
            // The event field is null when there are no subscribers, so it is checked before it is
            // raised.
            if (this.SendProgressEvent != null)
            {
                this.SendProgressEvent(this, ppea);
            }
        }
        public void LogProgress(string description)
        {
            this.LogProgress(description, -1, -1, -1);
        }
        #endregion

        #endregion
        #region private members

        #region Verify Interfaces
        /// <summary>
        /// Sets the state of every interface in the model and returns the same model. The first
        /// matching branch wins: a pending cancel resets the interface; enabled, visible interfaces
        /// with a SICL id are tested by the TestDevice; enabled GPIB-VXI ones without an id are
        /// probed by opening an address; disabled ones are cleared. Hidden interfaces fall through
        /// untouched.
        /// </summary>
        private IocModel VerifyInterfaces(IocModel iocm)
        {
            TestDevice td = TestDevice.CreateInstance();

            // Without a test device no interface state changes, and the model is returned as it
            // came in.
            if (td == null)
            {
                IoLog.Message("TestDevice object is null", "VisaDiscovery.VerifyInterfaces");
                return iocm;
            }
            ICollection ifs = iocm.GetInterfaces();
            string message;
            TestStatus testStatus;
            foreach (IocInterface ioci in ifs)
            {
                // check to see if the discovery has been cancelled
                if (m_cancelDiscovery)
                {
                    InterfaceDiscoveryCancelled(ioci);
                }
                else if (!ioci.Disabled &&
                    !ioci.Hidden &&
                    ioci.SiclInterfaceId != string.Empty)
                {
                    message = string.Format(ResMgr.GetString("Progress_InterfaceVerify"), ioci.VisaInterfaceId);
                    LogProgress(message);
                    // Any status other than Present counts as failure, and the status name becomes
                    // the failure reason.
                    testStatus = td.IsInterfacePresent(ioci.SiclInterfaceId, ioci.VisaInterfaceType);
                    switch (testStatus)
                    {
                        case TestStatus.Present:
                            ioci.Verified = true;
                            ioci.Failed = false;
                            break;
                        default:
                            ioci.Verified = false;
                            ioci.Failed = true;
                            ioci.FailedReason = testStatus.ToString();
                            IoLog.Error(string.Format("{0} verify failed: {1} - {2}",
                                                       ioci.VisaInterfaceId, ioci.FailedReason, ioci.SiclInterfaceId),
                                           "VisaDiscovery.VerifyInterfaces");
                            break;
                    }
                }
                else if (!ioci.Disabled &&
                         !ioci.Hidden &&
                         ioci.VisaInterfaceType == VisaInterfaceType.GPIBVXI)
                {
                    // The address uses the command module's interface and primary address with
                    // secondary address 0. For example interface "GPIB0" and address 9 give
                    // "GPIB0::9::0::INSTR".
                    string visaAddress = string.Format("{0}::{1}::{2}::INSTR",
                                                        ((IocInterfaceVxiGpib)ioci).CmdModInterface,
                                                        ((IocInterfaceVxiGpib)ioci).CmdModPrimaryAddress,
                                                        0);
                    int instrSession = 0;
                    // A negative VISA status means the open failed. On success the session is
                    // closed right away because only the open result matters, and Verified is left
                    // as it was.
                    int viStatus = IORemoteClient.RemoteClient.AgViOpen(m_defaultRmSession,
                                                visaAddress, NiVisaAccModeConstants.VI_NO_LOCK, 0, out instrSession);
                    if (viStatus >= 0)
                    {
                        // found the VXI interface
                        IORemoteClient.RemoteClient.AgViClose(instrSession);
                    }
                    else
                    {
                        // interface not verified
                        ioci.Verified = false;
                        ioci.Failed = true;
                        ioci.FailedReason = TestStatus.ResourceNotFound.ToString();
                    }
                }
                else if(ioci.Disabled)
                {
                    ioci.Verified = false;
                    ioci.Failed = false;
                }
            }
            // The single test device created at the top is released after all interfaces are
            // processed.
            td.Close();
            return iocm;
        }
        #endregion


        #region VisaDiscoverResourcesWithTimout
        /// <summary>
        /// This delegate lets VisaDiscoverResources run asynchronously through BeginInvoke while
        /// the caller enforces a time limit.
        /// </summary>
        private delegate void VisaDiscoverResourcesDelegate(IocModel iocm, string searchString);
        /// <summary>
        /// Runs the search on a worker and waits for it for at most the given timeout. If the
        /// worker is still running, it raises the cancel flag, waits up to the same timeout again,
        /// and drops the remote client. The model is written by the worker while this thread waits.
        /// </summary>
        private void VisaDiscoverResourcesWithTimeout(IocModel iocm,
                                                      string searchString,
                                                      TimeSpan timeout)
        {
            IAsyncResult iar;
            VisaDiscoverResourcesDelegate del =
                new VisaDiscoverResourcesDelegate(VisaDiscoverResources);
            iar = del.BeginInvoke(iocm, searchString, null, null); // Run VISA Discover

            DateTime startTime = DateTime.Now;
            DateTime globalTimeout = startTime + timeout;
            bool completed = false;
            // Waits in 500 ms slices until the deadline passes or the worker signals. A 180 s
            // timeout allows up to about 360 slices.
            do
            {
                bool iarSignaled = iar.AsyncWaitHandle.WaitOne(500, true);
                if (iarSignaled)
                {
                    completed = true;
                    break;
                }
            } while (globalTimeout > DateTime.Now);
            // EndInvoke is called directly when the worker finished. Otherwise the shared cancel
            // flag tells the worker to stop at its next check, this thread waits up to one more
            // timeout for it to end, and the remote client is dropped so later calls reconnect. A
            // worker stuck in a call past that wait is left running rather than block this thread.
            if (iar.IsCompleted)
            {
                // EndInvoke rethrows any exception the worker raised, so search errors reach this
                // method's caller.
                del.EndInvoke(iar); // discovery complete, so cleanup
            }
            else
            {
                // The worker's find loop checks this flag after each resource, and the callers
                // read it afterwards to mark the model cancelled. The flag stays set after this
                // method returns.
                CancelDiscovery(true);
                // wait for the worker to stop before releasing the client
                if (iar.AsyncWaitHandle.WaitOne(timeout, false))
                {
                    del.EndInvoke(iar);
                }
                if (completed)
                {
                    IoLog.Message("VISA Discovery canceled", "VisaDiscoverResources");
                }
                else
                {
                    IoLog.Error("Timeout during VISA discovery.", "VisaDiscoverResources");
                }
                // The remote client reference is dropped whenever the worker did not finish in the
                // first wait, even if it stopped during the second.
                IORemoteClient.RemoteClient = null;
            }
        }
        #endregion


        #region VisaDiscoverResources
        /// <summary>
        /// Finds the first match with AgViFindRsrc, then walks the rest with AgViFindNext. Each
        /// resource name is passed to VisaCreateDevice with flags parsed from a per-resource
        /// attribute. The loop stops on a VISA error, when the reported count is used up, or when
        /// cancel is set.
        /// </summary>
        private void VisaDiscoverResources(IocModel iocm,
                                             string searchString)
        {
            // Returns silently when no session can be opened. Reading VisaOk here may open one on
            // the worker thread.
            if (!VisaOk) return;

            int status = 0;
            int findList = 0;
            int resourceCount = 0;
            bool isDefined = false;
            bool isVisaDiscoverable = false;
            bool isAutoIdentify = false;
            string rsrcIdentificationMethod = "idn";
            int rsrcNumber = 0;
            // Stays -1 until the find call reports a count, so the first progress line has no "of"
            // total.
            int totalResources = -1;
            string pMessage = ResMgr.GetString("Progress_VisaDiscoveryStart");
            LogProgress(pMessage, 0, rsrcNumber, totalResources);
            IoLog.Indent();
            // Three resource-manager attributes are set to 0 before the search starts.
            status = IORemoteClient.RemoteClient.AgViSetAttribute(m_defaultRmSession, 268402744, 0);
            status = IORemoteClient.RemoteClient.AgViSetAttribute(m_defaultRmSession, 268402743, 0);
            status = IORemoteClient.RemoteClient.AgViSetAttribute(m_defaultRmSession, 268402745, 0);

            // This 1024-character buffer receives the first match and is reused for every
            // AgViFindNext result.
            StringBuilder resourceName = new StringBuilder(1024);
            status = IORemoteClient.RemoteClient.AgViFindRsrc(m_defaultRmSession, searchString,
                                         out findList, out resourceCount, ref resourceName);
            totalResources = resourceCount;
            string testResourceName = resourceName.ToString();
            // With an error or zero matches, the find list is closed if one was returned and
            // progress ends with the done message.
            if (status < 0 || resourceCount == 0)
            {
                pMessage = ResMgr.GetString("Progress_VisaDiscoveryDone");
                IoLog.Unindent();
                LogProgress(pMessage);
                if (findList != 0)
                {
                    IORemoteClient.RemoteClient.AgViClose(findList);
                }
                // For this one error status the shared remote client is dropped as well, so later
                // code does not keep using it.
                if (status == -1073807360)
                {
                    IORemoteClient.RemoteClient = null;
                }
                return;
            }

            // do for the first resource discovered
            // then loop until we have discovered all the resources
            do
            {
                // The buffer is seeded with the resource name before the attribute query and read
                // back as the attribute text.
                StringBuilder testAttribute = new StringBuilder(testResourceName, 1024);
                status = IORemoteClient.RemoteClient.AgViGetAttribute(m_defaultRmSession,
                        268402746, ref testAttribute);
                // The attribute has four numbers followed by a ':' followed by a string.
                if (status >= 0)
                {
                    string attributeString = testAttribute.ToString();
                    // The first four characters are flags and the text between position 5 and the
                    // next colon is the identification method. For example "1101:Web:x" gives
                    // defined, discoverable, no LXI, auto-identify and method "web". With no
                    // second colon, or a colon right at position 5, the method keeps its earlier
                    // value.
                    isDefined = (attributeString.Substring(0, 1) == "1");   // 'true' if first char is '1'
                    isVisaDiscoverable = (attributeString.Substring(1, 1) == "1"); // 'true' if second char is '1'
                    bool isLxiResource = (attributeString.Substring(2, 1) == "1"); // 'true' if third char is '1'
                    isAutoIdentify = (attributeString.Substring(3, 1) == "1");     // 'true' if fourth char is '1'
                    // the VISA identification string is the string that starts after
                    // the 4 digits plus the ':' which would be at location 5 if
                    // the string exists
                    int colonIndex = attributeString.IndexOf(":", 5);
                    if (colonIndex > 5)
                    {
                        rsrcIdentificationMethod = attributeString.Substring(5, colonIndex - 5).ToLower();
                    }
                }
                pMessage = string.Format(ResMgr.GetString("Progress_VisaDiscovery"), testResourceName);
                // Increment the resource number
                rsrcNumber++;
                LogProgress(pMessage, 0, rsrcNumber, totalResources);
                // create the device in the IocModel
                VisaCreateDevice(iocm, testResourceName, isDefined, isVisaDiscoverable,
                                   isAutoIdentify, rsrcIdentificationMethod);

                // The count runs down from the total, and AgViFindNext is called only while
                // matches remain. No call is made after the last one.
                resourceCount--;
                if (resourceCount > 0)
                {
                    // Now find the next resource
                    status = IORemoteClient.RemoteClient.AgViFindNext(findList, ref resourceName);
                    testResourceName = resourceName.ToString();
                }
            } while ((status >= 0) && (resourceCount > 0) && !m_cancelDiscovery);

            // Reached after exhaustion, an error or a cancel, so the find list is closed on each
            // of these paths.
            IORemoteClient.RemoteClient.AgViClose(findList);
            pMessage = ResMgr.GetString("Progress_VisaDiscoveryDone");
            // The final progress line reports the total of the total even when the loop stopped
            // early.
            LogProgress(pMessage, 0, totalResources, totalResources);
            IoLog.Unindent();
        }
        #endregion

        #region VisaCreateDevice
        /// <summary>
        /// The parameter order here is defined, then discoverable, and the caller passes them in
        /// that order.
        /// </summary>
        private void VisaCreateDevice(IocModel iocm,
                                      string deviceName,
                                      bool rsrcDefined, bool rsrcDiscoverable, bool rsrcAutoIdentify,
                                      string rsrcIdentificationMethod)
        {
            // create interface if it does not already exist
            IocInterface iocf = this.VisaCreateInterface(iocm, deviceName);
            // A resource whose address already belongs to a model device creates nothing new,
            // though its interface has still been found or created above.
            if (this.IsVisaDeviceNameUnique(iocm, deviceName))
            {
                // When no device object can be built for this name, nothing is added to the model.
                IocDevice iocd = IocUtility.CreateIocDevice(deviceName);
                if (iocd != null)
                {
                    iocd.VisaAddress = deviceName;
                    // The parent key is the interface name taken from the resource string, e.g.
                    // "GPIB0" for "GPIB0::7::INSTR".
                    iocd.ParentHashKey = this.GetDeviceParentName(iocm, deviceName);
                    iocd.Description = @"VISA Device: " + deviceName;
                    iocd.DiscoverySources = @"VISA viFindRsrc";
                    // The interface's section and SICL id are copied here.
                    // SetDeviceSiclInterfaceId replaces the id when its attribute query succeeds.
                    iocd.IntfSection = iocf.IntfSection;
                    iocd.SiclInterfaceId = iocf.SiclInterfaceId;
                    iocd.DeviceDefined = rsrcDefined;
                    // Resources reported as not discoverable are added disabled, and
                    // VisaCheckInstrument then skips them.
                    iocd.Disabled = !rsrcDiscoverable;
                    if (iocd is IocInstrument)
                    {
                        ((IocInstrument)iocd).AutoIdentifyEnabled = rsrcAutoIdentify;
                        if (iocd is IocInstrumentTcpip)
                        {
                            ((IocInstrumentTcpip)iocd).IdnIdentificationMethod = rsrcIdentificationMethod;
                        }
                        if (iocd is IocInstrumentAsrl && iocf is IocInterfaceAsrl)
                        {
                            ((IocInstrumentAsrl)iocd).IsRemoteInstrument = ((IocInterfaceAsrl)iocf).IsRemoteInterface;
                        }
                    }
                    // The device is added to the model before aliases and checks, because
                    // VisaCheckInstrument looks up its parent interface through the model.
                    iocd.New = true;
                    this.SetDeviceSiclInterfaceId(iocd);
                    iocm.AddElement(iocd);
                    VisaDiscoverAliases(iocm, iocd);
                    if (iocd is IocInstrument)
                    {
                        this.VisaCheckInstrument((IocInstrument)iocd, iocm);
                    }
                    else
                    {
                        iocd.Verified = true;
                    }
                }
            }
        }
        /// <summary>
        /// Asks VISA for an attribute of the device address and stores the result as the device's
        /// SICL interface id, adjusted by interface type. The type comes from the device's VISA
        /// interface id with trailing digits removed, e.g. "TCPIP0" gives TCPIP. When the query
        /// fails, the id copied from the interface stays.
        /// </summary>
        private void SetDeviceSiclInterfaceId(IocDevice iocd)
        {
            VisaInterfaceType viType = VisaInfo.GetVisaInterfaceType(this.TrimNumericEndCharacter(iocd.VisaInterfaceId));
            StringBuilder testAttribute = new StringBuilder(iocd.VisaAddress, 1024);
            int nStatus = IORemoteClient.RemoteClient.AgViGetAttribute(m_defaultRmSession,
                                                 268402751,
                                                 ref testAttribute);
            if (nStatus >= 0)
            {
                string displayName = testAttribute.ToString();
                int index;
                switch (viType)
                {
                    case VisaInterfaceType.TCPIP:
                        // some instruments include the status string after the SICL device
                        // name, just eliminate that in the string
                        index = displayName.IndexOf("[");
                        // Everything from the first "[" on is dropped, so "name[status]" becomes
                        // "name". A string without "[" is kept whole.
                        if (index >= 0)
                        {
                            displayName = displayName.Substring(0, index);
                        }
                        break;
                    case VisaInterfaceType.GPIBVXI:
                        // VISA returns the primary address encoded in the device name
                        // This is not the same as Option Based VXI discovery, so just leave
                        // off the SiclInterfaceId string for GPIB-VXI devices
                        displayName = string.Empty;
                        break;
                    default:
                        // no transformation necessary
                        break;
                }
                iocd.SiclInterfaceId = displayName;
            }
        }
        /// <summary>
        /// Resets the instrument's result fields and, where needed, runs a presence check: a ping
        /// for TCPIP, the test device otherwise. When auto-identify is on and nothing has failed,
        /// an identification query follows. With a model, ASRL results are copied to the matching
        /// interface. Non-instruments, disabled instruments and instruments under a disabled
        /// interface are left unchanged.
        /// </summary>
        private void VisaCheckInstrument(IocDevice ioci,
                                         IocModel iocm)
        {
            //  make sure this is an instrument...
            if (ioci is IocInstrument)
            {
                // The parent interface can be checked only when a model is given. IdentifyDevice
                // and IdentifyDevices pass none, so for them only the device's own Disabled flag
                // counts.
                bool checkInstrument = !ioci.Disabled;
                // check to see if device is enabled
                if (checkInstrument && iocm != null)
                {
                    IocInterface iocf = (IocInterface)iocm.FindElement(ioci.ParentHashKey,
                                                                       IocElementType.Interface);
                    // interface must not be disabled too
                    if (iocf != null && iocf.Disabled)
                    {
                        checkInstrument = false;
                    }
                }
                if (checkInstrument)
                {
                    // if discovery is cancelled, set all the discovery
                    // flags to false, otherwise continue as normal
                    if (this.DiscoveryCancelled)
                    {
                        // A pending cancel clears the verification flags instead of contacting the
                        // instrument.
                        InstrumentDiscoveryCancelled(ioci);
                        return;
                    }
                    else
                    {
                        IoLog.Indent();
                        // Each checked instrument gets its own test device, released at the end of
                        // this branch.
                        TestDevice td = TestDevice.CreateInstance();
                        if (td == null)
                        {
                            return;
                        }
                        string pMessage = string.Empty;
                        TestStatus testStatus = TestStatus.CannotConnect;

                        // Earlier results are cleared first, so a re-check never keeps an old
                        // Verified, failure reason or IDN string.
                        ioci.Verified = false;
                        ioci.Failed = false;
                        ioci.FailedReason = string.Empty;
                        ((IocInstrument)ioci).InstrumentHandshakes = false;
                        ((IocInstrument)ioci).IdnString = string.Empty;
                        if (ioci is IocInstrumentVxi)
                        {
                            string modelCodeString = ((IocInstrumentVxi)ioci).ModelCodeString;
                        }
                        bool isAsrlInstrument = (ioci is IocInstrumentAsrl);
                        bool isTCPIPInstrument = (ioci is IocInstrumentTcpip);
                        string tcpipErrMsg = string.Empty;
                        bool instrCheckRequired = false;


                        // A presence check is needed for undefined devices and always for ASRL and
                        // TCPIP ones. Defined devices of other types skip straight to
                        // identification.
                        if (!ioci.DeviceDefined || isAsrlInstrument || isTCPIPInstrument)
                        {
                            // this model is not defined, so check the device
                            instrCheckRequired = true;
                        }

                        if (instrCheckRequired)
                        {
                            pMessage = string.Format(ResMgr.GetString("Progress_AddressCheck"), ioci.VisaAddress);
                            LogProgress(pMessage);
                            IoLog.Indent();
                            if (isTCPIPInstrument)
                            {
                                IocInstrumentTcpip ioctip = (ioci as IocInstrumentTcpip);

                                // A missing or non-integer ping-delay setting makes TryParse fail,
                                // and 250 ms is used instead.
                                int PingDelay = 0;
                                // If the setting is not an int, then always use the default setting
                                if (!Int32.TryParse(m_settings.ConfigSettings.GetValue("VisaDiscovery.TcpipInstrumentPingDelay"), out PingDelay))
                                {
                                    PingDelay = 250;
                                }

                                IPAddressEX ip = ioctip.IpAddressEx;
                                TcpipPingStatus tcpipStatus = this.TcpipInstrumentRespondsToPing(ip, PingDelay);
                                // Every ping outcome other than Success maps to HostNotFound, and
                                // each adds its own message to the failure reason.
                                if (tcpipStatus == TcpipPingStatus.Success)
                                {
                                    testStatus = TestStatus.Present;
                                }
                                else if (tcpipStatus == TcpipPingStatus.PingTimeout)
                                {
                                    testStatus = TestStatus.HostNotFound;
                                    tcpipErrMsg += String.Format(ResMgr.GetString("VisaDiscovery_TcpipInstrument_NoPingResponse") + "\n", ip.LanName);
                                }
                                else if (tcpipStatus == TcpipPingStatus.CouldNotResolveHostname)
                                {
                                    testStatus = TestStatus.HostNotFound;
                                    tcpipErrMsg += ResMgr.GetString("VisaDiscovery_TcpipInstrument_CouldNotResolveHostname");
                                }
                                else if (tcpipStatus == TcpipPingStatus.BadIpAddress)
                                {
                                    testStatus = TestStatus.HostNotFound;
                                    string IpAdd = "<null>";
                                    if (ip != null)
                                        IpAdd = ip.LanName;
                                    tcpipErrMsg += String.Format(ResMgr.GetString("VisaDiscovery_TcpipInstrument_BadIpAddress") + "\n", IpAdd);
                                }
                                else
                                {
                                    testStatus = TestStatus.HostNotFound;
                                    tcpipErrMsg += ResMgr.GetString("VisaDiscovery_TcpipInstrument_UnknownError");
                                }
                            }
                            else
                            {
                                // Non-TCPIP instruments are probed by the test device with the
                                // configured connect timeout.
                                testStatus = td.IsInstrumentPresent(ioci.VisaAddress, m_connectTimeoutMilliseconds);
                            }
                            IoLog.Unindent();
                            ((IocInstrument)ioci).InstrumentHandshakes = (testStatus == TestStatus.Present);
                            if (((IocInstrument)ioci).InstrumentHandshakes)
                            {
                                // Serial based (ASRL) Instruments do not go through the full
                                // handshake, so setting the Verified flag here can
                                // result in false positive verification of ASRL based
                                // instruments...
                                if (isAsrlInstrument)
                                {
                                    ((IocInstrument)ioci).InstrumentHandshakes = false;
                                }
                                else
                                {
                                    ioci.Verified = true;
                                }
                                pMessage = string.Format(ResMgr.GetString("Progress_AddressCheckDone"), ioci.VisaAddress);
                            }
                            else
                            {
                                // Without a ping-specific message, the generic handshake-failed
                                // text becomes the reason.
                                ioci.Verified = false;
                                ioci.Failed = true;
                                if (tcpipErrMsg.Length == 0)
                                    tcpipErrMsg = ResMgr.GetString("VisaDiscovery_HandshakeFailed");
                                ioci.FailedReason = String.Format("{0}\n", tcpipErrMsg);
                                pMessage = string.Format(ResMgr.GetString("Progress_AddressCheckFailed"), ioci.VisaAddress);
                            }
                        }
                        // Do IDN check if desired...
                        if (!ioci.Failed &&
                             ((IocInstrument)ioci).AutoIdentifyEnabled)
                        {
                            string idnString = string.Empty;
                            pMessage = string.Format(ResMgr.GetString("Progress_IdnCheck"), ioci.VisaAddress, "1");
                            LogProgress(pMessage);
                            IoLog.Indent();
                            if (isTCPIPInstrument)
                            {
                                IocInstrumentTcpip iociTip = (ioci as IocInstrumentTcpip);

                                // Alternate identification for TCPIP uses the LXI info XML when
                                // the method is web, falling back to the web page title. A host
                                // name is preferred over the numeric address.
                                if (iociTip.UseAlternateIdentification)
                                {
                                    string ipToUse = (iociTip.IpAddressEx.IsValidHostname ?
                                        iociTip.IpAddressEx.Hostname : iociTip.IpAddressEx.IpAddressString);

                                    if (iociTip.IdentificationMethodIsWeb)
                                    {
                                        string infoXmlPath = m_appServices.SettingsManager.ConfigSettings.GetValue("LxiInfoXml.InfoFilePath");
                                        string timeOut = m_appServices.SettingsManager.ConfigSettings.GetValue("LxiInfoXml.Timeout");
                                        int lxiInfoTimeout = -1;
                                        // An unparsable timeout setting makes TryParse set the
                                        // value to 0, replacing the -1 it started with.
                                        int.TryParse(timeOut, out lxiInfoTimeout);
                                        string lxiInfoUrl = Agilent.TMFramework.Connectivity.LxiInfo.LxiInfoXml.MakeInfoUrl(ipToUse, infoXmlPath);
                                        Agilent.TMFramework.Connectivity.LxiInfo.LxiInfoXml xmlFile = Agilent.TMFramework.Connectivity.LxiInfo.LxiInfoXml.LoadLxiInfo(lxiInfoUrl, lxiInfoTimeout);
                                        if (xmlFile != null)
                                        {
                                            iociTip.IdnAlternate = xmlFile.IdnEquivalent;
                                            iociTip.IdnString = iociTip.IdnAlternate; // Add the idn alternate
                                        }
                                        else
                                        {
                                            Agilent.TMFramework.Connectivity.Discovery.WebPageProcessing.WebPageTitle pageTitle = new Agilent.TMFramework.Connectivity.Discovery.WebPageProcessing.WebPageTitle();
                                            iociTip.IdnAlternate = pageTitle.GetTitle(ipToUse, true);
                                        }
                                    }
                                    // Any non-empty alternate identification counts as verified.
                                    // An empty one fails with the identify-failed reason.
                                    if (iociTip.IdnAlternate.Length > 0)
                                    {
                                        ioci.Verified = true;
                                    }
                                    else
                                    {
                                        ioci.Verified = false;
                                        ioci.Failed = true;
                                        ioci.FailedReason = ResMgr.GetString("VisaDiscovery_IdentifyFailed");
                                    }
                                }
                            }
                            // The standard identification query runs whenever alternate
                            // identification is off, for any instrument type.
                            if (!((IocInstrument)ioci).UseAlternateIdentification)
                            {
                                idnString = td.IdentifyInstrument(ioci.VisaAddress, m_connectTimeoutMilliseconds);
                                // ASRL instruments get one more identification attempt when the
                                // first returns nothing.
                                if (idnString.Length == 0 && ioci is IocInstrumentAsrl)
                                {
                                    pMessage = string.Format(ResMgr.GetString("Progress_IdnCheck"), ioci.VisaAddress, "2");
                                    LogProgress(pMessage);
                                    idnString = td.IdentifyInstrument(ioci.VisaAddress, m_connectTimeoutMilliseconds);
                                }
                                if (idnString.Length > 0)
                                {
                                    ioci.Verified = true;
                                    ((IocInstrument)ioci).IdnString = idnString;
                                    IoLog.Message(((IocInstrument)ioci).IdnString, "IDN String");
                                }
                                else
                                {
                                    ioci.Verified = false;
                                    ioci.Failed = true;
                                    ioci.FailedReason = ResMgr.GetString("VisaDiscovery_IdentifyFailed");
                                }
                            }
                            IoLog.Unindent();
                            // The done or failed progress message follows Verified. On failure,
                            // any warning and failure reason are logged too.
                            if (ioci.Verified)
                            {
                                pMessage = string.Format(ResMgr.GetString("Progress_IdnCheckDone"), ioci.VisaAddress);
                            }
                            else
                            {
                                pMessage = string.Format(ResMgr.GetString("Progress_IdnCheckFailed"), ioci.VisaAddress);
                                if (ioci.Warning)
                                {
                                    IoLog.Message(ioci.WarningReason, "WarningReason");
                                }
                                if (ioci.Failed)
                                {
                                    IoLog.Message(ioci.FailedReason, "FailedReason");
                                }
                            }
                            LogProgress(pMessage);
                        }

                        td.Close();
                        IoLog.Unindent();

                        // Bad ASRL Instrument addresses need to be
                        // reporte as ASRL interface addresses, as well
                        if (iocm != null &&
                            ioci is IocInstrumentAsrl)
                        {
                            IocInterface iocf;
                            iocf = this.VisaCreateInterface(iocm, ioci.VisaAddress);
                            if (iocf != null)
                            {
                                iocf.Failed = ioci.Failed;
                                iocf.FailedReason = ioci.FailedReason;
                                iocf.Verified = !ioci.Failed;
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Static reset for an interface skipped by a cancel. It clears the verified, failed,
        /// VISA-verified and warning flags; null is ignored.
        /// </summary>
        public static void InterfaceDiscoveryCancelled(IocInterface ioci)
        {
            if (ioci == null) return;

            ioci.Verified = false;
            ioci.Failed = false;
            ioci.VisaVerified = false;
            ioci.Warning = false;
        }
        /// <summary>
        /// Device form of the cancel reset, which also clears the MAC and alternate-IDN verified
        /// flags. Null is ignored.
        /// </summary>
        public static void InstrumentDiscoveryCancelled(IocDevice ioci)
        {
            if (ioci == null) return;

            ioci.Verified = false;
            ioci.Failed = false;
            ioci.VisaVerified = false;
            ioci.MacVerified = false;
            ioci.AlternateIdnVerified = false;
            ioci.Warning = false;
        }
        /// <summary>
        /// Returns BadIpAddress for a null or invalid address, CouldNotResolveHostname when the
        /// IPv4 lookup fails, and Success only when the reply echoes the sent bytes exactly. A
        /// non-success reply or a mismatched echo leaves PingTimeout.
        /// </summary>
        private TcpipPingStatus TcpipInstrumentRespondsToPing(IPAddressEX ip, int recvTimeoutMs)
        {
            TcpipPingStatus status = TcpipPingStatus.PingTimeout;
            if (ip == null)
            {
                return TcpipPingStatus.BadIpAddress;
            }
            if (!ip.IsValidHostname && !ip.IsValidIpAddress)
            {
                return TcpipPingStatus.BadIpAddress;
            }

            // IF it is not a valid IP address, go ahead and try to use DNS server to get an IP
            if (!ip.IsValidIpAddress &&
                !ip.LookupIpAddressV4())
            {
                return TcpipPingStatus.CouldNotResolveHostname;
            }

            PingReply reply = null;

            // Create the ping buffer of bytes
            String data = "Agilent Connection Expert Ping";
            byte[] sendBuff = new byte[data.Length];
            sendBuff = Encoding.ASCII.GetBytes(data);

            String strHost = ip.IpAddressString; // they gave us a WORKING string we can resolve the IP address with
            Ping pingSender = new Ping();
            try
            {
                // Ping.Send uses the caller's delay as its reply timeout, in milliseconds. The
                // listed exceptions all map to BadIpAddress with a log line.
                reply = pingSender.Send(strHost, recvTimeoutMs, sendBuff);
                if (reply == null)
                {
                    return TcpipPingStatus.PingTimeout;
                }
                // Check if success
                if (reply.Status == IPStatus.Success)
                {
                    // Check the buffer length
                    bool isEqual = true;
                    // A successful reply counts only if its buffer has the same length and the
                    // same bytes as the sent data.
                    if (reply.Buffer.Length != sendBuff.Length)
                    {
                        isEqual = false;
                    }
                    else
                    {
                        // Compare the reply buffer to the send buffer
                        for (int i = 0; i < sendBuff.Length; i++)
                        {
                            if (reply.Buffer[i] != sendBuff[i])
                            {
                                isEqual = false;
                                break;
                            }
                        }
                    }
                    if (isEqual)
                    {
                        status = TcpipPingStatus.Success;
                    }
                }
            }
            catch (System.ArgumentNullException)
            {
                status = TcpipPingStatus.BadIpAddress;
                IoLog.Message(
                    "ArgumentNullException: the IP Address is null",
                    "VisaDiscovery.TcpipInstrumentRespondsToPing");
            }
            catch (System.ArgumentOutOfRangeException)
            {
                status = TcpipPingStatus.BadIpAddress;
                IoLog.Message(
                    "ArgumentOutOfRangeException: the timeout parameter is less than zero",
                    "VisaDiscovery.TcpipInstrumentRespondsToPing");
            }
            catch (System.Net.Sockets.SocketException)
            {
                status = TcpipPingStatus.BadIpAddress;
                IoLog.Message(
                    string.Format("SocketException: IPAddress {0} is not valid", strHost),
                     "VisaDiscovery.TcpipInstrumentRespondsToPing");
            }
            catch (System.ObjectDisposedException)
            {
                status = TcpipPingStatus.BadIpAddress;
                IoLog.Message(
                    "ObjectDisposedException: This object has been disposed",
                    "VisaDiscovery.TcpipInstrumentRespondsToPing");
            }
            catch (System.InvalidOperationException)
            {
                status = TcpipPingStatus.BadIpAddress;
                IoLog.Message(
                    "InvalidOperationException: A call to SendAsync is in progress",
                    "VisaDiscovery.TcpipInstrumentRespondsToPing");
            }
            finally
            {
                // The Ping object is disposed on every path, including after a caught exception.
                pingSender.Dispose();  // Need to release resources for prior Ping object...
            }

            return status;
        }
        #endregion

        #region VisaCreateInterface
        /// <summary>
        /// Returns the model's interface whose VISA id matches the resource prefix, or a new one
        /// configured and added here. It returns null only when an exception occurs before the
        /// lookup, which is logged. A resource without "::" maps to an interface with an empty id.
        /// </summary>
        private IocInterface VisaCreateInterface(IocModel iocm,
                                                 string resourceName)
        {
            IocInterface ioci = null;
            try
            {
                string ifName = this.VisaInterfaceNameFromResourceString(resourceName);
                // The out parameter holds the existing interface when the name is taken. Otherwise
                // it holds a fresh, unconfigured object that is filled in below.
                if (this.IsVisaInterfaceNameUnique(iocm, ifName, out ioci))
                {
                    IocSystem iocs = iocm.SystemElement;
                    if (iocs != null)
                        ioci.ParentHashKey = iocs.HashKey;
                    ioci.DiscoverySources = @"VISA viFindRsrc";
                    ioci.VisaInterfaceId = ifName;
                    ioci.SiclInterfaceId = "";
                    ioci.VisaInterfaceType = VisaInfo.GetVisaInterfaceType(
                                             this.TrimNumericEndCharacter(ifName));
                    ioci.New = true;
                    ioci.Verified = false;
                    ioci.Failed = false;
                    ioci.FailedReason = string.Empty;
                    iocm.AddElement(ioci);
                }
            }
            catch (System.Exception exc)
            {
                IoLog.Error(exc.ToString(), "IoConfigurationDiscovery.VisaCreateInterface");
            }

            return ioci;
        }
        /// <summary>
        /// A linear, case-sensitive search over all interfaces where the first match wins. The out
        /// value is never null: it is either the match or a new, empty interface.
        /// </summary>
        private bool IsVisaInterfaceNameUnique(IocModel iocm,
                                               string interfaceName,
                                               out IocInterface iocf)
        {
            iocf = new IocInterface();
            ICollection ifs = iocm.GetInterfaces();
            bool isUnique = true;
            foreach (IocInterface ioci in ifs)
            {
                if (ioci.VisaInterfaceId == interfaceName)
                {
                    isUnique = false;
                    iocf = ioci;    // return reference to the interface that contains this name
                    break;
                }
            }

            return isUnique;
        }
        /// <summary>
        /// Returns the text before the first "::", e.g. "GPIB0" for "GPIB0::7::INSTR". A string
        /// without "::", or one that starts with it, gives an empty name.
        /// </summary>
        private string VisaInterfaceNameFromResourceString(string deviceName)
        {
            // return interface part of the device name!!
            string ifName = "";
            int index = deviceName.IndexOf(@"::");
            if (index < 0)
            {
                return ifName;
            }

            ifName = deviceName.Substring(0, index);

            return ifName;
        }
        /// <summary>
        /// Strips all trailing digits: "TCPIP0" gives "TCPIP", "GPIB12" gives "GPIB", and a string
        /// of digits gives "".
        /// </summary>
        private string TrimNumericEndCharacter(string inputString)
        {
            char[] endChars = new char[] { '0', '1', '2', '3', '4', '5', '6', '7', '8', '9' };
            string resultString = inputString.TrimEnd(endChars);

            return resultString;
        }
        #endregion

        #region Device Name Functions
        /// <summary>
        /// Exact, case-sensitive match on VisaAddress. The registry alias matching below compares
        /// without case instead.
        /// </summary>
        private bool IsVisaDeviceNameUnique(IocModel iocm,
                                   string deviceName)
        {
            ICollection devices = iocm.GetDevices();
            bool isUnique = true;
            foreach (IocDevice iocd in devices)
            {
                if (iocd.VisaAddress == deviceName)
                {
                    isUnique = false;
                    break;
                }
            }

            return isUnique;
        }
        /// <summary>
        /// Returns the interface name only if the model already holds an interface with that VISA
        /// id, and empty otherwise. VisaCreateDevice calls it after VisaCreateInterface, so the
        /// interface is normally present.
        /// </summary>
        private string GetDeviceParentName(IocModel iocm,
                                               string deviceName)
        {
            // the parent name of any device is determined by the interface name.
            string parentName = @"";
            // Note that the new interface may be used for the parent name...
            string interfaceName = this.VisaInterfaceNameFromResourceString(deviceName);
            ICollection interfaces = iocm.GetInterfaces();
            foreach (IocInterface ioci in interfaces)
            {
                if (ioci.VisaInterfaceId == interfaceName)
                {
                    parentName = interfaceName;
                    break;
                }
            }

            return parentName;
        }
        #endregion

        #region VisaDiscoverAliases
        /// <summary>
        /// Asks AgViParseRsrcEx for numbered aliases, "AGetAliasNumber#1", "#2" and so on, and adds
        /// each returned name as an alias element. The loop ends on a VISA error, an empty reply,
        /// or a reply equal to the previous alias.
        /// </summary>
        private void VisaDiscoverAliasesFromVisa(IocModel iocm,
                                                 IocDevice ioci)
        {
            int status;
            short intfType = 0;
            short intfNum = 0;
            StringBuilder rsrcClass = new StringBuilder(1024);
            StringBuilder expandedName = new StringBuilder(1024);
            StringBuilder aliasName = new StringBuilder(1024);
            string lastAlias = string.Empty;
            int cnt = 1;
            do
            {
                // The buffer carries both the request and the reply, so it is cleared before each
                // numbered request is written.
                aliasName.Length = 0;
                aliasName.Append("AGetAliasNumber#" + cnt.ToString());
                status = IORemoteClient.RemoteClient.AgViParseRsrcEx(m_defaultRmSession,
                                                ioci.VisaAddress, ref intfType, ref intfNum,
                                                ref rsrcClass, ref expandedName, ref aliasName);
                if (status < 0 || aliasName.ToString().Length <= 0)
                {
                    break;
                }
                IocVisaAlias ioca = new IocVisaAlias();
                ioca.ParentHashKey = ioci.HashKey;
                ioca.Description = "Alias from viParseRsrcEx";
                ioca.DiscoverySources = @"VISA viParseRsrcEx( " + ioci.VisaAddress + @"""";
                ioca.VisaAddress = ioci.VisaAddress;
                ioca.SiclAddress = ioci.SiclAddress;
                ioca.VisaAlias = aliasName.ToString();
                iocm.AddElement(ioca);
                cnt++;
                if (aliasName.ToString() == lastAlias)
                {
                    return;
                }
                lastAlias = aliasName.ToString();
            } while (true);
        }
        /// <summary>
        /// Reads the VisaDevices registry key, where each value name is an alias and its data is a
        /// VISA address. An alias element marked verified is added for every value whose address
        /// matches the device. Any exception, such as a failure to open the key, ends the scan
        /// silently and keeps the aliases already added.
        /// </summary>
        public static void VisaDiscoverAliases(IocModel iocm,
                                                IocDevice iocd)
        {
            try
            {
                // Locate the alias entries in the registry
                using (IoRegistry ioreg = new IoRegistry())
                {
                    using (IoRegistry iocKey = ioreg.OpenSubkey(@"VisaDevices"))
                    {
                        string[] valueNames = iocKey.GetValueNames();
                        foreach (string visaAddressAlias in valueNames)
                        {
                            string visaAddress = iocKey.GetValue(visaAddressAlias, string.Empty);
                            // The comparison ignores case, so a stored "gpib0::7::instr" matches a
                            // device address of "GPIB0::7::INSTR".
                            if (visaAddress.ToLower() == iocd.VisaAddress.ToLower())
                            {
                                IocVisaAlias ioca = new IocVisaAlias();
                                ioca.ParentHashKey = iocd.HashKey;
                                ioca.Description = @"VISA alias";
                                ioca.DiscoverySources = @"Registry from VisaDiscovery";
                                ioca.VisaAlias = visaAddressAlias;
                                ioca.VisaAddress = visaAddress;
                                ioca.Verified = true;
                                ioca.SiclAddress = iocd.SiclAddress;
                                iocm.AddElement(ioca);
                            }
                        }
                    }
                }
            }
            catch
            {
            }
        }
        #endregion
        #endregion
    }
}
