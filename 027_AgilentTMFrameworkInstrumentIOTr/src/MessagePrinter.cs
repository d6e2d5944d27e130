using System;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;

namespace Agilent.TMFramework.InstrumentIO.Tracing
{
    /// <summary>
    /// Prints messages as the list shows them, one line a call (time, program, address, source,
    /// function, buffer, return value, duration): the selected ones, or all when none is
    /// selected.
    /// </summary>
    public class MessagePrinter
    {
        private PrintDocument m_document;
        private int[] m_indices;
        private MessageCollection m_messages;
        private int m_next;

        public MessagePrinter(PrintDocument document, int[] selectedIndices, MessageCollection messages)
        {
            m_document = document;
            m_messages = messages;
            m_indices = selectedIndices;
            if (m_indices == null || m_indices.Length == 0)
            {
                m_indices = new int[messages.Count];
                for (int i = 0; i < m_indices.Length; i++)
                {
                    m_indices[i] = i;
                }
            }
            m_document.PrintPage += new PrintPageEventHandler(PrintPage);
        }

        public void Print()
        {
            m_next = 0;
            m_document.Print();
        }

        private void PrintPage(object sender, PrintPageEventArgs e)
        {
            using (Font font = new Font(FontFamily.GenericMonospace, 8))
            {
                float y = e.MarginBounds.Top;
                float lineHeight = font.GetHeight(e.Graphics);
                while (m_next < m_indices.Length && y + lineHeight <= e.MarginBounds.Bottom)
                {
                    ListViewItem item = m_messages[m_indices[m_next++]].Message.GetListViewItem();
                    string[] columns = new string[8];
                    for (int i = 0; i < columns.Length; i++)
                    {
                        columns[i] = item.SubItems[i].Text;
                    }
                    e.Graphics.DrawString(string.Join("  ", columns), font, Brushes.Black, e.MarginBounds.Left, y);
                    y += lineHeight;
                }
            }
            e.HasMorePages = m_next < m_indices.Length;
        }
    }
}
