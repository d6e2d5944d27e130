namespace Agilent.TMFramework.Connectivity
{
	/// <summary>
	/// IocInterfaceInstanceSelection
	///
	/// This stucture is used to represent a particular interface instance
	/// The entire IOCModel cooresponds to an individual Agilent instrument
	/// </summary>

	public class IocInterfaceInstanceSelection
	{
		public	int		InterfaceIndex;
		public	string	SelectionEntry			= string.Empty;
		public	string	DescriptionText			= string.Empty;
		/// <summary>
		/// Starts at -1 rather than 0, so an entry that was never assigned an agent can be told
		/// apart.
		/// </summary>
		public	int		AgentIndex				= -1;
	}
}
