/*
 * Carries an event type plus a current and a previous element to event handlers. The two-argument
 * constructor stores the same element in both slots, while the three-argument form keeps separate
 * before and after states for handlers that compare them.
 */
namespace Agilent.TMFramework.Connectivity
{
	using System;
	using System.Windows.Forms;

	/// <summary>
	/// IocElementEventArgs
	/// </summary>
	
	public class IocElementEventArgs : EventArgs
	{
		private IocElementEventType m_eventType;
		private IocElement			m_element;
		private IocElement			m_previousStateOfElement;
		
		public IocElementEventArgs(IocElementEventType eventType, IocElement element)
		{
			m_eventType					= eventType;
			m_element					= element;
			// The previous state is the same reference as the current element here, so
			// PreviousStateOfElement returns exactly what Element returns.
			m_previousStateOfElement	= element;
		}
		
		public IocElementEventArgs(IocElementEventType eventType, IocElement newStateOfElement, IocElement previousStateOfElement)
		{
			m_eventType					= eventType;
			m_element					= newStateOfElement;
			m_previousStateOfElement	= previousStateOfElement;
		}
		
		/// <summary>
		/// Gets the event type
		/// </summary>
		public IocElementEventType EventType 
		{
			get
			{
				return m_eventType;
			}
		}
		
		/// <summary>
		/// Gets the element
		/// </summary>
		public IocElement Element 
		{
			get
			{
				return m_element;
			}
		}
		
		/// <summary>
		/// Gets the previous element
		/// </summary>
		public IocElement PreviousStateOfElement 
		{
			get
			{
				return m_previousStateOfElement;
			}
		}
	}
}
