// The native VISA library entry points (visa64.dll) that Visa forwards to; declarations only.
using System.Runtime.InteropServices;
using System.Text;

namespace Agilent.TMFramework.Connectivity.IoConfiguration
{
	/// <summary>VISA entry points of visa64.dll, used in 64-bit processes.</summary>
	public static class Visa64
	{
		private const string VisaDll = "visa64.dll";

		[DllImport(VisaDll, EntryPoint = "viOpenDefaultRM", CharSet = CharSet.Ansi)]
		public static extern int viOpenDefaultRM(out int sesn);

		[DllImport(VisaDll, EntryPoint = "viGetDefaultRM", CharSet = CharSet.Ansi)]
		public static extern int viGetDefaultRM(out int sesn);

		[DllImport(VisaDll, EntryPoint = "viFindRsrc", CharSet = CharSet.Ansi)]
		public static extern int viFindRsrc(int sesn, string expr, out int vi, out int retCount, StringBuilder desc);

		[DllImport(VisaDll, EntryPoint = "viFindNext", CharSet = CharSet.Ansi)]
		public static extern int viFindNext(int vi, StringBuilder desc);

		[DllImport(VisaDll, EntryPoint = "viParseRsrc", CharSet = CharSet.Ansi)]
		public static extern int viParseRsrc(int sesn, string desc, ref short intfType, ref short intfNum);

		[DllImport(VisaDll, EntryPoint = "viParseRsrcEx", CharSet = CharSet.Ansi)]
		public static extern int viParseRsrcEx(int sesn, string desc, ref short intfType, ref short intfNum, StringBuilder rsrcClass, StringBuilder expandedUnaliasedName, StringBuilder aliasIfExists);

		[DllImport(VisaDll, EntryPoint = "viOpen", CharSet = CharSet.Ansi)]
		public static extern int viOpen(int sesn, string viDesc, int mode, int timeout, out int vi);

		[DllImport(VisaDll, EntryPoint = "viClose", CharSet = CharSet.Ansi)]
		public static extern int viClose(int vi);

		[DllImport(VisaDll, EntryPoint = "viGetAttribute", CharSet = CharSet.Ansi)]
		public static extern int viGetAttribute(int vi, int attrName, out byte attrValue);

		[DllImport(VisaDll, EntryPoint = "viGetAttribute", CharSet = CharSet.Ansi)]
		public static extern int viGetAttribute(int vi, int attrName, out short attrValue);

		[DllImport(VisaDll, EntryPoint = "viGetAttribute", CharSet = CharSet.Ansi)]
		public static extern int viGetAttribute(int vi, int attrName, out int attrValue);

		[DllImport(VisaDll, EntryPoint = "viGetAttribute", CharSet = CharSet.Ansi)]
		public static extern int viGetAttribute(int vi, int attrName, StringBuilder attrValue);

		[DllImport(VisaDll, EntryPoint = "viSetAttribute", CharSet = CharSet.Ansi)]
		public static extern int viSetAttribute(int vi, int attrName, byte attrValue);

		[DllImport(VisaDll, EntryPoint = "viSetAttribute", CharSet = CharSet.Ansi)]
		public static extern int viSetAttribute(int vi, int attrName, short attrValue);

		[DllImport(VisaDll, EntryPoint = "viSetAttribute", CharSet = CharSet.Ansi)]
		public static extern int viSetAttribute(int vi, int attrName, int attrValue);

		[DllImport(VisaDll, EntryPoint = "viStatusDesc", CharSet = CharSet.Ansi)]
		public static extern int viStatusDesc(int vi, int status, StringBuilder desc);

		[DllImport(VisaDll, EntryPoint = "viTerminate", CharSet = CharSet.Ansi)]
		public static extern int viTerminate(int vi, short degree, int jobId);

		[DllImport(VisaDll, EntryPoint = "viLock", CharSet = CharSet.Ansi)]
		public static extern int viLock(int vi, int lockType, int timeout, string requestedKey, StringBuilder accessKey);

		[DllImport(VisaDll, EntryPoint = "viUnlock", CharSet = CharSet.Ansi)]
		public static extern int viUnlock(int vi);

		[DllImport(VisaDll, EntryPoint = "viEnableEvent", CharSet = CharSet.Ansi)]
		public static extern int viEnableEvent(int vi, int eventType, short mechanism, int context);

		[DllImport(VisaDll, EntryPoint = "viDisableEvent", CharSet = CharSet.Ansi)]
		public static extern int viDisableEvent(int vi, int eventType, short mechanism);

		[DllImport(VisaDll, EntryPoint = "viDiscardEvents", CharSet = CharSet.Ansi)]
		public static extern int viDiscardEvents(int vi, int eventType, short mechanism);

		[DllImport(VisaDll, EntryPoint = "viWaitOnEvent", CharSet = CharSet.Ansi)]
		public static extern int viWaitOnEvent(int vi, int inEventType, int timeout, ref int outEventType, ref int outEventContext);

		[DllImport(VisaDll, EntryPoint = "viInstallHandler", CharSet = CharSet.Ansi)]
		public static extern int viInstallHandler(int vi, int eventType, viEventHandler handler, int UserHandle);

		[DllImport(VisaDll, EntryPoint = "viUninstallHandler", CharSet = CharSet.Ansi)]
		public static extern int viUninstallHandler(int vi, int eventType, viEventHandler handler, int userHandle);

		[DllImport(VisaDll, EntryPoint = "viRead", CharSet = CharSet.Ansi)]
		public static extern int viRead(int vi, byte[] buffer, int count, out int retCount);

		[DllImport(VisaDll, EntryPoint = "viReadAsync", CharSet = CharSet.Ansi)]
		public static extern int viReadAsync(int vi, byte[] buffer, int count, out int jobId);

		[DllImport(VisaDll, EntryPoint = "viReadToFile", CharSet = CharSet.Ansi)]
		public static extern int viReadToFile(int vi, string filename, int count, ref int retCount);

		[DllImport(VisaDll, EntryPoint = "viWrite", CharSet = CharSet.Ansi)]
		public static extern int viWrite(int vi, byte[] buffer, int count, out int retCount);

		[DllImport(VisaDll, EntryPoint = "viWriteAsync", CharSet = CharSet.Ansi)]
		public static extern int viWriteAsync(int vi, byte[] buffer, int count, out int jobId);

		[DllImport(VisaDll, EntryPoint = "viWriteFromFile", CharSet = CharSet.Ansi)]
		public static extern int viWriteFromFile(int vi, string filename, int count, ref int retCount);

		[DllImport(VisaDll, EntryPoint = "viAssertTrigger", CharSet = CharSet.Ansi)]
		public static extern int viAssertTrigger(int vi, short protocol);

		[DllImport(VisaDll, EntryPoint = "viReadSTB", CharSet = CharSet.Ansi)]
		public static extern int viReadSTB(int vi, ref short status);

		[DllImport(VisaDll, EntryPoint = "viClear", CharSet = CharSet.Ansi)]
		public static extern int viClear(int vi);

		[DllImport(VisaDll, EntryPoint = "viSetBuf", CharSet = CharSet.Ansi)]
		public static extern int viSetBuf(int vi, short mask, int bufSize);

		[DllImport(VisaDll, EntryPoint = "viFlush", CharSet = CharSet.Ansi)]
		public static extern int viFlush(int vi, short mask);

		[DllImport(VisaDll, EntryPoint = "viBufWrite", CharSet = CharSet.Ansi)]
		public static extern int viBufWrite(int vi, byte[] buffer, int count, out int retCount);

		[DllImport(VisaDll, EntryPoint = "viBufRead", CharSet = CharSet.Ansi)]
		public static extern int viBufRead(int vi, byte[] buffer, int count, out int retCount);

		[DllImport(VisaDll, EntryPoint = "viPrintf", CharSet = CharSet.Ansi)]
		public static extern int viPrintf(int vi, string writeFmt);

		[DllImport(VisaDll, EntryPoint = "viPrintf", CharSet = CharSet.Ansi)]
		public static extern int viPrintf(int vi, string writeFmt, int[] arr);

		[DllImport(VisaDll, EntryPoint = "viPrintf", CharSet = CharSet.Ansi)]
		public static extern int viPrintf(int vi, string writeFmt, short[] arr);

		[DllImport(VisaDll, EntryPoint = "viPrintf", CharSet = CharSet.Ansi)]
		public static extern int viPrintf(int vi, string writeFmt, float[] arr);

		[DllImport(VisaDll, EntryPoint = "viPrintf", CharSet = CharSet.Ansi)]
		public static extern int viPrintf(int vi, string writeFmt, double[] arr);

		[DllImport(VisaDll, EntryPoint = "viPrintf", CharSet = CharSet.Ansi)]
		public static extern int viPrintf(int vi, string writeFmt, byte[] arr);

		[DllImport(VisaDll, EntryPoint = "viPrintf", CharSet = CharSet.Ansi)]
		public static extern int viPrintf(int vi, string writeFmt, string arr);

		[DllImport(VisaDll, EntryPoint = "viPrintf", CharSet = CharSet.Ansi)]
		public static extern int viPrintf(int vi, string writeFmt, int arr);

		[DllImport(VisaDll, EntryPoint = "viPrintf", CharSet = CharSet.Ansi)]
		public static extern int viPrintf(int vi, string writeFmt, short arr);

		[DllImport(VisaDll, EntryPoint = "viPrintf", CharSet = CharSet.Ansi)]
		public static extern int viPrintf(int vi, string writeFmt, float arr);

		[DllImport(VisaDll, EntryPoint = "viPrintf", CharSet = CharSet.Ansi)]
		public static extern int viPrintf(int vi, string writeFmt, double arr);

		[DllImport(VisaDll, EntryPoint = "viPrintf", CharSet = CharSet.Ansi)]
		public static extern int viPrintf(int vi, string writeFmt, byte arr);

		[DllImport(VisaDll, EntryPoint = "viSPrintf", CharSet = CharSet.Ansi)]
		public static extern int viSPrintf(int vi, StringBuilder buffer, string writeFmt);

		[DllImport(VisaDll, EntryPoint = "viSPrintf", CharSet = CharSet.Ansi)]
		public static extern int viSPrintf(int vi, StringBuilder buffer, string writeFmt, int[] arr);

		[DllImport(VisaDll, EntryPoint = "viSPrintf", CharSet = CharSet.Ansi)]
		public static extern int viSPrintf(int vi, StringBuilder buffer, string writeFmt, short[] arr);

		[DllImport(VisaDll, EntryPoint = "viSPrintf", CharSet = CharSet.Ansi)]
		public static extern int viSPrintf(int vi, StringBuilder buffer, string writeFmt, float[] arr);

		[DllImport(VisaDll, EntryPoint = "viSPrintf", CharSet = CharSet.Ansi)]
		public static extern int viSPrintf(int vi, StringBuilder buffer, string writeFmt, double[] arr);

		[DllImport(VisaDll, EntryPoint = "viSPrintf", CharSet = CharSet.Ansi)]
		public static extern int viSPrintf(int vi, StringBuilder buffer, string writeFmt, byte[] arr);

		[DllImport(VisaDll, EntryPoint = "viSPrintf", CharSet = CharSet.Ansi)]
		public static extern int viSPrintf(int vi, StringBuilder buffer, string writeFmt, string arr);

		[DllImport(VisaDll, EntryPoint = "viSPrintf", CharSet = CharSet.Ansi)]
		public static extern int viSPrintf(int vi, StringBuilder buffer, string writeFmt, int arr);

		[DllImport(VisaDll, EntryPoint = "viSPrintf", CharSet = CharSet.Ansi)]
		public static extern int viSPrintf(int vi, StringBuilder buffer, string writeFmt, short arr);

		[DllImport(VisaDll, EntryPoint = "viSPrintf", CharSet = CharSet.Ansi)]
		public static extern int viSPrintf(int vi, StringBuilder buffer, string writeFmt, float arr);

		[DllImport(VisaDll, EntryPoint = "viSPrintf", CharSet = CharSet.Ansi)]
		public static extern int viSPrintf(int vi, StringBuilder buffer, string writeFmt, double arr);

		[DllImport(VisaDll, EntryPoint = "viSPrintf", CharSet = CharSet.Ansi)]
		public static extern int viSPrintf(int vi, StringBuilder buffer, string writeFmt, byte arr);

		[DllImport(VisaDll, EntryPoint = "viScanf", CharSet = CharSet.Ansi)]
		public static extern int viScanf(int vi, string readFmt);

		[DllImport(VisaDll, EntryPoint = "viScanf", CharSet = CharSet.Ansi)]
		public static extern int viScanf(int vi, string readFmt, int[] arr);

		[DllImport(VisaDll, EntryPoint = "viScanf", CharSet = CharSet.Ansi)]
		public static extern int viScanf(int vi, string readFmt, short[] arr);

		[DllImport(VisaDll, EntryPoint = "viScanf", CharSet = CharSet.Ansi)]
		public static extern int viScanf(int vi, string readFmt, float[] arr);

		[DllImport(VisaDll, EntryPoint = "viScanf", CharSet = CharSet.Ansi)]
		public static extern int viScanf(int vi, string readFmt, double[] arr);

		[DllImport(VisaDll, EntryPoint = "viScanf", CharSet = CharSet.Ansi)]
		public static extern int viScanf(int vi, string readFmt, byte[] arr);

		[DllImport(VisaDll, EntryPoint = "viScanf", CharSet = CharSet.Ansi)]
		public static extern int viScanf(int vi, string readFmt, ref int count, int[] arr);

		[DllImport(VisaDll, EntryPoint = "viScanf", CharSet = CharSet.Ansi)]
		public static extern int viScanf(int vi, string readFmt, ref int count, short[] arr);

		[DllImport(VisaDll, EntryPoint = "viScanf", CharSet = CharSet.Ansi)]
		public static extern int viScanf(int vi, string readFmt, ref int count, float[] arr);

		[DllImport(VisaDll, EntryPoint = "viScanf", CharSet = CharSet.Ansi)]
		public static extern int viScanf(int vi, string readFmt, ref int count, double[] arr);

		[DllImport(VisaDll, EntryPoint = "viScanf", CharSet = CharSet.Ansi)]
		public static extern int viScanf(int vi, string readFmt, ref int count, byte[] arr);

		[DllImport(VisaDll, EntryPoint = "viScanf", CharSet = CharSet.Ansi)]
		public static extern int viScanf(int vi, string readFmt, StringBuilder arg);

		[DllImport(VisaDll, EntryPoint = "viScanf", CharSet = CharSet.Ansi)]
		public static extern int viScanf(int vi, string readFmt, ref int stringSize, StringBuilder arg);

		[DllImport(VisaDll, EntryPoint = "viScanf", CharSet = CharSet.Ansi)]
		public static extern int viScanf(int vi, string readFmt, out int arg);

		[DllImport(VisaDll, EntryPoint = "viScanf", CharSet = CharSet.Ansi)]
		public static extern int viScanf(int vi, string readFmt, out short arg);

		[DllImport(VisaDll, EntryPoint = "viScanf", CharSet = CharSet.Ansi)]
		public static extern int viScanf(int vi, string readFmt, out float arg);

		[DllImport(VisaDll, EntryPoint = "viScanf", CharSet = CharSet.Ansi)]
		public static extern int viScanf(int vi, string readFmt, out double arg);

		[DllImport(VisaDll, EntryPoint = "viScanf", CharSet = CharSet.Ansi)]
		public static extern int viScanf(int vi, string readFmt, out byte arg);

		[DllImport(VisaDll, EntryPoint = "viSScanf", CharSet = CharSet.Ansi)]
		public static extern int viSScanf(int vi, string buffer, string readFmt);

		[DllImport(VisaDll, EntryPoint = "viSScanf", CharSet = CharSet.Ansi)]
		public static extern int viSScanf(int vi, string buffer, string readFmt, int[] arr);

		[DllImport(VisaDll, EntryPoint = "viSScanf", CharSet = CharSet.Ansi)]
		public static extern int viSScanf(int vi, string buffer, string readFmt, short[] arr);

		[DllImport(VisaDll, EntryPoint = "viSScanf", CharSet = CharSet.Ansi)]
		public static extern int viSScanf(int vi, string buffer, string readFmt, float[] arr);

		[DllImport(VisaDll, EntryPoint = "viSScanf", CharSet = CharSet.Ansi)]
		public static extern int viSScanf(int vi, string buffer, string readFmt, double[] arr);

		[DllImport(VisaDll, EntryPoint = "viSScanf", CharSet = CharSet.Ansi)]
		public static extern int viSScanf(int vi, string buffer, string readFmt, byte[] arr);

		[DllImport(VisaDll, EntryPoint = "viSScanf", CharSet = CharSet.Ansi)]
		public static extern int viSScanf(int vi, string buffer, string readFmt, ref int count, int[] arr);

		[DllImport(VisaDll, EntryPoint = "viSScanf", CharSet = CharSet.Ansi)]
		public static extern int viSScanf(int vi, string buffer, string readFmt, ref int count, short[] arr);

		[DllImport(VisaDll, EntryPoint = "viSScanf", CharSet = CharSet.Ansi)]
		public static extern int viSScanf(int vi, string buffer, string readFmt, ref int count, float[] arr);

		[DllImport(VisaDll, EntryPoint = "viSScanf", CharSet = CharSet.Ansi)]
		public static extern int viSScanf(int vi, string buffer, string readFmt, ref int count, double[] arr);

		[DllImport(VisaDll, EntryPoint = "viSScanf", CharSet = CharSet.Ansi)]
		public static extern int viSScanf(int vi, string buffer, string readFmt, ref int count, byte[] arr);

		[DllImport(VisaDll, EntryPoint = "viSScanf", CharSet = CharSet.Ansi)]
		public static extern int viSScanf(int vi, string buffer, string readFmt, StringBuilder arg);

		[DllImport(VisaDll, EntryPoint = "viSScanf", CharSet = CharSet.Ansi)]
		public static extern int viSScanf(int vi, string buffer, string readFmt, ref int stringSize, StringBuilder arg);

		[DllImport(VisaDll, EntryPoint = "viSScanf", CharSet = CharSet.Ansi)]
		public static extern int viSScanf(int vi, string buffer, string readFmt, out int arg);

		[DllImport(VisaDll, EntryPoint = "viSScanf", CharSet = CharSet.Ansi)]
		public static extern int viSScanf(int vi, string buffer, string readFmt, out short arg);

		[DllImport(VisaDll, EntryPoint = "viSScanf", CharSet = CharSet.Ansi)]
		public static extern int viSScanf(int vi, string buffer, string readFmt, out float arg);

		[DllImport(VisaDll, EntryPoint = "viSScanf", CharSet = CharSet.Ansi)]
		public static extern int viSScanf(int vi, string buffer, string readFmt, out double arg);

		[DllImport(VisaDll, EntryPoint = "viSScanf", CharSet = CharSet.Ansi)]
		public static extern int viSScanf(int vi, string buffer, string readFmt, out byte arg);

		[DllImport(VisaDll, EntryPoint = "viIn8", CharSet = CharSet.Ansi)]
		public static extern int viIn8(int vi, short accSpace, int offset, out byte val8);

		[DllImport(VisaDll, EntryPoint = "viOut8", CharSet = CharSet.Ansi)]
		public static extern int viOut8(int vi, short accSpace, int offset, byte val8);

		[DllImport(VisaDll, EntryPoint = "viIn16", CharSet = CharSet.Ansi)]
		public static extern int viIn16(int vi, short accSpace, int offset, out short val16);

		[DllImport(VisaDll, EntryPoint = "viOut16", CharSet = CharSet.Ansi)]
		public static extern int viOut16(int vi, short accSpace, int offset, short val16);

		[DllImport(VisaDll, EntryPoint = "viIn32", CharSet = CharSet.Ansi)]
		public static extern int viIn32(int vi, short accSpace, int offset, out int val32);

		[DllImport(VisaDll, EntryPoint = "viOut32", CharSet = CharSet.Ansi)]
		public static extern int viOut32(int vi, short accSpace, int offset, int val32);

		[DllImport(VisaDll, EntryPoint = "viMoveIn8", CharSet = CharSet.Ansi)]
		public static extern int viMoveIn8(int vi, short accSpace, int offset, int length, byte[] buf8);

		[DllImport(VisaDll, EntryPoint = "viMoveOut8", CharSet = CharSet.Ansi)]
		public static extern int viMoveOut8(int vi, short accSpace, int offset, int length, byte[] buf8);

		[DllImport(VisaDll, EntryPoint = "viMoveIn16", CharSet = CharSet.Ansi)]
		public static extern int viMoveIn16(int vi, short accSpace, int offset, int length, short[] buf16);

		[DllImport(VisaDll, EntryPoint = "viMoveOut16", CharSet = CharSet.Ansi)]
		public static extern int viMoveOut16(int vi, short accSpace, int offset, int length, short[] buf16);

		[DllImport(VisaDll, EntryPoint = "viMoveIn32", CharSet = CharSet.Ansi)]
		public static extern int viMoveIn32(int vi, short accSpace, int offset, int length, int[] buf32);

		[DllImport(VisaDll, EntryPoint = "viMoveOut32", CharSet = CharSet.Ansi)]
		public static extern int viMoveOut32(int vi, short accSpace, int offset, int length, int[] buf32);

		[DllImport(VisaDll, EntryPoint = "viMove", CharSet = CharSet.Ansi)]
		public static extern int viMove(int vi, short srcSpace, int srcOffset, short srcWidth, short destSpace, int destOffset, short destWidth, int srcLength);

		[DllImport(VisaDll, EntryPoint = "viMoveAsync", CharSet = CharSet.Ansi)]
		public static extern int viMoveAsync(int vi, short srcSpace, int srcOffset, short srcWidth, short destSpace, int destOffset, short destWidth, int srcLength, out int jobId);

		[DllImport(VisaDll, EntryPoint = "viMapAddress", CharSet = CharSet.Ansi)]
		public static extern int viMapAddress(int vi, short mapSpace, int mapOffset, int mapSize, short accMode, int suggested, out int address);

		[DllImport(VisaDll, EntryPoint = "viUnmapAddress", CharSet = CharSet.Ansi)]
		public static extern int viUnmapAddress(int vi);

		[DllImport(VisaDll, EntryPoint = "viPeek8", CharSet = CharSet.Ansi)]
		public static extern void viPeek8(int vi, int address, out byte val8);

		[DllImport(VisaDll, EntryPoint = "viPoke8", CharSet = CharSet.Ansi)]
		public static extern void viPoke8(int vi, int address, byte val8);

		[DllImport(VisaDll, EntryPoint = "viPeek16", CharSet = CharSet.Ansi)]
		public static extern void viPeek16(int vi, int address, out short val16);

		[DllImport(VisaDll, EntryPoint = "viPoke16", CharSet = CharSet.Ansi)]
		public static extern void viPoke16(int vi, int address, short val16);

		[DllImport(VisaDll, EntryPoint = "viPeek32", CharSet = CharSet.Ansi)]
		public static extern void viPeek32(int vi, int address, out int val32);

		[DllImport(VisaDll, EntryPoint = "viPoke32", CharSet = CharSet.Ansi)]
		public static extern void viPoke32(int vi, int address, int val32);

		[DllImport(VisaDll, EntryPoint = "viIn64", CharSet = CharSet.Ansi)]
		public static extern int viIn64(int vi, short accSpace, int offset, out long val64);

		[DllImport(VisaDll, EntryPoint = "viOut64", CharSet = CharSet.Ansi)]
		public static extern int viOut64(int vi, short accSpace, int offset, long val64);

		[DllImport(VisaDll, EntryPoint = "viIn8Ex", CharSet = CharSet.Ansi)]
		public static extern int viIn8Ex(int vi, short accSpace, long offset, out byte val8);

		[DllImport(VisaDll, EntryPoint = "viOut8Ex", CharSet = CharSet.Ansi)]
		public static extern int viOut8Ex(int vi, short accSpace, long offset, byte val8);

		[DllImport(VisaDll, EntryPoint = "viIn16Ex", CharSet = CharSet.Ansi)]
		public static extern int viIn16Ex(int vi, short accSpace, long offset, out short val16);

		[DllImport(VisaDll, EntryPoint = "viOut16Ex", CharSet = CharSet.Ansi)]
		public static extern int viOut16Ex(int vi, short accSpace, long offset, short val16);

		[DllImport(VisaDll, EntryPoint = "viIn32Ex", CharSet = CharSet.Ansi)]
		public static extern int viIn32Ex(int vi, short accSpace, long offset, out int val32);

		[DllImport(VisaDll, EntryPoint = "viOut32Ex", CharSet = CharSet.Ansi)]
		public static extern int viOut32Ex(int vi, short accSpace, long offset, int val32);

		[DllImport(VisaDll, EntryPoint = "viIn64Ex", CharSet = CharSet.Ansi)]
		public static extern int viIn64Ex(int vi, short accSpace, long offset, out long val64);

		[DllImport(VisaDll, EntryPoint = "viOut64Ex", CharSet = CharSet.Ansi)]
		public static extern int viOut64Ex(int vi, short accSpace, long offset, long val64);

		[DllImport(VisaDll, EntryPoint = "viMoveIn64", CharSet = CharSet.Ansi)]
		public static extern int viMoveIn64(int vi, short accSpace, int offset, int length, long[] buf64);

		[DllImport(VisaDll, EntryPoint = "viMoveOut64", CharSet = CharSet.Ansi)]
		public static extern int viMoveOut64(int vi, short accSpace, int offset, int length, long[] buf64);

		[DllImport(VisaDll, EntryPoint = "viMoveIn8Ex", CharSet = CharSet.Ansi)]
		public static extern int viMoveIn8Ex(int vi, short accSpace, long offset, int length, byte[] buf8);

		[DllImport(VisaDll, EntryPoint = "viMoveOut8Ex", CharSet = CharSet.Ansi)]
		public static extern int viMoveOut8Ex(int vi, short accSpace, long offset, int length, byte[] buf8);

		[DllImport(VisaDll, EntryPoint = "viMoveIn16Ex", CharSet = CharSet.Ansi)]
		public static extern int viMoveIn16Ex(int vi, short accSpace, long offset, int length, short[] buf16);

		[DllImport(VisaDll, EntryPoint = "viMoveOut16Ex", CharSet = CharSet.Ansi)]
		public static extern int viMoveOut16Ex(int vi, short accSpace, long offset, int length, short[] buf16);

		[DllImport(VisaDll, EntryPoint = "viMoveIn32Ex", CharSet = CharSet.Ansi)]
		public static extern int viMoveIn32Ex(int vi, short accSpace, long offset, int length, int[] buf32);

		[DllImport(VisaDll, EntryPoint = "viMoveOut32Ex", CharSet = CharSet.Ansi)]
		public static extern int viMoveOut32Ex(int vi, short accSpace, long offset, int length, int[] buf32);

		[DllImport(VisaDll, EntryPoint = "viMoveIn64Ex", CharSet = CharSet.Ansi)]
		public static extern int viMoveIn64Ex(int vi, short accSpace, long offset, int length, long[] buf64);

		[DllImport(VisaDll, EntryPoint = "viMoveOut64Ex", CharSet = CharSet.Ansi)]
		public static extern int viMoveOut64Ex(int vi, short accSpace, long offset, int length, long[] buf64);

		[DllImport(VisaDll, EntryPoint = "viMoveEx", CharSet = CharSet.Ansi)]
		public static extern int viMoveEx(int vi, short srcSpace, long srcOffset, short srcWidth, short destSpace, long destOffset, short destWidth, int srcLength);

		[DllImport(VisaDll, EntryPoint = "viMoveAsyncEx", CharSet = CharSet.Ansi)]
		public static extern int viMoveAsyncEx(int vi, short srcSpace, long srcOffset, short srcWidth, short destSpace, long destOffset, short destWidth, int srcLength, out int jobId);

		[DllImport(VisaDll, EntryPoint = "viMapAddressEx", CharSet = CharSet.Ansi)]
		public static extern int viMapAddressEx(int vi, short mapSpace, long mapOffset, int mapSize, short accMode, int suggested, out int address);

		[DllImport(VisaDll, EntryPoint = "viMemAllocEx", CharSet = CharSet.Ansi)]
		public static extern int viMemAllocEx(int vi, int memSize, out long offset);

		[DllImport(VisaDll, EntryPoint = "viMemFreeEx", CharSet = CharSet.Ansi)]
		public static extern int viMemFreeEx(int vi, long offset);

		[DllImport(VisaDll, EntryPoint = "viPeek64", CharSet = CharSet.Ansi)]
		public static extern void viPeek64(int vi, int address, out long val64);

		[DllImport(VisaDll, EntryPoint = "viPoke64", CharSet = CharSet.Ansi)]
		public static extern void viPoke64(int vi, int address, long val64);

		[DllImport(VisaDll, EntryPoint = "viMemAlloc", CharSet = CharSet.Ansi)]
		public static extern int viMemAlloc(int vi, int memSize, out int offset);

		[DllImport(VisaDll, EntryPoint = "viMemFree", CharSet = CharSet.Ansi)]
		public static extern int viMemFree(int vi, int offset);

		[DllImport(VisaDll, EntryPoint = "viGpibControlREN", CharSet = CharSet.Ansi)]
		public static extern int viGpibControlREN(int vi, short mode);

		[DllImport(VisaDll, EntryPoint = "viGpibControlATN", CharSet = CharSet.Ansi)]
		public static extern int viGpibControlATN(int vi, short mode);

		[DllImport(VisaDll, EntryPoint = "viGpibSendIFC", CharSet = CharSet.Ansi)]
		public static extern int viGpibSendIFC(int vi);

		[DllImport(VisaDll, EntryPoint = "viGpibCommand", CharSet = CharSet.Ansi)]
		public static extern int viGpibCommand(int vi, string buffer, int count, out int retCount);

		[DllImport(VisaDll, EntryPoint = "viGpibPassControl", CharSet = CharSet.Ansi)]
		public static extern int viGpibPassControl(int vi, short primAddr, short secAddr);

		[DllImport(VisaDll, EntryPoint = "viVxiCommandQuery", CharSet = CharSet.Ansi)]
		public static extern int viVxiCommandQuery(int vi, short mode, int devCmd, out int devResponse);

		[DllImport(VisaDll, EntryPoint = "viAssertUtilSignal", CharSet = CharSet.Ansi)]
		public static extern int viAssertUtilSignal(int vi, short line);

		[DllImport(VisaDll, EntryPoint = "viAssertIntrSignal", CharSet = CharSet.Ansi)]
		public static extern int viAssertIntrSignal(int vi, short mode, int statusID);

		[DllImport(VisaDll, EntryPoint = "viMapTrigger", CharSet = CharSet.Ansi)]
		public static extern int viMapTrigger(int vi, short trigSrc, short trigDest, short mode);

		[DllImport(VisaDll, EntryPoint = "viUnmapTrigger", CharSet = CharSet.Ansi)]
		public static extern int viUnmapTrigger(int vi, short trigSrc, short trigDest);

		[DllImport(VisaDll, EntryPoint = "viUsbControlOut", CharSet = CharSet.Ansi)]
		public static extern int viUsbControlOut(int vi, short bmRequestType, short bRequest, short wValue, short wIndex, short wLength, byte[] buf);

		[DllImport(VisaDll, EntryPoint = "viUsbControlIn", CharSet = CharSet.Ansi)]
		public static extern int viUsbControlIn(int vi, short bmRequestType, short bRequest, short wValue, short wIndex, short wLength, byte[] buf, out short retCnt);
	}
}
