using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Pipes;
using System.Text;
using System.Threading;

namespace Agilent.TMFramework.Connectivity
{
	/// <summary>
	/// The NKO server's named pipe (IOServiceControllerInterface.NkoPipeName). A client sends requests, each a
	/// 4-byte byte count followed by that many bytes of UTF-8 XML that GlobalHandle parses (a request of no bytes
	/// only checks that the server is there). Each other request is answered in the same form with GlobalHandle's
	/// "handle,lastError", or with no bytes when it could not be parsed. Once the pipe listens, the server
	/// signals that it is running.
	/// </summary>
	public class PipeManager : IChannelManager
	{
		private volatile bool _stopping;
		private NamedPipeServerStream _listening;
		private readonly List<NamedPipeServerStream> _connections = new List<NamedPipeServerStream>();
		private readonly object _lock = new object();

		public void Initialize()
		{
			Thread listener = new Thread(Listen);
			listener.IsBackground = true;
			listener.Start();
		}

		public void Stop()
		{
			_stopping = true;
			lock (_lock)
			{
				if (_listening != null)
					_listening.Dispose();
				foreach (NamedPipeServerStream pipe in _connections)
					pipe.Dispose();
				_connections.Clear();
			}
		}

		private void Listen()
		{
			bool signaled = false;
			while (!_stopping)
			{
				NamedPipeServerStream pipe = null;
				try
				{
					pipe = new NamedPipeServerStream(IOServiceControllerInterface.NkoPipeName, PipeDirection.InOut,
						NamedPipeServerStream.MaxAllowedServerInstances, PipeTransmissionMode.Byte);
					lock (_lock)
					{
						if (_stopping)
						{
							pipe.Dispose();
							break;
						}
						_listening = pipe;
					}
					if (!signaled)
					{
						NkoServerForm.SignalNkoServerRunning();
						signaled = true;
					}
					pipe.WaitForConnection();
					lock (_lock)
					{
						_listening = null;
						_connections.Add(pipe);
					}
				}
				catch (Exception e)
				{
					if (pipe != null)
						pipe.Dispose();
					if (!_stopping)
					{
						NkoServerForm.NkoPipeLogFile.WriteLineAlways("ERROR: PipeManager: " + e.Message);
						Thread.Sleep(1000);
					}
					continue;
				}
				Thread worker = new Thread(Serve);
				worker.IsBackground = true;
				worker.Start(pipe);
			}
		}

		private void Serve(object state)
		{
			NamedPipeServerStream pipe = (NamedPipeServerStream)state;
			NkoServerForm.NkoPipeLogFile.WriteLine("Client connected.");
			try
			{
				byte[] header = new byte[sizeof(uint)];
				while (Read(pipe, header))
				{
					byte[] request = new byte[BitConverter.ToUInt32(header, 0)];
					if (!Read(pipe, request))
						break;
					if (request.Length == 0)
						continue;
					string xml = Encoding.UTF8.GetString(request);
					GlobalHandle globalHandle = GlobalHandle.CreateInstance(xml);
					string reply = globalHandle != null ? globalHandle.ToString() : string.Empty;
					NkoServerForm.NkoPipeLogFile.WriteLine(string.Format("Request '{0}', reply '{1}'", xml, reply));
					byte[] replyBytes = Encoding.UTF8.GetBytes(reply);
					pipe.Write(BitConverter.GetBytes((uint)replyBytes.Length), 0, sizeof(uint));
					pipe.Write(replyBytes, 0, replyBytes.Length);
					pipe.Flush();
				}
			}
			catch (Exception e)
			{
				if (!_stopping)
					NkoServerForm.NkoPipeLogFile.WriteLineAlways("ERROR: PipeManager: " + e.Message);
			}
			lock (_lock)
				_connections.Remove(pipe);
			pipe.Dispose();
			NkoServerForm.NkoPipeLogFile.WriteLine("Client disconnected.");
		}

		/// <summary>
		/// Fills buffer from the pipe; false when the client closed it first.
		/// </summary>
		private static bool Read(Stream pipe, byte[] buffer)
		{
			int done = 0;
			while (done < buffer.Length)
			{
				int n = pipe.Read(buffer, done, buffer.Length - done);
				if (n <= 0)
					return false;
				done += n;
			}
			return true;
		}
	}
}
