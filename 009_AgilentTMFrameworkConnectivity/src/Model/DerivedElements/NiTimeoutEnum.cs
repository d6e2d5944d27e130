/*
 * Timeout steps numbered from TNone at 0 to T1000sec at 17. Each value is the member's position,
 * so the order matters.
 */
namespace Agilent.TMFramework.Connectivity.Model.DerivedElements 
{
	public enum NiTimeoutEnum
	{
		TNone = 0,
		T10usec,
		T30usec,
		T100usec,
		T300usec,
		T1msec,
		T3msec,
		T10msec,
		T30msec,
		T100msec,
		T300msec,
		T1sec,
		T3sec,
		T10sec,
		T30sec,
		T100sec,
		T300sec,
		T1000sec
	}
}
