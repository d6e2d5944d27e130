/*
 * Classifies VISA status codes by their sign: a negative value is a failure, zero is plain success
 * and a positive value is success with a warning. It also unpacks a packed version integer into
 * three fields and turns a status into text by calling viStatusDesc into a buffer of fixed
 * capacity.
 */
using System;
using System.Text;

namespace Agilent.TMFramework.InstrumentIO
{
    public sealed class VisaInteropUtil
    {
        private VisaInteropUtil() { }

        #region Status Code Checkers
        public static bool IsWarning(int statusCode)
        {
            return statusCode > 0;
        }

        public static bool Succeeded(int statusCode)
        {
            return statusCode >= 0;
        }

        public static bool Failed(int statusCode)
        {
            return statusCode < 0;
        }
        #endregion

        #region Version Methods
        public static int GetMajorVersion(int version)
        {
            // Bits 20-31 hold the major version, bits 8-19 the minor and bits 0-7 the sub-minor,
            // so 0x00500100 gives 5, 1 and 0; the uint cast keeps the top bit from sign-extending.
            return (int) (((uint) (0xFFF00000 & version)) >> 20);
        }

        public static int GetMinorVersion(int version)
        {
            return (int) ((0x000FFF00 & version) >> 8);
        }

        public static int GetSubMinorVersion(int version)
        {
            return (0xff & version);  
        }
        #endregion

        #region Other Helpers

        public static string GetStatusDescription(int vi, int status)
        {
            return GetStatusDescription(vi, status, 256);
        }

        public static string GetStatusDescription(int vi, int status, int bufSize)
        {
            string desc = String.Empty;
            StringBuilder str = new StringBuilder(bufSize);
            int result = VisaInterop.viStatusDesc(vi, status, str);
            // A failed lookup returns an empty string, not an exception.
            if (VisaInteropUtil.Succeeded(result))
                desc = str.ToString();
            return desc;
        }
        #endregion
    }
}
