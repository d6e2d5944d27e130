namespace Agilent.TMFramework.Connectivity
{
	/// <summary>
	/// IocInterfaceTypeSelection
	///
	/// This stucture is used to represent a particular type of interface
	/// The entire IOCModel cooresponds to an individual Agilent instrument
	/// </summary>

	public class IocInterfaceTypeSelection
	{
		public	int		InterfaceCount;
		public	string	SelectionEntry			= string.Empty;
		public	string	DescriptionText			= string.Empty;
		/// <summary>
		/// Starts at -1 rather than 0, so an entry that was never assigned an agent can be told
		/// apart.
		/// </summary>
		public	int		AgentIndex				= -1;
	}
}
