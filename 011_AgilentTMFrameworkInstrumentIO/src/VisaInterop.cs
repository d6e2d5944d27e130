/*
 * Declares the managed entry points into the native VISA library agvisa32.dll as static P/Invoke
 * methods, along with a few status, attribute and flag constants. Results come back through ref
 * parameters, pinned arrays or StringBuilder buffers that the caller sizes. Most calls also return
 * an int status code, which VisaInteropUtil classifies by its sign and can turn into text through
 * viStatusDesc. A typical sequence opens the default resource manager, then finds or parses
 * resource names and opens a session on one of them. It then does I/O using that session handle
 * and finally closes the handles with viClose.
 */
using System;
using System.Text;
using System.Runtime.InteropServices;

namespace Agilent.TMFramework.InstrumentIO
{
	/// <summary>
	/// Only a holder for static imports and constants.
	/// </summary>
	public sealed class VisaInterop
	{
		#region Constructors

		/// <summary>
		/// The private constructor keeps the class from being instantiated.
		/// </summary>
		private VisaInterop() { }

		#endregion

		#region Constants

		// Standard VISA values of the status codes, attribute and flags that callers read.
		public const int VI_SUCCESS = 0;
		/// <summary>
		/// These two are positive, so VisaInteropUtil.Succeeded and IsWarning both return true for
		/// them; a read that stops on a termination character or a full count reports one of these,
		/// so a test for VI_SUCCESS alone treats such a read as a failure.
		/// </summary>
		public const int VI_SUCCESS_TERM_CHAR = 0x3FFF0005;
		public const int VI_SUCCESS_MAX_CNT = 0x3FFF0006;
		/// <summary>
		/// Passed to viSetAttribute, with VI_TRUE as the value, to turn on the termination
		/// character.
		/// </summary>
		public const int VI_ATTR_TERMCHAR_EN = 0x3FFF0038;
		public const int VI_TRUE = 1;
		/// <summary>
		/// viSetBuf and viFlush take a short mask, so this int has to be cast when it is passed to
		/// them.
		/// </summary>
		public const int VI_READ_BUF = 1;

		#endregion

		#region VISA Resource Management Operations

		/// <summary>
		/// Every import here carries the same attribute: CharSet.Ansi marshals strings as 8-bit
		/// ANSI text, ExactSpelling binds only the exact export name with no A or W suffix, and
		/// SetLastError=false records no Win32 error, so a failure shows only in the returned
		/// status.
		/// </summary>
		[DllImport("agvisa32.dll", CharSet=CharSet.Ansi, SetLastError=false, ExactSpelling=true)]
		public static extern int viOpenDefaultRM(ref int vi);

		/// <summary>
		/// sesn is the session from viOpenDefaultRM; vi receives a find-list handle, retCnt the
		/// number of matches and desc the first match; each viFindNext call on that handle fills
		/// desc with the next match; desc needs enough capacity before the call.
		/// </summary>
		[DllImport("agvisa32.dll", CharSet=CharSet.Ansi, SetLastError=false, ExactSpelling=true)]
		public static extern int viFindRsrc(int sesn, string expr, ref int vi, ref int retCnt, StringBuilder desc);

		[DllImport("agvisa32.dll", CharSet=CharSet.Ansi, SetLastError=false, ExactSpelling=true)]
		public static extern int viFindNext(int vi, StringBuilder desc);

		[DllImport("agvisa32.dll", CharSet=CharSet.Ansi, SetLastError=false, ExactSpelling=true)]
		public static extern int viParseRsrc(int rmSesn, string rsrcName, ref short intfType, ref short intfNum);

		/// <summary>
		/// The three StringBuilders each receive a string, so each must be given its capacity
		/// beforehand.
		/// </summary>
		[DllImport("agvisa32.dll", CharSet=CharSet.Ansi, SetLastError=false, ExactSpelling=true)]
		public static extern int viParseRsrcEx(int rmSesn, string rsrcName, ref short intfType, ref short intfNum,
			StringBuilder rsrcClass, StringBuilder expandedUnaliasedName, StringBuilder aliasIfExists);

		/// <summary>
		/// vi receives the new session handle, which the I/O calls below take and which viClose
		/// releases.
		/// </summary>
		[DllImport("agvisa32.dll", CharSet=CharSet.Ansi, SetLastError=false, ExactSpelling=true)]
		public static extern int viOpen(int sesn, string name, int mode, int timeout, ref int vi);

		[DllImport("agvisa32.dll", CharSet=CharSet.Ansi, SetLastError=false, ExactSpelling=true)]
		public static extern int viClose(int vi);

		[DllImport("agvisa32.dll", CharSet=CharSet.Ansi, SetLastError=false, ExactSpelling=true)]
		public static extern int viSetAttribute(int vi, int attrName, int attrValue);

        /// <summary>
        /// All viGetAttribute overloads bind the same export; the native side writes as many bytes
        /// as the attribute's own type has, so the caller must pick the overload of that size, or
        /// pass memory it owns through this IntPtr form.
        /// </summary>
        [DllImport("agvisa32.dll", CharSet=CharSet.Ansi, SetLastError=false, ExactSpelling=true)]
        public static extern int viGetAttribute(int vi, int attrName, IntPtr attrValue);

		[DllImport("agvisa32.dll", CharSet=CharSet.Ansi, SetLastError=false, ExactSpelling=true)]
		public static extern int viGetAttribute(int vi, int attrName, ref byte attrValue);

		[DllImport("agvisa32.dll", CharSet=CharSet.Ansi, SetLastError=false, ExactSpelling=true)]
		public static extern int viGetAttribute(int vi, int attrName, ref short attrValue);

		[DllImport("agvisa32.dll", CharSet=CharSet.Ansi, SetLastError=false, ExactSpelling=true)]
		public static extern int viGetAttribute(int vi, int attrName, ref int attrValue);

		[DllImport("agvisa32.dll", CharSet=CharSet.Ansi, SetLastError=false, ExactSpelling=true)]
		public static extern int viGetAttribute(int vi, int attrName, ref float attrValue);

		[DllImport("agvisa32.dll", CharSet=CharSet.Ansi, SetLastError=false, ExactSpelling=true)]
		public static extern int viGetAttribute(int vi, int attrName, ref double attrValue);

		/// <summary>
		/// String attributes are copied back into this buffer, whose capacity the caller sets.
		/// </summary>
		[DllImport("agvisa32.dll", CharSet=CharSet.Ansi, SetLastError=false, ExactSpelling=true)]
		public static extern int viGetAttribute(int vi, int attrName, [Out] StringBuilder attrValue);

		[DllImport("agvisa32.dll", CharSet=CharSet.Ansi, SetLastError=false, ExactSpelling=true)]
		public static extern int viStatusDesc(int vi, int status, StringBuilder desc);

		[DllImport("agvisa32.dll", CharSet=CharSet.Ansi, SetLastError=false, ExactSpelling=true)]
		public static extern int viTerminate(int vi, int degree, int jobId);

		/// <summary>
		/// requestedKey goes in as ANSI text, and accessKey receives the key that was granted.
		/// </summary>
		[DllImport("agvisa32.dll", CharSet=CharSet.Ansi, SetLastError=false, ExactSpelling=true)]
		public static extern int viLock(int vi, int lockType, int timeout, string requestedKey, StringBuilder accessKey);

		[DllImport("agvisa32.dll", CharSet=CharSet.Ansi, SetLastError=false, ExactSpelling=true)]
		public static extern int viUnlock(int vi);

		#endregion

		#region Event Operations Functions

		[DllImport("agvisa32.dll", CharSet=CharSet.Ansi, SetLastError=false, ExactSpelling=true)]
		public static extern int viEnableEvent(int vi, int eventType, int mechanism, int context);

		[DllImport("agvisa32.dll", CharSet=CharSet.Ansi, SetLastError=false, ExactSpelling=true)]
		public static extern int viDisableEvent(int vi, int eventType, int mechanism);

		[DllImport("agvisa32.dll", CharSet=CharSet.Ansi, SetLastError=false, ExactSpelling=true)]
		public static extern int viDiscardEvents(int vi, int eventType, int mechanism);

		/// <summary>
		/// outEventType and outContext are written when the wait returns.
		/// </summary>
		[DllImport("agvisa32.dll", CharSet=CharSet.Ansi, SetLastError=false, ExactSpelling=true)]
		public static extern int viWaitOnEvent(int vi, int inEventType, int timeout, ref int outEventType, ref int outContext);

		/// <summary>
		/// The delegate is marshaled to a native function pointer; the caller must hold a reference
		/// to it for as long as it is installed, because the garbage collector does not see the
		/// native copy; viUninstallHandler takes the same delegate and userHandle.
		/// </summary>
		[DllImport("agvisa32.dll", CharSet=CharSet.Ansi, SetLastError=false, ExactSpelling=true)]
		public static extern int viInstallHandler(int vi, int eventType, VisaInteropEventHandler handler, IntPtr userHandle);

		[DllImport("agvisa32.dll", CharSet=CharSet.Ansi, SetLastError=false, ExactSpelling=true)]
		public static extern int viUninstallHandler(int vi, int eventType, VisaInteropEventHandler handler, IntPtr userHandle);

		#endregion

		#region Basic I/O Operations - Formatted I/O Operations
        /// <summary>
        /// The array is pinned for the call and native code writes up to cnt bytes into it, with
        /// retCnt set to the count actually read; native code does not know the array's length, so
        /// cnt must not exceed buf.Length.
        /// </summary>
        [DllImport("agvisa32.dll", CharSet=CharSet.Ansi, SetLastError=false, ExactSpelling=true)]
        public static extern int viRead(int vi, [Out] byte[] buf, int cnt, ref int retCnt);

        /// <summary>
        /// jobId receives the identifier that viTerminate accepts.
        /// </summary>
        [DllImport("agvisa32.dll", CharSet=CharSet.Ansi, SetLastError=false, ExactSpelling=true)]
        public static extern int viReadAsync(int vi, [Out] byte[] buf, int cnt, ref int jobId);

        [DllImport("agvisa32.dll", CharSet=CharSet.Ansi, SetLastError=false, ExactSpelling=true)]
        public static extern int viReadToFile(int vi, string filename, int cnt, ref int retCnt);

        /// <summary>
        /// [In] means nothing is copied back; retCnt receives the number of bytes actually sent.
        /// </summary>
        [DllImport("agvisa32.dll", CharSet=CharSet.Ansi, SetLastError=false, ExactSpelling=true)]
        public static extern int viWrite(int vi, [In] byte[] buf, int cnt, ref int retCnt);

        [DllImport("agvisa32.dll", CharSet=CharSet.Ansi, SetLastError=false, ExactSpelling=true)]
        public static extern int viWriteAsync(int vi, [In] byte[] buf, int cnt, ref int jobId);

        [DllImport("agvisa32.dll", CharSet=CharSet.Ansi, SetLastError=false, ExactSpelling=true)]
        public static extern int viWriteFromFile(int vi, string filename, int cnt, ref int retCnt);

        [DllImport("agvisa32.dll", CharSet=CharSet.Ansi, SetLastError=false, ExactSpelling=true)]
        public static extern int viAssertTrigger(int vi, short protocol);

        /// <summary>
        /// status receives the status byte widened to a short.
        /// </summary>
        [DllImport("agvisa32.dll", CharSet=CharSet.Ansi, SetLastError=false, ExactSpelling=true)]
        public static extern int viReadSTB(int vi, ref short status);

        [DllImport("agvisa32.dll", CharSet=CharSet.Ansi, SetLastError=false, ExactSpelling=true)]
        public static extern int viClear(int vi);

		/// <summary>
		/// mask selects the buffer, such as VI_READ_BUF after a cast to short.
		/// </summary>
		[DllImport("agvisa32.dll", CharSet=CharSet.Ansi, SetLastError=false, ExactSpelling=true)]
		public static extern int viSetBuf(int vi, short mask, int size);

		[DllImport("agvisa32.dll", CharSet=CharSet.Ansi, SetLastError=false, ExactSpelling=true)]
		public static extern int viFlush(int vi, short mask);

		[DllImport("agvisa32.dll", CharSet=CharSet.Ansi, SetLastError=false, ExactSpelling=true)]
		public static extern int viBufWrite(int vi, [In] byte[] buf, int cnt, ref int retCnt);

		[DllImport("agvisa32.dll", CharSet=CharSet.Ansi, SetLastError=false, ExactSpelling=true)]
		public static extern int viBufRead(int vi, [Out] byte[] buf, int cnt, ref int retCnt);
		#endregion

		#region Basic I/O Operations - Bus-Specific and Register-Based Functions

		[DllImport("agvisa32.dll", CharSet=CharSet.Ansi, SetLastError=false, ExactSpelling=true)]
		public static extern int viIn8(int vi, short space, int offset, ref byte val8);

		[DllImport("agvisa32.dll", CharSet=CharSet.Ansi, SetLastError=false, ExactSpelling=true)]
		public static extern int viOut8(int vi, short space, int offset, byte val8);

		[DllImport("agvisa32.dll", CharSet=CharSet.Ansi, SetLastError=false, ExactSpelling=true)]
		public static extern int viIn16(int vi, short space, int offset, ref short val16);

		[DllImport("agvisa32.dll", CharSet=CharSet.Ansi, SetLastError=false, ExactSpelling=true)]
		public static extern int viOut16(int vi, short space, int offset, short val16);

		[DllImport("agvisa32.dll", CharSet=CharSet.Ansi, SetLastError=false, ExactSpelling=true)]
		public static extern int viIn32(int vi, short space, int offset, ref int val32);

		[DllImport("agvisa32.dll", CharSet=CharSet.Ansi, SetLastError=false, ExactSpelling=true)]
		public static extern int viOut32(int vi, short space, int offset, int val32);

		/// <summary>
		/// The element types are blittable, so these arrays are pinned and passed by pointer, and
		/// reads land straight in them; length counts elements of the width in the name, so the
		/// array must hold at least that many.
		/// </summary>
		[DllImport("agvisa32.dll", CharSet=CharSet.Ansi, SetLastError=false, ExactSpelling=true)]
		public static extern int viMoveIn8(int vi, short space, int offset, int length, byte[] buf8);

		[DllImport("agvisa32.dll", CharSet=CharSet.Ansi, SetLastError=false, ExactSpelling=true)]
		public static extern int viMoveOut8(int vi, short space, int offset, int length, byte[] buf8);

		[DllImport("agvisa32.dll", CharSet=CharSet.Ansi, SetLastError=false, ExactSpelling=true)]
		public static extern int viMoveIn16(int vi, short space, int offset, int length, short[] buf16);

		[DllImport("agvisa32.dll", CharSet=CharSet.Ansi, SetLastError=false, ExactSpelling=true)]
		public static extern int viMoveOut16(int vi, short space, int offset, int length, short[] buf16);

		[DllImport("agvisa32.dll", CharSet=CharSet.Ansi, SetLastError=false, ExactSpelling=true)]
		public static extern int viMoveIn32(int vi, short space, int offset, int length, int[] buf32);

		[DllImport("agvisa32.dll", CharSet=CharSet.Ansi, SetLastError=false, ExactSpelling=true)]
		public static extern int viMoveOut32(int vi, short space, int offset, int length, int[] buf32);

		[DllImport("agvisa32.dll", CharSet=CharSet.Ansi, SetLastError=false, ExactSpelling=true)]
		public static extern int viMove(int vi, short srcSpace, int srcOffset, short srcWidth,
			short destSpace, int destOffset, short destWidth, int srcLength);

		[DllImport("agvisa32.dll", CharSet=CharSet.Ansi, SetLastError=false, ExactSpelling=true)]
		public static extern int viMoveAsync(int vi, short srcSpace, int srcOffset, short srcWidth,
			short destSpace, int destOffset, short destWidth, int srcLength, ref int jobId);

		/// <summary>
		/// address receives a pointer that viPeek and viPoke use; the mapping ends with
		/// viUnmapAddress.
		/// </summary>
		[DllImport("agvisa32.dll", CharSet=CharSet.Ansi, SetLastError=false, ExactSpelling=true)]
		public static extern int viMapAddress(int vi, short mapSpace, int mapOffset, int mapSize,
			short access, IntPtr suggested, ref IntPtr address);

		[DllImport("agvisa32.dll", CharSet=CharSet.Ansi, SetLastError=false, ExactSpelling=true)]
		public static extern int viUnmapAddress(int vi);

		/// <summary>
		/// The peek and poke calls return void, so they give no status code to check.
		/// </summary>
		[DllImport("agvisa32.dll", CharSet=CharSet.Ansi, SetLastError=false, ExactSpelling=true)]
		public static extern void viPeek8(int vi, IntPtr address, ref byte val8);

		[DllImport("agvisa32.dll", CharSet=CharSet.Ansi, SetLastError=false, ExactSpelling=true)]
		public static extern void viPoke8(int vi, IntPtr address, byte val8);

		[DllImport("agvisa32.dll", CharSet=CharSet.Ansi, SetLastError=false, ExactSpelling=true)]
		public static extern void viPeek16(int vi, IntPtr address, ref short val16);

		[DllImport("agvisa32.dll", CharSet=CharSet.Ansi, SetLastError=false, ExactSpelling=true)]
		public static extern void viPoke16(int vi, IntPtr address, short val16);

		[DllImport("agvisa32.dll", CharSet=CharSet.Ansi, SetLastError=false, ExactSpelling=true)]
		public static extern void viPeek32(int vi, IntPtr address, ref int val32);

		[DllImport("agvisa32.dll", CharSet=CharSet.Ansi, SetLastError=false, ExactSpelling=true)]
		public static extern void viPoke32(int vi, IntPtr address, int val32);

		/// <summary>
		/// offset receives the start of the allocated block, which viMemFree takes back.
		/// </summary>
		[DllImport("agvisa32.dll", CharSet=CharSet.Ansi, SetLastError=false, ExactSpelling=true)]
		public static extern int viMemAlloc(int vi, int size, ref int offset);

		[DllImport("agvisa32.dll", CharSet=CharSet.Ansi, SetLastError=false, ExactSpelling=true)]
		public static extern int viMemFree(int vi, int offset);
		#endregion

		#region Shared and Vendor Specific Operations - GPIB Operations
		
		[DllImport("agvisa32.dll", CharSet=CharSet.Ansi, SetLastError=false, ExactSpelling=true)]
		public static extern int viGpibControlREN(int vi, short mode);

		[DllImport("agvisa32.dll", CharSet=CharSet.Ansi, SetLastError=false, ExactSpelling=true)]
		public static extern int viGpibControlATN(int vi, short mode);

		[DllImport("agvisa32.dll", CharSet=CharSet.Ansi, SetLastError=false, ExactSpelling=true)]
		public static extern int viGpibSendIFC(int vi);

		/// <summary>
		/// Works like viWrite: cnt bytes of cmd go out, and retCnt receives the count that was
		/// sent.
		/// </summary>
		[DllImport("agvisa32.dll", CharSet=CharSet.Ansi, SetLastError=false, ExactSpelling=true)]
		public static extern int viGpibCommand(int vi, [In] byte[] cmd, int cnt, ref int retCnt);

		[DllImport("agvisa32.dll", CharSet=CharSet.Ansi, SetLastError=false, ExactSpelling=true)]
		public static extern int viGpibPassControl(int vi, short primAddr, short secAddr);
		#endregion

		#region Shared and Vendor Specific Operations - VXI Operations

		/// <summary>
		/// response receives the reply when mode asks for one.
		/// </summary>
		[DllImport("agvisa32.dll", CharSet=CharSet.Ansi, SetLastError=false, ExactSpelling=true)]
		public static extern int viVxiCommandQuery(int vi, short mode, int cmd, ref int response);
		#endregion

		#region Shared Operations - VXISHARE Operations
		
		[DllImport("agvisa32.dll", CharSet=CharSet.Ansi, SetLastError=false, ExactSpelling=true)]
		public static extern int viAssertUtilSignal(int vi, short line);

		[DllImport("agvisa32.dll", CharSet=CharSet.Ansi, SetLastError=false, ExactSpelling=true)]
		public static extern int viAssertIntrSignal(int vi, short mode, int statusID);

		/// <summary>
		/// viUnmapTrigger takes the same source and destination lines to undo a mapping.
		/// </summary>
		[DllImport("agvisa32.dll", CharSet=CharSet.Ansi, SetLastError=false, ExactSpelling=true)]
		public static extern int viMapTrigger(int vi, short trigSrc, short trigDest, short mode);

		[DllImport("agvisa32.dll", CharSet=CharSet.Ansi, SetLastError=false, ExactSpelling=true)]
		public static extern int viUnmapTrigger(int vi, short trigSrc, short trigDest);
		#endregion
	}
}
