using System;
using System.Runtime.InteropServices;
using System.Net;
using System.Collections.Generic;
using System.Text;
using System.Net.Sockets;

namespace Agilent.TMFramework.Lxi.Timing
{/// <summary>
/// Public class in TMFramework.   
/// PtpClock is a wrapper class that manages communication between the instrument software and a PTP clock/grandmaster.  
/// </summary>
    public partial class PtpClock : ICloneable, IDisposable, IComparable
    {
        /// <summary>
        /// Every byte is set to all ones as the clock identity that addresses all clocks. The same
        /// array instance is returned by AllClocksId.
        /// </summary>
        private static byte[] s_allClocksId = new byte[] { 255, 255, 255, 255, 255, 255, 255, 255 };
        /// <summary>
        /// All bits are set as the port number that addresses all ports.
        /// </summary>
        private static ushort s_allPortsId = 65535;

        PtpManager parent;
        ReceivedClockData m_receivedClockData;

        PtpDefaultData m_defaultData;
        PtpCurrentData m_currentData;
        PtpTimePropertiesData m_timePropertiesData;
        PtpParentData m_parentData;
        PtpPortData m_portData;

        string m_manufacturerIdentity;
        string m_productDescription;
        string m_revisionData;
        string m_physicalAddress;
        string m_physicalLayerProtocol;
        PtpPortAddress m_protocolAddress;
        string m_userDescription;
        string m_profileIdentity;
        string m_ipAddress;
        string m_instrumentHostName;
        PtpClockType m_clockType;
        byte[] m_clockUuid;
        bool m_clockDiscovered = false;
        PtpClockHistory m_pendingHistory = new PtpClockHistory();
        public static int MaxHistoryEntries = 30;

        List<PtpClockHistory> m_clockHistory;

        internal PtpClock(PtpManager parent)
        {
            this.parent = parent;
            this.m_defaultData = new PtpDefaultData();
            // parent must not be null, because its ProtocolManager is needed here.
            this.m_currentData = new PtpCurrentData(parent.ProtocolManager);
            this.m_timePropertiesData = new PtpTimePropertiesData();
            this.m_parentData = new PtpParentData();
            this.m_portData = new PtpPortData();
            this.m_receivedClockData = ReceivedClockData.NothingReceived;
            // The clock UUID is always 8 bytes, matching the length that IsClock, CompareTo and
            // SetClockUuidFromPacket work with.
            m_clockUuid = new byte[8];
            m_clockHistory = new List<PtpClockHistory>();
            m_clockHistory.Clear();
            // "<Unknown>" marks a value not yet received. ToString and FriendlyName test for this
            // exact text.
            m_manufacturerIdentity = "<Unknown>";
            m_productDescription = m_manufacturerIdentity;
            m_revisionData = m_manufacturerIdentity;
            m_userDescription = m_manufacturerIdentity;
            m_profileIdentity = m_manufacturerIdentity;
            m_physicalAddress = m_manufacturerIdentity;
            m_physicalLayerProtocol = m_manufacturerIdentity;
            m_instrumentHostName = m_manufacturerIdentity;
            m_ipAddress = m_manufacturerIdentity;
            m_protocolAddress = new PtpPortAddress();
        }

        /// <summary>
        /// Private constructor defined for final implementation of ICloneable.
        /// </summary>
        private PtpClock()
        { }

        /// <summary>
        /// Calls the initializeData function for the particular data type.  
        /// </summary>
        /// <param name="data">the particular data type. </param>
        /// <param name="pkt">PTP management packet (description of attributes telling what needs to be filled in)</param>
        private unsafe void ProcessDataSetPacket(PtpData data, PtpMgmtHeaderPacket* pkt)
        {
            // pkt must stay valid for the length of this call, since the data set reads from it
            // directly.
            data.InitializeData(pkt);
        }

        private void me()
        {
        }
        /// <summary>
        /// check if this instance is the same clock as "uuid"   
        /// </summary>
        /// <param name="uuid"></param>
        /// <returns></returns>
        [return: MarshalAs(UnmanagedType.U1)]
        internal bool IsClock(string uuid)
        {
            // This compares against the port data's clock identity string, not against
            // m_clockUuid.
            return (uuid == m_portData.PortIdentity.ClockIdentity);
        }

        /// <summary>
        /// check if this instance is the same clock as "uuid"   
        /// </summary>
        /// <param name="uuid"></param>
        /// <returns></returns>
        [return: MarshalAs(UnmanagedType.U1)]
        internal bool IsClock(byte[] uuid)
        {
            bool retVal = true; 
            // Only the first 8 bytes are compared, so uuid must have at least 8 elements or
            // indexing throws.
            for (int i = 0; i < 8; i++)
            {
                if (m_clockUuid[i] != uuid[i])
                {
                    retVal = false;
                    break;
                }
            }
            return retVal;
        }

        /// <summary>
        /// clears data state attributes to force an update of all clock data   
        /// </summary>
        internal void MarkUpdateNeeded()
        {
            // Clearing both the discovered flag and the received-data flags makes UpdateCompleted
            // false until every data set arrives again.
            m_clockDiscovered = false;
            m_receivedClockData = ReceivedClockData.NothingReceived;
        }

        internal ReceivedClockData PendingData
        {
            set 
            { 
                // The pending sample is reset only when none of the incoming flags were already
                // set. Flags are OR'd in and never cleared here; only MarkUpdateNeeded clears
                // them.
                if( (value & m_receivedClockData) == 0 )
                {
                    m_pendingHistory.Reset();
                }
                m_receivedClockData |= value; 
            }
            get { return m_receivedClockData; }
        }

        internal PtpClockHistory PendingHistory
        {
            get { return m_pendingHistory; }
        }

        [return: MarshalAs(UnmanagedType.U1)]
        internal bool UpdateCompleted()
        {
            // check for all data, if complete, set class state as updated.
            return (m_receivedClockData == (ReceivedClockData.ClockDescriptionReceived | ReceivedClockData.DefaultDataReceived | ReceivedClockData.CurrentDataReceived |
                ReceivedClockData.TimeDataReceived | ReceivedClockData.ParentDataReceived | ReceivedClockData.PortDataReceived)); 
        }

        internal bool ClockDiscovered
        {
            set { m_clockDiscovered = value; }
            [return: MarshalAs(UnmanagedType.U1)]
            get { return m_clockDiscovered; }
        }

        internal void UpdateClockHistory(PtpCurrentData dataset)
        {
            // not sure how we are going to get to currentData information
            // before sync message, but this should stop us if there is one
            if (!(m_pendingHistory.TimeStampComplete == true))
            {
                return;
            }
            // A new PtpCurrentData is built from m_currentData and attached to the pending sample,
            // which is queued only once both halves are present.
            m_pendingHistory.CurrentData = new PtpCurrentData(m_currentData);
            
            // if timestamp and currentdataset complete, add this object
            // to the clock history
            if (m_pendingHistory.IsComplete())
            {
                AddHistoryObjectToQueue(m_pendingHistory);
            }
        }

        internal void UpdateClockHistory(PtpSyncMessage syncMessage)
        {
            // Sync messages from a different domain than this clock's default data are ignored.
            if (m_defaultData.DomainNumber != syncMessage.DomainNumber)
            {
                return;
            }

            // if we have something already in this object,
            // reset it and start again.
            // this situation should never happen
            if (m_pendingHistory.CurrentDataSetComplete)
            {
                m_pendingHistory.Reset();
            }

            m_pendingHistory.TimeStamp = new PtpTime(syncMessage.OriginTimeStamp);
        }


        internal void AddHistoryObjectToQueue(PtpClockHistory historyObject)
        {
            if (historyObject == null)
            {
                return;
            }
            // Newest entries go to the front. A new PtpClockHistory built from the argument is
            // stored, so the caller can reset and reuse its own object afterwards.
            m_clockHistory.Insert(0, new PtpClockHistory(historyObject));

            // limit the amount of entries to the max
            if (m_clockHistory.Count > 30)
            {
                m_clockHistory.RemoveAt(m_clockHistory.Count - 1);
            }
            
        }


        internal unsafe void SetClockUuidFromPacket(byte* uuid)
        {
            // Exactly 8 bytes are read, so uuid must point to at least 8 readable bytes.
            Marshal.Copy(new IntPtr(uuid), m_clockUuid, 0, 8);
        }

        internal void SetInstrumentName(string name)
        {
            m_instrumentHostName = name;
        }

        internal static byte[] AllClocksId
        {
            get { return s_allClocksId; }
        }

        internal static UInt16 AllPortsId
        {
            get { return s_allPortsId; }
        }

        /// <summary>
        /// to string implementation.
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            // 300 is only the starting capacity, and the builder grows as needed.
            StringBuilder displayString = new StringBuilder(string.Empty, 300);

            displayString.AppendFormat("Clock Identity: {0}\r\n", m_defaultData.ClockIdentity);
            displayString.AppendFormat("Port ID: {0}\r\n", m_portData.PortIdentity.PortNumber);
            displayString.AppendFormat("IP Address: {0}\r\n", m_ipAddress);
            displayString.AppendFormat("Port State: {0}\r\n", m_portData.PortState);
            displayString.AppendFormat("Domain Number: {0}\r\n", m_defaultData.DomainNumber);
            displayString.AppendFormat("Manufacturer: {0}\r\n", m_manufacturerIdentity);
            displayString.AppendFormat("Product Description: {0}\r\n", m_productDescription);
            displayString.AppendFormat("User Description: {0}\r\n", m_userDescription);

            // The host name line is left out when the name is null or still the placeholder.
            if (!(m_instrumentHostName == null || m_instrumentHostName == "<Unknown>"))
            {
                displayString.AppendFormat("Instrument Host Name: {0}\r\n", m_instrumentHostName);
            }

            if ((m_clockType & PtpClockType.BoundaryClock) != 0)
            {
                displayString.AppendFormat("BOUNDARY CLOCK, {0} ports\r\n", m_defaultData.NumberPorts);
            }
            displayString.AppendFormat("\r\n");
            // Offset and path delay are shown only for a slave port.
            if (m_portData.PortState == PtpPortState.Slave)
            {
                displayString.AppendFormat("Offset from Master: {0} s\r\n", m_currentData.OffsetFromMaster);
                displayString.AppendFormat("Mean Path Delay: {0} s\r\n", m_currentData.MeanPathDelay);
                displayString.AppendFormat("\r\n");
            }

            displayString.AppendFormat("ClockClass: {0}\r\n", m_defaultData.ClockQuality.ClockClass);
            displayString.AppendFormat("Clock Accuracy: {0}\r\n", m_defaultData.ClockQuality.ClockAccuracy);
            displayString.AppendFormat("Clock Log Variance: {0}\r\n", m_defaultData.ClockQuality.OffsetScaledLogVariance);
            displayString.AppendFormat("Time Source: {0}\r\n", m_timePropertiesData.TimeSource);
            displayString.AppendFormat("\r\n");
            displayString.AppendFormat("Clock Priority1, Priority2: {0},{1}\r\n", m_defaultData.Priority1, m_defaultData.Priority2);
            if (m_portData.PortState == PtpPortState.Master)
            {
                // The port data holds intervals as base-2 logarithms. For example, a log value of
                // -3 gives 0.125 s and a log value of 1 gives 2 s.
                displayString.AppendFormat("Sync Interval (sec): {0}\r\n", Math.Pow(2, m_portData.LogMeanSyncInterval));
                displayString.AppendFormat("Announce Interval (sec): {0}\r\n", Math.Pow(2, m_portData.LogMeanAnnounceInterval));
            }
            displayString.AppendFormat("\r\n");
            displayString.AppendFormat("Parent Clock Identity: {0}\r\n", m_parentData.ParentPortIdentity.ClockIdentity);
            displayString.AppendFormat("GM Clock Identity: {0}\r\n", m_parentData.ParentPortIdentity.ClockIdentity);

            if (m_parentData.UsableParentStats == true)
            {
                displayString.AppendFormat("Parent Observed Variance: {0}\r\n", m_parentData.ObservedParentScaledLogVariance);
                displayString.AppendFormat("Parent Observed Phase Change: {0}\r\n", m_parentData.ObservedParentClockPhaseChangeRate);
            }
            displayString.AppendFormat("\r\n");
            displayString.AppendFormat("Current UTC Offset: {0}\r\n", m_timePropertiesData.CurrentUtcOffset);
            displayString.AppendFormat("Ptp Time Scale: {0}\r\n", m_timePropertiesData.PtpTimeScale.ToString());
            displayString.AppendFormat("Frequency Traceable: {0}\r\n", m_timePropertiesData.FrequencyTraceable.ToString());
            displayString.AppendFormat("Time Traceable: {0}\r\n", m_timePropertiesData.TimeTraceable.ToString());
            displayString.AppendFormat("UTC offset valid: {0}\r\n", m_timePropertiesData.CurrentUtcOffsetValid.ToString());
            // This uses the same all-six-flags test as UpdateCompleted. Each missing data set is
            // then listed separately.
            if (m_receivedClockData != (ReceivedClockData.ClockDescriptionReceived | ReceivedClockData.DefaultDataReceived | ReceivedClockData.CurrentDataReceived |
                        ReceivedClockData.TimeDataReceived | ReceivedClockData.ParentDataReceived | ReceivedClockData.PortDataReceived))
            {
                displayString.AppendFormat("NOTE: some data missing/old\r\n");
                if ((m_receivedClockData & ReceivedClockData.ClockDescriptionReceived) == 0)
                {
                    displayString.Append("  Clock Description data not received.\r\n");
                }
                if ((m_receivedClockData & ReceivedClockData.CurrentDataReceived) == 0)
                {
                    displayString.Append("  Current Data not received.\r\n");
                }
                if ((m_receivedClockData & ReceivedClockData.DefaultDataReceived) == 0)
                {
                    displayString.Append("  Default Data not received.\r\n");
                }
                if ((m_receivedClockData & ReceivedClockData.ParentDataReceived) == 0)
                {
                    displayString.Append("  Parent Data not received.\r\n");
                }
                if ((m_receivedClockData & ReceivedClockData.PortDataReceived) == 0)
                {
                    displayString.Append("  Port Data not received.\r\n");
                }
                if ((m_receivedClockData & ReceivedClockData.TimeDataReceived) == 0)
                {
                    displayString.Append("  Time Properties Data not received.\r\n");
                }
            }
            displayString.AppendFormat("\r\n");
            return displayString.ToString(0, displayString.Length);
        }

        /// <summary>
        /// History of clock data summaries
        /// </summary>
        public List<PtpClockHistory> ClockHistory 
        { 
            get { return m_clockHistory; }
        }

        /// <summary>
        /// Access to default data (see PtpDefaultData).
        /// </summary>
        public PtpDefaultData DefaultData
        {
            get { return m_defaultData; }
        }

        /// <summary>
        /// Access to current data (PtpCurrentData).
        /// </summary>
        public PtpCurrentData CurrentData
        {
            get { return m_currentData; }
        }

        /// <summary>
        /// Access to Time Properties (PtpTimePropertiesData).   
        /// </summary>
        public PtpTimePropertiesData TimePropertiesData
        {
            get { return m_timePropertiesData; }
        }

        /// <summary>
        /// Access to Port Data (PtpPortData).
        /// </summary>
        public PtpPortData PortData
        {
            get { return m_portData; }
        }

        /// <summary>
        /// Access to Parent Data (m_parentData). 
        /// </summary>
        public PtpParentData ParentData
        {
            get { return m_parentData; }
        }

        /// <summary>
        /// If a user-defined friendly name (PtpInstrumentHostNameLib) is configured, return the friendly name.
        /// Otherwise, return the clock identity.
        /// </summary>
        public string FriendlyName
        {
            get
            {
                // Contains is used, so any host name that includes the placeholder text falls back
                // to the clock identity.
                if(m_instrumentHostName.Contains("<Unknown>"))
                    return m_defaultData.ClockIdentity;
                return m_instrumentHostName;
            }
        }

        /// <summary>
        /// Manufacturer name (obtained from the clock's PTP ClockDescription TLV)
        /// </summary>
        public string ManufacturerIdentity
        {
            get { return m_manufacturerIdentity; }
            internal set { m_manufacturerIdentity = value; }
        }

        /// <summary>
        /// Product description (obtained from the clock's PTP ClockDescription TLV)
        /// </summary>
        public string ProductDescription
        {
            get { return m_productDescription; }
            internal set { m_productDescription = value; }
        }

        /// <summary>
        /// IP Address (Determined from PTP Management packets).
        /// </summary>
        public string IPAddress
        {
            get { return m_ipAddress; }
        }

        /// <summary>
        /// Host name (obtained from the clock's PTPInstrumentHostNameLib, if present)
        /// </summary>
        public string InstrumentHostName
        {
            get { return m_instrumentHostName; }
        }

        /// <summary>
        /// Revision/Firmware version information (obtained from the clock's PTP ClockDescription TLV)
        /// </summary>
        public string RevisionData
        {
            get { return m_revisionData; }
        }

        /// <summary>
        /// Info about the network interface of the clock (PTP ClockDescription TLV)
        /// </summary>
        public string PhysicalAddress
        {
            get { return m_physicalAddress; }
        }

        /// <summary>
        /// Info about the network interface of the clock (PTP ClockDescription TLV) 
        /// </summary>
        public string PhysicalLayerProtocol
        {
            get { return m_physicalLayerProtocol; }
        }


        /// <summary>
        /// User description (obtained from the clock's PTP ClockDescription TLV)
        /// </summary>
        public string UserDescription
        {
            get { return m_userDescription; }
        }


        /// <summary>
        /// Network Protocol Address (PTP ClockDescription TLV)
        /// </summary>
        public PtpPortAddress ProtocolAddress
        {
            get { return m_protocolAddress; }
        }


        /// <summary>
        /// Profile Identity (obtained from the clock's PTP ClockDescription TLV)
        /// </summary>
        public string ProfileIdentity
        {
            get { return m_profileIdentity; }
        }

        /// <summary>
        /// Check if the clock is synchronized.  It checks the offset from master for all entries 
        /// in the clock history list, and if they are all below the specified threshold, the clock 
        /// is considered synchronized.  If the difference in time between the oldest and newest
        /// items in the list is more than twice what we expected it to be, an unsynchronized 
        /// result is returned.  
        /// </summary>
        /// <param name="syncThresholdNanoSeconds">nanoseconds offset threshold required for synchronization.</param>
        /// <param name="syncThresholdCount">number of offset from master entries in the clock history 
        /// that must meet this requirement.</param>
        /// <returns></returns>
        public ClockSyncStatus IsSynchronized(UInt32 syncThresholdNanoSeconds, UInt32 syncThresholdCount)
        {
            // what if user set to 0 for query (would this ever happen?)
            syncThresholdCount = (syncThresholdCount == 0 ? 1 : syncThresholdCount);

            // do we have enough history?
            if ( (UInt32) m_clockHistory.Count < syncThresholdCount)
            {
                return ClockSyncStatus.InsufficientInformation;
            }

            // see if the offset from master is greater than the threshold
            UInt32 queryIndex;

            // calculate how long we expect our query to take
            double maxTimePerSyncThreshold = 0.25; // one quarter second
            // The sync interval is cast to UInt32 before it is multiplied, so a negative log
            // interval adds nothing. With a log interval of 0 and a count of 10 the limit is 1*10
            // + (uint)(10*0.25+1) = 10 + 3 = 13 seconds. With a log interval of -1 the first term
            // truncates to 0, so the same count gives 3 seconds.
            UInt32 maxQueryTime = (UInt32)Math.Pow(2, m_portData.LogMeanSyncInterval) * syncThresholdCount + (UInt32)(syncThresholdCount * maxTimePerSyncThreshold + 1);
            
            // if the time difference between the head and the tail with the specified
            // count is more than our maxQueryTime, return INSUFFICIENT_INFO
            // this holds when we have perhaps waited for a clockclass change and we are not
            // requesting as much data as we have just acquired
            if ((m_clockHistory[0].TimeStamp.Seconds - m_clockHistory[(int)syncThresholdCount - 1].TimeStamp.Seconds) > maxQueryTime)
            {
                return ClockSyncStatus.InsufficientInformation;
            }

            for (queryIndex = 0; queryIndex < syncThresholdCount; queryIndex++)
            {
                // if we fail our offset from master check, it 
                // is not synchronized, return this
                if ( (UInt32) Math.Abs(m_clockHistory[(int) queryIndex].CurrentData.OffsetFromMaster*1e9) >= syncThresholdNanoSeconds)
                {
                    return ClockSyncStatus.Unsynchronized;
                }
            }

            // if we got this far, it is synchronized
            return ClockSyncStatus.Synchronized;
        }
        /// <summary>
        /// Set the clock's Priority1 Attribute   
        /// The priority1 and priority2 attributes are used by the BMCA to determine which clock(s) shall be the grandmaster.  
        /// The priority1 attribute should be checked first with lower values having higher priority.   
        /// The ordinary clock using static BMCA has a port state of "master" if the priority1 and 
        /// priority2 values are equal to the lowest values on the PTP network (i.e. the highest priority).  
        /// </summary>
        public void SetPriority1(byte priority1)
        {
            SendSetPriority(priority1, PtpMgmtTlvIdType.PRIORITY1);
        }

        /// <summary>
        /// Set the clock's Priority2 attribute
        /// The priority1 and priority2 attributes are used by the BMCA to determine which clock(s) shall be the grandmaster.  
        /// The priority2 attribute is a tie-breaker that is checked only after the priority1 check has determined that an equal 
        /// number of master/slave port states exist on the PTP network (i.e. priority1 has not been determined).   
        /// The ordinary clock using static BMCA has a port state of "master" if the priority1 and 
        /// priority2 values are equal to the lowest values on the PTP network (i.e. the highest priority).  .
        /// </summary>
        public void SetPriority2(byte priority2)
        {
            SendSetPriority(priority2, PtpMgmtTlvIdType.PRIORITY2);
        }

        /// <summary>
        /// implementation of comparable interface for PtpClock
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public virtual int CompareTo(object obj)
        {
            int thisClockValue = 0;
            int targetClockValue = 0;
            int i;
            // Anything that is not exactly a PtpClock compares as equal (0).
            if (obj.GetType() == typeof(PtpClock))
            {
                // not completely sure what the sort should mean, but I want clocks with 
                // master port states to come first.  
                PtpClock srcPortObj = (PtpClock)obj;
                // When both clocks are in the same port state, they are ordered by the sum of
                // their eight UUID bytes. Two different UUIDs with the same byte sum compare as
                // equal.
                if (srcPortObj.m_portData.PortState == m_portData.PortState)
                {
                    // return 0, 1 or -1 depending if the values are greater or less.
                    for (i = 0; i < 8; i++)
                    {
                        targetClockValue += srcPortObj.m_clockUuid[i];
                    }
                    for (i = 0; i < 8; i++)
                    {
                        thisClockValue += m_clockUuid[i];
                    }

                    if (thisClockValue < targetClockValue)
                    {
                        return -1;
                    }
                    else if (thisClockValue == targetClockValue)
                    {
                        return 0;
                    }
                    else if (thisClockValue > targetClockValue)
                    {
                        return 1;
                    }
                } 
                
                // When the port states differ, a Master argument sorts this clock after it, and a
                // Slave argument sorts this clock before it. Any other combination returns 0.
                if (srcPortObj.m_portData.PortState == PtpPortState.Master)
                {
                    return 1;                    
                }
                else if (srcPortObj.m_portData.PortState == PtpPortState.Slave)
                {
                    return -1;
                }
             }            
            return 0;
        }       
        /// <summary>
        /// implement clonable interface
        /// </summary>
        /// <returns></returns>
        public virtual object Clone()
        {
            // MemberwiseClone shares every field that is not reassigned below with the source,
            // including m_clockUuid, m_protocolAddress, m_pendingHistory and parent.
            PtpClock newObject = (PtpClock)this.MemberwiseClone();
            newObject.m_clockHistory = new List<PtpClockHistory>();
            // The history is walked from oldest to newest because AddHistoryObjectToQueue inserts
            // at index 0. This rebuilds the clone's list in the same order as the source.
            for (int i = m_clockHistory.Count - 1; i >= 0; i--)
            {
                newObject.AddHistoryObjectToQueue( (PtpClockHistory) m_clockHistory[i].Clone());
            }
            newObject.m_defaultData = (PtpDefaultData)m_defaultData.Clone();
            newObject.m_portData = (PtpPortData)m_portData.Clone();
            newObject.m_currentData = (PtpCurrentData)m_currentData.Clone();
            newObject.m_parentData = (PtpParentData)m_parentData.Clone();
            newObject.m_timePropertiesData = (PtpTimePropertiesData)m_timePropertiesData.Clone();
            newObject.m_manufacturerIdentity = m_manufacturerIdentity;
            newObject.m_instrumentHostName = m_instrumentHostName;
            newObject.m_ipAddress = m_ipAddress;
            return newObject;
        }

        /// <summary>
        /// Dispose interface implementation   
        /// </summary>
        /// <param name="disposing"></param>
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
        }

        /// <summary>
        /// dispose interface implementation   
        /// </summary>
        public void Dispose()
        {
            // There are no resources to release, and the finalizer call is suppressed as the
            // standard dispose pattern expects.
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
