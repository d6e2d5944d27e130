using System; 
using System.Windows.Forms;
using System.Net.Sockets;
using System.Text;
using System.Net.NetworkInformation;

namespace Agilent.TMFramework.Connectivity
{
	/// <summary>
	/// Create a normal ICMP type packet, 8 for send, 0 for recieve
	/// </summary>
	/// 
	/// <example>
	/// using System; 
	/// using System.Windows.Forms;
	/// using System.Net;
	/// using System.Net.Sockets;
	/// using System.ComponentModel;
	/// using System.Collections;   
	/// using System.Text;
	/// using System.Runtime.InteropServices;
	/// using System.Threading;
	/// using System.Net.NetworkInformation;
	/// 
	/// public class Test
	/// {
	///     static public void Main()
	///    { 
	///
	///        ICMP sendObj = ICMP.CreateSendInstance();
	///        bool worked = sendObj.PingOneSynchronous(ipEx, 500);
	///    }
	/// }
	/// </example>
	public class ICMP : System.IDisposable
	{
		public delegate void PingCallback(IPAddressEX ipAddressEx, int count, int maxCount);

		public byte[] Message   = new byte[1024]; //Set the byte array to 1024
		public byte   Type;
		public byte   Code;
		public short  Checksum;
		public int    MessageSize;

		private PingCallback _pingCallbackMethod = null;
		private const string pingMessage = "AgilentIOLibrariesInstrumentDiscoveryPing";
		private Ping pingObject = null;
		private byte[] data = new byte[pingMessage.Length];
		private int SendPacketSize = 0;

		public PingCallback PingCallbackMethod
		{
			set { _pingCallbackMethod = value; }
		}

		private ICMP()
		{
			pingObject = new Ping();
			data = new byte[pingMessage.Length];
			data = Encoding.ASCII.GetBytes(pingMessage);
		}
      
		/// <summary>
		/// Message layout: bytes 0-1 id, 2-3 sequence, then the 41-byte ASCII payload. So
		/// MessageSize is 45, and SendPacketSize is 49 with the 4-byte type, code and checksum
		/// header.
		/// </summary>
		public static ICMP CreateSendInstance()
		{
			
			ICMP sendObj = new ICMP();
			
            /* This function is used to make creating a ICMP request version 8 easy. */

            byte[] msgIdBytes = new byte[1024];

            sendObj.Type = 8;               /* Echo message request */
            sendObj.Code = 0;               /* Always zero (0) for type 8 or 0 */
            // Must be zero before getChecksum, because getBytes puts the Checksum field into the
            // summed bytes.
            sendObj.Checksum = 0;
            // BitConverter writes machine byte order, not network order.
            Buffer.BlockCopy(BitConverter.GetBytes((short)1), 0, sendObj.Message, 0, 2);/* Message id is really 4 bytes. Avoid byte shifting.  */
            Buffer.BlockCopy(BitConverter.GetBytes((short)1), 0, sendObj.Message, 2, 2);/* Message Sequence is really 4 bytes, avoid byte shifting.  */            
            msgIdBytes = Encoding.ASCII.GetBytes(pingMessage);
            Buffer.BlockCopy(msgIdBytes, 0, sendObj.Message, 4, msgIdBytes.Length);
            sendObj.MessageSize = msgIdBytes.Length + 4;
            sendObj.Checksum = sendObj.getChecksum();

			sendObj.SendPacketSize = sendObj.MessageSize + 4;

			return sendObj;
		}

	   /// <summary>
	   /// PingOneSynchronous
	   /// </summary>
	   /// <param name="address">IPAddressEX</param>
	   /// <param name="recvTimeoutMs">Waiting time, in ms</param>
		public bool PingOneSynchronous(IPAddressEX address, int recvTimeoutMs)
		{
			// Dispose sets pingObject to null, so any later call throws.
			if(pingObject == null)
			{
				throw new ApplicationException("ICMP object has been Disposed");
			}

		   PingReply reply = null;
           bool success = false;

           try
            {
                bool success_loop = true;
                DateTime start = DateTime.Now;

                // Retries on non-success statuses until elapsed time exceeds recvTimeoutMs. Each
                // Send can itself wait up to recvTimeoutMs.
                while (success_loop)
                {
                    Encoding.ASCII.GetBytes(pingMessage).CopyTo(data, 0);
                    reply = pingObject.Send(address.IpAddressString, recvTimeoutMs, data);

                    if (reply == null)
                    {
                        success_loop = false;
                    }
                    else if (reply.Status == IPStatus.Success)
                    {
                        // Success counts only if the reply echoes the payload byte for byte. A
                        // different length or content returns false without retrying.
                        bool echoed = true;

                        if (reply.Buffer.Length != data.Length)
                        {
                            echoed = false;
                        }
                        else
                        {
                            for (int i = 0; i < data.Length; i++)
                            {
                                if (reply.Buffer[i] != data[i])
                                {
                                    echoed = false;
                                    break;
                                }
                            }
                        }
                        success = echoed;
                        success_loop = false;
                    }
                    else
                    {
                        TimeSpan ts = DateTime.Now - start;
                        // Rounds to the nearest millisecond, e.g. 500.6 ms gives 501.
                        int ms = (int)(ts.TotalMilliseconds + 0.5);
                        if (ms > recvTimeoutMs)
                            success_loop = false;
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception, such as an unresolvable host, is logged and reported as false.
                IoLog.Message(string.Format("PingException. Exception is \n{0}", ex.Message), "ICMP.PingOne");
                success = false;
            }
            return success;
		}

		public byte[] getBytes()
		{
			// Nine spare zero bytes let getChecksum read MessageSize + 8 bytes in 16-bit words.
			// With MessageSize 45 the array is 54 bytes and the last word read is bytes 52-53.
			byte[] returnBytes = new byte[MessageSize + 9];

			Buffer.BlockCopy(BitConverter.GetBytes((short)Type), 0, returnBytes, 0, 1);
			Buffer.BlockCopy(BitConverter.GetBytes((short)Code), 0, returnBytes, 1, 1);
			Buffer.BlockCopy(BitConverter.GetBytes(Checksum), 0, returnBytes, 2, 2);
			Buffer.BlockCopy(Message, 0, returnBytes, 4, MessageSize);

			return returnBytes;
		}

		public short getChecksum()
		{
			UInt32 totalSum = 0;                           
			byte[] aBytes = getBytes();   

			/* Header is always 8 bytes, so lets offset into the Message bytes for the checksum */
			for(int i = 0, b = (MessageSize +  8); i < b; i += 2)
			{
				totalSum += Convert.ToUInt32(BitConverter.ToUInt16(aBytes, i));
			}
			
			// Folds carries back into the low 16 bits twice, giving the one's-complement sum.
			totalSum = (totalSum >> 16) + (totalSum & 0xffff);
			totalSum += (totalSum >> 16);

			return (short)~totalSum;   
		}

		public void Dispose()
		{
			pingObject.Dispose();
			pingObject = null;
		}
	}
}
