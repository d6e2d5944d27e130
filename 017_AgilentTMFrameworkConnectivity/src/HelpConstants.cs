/*
 * Holds the help-link anchor string used by this assembly.
 */
namespace Agilent.TMFramework.Connectivity
{
    internal sealed class HelpConstants
    {
        public const string ExampleHelpLink = "#ExampleHelpLink";
    }
}
