namespace Agilent.TMFramework.Connectivity
{
    using System;
    using System.Collections.Generic;
    using System.Text;
    using System.Windows.Forms;

    /// <summary>
    /// Implementation of interface AgilentIOServerInterface.
    /// </summary>
    public class JalriLinImplementation : AgilentIOServerInterface
    {
        /// <summary>
        /// Verbosity level.  0=off, 1=on, >1=more detailed debug prints
        /// </summary>
        public static int VerboseLevel = 0;

        /// <summary>
        /// Constructor.
        /// </summary>
        protected JalriLinImplementation()
        {
        }

        #region AgilentIOServerInterface implementation
        /// <summary>
        /// Exit the server application.
        /// </summary>
        public override void Exit()
        {
            // Application.Exit ends the Windows Forms message loop, which shuts down the whole
            // server process, not just this client's connection.
            Application.Exit();
        }

        /// <summary>
        /// Indicates whether the server is ready.
        /// </summary>
        /// <returns>true if alive</returns>
        public override bool Ready()
        {
            if (VerboseLevel > 0)
            {
                DebugPrint(String.Format("RemoteServer is ready. VerboseLevel={0}\n",
                    VerboseLevel));
            }

            // The method always returns true. Reaching it at all is what shows the server is
            // alive.
            return true;
        }

        /// <summary>
        /// Perform SICL's iopen.
        /// </summary>
        /// <param name="siclAddress">passed to iopen</param>
        /// <returns>return value</returns>
        public override int SiclOpen(string siclAddress)
        {
            int rv;
            string __displayName = "SiclOpen";

            if (VerboseLevel > 0)
            {
                DebugPrint(String.Format("{0}({1})", __displayName, siclAddress));
            }

            DateTime operationStart = DateTime.Now;
            {
                // The open is timed around the driver call alone, so the reported seconds exclude
                // the trace output.
                rv = Sicl.iopen(siclAddress);
            }
            TimeSpan operationDuration = DateTime.Now - operationStart;

            if (VerboseLevel > 0)
            {
                DebugPrint(String.Format(" returned {0} in {1} seconds.\n",
                               rv.ToString(), operationDuration.TotalSeconds.ToString("#0.000")));
            }

            return rv;
        }

        /// <summary>
        /// Perform SICL's iclose.
        /// </summary>
        /// <param name="id">SICL id</param>
        /// <returns>return value</returns>
        public override int SiclClose(int id)
        {
            int rv = 0;
            string __displayName = "SiclClose";

            if (VerboseLevel > 0)
            {
                DebugPrint(String.Format("{0}({1})", __displayName, id));
            }

            // Ids that are zero or negative skip the driver call and return 0, so the caller
            // cannot tell a skipped close from a successful one. The same guard appears in the
            // other id-based wrappers below.
            if (id > 0)
            {
                rv = Sicl.iclose(id);
            }

            if (VerboseLevel > 0)
            {
                DebugPrint(String.Format(" returned {0}\n", rv.ToString()));
            }

            return rv;
        }

        /// <summary>
        /// Perform SICL's itimeout.
        /// </summary>
        /// <param name="id">parameter to Sicl.itimeout</param>
        /// <param name="timeoutval">parameter to Sicl.itimeout</param>
        /// <returns>Result of Sicl.itimeout</returns>
        public override int SiclItimeout(int id, int timeoutval)
        {
            int rv = 0;
            string __displayName = "SiclItimeout";

            if (VerboseLevel > 0)
            {
                DebugPrint(String.Format("{0}({1}, {2})", __displayName, id,
                    timeoutval));
            }

            if (id > 0)
            {
                rv = Sicl.itimeout(id, timeoutval);
            }

            if (VerboseLevel > 0)
            {
                DebugPrint(String.Format(" returned {0}\n", rv.ToString()));
            }

            return rv;
        }

        /// <summary>
        /// Perform SICL's icmd.
        /// </summary>
        /// <param name="id">parameter to Sicl.icmd</param>
        /// <param name="docmd">parameter to Sicl.icmd</param>
        /// <param name="data">parameter to Sicl.icmd</param>
        /// <returns>return value of Sicl.icmd</returns>
        public override int SiclIcmd(int id, int docmd, ref byte[] data)
        {
            int rv = 0;
            string __displayName = "SiclIcmd";

            if (VerboseLevel > 0)
            {
                DebugPrint(String.Format("{0}({1}, {2}, {3})",
                    __displayName, id, docmd, "ref byte[] data"));
            }

            if (id > 0)
            {
                rv = Sicl.icmd(id, docmd, data);
            }

            if (VerboseLevel > 0)
            {
                DebugPrint(String.Format(" returned {0}\n", rv.ToString()));
            }

            return rv;
        }

        /// <summary>
        /// Perform SICL's icmd.
        /// </summary>
        /// <param name="id">parameter to Sicl.icmd</param>
        /// <param name="docmd">parameter to Sicl.icmd</param>
        /// <param name="data">parameter to Sicl.icmd</param>
        /// <returns>return value of Sicl.icmd</returns>
        public override int SiclIcmd(int id, int docmd, ref int[] data)
        {
            int rv = 0;
            string __displayName = "SiclIcmd";

            if (VerboseLevel > 0)
            {
                DebugPrint(String.Format("{0}({1}, {2}, {3})",
                    __displayName, id, docmd, "ref int[] data"));
            }

            if (id > 0)
            {
                rv = Sicl.icmd(id, docmd, data);
            }

            if (VerboseLevel > 0)
            {
                DebugPrint(String.Format(" returned {0}\n", rv.ToString()));
            }

            return rv;
        }

        /// <summary>
        /// Perform SICL's igeterrno.
        /// </summary>
        /// <returns>the result of igeterrno</returns>
        public override int SiclIgeterrno()
        {
            int rv = 0;
            string __displayName = "SiclIgeterrno";

            if (VerboseLevel > 0)
            {
                DebugPrint(String.Format("{0}()", __displayName));
            }

            // The error number is read with no session id and no guard. A wrapper call made
            // between the failing call and this one may change what it reports.
            rv = Sicl.igeterrno();

            if (VerboseLevel > 0)
            {
                DebugPrint(String.Format(" returned {0}\n", rv.ToString()));
            }

            return rv;
        }

        /// <summary>
        /// Perform SICL's igeterrstr.
        /// </summary>
        /// <param name="errno">errno to pass to igeterrstr</param>
        /// <returns>the result of igeterrstr</returns>
        public override String SiclIgeterrstr(int errno)
        {
            String rv = String.Empty;
            string __displayName = "SiclIgeterrstr";

            if (VerboseLevel > 0)
            {
                DebugPrint(String.Format("{0}({1})", __displayName, errno));
            }

            rv = Sicl.igeterrstr(errno);

            if (VerboseLevel > 0)
            {
                DebugPrint(String.Format(" returned '{0}'\n", rv));
            }

            return rv;
        }

        /// <summary>
        /// Perform SICL's igetintftype.
        /// </summary>
        /// <param name="id">id to pass to igetintftype</param>
        /// <param name="pdata">pointer to pass to igetintftype</param>
        /// <returns>the result of igetintftype</returns>
        public override int SiclIgetintftype(int id, ref int pdata)
        {
            int rv = 0;
            string __displayName = "SiclIgetintftype";

            if (VerboseLevel > 0)
            {
                // The opening half of the trace line is printed before the call, and the closing
                // half after it with the value written through pdata. Concurrent calls can
                // interleave the two halves in the log.
                DebugPrint(String.Format("{0}({1}, ", __displayName, id));
            }

            if (id > 0)
            {
                rv = Sicl.igetintftype(id, ref pdata);
            }

            if (VerboseLevel > 0)
            {
                DebugPrint(String.Format("{0}) returned {1}\n", pdata, rv.ToString()));
            }

            return rv;
        }

        /// <summary>
        /// Perform SICL's igetsesstype.
        /// </summary>
        /// <param name="id">id to pass to igetsesstype</param>
        /// <param name="pdata">pointer to pass to igetsesstype</param>
        /// <returns>the result of igetsesstype</returns>
        public override int SiclIgetsesstype(int id, ref int pdata)
        {
            int rv = 0;
            string __displayName = "SiclIgetsesstype";

            if (VerboseLevel > 0)
            {
                DebugPrint(String.Format("{0}({1}, ", __displayName, id));
            }

            if (id > 0)
            {
                rv = Sicl.igetsesstype(id, ref pdata);
            }

            if (VerboseLevel > 0)
            {
                DebugPrint(String.Format("{0}) returned {1}\n", pdata, rv.ToString()));
            }

            return rv;
        }

        /// <summary>
        /// Perform SICL's igpibbusstatus.
        /// </summary>
        /// <param name="id">id parameter</param>
        /// <param name="request">request parameter</param>
        /// <param name="result">result parameter</param>
        /// <returns>error code</returns>
        public override int SiclIgpibbusstatus(int id, int request, ref int result)
        {
            int rv = 0;
            string __displayName = "SiclIgpibbusstatus";

            if (VerboseLevel > 0)
            {
                DebugPrint(String.Format("{0}({1}, {2}, ", __displayName, id,
                    request));
            }

            if (id > 0)
            {
                rv = Sicl.igpibbusstatus(id, request, ref result);
            }

            if (VerboseLevel > 0)
            {
                DebugPrint(String.Format("{0}) returned {1}\n", result,
                    rv.ToString()));
            }

            return rv;
        }

        /// <summary>
        /// Perform SICL's ivxirminfo.
        /// </summary>
        /// <param name="id">id parameter</param>
        /// <param name="laddr">laddr parameter</param>
        /// <param name="info">info parameter</param>
        /// <returns>ivxirminfo result code</returns>
        public override int SiclIvxirminfo(int id, int laddr, ref
            Sicl.VxiInfo info)
        {
            int rv = 0;
            string __displayName = "SiclIvxirminfo";

            if (VerboseLevel > 0)
            {
                DebugPrint(String.Format("{0}({1}, {2}, ", __displayName, id,
                    laddr));
            }

            if (id > 0)
            {
                rv = Sicl.ivxirminfo(id, laddr, ref info);
            }

            if (VerboseLevel > 0)
            {
                // Only info.lAddr is traced. When id is 0 or less, info is returned exactly as the
                // caller passed it in.
                DebugPrint(String.Format("laddr={0}...) returned {1}\n", info.lAddr,
                    rv.ToString()));
            }

            return rv;
        }

        /// <summary>
        /// Perform SICL's ivxiwaitnormop.
        /// </summary>
        /// <param name="id">id parameter</param>
        /// <returns>Sicl.ivxiwaitnormop result.</returns>
        public override int SiclIvxiwaitnormop(int id)
        {
            int rv = 0;
            string __displayName = "SiclIvxiwaitnormop";

            if (VerboseLevel > 0)
            {
                DebugPrint(String.Format("{0}({1})", __displayName, id));
            }

            if (id > 0)
            {
                rv = Sicl.ivxiwaitnormop(id);
            }

            if (VerboseLevel > 0)
            {
                DebugPrint(String.Format(" returned {0}\n", rv.ToString()));
            }

            return rv;
        }

        /// <summary>
        /// Perform SICL's sicl_read_hw_info.
        /// </summary>
        public override void Sicl_read_hw_info()
        {
            string __displayName = "Sicl_read_hw_info";

            if (VerboseLevel > 0)
            {
                DebugPrint(String.Format("{0}()", __displayName));
            }

            Sicl.sicl_read_hw_info();

            if (VerboseLevel > 0)
            {
                DebugPrint(String.Format(" returned\n"));
            }
        }

        /// <summary>
        /// Perform SICL's GPIBSearchInitialize behavior
        /// </summary>
        /// <param name="id">Sicl id</param>
        /// <param name="controllerAddress">the GPIB controller address is returned.</param>
        /// <returns>true if ok to proceed with search or false if abnormal or nonexistent controller</returns>
        public override bool GPIBSearchInitialize(int id, out int controllerAddress)
        {
            bool success = true;
            controllerAddress = -1;

            string __displayName = "GPIBSearchInitialize";

            if (VerboseLevel > 1)
            {
                DebugPrint(String.Format("{0}({1}", __displayName, id));
            }

            int sc;

            // Set a timeout long enough for the lock to be obtained.
            sc = Sicl.itimeout(id, 4000);

            // On success this lock is held until GPIBSearchUninitialize unlocks it. The status
            // codes of these calls are overwritten without being checked, so a failed lock is not
            // noticed here.
            sc = Sicl.ilock(id);

            // Set an appropriate idle timeout
            sc = Sicl.itimeout(id, 2000);

            // Ensure that the GPIB controller is able to do the passthru
            // sequence.
            int status = 0;
            // Attention control is switched on before the bus status query, the same state
            // GPIBDevFound relies on when it later drops attention after sending its address
            // bytes.
            sc = Sicl.igpibatnctl(id, 1);
            sc = Sicl.igpibbusstatus(id, 3, ref status);
            // Bus status request 3 returning 0 means the interface cannot drive the bus. The lock
            // is released here because the caller is not expected to uninitialize after a false
            // return.
            if (status == 0)
            {
                // not a controller, nobody to talk to if they don't CIC
                Sicl.iunlock(id);
                success = false;
            }

            // get interface address
            if (success)
            {
                // Bus status request 8 fills controllerAddress. It keeps its -1 start value if the
                // call does not write it.
                sc = Sicl.igpibbusstatus(id, 8, ref controllerAddress);

                // On this path the lock is released too, so a false return always leaves the
                // session unlocked. The session itself stays open, and closing it is left to the
                // caller.
                if (sc != 0)
                {
                    // not a controller, nobody to talk to if they don't CIC
                    Sicl.iunlock(id);
                    success = false;
                }
            }

            // Get rid of higher order boolean 'attention' bit
            controllerAddress = controllerAddress & 31;

            if (VerboseLevel > 1)
            {
                DebugPrint(String.Format(",{0}) returned {1}\n", controllerAddress,
                    success.ToString()));
            }

            return success;
        }

        /// <summary>
        /// Perform SICL's GPIBSearchUninitialize behavior
        /// </summary>
        /// <param name="id">Sicl id</param>
        public override void GPIBSearchUninitialize(int id)
        {
            string __displayName = "GPIBSearchUninitialize";

            if (VerboseLevel > 1)
            {
                DebugPrint(String.Format("{0}({1})", __displayName, id));
            }

            // Release the lock and close the session on the way out.
            Sicl.iunlock(id);
            // The session is closed here as well as unlocked. The id must not be used again after
            // this call, and the lock taken in GPIBSearchInitialize must be held on entry.
            Sicl.iclose(id);
            if (VerboseLevel > 1)
            {
                DebugPrint("\n");
            }
        }

        /// <summary>
        /// Perform SICL's GPIBDevFound behavior - test whether device displays
        /// on the GPIB bus
        /// </summary>
        /// <param name="id">Sicl id</param>
        /// <param name="ctlrPrimAddr">GPIB controller's primary address</param>
        /// <param name="primAddr">device's primary address</param>
        /// <param name="secAddr">device's secondary address - or -1 for none</param>
        /// <returns>true if device found</returns>
        public override bool GPIBDevFound(int id, int ctlrPrimAddr, int primAddr, int secAddr)
        {
            string __displayName = "GPIBDevFound";

            if (VerboseLevel > 3)
            {
                DebugPrint(String.Format("{0}({1}, {2}, {3}, {4})", __displayName, id,
                    ctlrPrimAddr, primAddr, secAddr));
            }

            // The array always has five bytes. Only the first script_len bytes are sent, and the
            // trailing zero entries are never part of the command.
            byte[] cmdstr = new byte[5];

            int status = 0;
            int statusp = 0;
            int script_len;

            if (id <= 0)
            {
                if (VerboseLevel > 3)
                {
                    DebugPrint(String.Format(" returned {0}\n", false.ToString()));
                }

                return false;
            }

            cmdstr[0] = 63;	// UNL

            // With a controller at address 21 this byte is 64 + 21 = 85, making the controller the
            // talker. Addresses outside 0–31 would spill into other command groups, since no range
            // check is done.
            cmdstr[1] = (byte)(64 + ctlrPrimAddr); // TA
            // With a device at primary address 5 this byte is 32 + 5 = 37, addressing that device
            // to listen.
            cmdstr[2] = (byte)(32 + primAddr);	// LA
            if (secAddr == -1)
            {
                // no secondary address
                cmdstr[3] = 0;
                // Without a secondary address only unlisten, talk and listen are sent. The zero in
                // byte 3 is not transmitted.
                script_len = 3;
            }
            else
            {
                // With secondary address 3 this byte is 96 + 3 = 99. It is sent as the fourth
                // command byte, and byte 4 stays unsent.
                cmdstr[3] = (byte)(96 + secAddr);	// SA
                cmdstr[4] = 0;	// NUL
                script_len = 4;
            }

            // Each step runs only if the previous one returned 0. The first failure skips the rest
            // and is reported as "not found".
            status = Sicl.igpibsendcmd(id, cmdstr, script_len);
            if (status == 0)
            {
                // Attention is dropped after addressing so the bus status read below reflects the
                // addressed device.
                status = Sicl.igpibatnctl(id, 0);
            }
            if (status == 0)
            {
                status = Sicl.igpibbusstatus(id, 3, ref statusp);
            }
            
            if (status != 0)
            {
                if (VerboseLevel > 3)
                {
                    DebugPrint(String.Format(" returned {0}\n", false.ToString()));
                }

                return false;
            }

            // After addressing, a nonzero request-3 status is taken to mean a device answered at
            // that address.
            bool rv = ((statusp == 0) ? false : true);

            if (VerboseLevel > 3)
            {
                DebugPrint(String.Format(" returned {0}\n", rv.ToString()));
            }

            return rv;
        }


        /// <summary>
        /// Perform SICL's VXIDevFound behavior - test whether device displays
        /// on the VXI backplane
        /// </summary>
        /// <param name="id">Sicl id</param>
        /// <param name="logicalAddress">device's logical address</param>
        /// <returns>true if device found</returns>
        public override bool VXIDevFound(int id, int logicalAddress)
        {
            string __displayName = "VXIDevFound";

            if (VerboseLevel > 3)
            {
                DebugPrint(String.Format("{0}({1}, {2})", __displayName, id, logicalAddress));
            }

            bool rv = false;

            // Unlike the other SICL wrappers, this check lets an id of 0 through to ivxirminfo.
            if (id >= 0)
            {
                Sicl.VxiInfo info = new Sicl.VxiInfo();
                // Only a zero return counts as found. The contents of info are discarded, so this
                // serves purely as a presence test.
                if (0 == Sicl.ivxirminfo(id, logicalAddress, ref info))
                {
                    rv = true;
                }
            }

            if (VerboseLevel > 3)
            {
                DebugPrint(String.Format(" returned {0}\n", rv.ToString()));
            }

            return rv;
        }


        /// <summary>
        /// Perform SICL's USBFindDevice behavior - test whether device displays
        /// on the USB
        /// </summary>
        /// <param name="id">Sicl id</param>
        /// <param name="findData">class ID followed by '\0' + expression</param>
        /// <returns>0 on success, negative integer otherwise</returns>
        public override int USBFindDevice(int id, ref byte[] findData)
        {
            string __displayName = "USBFindDevice";

            if (VerboseLevel > 3)
            {
                // findData[0] is read for the trace before any check, so a null or empty array
                // throws here when verbosity exceeds 3. At lower levels the array goes straight to
                // icmd.
                DebugPrint(String.Format("{0}({1}, [{2} ...])", __displayName, id, ((int)findData[0]).ToString()));
            }

            // Command 32 is sent with the whole array. Per the parameter notes, the array holds a
            // class ID, then a NUL, then the match expression.
            int rv = Sicl.icmd(id, 32, findData);

            if (VerboseLevel > 3)
            {
                DebugPrint(String.Format(" returned {0}\n", rv.ToString()));
            }

            return rv;
        }

        /// <summary>
        /// Is LAN server present
        /// </summary>
        /// <param name="ipAddressEX">IP address</param>
        /// <param name="protocol">protocol to use - TCP or UDP</param>
        /// <param name="timeoutMilliSecs">milli-second timeout to use</param>        
        /// <returns>whether the service identified is present at the IP address</returns>
        public override bool IsServerPresent(IPAddressEX ipAddressEX,
            IPAddressEX.LanProtocolEnum protocol, int timeoutMilliSecs)
        {
            bool rv = false;

            if (null == ipAddressEX)
            {
                return rv;  // false
            }

            // An IPAddressEX built from configuration may hold only a name. LookupIpAddressV4 is
            // given one chance to resolve it before the validity test below decides.
            if (false == ipAddressEX.IsValidIpAddress)
            {
                // if created with configuration constructor, the name
                // just needs to be looked up now.
                ipAddressEX.LookupIpAddressV4();
            }

            // If the lookup did not produce a valid address, the method returns false without
            // probing, so an unresolvable name reads the same as an absent server.
            if (false == ipAddressEX.IsValidIpAddress)
            {
                return rv;  // false
            }

            // The address is first turned into the reversed-byte host form that
            // IsServerPresentIPv4 hands to the native socket address.
            uint hostAddr = (uint)(IPAddressEXToHostAddrIPv4(ipAddressEX));

            // The timing only feeds the trace message. The probe runs the same whatever the
            // verbosity.
            DateTime operationStart = DateTime.Now;
            {
                rv = IsServerPresentIPv4((int)hostAddr, protocol, timeoutMilliSecs);
            }
            TimeSpan operationDuration = DateTime.Now - operationStart;

            if (VerboseLevel > 3)
            {
                DebugPrint(String.Format("IsServerPresent: {0}"
                    + " {1} ({2:N6} seconds)\n",
                    rv.ToString(),
                    ipAddressEX.IpAddressString, operationDuration.TotalSeconds));
            }

            return rv;
        }

        /// <summary>
        /// Is inst0 LAN device present
        /// </summary>
        /// <param name="ipAddressEX">IP address</param>
        /// <returns>whether the service identified is present at the IP address</returns>
        public override bool IsInst0Present(IPAddressEX ipAddressEX)
        {
            bool rv = false;

            if (null == ipAddressEX)
            {
                return rv;  // false
            }

            DateTime operationStart = DateTime.Now;
            {
                int sicl_id_inst0 = 0;

                string local_name = "vxi11";
                string addr = String.Format("{0};{1}[{2}]:inst0", "lan", local_name, ipAddressEX.LanName);
                sicl_id_inst0 = Sicl.iopen(addr);

                // Clean up sicl if one was created.
                if (0 != sicl_id_inst0)
                {
                    Sicl.iclose(sicl_id_inst0);
                    rv = true;
                }
            }
            TimeSpan operationDuration = DateTime.Now - operationStart;

            if (VerboseLevel > 3)
            {
                DebugPrint(String.Format("IsInst0Present: {0}"
                    + " {1} ({2:N6} seconds)\n",
                    rv.ToString(),
                    ipAddressEX.IpAddressString, operationDuration.TotalSeconds));
            }

            return rv;
        }

        #endregion // AgilentIOServerInterface implementation
        #region VISA functions

        /// <summary>
        /// Call VISA viOpenDefaultRM.
        /// </summary>
        /// <param name="session">Returns session reference to Default Resource Manager</param>
        /// <returns>error value</returns>
        public override int ViOpenDefaultRM(out int session)
        {
            int rv;
            string __displayName = "ViOpenDefaultRM";

            if (VerboseLevel > 0)
            {
                DebugPrint(String.Format("{0}(", __displayName));
            }

            // The VISA section forwards each call unchanged to the Visa class. The AgVisa section
            // below mirrors it call for call. Neither checks arguments, so handles and buffers go
            // to the driver exactly as received.
            rv = IoConfiguration.Visa.viOpenDefaultRM(out session);

            if (VerboseLevel > 0)
            {
                DebugPrint(String.Format("{0}) returned {1}\n",
                               session, rv.ToString()));
            }

            return rv;
        }

        /// <summary>
        /// Call VISA viOpen.
        /// </summary>
        /// <param name="sesn">Resource Manager session (should always be a session returned from viOpenDefaultRM)</param>
        /// <param name="viDesc">Unique symbolic name of a resource</param>
        /// <param name="mode">VI_NULL for DRM default</param>
        /// <param name="timeout">time, in milliseconds, to wait for resource to be opened</param>
        /// <param name="vi">Unique logical identifier, reference to a resource</param>
        /// <returns>error value</returns>
        public override int ViOpen(int sesn, string viDesc, int mode, int timeout, out int vi)
        {
            int rv;
            string __displayName = "ViOpen";

            if (VerboseLevel > 0)
            {
                DebugPrint(String.Format("{0}({1},{2},{3},", __displayName, sesn,
                    viDesc, mode, timeout));
            }

            rv = IoConfiguration.Visa.viOpen(sesn, viDesc, mode, timeout, out vi);

            if (VerboseLevel > 0)
            {
                DebugPrint(String.Format("{0}) returned {1}\n", vi,
                    rv.ToString()));
            }

            return rv;
        }

        /// <summary>
        /// Call VISA viClose.  Closes the VISA session specified by vi.  This session can be a Resource session, 
        /// Event context, or Find List.
        /// </summary>
        /// <param name="vi">Unique logical identifier to be closed.</param>
        /// <returns>error value</returns>
        public override int ViClose(int vi)
        {
            int rv;
            string __displayName = "ViClose";

            if (VerboseLevel > 0)
            {
                DebugPrint(String.Format("{0}({1})", __displayName, vi));
            }

            rv = IoConfiguration.Visa.viClose(vi);

            if (VerboseLevel > 0)
            {
                DebugPrint(String.Format(" returned {0}\n", rv.ToString()));
            }

            return rv;
        }

        /// <summary>
        /// Call VISA viFindRsrc.  Query a VISA system to locate resources.
        /// </summary>
        /// <param name="sesn">Resource Manager session (should always be the Default Resource Manager).</param>
        /// <param name="expr">is a regular expression followed by an optional logical expression operator(&& or||) and additional expressions as needed.</param>
        /// <param name="vi">Returns a handle identifying this search session to be used in calls to any of the find list operations (viFindNext, viClose).</param>
        /// <param name="retCount">Number of matches</param>
        /// <param name="desc">Returns a string identifying the VISA resource</param>
        /// <returns>error value</returns>
        public override int ViFindRsrc(int sesn, string expr, out int vi, out int retCount, ref
            StringBuilder desc)
        {
            int rv;
            string __displayName = "ViFindRsrc";

            if (VerboseLevel > 0)
            {
                DebugPrint(String.Format("{0}({1},{2},", __displayName, sesn,
                    expr));
            }

            // desc is a caller-supplied StringBuilder that the driver fills. Its capacity must be
            // large enough for a resource descriptor before the call.
            rv = IoConfiguration.Visa.viFindRsrc(sesn, expr, out vi, out retCount, desc);

            if (VerboseLevel > 0)
            {
                DebugPrint(String.Format("{0},{1},{2}) returned {3}\n",
                               vi, retCount, desc.ToString(), rv.ToString()));
            }

            return rv;
        }

        /// <summary>
        /// Call VISA viFindNext.  Returns the next resource from the list of resources found in a previous call to
        /// viFindRsrc.
        /// </summary>
        /// <param name="vi">Find list session returned 
        /// from viFindRsrc describes a VISA system to be searched..</param>
        /// <param name="desc">Returns a string identifying the VISA resource</param>
        /// <returns>error value</returns>
        public override int ViFindNext(int vi, ref StringBuilder desc)
        {
            int rv;
            string __displayName = "ViFindNext";

            if (VerboseLevel > 0)
            {
                DebugPrint(String.Format("{0}({1},", __displayName, vi));
            }

            rv = IoConfiguration.Visa.viFindNext(vi, desc);

            if (VerboseLevel > 0)
            {
                DebugPrint(String.Format("{0}) returned {1}\n", desc.ToString(),
                    rv.ToString()));
            }

            return rv;
        }

        /// <summary>
        /// Call VISA viParseRsrcEx.  Parses a resource string passed to the ViOpen function and returns information
        /// about every component of parsed resource.  
        /// </summary>
        /// <param name="sesn">Resource Manager session (should always be the Default Resource Manager).</param>
        /// <param name="desc">String that uniquely identifies the resource to parse.</param>
        /// <param name="intfType">Returns interface type of resource.</param>
        /// <param name="intfNum">Returns board number of resource.</param>
        /// <param name="rsrcClass">Returns resource class (for example, "INSTR").</param>
        /// <param name="expandedUnaliasedName">Returns expanded version of the resource_name.</param>
        /// <param name="aliasIfExists">Returns expanded version of the resource_name.</param>
        /// <returns>error value</returns>
        public override int ViParseRsrcEx(int sesn, string desc, ref short intfType,
            ref short intfNum, ref StringBuilder rsrcClass, ref StringBuilder
            expandedUnaliasedName, ref StringBuilder aliasIfExists)
        {
            int rv;
            string __displayName = "viParseRsrcEx";

            if (VerboseLevel > 0)
            {
                DebugPrint(String.Format("{0}({1},{2},", __displayName, sesn, desc));
            }

            rv = IoConfiguration.Visa.viParseRsrcEx(sesn, desc, ref intfType, ref intfNum,
                rsrcClass, expandedUnaliasedName, aliasIfExists);

            if (VerboseLevel > 0)
            {
                DebugPrint(String.Format("{0},{1},{2},{3},{4}) returned {5}\n",
                               intfType, intfNum, rsrcClass, expandedUnaliasedName,
                                             aliasIfExists, rv));
            }

            return rv;
        }

        /// <summary>
        /// Call VISA viGetAttribute.  Retrieves the state of an attribute.  
        /// NOTE:  Attribute data passed as 'out' parameter, which requires the caller to know proper data type
        /// </summary>
        /// <param name="vi">Unique logical identifier</param>
        /// <param name="attrName">Resource attribute for which the state query is made</param>
        /// <param name="attrValue">The state of the queried attribute for a specified resource.</param>
        /// <returns>error value</returns>
        public override int ViGetAttribute(int vi, int attrName, out byte attrValue)
        {
            int rv;
            string __displayName = "ViGetAttribute";

            if (VerboseLevel > 0)
            {
                DebugPrint(String.Format("{0}({1},{2},", __displayName, vi,
                    attrName));
            }

            rv = IoConfiguration.Visa.viGetAttribute(vi, attrName, out attrValue);

            if (VerboseLevel > 0)
            {
                DebugPrint(String.Format("{0}) returned {1}\n", attrValue,
                    rv.ToString()));
            }

            return rv;
        }

        /// <summary>
        /// Call VISA viGetAttribute.  Retrieves the state of an attribute.  
        /// NOTE:  Attribute data passed as 'out' parameter, which requires the caller to know proper data type
        /// </summary>
        /// <param name="vi">Unique logical identifier</param>
        /// <param name="attrName">Resource attribute for which the state query is made</param>
        /// <param name="attrValue">The state of the queried attribute for a specified resource.</param>
        /// <returns>error value</returns>
        public override int ViGetAttribute(int vi, int attrName, out short attrValue)
        {
            int rv;
            string __displayName = "ViGetAttribute";

            if (VerboseLevel > 0)
            {
                DebugPrint(String.Format("{0}({1},{2},", __displayName, vi,
                    attrName));
            }

            rv = IoConfiguration.Visa.viGetAttribute(vi, attrName, out attrValue);

            if (VerboseLevel > 0)
            {
                DebugPrint(String.Format("{0}) returned {1}\n", attrValue,
                    rv.ToString()));
            }

            return rv;
        }

        /// <summary>
        /// Call VISA viGetAttribute.  Retrieves the state of an attribute.  
        /// NOTE:  Attribute data passed as 'out' parameter, which requires the caller to know proper data type
        /// </summary>
        /// <param name="vi">Unique logical identifier</param>
        /// <param name="attrName">Resource attribute for which the state query is made</param>
        /// <param name="attrValue">The state of the queried attribute for a specified resource.</param>
        /// <returns>error value</returns>
        public override int ViGetAttribute(int vi, int attrName, out int attrValue)
        {
            int rv;
            string __displayName = "ViGetAttribute";

            if (VerboseLevel > 0)
            {
                DebugPrint(String.Format("{0}({1},{2},", __displayName, vi,
                    attrName));
            }

            rv = IoConfiguration.Visa.viGetAttribute(vi, attrName, out attrValue);

            if (VerboseLevel > 0)
            {
                DebugPrint(String.Format("{0}) returned {1}\n", attrValue,
                    rv.ToString()));
            }

            return rv;
        }

        /// <summary>
        /// Call VISA..viGetAttribute(Use when accessing VI_ATTR_DESC, VI_ATTR_MANF_NAME, VI_ATTR_MODEL_NAME, 
        /// VI_ATTR_NSLOT, ViStatusDesc)
        /// Retrieves the state of an attribute.  NOTE:  Attribute data passed as 'out' parameter, which requires the caller to know proper data type
        /// </summary>
        /// <param name="vi">Unique logical identifier</param>
        /// <param name="attrName">Resource attribute for which the state query is made</param>
        /// <param name="attrValue">The state of the queried attribute for a specified resource.</param>
        /// <returns>error value</returns>
        public override int ViGetAttribute(int vi, int attrName, ref StringBuilder attrValue)
        {
            int rv;
            string __displayName = "ViGetAttribute";

            if (VerboseLevel > 0)
            {
                DebugPrint(String.Format("{0}({1},{2},", __displayName, vi,
                    attrName));
            }

            // attrValue must already hold enough capacity for the string attribute asked for,
            // because the driver writes into the existing builder.
            rv = IoConfiguration.Visa.viGetAttribute(vi, attrName, attrValue);

            if (VerboseLevel > 0)
            {
                DebugPrint(String.Format("{0}) returned {1}\n", attrValue.ToString(),
                    rv.ToString()));
            }

            return rv;
        }

        /// <summary>
        /// Call VISA viSetAttribute.  Sets the state of an attribute.
        /// </summary>
        /// <param name="vi">Unique logical identifier</param>
        /// <param name="attrName">Resource attribute for which the state query is made</param>
        /// <param name="attrValue">The state of the queried attribute for a specified resource.</param>
        /// <returns>error value</returns>
        public override int ViSetAttribute(int vi, int attrName, byte attrValue)
        {
            int rv;
            string __displayName = "ViSetAttribute";

            if (VerboseLevel > 0)
            {
                DebugPrint(String.Format("{0}({1}, {2}, {3})",
                    __displayName, vi, attrName, attrValue));
            }

            rv = IoConfiguration.Visa.viSetAttribute(vi, attrName, attrValue);

            if (VerboseLevel > 0)
            {
                DebugPrint(String.Format(" returned {0}\n", rv.ToString()));
            }

            return rv;
        }

        /// <summary>
        /// Call VISA viSetAttribute.  Sets the state of an attribute.
        /// </summary>
        /// <param name="vi">Unique logical identifier</param>
        /// <param name="attrName">Resource attribute for which the state query is made</param>
        /// <param name="attrValue">The state of the queried attribute for a specified resource.</param>
        /// <returns>error value</returns>
        public override int ViSetAttribute(int vi, int attrName, short attrValue)
        {
            int rv;
            string __displayName = "ViSetAttribute";

            if (VerboseLevel > 0)
            {
                DebugPrint(String.Format("{0}({1}, {2}, {3})",
                    __displayName, vi, attrName, attrValue));
            }

            rv = IoConfiguration.Visa.viSetAttribute(vi, attrName, attrValue);

            if (VerboseLevel > 0)
            {
                DebugPrint(String.Format(" returned {0}\n", rv.ToString()));
            }

            return rv;
        }

        /// <summary>
        /// Call VISA viSetAttribute.  Sets the state of an attribute.
        /// </summary>
        /// <param name="vi">Unique logical identifier</param>
        /// <param name="attrName">Resource attribute for which the state query is made</param>
        /// <param name="attrValue">The state of the queried attribute for a specified resource.</param>
        /// <returns>error value</returns>
        public override int ViSetAttribute(int vi, int attrName, int attrValue)
        {
            int rv;
            string __displayName = "ViSetAttribute";

            if (VerboseLevel > 0)
            {
                DebugPrint(String.Format("{0}({1}, {2}, {3})",
                    __displayName, vi, attrName, attrValue));
            }

            rv = IoConfiguration.Visa.viSetAttribute(vi, attrName, attrValue);

            if (VerboseLevel > 0)
            {
                DebugPrint(String.Format(" returned {0}\n", rv.ToString()));
            }

            return rv;
        }

        /// <summary>
        /// Call VISA viRead.  Reads data from interface depending upon VI_ATTR_TMO_VALUE
        /// </summary>
        /// <param name="vi">Unique logical identifier</param>
        /// <param name="buffer">Represents the location of a byte array.</param>
        /// <param name="count">Number of bytes to be read</param>
        /// <param name="retCount">Number of bytes actually transferred</param>
        /// <returns>error value</returns>
        public override int ViRead(int vi, ref byte[] buffer, int count, out int retCount)
        {
            int rv;
            string __displayName = "viRead";

            if (VerboseLevel > 0)
            {
                DebugPrint(String.Format("{0}({1}, {2}, {3}, ",
                    __displayName, vi, "ref byte [] buffer", count));
            }

            // The buffer is passed by reference so the read data travels back to a remote caller.
            // count should not exceed buffer.Length.
            rv = IoConfiguration.Visa.viRead(vi, buffer, count, out retCount);

            if (VerboseLevel > 0)
            {
                DebugPrint(String.Format("{0}) returned {1}\n", retCount,
                               rv.ToString()));
            }

            return rv;
        }

        /// <summary>
        /// Call VISA viRead.  Reads data from interface depending upon VI_ATTR_TMO_VALUE.
        /// Convenience function that only expects to obtain ascii results.
        /// </summary>
        /// <param name="vi">Unique logical identifier</param>
        /// <param name="asciiResults">Returns the data read as a string.</param>
        /// <param name="maxCount">Maximum number of bytes to be read</param>
        /// <returns>error value</returns>
        public override int ViRead(int vi, out string asciiResults, int maxCount)
        {
            int rv;
            string __displayName = "viRead";

            if (VerboseLevel > 0)
            {
                DebugPrint(String.Format("{0}({1}, ",
                    __displayName, vi));
            }

            // Unlike the byte overload, this passes no caller buffer. maxCount sets the upper
            // limit on the bytes read into the returned string.
            rv = IoConfiguration.Visa.viRead(vi, out asciiResults, maxCount);

            if (VerboseLevel > 0)
            {
                DebugPrint(String.Format("{0}, {1}) returned {2}\n", asciiResults, maxCount,
                               rv.ToString()));
            }

            return rv;
        }

        /// <summary>
        /// Call VISA viWrite.  Writes data to the device or interface.
        /// </summary>
        /// <param name="vi">Unique logical identifier</param>
        /// <param name="buffer">Represents the location of a byte array.</param>
        /// <param name="count">Number of bytes to be written</param>
        /// <param name="retCount">Number of bytes actually transferred</param>
        /// <returns>error value</returns>
        public override int ViWrite(int vi, byte[] buffer, int count, out int retCount)
        {
            int rv;
            string __displayName = "viWrite";

            if (VerboseLevel > 0)
            {
                DebugPrint(String.Format("{0}({1}, {2}, {3}, ",
                    __displayName, vi, "ref byte [] buffer", count));
            }

            rv = IoConfiguration.Visa.viWrite(vi, buffer, count, out retCount);

            if (VerboseLevel > 0)
            {
                DebugPrint(String.Format("{0}) returned {1}\n", retCount,
                               rv.ToString()));
            }

            return rv;
        }

        /// <summary>
        /// Call VISA viPrintf.  Converts, formats, and sends the data for
        /// output on the device as specified by 'viWrite'.
        /// </summary>
        /// <param name="vi">Unique logical identifier</param>
        /// <param name="writeFmt">format specification</param>
        /// <returns>error value</returns>
        public override int ViPrintf(int vi, string writeFmt)
        {
            int rv;
            string __displayName = "viPrintf";

            if (VerboseLevel > 0)
            {
                DebugPrint(String.Format("{0}({1}, {2})", __displayName,
                    vi, writeFmt));
            }

            // writeFmt goes to the driver as a format string. Any format specifiers inside it are
            // interpreted by viPrintf with no arguments to satisfy them.
            rv = IoConfiguration.Visa.viPrintf(vi, writeFmt);

            if (VerboseLevel > 0)
            {
                DebugPrint(String.Format(" returned {0}\n", rv.ToString()));
            }

            return rv;
        }

        /// <summary>
        /// Call VISA viStatusDesc.  Returns a user-readable description of 'stat' error status value.
        /// </summary>
        /// <param name="vi">Unique logical identifier.  Shouldn't matter since this function doesn't access the VISA session even though it is passed.</param>
        /// <param name="status">Status code to be interpreted.</param>
        /// <param name='desc'>Returns a user-readable string describing the status code.</param>
        /// <returns>error value</returns>
        public override int ViStatusDesc(int vi, int status, ref StringBuilder desc)
        {
            int rv;
            string __displayName = "ViStatusDesc";

            if (VerboseLevel > 0)
            {
                DebugPrint(String.Format("{0}({1},{2},", __displayName, vi,
                    status));
            }

            // desc receives the text for status. The vi argument is passed along but is not needed
            // for the lookup.
            rv = IoConfiguration.Visa.viStatusDesc(vi, status, desc);

            if (VerboseLevel > 0)
            {
                DebugPrint(String.Format("{0}) returned {1}\n", desc.ToString(),
                    rv.ToString()));
            }

            return rv;
        }



        /// <summary>
        /// Call Agilent VISA viOpenDefaultRM.
        /// </summary>
        /// <param name="session">Returns session reference to Default Resource Manager</param>
        /// <returns>error value</returns>
        public override int AgViOpenDefaultRM(out int session)
        {
            int rv;
            string __displayName = "ViOpenDefaultRM";

            if (VerboseLevel > 0)
            {
                DebugPrint(String.Format("{0}(", __displayName));
            }

            // The AgVisa wrappers reuse the plain VISA display names, so trace lines from the two
            // libraries look alike.
            rv = global::AgVisa.viOpenDefaultRM(out session);

            if (VerboseLevel > 0)
            {
                DebugPrint(String.Format("{0}) returned {1}\n",
                               session, rv.ToString()));
            }

            return rv;
        }

        /// <summary>
        /// Call Agilent VISA viOpen.
        /// </summary>
        /// <param name="sesn">Resource Manager session (should always be a session returned from viOpenDefaultRM)</param>
        /// <param name="viDesc">Unique symbolic name of a resource</param>
        /// <param name="mode">VI_NULL for DRM default</param>
        /// <param name="timeout">time, in milliseconds, to wait for resource to be opened</param>
        /// <param name="vi">Unique logical identifier, reference to a resource</param>
        /// <returns>error value</returns>
        public override int AgViOpen(int sesn, string viDesc, int mode, int
            timeout, out int vi)
        {
            int rv;
            string __displayName = "ViOpen";

            if (VerboseLevel > 0)
            {
                DebugPrint(String.Format("{0}({1},{2},{3},", __displayName, sesn,
                    viDesc, mode, timeout));
            }

            rv = global::AgVisa.viOpen(sesn, viDesc, mode, timeout, out vi);

            if (VerboseLevel > 0)
            {
                DebugPrint(String.Format("{0}) returned {1}\n", vi,
                    rv.ToString()));
            }

            return rv;
        }

        /// <summary>
        /// Call Agilent VISA viClose.  Closes the VISA session specified by vi.  This session can be a Resource session, 
        /// Event context, or Find List.
        /// </summary>
        /// <param name="vi">Unique logical identifier to be closed.</param>
        /// <returns>error value</returns>
        public override int AgViClose(int vi)
        {
            int rv;
            string __displayName = "ViClose";

            if (VerboseLevel > 0)
            {
                DebugPrint(String.Format("{0}({1})", __displayName, vi));
            }

            rv = global::AgVisa.viClose(vi);

            if (VerboseLevel > 0)
            {
                DebugPrint(String.Format(" returned {0}\n", rv.ToString()));
            }

            return rv;
        }

        /// <summary>
        /// Call Agilent VISA viFindRsrc.  Query a VISA system to locate resources.
        /// </summary>
        /// <param name="sesn">Resource Manager session (should always be the Default Resource Manager).</param>
        /// <param name="expr">is a regular expression followed by an optional logical expression operator(&& or||) and additional expressions as needed.</param>
        /// <param name="vi">Returns a handle identifying this search session to be used in calls to any of the find list operations (viFindNext, viClose).</param>
        /// <param name="retCount">Number of matches</param>
        /// <param name="desc">Returns a string identifying the VISA resource</param>
        /// <returns>error value</returns>
        public override int AgViFindRsrc(int sesn, string expr, out int vi, out
            int retCount, ref StringBuilder desc)
        {
            int rv;
            string __displayName = "ViFindRsrc";

            if (VerboseLevel > 0)
            {
                DebugPrint(String.Format("{0}({1},{2},", __displayName, sesn,
                    expr));
            }

            rv = global::AgVisa.viFindRsrc(sesn, expr, out vi, out retCount, desc);

            if (VerboseLevel > 0)
            {
                DebugPrint(String.Format("{0},{1},{2}) returned {3}\n",
                               vi, retCount, desc.ToString(), rv.ToString()));
            }

            return rv;
        }

        /// <summary>
        /// Call Agilent VISA viFindNext.  Returns the next resource from the list of resources found in a previous call to
        /// viFindRsrc.
        /// </summary>
        /// <param name="vi">Find list session returned 
        /// from viFindRsrc describes a VISA system to be searched..</param>
        /// <param name="desc">Returns a string identifying the VISA resource</param>
        /// <returns>error value</returns>
        public override int AgViFindNext(int vi, ref StringBuilder desc)
        {
            int rv;
            string __displayName = "ViFindNext";

            if (VerboseLevel > 0)
            {
                DebugPrint(String.Format("{0}({1},", __displayName, vi));
            }

            rv = global::AgVisa.viFindNext(vi, desc);

            if (VerboseLevel > 0)
            {
                DebugPrint(String.Format("{0}) returned {1}\n", desc.ToString(),
                    rv.ToString()));
            }

            return rv;
        }

        /// <summary>
        /// Call Agilent VISA viParseRsrcEx.  Parses a resource string passed to the ViOpen function and returns information
        /// about every component of parsed resource.  
        /// This function is only required in the instance that the same symbolic resource name may apply to different resource names for different 
        /// VISA implementations.  Only Agilent implements this function.
        /// </summary>
        /// <param name="sesn">Resource Manager session (should always be the Default Resource Manager).</param>
        /// <param name="desc">String that uniquely identifies the resource to parse.</param>
        /// <param name="intfType">Returns interface type of resource.</param>
        /// <param name="intfNum">Returns board number of resource.</param>
        /// <param name="rsrcClass">Returns resource class (for example, "INSTR").</param>
        /// <param name="expandedUnaliasedName">Returns expanded version of the resource_name.</param>
        /// <param name="aliasIfExists">Returns expanded version of the resource_name.</param>
        /// <returns>error value</returns>
        public override int AgViParseRsrcEx(int sesn, string desc, ref short intfType,
            ref short intfNum, ref StringBuilder rsrcClass, ref StringBuilder
            expandedUnaliasedName, ref StringBuilder aliasIfExists)
        {
            int rv;
            string __displayName = "viParseRsrcEx";

            if (VerboseLevel > 0)
            {
                DebugPrint(String.Format("{0}({1},{2},", __displayName, sesn, desc));
            }

            rv = global::AgVisa.viParseRsrcEx(sesn, desc, ref intfType, ref intfNum,
                rsrcClass, expandedUnaliasedName, aliasIfExists);

            if (VerboseLevel > 0)
            {
                DebugPrint(String.Format("{0},{1},{2},{3},{4}) returned {5}\n",
                               intfType, intfNum, rsrcClass, expandedUnaliasedName,
                                             aliasIfExists, rv));
            }

            return rv;
        }

        /// <summary>
        /// Call Agilent VISA viGetAttribute.  Retrieves the state of an attribute.  
        /// NOTE:  Attribute data passed as 'out' parameter, which requires the caller to know proper data type
        /// </summary>
        /// <param name="vi">Unique logical identifier</param>
        /// <param name="attrName">Resource attribute for which the state query is made</param>
        /// <param name="attrValue">The state of the queried attribute for a specified resource.</param>
        /// <returns>error value</returns>
        public override int AgViGetAttribute(int vi, int attrName, out byte attrValue)
        {
            int rv;
            string __displayName = "ViGetAttribute";

            if (VerboseLevel > 0)
            {
                DebugPrint(String.Format("{0}({1},{2},", __displayName, vi,
                    attrName));
            }

            rv = global::AgVisa.viGetAttribute(vi, attrName, out attrValue);

            if (VerboseLevel > 0)
            {
                DebugPrint(String.Format("{0}) returned {1}\n", attrValue,
                    rv.ToString()));
            }

            return rv;
        }

        /// <summary>
        /// Call Agilent VISA viGetAttribute.  Retrieves the state of an attribute.  
        /// NOTE:  Attribute data passed as 'out' parameter, which requires the caller to know proper data type
        /// </summary>
        /// <param name="vi">Unique logical identifier</param>
        /// <param name="attrName">Resource attribute for which the state query is made</param>
        /// <param name="attrValue">The state of the queried attribute for a specified resource.</param>
        /// <returns>error value</returns>
        public override int AgViGetAttribute(int vi, int attrName, out short
            attrValue)
        {
            int rv;
            string __displayName = "ViGetAttribute";

            if (VerboseLevel > 0)
            {
                DebugPrint(String.Format("{0}({1},{2},", __displayName, vi,
                    attrName));
            }

            rv = global::AgVisa.viGetAttribute(vi, attrName, out attrValue);

            if (VerboseLevel > 0)
            {
                DebugPrint(String.Format("{0}) returned {1}\n", attrValue,
                    rv.ToString()));
            }

            return rv;
        }

        /// <summary>
        /// Call Agilent VISA viGetAttribute.  Retrieves the state of an attribute.  
        /// NOTE:  Attribute data passed as 'out' parameter, which requires the caller to know proper data type
        /// </summary>
        /// <param name="vi">Unique logical identifier</param>
        /// <param name="attrName">Resource attribute for which the state query is made</param>
        /// <param name="attrValue">The state of the queried attribute for a specified resource.</param>
        /// <returns>error value</returns>
        public override int AgViGetAttribute(int vi, int attrName, out int
            attrValue)
        {
            int rv;
            string __displayName = "ViGetAttribute";

            if (VerboseLevel > 0)
            {
                DebugPrint(String.Format("{0}({1},{2},", __displayName, vi,
                    attrName));
            }

            rv = global::AgVisa.viGetAttribute(vi, attrName, out attrValue);

            if (VerboseLevel > 0)
            {
                DebugPrint(String.Format("{0}) returned {1}\n", attrValue,
                    rv.ToString()));
            }

            return rv;
        }

        /// <summary>
        /// Call Agilent VISA..viGetAttribute(Use when accessing VI_ATTR_DESC, VI_ATTR_MANF_NAME, VI_ATTR_MODEL_NAME, 
        /// VI_ATTR_NSLOT, ViStatusDesc)
        /// Retrieves the state of an attribute.  NOTE:  Attribute data passed as 'out' parameter, which requires the caller to know proper data type
        /// </summary>
        /// <param name="vi">Unique logical identifier</param>
        /// <param name="attrName">Resource attribute for which the state query is made</param>
        /// <param name="attrValue">The state of the queried attribute for a specified resource.</param>
        /// <returns>error value</returns>
        public override int AgViGetAttribute(int vi, int attrName, ref StringBuilder
            attrValue)
        {
            int rv;
            string __displayName = "ViGetAttribute";

            if (VerboseLevel > 0)
            {
                DebugPrint(String.Format("{0}({1},{2},", __displayName, vi,
                    attrName));
            }

            rv = global::AgVisa.viGetAttribute(vi, attrName, attrValue);

            if (VerboseLevel > 0)
            {
                DebugPrint(String.Format("{0}) returned {1}\n", attrValue.ToString(),
                    rv.ToString()));
            }

            return rv;
        }

        /// <summary>
        /// Call Agilent VISA viSetAttribute.  Sets the state of an attribute.
        /// </summary>
        /// <param name="vi">Unique logical identifier</param>
        /// <param name="attrName">Resource attribute for which the state query is made</param>
        /// <param name="attrValue">The new state of the queried attribute for a specified resource.</param>
        /// <returns>error value</returns>
        public override int AgViSetAttribute(int vi, int attrName, byte attrValue)
        {
            int rv;
            string __displayName = "ViSetAttribute";

            if (VerboseLevel > 0)
            {
                DebugPrint(String.Format("{0}({1}, {2}, {3})",
                    __displayName, vi, attrName, attrValue));
            }

            rv = global::AgVisa.viSetAttribute(vi, attrName, attrValue);

            if (VerboseLevel > 0)
            {
                DebugPrint(String.Format(" returned {0}\n", rv.ToString()));
            }

            return rv;
        }

        /// <summary>
        /// Call Agilent VISA viSetAttribute.  Sets the state of an attribute.
        /// </summary>
        /// <param name="vi">Unique logical identifier</param>
        /// <param name="attrName">Resource attribute for which the state query is made</param>
        /// <param name="attrValue">The new state of the queried attribute for a specified resource.</param>
        /// <returns>error value</returns>
        public override int AgViSetAttribute(int vi, int attrName, short attrValue)
        {
            int rv;
            string __displayName = "ViSetAttribute";

            if (VerboseLevel > 0)
            {
                DebugPrint(String.Format("{0}({1}, {2}, {3})",
                    __displayName, vi, attrName, attrValue));
            }

            rv = global::AgVisa.viSetAttribute(vi, attrName, attrValue);

            if (VerboseLevel > 0)
            {
                DebugPrint(String.Format(" returned {0}\n", rv.ToString()));
            }

            return rv;
        }

        /// <summary>
        /// Call Agilent VISA viSetAttribute.  Sets the state of an attribute.
        /// </summary>
        /// <param name="vi">Unique logical identifier</param>
        /// <param name="attrName">Resource attribute for which the state query is made</param>
        /// <param name="attrValue">The new state of the queried attribute for a specified resource.</param>
        /// <returns>error value</returns>
        public override int AgViSetAttribute(int vi, int attrName, int attrValue)
        {
            int rv;
            string __displayName = "ViSetAttribute";

            if (VerboseLevel > 0)
            {
                DebugPrint(String.Format("{0}({1}, {2}, {3})",
                    __displayName, vi, attrName, attrValue));
            }

            rv = global::AgVisa.viSetAttribute(vi, attrName, attrValue);

            if (VerboseLevel > 0)
            {
                DebugPrint(String.Format(" returned {0}\n", rv.ToString()));
            }

            return rv;
        }

        /// <summary>
        /// Call Agilent VISA viRead.  Reads data from interface depending upon VI_ATTR_TMO_VALUE
        /// </summary>
        /// <param name="vi">Unique logical identifier</param>
        /// <param name="buffer">Represents the location of a byte array.</param>
        /// <param name="count">Number of bytes to be read</param>
        /// <param name="retCount">Number of bytes actually transferred</param>
        /// <returns>error value</returns>
        public override int AgViRead(int vi, ref byte[] buffer, int count, out int
            retCount)
        {
            int rv;
            string __displayName = "viRead";

            if (VerboseLevel > 0)
            {
                DebugPrint(String.Format("{0}({1}, {2}, {3}, ",
                    __displayName, vi, "ref byte [] buffer", count));
            }

            rv = global::AgVisa.viRead(vi, buffer, count, out retCount);

            if (VerboseLevel > 0)
            {
                DebugPrint(String.Format("{0}) returned {1}\n", retCount,
                               rv.ToString()));
            }

            return rv;
        }

        /// <summary>
        /// Call Agilent VISA viRead.  Reads data from interface depending upon VI_ATTR_TMO_VALUE.
        /// Convenience function that only expects to obtain ascii results.
        /// </summary>
        /// <param name="vi">Unique logical identifier</param>
        /// <param name="asciiResults">Returns the data read as a string.</param>
        /// <param name="maxCount">Maximum number of bytes to be read</param>
        /// <returns>error value</returns>
        public override int AgViRead(int vi, out string asciiResults, int maxCount)
        {
            int rv;
            string __displayName = "AgViRead";

            if (VerboseLevel > 0)
            {
                DebugPrint(String.Format("{0}({1}, ",
                    __displayName, vi));
            }

            rv = global::AgVisa.viRead(vi, out asciiResults, maxCount);

            if (VerboseLevel > 0)
            {
                DebugPrint(String.Format("{0}, {1}) returned {2}\n", asciiResults, maxCount,
                               rv.ToString()));
            }

            return rv;
        }

        /// <summary>
        /// Call Agilent VISA viWrite.  Writes data to the device or interface.
        /// </summary>
        /// <param name="vi">Unique logical identifier</param>
        /// <param name="buffer">Represents the location of a byte array.</param>
        /// <param name="count">Number of bytes to be written</param>
        /// <param name="retCount">Number of bytes actually transferred</param>
        /// <returns>error value</returns>
        public override int AgViWrite(int vi, byte[] buffer, int count, out int retCount)
        {
            int rv;
            string __displayName = "viWrite";

            if (VerboseLevel > 0)
            {
                DebugPrint(String.Format("{0}({1}, {2}, {3}, ",
                    __displayName, vi, "ref byte [] buffer", count));
            }

            rv = global::AgVisa.viWrite(vi, buffer, count, out retCount);

            if (VerboseLevel > 0)
            {
                DebugPrint(String.Format("{0}) returned {1}\n", retCount,
                               rv.ToString()));
            }

            return rv;
        }

        /// <summary>
        /// Call Agilent VISA viPrintf.  Converts, formats, and sends the data for
        /// output on the device as specified by 'viWrite'.
        /// </summary>
        /// <param name="vi">Unique logical identifier</param>
        /// <param name="writeFmt">format specification</param>
        /// <returns>error value</returns>
        public override int AgViPrintf(int vi, string writeFmt)
        {
            int rv;
            string __displayName = "viPrintf";

            if (VerboseLevel > 0)
            {
                DebugPrint(String.Format("{0}({1}, {2})", __displayName,
                    vi, writeFmt));
            }

            rv = global::AgVisa.viPrintf(vi, writeFmt);

            if (VerboseLevel > 0)
            {
                DebugPrint(String.Format(" returned {0}\n", rv.ToString()));
            }

            return rv;
        }

        /// <summary>
        /// Call Agilent VISA viStatusDesc.  Returns a user-readable description of 'stat' error status value.
        /// </summary>
        /// <param name="vi">Unique logical identifier.  Shouldn't matter since this function doesn't access the VISA session even though it is passed.</param>
        /// <param name="status">Status code to be interpreted.</param>
        /// <param name='desc'>Returns a user-readable string describing the status code.</param>
        /// <returns>error value</returns>
        public override int AgViStatusDesc(int vi, int status, ref StringBuilder desc)
        {
            int rv;
            string __displayName = "ViStatusDesc";

            if (VerboseLevel > 0)
            {
                DebugPrint(String.Format("{0}({1},{2},", __displayName, vi,
                    status));
            }

            rv = global::AgVisa.viStatusDesc(vi, status, desc);

            if (VerboseLevel > 0)
            {
                DebugPrint(String.Format("{0}) returned {1}\n", desc.ToString(),
                    rv.ToString()));
            }

            return rv;
        }

        #endregion // VISA function implementations
        #region VISA Conflict Manager functions

        /// <summary>
        /// Call to initialize the Conflict Manager VISA Resource Table.  This function should be called at the beginning
        /// of a maintenance utility application or at the beginning of an application that uses the Conflict Manager.
        /// </summary>
        /// <returns>error value</returns>
        public override int VISACM_Initialize()
        {
            int rv;
            string __displayName = "VISACM_Initialize";

            if (VerboseLevel > 0)
            {
                DebugPrint(String.Format("{0}(", __displayName));
            }

            // The Conflict Manager section forwards each call unchanged to VisaConflictMgr.
            // Initialize is expected before the other table calls, and Close at the end.
            rv = VisaConflictMgr.VISACM_Initialize();

            if (VerboseLevel > 0)
            {
                DebugPrint(String.Format(") returned {0}\n",
                               rv.ToString()));
            }

            return rv;
        }

        /// <summary>
        /// Call to close the Conflict Manager VISA Resource Table.  This function should be called at the end of a 
        /// maintenance utility application, or at the end of an application that uses the Conflict Manager
        /// </summary>
        /// <returns>error value</returns>
        public override int VISACM_Close()
        {
            int rv;
            string __displayName = "VISACM_Close";

            if (VerboseLevel > 0)
            {
                DebugPrint(String.Format("{0}(", __displayName));
            }

            rv = VisaConflictMgr.VISACM_Close();

            if (VerboseLevel > 0)
            {
                DebugPrint(String.Format(") returned {0}\n",
                               rv.ToString()));
            }

            return rv;
        }

        /// <summary>
        /// Set editable-conflicts-only mode.
        /// </summary>
        /// <param name="storeConflicts">Set to non-zero to store only editable conflicts.</param>
        /// <returns>error value</returns>
        public override int VISACM_SetStoreConflictsOnly(short storeConflicts)
        {
            int rv;
            string __displayName = "VISACM_SetStoreConflictsOnly";

            if (VerboseLevel > 0)
            {
                DebugPrint(String.Format("{0}({1}", __displayName,
                    storeConflicts));
            }

            rv = VisaConflictMgr.VISACM_SetStoreConflictsOnly(storeConflicts);

            if (VerboseLevel > 0)
            {
                DebugPrint(String.Format(") returned {0}\n",
                               rv.ToString()));
            }

            return rv;
        }

        /// <summary>
        /// Get editable-conflicts-only mode.
        /// </summary>
        /// <param name="conflictSetting">Returns the current conflict setting.</param>
        /// <returns>error value</returns>
        public override int VISACM_GetStoreConflictsOnly(out short conflictSetting)
        {
            int rv;
            string __displayName = "VISACM_GetStoreConflictsOnly";

            if (VerboseLevel > 0)
            {
                DebugPrint(String.Format("{0}(", __displayName));
            }

            rv = VisaConflictMgr.VISACM_GetStoreConflictsOnly(out conflictSetting);

            if (VerboseLevel > 0)
            {
                DebugPrint(String.Format("{0}) returned {1}\n",
                               conflictSetting, rv.ToString()));
            }

            return rv;
        }

        /// <summary>
        /// Returns the Conflict Manager VISA resource table file path and name.
        /// </summary>
        /// <param name="filename">Returns the file path.</param>
        /// <returns>return value</returns>
        public override int VISACM_GetConflictTableFilename(ref StringBuilder filename)
        {
            int rv;
            string __displayName = "VISACM_GetConflictTableFilename";

            if (VerboseLevel > 0)
            {
                DebugPrint(String.Format("{0}(", __displayName));
            }

            rv = VisaConflictMgr.VISACM_GetConflictTableFilename(filename);

            if (VerboseLevel > 0)
            {
                DebugPrint(String.Format("{0}) returned {1}\n",
                               filename, rv.ToString()));
            }

            return rv;
        }

        /// <summary>
        /// Returns the current number of unique resources in the Conflict Manager resource table.
        /// </summary>
        /// <param name="numberRsrcs">Number of resources in the table.</param>
        /// <returns>return value</returns>
        public override int VISACM_GetResourceCount(out int numberRsrcs)
        {
            int rv;
            string __displayName = "VISACM_GetResourceCount";

            if (VerboseLevel > 0)
            {
                DebugPrint(String.Format("{0}(", __displayName));
            }

            rv = VisaConflictMgr.VISACM_GetResourceCount(out numberRsrcs);

            if (VerboseLevel > 0)
            {
                DebugPrint(String.Format("{0}) returned {1}\n",
                               numberRsrcs, rv.ToString()));
            }

            return rv;
        }

        /// <summary>
        /// Clear the resource manager handlers associated with all resources in the Conflict Manager resource table.
        /// </summary>
        /// <returns>return value</returns>
        public override int VISACM_ClearResourceHandlersFromTable()
        {
            int rv;
            string __displayName = "VISACM_ClearResourceHandlersFromTable";

            if (VerboseLevel > 0)
            {
                DebugPrint(String.Format("{0}(", __displayName));
            }

            rv = VisaConflictMgr.VISACM_ClearResourceHandlersFromTable();

            if (VerboseLevel > 0)
            {
                DebugPrint(String.Format(") returned {0}\n",
                               rv.ToString()));
            }

            return rv;
        }

        /// <summary>
        /// Create an entry for a resource manager handler.
        /// </summary>
        /// <param name="interfaceType">Conflict Manager interface type constant</param>
        /// <param name="interfaceNumber">Interface number</param>
        /// <param name="sessionType">SessionType (such as "INSTR")</param>
        /// <param name="guid_SRM">Resource manager globally unique ID ('handler ID')</param>
        /// <param name="conflictHandlerType">Conflict Manager resource manager handler priority constant</param>
        /// <param name="comments">Comments</param>
        /// <returns>return value</returns>
        public override int VISACM_CreateHandler(short interfaceType, short
            interfaceNumber, string sessionType, string guid_SRM, short conflictHandlerType,
            string comments)
        {
            int rv;
            string __displayName = "VISACM_CreateHandler";

            if (VerboseLevel > 0)
            {
                DebugPrint(String.Format("{0}({1},{2},{3},{4},{5},{6}",
                    __displayName, interfaceType, interfaceNumber, sessionType,
                    guid_SRM, conflictHandlerType, comments));
            }

            rv = VisaConflictMgr.VISACM_CreateHandler(interfaceType, interfaceNumber,
                     sessionType, guid_SRM, conflictHandlerType, comments);

            if (VerboseLevel > 0)
            {
                DebugPrint(String.Format(") returned {0}\n",
                               rv.ToString()));
            }

            return rv;
        }

        /// <summary>
        /// Delete the specified resource manager handler from the Conflict Manager resource table.
        /// </summary>
        /// <param name="interfaceType">The Conflict Manager interface type constant for the handler's
        /// resource</param>
        /// <param name="interfaceNumber">The number of the resource's interface</param>
        /// <param name="sessionType">THe resource's session type (such as 'INSTR')</param>
        /// <param name="guid_SRM">The resource manager's globally unique ID ('handler ID')</param>
        /// <returns>return value</returns>
        public override int VISACM_DeleteHandler(short interfaceType, short
            interfaceNumber, string sessionType, string guid_SRM)
        {
            int rv;
            string __displayName = "VISACM_DeleteHandler";

            if (VerboseLevel > 0)
            {
                DebugPrint(String.Format("{0}({1},{2},{3},{4}",
                    __displayName, interfaceType, interfaceNumber, sessionType,
                    guid_SRM));
            }

            rv = VisaConflictMgr.VISACM_DeleteHandler(interfaceType,
                interfaceNumber, sessionType, guid_SRM);

            if (VerboseLevel > 0)
            {
                DebugPrint(String.Format(") returned {0}\n",
                               rv.ToString()));
            }

            return rv;
        }

        /// <summary>
        /// Delete any resource manager handlers having the specified 'handler ID' from
        /// the Conflict Manager resource table.
        /// </summary>
        /// <param name="guid_SRM">The resource manager's globally unique ID ('handler ID')</param>
        /// <returns>return value</returns>
        public override int VISACM_DeleteHandlerByGUID(string guid_SRM)
        {
            int rv;
            string __displayName = "VISACM_DeleteHandlerByGUID";

            if (VerboseLevel > 0)
            {
                DebugPrint(String.Format("{0}({1}", __displayName,
                    guid_SRM));
            }

            rv = VisaConflictMgr.VISACM_DeleteHandlerByGUID(guid_SRM);

            if (VerboseLevel > 0)
            {
                DebugPrint(String.Format(") returned {0}\n",
                               rv.ToString()));
            }

            return rv;
        }

        /// <summary>
        /// Delete a resource from the Conflict Manager resource table.
        /// </summary>
        /// <param name="resourceIndex">Index of the resource to delete.</param>
        /// <returns>return value</returns>
        public override int VISACM_DeleteResourceByIndex(int resourceIndex)
        {
            int rv;
            string __displayName = "VISACM_DeleteResourceByIndex";

            if (VerboseLevel > 0)
            {
                DebugPrint(String.Format("{0}({1}", __displayName,
                    resourceIndex));
            }

            rv = VisaConflictMgr.VISACM_DeleteResourceByIndex(resourceIndex);

            if (VerboseLevel > 0)
            {
                DebugPrint(String.Format(") returned {0}\n",
                               rv.ToString()));
            }

            return rv;
        }

        /// <summary>
        /// Find the resource manager handler corresponding to the existing selection.
        /// </summary>
        /// <param name="interfaceType">Interface type constant</param>
        /// <param name="interfaceNumber">Interface number</param>
        /// <param name="sessionType">Session type string</param>
        /// <param name="guid_SRM">Returns the globally unique ID of the resource manager driving
        ///  the resource.</param>
        /// <param name="conflictHandlerType">Conflict Manager resource manager handler priority constant</param>
        /// <returns>return value</returns>
        public override int VISACM_FindChosenHandler(short interfaceType,
            short interfaceNumber, string sessionType, StringBuilder guid_SRM,
            out short conflictHandlerType)
        {
            int rv;
            string __displayName = "VISACM_FindChosenHandler";

            if (VerboseLevel > 0)
            {
                DebugPrint(String.Format("{0}({1},{2},{3},{4},",
                    __displayName, interfaceType, interfaceNumber, sessionType,
                    guid_SRM));
            }

            // guid_SRM is an output filled by the driver. The first trace line prints its contents
            // from before the call.
            rv = VisaConflictMgr.VISACM_FindChosenHandler(interfaceType,
                interfaceNumber, sessionType, guid_SRM, out conflictHandlerType);

            if (VerboseLevel > 0)
            {
                DebugPrint(String.Format("{0}) returned {1}\n",
                               conflictHandlerType, rv.ToString()));
            }

            return rv;
        }

        /// <summary>
        /// Get information about a resource in the Conflict Manager resource table.
        /// </summary>
        /// <param name="resourceIndex">Resource to be queried</param>
        /// <param name="interfaceType">Returns the Conflict Manager interface type constant for the resource</param>
        /// <param name="interfaceNumber">Returns the interface number for the resource</param>
        /// <param name="sessionType">Returns the session type for the resource</param>
        /// <param name="numHandlers">Returns the number of resource manager handlers for this resource</param>
        /// <returns>return value</returns>
        public override int VISACM_QueryResource(int resourceIndex, out
            short interfaceType, out short interfaceNumber, ref StringBuilder
            sessionType, out short numHandlers)
        {
            int rv;
            string __displayName = "VISACM_QueryResource";

            if (VerboseLevel > 0)
            {
                DebugPrint(String.Format("{0}({1},",
                    __displayName, resourceIndex));
            }

            rv = VisaConflictMgr.VISACM_QueryResource(resourceIndex, out interfaceType,
                out interfaceNumber, sessionType, out numHandlers);

            if (VerboseLevel > 0)
            {
                DebugPrint(String.Format("{0},{1},{2},{3}) returned {4}\n",
                               interfaceType, interfaceNumber, sessionType, numHandlers,
                               rv.ToString()));
            }

            return rv;
        }

        /// <summary>
        /// Get the resource manager handler associated with the specified resource index and
        /// handler index.
        /// </summary>
        /// <param name="resourceIndex">Number of the resource whose handler is to be queried</param>
        /// <param name="handlerIndex">Number of the handler entry to be queried</param>
        /// <param name="guid_SRM">Returns the GUID of the handler entry</param>
        /// <param name="conflictHandlerType">conflict handler priority</param>
        /// <param name="comments">comments</param>
        /// <returns>return value</returns>
        public override int VISACM_QueryResourceHandler(int resourceIndex, int
            handlerIndex, ref StringBuilder guid_SRM, out short conflictHandlerType,
            ref StringBuilder comments)
        {
            int rv;
            string __displayName = "VISACM_QueryResourceHandler";

            if (VerboseLevel > 0)
            {
                DebugPrint(String.Format("{0}({1},{2},",
                    __displayName, resourceIndex, handlerIndex));
            }

            rv = VisaConflictMgr.VISACM_QueryResourceHandler(resourceIndex, handlerIndex,
                guid_SRM, out conflictHandlerType, comments);

            if (VerboseLevel > 0)
            {
                DebugPrint(String.Format("{0},{1},{2}) returned {3}\n",
                               guid_SRM, conflictHandlerType, comments,
                               rv.ToString()));
            }

            return rv;
        }

        /// <summary>
        /// Get the globally unique ID ('handler ID', 'CLSID') of the VISA vendor ('resource
        /// manager') that the user prefers to have select resources.
        /// </summary>
        /// <param name="guid_SRM">Returns the resource manager globally unique ID ('handler ID')</param>
        /// <returns>return value</returns>
        public override int VISACM_GetVisaPreferred(ref StringBuilder guid_SRM)
        {
            int rv;
            string __displayName = "VISACM_GetVisaPreferred";

            if (VerboseLevel > 0)
            {
                DebugPrint(String.Format("{0}(", __displayName));
            }

            rv = VisaConflictMgr.VISACM_GetVisaPreferred(guid_SRM);

            if (VerboseLevel > 0)
            {
                DebugPrint(String.Format("{0}) returned {1}\n",
                               guid_SRM, rv.ToString()));
            }

            return rv;
        }

        /// <summary>
        /// Set the globally unique ID ('handler ID', 'CLSID') of the VISA vendor ('resource
        /// manager') that the user prefers to have select resources.
        /// </summary>
        /// <param name="guid_SRM">User's desired resource manager globally unique ID ('handler ID')</param>
        /// <returns>return value</returns>
        public override int VISACM_SetVisaPreferred(string guid_SRM)
        {
            int rv;
            string __displayName = "VISACM_SetVisaPreferred";

            if (VerboseLevel > 0)
            {
                DebugPrint(String.Format("{0}({1}",
                               __displayName, guid_SRM));
            }

            rv = VisaConflictMgr.VISACM_SetVisaPreferred(guid_SRM);

            if (VerboseLevel > 0)
            {
                DebugPrint(String.Format(") returned {0}\n",
                               rv.ToString()));
            }

            return rv;
        }

        /// <summary>
        /// Get the current number of VISA vendors installed.
        /// </summary>
        /// <param name="numberOfVisas">Number of vendors installed.</param>
        /// <returns>return value</returns>
        public override int VISACM_GetInstalledVisaCount(out int numberOfVisas)
        {
            int rv;
            string __displayName = "VISACM_GetInstalledVisaCount";

            if (VerboseLevel > 0)
            {
                DebugPrint(String.Format("{0}(",
                    __displayName));
            }

            rv = VisaConflictMgr.VISACM_GetInstalledVisaCount(out numberOfVisas);

            if (VerboseLevel > 0)
            {
                DebugPrint(String.Format("{0}) returned {1}\n",
                               numberOfVisas, rv.ToString()));
            }

            return rv;
        }

        /// <summary>
        /// Get information about an installed VISA vendor.
        /// </summary>
        /// <param name="index">Index of installed VISA</param>
        /// <param name="vendorID">Returns the VISA vendor ID</param>
        /// <param name="guid_SRM">Returns the id associated with the VISA</param>
        /// <param name="visaPathLocation">Returns the path to the VISA</param>
        /// <param name="visaFriendlyName">Returns the 'friendly name' of the VISA</param>
        /// <param name="comments">Returns the comments associated with the VISA</param>
        /// <returns>return value</returns>
        public override int VISACM_GetInstalledVisa(int index, out short vendorID,
            ref StringBuilder guid_SRM, ref StringBuilder visaPathLocation,
            ref StringBuilder visaFriendlyName, ref StringBuilder comments)
        {
            int rv;
            string __displayName = "VISACM_GetInstalledVisa";

            if (VerboseLevel > 0)
            {
                DebugPrint(String.Format("{0}({1},",
                    __displayName, index));
            }

            rv = VisaConflictMgr.VISACM_GetInstalledVisa(index, out vendorID,
                     guid_SRM, visaPathLocation, visaFriendlyName, comments);

            if (VerboseLevel > 0)
            {
                DebugPrint(String.Format("{0},{1},{2},{3},{4}) returned {5}\n",
                               vendorID, guid_SRM, visaPathLocation, visaFriendlyName,
                               comments, rv.ToString()));
            }

            return rv;
        }

        /// <summary>
        /// Returns whether the VISA with the given 'handler ID' is enabled for use.
        /// </summary>
        /// <param name="guid_SRM">VISA ID to query</param>
        /// <param name="enabled">Returns whether the VISA is been enabled for use</param>
        /// <returns>return value</returns>
        public override int VISACM_GetVisaEnabled(string guid_SRM, out short
            enabled)
        {
            int rv;
            string __displayName = "VISACM_GetVisaEnabled";

            if (VerboseLevel > 0)
            {
                DebugPrint(String.Format("{0}({1},",
                    __displayName, guid_SRM));
            }

            rv = VisaConflictMgr.VISACM_GetVisaEnabled(guid_SRM, out enabled);

            if (VerboseLevel > 0)
            {
                DebugPrint(String.Format("{0}) returned {1}\n",
                               enabled, rv.ToString()));
            }

            return rv;
        }

        /// <summary>
        /// Set whether the VISA with the given 'handler ID' is enabled for use.
        /// </summary>
        /// <param name="guid_SRM">VISA ID to set</param>
        /// <param name="enabled">Enable state to set</param>
        /// <returns>return value</returns>
        public override int VISACM_SetVisaEnabled(string guid_SRM, short enabled)
        {
            int rv;
            string __displayName = "VISACM_SetVisaEnabled";

            if (VerboseLevel > 0)
            {
                DebugPrint(String.Format("{0}({1},{2},",
                    __displayName, guid_SRM, enabled));
            }

            rv = VisaConflictMgr.VISACM_SetVisaEnabled(guid_SRM, enabled);

            if (VerboseLevel > 0)
            {
                DebugPrint(String.Format(") returned {0}\n",
                               rv.ToString()));
            }

            return rv;
        }

        /// <summary>
        /// Flush the Conflict Manager resource table to the IVI file.
        /// </summary>
        /// <param name="behavior">menu selection to determine file merge behavior</param>
        /// <param name="fileOnDiskWasNewer">whether the file on disk was newer</param>
        /// <returns>return value</returns>
        public override int VISACM_FlushConflictFile(short behavior, out short
            fileOnDiskWasNewer)
        {
            int rv;
            string __displayName = "VISACM_FlushConflictFile";

            if (VerboseLevel > 0)
            {
                DebugPrint(String.Format("{0}({1},",
                    __displayName, behavior));
            }

            // behavior picks how the in-memory table merges with the file on disk.
            // fileOnDiskWasNewer reports whether the disk copy had changed.
            rv = VisaConflictMgr.VISACM_FlushConflictFile(behavior,
                out fileOnDiskWasNewer);

            if (VerboseLevel > 0)
            {
                DebugPrint(String.Format("{0}) returned {1}\n",
                               fileOnDiskWasNewer, rv.ToString()));
            }

            return rv;
        }

        /// <summary>
        /// Returns whether the Conflict Manager resource table is 'dirty'.
        /// </summary>
        /// <param name="isDirty">whether Conflict Manager VISA Resource Table has been modified since the last save</param>
        /// <returns>return value</returns>
        public override int VISACM_GetIsDirty(out short isDirty)
        {
            int rv;
            string __displayName = "VISACM_GetIsDirty";

            if (VerboseLevel > 0)
            {
                DebugPrint(String.Format("{0}(",
                    __displayName));
            }

            rv = VisaConflictMgr.VISACM_GetIsDirty(out isDirty);

            if (VerboseLevel > 0)
            {
                DebugPrint(String.Format("{0}) returned {1}\n",
                               isDirty, rv.ToString()));
            }

            return rv;
        }

        /// <summary>
        /// Revert to the Conflict Manager Resource Table as stored in the IVI file.
        /// </summary>
        /// <returns>return value</returns>
        public override int VISACM_ReloadFile()
        {
            int rv;
            string __displayName = "VISACM_ReloadFile";

            if (VerboseLevel > 0)
            {
                DebugPrint(String.Format("{0}(",
                               __displayName));
            }

            rv = VisaConflictMgr.VISACM_ReloadFile();

            if (VerboseLevel > 0)
            {
                DebugPrint(String.Format(") returned {0}\n",
                               rv.ToString()));
            }

            return rv;
        }

        /// <summary>
        /// Clear the Conflict Manager Resource Table.
        /// </summary>
        /// <returns>return value</returns>
        public override int VISACM_ClearEntireTable()
        {
            int rv;
            string __displayName = "VISACM_ClearEntireTable";

            if (VerboseLevel > 0)
            {
                DebugPrint(String.Format("{0}(",
                               __displayName));
            }

            rv = VisaConflictMgr.VISACM_ClearEntireTable();

            if (VerboseLevel > 0)
            {
                DebugPrint(String.Format(") returned {0}\n",
                               rv.ToString()));
            }

            return rv;
        }

        #endregion // VISA Conflict Manager function implementation
        #region Utilities
        /// <summary>
        /// Call the RemoteServer's debug printing delegate if there is one registered.
        /// </summary>
        /// <param name="message">message to print</param>
        protected void DebugPrint(String message)
        {
            // Tracing depends on RemoteServer having registered a delegate. When none is set,
            // messages are dropped, and callers still build the strings whenever VerboseLevel asks
            // for them.
            if (RemoteServer.mAppendTextDelegate != null)
            {
                RemoteServer.mAppendTextDelegate(message);
            }
        }

        /// <summary>
        /// Utility function to extract the IP as Host address from the IPAddressEX class.
        /// </summary>
        /// <param name="ipAddressEX">Keeps all parts of IP address as objects of our own class</param>
        /// <returns>IP address as Host Address (usually an unsigned integer as hex constant)</returns>
        protected static int IPAddressEXToHostAddrIPv4(IPAddressEX ipAddressEX)
        {
            // Returned Host Address values are ordered low order byte to high order byte,
            // e.g. 192.168.1.100 is 0x6401A8C0, as the native Sockaddr_in structure expects.
            byte[] byteData = ipAddressEX.GetAddressBytes();
            uint rv = byteData[3];
            rv = (rv << 8) + byteData[2];
            rv = (rv << 8) + byteData[1];
            rv = (rv << 8) + byteData[0];
            // The uint-to-int cast keeps the bit pattern. 0xC0A80164 becomes a negative int rather
            // than throwing, as long as the project does not enable checked arithmetic.
            return (int)rv; // in unchecked context unsigned int can be cast to signed int without overflow
        }

        /// <summary>
        /// Utility function to test whether a specified service is present at the IP address identified.
        /// </summary>
        /// <param name="hostAddr">host address is the IP address as Host Address unsigned int (byte order reversed).</param>
        /// <param name="protocol">protocol to use</param>
        /// <param name="timeoutMilliSecs">timeout in milliseconds</param>
        /// <returns>whether the service identified is present at the IP address</returns>
        protected static bool IsServerPresentIPv4(int hostAddr, IPAddressEX.LanProtocolEnum protocol, int timeoutMilliSecs)
        {
            // Default return value.
            bool rv = false;

            // Immediately try SICL RPC portmap.
            uint progversion = 1;                           // version
            uint prognum;                                   // program number
            // The protocol number passed to the port-map query stays 6 even for UDP. It describes
            // how the port map is asked, not the service being probed.
            uint protnum = 6;                               // IPPROTO_TCP

            // Only the program number depends on the protocol. Any value other than UDP, including
            // an unexpected enum value, falls back to the TCP program number.
            switch (protocol)
            {
                case IPAddressEX.LanProtocolEnum.TCP:
                    prognum = 395183;
                    break;
                case IPAddressEX.LanProtocolEnum.UDP:
                    prognum = 395180;
                    break;
                default:
                    prognum = 395183;
                    break;
            }

            // static variable access must be locked
            lock (SiclRpc.msSiclRpcLock)
            {
                // Update SICL native driver static vars before making RPC call.
                SiclRpc.SetConnectProtocol(1);
                // SetConnectProtocol and SetConnectTimeout change static state inside the native
                // driver. Both must stay inside the lock with PmapGetPort, or a concurrent probe
                // could run with another caller's timeout.
                SiclRpc.SetConnectTimeout(timeoutMilliSecs);

                // Request port which will talk to service
                SiclRpc.Sockaddr_in portmap_socket_to;
                portmap_socket_to.sin_family = 2;  // AF_INET
                // Port 0 is sent on purpose, so the port-map query goes to its well-known port
                // rather than a chosen one.
                portmap_socket_to.sin_port = 0;  // Requesting 0, "don't-care", will respond on well-known ports.
                portmap_socket_to.sin_addr = (uint)(hostAddr);
                // sin_zero is padding in the native structure and must be present at its fixed
                // length of 8 for the marshalled layout to match.
                portmap_socket_to.sin_zero = new char[8];

                ushort set_socket_to_val = SiclRpc.PmapGetPort(ref portmap_socket_to,
                    prognum, progversion, protnum);

                // A nonzero port number from the port map means a service registered under
                // prognum/progversion answered. Zero is taken as not present, whether the host is
                // down, timed out or lacks the service.
                if (0 != set_socket_to_val)
                {
                    rv = true;
                }
            }
            // end of lock
            return rv;
        }
        #endregion Utilities
    }
}
