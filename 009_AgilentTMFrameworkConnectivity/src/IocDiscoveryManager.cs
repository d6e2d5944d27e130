using System;
using System.Collections;
using System.IO;
using System.Threading;
using System.Xml.Serialization;
using System.Xml;
using System.Text;

using Agilent.TMFramework.Connectivity.Discovery;

namespace Agilent.TMFramework.Connectivity
{
    /// <summary>
    /// Discovers and configures interfaces and connected instruments.
    /// </summary>
    public class IocDiscoveryManager
    {
        /// <summary>
        /// Automatically configure the IO Libraries
        /// </summary>
        public static void AutoConfiguration(
            ApplicationServices services,
            bool writeConfiguration)
        {
            // Flush first so hostnames resolved under earlier settings are not reused.
            FlushDnsCache();
            ConfigSettings configSettings = new ConfigSettings();
            // Applies the DNS failure and cache limits before any discovery resolves names.
            ConfigureIpAddressEx(configSettings);

            IocModel model = new IocModel();
            IoLibDiscovery discovery = new IoLibDiscovery(services);
            discovery.AutoConfigureInterfaces();
            // Set after interfaces are configured so the following DiscoverModel reloads drivers.
            IocUtility.ReloadDrivers = true;
            model = discovery.DiscoverModel(model);
            // A reboot that already happened satisfies any pending reboot request; both flags are
            // cleared before saving.
            if (IoRegistry.RebootOccurred)
            {
                IoRegistry.RebootRequired = false;
            }
            IoRegistry.RebootOccurred = false;
            discovery.SaveModel(model);

            if (writeConfiguration)
            {
                // Relative name, so the file lands in the current working directory.
                string fileName = "IoConfigurationSummary.xml";

                try
                {
                    WriteConfigurationFile(
                        model,
                        fileName);
                }
                catch (Exception e)
                {
                    IoLog.Message(string.Format("Error writing IO Configuration Summary:\\nActual Error is: {0}",
                                                e.Message), "File Write Error");
                }
            }
        }

        /// <summary>
        /// Convert.ToInt32 gives 0 for a null setting and throws on non-numeric text. A cache age
        /// of 90 seconds becomes TimeSpan 0:01:30.
        /// </summary>
        private static void ConfigureIpAddressEx(ConfigSettings settings)
        {
            //// Configure IPAddressEX

            // DNS Lookup MaxFailures
            int maxFailures = Convert.ToInt32(settings.GetValue("DNSLookup.MaxFailureThreshold"));
            IPAddressEX.DNSLookupMaxFailures = maxFailures;

            // DNS Least Recently Used Cache Timeout
            int seconds = Convert.ToInt32(settings.GetValue("DNSLookup.MaxCacheAgeSeconds"));
            TimeSpan cacheAge = new TimeSpan(0, 0, seconds);
            IPAddressEX.DNSLookupCacheAge = cacheAge;
        }

        private static void FlushDnsCache()
        {
            //// Clear out any old DNS lookup hostnames
            IPAddressEX.FlushDNSCache();
        }

        /// <summary>
        /// Remove all configuration files
        /// </summary>
        public static void RemoveConfiguration(
            ApplicationServices services)
        {
            using (IoRegistry rootKey = new IoRegistry())
            {
                // Empty subkey name removes the whole tree under the IoRegistry root.
                rootKey.DeleteSubKeyTree(string.Empty);
            }
        }

        /// <summary>
        /// Overwrites fileName as indented UTF-8 XML; any error is rethrown after the writer is
        /// closed.
        /// </summary>
        public static void WriteConfigurationFile(
            IocModel model,
            string fileName)
        {
            IoResourceSummary summary = IoLibDiscovery.CreateConfigurationSummary(model);
            XmlSerializer serializer = new XmlSerializer(typeof(IoResourceSummary));
            XmlTextWriter writer = null;
            try
            {
                writer = new XmlTextWriter(
                    fileName,
                    System.Text.Encoding.UTF8);
                writer.Formatting = Formatting.Indented;
                serializer.Serialize(
                    writer,
                    summary);
            }
            catch (Exception e)
            {
                throw e;
            }
            finally
            {
                // close if open
                if (writer != null)
                {
                    writer.Close();
                }
            }
        }

        /// <summary>
        /// Results of the last discovery run; each run nulls them first, and a null model means
        /// that source was skipped or failed.
        /// </summary>
        private IocModel m_oldIoLibElements;
        private IocModel m_newIoLibElements;
        private IocModel m_newVisaElements;
        private IocModel m_newDebugElements;
        private IocModel m_newIviElements;
        private IocElement m_discoveryElement;

        // public flags
        private bool m_ioLibDiscoveryEnabled = true;
        private bool m_visaDiscoveryEnabled = true;
        private bool m_debugDiscoveryEnabled = false;
        private bool m_iviDiscoveryEnabled = false;
        private object m_configureAllThreadProcLock = new object();
        private object m_discoverAllThreadProcLock = new object();

        // application services object
        private ApplicationServices m_services;

        // IO Library discovery object
        private IoLibDiscovery m_ioLibDiscovery;

        // VISA discovery object
        private VisaDiscovery m_visaDiscovery;

        // IVI InstrumentList discovery object
        private IviDiscovery m_iviDiscovery;

        // used to allow a progress dialog and timouts
        private Thread m_discoveryThread;
        /// <summary>
        /// Set by the worker on completion so the caller's wait can end.
        /// </summary>
        private ManualResetEvent m_discoveryThreadCompleted;
        private bool m_discoveryCancelRequested;

        /// <summary>
        /// Applies DNS settings from the shared configuration before any discovery runs.
        /// </summary>
        public IocDiscoveryManager(ApplicationServices services)
        {
            m_services = services;
            ConfigureIpAddressEx(m_services.SettingsManager.ConfigSettings);

            // create IO Libraries discovery object
            m_ioLibDiscovery = new IoLibDiscovery(services);

            // allocate VISA discovery object
            m_visaDiscovery = new VisaDiscovery(services);

            // allocate these objects
            m_discoveryThreadCompleted = new ManualResetEvent(false);
        }

        /// <summary>
        /// Performs the shutdown of the manager.
        /// </summary>
        public void Shutdown()
        {
            // cancel if already running
            DiscoveryCancelRequested();
        }

        /// <summary>
        /// Receives a progress event.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void ReceiveProgressEvent(object sender, ProgressEventArgs e)
        {
            // Only cancel has an effect; the abort handler is empty.
            switch (e.Type)
            {
                case ProgressEventType.CancelRequested:
                    DiscoveryCancelRequested();
                    break;
                case ProgressEventType.AbortRequested:
                    DiscoveryAbortRequested();
                    break;
            }
        }

        public event ProgressEventHandler SendProgressEvent;

        public void OnProgressEvent(ProgressEventArgs e)
        {
            if (SendProgressEvent != null)
            {
                SendProgressEvent(this, e);
            }
        }

        /// <summary>
        /// Flags that indicate whether or not to discovery specific information
        /// </summary>
        public bool IoLibDiscoveryEnabled
        {
            get { return m_ioLibDiscoveryEnabled; }
            set { m_ioLibDiscoveryEnabled = value; }
        }

        public bool VisaDiscoveryEnabled
        {
            get { return m_visaDiscoveryEnabled; }
            set { m_visaDiscoveryEnabled = value; }
        }

        public bool DebugDiscoveryEnabled
        {
            get { return m_debugDiscoveryEnabled; }
            set { m_debugDiscoveryEnabled = value; }
        }

        public bool IviDiscoveryEnabled
        {
            get { return m_iviDiscoveryEnabled; }
            set { m_iviDiscoveryEnabled = value; }
        }

        /// <summary>
        /// Search for installed interfaces and test the interface configurations.
        /// Searches for connected instruments via IO Libraries and VISA.
        /// Merges the discovered instruments and interfaces into the specified model.
        /// </summary>
        /// <param name="model">IocModel to be updated with discovered elements.</param>
        /// <param name="threaded">If true, independent threads are used to perform the time-consuming parts of the discovery during a progress dialog is displayed.
        ///                        If false, the discovery is performed synchronously and no progress dialog is displayed.
        ///                        Use threaded = true to allow the application to be responsive to the progress dialog and cancel/abort buttons.
        ///                        Use threaded = false to provide a synchronous mode used by automated test programs, for example.</param>
        /// <param name="progressDialog">A IProgressDialog object that can receive progress events about the discovery process.
        ///                              The progress dialog is only updated/displayed if the threaded = true.</param>
        public void ConfigureAll(
            IocModel model,
            bool threaded,
            IProgressDialog progressDialog)
        {
            // Clears cancel flags left from a previous run so this run is not treated as
            // cancelled.
            ArmCancel();
            FlushDnsCache();
            try
            {
                if (threaded)
                {
                    // abort if no dialog
                    if (progressDialog == null)
                    {
                        // Threaded mode without a dialog does nothing and does not merge.
                        return;
                    }
                    PerformThreadedDiscovery(new ThreadStart(ConfigureAllThreadProc), progressDialog, 0);
                }
                else
                {
                    ConfigureAllThreadProc();
                }

                // set flags if needed
                if (IoRegistry.RebootOccurred)
                {
                    IoRegistry.RebootRequired = false;
                }
                IoRegistry.RebootOccurred = false;

                // merge in 'old' discovery if any
                if (m_oldIoLibElements != null)
                {
                    // get system element from original model
                    if (m_oldIoLibElements.SystemElement != null)
                    {
                        // The system element is taken from the saved configuration read before
                        // interfaces were auto-configured.
                        model.AddElement(m_oldIoLibElements.SystemElement);
                    }

                    // preserve tested state for physical elements in the model
                    //   - any missing elements are added (with default tested state)
                    //   - when complete, mark as mergeable if need be
                    IocModelUtility.MergeModelForInitialDiscovery(
                        model,
                        m_oldIoLibElements);
                    // Tested state is cleared again after merging so the VISA merge below sets it
                    // fresh.
                    IocModelUtility.ResetTestedStateOfAllElements(model);
                }

                MergeDiscoverySources(model);
                // A cancelled run is still merged; only the entries are marked as cancelled.
                if (m_discoveryCancelRequested)
                {
                    IocModelUtility.MarkModelAsVisaCanceled(model);
                }
            }
            catch (Exception e)
            {
                IoLog.Error(string.Format("Exception caught during discovery: \n{0}", e.Message), "IocDiscoveryManager.ConfigureAll");
            }
        }

        /// <summary>
        /// Re-discovery connected instruments.
        /// Merges the discovered instruments and interfaces into the specified model.
        /// </summary>
        /// <param name="model">IocModel to be updated with discovered elements.</param>
        /// <param name="threaded">If true, independent threads are used to perform the time-consuming parts of the discovery during a progress dialog is displayed.
        ///                        If false, the discovery is performed synchronously and no progress dialog is displayed.
        ///                        Use threaded = true to allow the application to be responsive to the progress dialog and cancel/abort buttons.
        ///                        Use threaded = false to provide a synchronous mode used by automated test programs, for example.</param>
        /// <param name="progressDialog">A IProgressDialog object that can receive progress events about the discovery process.
        ///                              The progress dialog is only updated/displayed if the threaded = true.</param>
        public void DiscoverAll(
            IocModel model,
            bool threaded,
            IProgressDialog progressDialog)
        {
            // Unlike ConfigureAll, no saved model is read first, so tested state from earlier is
            // not kept.
            ArmCancel();
            FlushDnsCache();
            try
            {
                if (threaded)
                {
                    // abort if no dialog
                    if (progressDialog == null)
                    {
                        return;
                    }
                    PerformThreadedDiscovery(new ThreadStart(DiscoverAllThreadProc), progressDialog, 0);
                }
                else
                {
                    DiscoverAllThreadProc();
                }

                MergeDiscoverySources(model);
                if (m_discoveryCancelRequested)
                {
                    IocModelUtility.MarkModelAsVisaCanceled(model);
                }
            }
            catch (Exception e)
            {
                IoLog.Error(string.Format("Exception caught during discovery: \n{0}", e.Message), "IocDiscoveryManager.DiscoverAll");
            }
        }

        /// <summary>
        /// Discovers all the persisted IO Library configuration models
        /// </summary>
        /// <returns>All the persisted IO Library configuration models</returns>
        public IocModel DiscoverAllPersistedConfiguration()
        {
            return m_ioLibDiscovery.DiscoverModel();
        }

        /// <summary>
        /// Search for a specific element and refresh its configuration.
        /// Limited to IO Libraries and VISA instruments.
        /// Merges the discovered instruments and interfaces into the specified model.
        /// </summary>
        /// <param name="element">The element to be discovered.</param>
        /// <param name="model">IocModel to be updated with discovered elements.</param>
        /// <param name="threaded">If true, independent threads are used to perform the time-consuming parts of the discovery during a progress dialog is displayed.
        ///                        If false, the discovery is performed synchronously and no progress dialog is displayed.
        ///                        Use threaded = true to allow the application to be responsive to the progress dialog and cancel/abort buttons.
        ///                        Use threaded = false to provide a synchronous mode used by automated test programs, for example.</param>
        /// <param name="dialog">A IProgressDialog object that can receive progress events about the discovery process.
        ///                              The progress dialog is only updated/displayed if the threaded = true.</param>
        public void DiscoverElement(IocElement element, IocModel model, bool threaded, IProgressDialog dialog)
        {
            // Null element returns without flushing DNS or clearing cancel flags.
            if (element == null)
            {
                return;
            }

            FlushDnsCache();
            ArmCancel();
            try
            {
                // A copy is used so the worker does not touch the caller's element while the model
                // is being merged.
                m_discoveryElement = element.MakeCopy();
                if (threaded)
                {
                    // No null check on dialog here; PerformThreadedDiscovery returns without
                    // running anything, so merging uses null results.
                    PerformThreadedDiscovery(new ThreadStart(DiscoverElementThreadProc), dialog, 0);
                }
                else
                {
                    DiscoverElementThreadProc();
                }

                // merge in a submodel
                IocModel submodel = model.GetSubmodel(m_discoveryElement);
                if (m_newIoLibElements != null)
                {
                    IocModelUtility.MergeModel(submodel, m_newIoLibElements);

                    // mark submodel as tested
                    IocModelUtility.MarkModelAsIoLibDiscovered(submodel);
                }

                if (m_newVisaElements != null)
                {
                    IocModelUtility.MergeModelForVisaDiscovery(submodel, m_newVisaElements);
                }

                // IVI and debug results go into the full model, not the submodel, since their IDs
                // may pair with elements outside it.
                if (m_newIviElements != null)
                {
                    // although atypical, there could be a concatenated ID pairs
                    IocModelUtility.MergeModelForVisaDiscovery(model, m_newIviElements);
                }

                if (m_newDebugElements != null)
                {
                    // For non-vendor VISA address, there could be a concatenated ID pairs, for e.g. USB0::0x2564::0xFFEE::MY116332212(VISA)+USB::Memory(Debug)
                    IocModelUtility.MergeModelForVisaDiscovery(model, m_newDebugElements);
                }

                IocModelUtility.MergeSubmodel(model, submodel);
                IocModelUtility.AutoAddAlias(model);
                if (m_discoveryCancelRequested)
                {
                    // mark submodel as canceled
                    IocModel cancelModel = model.GetSubmodel(m_discoveryElement);
                    IocModelUtility.MarkModelAsVisaCanceled(cancelModel);
                }
                m_discoveryElement = null;
            }
            catch (Exception e)
            {
                IoLog.Error(string.Format("Exception caught during discovery: \n{0}", e.Message), "IocDiscoveryManager.DiscoverElement");
            }
        }

        // persist the entire model
        public void SaveModel(IocModel model)
        {
            m_ioLibDiscovery.SaveModel(model);
        }

        public void SaveElement(IocElement element)
        {
            IocAgent.ConfigurationDataManager.SaveElement(element);
        }

        // remove any persisted data
        public void DeleteModel(IocModel model)
        {
            IoLibDiscovery discovery = new IoLibDiscovery(m_services);
            discovery.DeleteModel(model);
        }

        public void DeleteElement(IocElement element)
        {
            IocAgent.ConfigurationDataManager.DeleteElement(element);
        }

        // new instrument driver addition
        public IocInterfaceTypeSelection[] GetAvailableInterfaceTypes()
        {
            return m_ioLibDiscovery.GetAvailableInterfaceTypes();
        }

        public IocInterfaceInstanceSelection[] GetAvailableInterfaceInstances(
            IocInterfaceTypeSelection selection)
        {
            return m_ioLibDiscovery.GetAvailableInterfaceInstances(selection);
        }

        public IocInterface NewInterface(IocInterfaceInstanceSelection instance)
        {
            return m_ioLibDiscovery.NewInterface(instance);
        }

        // Remote I/O Server configuration
        public IocInterface GetRemoteIoServerConfiguration()
        {
            return m_ioLibDiscovery.GetRemoteIoServerConfiguration();
        }

        public void SetRemoteIoServerConfiguration(IocInterface element)
        {
            m_ioLibDiscovery.SetRemoteIoServerConfiguration(element);
        }

        /// <summary>
        /// The manager and both sub-discoveries must be cleared together, or a later cancel check
        /// would stop a fresh run.
        /// </summary>
        private void ArmCancel()
        {
            m_discoveryCancelRequested = false;
            m_ioLibDiscovery.DiscoveryCancelled = false;
            m_visaDiscovery.DiscoveryCancelled = false;
        }

        private void PerformThreadedDiscovery(
            ThreadStart threadProc,
            IProgressDialog progressDialog,
            int timeDelay)
        {
            if (threadProc == null)
            {
                return;
            }

            if (progressDialog == null)
            {
                return;
            }
            // A negative delay becomes 0, meaning the dialog shows as soon as the worker has not
            // already finished.
            if (timeDelay < 0)
            {
                timeDelay = 0;
            }


            // Hook progress dialog to get events from this object (to get cancel/abort notifications)
            progressDialog.SendProgressEvent += new ProgressEventHandler(ReceiveProgressEvent);

            // hook progress dialog to receive events
            SendProgressEvent += new ProgressEventHandler(progressDialog.ReceiveProgressEvent);
            m_ioLibDiscovery.SendProgressEvent += new ProgressEventHandler(progressDialog.ReceiveProgressEvent);
            m_visaDiscovery.SendProgressEvent += new ProgressEventHandler(progressDialog.ReceiveProgressEvent);

            ArmCancel();
            m_discoveryThreadCompleted.Reset();
            m_discoveryThread = new Thread(new ThreadStart(threadProc));
            m_discoveryThread.Start();

            // work while background thread is active
            bool workCompleted = m_discoveryThreadCompleted.WaitOne(timeDelay, false);
            if (workCompleted == false)
            {
                // ShowProgress is expected to block until the dialog closes; the wait below covers
                // a dialog that closes early.
                progressDialog.ShowProgress();
            }

            // wait for thread to fully terminate
            m_discoveryThreadCompleted.WaitOne();

            // unhook dialog from this event source
            m_visaDiscovery.SendProgressEvent -= new ProgressEventHandler(progressDialog.ReceiveProgressEvent);
            m_ioLibDiscovery.SendProgressEvent -= new ProgressEventHandler(progressDialog.ReceiveProgressEvent);

            progressDialog.SendProgressEvent -= new ProgressEventHandler(ReceiveProgressEvent);

            SendProgressEvent -= new ProgressEventHandler(progressDialog.ReceiveProgressEvent);
        }

        private void ConfigureAllThreadProc()
        {
            try
            {
                // Separate locks per procedure mean ConfigureAll and DiscoverAll do not exclude
                // each other although they share the result fields.
                lock (m_configureAllThreadProcLock)
                {
                    // reset discovery state
                    m_newDebugElements = null;
                    m_oldIoLibElements = null;
                    m_newIoLibElements = null;
                    m_newIviElements = null;
                    m_newVisaElements = null;

                    // find debug info read off instruments
                    if (m_debugDiscoveryEnabled)
                    {
                        // which L/M/A are opened
                        DiscoveryPhase(ResMgr.GetString("ProgressPhase_UpdatingFromDebugConfiguration"));
                        m_newDebugElements = new IocModel();
                        m_newDebugElements = m_ioLibDiscovery.DiscoverModelForDebug(m_newDebugElements);
                    }

                    // discover IO Library models
                    if (m_ioLibDiscoveryEnabled)
                    {
                        // which L/M/A are opened
                        DiscoveryPhase(ResMgr.GetString("ProgressPhase_UpdatingFromConfiguration"));
                        // Saved configuration is read before auto-configure so ConfigureAll can
                        // keep the earlier tested state.
                        m_oldIoLibElements = new IocModel();
                        m_oldIoLibElements = m_ioLibDiscovery.DiscoverModel(m_oldIoLibElements);
                        IocModelUtility.ResetTestedStateOfAllElements(m_oldIoLibElements);

                        // search for interface configurations
                        if (AutoConfigurationEnabled())
                        {
                            DiscoveryPhase(ResMgr.GetString("ProgressPhase_SearchingForNewInterfaces"));
                            m_ioLibDiscovery.AutoConfigureInterfaces();
                        }

                        // reperform IO Library discovery
                        // which L/M/A are opened
                        DiscoveryPhase(ResMgr.GetString("ProgressPhase_UpdatingFromConfiguration"));
                        m_newIoLibElements = new IocModel();
                        m_newIoLibElements = m_ioLibDiscovery.DiscoverModel(m_newIoLibElements);
                    }

                    // discover VISA models
                    if (m_ioLibDiscoveryEnabled && m_visaDiscoveryEnabled)
                    {
                        // Needs m_newIoLibElements, so runs only when IO Library discovery ran.
                        DoVisaDiscovery();
                    }
                } // lock
            }
            catch (Exception e)
            {
                IoLog.Error(string.Format("Exception caught during discovery: \n{0}", e.Message), "IocDiscoveryManager.ConfigureAllThreadProc");
            }
            finally
            {
                // Always signals, even after an exception, or the caller's WaitOne would block
                // forever.
                DiscoveryCompleted();
            }
        }

        /// <summary>
        /// Seeds the VISA model with visible interfaces and clears IoLibVerified so VISA decides
        /// verification itself.
        /// </summary>
        private void DoVisaDiscovery()
        {
            // What did VISA find?
            DiscoveryPhase(ResMgr.GetString("ProgressPhase_VerifyingConnectedInstruments"));
            m_newVisaElements = new IocModel();

            // copy interface configurations discovered
            ICollection interfaces = m_newIoLibElements.GetInterfaces();
            foreach (IocInterface iElement in interfaces)
            {
                if (!iElement.Hidden)
                {
                    IocInterface clone = (IocInterface)iElement.MakeCopy();
                    clone.IoLibVerified = false;
                    m_newVisaElements.AddElement(clone);
                }
            }

            // either perform full discovery or just copy previous data
            if (AutoDiscoveryEnabled())
            {
                // perform full discovery with VISA
                m_newVisaElements = m_visaDiscovery.DiscoverModel(m_newVisaElements);
            }
            else
            {
                // copy instrument configurations discovered
                ICollection instruments = m_newIoLibElements.GetDevices();
                foreach (IocInstrument iElement in instruments)
                {
                    IocInstrument clone = (IocInstrument)iElement.MakeCopy();
                    clone.AutoIdentifyEnabled = false;
                    clone.Verified = false;
                    clone.Failed = false;
                    m_newVisaElements.AddElement(clone);
                }
            }
        }

        private void DiscoverAllThreadProc()
        {
            try
            {
                lock (m_discoverAllThreadProcLock)
                {
                    // reset discovery state
                    m_newDebugElements = null;
                    m_oldIoLibElements = null;
                    m_newIoLibElements = null;
                    m_newIviElements = null;
                    m_newVisaElements = null;

                    // discover IO Library, IVI, and VISA models
                    if (m_ioLibDiscoveryEnabled)
                    {
                        // search for interface configurations
                        if (AutoConfigurationEnabled())
                        {
                            DiscoveryPhase(ResMgr.GetString("ProgressPhase_SearchingForNewInterfaces"));
                            m_ioLibDiscovery.AutoConfigureInterfaces();
                        }

                        // reperform IO Library discovery
                        // which L/M/A are opened
                        DiscoveryPhase(ResMgr.GetString("ProgressPhase_UpdatingFromConfiguration"));
                        m_newIoLibElements = new IocModel();
                        m_newIoLibElements = m_ioLibDiscovery.DiscoverModel(m_newIoLibElements);
                    }

                    if (m_iviDiscoveryEnabled)
                    {
                        // Created lazily once; if creation throws it stays null and is attempted
                        // again on the next run.
                        if (m_iviDiscovery == null)
                        {
                            try
                            {
                                m_iviDiscovery = new IviDiscovery(m_services);
                            }
                            catch
                            {
                                IoLog.Message(
                                    "IVI Shared components are not installed; IVI discovery will be skipped",
                                    "IviDiscovery");
                            }
                        }

                        if (m_iviDiscovery != null)
                        {
                            // which L/M/A are opened
                            DiscoveryPhase(ResMgr.GetString("ProgressPhase_UpdatingFromIviConfigStore"));
                            m_newIviElements = new IocModel();
                            m_newIviElements = m_iviDiscovery.DiscoverModel(m_newIviElements);
                        }
                    }

                    // discover VISA models
                    if (m_ioLibDiscoveryEnabled && m_visaDiscoveryEnabled)
                    {
                        DoVisaDiscovery();
                    }
                } // lock
            }
            catch (Exception e)
            {
                IoLog.Error(string.Format("Exception caught during discovery: \n{0}", e.Message), "IocDiscoveryManager.DiscoverAllThreadProc");
            }
            finally
            {
                DiscoveryCompleted();
            }
        }

        private void DiscoverElementThreadProc()
        {
            try
            {
                // Locks on the instance, not on either procedure lock.
                lock (this)
                {
                    // reset discovery state
                    m_newDebugElements = null;
                    m_oldIoLibElements = null;
                    m_newIoLibElements = null;
                    m_newIviElements = null;
                    m_newVisaElements = null;
                    if (m_discoveryElement == null)
                    {
                        // Early return still passes through finally, so completion is signalled.
                        return;
                    }

                    if (m_ioLibDiscoveryEnabled)
                    {
                        // which L/M/A are opened
                        DiscoveryPhase(ResMgr.GetString("ProgressPhase_UpdatingFromConfiguration"));
                        m_newIoLibElements = new IocModel();
                        m_newIoLibElements = m_ioLibDiscovery.DiscoverElement(
                            m_discoveryElement,
                            m_newIoLibElements);
                    }

                    if (m_iviDiscoveryEnabled)
                    {
                        if (m_iviDiscovery == null)
                        {
                            try
                            {
                                m_iviDiscovery = new IviDiscovery(m_services);
                            }
                            catch
                            {
                                IoLog.Message(
                                    "IVI Shared Components not installed; IVI discovery will be skipped",
                                    "IviDiscovery");
                            }
                        }

                        if (m_iviDiscovery != null)
                        {
                            // which L/M/A are opened
                            DiscoveryPhase(ResMgr.GetString("ProgressPhase_UpdatingFromIviConfigStore"));
                            m_newIviElements = new IocModel();
                            m_newIviElements = m_iviDiscovery.DiscoverElement(
                                m_discoveryElement,
                                m_newIviElements);
                        }
                    }

                    if (m_ioLibDiscoveryEnabled && m_visaDiscoveryEnabled)
                    {
                        // Which instruments connected?
                        DiscoveryPhase(ResMgr.GetString("ProgressPhase_VerifyingConnectedInstruments"));
                        // VISA probes the element as IO Library reported it, found by hash key and
                        // type; nothing is probed if it is missing.
                        IocElement element = m_newIoLibElements.FindElement(
                            m_discoveryElement.HashKey,
                            m_discoveryElement.PrimaryElementType);
                        if (element != null)
                        {
                            m_newVisaElements = new IocModel();
                            m_newVisaElements = m_visaDiscovery.DiscoverElement(element, m_newVisaElements);
                        }
                    }
                } // lock
            }
            catch (Exception e)
            {
                IoLog.Error(string.Format("Exception caught during discovery: \n{0}", e.Message), "IocDiscoveryManager.DiscoverElementThreadProc");
            }
            finally
            {
                DiscoveryCompleted();
            }
        }

        /// <summary>
        /// Order matters: IO Library first sets the structure and tested state is reset, then VISA,
        /// IVI and debug overlay it, then aliases are added.
        /// </summary>
        private void MergeDiscoverySources(IocModel model)
        {
            if (m_newIoLibElements != null)
            {
                IocModelUtility.MergeModel(model, m_newIoLibElements);
                IocModelUtility.ResetTestedStateOfAllElements(model);
            }

            if (m_newVisaElements != null)
            {
                IocModelUtility.MergeModelForVisaDiscovery(model, m_newVisaElements);
            }

            if (m_newIviElements != null)
            {
                // although atypical, there could be a concatenated ID pairs
                IocModelUtility.MergeModelForVisaDiscovery(model, m_newIviElements);
            }

            if (m_newDebugElements != null)
            {
                // For non-vendor VISA address, there could be a concatenated ID pairs, for e.g. USB0::0x2564::0xFFEE::MY116332212(VISA)+USB::Memory(Debug)
                IocModelUtility.MergeModelForVisaDiscovery(model, m_newDebugElements);
            }
            IocModelUtility.AutoAddAlias(model);
        }

        // Cancel Request ProgressEvent
        private void DiscoveryCancelRequested()
        {
            // A cancel with no live worker is ignored, so Shutdown is harmless when idle.
            if (m_discoveryThread != null && m_discoveryThread.IsAlive)
            {
                // flag that cancel request received
                m_discoveryCancelRequested = true;

                // tell user that cancel request was received
                OnProgressEvent(new ProgressEventArgs(
                    ProgressEventType.Cancelling, "Cancelling...",
                    0, 0, 0));

                // termination subcomponents
                m_ioLibDiscovery.CancelDiscovery(true);
                m_visaDiscovery.CancelDiscovery(true);
            }
        }

        // Abort Request ProgressEvent
        private void DiscoveryAbortRequested()
        {
        }

        // phase declaration
        private void DiscoveryPhase(string message)
        {
            OnProgressEvent(new ProgressEventArgs(
                ProgressEventType.Phase, message, -1, -1, -1));
        }


        // completion notice
        private void DiscoveryCompleted()
        {
            OnProgressEvent(new ProgressEventArgs(
                ProgressEventType.Completed, "Completed!", -1, -1, -1));
            m_discoveryThreadCompleted.Set();
        }

        // abort or cancel
        private bool DiscoveryCancelled()
        {
            if (m_discoveryCancelRequested)
            {
                OnProgressEvent(new ProgressEventArgs(
                    ProgressEventType.Cancelled, "Cancelled!", -1, -1, -1));
                m_discoveryThreadCompleted.Set();
            }
            return m_discoveryCancelRequested;
        }

        /// <summary>
        /// Convert.ToBoolean gives false for a null setting and throws on text other than
        /// true/false.
        /// </summary>
        private bool AutoConfigurationEnabled()
        {
            string stringValue = m_services.SettingsManager.UserSettings.GetValue("ApplicationUtilities.AutoConfigurationEnabled");
            bool value = Convert.ToBoolean(stringValue);
            return value;
        }

        private bool AutoDiscoveryEnabled()
        {
            string stringValue = m_services.SettingsManager.UserSettings.GetValue("ApplicationUtilities.AutoDiscoveryEnabled");
            bool value = Convert.ToBoolean(stringValue);
            return value;
        }
    }
}
