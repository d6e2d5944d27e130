/*
 * Carries a fixed event kind and an untyped payload through the view event path; both are set once
 * in the constructor and only read afterward.
 */
namespace Agilent.TMFramework.Connectivity
{
	public enum CgEventType
	{
		TestEvent, 
	}

	public class CgEventArgs : ViewEventArgs
	{
		private CgEventType m_EventType;
		private object m_EventPayload;

		public CgEventArgs(CgEventType EventType, object EventPayload)
		{
			this.m_EventType    = EventType;
			this.m_EventPayload = EventPayload;
		}

		public CgEventType EventType
		{
			get { return m_EventType; }
		}

		public object EventPayload
		{
			get { return m_EventPayload; }
		}
	}
}
