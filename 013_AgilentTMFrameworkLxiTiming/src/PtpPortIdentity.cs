using System;
using System.Text;
using Agilent.TMFramework.Connectivity.Lxi1588Discovery;

namespace Agilent.TMFramework.Lxi.Timing
{
   /// <summary>
   /// Details regarding the IEEE 1588-2008 <see cref="PtpPortIdentity">PortIdentity</see> of a clock on a managed node.
   /// </summary>
   public class PtpPortIdentity
   {
      string m_clockIdentity;
      UInt16 m_portNumber;

      /// <summary>
      /// PortIdentity constructor.<br/>
      /// Initializes a new instance of the PortIdentity class.
      /// </summary>
      public PtpPortIdentity()
      {
         // The identity starts as an empty string rather than null.
         m_clockIdentity = "";

      }
      /// <summary>
      /// The 64-bit clock identity of a managed node's clock
      /// </summary>
      public string ClockIdentity
      {
         get { return m_clockIdentity; }
         // The identity is held as a string, so its format is whatever the internal setter
         // supplies.
         internal set { m_clockIdentity = value; }
      }
      /// <summary>
      /// Specifies the network port number on the managed node being managed
      /// </summary>
      public UInt16 PortNumber
      {
         get { return m_portNumber; }
         internal set { m_portNumber = value; }
      }             /// <summary>
      /// Overloaded ToString method: provides a convenient way to retrieve the contents of this object in string form
      /// </summary>
      /// <returns>String representation of the value of this object.</returns>
      public override string ToString()
      {
         StringBuilder sb = new StringBuilder("", 300);

         // Each field is written on its own CRLF-terminated line.
         sb.AppendFormat("ClockIdentity: {0}\r\n", m_clockIdentity);
         sb.AppendFormat("Port Number:   {0}\r\n", m_portNumber);

         return sb.ToString();
      }


   }
}
