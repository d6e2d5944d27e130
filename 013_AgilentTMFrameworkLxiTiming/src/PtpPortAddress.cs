using System;
using System.Text;
using Agilent.TMFramework.Connectivity.Lxi1588Discovery;

namespace Agilent.TMFramework.Lxi.Timing
{
   /// <summary>
   /// Details regarding the IEEE 1588-2008 <see cref="PtpPortAddress">PortAddress</see> of a clock on a managed node.
   /// </summary>
   public class PtpPortAddress
   {
      PtpNetProtocol m_netProtocol;
      string m_protocolAddress;

      /// <summary>
      /// PortAddress constructor.<br/>
      /// Initializes a new instance of the PortAddress class.
      /// </summary>
      public PtpPortAddress()
      {
         // The address starts as an empty string rather than null, so ToString and callers never
         // see null before it is set.
         m_protocolAddress = "";

      }
      /// <summary>
      /// Specifies the network protocol being used.
      /// </summary>
      public PtpNetProtocol NetProtocol
      {
         get { return m_netProtocol; }
         // NetProtocol and ProtocolAddress are set only from inside the assembly.
         internal set { m_netProtocol = value; }
      }
      /// <summary>
      /// Specifies the IP address of a managed node
      /// </summary>
      public string ProtocolAddress
      {
         get { return m_protocolAddress; }
         internal set { m_protocolAddress = value; }
      }
      /// <summary>
      /// Overloaded ToString method: provides a convenient way to retrieve the contents of this object in string form
      /// </summary>
      /// <returns>String representation of the value of this object.</returns>
      public override string ToString()
      {
         StringBuilder sb = new StringBuilder("", 300);

         // Enum values are written by name, or as a number when they have no defined name.
         sb.AppendFormat("Net Protocol: {0}\r\n", m_netProtocol);
         sb.AppendFormat("Protocol Address:   {0}\r\n", m_protocolAddress);

         return sb.ToString();
      }

   }
}
