namespace Agilent.TMFramework.Connectivity
{
	/// <summary>
	/// This class defines constants that are specific to the help system and the help files.
	/// </summary> 
	/// <remarks>
	/// Help topic anchors (i.e., named links) that are called from Connection
	/// Expert pages need to be fully specified by the calling control.  This makes supporting custom
	/// IO environments difficult because each control required a distinct version per each custom
	/// environment.  This table defines contant names for all HTML anchors in the files used by the
	/// Connection Expert.
	/// </remarks>
	internal sealed class HelpConstants
	{
    /// <summary>
    /// The value includes the leading '#'. Callers pass it as the help link exactly as it stands.
    /// </summary>
    public const string ExampleHelpLink = "#ExampleHelpLink";
	}
}
