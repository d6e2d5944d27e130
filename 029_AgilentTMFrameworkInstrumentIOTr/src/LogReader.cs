/*
 * Reads a saved trace XML file and replays it as events. It skips ahead to the TraceList element,
 * then takes each following element as an XML string, builds a LogMessage from it and raises
 * LogMessageRead with that message's source and type. Events are raised synchronously, in file
 * order, while the file is still being read.
 */
using System;
using System.Xml;

namespace Agilent.TMFramework.InstrumentIO.Tracing
{
    public delegate void LogMessageEventHandler(Object source, LogMessageEventArgs args);

    public class LogReader
    {
        /// <summary>
        /// Raised once per trace entry during LoadFromFile, so handlers must be attached before
        /// calling it.
        /// </summary>
        public event LogMessageEventHandler LogMessageRead;

        #region Public Methods
        public LogReader()
        {
        }

        public void LoadFromFile(string saveFilePath)
        {
            // Any exception, whether from opening, parsing, LogMessage or a handler, ends loading
            // silently, and entries already raised stay delivered.
            try
            {
                XmlTextReader reader = new XmlTextReader(saveFilePath);
                // With whitespace dropped, the reader lands directly on the next entry after each
                // ReadOuterXml; a whitespace node there would read as an empty string and end the
                // loop early.
                reader.WhitespaceHandling = WhitespaceHandling.None;
                // A null resolver keeps the reader from fetching external DTDs or entities.
                reader.XmlResolver = null;

                string eventElementString = GetFirstEventElement(reader);
                // An empty string from either helper ends the loop, for example at the TraceList
                // end tag, where ReadOuterXml returns nothing.
                while (eventElementString.Length > 0)
                {
                    LogMessage message = new LogMessage(eventElementString);
                    LogMessageEventArgs args = new LogMessageEventArgs(message.MessageSource, message.Type, message);
                    LogMessageRead(this, args);
                    eventElementString = GetNextEventElement(reader);
                }
                reader.Close();
            }
            catch (Exception)
            {
            }
        }
        #endregion

        #region Private Methods
        private string GetFirstEventElement(XmlTextReader reader)
        {
            string eventElement = String.Empty;
            bool foundLoggerElement = false;
            bool finished = false;

            while (!finished && reader.Read())
            {
                XmlNodeType nType = reader.NodeType;

                if (nType == XmlNodeType.Element)
                {
                    // The TraceList name is matched case-insensitively, and every element before
                    // it is skipped.
                    if (reader.Name.ToLower().CompareTo("tracelist") == 0)
                    {
                        foundLoggerElement = true;
                        continue;
                    }
                    else if (foundLoggerElement)
                    {
                        // ReadOuterXml returns the whole entry and moves the reader past it,
                        // leaving it ready for GetNextEventElement.
                        eventElement = reader.ReadOuterXml();
                        finished = true;
                        continue;
                    }
                }
            }

            return eventElement;
        }

        private string GetNextEventElement(XmlTextReader reader)
        {
            string eventElement = String.Empty;
            try
            {
                // A read error yields an empty string, which the caller treats as the end of the
                // entries.
                eventElement = reader.ReadOuterXml();
            }
            catch
            {
            }
            return eventElement;
        }
        #endregion
    }
}
