namespace Agilent.TMFramework.Connectivity
{
	/// <summary>
	/// This class stores the help anchor constants used for this type of agent
	/// </summary>
	internal sealed class HelpConstants
	{
		/// <summary>
		/// Anchor used for help links of this agent.
		/// </summary>
		public const string ExampleHelpLink = "#ExampleHelpLink";
	}
}
