/*
 * TextWriter that shows its output in a WinForms text box while keeping its own list of lines,
 * trimmed to at most MaxLines entries. Write appends to the last entry of that list, and WriteLine
 * then starts a new empty entry. After every Write the whole list is copied into the box's Lines,
 * and the caret is moved to the end so the newest text is in view. Text can be shown as it is,
 * with trailing whitespace removed, or as a hex byte dump.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using System.Text;
using System.IO;

namespace Agilent.TMFramework.InstrumentIO
{
    ///////////////////////////////////////////////////////////////////
    // TextBoxWriter : A derivation of TextWriter which writes
    // output to a WinForms TextBox.
    ///////////////////////////////////////////////////////////////////
    public enum TextBoxWriterDisplayFormat {String=0, Hex=1};
	public class TextBoxWriter : TextWriter
    {
        /// <summary>
        /// Owned by this writer: Dispose disposes the control too.
        /// </summary>
        TextBoxBase m_textBox;
        /// <summary>
        /// One string per displayed line; the last entry is the line still being built.
        /// </summary>
        ArrayList m_text;
        int m_maxLines = 300; // something reasonable

        //---------------------------------------------------------------
        // TextBoxWriter constructor
        //---------------------------------------------------------------
        public TextBoxWriter(TextBoxBase textBox)
        {
            m_textBox = textBox;
            // Only sets the starting capacity; the list is still empty.
            m_text = new ArrayList(m_maxLines);
        }

        //---------------------------------------------------------------
        // Dispose
        //---------------------------------------------------------------
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // The caller's text box is disposed here, so it must not be used after the writer
                // is disposed.
                m_textBox.Dispose();
                m_textBox = null;
            }
        }//EndDispose

        //---------------------------------------------------------------
        // Limits the memory footprint via truncation
        //---------------------------------------------------------------
        public int MaxLines
        {
            get {return m_maxLines;}
            set 
            {
                m_maxLines = value;
                // Drops the oldest lines first: with 300 stored and MaxLines set to 100, the first
                // 200 are removed. The box itself is not refreshed until the next Write.
                if (m_text.Count >= m_maxLines)
                {
                    m_text.RemoveRange(0, m_text.Count - m_maxLines);
                }
            }//EndSet
        }//EndMaxLines

        //---------------------------------------------------------------
        // Clear clears the control and the internal text buffer
        //---------------------------------------------------------------
        public void Clear()
        {
            m_textBox.Clear();
            m_text.Clear();
        }//EndClear

        //---------------------------------------------------------------
        // Encoding only supports ASCII
        //---------------------------------------------------------------
        public override Encoding Encoding { get { return Encoding.ASCII; } }

        //---------------------------------------------------------------
        // AddNewLine helper
        //---------------------------------------------------------------
        private void AddNewLine()
        {
            m_text.Add(String.Empty);
            // Trims after adding, so the count never stays above m_maxLines. For example, with a
            // limit of 300, the 301st entry causes the oldest one to be removed.
            if (m_text.Count >= m_maxLines)
            {
                m_text.RemoveRange(0, m_text.Count - m_maxLines);
            }
        }//EndAddNewLine

        //---------------------------------------------------------------
        // WriteLine variations
        //---------------------------------------------------------------
        public override void WriteLine()
        {
            // Only the list changes here; the new empty line appears in the box on the next Write.
            AddNewLine();
        }//EndWriteLine

        public override void WriteLine(string format, params object[] args)
        {
            string msg = String.Format(format, args);
            WriteLine(msg);
        }//EndWriteLine

        public override void WriteLine(string s)
        {
            Write(s);
            AddNewLine();
        }//EndWriteLine

        //---------------------------------------------------------------
        // Write variations
        //---------------------------------------------------------------
        public override void Write(string format, params object[] args)
        {
            string msg = String.Format(format, args);
            Write(msg);
        }//EndWrite

        public override void Write(string s)
        {
			Write(s, TextBoxWriterDisplayFormat.String);
        }

		public void Write(string s, TextBoxWriterDisplayFormat displayFormat)
		{
			int lastIndex = m_text.Count - 1;
			// With no lines yet, an empty one is seeded so there is always a last line to append
			// to.
			if (lastIndex == -1)
			{
				m_text.Add(String.Empty);
				lastIndex = 0;
			}

			string stringToAppend;
			if (displayFormat == TextBoxWriterDisplayFormat.String)
			{
				// TrimEnd(null) strips trailing whitespace, including any \r or \n, so line breaks
				// come only from WriteLine.
				stringToAppend = s.TrimEnd(null);
			} 
			else
			{
				StringBuilder builder = new StringBuilder(1024);
				foreach (char c in s)
				{
					// Each character becomes two hex digits and a space; for example, "A\r" gives
					// "41 0D ". Characters above U+00FF make Convert.ToByte throw
					// OverflowException.
					builder.AppendFormat("{0:X2} ", Convert.ToByte(c));
				}
				stringToAppend = builder.ToString();
			}

			m_text[lastIndex] += stringToAppend; 
			// The whole list is copied into the box on every write, so each write costs time in
			// proportion to the line count, which MaxLines limits.
			m_textBox.Lines = (string[])m_text.ToArray(typeof(string));

			// set focus and use the selection/scroll technique to emulate an append to the control
			m_textBox.Focus();
			m_textBox.SelectionLength = 0;
			// Puts the caret at or past the end of the text, so that ScrollToCaret brings the
			// newest line into view.
			m_textBox.SelectionStart = m_textBox.SelectionStart + m_textBox.TextLength;
			m_textBox.ScrollToCaret();
		}
    }//EndTextBoxWriter
}//EndNameSpace
