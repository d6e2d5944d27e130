/*
 * Flattens a connection-model device into a serializable record of plain string fields. It copies
 * the device's VISA and SICL addresses, display name and VISA interface id, and copies
 * identification fields only when the device is an instrument.
 */
namespace Agilent.TMFramework.Connectivity
{
    using System;

    [Serializable]
    public class IoResourceSummaryInstrument
    {
        /// <summary>
        /// Every field starts as an empty string, so any field the constructor does not assign
        /// keeps that value rather than null.
        /// </summary>
        public string VisaName              = string.Empty;
        public string SiclName              = string.Empty;
        public string FriendlyName          = string.Empty;
        public string Manufacturer          = string.Empty;
        public string Model                 = string.Empty;
        public string SerialNumber          = string.Empty;
        public string Firmware              = string.Empty;
        public string InterfaceId           = string.Empty;

        public IoResourceSummaryInstrument(IocDevice device)
        {
            // A null device yields the same all-empty record as the parameterless constructor.
            if (device == null) return;

            this.VisaName          = device.VisaAddress;
            this.SiclName          = device.SiclAddress;
            this.FriendlyName      = device.FriendlyName;
            this.InterfaceId       = device.VisaInterfaceId;

            // Only instruments supply identification data, so other devices keep manufacturer,
            // model, serial number and firmware empty.
            if (device is IocInstrument)
            {
                IocInstrument instrument = device as IocInstrument;
                this.Manufacturer = instrument.IdnManufacturerName;
                this.Model        = instrument.IdnModelNumber;
                this.SerialNumber = instrument.IdnSerialNumber;
                this.Firmware     = instrument.IdnFirmwareRevision;
            }
        }

        public IoResourceSummaryInstrument()
        {
        }
    }
}
