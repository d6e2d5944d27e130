using System;
using System.Text;

namespace Agilent.TMFramework.InstrumentIO
{
    /// <summary>
    /// Turns a traced buffer, sent as BinHex text (two hex digits a byte), into what the lists
    /// show.
    /// </summary>
    public static class MessageUtilities
    {
        /// <summary>Bytes per row of the buffer panes.</summary>
        private const int BytesPerRow = 8;

        private static byte[] BinHexToBytes(string binHex)
        {
            byte[] bytes = new byte[binHex.Length / 2];
            for (int i = 0; i < bytes.Length; i++)
            {
                bytes[i] = Convert.ToByte(binHex.Substring(2 * i, 2), 16);
            }
            return bytes;
        }

        private static string ToText(byte[] bytes, int start, int count, bool escape)
        {
            StringBuilder text = new StringBuilder();
            for (int i = start; i < start + count; i++)
            {
                byte b = bytes[i];
                if (b >= 0x20 && b < 0x7F) text.Append((char)b);
                else if (!escape) text.Append('.');
                else if (b == 0x0A) text.Append("\\n");
                else if (b == 0x0D) text.Append("\\r");
                else if (b == 0x09) text.Append("\\t");
                else text.AppendFormat("\\x{0:X2}", b);
            }
            return text.ToString();
        }

        /// <summary>
        /// The buffer as one line of text; characters that don't print are escaped ("\n", "\x00").
        /// </summary>
        public static string BinHexToString(string binHex)
        {
            byte[] bytes = BinHexToBytes(binHex);
            return ToText(bytes, 0, bytes.Length, true);
        }

        /// <summary>
        /// The buffer as rows of { offset, hex bytes, text }, eight bytes a row; e.g. "2A49444E3F0A"
        /// gives { "0000", "2A 49 44 4E 3F 0A", "*IDN?." }.
        /// </summary>
        public static string[][] BinHexToList(string binHex)
        {
            byte[] bytes = BinHexToBytes(binHex);
            string[][] rows = new string[(bytes.Length + BytesPerRow - 1) / BytesPerRow][];
            for (int row = 0; row < rows.Length; row++)
            {
                int start = row * BytesPerRow;
                int count = Math.Min(BytesPerRow, bytes.Length - start);
                string hex = BitConverter.ToString(bytes, start, count).Replace('-', ' ');
                rows[row] = new string[] { start.ToString("X4"), hex, ToText(bytes, start, count, false) };
            }
            return rows;
        }
    }
}
