/*
 * Holds a single event type value for events raised by an element properties view.
 */
namespace Agilent.TMFramework.Connectivity
{
    using System.Windows.Forms;

    public class IocElementPropertiesViewEventArgs
    {
        public IocElementPropertiesViewEventType EventType;
        public IocElementPropertiesViewEventArgs(IocElementPropertiesViewEventType eventType)
        {
            EventType = eventType;
        }
    }
}
