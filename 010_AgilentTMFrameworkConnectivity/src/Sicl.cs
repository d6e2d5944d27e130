using System;
using System.Runtime.InteropServices;

namespace Agilent.TMFramework.Connectivity
{
	/// <summary>
	/// The SICL library (sicl32.dll) entry points that the parts call.
	/// </summary>
	public class Sicl
	{
		private const string SiclDll = "sicl32.dll";

		/// <summary>
		/// VXI resource-manager information of one device (ivxirminfo). Same layout as
		/// AgilentIOServerInterface.VxiInfoClass; it crosses the remoting boundary, so it is
		/// serializable.
		/// </summary>
		[Serializable]
		[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
		public struct VxiInfo
		{
			public short lAddr;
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
			[MarshalAs(UnmanagedType.ByValArray, SizeConst = 8)]
			public short[] intHandler;
			[MarshalAs(UnmanagedType.ByValArray, SizeConst = 8)]
			public short[] interrupter;
			[MarshalAs(UnmanagedType.ByValArray, SizeConst = 10)]
			public short[] fill;
		}

		[DllImport(SiclDll, CharSet = CharSet.Ansi)]
		public static extern int iopen(string addr);

		[DllImport(SiclDll)]
		public static extern int iclose(int id);

		[DllImport(SiclDll)]
		public static extern int itimeout(int id, int tval);

		[DllImport(SiclDll)]
		public static extern int icmd(int id, int docmd, byte[] data);

		[DllImport(SiclDll)]
		public static extern int icmd(int id, int docmd, int[] data);

		[DllImport(SiclDll)]
		public static extern int igeterrno();

		[DllImport(SiclDll, EntryPoint = "igeterrstr")]
		private static extern IntPtr igeterrstr_native(int errcode);

		public static string igeterrstr(int errcode)
		{
			return Marshal.PtrToStringAnsi(igeterrstr_native(errcode));
		}

		[DllImport(SiclDll)]
		public static extern int igetintftype(int id, ref int pdata);

		[DllImport(SiclDll)]
		public static extern int igetsesstype(int id, ref int pdata);

		[DllImport(SiclDll)]
		public static extern int igpibbusstatus(int id, int request, ref int result);

		[DllImport(SiclDll)]
		public static extern int igpibatnctl(int id, int atnval);

		[DllImport(SiclDll)]
		public static extern int igpibsendcmd(int id, byte[] buf, int length);

		[DllImport(SiclDll)]
		public static extern int ivxirminfo(int id, int laddr, ref VxiInfo info);

		[DllImport(SiclDll)]
		public static extern int ivxiwaitnormop(int id);

		[DllImport(SiclDll)]
		public static extern int ilock(int id);

		[DllImport(SiclDll)]
		public static extern int iunlock(int id);

		[DllImport(SiclDll)]
		public static extern int sicl_read_hw_info();
	}
}
