/*
 * Probes VISA instruments and SICL interfaces through the client in IORemoteClient.RemoteClient
 * and reports each result as a TestStatus value or an *IDN? string. CreateInstance builds an
 * object that opens a VISA default resource manager session in m_drmSession, and it returns null
 * when no remote client exists. That session is the parent for every later VISA call, and Close or
 * the finalizer releases it. Each probe first calls SetConnectionTimeout, then opens, queries and
 * closes its own short-lived sessions. VISA or SICL status codes are mapped to results, and
 * exceptions are logged and turned into Unknown or an empty string.
 */
using System;

namespace Agilent.TMFramework.Connectivity
{
    public class TestDevice
    {
        //-------------------------------------------------------------------------
        // const fields
        private const int s_connectionTimeoutMsDefault = 1000;

        // VISA status codes
        private const int ViSuccess = 0;
        /// <summary>
        /// VISA error codes are negative; throughout this class a status below ViSuccess counts as
        /// a failure.
        /// </summary>
        private const int ViErrorRsrcNotFound = -1073807343;
        private const int ViErrorInvalidRsrcName = -1073807342;
        private const int ViErrorConnectionLost = -1073807194;
        private const int ViErrorMachineNotAvailable = -1073807193;
        private const int ViErrorNoPermission = -1073807192;

        // VISA attributes and options
        private const int ViAttrResourceCheck = 0x0FFF8033;
        /// <summary>
        /// Reads the SICL session id behind a VISA instrument session; a value of 0 or below skips
        /// the session-type check.
        /// </summary>
        private const int ViAttrSiclSession = 0x0FFF8009;
        /// <summary>
        /// Asked of the default resource manager in SetConnectionTimeout to learn which interface
        /// name receives the timeout.
        /// </summary>
        private const int ViAttrInterfaceName = 0x0FFF803F;
        /// <summary>
        /// Set only for ASRL and SOCKET addresses so the *IDN? read ends at the termination
        /// character.
        /// </summary>
        private const int ViAttrTermCharEnabled = 0x3FFF0038;
        /// <summary>
        /// Access mode passed to every AgViOpen call, so sessions are opened without a lock.
        /// </summary>
        private const int ViNoLock = 0;
        private const short ViTrue = 1;
        /// <summary>
        /// Maximum count passed to AgViRead for the identification reply.
        /// </summary>
        private const int ReadBufferSize = 1024;

        // SICL commands, session types and error codes
        private const int SiclCmdTimeout = 0x60008;
        /// <summary>
        /// Request passed to SiclIgpibbusstatus; only the call's return code is used, as a liveness
        /// probe, and busStatus is not read.
        /// </summary>
        private const int SiclGpibBusStatusQuery = 3;
        /// <summary>
        /// Session types from SiclIgetsesstype: an interface check expects SiclSessionInterface and
        /// an instrument check expects SiclSessionDevice.
        /// </summary>
        private const int SiclSessionInterface = 1;
        private const int SiclSessionDevice = 2;
        private const int SiclNoError = 0;
        private const int SiclErrBadAddress = 3;
        private const int SiclErrNoConnection = 6;
        private const int SiclErrNoPermission = 7;
        /// <summary>
        /// Returned by a probe the interface cannot run; IsInterfacePresent then tries the next
        /// probe, and when every probe gives this code it treats the interface as alive.
        /// </summary>
        private const int SiclErrNotSupported = 8;
        private const int SiclErrBadRemoteName = 32;
        private const int SiclErrUnknownHost = 33;
        private const int SiclErrBadProtocol = 34;
        private const int SiclErrProtocolVersion = 35;

        // SICL interface types
        private const int SiclIntfGpib = 1;
        /// <summary>
        /// Values from SiclIgetintftype, mapped to VisaInterfaceType in IsInterfacePresent;
        /// SiclIntfShmem is counted as TCPIP, just like SiclIntfLan.
        /// </summary>
        private const int SiclIntfVxi = 2;
        private const int SiclIntfRs232 = 3;
        private const int SiclIntfLan = 9;
        private const int SiclIntfShmem = 11;
        private const int SiclIntfUsb = 12;
        private const int SiclIntfRsib = 14;

        //-------------------------------------------------------------------------
        // private fields
        private int m_drmSession = 0;
        /// <summary>
        /// Timeout used by every overload that takes no connectionTimeoutMs; the
        /// ConnectionTimeoutMs setter stores any value as is.
        /// </summary>
        private int m_connectionTimeoutMs = s_connectionTimeoutMsDefault;

        //-------------------------------------------------------------------------
        // Constructor
        private TestDevice()
        {
            // The constructor is private, so callers must go through CreateInstance.
            this.Open();
        }

        //-------------------------------------------------------------------------
        private void Open()
        {
            // If a session is already held, it is released before a new one replaces it.
            this.Close();
            // With no remote client nothing is opened, m_drmSession stays 0 and Ready reports
            // false.
            if (IORemoteClient.RemoteClient != null)
            {
                // If a client's IO version is old enough that the the buffer size (more then 1000 characters)
                // was to big for COM marshalling then the client's server programs will write to the ODS.
                // The connection may still work, but the information will not be collected.
                // A remote procedure call with a short return value will cause the buffer size to be reset
                // before doing a big call.  This will allow the "info", and this configuration utility to work.
                IORemoteClient.RemoteClient.Sicl_read_hw_info();

                // Every later VISA open and attribute query passes this session as its parent.
                IORemoteClient.RemoteClient.AgViOpenDefaultRM(out m_drmSession);
            }
        }

        //-------------------------------------------------------------------------
        public static TestDevice CreateInstance()
        {
            TestDevice testDevice = new TestDevice();
            // Ready only tests whether the remote client exists, so an instance is returned even
            // if AgViOpenDefaultRM left m_drmSession at 0.
            if (!testDevice.Ready)
            {
                testDevice = null;
            }
            return (testDevice);
        }

        //-------------------------------------------------------------------------
        ~TestDevice()
        {
            // Releases the resource manager session if the caller never called Close.
            this.Close();
        }

        //-------------------------------------------------------------------------
        public int DrmSession
        {
            get
            {
                // 0 means no session is held, either because none was opened or because Close has
                // run.
                return m_drmSession;
            }
        }

        //-------------------------------------------------------------------------
        public int ConnectionTimeoutMs
        {
            get
            {
                return m_connectionTimeoutMs;
            }
            set
            {
                m_connectionTimeoutMs = value;
            }
        }

        //-------------------------------------------------------------------------
        public bool Ready
        {
            get
            {
                // Depends only on the remote client existing, not on m_drmSession.
                return (IORemoteClient.RemoteClient != null);
            }
        }

        //-------------------------------------------------------------------------
        [Obsolete("Not currently used")]
        public static string TestStatusDescription(TestStatus testStatus)
        {
            string description = string.Empty;
            // Maps each TestStatus to fixed English text; a value with no case falls back to the
            // enum member's name.
            switch (testStatus)
            {
                case TestStatus.Present:
                    description = "Resource is present";
                    break;
                case TestStatus.ResourceNotFound:
                    description = "Resource not found";
                    break;
                case TestStatus.HostNotFound:
                    description = "Host not found";
                    break;
                case TestStatus.RemoteNameNotFound:
                    description = "Remote name not found";
                    break;
                case TestStatus.RemoteNameNotSupported:
                    description = "Remote name not supported";
                    break;
                case TestStatus.ProtocolNotSupported:
                    description = "Protocol not supported";
                    break;
                case TestStatus.CannotConnect:
                    description = "Unable to connect";
                    break;
                case TestStatus.InvalidResourceName:
                    description = "Invalid resource name";
                    break;
                case TestStatus.NotInterface:
                    description = "Not an interface";
                    break;
                case TestStatus.NotInstrument:
                    description = "Not an instrument";
                    break;
                case TestStatus.PermissionDenied:
                    description = "This interface is unavailable because it is in use by the internal instrument application.";
                    break;
                case TestStatus.InterfaceTypeMismatch:
                    description = "Interface type mismatch";
                    break;
                case TestStatus.Unknown:
                    description = "Unknown error";
                    break;
                default:
                    description = testStatus.ToString();
                    break;
            }
            return description;
        }

        //-------------------------------------------------------------------------
        public void Close()
        {
            // Guarding on 0 means repeated calls, such as an explicit Close followed by the
            // finalizer, free the session only once.
            if (m_drmSession != 0)
            {
                IORemoteClient.RemoteClient.AgViClose(m_drmSession);
                // Zeroing marks the session as released.
                m_drmSession = 0;
            }
        }

        //---------------------------------------------------------------------
        // Instrument
        //---------------------------------------------------------------------

        //-------------------------------------------------------------------------
        public TestStatus IsInstrumentPresent(string visaAddress)
        {
            // Uses the instance timeout, which is 1000 ms unless ConnectionTimeoutMs was changed.
            return (this.IsInstrumentPresent(visaAddress, m_connectionTimeoutMs));
        }

        //-------------------------------------------------------------------------
        public TestStatus IsInstrumentPresent(string visaAddress, int connectionTimeoutMs)
        {
            try
            {
                // Sets the timeout on the SICL interface behind the address before VISA contacts
                // it; SetConnectionTimeout returns silently when it cannot.
                this.SetConnectionTimeout(visaAddress, connectionTimeoutMs);

                // Verify the visaAddress is valid.
                System.Text.StringBuilder visaAddressSb = new System.Text.StringBuilder(visaAddress, 1024);

                // The resource check receives the address in the buffer and returns a VISA status.
                // The final switch maps that status unless one of the checks below returns first.
                int iStatus = IORemoteClient.RemoteClient.AgViGetAttribute(m_drmSession, ViAttrResourceCheck, ref visaAddressSb);
                if (iStatus != ViSuccess)
                {
                    System.Text.StringBuilder statusDescription = new System.Text.StringBuilder(1024);
                    IORemoteClient.RemoteClient.AgViStatusDesc(m_drmSession, iStatus, ref statusDescription);
                    string statusDescriptionString = statusDescription.ToString();
                }

                // A negative status skips straight to the error mapping; zero or a positive status
                // goes on to the resource-class checks.
                if (iStatus >= ViSuccess)
                {
                    VisaInfo visaInfo = new VisaInfo(visaAddress);
                    // Only INSTR and SOCKET resources count as instruments; any other class is
                    // reported as NotInstrument without opening a session.
                    if (visaInfo.ResourceClass != VisaResourceClass.SOCKET && visaInfo.ResourceClass != VisaResourceClass.INSTR)
                    {
                        return (TestStatus.NotInstrument);
                    }

                    // SOCKET resources are not opened here, so their result comes from the
                    // resource-check status alone.
                    if (visaInfo.ResourceClass == VisaResourceClass.INSTR)
                    {
                        // Attempt to open an instrument session to the instrument to insure that the
                        // instrument is accessable.
                        int instrumentSession = 0;
                        // Opening a real session confirms the instrument can be reached, not just
                        // that the address is accepted.
                        int openStatus = IORemoteClient.RemoteClient.AgViOpen(m_drmSession, visaAddress, ViNoLock, 0, out instrumentSession);
                        if (openStatus < ViSuccess)
                        {
                            System.Text.StringBuilder openStatusDescription = new System.Text.StringBuilder(1024);
                            IORemoteClient.RemoteClient.AgViStatusDesc(m_drmSession, openStatus, ref openStatusDescription);
                            string openStatusDescriptionString = openStatusDescription.ToString();
                            // Every open failure is reported as ResourceNotFound, whatever its
                            // status code.
                            return (TestStatus.ResourceNotFound);
                        }

                        int siclSession = 0;
                        // With these defaults, an instrument session that has no SICL session
                        // behind it passes the type checks below and the resource-check status
                        // decides.
                        int sessionType = SiclSessionDevice;
                        int sessionTypeStatus = SiclNoError;

                        // The SICL session id is read while the instrument session is still open,
                        // so AgViClose comes only after the session type is known.
                        IORemoteClient.RemoteClient.AgViGetAttribute(instrumentSession, ViAttrSiclSession, out siclSession);
                        if (siclSession > 0)
                        {
                            sessionTypeStatus = IORemoteClient.RemoteClient.SiclIgetsesstype(siclSession, ref sessionType);
                        }

                        IORemoteClient.RemoteClient.AgViClose(instrumentSession);

                        // When the SICL session type cannot be read, the TCPIP remote name is
                        // inspected instead.
                        if (sessionTypeStatus != SiclNoError)
                        {
                            // Non-TCPIP addresses, and TCPIP addresses with at most one element in
                            // ParamArray, fall through to the status switch.
                            if (visaInfo.InterfaceType == VisaInterfaceType.TCPIP)
                            {
                                if (visaInfo.ParamArray.Length > 1)
                                {
                                    // The second element of ParamArray, lowercased, is matched
                                    // against the inst, gpib and vxi prefixes.
                                    string remoteNamePart = visaInfo.ParamArray[1].ToLower();
                                    // An inst name containing a comma is refused as
                                    // RemoteNameNotSupported; without a comma it continues to the
                                    // status switch.
                                    if (remoteNamePart.StartsWith("inst"))
                                    {
                                        if (remoteNamePart.IndexOf(",") >= 0)
                                        {
                                            // Dual-Interface VXI
                                            return (TestStatus.RemoteNameNotSupported);
                                        }
                                        // Else
                                        // Not dual-interface
                                    }
                                    else if (remoteNamePart.StartsWith("gpib") || remoteNamePart.StartsWith("vxi"))
                                    {
                                        // A gpib or vxi name without a comma is reported as
                                        // NotInstrument; with a comma it continues to the status
                                        // switch.
                                        if (remoteNamePart.IndexOf(",") < 0)
                                        {
                                            // Single-interface remote name
                                            return (TestStatus.NotInstrument);
                                        }
                                        // Else
                                        // Dual-interface
                                    }
                                    else
                                    {
                                        // Invalid TCPIP Remote Name
                                        return (TestStatus.RemoteNameNotSupported);
                                    }
                                }
                                // Else
                                // Malformed address
                            }
                            // Else
                            // Not SICL-LAN
                        }
                        else if (sessionType != SiclSessionDevice)
                        {
                            // A readable session type other than device means the address opened
                            // something other than an instrument.
                            return (TestStatus.NotInstrument);
                        }
                    }
                }

                // Only an exact ViSuccess gives Present; a positive status that passed the checks
                // above still maps to ResourceNotFound through the default branch.
                switch (iStatus)
                {
                    case ViErrorInvalidRsrcName:
                        return (TestStatus.InvalidResourceName);
                    case ViErrorConnectionLost:
                        return (TestStatus.CannotConnect);
                    case ViErrorNoPermission:
                        return (TestStatus.PermissionDenied);
                    case ViErrorRsrcNotFound:
                    case ViErrorMachineNotAvailable:
                        return (TestStatus.ResourceNotFound);
                    case ViSuccess:
                        return (TestStatus.Present);
                    default:
                        return (TestStatus.ResourceNotFound);
                }
            }
            catch (Exception ex)
            {
                // Any exception, including a null remote client being dereferenced, is logged and
                // reported as Unknown.
                IoLog.Error(ex.ToString(), "TestDevice.IsInstrumentPresent");
                return (TestStatus.Unknown);
            }
        }

        //-------------------------------------------------------------------------
        public string IdentifyInstrument(string visaAddress)
        {
            return (this.IdentifyInstrument(visaAddress, m_connectionTimeoutMs));
        }

        //-------------------------------------------------------------------------
        public string IdentifyInstrument(string visaAddress, int connectionTimeoutMs)
        {
            // Stays empty when the open, write or read fails, so an empty string signals failure
            // to the caller.
            string idnString = string.Empty;
            int instrumentSession = 0;

            try
            {
                this.SetConnectionTimeout(visaAddress, connectionTimeoutMs);

                int iStatus = IORemoteClient.RemoteClient.AgViOpen(m_drmSession, visaAddress, ViNoLock, 0, out instrumentSession);

                if (iStatus < ViSuccess)
                {
                    return (idnString);
                }

                // Serial and socket sessions need the termination character enabled to end the read.
                if (visaAddress.StartsWith("ASRL") || visaAddress.EndsWith("SOCKET"))
                {
                    IORemoteClient.RemoteClient.AgViSetAttribute(instrumentSession, ViAttrTermCharEnabled, ViTrue);
                }

                // Sends the IEEE 488.2 identification query.
                iStatus = IORemoteClient.RemoteClient.AgViPrintf(instrumentSession, "*IDN?\n");
                if (iStatus >= ViSuccess)
                {
                    iStatus = IORemoteClient.RemoteClient.AgViRead(instrumentSession, out idnString, ReadBufferSize);
                    // The reply is trimmed only when the read succeeds.
                    if (iStatus >= ViSuccess)
                    {
                        // For a reply "A,B,C,1.0\n" the cut at the first newline gives
                        // "A,B,C,1.0"; trailing nulls are also trimmed when there is no newline.
                        int terminationIndex = idnString.IndexOf("\n");
                        if (terminationIndex >= 0)
                        {
                            idnString = idnString.Substring(0, terminationIndex);
                        }
                        idnString = idnString.TrimEnd(new char[] { '\0' });
                    }
                }

                IORemoteClient.RemoteClient.AgViClose(instrumentSession);
                // Zeroing the handle after the normal close stops the finally block from closing
                // it a second time.
                instrumentSession = 0;
            }
            catch (Exception ex)
            {
                // The exception is logged and whatever text was gathered, possibly empty, is
                // returned.
                IoLog.Error(ex.ToString(), "TestDevice.IdentifyInstrument");
            }
            finally
            {
                // Belt and suspenders - close the instrument session;
                if (instrumentSession != 0)
                {
                    // Reached with a non-zero handle only when an exception came after the open,
                    // so the session is still released.
                    IORemoteClient.RemoteClient.AgViClose(instrumentSession);
                }
            }

            return (idnString);
        }

        //-------------------------------------------------------------------------
        // interface
        //-------------------------------------------------------------------------
        public TestStatus IsInterfacePresent(string siclLanId, string hostName, string remoteName, VisaInterfaceType interfaceType)
        {
            return (this.IsInterfacePresent(siclLanId, hostName, remoteName, interfaceType, m_connectionTimeoutMs));
        }

        //-------------------------------------------------------------------------
        public TestStatus IsInterfacePresent(string siclLanId, string hostName, string remoteName, VisaInterfaceType interfaceType, int connectionTimeoutMs)
        {
            string siclAddress = string.Empty;

            // A null or empty remoteName drops the ":remote" suffix: siclLanId "lan", hostName
            // "host1" and remoteName "gpib0" give "lan[host1]:gpib0", and without remoteName the
            // result is "lan[host1]".
            if ((remoteName != null) && (remoteName != string.Empty))
            {
                siclAddress = string.Format("{0}[{1}]:{2}", siclLanId, hostName, remoteName);
            }
            else
            {
                siclAddress = string.Format("{0}[{1}]", siclLanId, hostName);
            }

            return (this.IsInterfacePresent(siclAddress, interfaceType, connectionTimeoutMs));
        }

        //-------------------------------------------------------------------------
        public TestStatus IsInterfacePresent(string siclAddress, VisaInterfaceType interfaceType)
        {
            return (this.IsInterfacePresent(siclAddress, interfaceType, m_connectionTimeoutMs));
        }

        //-------------------------------------------------------------------------
        public TestStatus IsInterfacePresent(string siclAddress, VisaInterfaceType interfaceType, int connectionTimeoutMs)
        {
            try
            {
                string siclLanId = string.Empty;
                string remoteName = string.Empty;

                // The text before the first "[" is the LAN id used for the host step; an address
                // that starts with "[" or has none leaves it empty, and the host step is skipped.
                int idx = siclAddress.IndexOf("[");
                if (idx > 0)
                {
                    siclLanId = siclAddress.Substring(0, idx);
                }

                // IndexOf gives -1 when "]:" is absent, so idx becomes 0 and no remote name is
                // taken. For "lan[host1]:gpib0", "]:" is at 9, idx is 10 (the colon) and
                // remoteName is "gpib0".
                idx = siclAddress.IndexOf("]:") + 1;
                if (idx > 0)
                {
                    remoteName = siclAddress.Substring(idx + 1);
                }

                // Check for host alive
                int openHostSid = 0;

                if (siclLanId.Length > 0)
                {
                    // Opening the bare LAN id gives a host session on which the connection timeout
                    // is set before the full address is contacted.
                    openHostSid = IORemoteClient.RemoteClient.SiclOpen(siclLanId);
                }

                if (openHostSid != 0)
                {
                    // Set timeout
                    int[] lanTimeout = { connectionTimeoutMs };

                    // Applies the requested timeout through the SICL timeout command and closes
                    // the host session at once; a failed host open (id 0) skips this silently.
                    IORemoteClient.RemoteClient.SiclIcmd(openHostSid, SiclCmdTimeout, ref lanTimeout);
                    IORemoteClient.RemoteClient.SiclClose(openHostSid);
                }

                // Check for interface alive
                int found = SiclNoError;
                VisaInterfaceType detectedInterfaceType = VisaInterfaceType.unknown;

                // A session id of 0 or below means the open failed, and the SICL error number
                // becomes the result.
                int openSessionSid = IORemoteClient.RemoteClient.SiclOpen(siclAddress);

                if (openSessionSid > 0)
                {
                    int siclInterfaceType = 0;
                    // Both queries keep their status, because a failed query leads to the
                    // remote-name fallbacks below.
                    int intfTypeStatus = IORemoteClient.RemoteClient.SiclIgetintftype(openSessionSid, ref siclInterfaceType);
                    int siclSessionType = SiclSessionInterface;
                    int sessionTypeStatus = IORemoteClient.RemoteClient.SiclIgetsesstype(openSessionSid, ref siclSessionType);
                    // Sets a fixed 500 ms I/O timeout for the probes, independent of
                    // connectionTimeoutMs.
                    IORemoteClient.RemoteClient.SiclItimeout(openSessionSid, 500);

                    int busStatus = -1;

                    // Runs the GPIB bus status query first, then the VXI normal-operation wait if
                    // that is unsupported; if neither applies, found is reset to SiclNoError and
                    // the interface counts as alive.
                    found = IORemoteClient.RemoteClient.SiclIgpibbusstatus(openSessionSid, SiclGpibBusStatusQuery, ref busStatus);
                    if (found == SiclErrNotSupported)
                    {
                        found = IORemoteClient.RemoteClient.SiclIvxiwaitnormop(openSessionSid);
                        if (found == SiclErrNotSupported)
                        {
                            found = SiclNoError;
                        }
                    }

                    // The session is closed before the results are read; afterwards only values
                    // already fetched are used.
                    IORemoteClient.RemoteClient.SiclClose(openSessionSid);
                    if (found == SiclNoError)
                    {
                        // If the session type is unreadable, a comma in the remote name gives
                        // NotInterface; if it is readable, anything other than an interface
                        // session gives NotInterface.
                        if (sessionTypeStatus != SiclNoError)
                        {
                            if (remoteName.ToLower().IndexOf(",") >= 0)
                            {
                                return (TestStatus.NotInterface);
                            }
                        }
                        else if (siclSessionType != SiclSessionInterface)
                        {
                            return (TestStatus.NotInterface);
                        }

                        // Without a readable interface type, the type comes from the remote name:
                        // a gpib prefix gives GPIB, a vxi prefix gives VXI, and anything else
                        // gives RemoteNameNotSupported.
                        if (intfTypeStatus != SiclNoError)
                        {
                                if (remoteName.ToLower().StartsWith("gpib"))
                                {
                                    detectedInterfaceType = VisaInterfaceType.GPIB;
                                }
                                else if (remoteName.ToLower().StartsWith("vxi"))
                                {
                                    detectedInterfaceType = VisaInterfaceType.VXI;
                                }
                                else
                                {
                                    return (TestStatus.RemoteNameNotSupported);
                                }
                        }
                        else
                        {
                            // An unmapped SICL type becomes VisaInterfaceType.unknown, which fails
                            // the type check below unless the caller asked for that same value or
                            // the default.
                            switch (siclInterfaceType)
                            {
                                case SiclIntfGpib:
                                    detectedInterfaceType = VisaInterfaceType.GPIB;
                                    break;
                                case SiclIntfVxi:
                                    detectedInterfaceType = VisaInterfaceType.VXI;
                                    break;
                                case SiclIntfRs232:
                                    detectedInterfaceType = VisaInterfaceType.ASRL;
                                    break;
                                case SiclIntfLan:
                                    detectedInterfaceType = VisaInterfaceType.TCPIP;
                                    break;
                                case SiclIntfShmem:
                                    detectedInterfaceType = VisaInterfaceType.TCPIP;
                                    break;
                                case SiclIntfUsb:
                                    detectedInterfaceType = VisaInterfaceType.USB;
                                    break;
                                case SiclIntfRsib:
                                    detectedInterfaceType = VisaInterfaceType.RSIB;
                                    break;
                                default:
                                    detectedInterfaceType = VisaInterfaceType.unknown;
                                    break;
                            }
                        }
                    }
                }
                else
                {
                    // Open failed, so SiclIgeterrno supplies the code the switch below maps.
                    found = IORemoteClient.RemoteClient.SiclIgeterrno();
                }

                switch (found)
                {
                    case SiclNoError:
                        // Passing default(VisaInterfaceType) skips the type comparison, so Present
                        // then only needs the probe to succeed.
                        if ((interfaceType != default(VisaInterfaceType)) && (detectedInterfaceType != interfaceType))
                        {
                            if ((detectedInterfaceType == VisaInterfaceType.RSIB) && (interfaceType == VisaInterfaceType.TCPIP))
                            {
                                return (TestStatus.Present); // A dual-interface VXI or MXI RSIB is both an instrument and an interface
                            }
                            else // interfaceType mismatches
                            {
                                return (TestStatus.InterfaceTypeMismatch);
                            }
                        }
                        else
                        {
                            return (TestStatus.Present);
                        }
                    case SiclErrBadAddress:
                        return (TestStatus.ResourceNotFound);
                    case SiclErrNoConnection:
                        return (TestStatus.CannotConnect);
                    case SiclErrBadRemoteName:
                        return (TestStatus.RemoteNameNotFound);
                    case SiclErrUnknownHost:
                        return (TestStatus.HostNotFound);
                    case SiclErrBadProtocol:
                    case SiclErrProtocolVersion:
                        return (TestStatus.ProtocolNotSupported);
                    case SiclErrNoPermission:
                        return (TestStatus.PermissionDenied);
                    default: // say the thing doesn't exist
                        return (TestStatus.ResourceNotFound);
                }
            }
            catch (Exception ex)
            {
                // Any exception is logged and reported as Unknown.
                IoLog.Error(ex.ToString(), "TestDevice.IsInterfacePresent");
                return (TestStatus.Unknown);
            }
        }

        //---------------------------------------------------------------------
        // Internal Methods
        //---------------------------------------------------------------------

        //-------------------------------------------------------------------------
        public void SetConnectionTimeout(string visaAddress, int timeoutMsec)
        {
            // Opens a SICL session on the interface behind visaAddress and applies timeoutMsec to
            // it. GPIB, USB, ASRL, GPIBVXI and unrecognised types keep their timeout, and every
            // failure is logged or ignored without throwing.
            try
            {
                string connectionString = string.Empty;

                VisaInfo visaInfo = new VisaInfo(visaAddress);

                // Query VISA for the interface name.
                System.Text.StringBuilder instrumentInterfaceName = new System.Text.StringBuilder(visaInfo.VisaAddress, 1024);
                // The resource manager fills the buffer with the interface name for the address it
                // holds; a failed query leaves connectionString empty and the method returns.
                int obtainedInfoStatus = IORemoteClient.RemoteClient.AgViGetAttribute(m_drmSession, ViAttrInterfaceName, ref instrumentInterfaceName);
                if (obtainedInfoStatus >= ViSuccess)
                {
                    string instrumentInterfaceNameString = instrumentInterfaceName.ToString();
                    int colonIndex = 0;

                    switch (visaInfo.InterfaceType)
                    {
                        case VisaInterfaceType.TCPIP:
                            // For TCPIP only the part before the first "[" is kept, so a name
                            // "lan[host1]" becomes "lan"; a name without "[" is used whole.
                            colonIndex = instrumentInterfaceNameString.IndexOf("[");
                            if (colonIndex >= 0)
                            {
                                instrumentInterfaceNameString = instrumentInterfaceNameString.Substring(0, colonIndex);
                            }
                            break;
                        case VisaInterfaceType.GPIB:
                        case VisaInterfaceType.USB:
                        case VisaInterfaceType.ASRL:
                        case VisaInterfaceType.GPIBVXI:
                        default:
                            return; // timeout is undefined on these interfaces
                        // RSIB keeps the full interface name.
                        case VisaInterfaceType.RSIB:
                            break;
                    }

                    connectionString = instrumentInterfaceNameString;
                }
                if (connectionString.Length == 0)
                {
                    return;
                }

                // A session id of 0 or below means the open failed, and no timeout is set.
                int openInterfaceSessionSid = IORemoteClient.RemoteClient.SiclOpen(connectionString);
                if (openInterfaceSessionSid > 0)
                {
                    // SiclIcmd takes the timeout as an int array passed by reference.
                    int[] tmo = { timeoutMsec };

                    int setAttributeStatus = IORemoteClient.RemoteClient.SiclIcmd(openInterfaceSessionSid, SiclCmdTimeout, ref tmo);
                    IORemoteClient.RemoteClient.SiclClose(openInterfaceSessionSid);
                }
            }
            catch (Exception ex)
            {
                IoLog.Error(ex.ToString(), "TestDevice.SetConnectionTimeout");
            }
        }

        #region Deprecated redirects

        //---------------------------------------------------------------------
        // Deprecated redirects
        //---------------------------------------------------------------------

        //-------------------------------------------------------------------------
        [Obsolete("Use the IsInstrumentPresent( string visaAddress) instead)", false)]
        public TestStatus IsPresent(string visaAddress)
        {
            // These redirects only forward to the current methods; Obsolete with false gives
            // callers a compile warning, not an error.
            return (this.IsInstrumentPresent(visaAddress));
        }

        //-------------------------------------------------------------------------
        [Obsolete("Use the IsInstrumentPresent( string visaAddress, int connectionTimeoutMs) instead)", false)]
        public TestStatus IsPresent(string visaAddress, int connectionTimeoutMs)
        {
            return (this.IsInstrumentPresent(visaAddress, connectionTimeoutMs));
        }

        //-------------------------------------------------------------------------
        [Obsolete("Use the IdentifyInstrument( string visaAddress) instead)", false)]
        public string Identify(string visaAddress)
        {
            // Forwards unchanged, so the result is an empty string on failure, just as with
            // IdentifyInstrument.
            return (this.IdentifyInstrument(visaAddress));
        }

        //-------------------------------------------------------------------------
        [Obsolete("Use the IdentifyInstrument( string visaAddress, int connectionTimeoutMs) instead)", false)]
        public string Identify(string visaAddress, int connectionTimeoutMs)
        {
            return (this.IdentifyInstrument(visaAddress, connectionTimeoutMs));
        }

        #endregion Deprecated redirects
    }
}
