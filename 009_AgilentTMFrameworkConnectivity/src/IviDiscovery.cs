/*
 * Builds an IocModel from the hardware assets recorded in the IVI configuration store. The
 * constructor creates the store object, then chooses which file to load: the process default
 * location if it is set, otherwise the master location, otherwise the path preset in
 * m_iviConfigStoreSourcePath. Load failures are logged instead of thrown. DiscoverModel walks
 * HardwareAssets, parses each asset's IOResourceDescriptor with VisaInfo, and adds interface and
 * instrument elements, skipping any the model already holds in equivalent form.
 */
using System;
using System.Windows.Forms;
using Ivi.ConfigServer.Interop;

namespace Agilent.TMFramework.Connectivity
{
    public class IviDiscovery
    {
        ApplicationServices m_services = null;
        IviConfigStoreClass m_iviConfigStore = null;
        String m_iviConfigStoreSourcePath = @"C:\Program Files\IVI\Data\IviConfigurationStore.xml";

        public IviDiscovery(ApplicationServices services)
        {
            this.m_services = services;
            try
            {
                // The store is created as a COM object; if creation throws, the failure is logged
                // and the rest of the setup is skipped.
                m_iviConfigStore = new IviConfigStoreClass();
            }
            catch
            {
                this.m_iviConfigStore = null;
                String message = "The IVI Shared Code is missing";
                IoLog.Error(message, "IviDiscovery");
                return;
            }

            // Configure the source path.
            if (m_iviConfigStore.ProcessDefaultLocation.Length > 0)
            {
                m_iviConfigStoreSourcePath = m_iviConfigStore.ProcessDefaultLocation;
            }
            else if (m_iviConfigStore.MasterLocation.Length > 0)
            {
                m_iviConfigStoreSourcePath = m_iviConfigStore.MasterLocation;
            }

            // Deserialize the file.
            try
            {
                // A deserialization error is only logged, so the object stays usable with whatever
                // the store holds.
                m_iviConfigStore.Deserialize(m_iviConfigStoreSourcePath);
            }
            catch (Exception ex)
            {
                String message = String.Format("Error Deserializing the IVI config store from path: {0}\nThe error is {1}", m_iviConfigStoreSourcePath, ex.Message);
                IoLog.Error(message, "IviDiscovery");
            }
        }

        public IocModel DiscoverModel()
        {
            IocModel model = new IocModel();
            // Starts from an empty model; the overload below can also extend an existing one.
            return DiscoverModel(model);
        }

        public IocModel DiscoverModel(IocModel model)
        {
            IviHardwareAssetCollection assets = m_iviConfigStore.HardwareAssets;
            foreach (IviHardwareAsset asset in assets)
            {
                String ioResourceDescriptor = asset.IOResourceDescriptor;
                VisaInfo info = new VisaInfo(ioResourceDescriptor);

                // Add the interfaces
                IocInterface iface = new IocInterface();
                iface.VisaInterfaceId = info.VisaInterfaceId;
                iface.VisaInterfaceType = info.InterfaceType;

                // Equivalence rather than reference identity decides duplicates, so an interface
                // shared by several assets is added once. The instrument is added in the same step
                // as a newly added interface.
                if (!model.ContainsEquivalent(iface))
                {
                    model.AddElement(iface);

                    IocInstrument inst = new IocInstrument();
                    inst.VisaAddress = info.VisaAddress;
                    // Links the instrument to its interface through the interface's HashKey.
                    inst.ParentHashKey = iface.HashKey;

                    if (!model.ContainsEquivalent(inst))
                    {
                        model.AddElement(inst);
                    }

                }

            }

            return model;
        }

        public IocModel DiscoverElement(IocElement element)
        {
            IocModel model = new IocModel();
            return DiscoverElement(element, model);
        }

        public IocModel DiscoverElement(IocElement element, IocModel model)
        {
            return model;
        }

        public void SaveModel(IocModel model)
        {
        }

        public void SaveElement(IocElement element)
        {
        }

        public void DeleteModel(IocModel model)
        {
        }

        public void DeleteElement(IocElement element)
        {
        }
    }
}
