/*
 * Four properties view event kinds, numbered 0 to 3 implicitly in declaration order.
 */
namespace Agilent.TMFramework.Connectivity 
{
	public enum IocElementPropertiesViewEventType
	{
		ModifyProperties,
		ClearWarning,
        Modify488Properties,
        Modify488Options
	}
}
