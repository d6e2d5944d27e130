/*
 * Holds the help keyword that TaskGuideView passes when help is requested.
 */
namespace Agilent.TMFramework.Connectivity
{
	sealed class HelpConstants
	{
		public  const string TaskGuideViewHelpLink = "Task Guide";
	}
}
