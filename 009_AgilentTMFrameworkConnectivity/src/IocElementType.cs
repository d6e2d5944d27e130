/*
 * Six element kinds, numbered 0 to 5 implicitly in declaration order.
 */
namespace Agilent.TMFramework.Connectivity
{
	public enum IocElementType
	{
		Element,
		System,
		Interface,
		Device,
		Instrument,
        VisaAlias
	}
}
