using System;
using System.Runtime.InteropServices; // MarshalAs, UnmanagedType, SizeConst
using System.Runtime.ConstrainedExecution;	// RuntimeHelpers
using System.Security; // SecurityCriticalAttribute
using System.Security.Permissions; // PermissionSet, SecurityPermission, SecurityPermissionFlag, StrongNameIdentityPermission
namespace Agilent.TMFramework.Connectivity
{
	/// <summary>
	/// Security settings for a resource process lock mutex.
	/// </summary>
	public sealed class SecurityInfo
	{
		//SE_DS_OBJECT = 0x00000002L
		//SE_KERNEL_OBJECT = 6
		//SECURITY_INFORMATION
		//	OWNER_SECURIT_INFORMATION	= 0x00000001L
		//	GROUP_SECURITY_INFORMATION	= 0x00000002L
		//	DACL_SECURITY_INFORMATION	= 0x00000004L
		public const int DACL_SECURITY_INFORMATION = 0x00000004;
		/// <summary>
		/// SE_WINDOW_OBJECT selects a window station or desktop handle as objectType;
		/// DACL_SECURITY_INFORMATION as securityInfo applies only pDacl.
		/// </summary>
		public const int SE_WINDOW_OBJECT = 0x00000007;
		/// <summary>
		/// P/Invoke method to set the window object security info.
		/// </summary>
		/// <param name="handle">Object handle.</param>
		/// <param name="objectType">Type of the object.</param>
		/// <param name="securityInfo">Flag for what to set.</param>
		/// <param name="psidOwner">Optional owner to set.</param>
		/// <param name="psidGroup">Optional group to set.</param>
		/// <param name="pDacl">Optional discretionary access control right to set.</param>
		/// <param name="pSacl">Optional system access control right to set.</param>
		/// <returns>Security status (ERROR_SUCCESS if succeeded).</returns>
		[DllImport("advapi32.dll", CharSet = CharSet.Ansi,
			ExactSpelling = true, CallingConvention = CallingConvention.StdCall)]
		public static extern int SetSecurityInfo(IntPtr handle, int objectType, int securityInfo,
			IntPtr psidOwner, IntPtr psidGroup, IntPtr pDacl, IntPtr pSacl);

		/// <summary>
		/// Same value as IntPtr.Zero; passed for the owner, group and SACL pointers, which
		/// SetSecurityInfo ignores unless their flags are set in securityInfo.
		/// </summary>
		public static IntPtr nullPointer = new IntPtr(0);

		/// <summary>
		/// Private constructor to prevent multiple instances of the Security class instantiated.
		/// </summary>
		private SecurityInfo()
		{
		}

	}
}
