using System;
using System.Text;
using Agilent.TMFramework.Connectivity.Lxi1588Discovery;

namespace Agilent.TMFramework.Lxi.Timing
{
   /// <summary>
   /// Details regarding the IEEE 1588-2008 <see cref="PtpClockQuality">ClockQuality</see> of a managed node.
   /// </summary>
   /// <seealso cref="PtpManager.GetManagedNodeClockQualityDetails"/>
   /// <seealso cref="PtpManager.SetManagedNodeClockQualityDetails"/>
   public class PtpClockQuality
   {
      /// <summary>
      /// Specifies the 8-bit default ptp clock accuracy attribute of a managed node
      /// </summary>
      public static byte DEFAULT_ACCURACY = (byte)'1';

      private byte m_clockClass;
      private PtpClockAccuracy m_clockAccuracy;
      private UInt16 m_offsetScaledLogVariance;

      /// <summary>
      /// The PTP clock class attribute of a managed node
      /// </summary>
      public byte ClockClass
      {
         get { return m_clockClass; }
         // Setters are internal, so outside code can read these attributes but not change them.
         internal set { m_clockClass = value; }
      }
      /// <summary>
      /// The PTP clock accuracy attribute of a managed node
      /// </summary>
      public PtpClockAccuracy ClockAccuracy
      {
         get { return m_clockAccuracy; }
         internal set { m_clockAccuracy = value; }
      }
      /// <summary>
      /// The PTP clock offset scaled to log variance attribute of a managed node
      /// </summary>
      public UInt16 OffsetScaledLogVariance
      {
         get { return m_offsetScaledLogVariance; }
         internal set { m_offsetScaledLogVariance = value; }
      }
      /// <summary>
      /// Overloaded ToString method: provides a convenient way to retrieve the contents of this object in string form
      /// </summary>
      /// <returns>String representation of the value of this object.</returns>
      public override string ToString()
      {
         // The 300 is only the initial capacity; the builder grows if the text is longer.
         StringBuilder sb = new StringBuilder("", 300);

         // The text is multi-line with CRLF endings and one field per line; the numeric values are
         // in decimal.
         sb.AppendFormat("Clock Class: {0}\r\n", m_clockClass);
         sb.AppendFormat("Clock Accuracy:   {0}\r\n", m_clockAccuracy);
         sb.AppendFormat("Offset Scaled Log Variance:   {0}\r\n", m_offsetScaledLogVariance);

         return sb.ToString();
      }
   }
}
