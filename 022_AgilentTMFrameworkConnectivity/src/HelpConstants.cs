namespace Agilent.TMFramework.Connectivity
{
    // internal class HelpConstants
    // Description:
    //    This class manages the help constants in this agent
    internal sealed class HelpConstants
    {
        /// <summary>
        /// A fragment-style anchor, not a full path.
        /// </summary>
        public const string ExampleHelpLink = "#ExampleHelpLink";
    }
}
