/*
 * Declares the callback type raised with a sender and MessageReceivedEventArgs.
 */
namespace Agilent.TMFramework.Lxi.Timing
{
    public delegate void MessageReceivedEventHandler(object sender, MessageReceivedEventArgs args);
}
