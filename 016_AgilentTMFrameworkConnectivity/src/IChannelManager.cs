namespace Agilent.TMFramework.Connectivity
{
	/// <summary>
	/// A server channel the NKO server form starts when it opens and stops when it closes.
	/// </summary>
	public interface IChannelManager
	{
		/// <summary>
		/// Starts listening for clients.
		/// </summary>
		void Initialize();

		/// <summary>
		/// Stops listening and closes the open connections.
		/// </summary>
		void Stop();
	}
}
