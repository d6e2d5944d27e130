/*
 * Declares the PTP enumerations for clock, message, port, delay, management and TLV codes, plus an
 * internal record of which clock data has arrived. Every enum except ClockSyncStatus gives
 * explicit values, and these are not listed in numeric order, so the numbers, not the declaration
 * position, carry meaning. MessageFlags, PtpClockType and ReceivedClockData are bit sets meant to
 * be combined with OR.
 */
namespace Agilent.TMFramework.Lxi.Timing
{
    using System;

    /// <summary>
    /// No explicit values, so Synchronized is 0 and a default-initialized field reads as
    /// Synchronized.
    /// </summary>
    public enum ClockSyncStatus
    {
        Synchronized,
        Unsynchronized,
        InsufficientInformation
    }

    /// <summary>
    /// Codes run 0 to 5 without gaps, though they are declared out of order.
    /// </summary>
    public enum ControlField
    {
        DelayRequestMessage = 1,
        DelayResponseMessage = 3,
        FollowUpMessage = 2,
        ManagementMessage = 4,
        OtherMessage = 5,
        SyncMessage = 0
    }

    /// <summary>
    /// Low-byte bits are 0x1 to 0x40 and high-byte bits 0x100 to 0x2000; 0x8, 0x10 and 0x80 are
    /// unnamed, so test single flags with a mask.
    /// </summary>
    [Flags]
    public enum MessageFlags
    {
        AlternateMaster = 1,
        CurrentUtcOffsetValid = 0x400,
        FrequencyTraceable = 0x2000,
        PtpLi59 = 0x200,
        PtpLi61 = 0x100,
        PtpTimescale = 0x800,
        ProfileSpecific1 = 0x20,
        ProfileSpecific2 = 0x40,
        TimeTraceable = 0x1000,
        TwoStep = 2,
        Unicast = 4
    }

    /// <summary>
    /// Codes 0x20 to 0x31 rise with the allowed error, from 25 ns up to over 10 s, so a smaller
    /// code means a tighter clock; Unknown at 0xFE compares as worse than all of them.
    /// </summary>
    public enum PtpClockAccuracy
    {
        Max1msError = 0x29,
        Max1sError = 0x2f,
        Max1usError = 0x23,
        Max2_5msError = 0x2a,
        Max2_5usError = 0x24,
        Max10msError = 0x2b,
        Max10sError = 0x30,
        Max10usError = 0x25,
        Max25msError = 0x2c,
        Max25nsError = 0x20,
        Max25usError = 0x26,
        Max100msError = 0x2d,
        Max100nsError = 0x21,
        Max100usError = 0x27,
        Max250msError = 0x2e,
        Max250nsError = 0x22,
        Max250usError = 0x28,
        MaxGreaterThan10sError = 0x31,
        Unknown = 0xfe
    }

    /// <summary>
    /// None is zero and each other member is one bit, so OrdinaryClock | E2ETransparent gives 9.
    /// </summary>
    [Flags]
    public enum PtpClockType
    {
        BoundaryClock = 2,
        E2ETransparent = 8,
        ManagementNode = 0x10,
        None = 0,
        OrdinaryClock = 1,
        P2PTransparent = 4
    }

    /// <summary>
    /// DISABLED is 0xFE, so a zero value matches no member.
    /// </summary>
    public enum PtpDelayMechanism
    {
        DISABLED = 0xfe,
        EndToEnd = 1,
        PeerToPeer = 2
    }

    /// <summary>
    /// GeneralError, at 0xFFFE, still fits a 16-bit field; Okay is the zero default.
    /// </summary>
    public enum PtpManagementErrorId
    {
        GeneralError = 0xfffe,
        NotSettable = 5,
        NotSupported = 6,
        NoSuchId = 2,
        Okay = 0,
        ResponseTooBig = 1,
        WrongLength = 3,
        WrongValue = 4
    }

    /// <summary>
    /// Ids fill 0 to 7 and 0x2000 to 0x2025 with no gaps or duplicates.
    /// </summary>
    public enum PtpManagementId
    {
        AcceptableMasterMaxTableSize = 0x201c,
        AcceptableMasterTable = 0x201a,
        AcceptableMasterTableEnabled = 0x201b,
        AlternateMaster = 0x201d,
        AlternateTimeOffsetEnable = 0x201e,
        AlternateTimeOffsetMaxKey = 0x2020,
        AlternateTimeOffsetName = 0x201f,
        AlternateTimeOffsetProperties = 0x2021,
        AnnounceReceiptTimeout = 0x200a,
        ClockAccuracy = 0x2010,
        ClockDescription = 1,
        CurrentDataSet = 0x2001,
        DefaultDataSet = 0x2000,
        Domain = 0x2007,
        EnablePort = 0x200d,
        FaultLog = 6,
        FaultLogReset = 7,
        Initialize = 5,
        DisablePort = 0x200e,
        LogMeanAnnounceInterval = 0x2009,
        LogMeanSyncInterval = 0x200b,
        MasterClusterTable = 0x2017,
        ParentDataSet = 0x2002,
        PathTraceEnable = 0x2016,
        PathTraceList = 0x2015,
        Priority1 = 0x2005,
        Priority2 = 0x2006,
        ResetNonVolatileStorage = 4,
        SaveInNonVolatileStorage = 3,
        SlaveOnly = 0x2008,
        Time = 0x200f,
        TimePropertiesDataSet = 0x2003,
        TimeScaleProperties = 0x2013,
        TraceabilityProperties = 0x2012,
        TransparentClockCurrentDataSet = 0x2023,
        TransparentClockDefaultDataSet = 0x2022,
        TransparentClockPortDataSet = 0x2024,
        UnicastNegotiationEnable = 0x2014,
        UnicastMasterMaxTableSize = 0x2019,
        UnicastMasterTable = 0x2018,
        UtcProperties = 0x2011,
        VersionNumber = 0x200c,
        NullManagement = 0,
        PortDataSet = 0x2004,
        UserDescription = 2,
        PrimaryDomain = 0x2025
    }

    /// <summary>
    /// Codes 4 to 7 have no member, so casting them yields an unnamed value.
    /// </summary>
    public enum PtpMessageType
    {
        AnnounceMessage = 11,
        DelayRequestMessage = 1,
        DelayResponseMessage = 9,
        FollowUpMessage = 8,
        ManagementMessage = 13,
        PathDelayFollowUpMessage = 10,
        PathDelayRequestMessage = 2,
        PathDelayResponseMessage = 3,
        SignalingMessage = 12,
        SyncMessage = 0
    }

    /// <summary>
    /// Starts at 1, so zero names no protocol.
    /// </summary>
    public enum PtpNetProtocol
    {
        Ptp802_3 = 3,
        PtpControlNet = 5,
        PtpDeviceNet = 4,
        PtpProfiNet = 6,
        PtpUdpIpv4 = 1,
        PtpUdpIpv6 = 2
    }

    /// <summary>
    /// Every state from 0 through 9 is named; Uninitialized is the zero default.
    /// </summary>
    public enum PtpPortState
    {
        Disabled = 3,
        Faulty = 2,
        Initializing = 1,
        Listening = 4,
        Master = 6,
        PreMaster = 5,
        Passive = 7,
        Slave = 9,
        Uncalibrated = 8,
        Uninitialized = 0
    }

    /// <summary>
    /// 80 is 0x50 and 160 is 0xA0, so every code is a multiple of 0x10; 0x70 and 0x80 are unused.
    /// </summary>
    public enum PtpTimeSource
    {
        AtomicClock = 0x10,
        GlobalPositioningSystem = 0x20,
        HandSet = 0x60,
        NetworkTimeProtocol = 80,
        Other = 0x90,
        PrecisionTimeProtocol = 0x40,
        InternalOscillator = 160,
        TerrestrialRadio = 0x30
    }

    public enum PtpTlvType
    {
        AlternateTimeOffsetIndicator = 10,
        Authentication = 0x2000,
        AuthenticationChallange = 0x2001,
        CancelUnicastTransmission = 7,
        AcknowledgeCancelUnicastTransmission = 8,
        CumulativeFrequencyScaleFactorOffset = 0x2003,
        GrantUnicastTransmission = 6,
        Management = 1,
        ManagementErrorStatus = 2,
        NoTlv = 0,
        PathTrace = 9,
        RequestUnicastTransmission = 5,
        SecurityAssociationUpdate = 0x2002,
        StandardsOrganizationExtension = 4,
        VendorExtension = 3
    }

    /// <summary>
    /// One bit per kind of clock data, accumulated with OR; all six together give 0x3F.
    /// </summary>
    [Flags]
    internal enum ReceivedClockData : short
    {
        ClockDescriptionReceived = 1,
        CurrentDataReceived = 4,
        DefaultDataReceived = 2,
        NothingReceived = 0,
        ParentDataReceived = 0x10,
        PortDataReceived = 0x20,
        TimeDataReceived = 8
    }
}
