namespace Agilent.TMFramework.Connectivity
{
	/// <summary>VISA's null value for sessions and open modes.</summary>
	public static class VisaConstants
	{
		public const int VI_NULL = 0;
	}

	/// <summary>VISA status codes the code reports itself.</summary>
	public static class VisaStatusCode
	{
		/// <summary>The VISA library could not be loaded (0xBFFF009E).</summary>
		public const int VI_ERROR_LIBRARY_NFOUND = unchecked((int)0xBFFF009E);
	}

	/// <summary>viOpen access modes.</summary>
	public enum OpenMode
	{
		VI_NULL = 0,
	}

	/// <summary>viOpen access modes, by the names of the NI VISA constants.</summary>
	public static class NiVisaAccModeConstants
	{
		public const int VI_NO_LOCK = 0;
	}

	/// <summary>VISA resource attributes read by the VISA open report.</summary>
	public enum VisaAttribute
	{
		VI_ATTR_RSRC_IMPL_VERSION = 0x3FFF0003,
		VI_ATTR_RSRC_MANF_ID = 0x3FFF0175,
		VI_ATTR_RSRC_MANF_NAME = unchecked((int)0xBFFF0174),
		VI_ATTR_INTF_INST_NAME = unchecked((int)0xBFFF00E9),
	}
}
