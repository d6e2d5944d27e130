using System;
using System.Text;
using System.ServiceProcess;
using System.Runtime.InteropServices;

namespace Agilent.TMFramework.Connectivity
{
    /// <summary>
    /// This class contains the Remote IO Server Win32-C interface information 
    /// translated into the C# world.  
    /// </summary>
    /// <remarks>This interface is intended for internal use. </remarks>
    public abstract class AgilentIOServerInterface : MarshalByRefObject
    {
        /// <summary>
        /// These names are shared by server and client; changing them breaks the connection between
        /// a client and a running server.
        /// </summary>
        public static string   ipcURIName = "AgilentIORemoteServerURI";
        public static string ipcPortNameBase = "IPCPort";
        public static string cUniversalRemoteName = "RemoteName";

        /***** Generic Functions ******/

        /// <summary>
        ///  Checks to see if Remote IO Server is started and available for use.
        /// </summary>
        /// <returns></returns>
        public abstract bool Ready();

        /// <summary>
        /// Causes Remote IO Server to exit and free all it's resources.
        /// </summary>
        public abstract void Exit();

        /***** Sicl APIs ******/


        /// <summary>
        /// Opens Siclid associated with input Sicl address.
        /// </summary>
        /// <param name="siclAddress">Sicl address to use to open Siclid.</param>
        /// <returns>SICL ID of the opened siclid</returns>
        public abstract int SiclOpen(string siclAddress);

        /// <summary>
        /// Closes an open Siclid.  See Sicl's iclose()
        /// </summary>
        /// <param name="id">Sicl id to be closed.</param>
        public abstract int SiclClose(int id);

        /// <summary>
        /// Sets Siclid's timeout value (in milliseconds). See Sicl's itimeout()
        /// </summary>
        /// <param name="id">Siclid of open session.</param>
        /// <param name="timeoutval">Timeout value in milliseconds.</param>
        public abstract int SiclItimeout(int id, int timeoutval);

        /// <summary>
        /// Used to control attributes of Siclid, and obtain Siclid's attributes.
        /// </summary>
        /// <param name="id">Siclid of open session.</param>
        /// <param name="docmd">SicAttributeEnum flag to set or get attributes.</param>
        /// <param name="data">byte[] data set/get as attribute value.</param>
        public abstract int SiclIcmd(int id, int docmd, ref byte[] data);

        /// <summary>
        /// Used to control attributes of Siclid, and obtain Siclid's attributes.
        /// </summary>
        /// <param name="id">Siclid of open session.</param>
        /// <param name="docmd">SicAttributeEnum flag to set or get attributes.</param>
        /// <param name="data">int[] data set/get as attribute value.</param>
        public abstract int SiclIcmd(int id, int docmd, ref int[] data);

        /// <summary>
        /// Monitor Sicl Errror conditions
        /// </summary>
        public abstract int SiclIgeterrno();

        /// <summary>
        /// Monitor Sicl Errror conditions
        /// </summary>
        /// <param name="errno">Sicl Error number.</param>
        public abstract string SiclIgeterrstr(int errno);

        /// <summary>
        /// Obtain the Siclid interface type.
        /// </summary>
        /// <param name="id">Siclid of open session.</param>
        public abstract int SiclIgetintftype(int id, ref int pdata);

        /// <summary>
        /// Obtain the Siclid session type 
        /// </summary>
        /// <param name="id">Siclid of open session.</param>
        public abstract int SiclIgetsesstype(int id, ref int pdata);

        /// <summary>
        /// Obtain the Siclid status bits for GPIB
        /// </summary>
        /// <param name="id">Siclid of open GPIB session.</param>
        public abstract int SiclIgpibbusstatus(int id, int request, ref int result);

        /// <summary>
        /// Obtain the VXIRm information for given Siclid.
        /// </summary>
        /// <param name="id">Siclid of open VXI session</param>
        /// <param name="laddr">Logical address</param>
        /// <param name="info">VXIInfo class used as a return type</param>
        public abstract int SiclIvxirminfo(int id, int laddr, 
            ref Sicl.VxiInfo info);

        /// <summary>
        /// Wait for normal operation from target VXI instrument.
        /// </summary>
        /// <param name="id">Siclid of open VXI instrument.</param>
        public abstract int SiclIvxiwaitnormop(int id);

        /// <summary>
        /// Load SICL Info.Dat
        /// </summary>
        public abstract void Sicl_read_hw_info();

        /// <summary>
        /// Initialize GPIB search for GPIB instruments.
        /// </summary>
        /// <param name="id">Open Siclid</param>
        /// <param name="controllerAddress">Controller Address</param>
        public abstract bool GPIBSearchInitialize(int id, out int controllerAddress);

        /// <summary>
        /// Cleanup GPIB Search
        /// </summary>
        /// <param name="id">Open Siclid</param>
        public abstract void GPIBSearchUninitialize(int id);

        /// <summary>
        /// Test to determine if GPIB instrument is addressable.
        /// </summary>
        /// <param name="id">Open Siclid</param>
        /// <param name="ctlrPrimAddr">Primary GPIB addr of controller</param>
        /// <param name="primAddr">Primary GPIB Addr</param>
        /// <param name="secAddr">Secondary GPIB Addr</param>
        /// <returns></returns>
        public abstract bool GPIBDevFound(int id, int ctlrPrimAddr, int primAddr,
                                   int secAddr);

        /// <summary>
        /// Test to determine if VXI instrument logical address is addressable.
        /// </summary>
        /// <param name="id">Open Siclid</param>
        /// <param name="logicalAddress">Logical address of VXI instrument</param>
        /// <returns></returns>
        public abstract bool VXIDevFound(int id, int logicalAddress);

        /// <summary>
        /// Find First USB Device matching comma-delimited VISA resource string.
        /// </summary>
        /// <param name="id">Open Siclid</param>
        /// <param name="findData">Resource String</param>
        public abstract int USBFindDevice(int id, ref byte[] findData);

        /// <summary>
        /// Determine if LAN server is present at the specified IP address.
        /// May take up to timeoutMilliSecs to confirm the target is not present.
        /// </summary>
        /// <param name="ipAddressEX"></param>
        /// <param name="protocol"></param>
        /// <param name="timeoutMilliSecs"></param>
        /// <returns></returns>
        public abstract bool IsServerPresent( IPAddressEX ipAddressEX, 
            IPAddressEX.LanProtocolEnum protocol, 
            int timeoutMilliSecs);

        /// <summary>
        /// Determine if LAN device vxi-11 INST0 is present.
        /// </summary>
        /// <param name="ipAddressEX"></param>
        /// <returns></returns>
        public abstract bool IsInst0Present( IPAddressEX ipAddressEX);


        /***** Visa APIs ******/

        /// <summary>
        /// Viopendefaultrm
        /// </summary>
        /// <param name="session"></param>
        /// <returns></returns>
        public abstract int ViOpenDefaultRM(out int session);

        /// <summary>
        /// Viopen
        /// </summary>
        /// <param name="sesn"></param>
        /// <param name="viDesc"></param>
        /// <param name="mode"></param>
        /// <param name="timeout"></param>
        /// <param name="vi"></param>
        /// <returns></returns>
        public abstract int ViOpen(int sesn, string viDesc, int mode, 
            int timeout, out int vi);

        /// <summary>
        /// viclose
        /// </summary>
        /// <param name="vi"></param>
        /// <returns></returns>
        public abstract int ViClose(int vi);

        /// <summary>
        /// Vi search
        /// </summary>
        /// <param name="sesn"></param>
        /// <param name="expr"></param>
        /// <param name="vi"></param>
        /// <param name="retCount"></param>
        /// <param name="desc"></param>
        /// <returns></returns>
        public abstract int ViFindRsrc(int sesn, string expr, out int vi,
                                       out int retCount, ref StringBuilder desc);

        /// <summary>
        /// ViFindNext
        /// </summary>
        /// <param name="vi"></param>
        /// <param name="desc"></param>
        /// <returns></returns>
        public abstract int ViFindNext(int vi, ref StringBuilder desc);

        /// <summary>
        /// VIParseRsrcEx
        /// </summary>
        /// <param name="sesn"></param>
        /// <param name="desc"></param>
        /// <param name="intfType"></param>
        /// <param name="intfNum"></param>
        /// <param name="rsrcClass"></param>
        /// <param name="expandedUnaliasedName"></param>
        /// <param name="aliasIfExists"></param>
        /// <returns></returns>
        public abstract int ViParseRsrcEx(int sesn, string desc, ref short intfType,
                                          ref short intfNum, ref StringBuilder rsrcClass,
                                          ref StringBuilder expandedUnaliasedName,
                                          ref StringBuilder aliasIfExists);

        /// <summary>
        /// One overload per attribute width (byte, short, int, string); the caller must choose the
        /// one that matches the attribute's size.
        /// </summary>
        public abstract int ViGetAttribute(int vi, int attrName, out byte attrValue);

        /// <summary>
        /// ViGetAttribute
        /// </summary>
        /// <param name="vi"></param>
        /// <param name="attrName"></param>
        /// <param name="attrValue"></param>
        /// <returns></returns>
        public abstract int ViGetAttribute(int vi, int attrName, out short attrValue);

        /// <summary>
        /// ViGetAttribute
        /// </summary>
        /// <param name="vi"></param>
        /// <param name="attrName"></param>
        /// <param name="attrValue"></param>
        /// <returns></returns>
        public abstract int ViGetAttribute(int vi, int attrName, out int attrValue);

        /// <summary>
        /// ViGetAttribute
        /// </summary>
        /// <param name="vi"></param>
        /// <param name="attrName"></param>
        /// <param name="attrValue"></param>
        /// <returns></returns>
        public abstract int ViGetAttribute(int vi, int attrName, ref StringBuilder attrValue);

        /// <summary>
        /// Vi Attribute set
        /// </summary>
        /// <param name="vi"></param>
        /// <param name="attrName"></param>
        /// <param name="attrValue"></param>
        /// <returns></returns>
        public abstract int ViSetAttribute(int vi, int attrName, byte attrValue);

        /// <summary>
        /// ViSetAttribute
        /// </summary>
        /// <param name="vi"></param>
        /// <param name="attrName"></param>
        /// <param name="attrValue"></param>
        /// <returns></returns>
        public abstract int ViSetAttribute(int vi, int attrName, short attrValue);

        /// <summary>
        /// ViSetAttribute
        /// </summary>
        /// <param name="vi"></param>
        /// <param name="attrName"></param>
        /// <param name="attrValue"></param>
        /// <returns></returns>
        public abstract int ViSetAttribute(int vi, int attrName, int attrValue);

        /// <summary>
        /// vi binary read
        /// </summary>
        /// <param name="vi"></param>
        /// <param name="buffer"></param>
        /// <param name="count"></param>
        /// <param name="retCount"></param>
        /// <returns></returns>
        public abstract int ViRead(int vi, ref byte[] buffer, int count, out int retCount);

        /// <summary>
        /// vi ascii read
        /// </summary>
        /// <param name="vi"></param>
        /// <param name="asciiResults"></param>
        /// <param name="maxCount"></param>
        /// <returns></returns>
        public abstract int ViRead(int vi, out string asciiResults, int maxCount);

        /// <summary>
        /// viwrite
        /// </summary>
        /// <param name="vi"></param>
        /// <param name="buffer"></param>
        /// <param name="count"></param>
        /// <param name="retCount"></param>
        /// <returns></returns>
        public abstract int ViWrite(int vi, byte[] buffer, int count, out int retCount);

        /// <summary>
        /// vi ascii write
        /// </summary>
        /// <param name="vi"></param>
        /// <param name="writeFmt"></param>
        /// <returns></returns>
        public abstract int ViPrintf(int vi, string writeFmt);

        /// <summary>
        /// vi resopurce manager error
        /// </summary>
        /// <param name="vi"></param>
        /// <param name="status"></param>
        /// <param name="desc"></param>
        /// <returns></returns>
        public abstract int ViStatusDesc(int vi, int status, ref StringBuilder desc);



        /***** Agilent Visa APIs ******/


        /// <summary>
        /// AgViopendefaultrm
        /// </summary>
        /// <param name="session"></param>
        /// <returns></returns>
        public abstract int AgViOpenDefaultRM(out int session);

        /// <summary>
        /// AgViopen
        /// </summary>
        /// <param name="sesn"></param>
        /// <param name="viDesc"></param>
        /// <param name="mode"></param>
        /// <param name="timeout"></param>
        /// <param name="vi"></param>
        /// <returns></returns>
        public abstract int AgViOpen(int sesn, string viDesc, int mode, int timeout, out int vi);

        /// <summary>
        /// AgViclose
        /// </summary>
        /// <param name="vi"></param>
        /// <returns></returns>
        public abstract int AgViClose(int vi);

        /// <summary>
        /// Agi Vi search
        /// </summary>
        /// <param name="sesn"></param>
        /// <param name="expr"></param>
        /// <param name="vi"></param>
        /// <param name="retCount"></param>
        /// <param name="desc"></param>
        /// <returns></returns>
        public abstract int AgViFindRsrc(int sesn, string expr, out int vi,
                                         out int retCount, ref StringBuilder desc);

        /// <summary>
        /// AgViFindNext
        /// </summary>
        /// <param name="vi"></param>
        /// <param name="desc"></param>
        /// <returns></returns>
        public abstract int AgViFindNext(int vi, ref StringBuilder desc);

        /// <summary>
        /// AgViParseRsrcEx
        /// </summary>
        /// <param name="sesn"></param>
        /// <param name="desc"></param>
        /// <param name="intfType"></param>
        /// <param name="intfNum"></param>
        /// <param name="rsrcClass"></param>
        /// <param name="expandedUnaliasedName"></param>
        /// <param name="aliasIfExists"></param>
        /// <returns></returns>
        public abstract int AgViParseRsrcEx(int sesn, string desc, ref short intfType,
                                            ref short intfNum, ref StringBuilder rsrcClass,
                                            ref StringBuilder expandedUnaliasedName,
                                            ref StringBuilder aliasIfExists);

        /// <summary>
        /// One overload per attribute width, as for ViGetAttribute; AgVi calls go to the vendor
        /// VISA rather than the default VISA entry points.
        /// </summary>
        public abstract int AgViGetAttribute(int vi, int attrName, out byte attrValue);

        /// <summary>
        /// AgViGetAttribute
        /// </summary>
        /// <param name="vi"></param>
        /// <param name="attrName"></param>
        /// <param name="attrValue"></param>
        /// <returns></returns>
        public abstract int AgViGetAttribute(int vi, int attrName, out short attrValue);

        /// <summary>
        /// Ag Vi Attribute get
        /// </summary>
        /// <param name="vi"></param>
        /// <param name="attrName"></param>
        /// <param name="attrValue"></param>
        /// <returns></returns>
        public abstract int AgViGetAttribute(int vi, int attrName, out int attrValue);

        /// <summary>
        /// AgViGetAttribute
        /// </summary>
        /// <param name="vi"></param>
        /// <param name="attrName"></param>
        /// <param name="attrValue"></param>
        /// <returns></returns>
        public abstract int AgViGetAttribute(int vi, int attrName, ref StringBuilder attrValue);

        /// <summary>
        /// Ag Vi Attribute set
        /// </summary>
        /// <param name="vi"></param>
        /// <param name="attrName"></param>
        /// <param name="attrValue"></param>
        /// <returns></returns>
        public abstract int AgViSetAttribute(int vi, int attrName, byte attrValue);

        /// <summary>
        /// AgViSetAttribute
        /// </summary>
        /// <param name="vi"></param>
        /// <param name="attrName"></param>
        /// <param name="attrValue"></param>
        /// <returns></returns>
        public abstract int AgViSetAttribute(int vi, int attrName, short attrValue);

        /// <summary>
        /// AgViSetAttribute
        /// </summary>
        /// <param name="vi"></param>
        /// <param name="attrName"></param>
        /// <param name="attrValue"></param>
        /// <returns></returns>
        public abstract int AgViSetAttribute(int vi, int attrName, int attrValue);

        /// <summary>
        /// Ag vi binary read
        /// </summary>
        /// <param name="vi"></param>
        /// <param name="buffer"></param>
        /// <param name="count"></param>
        /// <param name="retCount"></param>
        /// <returns></returns>
        public abstract int AgViRead(int vi, ref byte[] buffer, int count, out int retCount);

        /// <summary>
        /// Ag vi ascii read
        /// </summary>
        /// <param name="vi"></param>
        /// <param name="asciiResults"></param>
        /// <param name="maxCount"></param>
        /// <returns></returns>
        public abstract int AgViRead(int vi, out string asciiResults, int maxCount);

        /// <summary>
        /// Ag viwrite
        /// </summary>
        /// <param name="vi"></param>
        /// <param name="buffer"></param>
        /// <param name="count"></param>
        /// <param name="retCount"></param>
        /// <returns></returns>
        public abstract int AgViWrite(int vi, byte[] buffer, int count, out int retCount);

        /// <summary>
        /// vi ascii write
        /// </summary>
        /// <param name="vi"></param>
        /// <param name="writeFmt"></param>
        /// <returns></returns>
        public abstract int AgViPrintf(int vi, string writeFmt);

        /// <summary>
        /// ag vi resopurce manager error
        /// </summary>
        /// <param name="vi"></param>
        /// <param name="status"></param>
        /// <param name="desc"></param>
        /// <returns></returns>
        public abstract int AgViStatusDesc(int vi, int status, ref StringBuilder desc);

        /***** VISA Configuration Manager APIs ******/

        /// <summary>
        /// VISACM_Initialize
        /// </summary>
        /// <returns></returns>
        public abstract int VISACM_Initialize();

        /// <summary>
        /// VISACM_Close
        /// </summary>
        /// <returns></returns>
        public abstract int VISACM_Close();

        /// <summary>
        /// VISACM_SetStoreConflictsOnly
        /// </summary>
        /// <param name="storeConflicts"></param>
        /// <returns></returns>
        public abstract int VISACM_SetStoreConflictsOnly(short storeConflicts);

        /// <summary>
        /// VISACM_GetStoreConflictsOnly
        /// </summary>
        /// <param name="conflictSetting"></param>
        /// <returns></returns>
        public abstract int VISACM_GetStoreConflictsOnly(out short conflictSetting);

        /// <summary>
        /// VISACM_GetConflictTableFilename
        /// </summary>
        /// <param name="filename"></param>
        /// <returns></returns>
        public abstract int VISACM_GetConflictTableFilename(ref StringBuilder filename);

        /// <summary>
        /// VISACM_GetResourceCount
        /// </summary>
        /// <param name="numberRsrcs"></param>
        /// <returns></returns>
        public abstract int VISACM_GetResourceCount(out int numberRsrcs);

        /// <summary>
        /// VISACM_ClearResourceHandlersFromTable
        /// </summary>
        /// <returns></returns>
        public abstract int VISACM_ClearResourceHandlersFromTable();

        /// <summary>
        /// VISACM_CreateHandler
        /// </summary>
        /// <param name="interfaceType"></param>
        /// <param name="interfaceNumber"></param>
        /// <param name="sessionType"></param>
        /// <param name="guid_SRM"></param>
        /// <param name="conflictHandlerType"></param>
        /// <param name="comments"></param>
        /// <returns></returns>
        public abstract int VISACM_CreateHandler(short interfaceType,
                                                 short interfaceNumber,
                                                 string sessionType,
                                                 string guid_SRM,
                                                 short conflictHandlerType,
                                                 string comments);

        /// <summary>
        /// VISACM_DeleteHandler
        /// </summary>
        /// <param name="interfaceType"></param>
        /// <param name="interfaceNumber"></param>
        /// <param name="sessionType"></param>
        /// <param name="guid_SRM"></param>
        /// <returns></returns>
        public abstract int VISACM_DeleteHandler(short interfaceType,
                                                 short interfaceNumber,
                                                 string sessionType,
                                                 string guid_SRM);

        /// <summary>
        /// VISACM_DeleteHandlerByGUID
        /// </summary>
        /// <param name="guid_SRM"></param>
        /// <returns></returns>
        public abstract int VISACM_DeleteHandlerByGUID(string guid_SRM);

        /// <summary>
        /// VISACM_DeleteResourceByIndex
        /// </summary>
        /// <param name="resourceIndex"></param>
        /// <returns></returns>
        public abstract int VISACM_DeleteResourceByIndex(int resourceIndex);

        /// <summary>
        /// VISACM_FindChosenHandler
        /// </summary>
        /// <param name="interfaceType"></param>
        /// <param name="interfaceNumber"></param>
        /// <param name="sessionType"></param>
        /// <param name="guid_SRM"></param>
        /// <param name="conflictHandlerType"></param>
        /// <returns></returns>
        public abstract int VISACM_FindChosenHandler(short interfaceType,
                                                     short interfaceNumber,
                                                     string sessionType,
                                                     StringBuilder guid_SRM,
                                                     out short conflictHandlerType);

        /// <summary>
        /// VISACM_QueryResource
        /// </summary>
        /// <param name="resourceIndex"></param>
        /// <param name="interfaceType"></param>
        /// <param name="interfaceNumber"></param>
        /// <param name="sessionType"></param>
        /// <param name="numHandlers"></param>
        /// <returns></returns>
        public abstract int VISACM_QueryResource(int resourceIndex,
                                                 out short interfaceType,
                                                 out short interfaceNumber,
                                                 ref StringBuilder sessionType,
                                                 out short numHandlers);

        /// <summary>
        /// VISACM_QueryResourceHandler
        /// </summary>
        /// <param name="resourceIndex"></param>
        /// <param name="handlerIndex"></param>
        /// <param name="guid_SRM"></param>
        /// <param name="conflictHandlerType"></param>
        /// <param name="comments"></param>
        /// <returns></returns>
        public abstract int VISACM_QueryResourceHandler(int resourceIndex, int handlerIndex,
                                                        ref StringBuilder guid_SRM,
                                                        out short conflictHandlerType,
                                                        ref StringBuilder comments);

        /// <summary>
        /// VISACM_GetVisaPreferred
        /// </summary>
        /// <param name="guid_SRM"></param>
        /// <returns></returns>
        public abstract int VISACM_GetVisaPreferred(ref StringBuilder guid_SRM);

        /// <summary>
        /// VISACM_SetVisaPreferred
        /// </summary>
        /// <param name="guid_SRM"></param>
        /// <returns></returns>
        public abstract int VISACM_SetVisaPreferred(string guid_SRM);

        /// <summary>
        /// VISACM_GetInstalledVisaCount
        /// </summary>
        /// <param name="numberOfVisas"></param>
        /// <returns></returns>
        public abstract int VISACM_GetInstalledVisaCount(out int numberOfVisas);

        /// <summary>
        /// VISACM_GetInstalledVisa
        /// </summary>
        /// <param name="index"></param>
        /// <param name="vendorID"></param>
        /// <param name="guid_SRM"></param>
        /// <param name="visaPathLocation"></param>
        /// <param name="visaFriendlyName"></param>
        /// <param name="comments"></param>
        /// <returns></returns>
        public abstract int VISACM_GetInstalledVisa(int index, out short vendorID,
                                                    ref StringBuilder guid_SRM,
                                                    ref StringBuilder visaPathLocation,
                                                    ref StringBuilder visaFriendlyName,
                                                    ref StringBuilder comments);

        /// <summary>
        /// VISACM_GetVisaEnabled
        /// </summary>
        /// <param name="guid_SRM"></param>
        /// <param name="enabled"></param>
        /// <returns></returns>
        public abstract int VISACM_GetVisaEnabled(string guid_SRM, out short enabled);

        /// <summary>
        /// VISACM_SetVisaEnabled
        /// </summary>
        /// <param name="guid_SRM"></param>
        /// <param name="enabled"></param>
        /// <returns></returns>
        public abstract int VISACM_SetVisaEnabled(string guid_SRM, short enabled);

        /// <summary>
        /// VISACM_FlushConflictFile
        /// </summary>
        /// <param name="behavior"></param>
        /// <param name="fileOnDiskWasNewer"></param>
        /// <returns></returns>
        public abstract int VISACM_FlushConflictFile(short behavior, out short fileOnDiskWasNewer);

        /// <summary>
        /// VISACM_GetIsDirty
        /// </summary>
        /// <param name="isDirty"></param>
        /// <returns></returns>
        public abstract int VISACM_GetIsDirty(out short isDirty);

        /// <summary>
        /// VISACM_ReloadFile
        /// </summary>
        /// <returns></returns>
        public abstract int VISACM_ReloadFile();

        /// <summary>
        /// VISACM_ClearEntireTable
        /// </summary>
        /// <returns></returns>
        public abstract int VISACM_ClearEntireTable();


        /// <summary>
        /// This class provides a way for Sicl's Vxiinfo object to be accessible from other .Net namespaces.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public class VxiInfoClass
        {
            /// <summary>
            /// The field order and the fixed sizes set the marshalled layout, so fields must not be
            /// reordered or resized.
            /// </summary>
            public short lAddr;
            /// <summary>
            /// Each name string is marshalled into a fixed 16-character buffer, and longer values
            /// are cut off.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 16)]
            public string symbName;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 16)]
            public string manufName;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 16)]
            public string modelName;
            public short manufId;
            public short modelCode;
            public short devClass;
            public short selfTest;
            public short cageNum;
            public short slotNum;
            public short protocol;
            public short xProtocol;
            public short servantArea;
            public short addrSpace;
            public short memSize;
            public short memStart;
            public short slot0Laddr;
            public short cmdrLaddr;
            /// <summary>
            /// Marshalled as fixed arrays of 8, 8 and 10 shorts; the arrays must have exactly these
            /// lengths when marshalled.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 8)]
            public short[] intHandler;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 8)]
            public short[] interrupter;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 10)]
            public short[] fill;
        }
    } // public abstract class AgilentIOServerInterface
} // namespace Agilent.TMFramework.Connectivity
