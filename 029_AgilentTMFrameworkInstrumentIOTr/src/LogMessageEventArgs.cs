/*
 * Carries one trace entry's source name, message type and parsed message, as built by LogReader,
 * to LogMessageRead handlers in public fields.
 */
namespace Agilent.TMFramework.InstrumentIO.Tracing
{
    public class LogMessageEventArgs
    {
        public string messageSource;
        public MessageType messageType;
        public IMessage message;

        public LogMessageEventArgs(string messageSource, MessageType messageType, IMessage message)
        {
            this.messageSource = messageSource;
            this.messageType = messageType;
            this.message = message;
        }
    }
}
