/*
 * Simulates the SICL-backed server for test mode: open, close and device-discovery calls get fixed
 * answers instead of reaching hardware. SiclOpen derives its result and an artificial delay from
 * the address. ParseSiclAddress splits out the bracketed IP and the text after the colon, and the
 * IP's last byte plus the trailing digits decide success. The GPIB, VXI and USB search methods
 * report a small fixed set of mock devices, and the methods log through DebugPrint when
 * VerboseLevel is high enough.
 */
using System;
using System.Text;
using System.Threading;
using System.Net;

namespace Agilent.TMFramework.Connectivity
{
    public class TestIORemoteServerImplementation : JalriLinImplementation
    {
        /// <summary>
        /// Lets SiclOpen skip its sleep; instances created for SingleCall remote calls start with
        /// true.
        /// </summary>
        bool mWaitEnabled = true;
        public bool WaitEnabled { get { return mWaitEnabled; } set { mWaitEnabled = value;} }

        public TestIORemoteServerImplementation()
            : base()
        {
        }

        /// <summary>
        /// Returns 1 for an address the mock accepts and 0 otherwise, after sleeping the encoded
        /// wait time when enabled. The bracketed part must be an IP address, or IPAddress.Parse
        /// throws.
        /// </summary>
        public override int SiclOpen(string siclAddress)
        {
            string fname = "TestSiclOpen";
            if (VerboseLevel > 0)
                DebugPrint(String.Format("{0}({1})", fname, siclAddress));
            int id = 0;

            String iface, bracket, colon;
            int type, sa, pa;

            // The out arguments named type, sa and pa receive the primary address, secondary
            // address and protocol in that order; only bracket and colon are used afterwards.
            ParseSiclAddress(siclAddress, out iface, out type, out sa, out pa, out bracket, out colon);
            System.Net.IPAddress ipaddress = System.Net.IPAddress.Parse(bracket);

            // Interpret the last byte of the IP address in Test-Mode as follows:
            //          upper nibble = Wait Time (in Seconds), 15=>300 seconds
            //          lower two bits = Transport used to connect: 0=>TCP, 1=>UDP, 2=>LAN
            byte[] addrBytes = ipaddress.GetAddressBytes();
            // Example: a last byte of 0x31 gives netNum 1 (UDP) and waitTime 3; 0xF2 gives netNum
            // 2 and waitTime 15, which becomes 300.
            int netNum = addrBytes[3] & 0x03;
            int waitTime = (addrBytes[3] >> 4) & 0x0f;
            if (waitTime == 15) waitTime = 300;
            int sicllanNum = 0;
            int intIoLen = colon.Length - 1;
            bool findInt = false;
            // Scans back over the trailing digits of the colon part: for "inst12" it stops at 't',
            // so the substring gives 12. No digits, or an empty colon, leave 0.
            while (intIoLen >= 0 && Char.IsDigit(colon, intIoLen)) { findInt = true; intIoLen--; }
            if (findInt) sicllanNum = Int32.Parse(colon.Substring(intIoLen + 1));
            switch (netNum)
            {
                // TCP accepts only a non-universal name with no trailing number or a trailing 0.
                case 0:		// TCP interfaces
                    if (colon != AgilentIOServerInterface.cUniversalRemoteName && sicllanNum == 0)
                        id = 1;
                    break;

                // UDP also accepts a trailing number of 1.
                case 1:		// UDP interfaces
                    if (colon != AgilentIOServerInterface.cUniversalRemoteName && sicllanNum < 2)
                        id = 1;
                    break;

                case 2:		// LAN, VISA-LAN, HiSLIP, Universal TL
                    if (colon != AgilentIOServerInterface.cUniversalRemoteName)
                        id = 1;
                    break;

                // A transport value of 3 always succeeds.
                default:
                    id = 1;
                    break;
            }
            // The wait happens whatever the outcome, so a failed open takes as long as a
            // successful one.
            if (mWaitEnabled)
            {
                if (VerboseLevel > 0)
                    DebugPrint(String.Format(" waiting {0} seconds", waitTime));
                Thread.Sleep(waitTime * 1000);
            }

            	if (VerboseLevel > 0)
                DebugPrint(String.Format(" returned {0}\n", id));
            return (id);
        }

        /// <summary>
        /// Logs the call and always reports success with 0.
        /// </summary>
        public override int SiclClose(int id)
        {
            string fname = "TestSiclClose";
            if (VerboseLevel > 0)
            {
                DebugPrint(String.Format("{0}({1})", fname, id));
            }

            if (VerboseLevel > 0)
            {
                DebugPrint(String.Format(" returned {0}\n", 0));
            }

            return (0);
        }

        /// <summary>
        /// Always finds a controller at primary address 21, and 21 &amp; 0x1f stays 21. The two
        /// DebugPrint calls together form one line, for example "GPIBSearchInitialize(5" followed
        /// by "21) returned True".
        /// </summary>
        public override bool GPIBSearchInitialize(int id, out int controllerAddress)
        {
            string fname = "GPIBSearchInitialize";
            if (VerboseLevel > 1)
                DebugPrint(String.Format("{0}({1}", fname, id));

            controllerAddress = 21;
            bool found = true;
            controllerAddress &= 0x1f; // limit primary address to 5-bit value
            
            if (VerboseLevel > 1)
                DebugPrint(String.Format("{0}) returned {1}\n", controllerAddress, found.ToString()));
            return found;
        }

        public override void GPIBSearchUninitialize(int id)
        {
            string fname = "GPIBSearchUninitialize";
            if (VerboseLevel > 1)
                DebugPrint(String.Format("{0}({1})", fname, id));

            if (VerboseLevel > 1)
                DebugPrint("\n");
        }

        /// <summary>
        /// The mock GPIB bus has only two devices: primary 10 with no secondary (-1) and primary 11
        /// with secondary 0. Both exist only for an id above 0.
        /// </summary>
        public override bool GPIBDevFound(int id, int ctlrPrimAddr, int primAddr, int secAddr)
        {
            string fname = "GPIBDevFound";
            if (VerboseLevel > 3)
                DebugPrint(String.Format("{0}({1}, {2}, {3}, {4})", 
                    fname, id, ctlrPrimAddr, primAddr, secAddr));

            bool found = false;

            if (id > 0)
            {
                switch (primAddr)
                {
                    case 10:
                        switch (secAddr)
                        {
                            case -1:
                                found = true;
                                break;
                        }
                        break;

                    case 11:
                        switch (secAddr)
                        {
                            case 0:
                                found = true;
                                break;
                        }
                        break;
                }
            }
            if (VerboseLevel > 3)
                DebugPrint(String.Format(" returned {0}\n", found.ToString()));
            return found;
        }

        public override bool VXIDevFound(int id, int logicalAddress)
        {
            string fname = "VXIDevFound";
            if (VerboseLevel > 3)
                DebugPrint(String.Format("{0}({1}, {2})", fname, id, logicalAddress));

            bool found = false;
            // Unlike GPIBDevFound, this accepts id 0; only logical address 24 is reported.
            if (id >= 0)
            {
                switch (logicalAddress)
                {
                    case 24:
                        found = true;
                        break;
                }
            }
            if (VerboseLevel > 3)
                DebugPrint(String.Format(" returned {0}\n", found.ToString()));
            return found;
        }

        /// <summary>
        /// findData is an in/out record: byte 0 selects the query, byte 1 must be 1, and bytes 2 to
        /// 4 carry results. The array needs at least five bytes, and byte 0 is read for logging
        /// before any check.
        /// </summary>
        public override int USBFindDevice(int id, ref byte[] findData)
        {
            string fname = "USBFindDevice";
            if (VerboseLevel > 3)
                DebugPrint(String.Format("{0}({1}, [{2} ...])", 
                    fname, id, findData[0].ToString()));

            int returnValue = 0;
            if (findData[1] != 1)
            {
                returnValue = 0x05;         // protocol code not supported
                return returnValue;
            }

            switch (findData[0])
            {
                case (byte)USBKeyWords.Extended:
                    findData[2] = (byte)0x0c;  // classCode    = 12 (additional temperature classes)
                    findData[3] = (byte)0x05;  // subcClassCode = 5 (thermometer + thermocouple)
                    findData[4] = (byte)0x01;  // protocol     = 1 (SCPI)
                    break;

                case (byte)USBKeyWords.Resource:
                    findData[2] = 0;
                    findData[4] = 0;
                    break;

                case (byte)USBKeyWords.Serial:
                    // Byte 4 counts down the mock instruments still to report. Starting from 2,
                    // two calls each write a report at the offset held in byte 3, and the third
                    // call returns 0x14.
                    if (findData[4]-- > 0)                            // if there is another mock instrument to inform about
                    {
                        string serialResource = "1234::5678::testDevice";     // create string
                        ASCIIEncoding asen = new ASCIIEncoding();       // convert string into a byte stream
                        byte[] serialByte = asen.GetBytes(serialResource);
                        // The 22-byte string and two zeros are written from offset findData[3], so
                        // the array must extend at least 24 bytes past that offset.
                        int sn = findData[3];
                        for (int j = 0; j < serialByte.Length; j++)     // write resource string
                            findData[sn++] = serialByte[j];
                        findData[sn++] = 0;                             // two NULL bytes delimit end of string
                        findData[sn++] = 0;
                    }
                    else
                        returnValue = 0x14;                             // End of USB device list
                    break;

                default:
                    returnValue = 0x05;     // protocol code not supported
                    break;
            }
            if (VerboseLevel > 3)
                DebugPrint(String.Format(" returned {0}\n", returnValue.ToString()));
            return returnValue;
        }

        /// <summary>
        /// Splits a SICL-style address into an interface name and the fields after ',', ';', '['
        /// and ':'. It returns false on an unknown protocol name, a '[' without ']', or any
        /// exception while parsing. Fields parsed before a failure keep their values.
        /// </summary>
        public static bool ParseSiclAddress(string address,
                                        out string  interfaceName,
                                        out int     primaryAddress,
                                        out int     secondaryAddress,
                                        out int     protocol,
											out string	bracket,
											out string	colon)
        {
            interfaceName = String.Empty;
            primaryAddress = -1;
            secondaryAddress = -1;
            protocol = 0;       // default protocol
            bracket = String.Empty;
			colon = String.Empty;

			bool ok = true;
            bool primaryAddressValue = false;

            try
            {
                char[] separators = {',', ';', '[', ':'};
                string rest      = address;
                int    index     = rest.IndexOfAny(separators);

                // With no separator, the whole string is the interface name and the result is
                // true.
                if (index == -1)
                {
                    interfaceName = rest;
                    return ok;
                }

                // Example: "gpib0,7,2" gives interface gpib0, primary 7 and secondary 2;
                // "lan[x]:inst0" gives bracket x and colon inst0.
                interfaceName = rest.Substring(0, index);

                // index points at the next separator, and each case either moves it to the
                // following separator or sets -1 to stop. A separator at position 0 skips the loop
                // entirely.
                while (index > 0)
                {
                    string separator = rest.Substring(index, 1);
                    ++index;
                    rest = rest.Substring(index);

                    switch (separator)
                    {
						// Everything after ':' becomes colon, including any further separators,
						// and parsing stops.
						case ":":
							colon = rest;
							index = -1;
							break;

                        // After the ']', index points past it, so the next character is read as
                        // the next separator.
                        case "[":
                            index = rest.IndexOf("]");
                            if (index >= 0)
                            {
									bracket = rest.Substring(0, index);
									++index;
                            }
                            else
                                goto default;
                            break;

                        case ";":
                            index = rest.IndexOfAny(separators, 0);
                            // An empty value makes IsDigit throw, and the catch turns that into
                            // false; a numeric value is used as the protocol as-is.
                            string value = (index >= 0 ? rest.Substring(0, index) : rest).ToLower();

                            if (Char.IsDigit(value, 0))
                                protocol = int.Parse(value);
                            else
                            {
                                switch (value) 
                                {
                                    case "default"  :   protocol = 0; break;
                                    case "auto"     :   protocol = 1; break;
                                    case "vxi11"    :   
                                    case "vxi-11"   :   protocol = 2; break;
                                    case "sicllan"  :
                                    case "sicl-lan" :   protocol = 3; break;

                                    default: ok = false; break;
                                }
                            }
                            break;

                        case ",":
                            string field = String.Empty;
                            index = rest.IndexOfAny(separators, 0);

                            if (index == -1)
                                field = rest;
                            else
                                field = rest.Substring(0, index);

                            // The first ',' field is the primary address, with cmdr mapped to -2
                            // and servant to -3. Each later ',' field overwrites the secondary
                            // address.
                            if (!primaryAddressValue)
                            {
                                primaryAddressValue = true;
                                switch (field)
                                {
                                    case "cmdr":
                                        primaryAddress = -2;
                                        break;

                                    case "servant":
                                        primaryAddress = -3;
                                        break;

                                    default:
                                        primaryAddress = int.Parse(field);
                                        break;
                                }
                            }
                            else
                                secondaryAddress = int.Parse(field);
                            break;

                        default:
                            ok    = false;
                            index = -1;
                            break;
                    }
                }
            }
            catch (Exception)
            {
                ok = false;
            }

            return ok;
        }
    }
}
