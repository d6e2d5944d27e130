/*
 * Five element event kinds, numbered 0 to 4 implicitly in declaration order.
 */
namespace Agilent.TMFramework.Connectivity
{
	public enum IocElementEventType
	{		
		AddElement,
		DeleteElement,
		UpdateElement,
		ModifyElement,
		ReplaceElement
	}
}
