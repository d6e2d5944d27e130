/*
 * Display states for an element, each given an explicit value from 0 through 7.
 */
namespace Agilent.TMFramework.Connectivity 
{
	public enum IocElementDisplayState 
	{
		Disabled=0, 
		ParentDisabled=1, 
		Failed=2, 
		Warning=3, 
		Verified=4, 
		New=5, 
		Unknown=6,
        Default=7
	}
}
