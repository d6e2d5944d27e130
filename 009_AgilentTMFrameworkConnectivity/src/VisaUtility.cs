namespace Agilent.TMFramework.Connectivity
{
	/// <summary>
	/// VISA/SICL helpers for the interface dialogs.
	/// </summary>
	public static class VisaUtility
	{
		/// <summary>
		/// The logical units that the IO libraries keep for themselves and that no configured
		/// interface may take. This host's libraries reserve none, so the list is empty.
		/// </summary>
		public static void GetReservedLuList(out int[] reservedLus)
		{
			reservedLus = new int[0];
		}
	}
}
