/*
 * Holds a serializable snapshot of an I/O configuration: the machine name, the time the snapshot
 * was created, and arrays of instruments, interfaces and aliases that the Add methods grow one
 * element at a time.
 */
using System;
using System.Collections;
using System.Windows.Forms;

namespace Agilent.TMFramework.Connectivity
{
    [Serializable()]
    public class IoResourceSummary
    {
        public string SystemName = String.Empty;
        public DateTime ConfigurationTime;
        public IoResourceSummaryInstrument[] Instruments;
        public IoResourceSummaryInterface[] Interfaces;
        public IoResourceSummaryAlias[] Aliases;
        public IoResourceSummary()
        {
            // Both values are captured when the object is built, so they describe when and where
            // the summary was created, not when items were added to it.
            ConfigurationTime = DateTime.Now;
            SystemName = SystemInformation.ComputerName;

            // The arrays start empty rather than null, so callers can enumerate them at once and
            // the Add methods can copy them into an ArrayList.
            Instruments = new IoResourceSummaryInstrument[0];
            Interfaces = new IoResourceSummaryInterface[0];
            Aliases = new IoResourceSummaryAlias[0];
        }

        public void AddInstrument(IoResourceSummaryInstrument dev)
        {
            // Each add copies the whole array into an ArrayList, appends the item, and replaces
            // the field with a new typed array, so the field never shares storage with the list.
            ArrayList list = new ArrayList(Instruments);
            list.Add(dev);
            Instruments = (IoResourceSummaryInstrument[])list.ToArray(typeof(IoResourceSummaryInstrument));
        }

        public void AddInterface(IoResourceSummaryInterface dev)
        {
            ArrayList list = new ArrayList(Interfaces);
            list.Add(dev);
            Interfaces = (IoResourceSummaryInterface[])list.ToArray(typeof(IoResourceSummaryInterface));
        }

        public void AddAlias(IoResourceSummaryAlias dev)
        {
            ArrayList list = new ArrayList(Aliases);
            list.Add(dev);
            Aliases = (IoResourceSummaryAlias[])list.ToArray(typeof(IoResourceSummaryAlias));
        }
    }

}
