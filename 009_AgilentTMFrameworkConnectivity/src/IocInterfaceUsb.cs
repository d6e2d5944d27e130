/*
 * Specializes IocInterface for USB. The constructor presets the USB type, a capacity of 1024
 * devices, device discovery on and board number 0, and the class adds a popup-on-plug setting with
 * fixed display strings for converting to and from its enum. The popup setting joins the inherited
 * identity, copy, merge and dump logic, and each of those calls the base version first.
 * KernelMfgName asks the remote client over SICL for a manufacturer name and caches the last good
 * answer. New instruments, property views, dialogs and icons come out as USB-specific types and
 * resources, and adding devices by hand is refused.
 */
using System;
using System.Text;
using System.Drawing;
using System.Windows.Forms;

namespace Agilent.TMFramework.Connectivity
{
    public class IocInterfaceUsb : IocInterface
    {
        #region static methods useful to all users

        /// <summary>
        /// Set in the constructor, and because it differs from the base default of 1, base
        /// MergeElement keeps it rather than taking the source's capacity.
        /// </summary>
        private const int DeviceCapacityUsb = 1024;

        /// <summary>
        /// Command code passed to SiclIcmd when reading the manufacturer name; a reply equal to
        /// AgentErrorOk means the buffer holds a result.
        /// </summary>
        private const int AgentCommandMfgName = 524302;
        private const int AgentErrorOk = 0;
        /// <summary>
        /// Only this exact, case-sensitive VISA id counts as a computer standard interface.
        /// </summary>
        private const string UsbVisaResource0 = "USB0";

        /// <summary>
        /// Its three strings are exactly the inputs StringToUsbPopupOnPlugEventType accepts, so the
        /// two methods round-trip, and any other enum value throws ArgumentException.
        /// </summary>
        public static string UsbPopupOnPlugEventTypeToString(UsbPopupOnPlugEventType type)
        {
            switch (type)
            {
                case UsbPopupOnPlugEventType.AlwaysPopup:
                    return "Always Popup";

                case UsbPopupOnPlugEventType.NeverPopup:
                    return "Never Popup";

                case UsbPopupOnPlugEventType.PopupForNewDevices:
                    return "Popup for New Devices Only";

                default:
                    throw new System.ArgumentException("Unknown value for enum", "type");

            }
        }

        public static UsbPopupOnPlugEventType StringToUsbPopupOnPlugEventType(string typeStr)
        {
            // Matching is exact and case-sensitive, so "always popup" throws ArgumentException.
            switch (typeStr)
            {
                case "Always Popup":
                    return UsbPopupOnPlugEventType.AlwaysPopup;

                case "Never Popup":
                    return UsbPopupOnPlugEventType.NeverPopup;

                case "Popup for New Devices Only":
                    return UsbPopupOnPlugEventType.PopupForNewDevices;

                default:
                    throw new System.ArgumentException("Unknown value for enum", "type");
            }
        }
        #endregion

        UsbPopupOnPlugEventType m_popupOnPlugEvent;
        /// <summary>
        /// Serves as both the constructor default and the unset marker in MergeElement, so an
        /// AlwaysPopup value that was set on purpose looks the same as one never set.
        /// </summary>
        static UsbPopupOnPlugEventType s_popupOnPlugEvent_InitialValue = UsbPopupOnPlugEventType.AlwaysPopup;
        /// <summary>
        /// Holds the last name read successfully and stays empty until a query succeeds.
        /// </summary>
        string m_kernelMfgName = string.Empty;

        #region Constructors

        /// <summary>
        /// Setting ComputerStandardInterface here goes through the override setter, but the
        /// override getter recomputes the value from VisaInterfaceId on every read.
        /// </summary>
        public IocInterfaceUsb()
        {
            VisaInterfaceType = VisaInterfaceType.USB;
            DeviceCapacity = DeviceCapacityUsb;
            DeviceDiscoveryEnabled = true;
            ComputerStandardInterface = true;
            MainBoardNumber = 0;
            m_popupOnPlugEvent = s_popupOnPlugEvent_InitialValue;
        }

        #endregion

        #region public members

        public UsbPopupOnPlugEventType PopupOnPlugEvent
        {
            get
            {
                return m_popupOnPlugEvent;
            }
            set
            {
                m_popupOnPlugEvent = value;
            }
        }

        /// <summary>
        /// Each read queries the remote client when one exists. If there is no client, SiclOpen
        /// returns 0, or the reply is not AgentErrorOk, the getter returns the cached value: empty
        /// until a query succeeds, otherwise the last good name.
        /// </summary>
        public string KernelMfgName
        {
            get
            {
                if (IORemoteClient.RemoteClient != null)
                {
                    int usbIntId, reply;
                    usbIntId = IORemoteClient.RemoteClient.SiclOpen(SiclInterfaceId);
                    if (usbIntId != 0)
                    {
                        // The 256-byte reply is decoded as ASCII, cut at the first NUL and
                        // trimmed, so bytes for " ABC " followed by zeros yield "ABC".
                        byte[] manfName = new byte[256];
                        reply = IORemoteClient.RemoteClient.SiclIcmd(usbIntId, AgentCommandMfgName, ref manfName);
                        if (reply == AgentErrorOk)
                        {
                            char[] delimiter = new char[] { '\0' };

                            m_kernelMfgName = System.Text.ASCIIEncoding.ASCII.GetString(manfName);
                            int i = m_kernelMfgName.IndexOfAny(delimiter);
                            // cut off at the first null
                            m_kernelMfgName = m_kernelMfgName.Substring(0, i);
                            // trim off leading and trailing whitespace
                            m_kernelMfgName = m_kernelMfgName.Trim();
                        }
                        // The handle is closed whether or not the command succeeded, and only a
                        // nonzero handle from SiclOpen is ever closed.
                        IORemoteClient.RemoteClient.SiclClose(usbIntId);
                    }
                }
                return m_kernelMfgName;
            }

        }

        /// <summary>
        /// USB interfaces refuse manually added devices, unlike the base default of true.
        /// </summary>
        public override bool ManuallyAddingDevicesAllowed
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// The getter recomputes and stores the flag from VisaInterfaceId on every read, so a value
        /// set earlier lasts only until the next read: id "USB0" gives true and "USB1" gives false.
        /// </summary>
        public override bool ComputerStandardInterface
        {
            get
            {
                if (VisaInterfaceId == UsbVisaResource0)
                {
                    base.ComputerStandardInterface = true;
                }
                else
                {
                    base.ComputerStandardInterface = false;
                }
                return base.ComputerStandardInterface;
            }
            set
            {
                base.ComputerStandardInterface = value;
            }
        }

        /// <summary>
        /// Adds the popup setting to the base comparison; a non-USB element yields false.
        /// </summary>
        public override bool IsIdentical(IocElement element)
        {
            bool elementsAreIdentical = base.IsIdentical(element);
            bool derivedElementsAreIdentical = false;

            // object should be of this type of derived type
            if (element is IocInterfaceUsb)
            {
                IocInterfaceUsb typedElement = (IocInterfaceUsb)element;
                derivedElementsAreIdentical = (m_popupOnPlugEvent == typedElement.m_popupOnPlugEvent);
            }

            if (elementsAreIdentical)
                return derivedElementsAreIdentical;
            else
                return false;
        }

        /// <summary>
        /// Compares "this" IocInterface to "element" and determines if they are equivalent.
        /// If they are not equivalent anything about "this" other than the key elements may
        /// be changed (note - elements that are enumerated in the XML).  We want to make sure 
        /// someone isn't sneaky and changing the properties.
        /// </summary>
        public override bool IsEquivalent(IocElement element)
        {
            // No USB field joins the equivalence test, so two USB interfaces with the same
            // VisaInterfaceId are equivalent whatever their popup settings.
            return base.IsEquivalent(element);
        }

        /// <summary>
        /// This methods returns a copy of an IocInterface.  
        /// </summary>
        public override IocElement MakeCopy()
        {
            // Built as IocInterfaceUsb, so the copy keeps the USB constructor defaults, including
            // capacity 1024. The call then binds to the USB CopyData overload, which copies the
            // base fields and the popup setting.
            IocInterfaceUsb newCopy = new IocInterfaceUsb();
            this.CopyData(newCopy);
            return newCopy;
        }

        /// <summary>
        /// For example, if this is still AlwaysPopup and the source is NeverPopup, the result is
        /// NeverPopup; if this is already NeverPopup, it stays NeverPopup.
        /// </summary>
        public override void MergeElement(IocElement element)
        {
            base.MergeElement(element);

            if (element is IocInterfaceUsb)
            {
                IocInterfaceUsb sourceElement = (IocInterfaceUsb)element;

                if (m_popupOnPlugEvent == s_popupOnPlugEvent_InitialValue)
                {
                    m_popupOnPlugEvent = sourceElement.m_popupOnPlugEvent;
                }
            }
        }

        /// <summary>
        /// This member function returns an IocInstrument that has been
        /// created from this IocInterface.  This function is called by modules that
        /// have observed the agent and found new instruments. ex. XenV.
        /// </summary>
        public override IocInstrument NewInstrument()
        {
            // Goes through the same InitializeNewDevice as the base, so the USB instrument gets
            // this interface's ids, section and parent key.
            IocInstrument newInstr = new IocInstrumentUsb();
            return (IocInstrument)InitializeNewDevice(newInstr);
        }


        public override IocElementPropertiesView CreateDefaultPropertiesView(IocModel model, ApplicationServices services)
        {
            // Same hidden-view pattern as the base, using the USB view class.
            IocInterfacePropertiesView pv = new IocInterfaceUsbPropertiesView(this, model, services);

            pv.Hide();

            return pv;
        }

        public override IocElementPropertiesDialog CreateDefaultPropertiesDialog(IocModel model, ApplicationServices services)
        {
            IocInterfacePropertiesDialog pv = new IocInterfaceUsbPropertiesDialog(this, model, services);

            pv.Hide();
            pv.UpdatePropertiesDialog();

            return pv;
        }

        /// <summary>
        /// Each state maps to its own USB icon resource, and any state not listed gets the default
        /// USB icon.
        /// </summary>
        public override Icon GetIcon(IocElementDisplayState State)
        {
            Icon icon = null;

            switch (State)
            {
                case IocElementDisplayState.Disabled:
                    icon = (Icon)GetLocalResource("Icon_Interface_Usb_Disabled");
                    break;
                case IocElementDisplayState.New:
                    icon = (Icon)GetLocalResource("Icon_Interface_Usb_New");
                    break;
                case IocElementDisplayState.Verified:
                    icon = (Icon)GetLocalResource("Icon_Interface_Usb_Verified");
                    break;
                case IocElementDisplayState.Unknown:
                    icon = (Icon)GetLocalResource("Icon_Interface_Usb_Unknown");
                    break;
                case IocElementDisplayState.Failed:
                    icon = (Icon)GetLocalResource("Icon_Interface_Usb_Failed");
                    break;
                case IocElementDisplayState.Warning:
                    icon = (Icon)GetLocalResource("Icon_Interface_Usb_Warning");
                    break;
                default:
                    icon = (Icon)GetLocalResource("Icon_Interface_Usb_Default");
                    break;
            }
            return icon;
        }

        /// <summary>
        /// put up an icon that indicates that the USB may be shared over the Lan
        /// </summary>
        public override Icon GetIconWithSharedDecoration(IocElementDisplayState State)
        {
            Icon icon = null;

            // Same state mapping as GetIcon, using the _Shared variant of each resource.
            switch (State)
            {
                case IocElementDisplayState.Disabled:
                    icon = (Icon)GetLocalResource("Icon_Interface_Usb_Disabled_Shared");
                    break;
                case IocElementDisplayState.New:
                    icon = (Icon)GetLocalResource("Icon_Interface_Usb_New_Shared");
                    break;
                case IocElementDisplayState.Verified:
                    icon = (Icon)GetLocalResource("Icon_Interface_Usb_Verified_Shared");
                    break;
                case IocElementDisplayState.Unknown:
                    icon = (Icon)GetLocalResource("Icon_Interface_Usb_Unknown_Shared");
                    break;
                case IocElementDisplayState.Failed:
                    icon = (Icon)GetLocalResource("Icon_Interface_Usb_Failed_Shared");
                    break;
                case IocElementDisplayState.Warning:
                    icon = (Icon)GetLocalResource("Icon_Interface_Usb_Warning_Shared");
                    break;
                default:
                    icon = (Icon)GetLocalResource("Icon_Interface_Usb_Default_Shared");
                    break;
            }
            return icon;
        }

        /// <summary>
        /// The enum prints by name, for example NeverPopup.
        /// </summary>
        public override string DumpString()
        {
            string dumpString = base.DumpString();
            dumpString += "\nIocInterfaceUsb" +
                          "\n   popupOnPlugEvent = " + PopupOnPlugEvent;
            return dumpString;
        }

        #endregion

        #region protected utility functions.

        /// <summary>
        /// With an IocInterfaceUsb argument this overload is chosen over the base one; it runs the
        /// base copy first, then copies the popup setting.
        /// </summary>
        protected void CopyData(IocInterfaceUsb element)
        {
            base.CopyData(element);
            element.m_popupOnPlugEvent = this.m_popupOnPlugEvent;
        }

        #endregion // protected utility functions
    }
}
