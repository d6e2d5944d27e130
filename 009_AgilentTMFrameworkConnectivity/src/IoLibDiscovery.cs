using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Threading;
using System.Collections;

namespace Agilent.TMFramework.Connectivity
{
    /// <summary>
    /// This class is predominantly a thin layer to access the IOLib functionality in an
    /// OO manner.  It will be extended to allow the ConfigRequest to access the IOLib
    /// and the ApplicationServices to get the Common Configuration Property information
    /// from the IOLib registry.
    /// </summary>
    public class IoLibDiscovery : IProgressUpdate
    {
        /// <summary>
        /// This class provides external application services that are needed by this class.
        /// </summary>
        private ApplicationServices m_appServices;
        /// <summary>
        /// A place to store a shadow copy of the settings.
        /// </summary>
        private SettingsManager m_settings;

        /// <summary>
        /// Lock object for this.DiscoverModel.
        /// </summary>
        private static object m_discoverModelLock = new object();

        /// <summary>
        /// When set to true this flag causes dicovery activities to be cancelled.
        /// </summary>
        private bool m_cancelDiscovery = false;


        /// <summary>
        /// True when this.DiscoverModel has been called.  Helpful to test to see if 
        /// prior automatic discovery has been done.
        /// </summary>
        private bool m_discoverModelCalled = false;

        /// <summary>
        /// Default constructor.
        /// </summary>
        /// <remarks>
        /// Use the constructor version that takes AppServices as a parameter.  This is somewhat
        /// obsolete in an attempt to create separate application for an external user (SAL, soon to
        /// be LeLib--part of TMKernel), and the "official" IO Configuration application.
        /// </remarks>
                [Obsolete("Use the IoLibDiscovery(ApplicationServices appServices) instead!")]
        public IoLibDiscovery()
        {
            // Builds its own ApplicationServices instead of sharing one supplied by the caller, so
            // settings come from a private instance.
            m_appServices = new ApplicationServices();
            GetConfigSettings();
        }

                /// <summary>
                /// Preferred constructor; the caller owns the ApplicationServices instance, and
                /// settings are read from it once, here.
                /// </summary>
                public IoLibDiscovery(ApplicationServices appServices)
        {
            // Stored before GetConfigSettings runs, because that method reads m_appServices.
            m_appServices = appServices;
            GetConfigSettings();
        }

        /// <summary>
        /// Obtains the Common Configuration settings using ApplicationServices
        /// services.
        /// </summary>
        private void GetConfigSettings()
        {
            // Catch exception if Common config settings are not available.
            try
            {
                // Any exception here is swallowed, so m_settings can stay null when the common
                // settings are unavailable.
                m_settings = m_appServices.SettingsManager;
                // Initialization failures are ignored as well; construction never fails because of
                // missing settings.
                SettingsConstants.InitializeSettings(m_settings);
            }
            catch{}
        }

        /// <summary>
        /// Track whether or not we have called our DiscoverModel functions.
        /// </summary>
        public bool DiscoverModelCalled
        {
            get
            {
                // Set by DiscoverModel and by DiscoverElement for an interface, and never cleared,
                // so it means "discovery has run at least once".
                return m_discoverModelCalled;
            }
        }

        /// <summary>
        /// Set to true if discover needs to stop.
        /// </summary>
        public bool DiscoveryCancelled
        {
            get
            {
                // Read and cleared by CancelDiscoveryTestAndReset, so a true value is consumed by
                // the first check that sees it.
                return m_cancelDiscovery;
            }

            set
            {
                // Nothing here stops discovery at once; it takes effect only where a discovery
                // step checks the flag.
                m_cancelDiscovery = value;
            }
        }


        /// <summary>
        /// Retrieves the available Interface types from the IoLib.
        /// </summary>
        /// <returns>List of interface types.</returns>
        public IocInterfaceTypeSelection[] GetAvailableInterfaceTypes()
        {

            // Discovery runs on first use, so IocAgent counts reflect the current system before
            // any selection list is built.
            if (!m_discoverModelCalled)
            {
                DiscoverModel();
            }

            // Agent indexes run from 0 to count - 1, and each index is passed back as AgentIndex
            // to later calls.
            int length = IocAgent.count;
            List<IocInterfaceTypeSelection> interfaceTypes =
                new List<IocInterfaceTypeSelection>();

            for (int i = 0; i < length; i++)
            {

                // Don't use LAN Server interface as a selection.
                int configedCnt = IocAgent.GetUnconfiguredInterfaceCount(i);
                // Agents with no unconfigured interfaces are left out, as is the LAN server
                // driver, which is compared case-insensitively through ToLower.
                if (configedCnt > 0 && IocAgent.GetDriverName(i).ToLower()
                    != IocAgent.LanServerDriverName)
                {
                    IocInterfaceTypeSelection interfaceSelection =
                        new IocInterfaceTypeSelection();

                    // AgentIndex and InterfaceCount are copied into the selection;
                    // GetAvailableInterfaceInstances trusts them later without asking IocAgent
                    // again.
                    interfaceSelection.AgentIndex = i;
                    interfaceSelection.InterfaceCount = configedCnt;
                    interfaceSelection.SelectionEntry = IocAgent.GetSelectionEntry(i);
                    interfaceSelection.DescriptionText = IocAgent.GetDescriptionText(i);

                    interfaceTypes.Add(interfaceSelection);
                }
            }
            // Empty when every agent is filtered out; it is never null.
            return interfaceTypes.ToArray();
        }

        /// <summary>
        /// Retrieves the available Interface instances available for a particular
        /// Interface Type.
        /// </summary>
        /// <param name="selection"></param>
        /// <returns>List of instances.</returns>
        public IocInterfaceInstanceSelection[] GetAvailableInterfaceInstances
            (IocInterfaceTypeSelection selection)
        {

            // A null selection gives an empty array instead of an exception.
            if (selection == null)
            {
                return new IocInterfaceInstanceSelection[0];
            }

            if (!m_discoverModelCalled)
            {
                DiscoverModel();
            }


            // Uses the count captured when the selection was built; if the system has changed
            // since, this count can be out of date.
            int count = selection.InterfaceCount;

            IocInterfaceInstanceSelection[] instances = new
                IocInterfaceInstanceSelection[count];

            for (int i = 0; i < count; i++)
            {
                // Instance index i runs from 0 to InterfaceCount - 1 within the selected agent.
                instances[i] = IocAgent.GetIocInterfaceInstanceSelection
                    (selection.AgentIndex, i);
            }

            return instances;
        }

        /// <summary>
        /// Creates a new interface element of specified type using the information
        /// about the new instance to be created.
        /// </summary>
        /// <param name="instance"></param>
        /// <returns></returns>
        public IocInterface NewInterface(IocInterfaceInstanceSelection instance)
        {
            IocInterface iocInterface = null;

            // instance is dereferenced without a check, so null throws NullReferenceException.
            iocInterface = IocAgent.GetUnconfiguredInterface(
                instance.AgentIndex, instance.InterfaceIndex);

            return iocInterface;
        }

        /// <summary>
        /// Given an interface element, a new device element can be created.
        /// </summary>
        /// <param name="element"></param>
        /// <returns></returns>
        public IocInstrument NewInstrument(IocInterface element)
        {
            // element must not be null.
            IocInstrument instrument = element.NewInstrument();

            return instrument;
        }

        /// <summary>
        /// Given an instrument, a new visa alias can be created for it.
        /// </summary>
        /// <param name="element"></param>
        /// <returns></returns>
        public IocVisaAlias NewVisaAlias(IocDevice element)
        {
            // element must not be null.
            IocVisaAlias visaAlias = element.NewVisaAlias();

            return visaAlias;
        }

        /// <summary>
        /// Get configuration information about the remote IO server.
        /// </summary>
        /// <returns></returns>
        public IocInterface GetRemoteIoServerConfiguration()
        {
            IoLog.Message("********** Enter **********",
                "IoLibDiscovery.GetRemoteIoServerConfiguration");
            IoLog.Indent();

            // this is passed so the agent can report progress and check for cancellation through
            // IProgressUpdate.
            IocInterface lanServerInterface = IocAgent.GetLanServerInterface(this);

            IoLog.Unindent();
            IoLog.Message("********** Exit  **********",
                "IoLibDiscovery.GetRemoteIoServerConfiguration");

            return lanServerInterface;
        }

        /// <summary>
        /// Set configuration information about the remote IO server.
        /// </summary>
        /// <param name="element">Contains new configuration.</param>
        public void SetRemoteIoServerConfiguration(IocInterface element)
        {
            // Goes straight to the ConfigurationDataManager, with no null check, unlike SaveModel
            // and DeleteModel.
            IocAgent.ConfigurationDataManager.SaveElement(element);
        }

        /// <summary>
        /// Allows user application to automatically discover interface information on the system,
        /// and places the found items in an IocModel object.
        /// </summary>
        /// <returns>Discovered information which can be compared to an existing configuration, or
        /// stored to create a new configuration.</returns>
        public IocModel DiscoverModel()
        {
            // A fresh model, so the result holds only what discovery finds now.
            IocModel iocModel = new IocModel();

            return DiscoverModel(iocModel);
        }


        /// <summary>
        /// Allows user application to automatically discover interface information on the system,
        /// and places the found items in an IocModel object.
        /// </summary>
        /// <returns>Augmented parameter model.</returns>
        public IocModel DiscoverModel( IocModel iocm)
        {
            // The lock object is static, so discovery is serialized across all IoLibDiscovery
            // instances, not just this one.
            lock (m_discoverModelLock)
            {
                IoLog.Message("********** Enter **********",
                    "IoLibDiscovery.DiscoverModel");
                IoLog.Indent();

                // Record the name of our computer in a system element.
                // Takes a while on some computers/networks.
                // It appears we don't really need this element, but
                // some of our apps check for the existance of this.
                IocSystem systemElement = iocm.SystemElement;
                // A system element already in the model is kept, so the slow computer-name lookup
                // happens at most once per model.
                if (systemElement == null)
                {
                    systemElement = new IocSystem();

                    systemElement.SystemName = System.Windows.Forms.SystemInformation.ComputerName;

                    systemElement.Description = "Discovery Using IO Libraries Registry";
                    systemElement.DiscoverySources = "Windows Registry and IocAgents";

                    iocm.AddElement(systemElement);
                }

                // Set before the read, so the flag is true even if ReadIoLibsConfiguration throws.
                m_discoverModelCalled = true;

                // Fills iocm in place; the same instance is returned.
                IocAgent.ReadIoLibsConfiguration(this, iocm);

                IocModelUtility.MarkModelAsIoLibDiscovered(iocm);
                // Any cancel request left over from this run is cleared, so it cannot cancel the
                // next discovery.
                CancelDiscovery(false);

                IoLog.Unindent();
                IoLog.Message("********** Exit  **********",
                    "IoLibDiscovery.DiscoverModel");

                return iocm;
            }
        }

        /// <summary>
        /// This function can be used to create a system-independent model, that
        /// contains generic data, which can be displayed in the configuration dialog.
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        public IocModel DiscoverModelForDebug(IocModel model)
        {
            // First create a generic interface data.
            IocElement element = new IocElement();
            // Every element built here is marked DebugElement, so debug entries can be told apart
            // from discovered ones.
            element.DebugElement = true;
            element.ExplicitName = "Generic Element";
            model.AddElement(element);

            IocInterface iocInterface = new IocInterface();
            iocInterface.DebugElement = true;
            iocInterface.VisaInterfaceId = "Generic1";
            iocInterface.ExplicitName = "Generic Interface";
            model.AddElement(iocInterface);


            IocDevice iocDevice1 = iocInterface.NewDevice();
            iocDevice1.DebugElement = true;
            // The device address is the interface id plus "::1", for example "Generic1::1".
            iocDevice1.VisaAddress = iocInterface.VisaInterfaceId + "::1";
            iocDevice1.ExplicitName = "Generic Device";
            model.AddElement(iocDevice1);

            IocDevice iocDevice = iocInterface.NewInstrument();
            iocDevice.DebugElement = true;
            iocDevice.VisaAddress = iocInterface.VisaInterfaceId + "::2";
            iocDevice.ExplicitName = "Generic Instrument";
            model.AddElement(iocDevice);

            IocVisaAlias iocVisaAlias = iocDevice.NewVisaAlias();
            iocVisaAlias.DebugElement = true;
            string testAlias = iocDevice.FriendlyName + " Alias";
            // Made unique against elements already in the model, which is why each element is
            // added before the next alias is created.
            iocVisaAlias.VisaAlias = IocModelUtility.MakeVisaAliasUniqueForUseByModel(model, testAlias);
            model.AddElement(iocVisaAlias);

            // Construct a second generic interface data.
            IocInterface iocInterface2 = new IocInterfaceGpib();
            iocInterface2.DebugElement = true;
            iocInterface2.VisaInterfaceId = "Generic2";
            iocInterface2.ExplicitName = "Generic GPIB Interface";
            model.AddElement(iocInterface2);

            IocDevice iocDevice2 = iocInterface2.NewInstrument();
            iocDevice2.DebugElement = true;
            iocDevice2.VisaAddress = iocInterface2.VisaInterfaceId + "::1";
            iocDevice2.ExplicitName = "Generic GPIB Instrument";
            model.AddElement(iocDevice2);

            IocVisaAlias iocVisaAlias2 = iocDevice2.NewVisaAlias();
            iocVisaAlias2.DebugElement = true;
            string testAlias2 = iocDevice2.FriendlyName + " Alias";
            iocVisaAlias2.VisaAlias = IocModelUtility.MakeVisaAliasUniqueForUseByModel(model, testAlias2);
            model.AddElement(iocVisaAlias2);

            // Construct a third generic interface data.
            IocInterface iocInterface3 = new IocInterfaceVxi();
            iocInterface3.DebugElement = true;
            iocInterface3.VisaInterfaceId = "Generic3";
            iocInterface3.ExplicitName = "Generic VXI Interface";
            model.AddElement(iocInterface3);

            IocDevice iocDevice3 = iocInterface3.NewInstrument();
            iocDevice3.DebugElement = true;
            iocDevice3.VisaAddress = iocInterface3.VisaInterfaceId + "::2";
            iocDevice3.ExplicitName = "Generic VXI Instrument";
            model.AddElement(iocDevice3);

            IocVisaAlias iocVisaAlias3 = iocDevice3.NewVisaAlias();
            iocVisaAlias3.DebugElement = true;
            string testAlias3 = iocDevice3.FriendlyName + " Alias";
            iocVisaAlias3.VisaAlias = IocModelUtility.MakeVisaAliasUniqueForUseByModel(model, testAlias3);
            model.AddElement(iocVisaAlias3);

            // Construct several interface, instrument, alias for each debug
            // configuration driver.  All the construction is in this interface.
            int iCount = IocAgent.count;
            for (int iA = 0; iA < iCount; iA++)
            {
                if (IocAgent.AgentOk(iA))
                {
                    IocInterface iC = IocAgent.
                        GetNewInterfaceForDebug(iA);

                    // The first contructed Interface for each Debug needs
                    // to have a VisaInterfaceId to be correct.
                    iC.DebugElement = true;  // Marks this conceptual space as debug only.
                    // The id starts as the interface type followed by "100" and is then made
                    // unique against the model, so several agents of the same type don't collide.
                    string tempId = iC.VisaInterfaceType + "100";
                    iC.VisaInterfaceId = IocModelUtility.
                        MakeVisaInterfaceIdUniqueForUseByModel(model, tempId);

                    iC.ExplicitName = "Debug " + iC.VisaInterfaceType;
                    model.AddElement(iC);

                    IocInstrument iCIi = iC.NewInstrument();
                    iCIi.DebugElement = true;
                    // The instrument address is the bare interface id, with no "::n" suffix.
                    iCIi.VisaAddress = iC.VisaInterfaceId;
                    iCIi.ExplicitName = iC.FriendlyName + " Instrument";
                    model.AddElement(iCIi);

                    IocVisaAlias iCIiVA = iCIi.NewVisaAlias();
                    iCIiVA.DebugElement = true;
                    string tempA = iCIi.FriendlyName + " Alias";
                    iCIiVA.VisaAlias = IocModelUtility.
                        MakeVisaAliasUniqueForUseByModel(model, tempA);
                    model.AddElement(iCIiVA);
                }
                else
                {
                    IoLog.Error(string.Format(
                            "The agent(index={0})was not okay.", iA.ToString()),
                        "IoLibDiscovery.DiscoverModelForDebug");
                }
            }

            return model;
        }


        /// <summary>
        /// Discover additional details about a particular IocElement.
        /// </summary>
        /// <param name="element">Element to use for discovery.  Details of
        /// this element will be augmented.</param>
        /// <param name="iocm">Model that will be augmented with additional
        /// discovery.</param>
        /// <returns></returns>
        public IocModel DiscoverElement(IocElement element, IocModel iocm)
        {
            // element is dereferenced without a check, so null throws.
            string elementType = element.GetType().Name;

            IoLog.Message(String.Format("********** Enter **********: {1}, type = {0}",
                elementType, element.DisplayName),
                "IoLibDiscovery.DiscoverElement");

            IoLog.Indent();

            // Obtain a copy of the element passed into this function
            // such that we preserve the original values.  Augment
            // only the copy.
            IocElement element2 = element.MakeCopy();

            // A system element leads to a full model discovery, not just a read of that element.
            if ( element2 is IocSystem)
            {
                iocm.AddElement((IocSystem)element2);

                // DiscoverModel takes the static lock; the other branches here do not lock.
                DiscoverModel( iocm);
            }
            else
            {
                // Only this branch clears a pending cancel; the device and alias branches leave
                // the flag as it is.
                if ( element2 is IocInterface)
                {
                    // An interface-only read still counts as discovery for the DiscoverModelCalled
                    // check.
                    m_discoverModelCalled = true;
                    IocAgent.ReadIoLibsConfiguration(this, (IocInterface)element2, iocm);
                    CancelDiscoveryTestAndReset();
                }
                else if (element2 is IocDevice)
                {
                    // There is no particular reason why the name "ReadIoLibsDevice"
                    // function contains the local variables tempId, tempAlias,
                    // or why it reads all aliases.  This just saves time because
                    // the correct fuctionalty was created for discovery, and this
                    // supports discovery of single elements.

                    IocAgent.ReadIoLibsDevice(this, (IocDevice)element2, iocm);
                    // All aliases are read, not only those of this device, so aliases of other
                    // devices can also be added to iocm.
                    IocAgent.ReadIoLibsAliases(iocm);
                }
                else if (element2 is IocVisaAlias)
                {
                    // There is no particular reason why the name "ReadIoLibsDevice"
                    // function contains the local variables tempId, tempAlias,
                    // or why it reads all aliases.  This just saves time because
                    // the correct fuctionalty was created for discovery, and this
                    // supports discovery of single elements.
                    IocAgent.ReadIoLibsAliases( iocm);
                }

                // Runs for every non-system element, including types that match no branch above.
                IocModelUtility.MarkModelAsIoLibDiscovered(iocm);

                if (element2 is IocInterface && element2.Disabled == true)
                {
                    // Only for a disabled interface: devices on ignored interfaces are marked
                    // after discovery has added them.
                    IocModelUtility.MarkDevicesOnIgnoredInterfaces(iocm);
                }
            }

            IoLog.Unindent();
            IoLog.Message("********** Exit  **********",
                "IoLibDiscovery.DiscoverElement");

            return iocm;
        }

        /// <summary>
        /// Autoconfigure all interfaces.
        /// </summary>
        public void AutoConfigureInterfaces()
        {
            IoLog.Message("********** Enter **********",
                "IoLibDiscovery.AutoConfigureInterfaces");
            IoLog.Indent();
            string message = String.Empty;

            message = ResMgr.GetString(
                "Progress_InterfaceAutoConfigureScanStarted");
            // The indent level is raised twice on entry, and each exit path must lower it twice to
            // keep the log balanced.
            LogProgress(message);
            IoLog.Indent();


            // Do a discover so you know how many interfaces can be autoconfigured.
            IocModel model = new IocModel();
            // Discovery runs first so the agents know their interfaces before AutoConfig is called
            // on them.
            IocAgent.ReadIoLibsConfiguration(this, model);

            // Cancelling during the scan returns before any agent is autoconfigured; the reset
            // stops the request from cancelling a later run.
            if ( CancelDiscoveryTestAndReset() )
            {
                // Lowers only the inner indent, so the outer indent and the Exit message are
                // skipped on this path.
                IoLog.Unindent();
                message = ResMgr.GetString(
                    "Progress_InterfaceAutoConfigScanCanceled");
                LogProgress(message);
                return;
            }


            // The count is read once; agents added during the loop are not configured.
            int length = IocAgent.count;
            bool canceled = false;

            for (int i = 0; i < length; i++)
            {
                message = String.Format(
                    ResMgr.GetString( "Progress_InterfaceAutoConfigureScan"),
                    IocAgent.GetSelectionEntry(i));

                // Progress counts from 1, for example "…: 3 of 5" for agent index 2 when there are
                // 5 agents.
                LogProgress(message, 0, i+1, length);

                IocAgent.AutoConfig(i);

                // Cancel is checked only between agents, so the AutoConfig call already running
                // always finishes.
                if ( CancelDiscoveryTestAndReset() )
                {
                    message = ResMgr.GetString(
                        "Progress_InterfaceAutoConfigScanCanceled");
                    
                    // Lowers the inner indent here; the outer indent is lowered after the loop.
                    IoLog.Unindent();
                    LogProgress(message);

                    canceled = true;
                    break;
                }
            }

            if ( !canceled)
            {
                message = ResMgr.GetString(
                    "Progress_InterfaceAutoConfigureScanDone");
                IoLog.Unindent();
                // Reports count equal to max, for example "…: 5 of 5", so a progress bar reaches
                // its end.
                LogProgress(message, 0, length, length);
            }

            IoLog.Unindent();
            IoLog.Message("********** Exit  **********",
                "IoLibDiscovery.AutoConfigureInterfaces");
            
        }

        /// <summary>
        /// Allow the receipently of model information determined by discovery or previous
        /// configuration files to be stored in the IO Libraries persistent format.
        /// </summary>
        /// <param name="model"></param>
        public void SaveModel(IocModel model)
        {
            // Returns silently when no data manager is available; nothing is saved and nothing is
            // logged.
            IConfigDataManager cdm = IocAgent.ConfigurationDataManager;
            if (cdm == null)
            {
                return;
            }

            IoLog.Message("********** Enter **********",
                "IoLibDiscovery.SaveModel");
            IoLog.Indent();


            System.Collections.ICollection interfaces;

            interfaces = model.GetInterfaces();
            // Interfaces are saved before devices and devices before aliases, so each parent
            // exists before its children are written.
            foreach ( IocInterface iocInterface in interfaces)
            {
                cdm.SaveElement(iocInterface);
            }

            System.Collections.ICollection devices;
            devices = model.GetDevices();
            foreach ( IocDevice device in devices)
            {
                cdm.SaveElement(device);
            }

            System.Collections.ICollection aliases;
            aliases = model.GetVisaAliases();
            foreach ( IocVisaAlias alias in aliases)
            {
                cdm.SaveElement(alias);
            }

            // If a system element is set and isn't what was discovered, save it.
            IocSystem systemElement = model.SystemElement;
            // Saved whenever it is present, including the element DiscoverModel created.
            if ( systemElement != null)
            {
                cdm.SaveElement(systemElement);
            }

            IoLog.Unindent();
            IoLog.Message("********** Exit  **********",
                "IoLibDiscovery.SaveModel");
        }


        /// <summary>
        /// This function changes the IocModel from a debug version that not only contains
        /// things that were discovered, but also debug only elements.  This function
        /// translates the debug only model into one that only contains configuration
        /// that was discovered.  This function is used with products that show up in
        /// both hardware and software.
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        static public IoResourceSummary CreateConfigurationSummary(IocModel model)
        {
            // Static: it touches only the model passed in, not IocAgent.
            IoResourceSummary resourceSummary = new IoResourceSummary();

            System.Collections.ICollection interfaces;

            interfaces = model.GetInterfaces();
            foreach (IocInterface iocInterface in interfaces)
            {
                IoResourceSummaryInterface summaryInterface = new
                    IoResourceSummaryInterface(iocInterface);
                resourceSummary.AddInterface(summaryInterface);
            }

            System.Collections.ICollection devices;
            devices = model.GetDevices();
            foreach (IocDevice device in devices)
            {
                IoResourceSummaryInstrument summaryInstrument = new
                    IoResourceSummaryInstrument(device);
                resourceSummary.AddInstrument(summaryInstrument);
            }

            System.Collections.ICollection aliases;
            aliases = model.GetVisaAliases();
            foreach (IocVisaAlias alias in aliases)
            {
                IoResourceSummaryAlias summaryAlias = new
                    IoResourceSummaryAlias(alias);
                resourceSummary.AddAlias(summaryAlias);
            }

            return resourceSummary;
        }



        /// <summary>
        /// Delete all parts of the specified Model from the configuration.  This
        /// can be used to delete carefully.
        /// Delete in this order.  1) Alias, 2) Device, 3) Interface
        /// </summary>
        /// <param name="model"></param>
        public void DeleteModel(IocModel model)
        {
            // A null or empty model returns without touching the data manager.
            if (model == null || model.Count == 0)
            {
                return;
            }

            IConfigDataManager cdm = IocAgent.ConfigurationDataManager;
            if (cdm == null)
            {
                return;
            }

            IoLog.Message("********** Enter **********",
                "IoLibDiscovery.DeleteModel");
            IoLog.Indent();

            System.Collections.ICollection aliases;
            aliases = model.GetVisaAliases();
            // Children are deleted first: aliases, then devices, then interfaces, the reverse of
            // the order in SaveModel.
            foreach (IocVisaAlias alias in aliases)
            {
                cdm.DeleteElement(alias);
            }

            System.Collections.ICollection devices;
            devices = model.GetDevices();
            foreach (IocDevice device in devices)
            {
                cdm.DeleteElement(device);
            }

            System.Collections.ICollection interfaces;
            interfaces = model.GetInterfaces();
            foreach (IocInterface iocInterface in interfaces)
            {
                cdm.DeleteElement(iocInterface);
            }

            IoLog.Unindent();
            IoLog.Message("********** Exit  **********",
                "IoLibDiscovery.DeleteModel");
        }


        /// <summary>
        /// Support for SAL UI progress dialogs.  Log progress and send a SAL
        /// "SendProgressEvent" so that a UI can display progress.
        /// </summary>
        public event ProgressEventHandler SendProgressEvent;

        /// <summary>
        /// Provides a log entry of the specified descrption.
        /// </summary>
        /// <param name="description"></param>
        public void LogProgress(string description)
        {
            // Passing -1 for all three values means no numbers: the message is just the
            // description.
            LogProgress(description, -1, -1, -1);
        }

        /// <summary>
        /// Provides a log entry, and also a sal SendProprogressEvent.
        /// </summary>
        /// <param name="description"></param>
        /// <param name="min"></param>
        /// <param name="count"></param>
        /// <param name="max"></param>
        public void LogProgress(string description, int min, int count, int max)
        {
            string message = String.Format("{0}", description);

            // A count of -1 suppresses the numbers; min is shown only when it is neither -1 nor 0,
            // and max only when it is not -1. For example count=2, max=5 gives "desc: 2 of 5".
            if (count != -1)
            {
                if (min == -1 || min == 0)
                {
                    if (max == -1)
                    {
                        message = String.Format("{0}: {1}", description, count);
                    }
                    else
                    {
                        message = String.Format("{0}: {1} of {2}",
                            description, count, max);
                    }
                }
                else
                {
                    if (max == -1)
                    {
                        message = String.Format("{0}: {1} (min={2})",
                            description, count, min);
                    }
                    else
                    {
                        message = String.Format("{0}: {1} of {2} (min={3})",
                            description, count, max, min);
                    }
                }
            }

            IoLog.Message(message, "Progress");

            // The event carries the plain description and the raw numbers, not the formatted log
            // text.
            ProgressEventArgs progress = new ProgressEventArgs(
                ProgressEventType.Progress, description, count,
                min, max);

            // If there were no receivers, this is just ignored.
            if (this.SendProgressEvent != null)
            {
                // The handler runs on the caller's thread, synchronously, inside the discovery
                // call.
                this.SendProgressEvent(this, progress);
            }
        }

        /// <summary>
        /// Test for cancel, and reset the value to false if cancel was true.
        /// Reset is used since cancel should be good for one usage only.
        /// </summary>
        /// <returns>Value of cancel variable.</returns>
        public bool CancelDiscoveryTestAndReset()
        {
            // Read and reset are not atomic; a cancel set from another thread between them can be
            // lost.
            bool cancel = m_cancelDiscovery;
            if (cancel)
            {
                m_cancelDiscovery = false;
            }
            return cancel;
        }

        /// <summary>
        /// This function can be used to force discovery to be canceled or not.
        /// </summary>
        /// <param name="cancel"></param>
        public void CancelDiscovery(bool cancel)
        {
            // Overwrites any pending request; passing false discards a cancel that has not yet
            // been consumed.
            m_cancelDiscovery = cancel;
        }

    }
}
