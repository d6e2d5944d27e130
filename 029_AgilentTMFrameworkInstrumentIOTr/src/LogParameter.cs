/*
 * Parses one Parameter XML element of a traced call into a name, a type, in/out/return flags and
 * its values, and turns it into a list view row or writes it back as XML. The flags are read
 * against the message type: in-side data counts only on InterceptEntry messages, while out-side
 * and return data count only on InterceptExit or InterceptException messages. Merge attaches the
 * exit-time copy of the same parameter, so an entry-time object can show its out type and values
 * through the private Out properties. The display getters try the out side first, then the in
 * side, and pick buffer, array or scalar form in that order.
 */
using System;
using System.Windows.Forms;
using System.Xml;

namespace Agilent.TMFramework.InstrumentIO.Tracing
{
    class LogParameter
    {
        /// <summary>
        /// Exit-time copy of this parameter, set by Merge; it stays null until then, which keeps
        /// IsMerged false.
        /// </summary>
        private LogParameter m_exitParameter;

        private string m_name = String.Empty;
        private string m_type = String.Empty;
        private string m_strIsInParameter = String.Empty;
        private string m_strIsOutParameter = String.Empty;
        private string m_strIsRetval = String.Empty;
        private MessageType m_messageType;

        /// <summary>
        /// Only the last binhexvalue attribute found among the Element nodes is kept.
        /// </summary>
        private string m_binHexValue = String.Empty;

        private string[] m_values;
        private bool m_isInParameter = false;
        private bool m_isOutParameter = false;
        private bool m_isRetval = false;

        public string Name { get { return m_name; } }
        public string Type { get { return m_type; } }
        public bool IsInParameter { get { return m_isInParameter; } }
        public bool IsOutParameter { get { return m_isOutParameter; } }
        public bool IsRetval { get { return m_isRetval; } }

        public string BinHexValue { get { return m_binHexValue; } }
        public string[] Values { get { return m_values; } }

        public LogParameter(MessageType type, XmlElement xmlElement)
        {
            m_messageType = type;
            XmlAttributeCollection attrCollection = xmlElement.Attributes;
            // Attribute names are matched case-insensitively; unknown attributes are ignored, and
            // missing ones leave the empty default.
            foreach (XmlAttribute attr in attrCollection)
            {
                switch (attr.Name.ToLower())
                {
                    case "name": m_name = attr.Value; break;
                    case "inparam": m_strIsInParameter = attr.Value; break;
                    case "outparam": m_strIsOutParameter = attr.Value; break;
                    case "retval": m_strIsRetval = attr.Value; break;
                    case "paramtype": m_type = attr.Value; break;
                }
            }

            // Boolean.Parse accepts True or False in any case; an empty or other string throws,
            // and the exception is swallowed so the flag stays false.
            try { m_isInParameter = Boolean.Parse(m_strIsInParameter); }
            catch { }

            try { m_isOutParameter = Boolean.Parse(m_strIsOutParameter); }
            catch { }

            try { m_isRetval = Boolean.Parse(m_strIsRetval); }
            catch { }

            GetParameterValue(xmlElement);
        }

        private void GetParameterValue(XmlElement xmlElement)
        {
            // GetElementsByTagName matches Element nodes at any depth, not only direct children,
            // and it compares the name case-sensitively.
            XmlNodeList xmlNodeList = xmlElement.GetElementsByTagName("Element");
            if (xmlNodeList.Count > 0)
            {
                // The array is sized by the number of Element nodes, and each Value attribute
                // fills the next slot in document order, so an element carrying only BinHexValue
                // leaves its slot null.
                m_values = new string[xmlNodeList.Count];

                int counter = 0;
                foreach (XmlElement xmlChildNode in xmlNodeList)
                {
                    XmlAttributeCollection attrCollection = xmlChildNode.Attributes;
                    foreach (XmlAttribute attr in attrCollection)
                    {
                        switch (attr.Name.ToLower())
                        {
                            case "value":
                                m_values[counter++] = attr.Value;
                                break;
                            case "binhexvalue":
                                m_binHexValue = attr.Value;
                                break;
                        }
                    }
                }
            }
            else
            {
                // With no Element nodes the result is an empty array, so Values is never null
                // after construction.
                m_values = new string[0];
            }
        }

        public bool HasReturnValue
        {
            // True when this parameter or its merged exit copy is flagged as the return value; the
            // flag is read without regard to message type.
            get { return IsRetval || (IsMerged && MergedExitParameter.IsRetval); }
        }

        public bool IsArrayIn
        {
            // TypeIn is empty unless this is an in parameter on an entry message, so the property
            // is false in every other case.
            get { return TypeIn.ToLower().Contains("array"); }
        }

        public bool IsArrayOut
        {
            get { return TypeOut.ToLower().Contains("array"); }
        }

        public bool IsBinHexValueIn
        {
            // A byte-like element type marks the array as a raw buffer, for example Array->UInt8
            // on an entry message; such parameters are shown through BinHexValue instead of
            // Values.
            get { return IsArrayIn && (TypeIn.ToLower().Contains("byte") || TypeIn.ToLower().Contains("int8") || TypeIn.ToLower().Contains("uint8")); }
        }

        public bool IsBinHexValueOut
        {
            get { return IsArrayOut && (TypeOut.ToLower().Contains("byte") || TypeOut.ToLower().Contains("int8") || TypeOut.ToLower().Contains("uint8")); }
        }

        /**********************************************************************
         * Below are methods and properties to handle a leading return 
         * parameter where the output value is combined with an in/out
         * parameter into one parameter. e.g.:
         * IlviEnableRenderer(in: handle, in: theBool, ret: IlvStatus)
         **********************************************************************/
        private LogParameter MergedExitParameter { get { return m_exitParameter; } }
        private bool IsMerged { get { return MergedExitParameter != null; } }

        /// <summary>
        /// The same parameter flagged both in and out answers differently per message type: the in
        /// side only on entry messages, the out and return sides only on exit or exception
        /// messages.
        /// </summary>
        private bool IsInParam { get { return ((m_messageType == MessageType.InterceptEntry) && IsInParameter); } }
        private bool IsOutParam { get { return ((m_messageType == MessageType.InterceptException || m_messageType == MessageType.InterceptExit) && IsOutParameter); } }
        private bool IsMergedOutParam { get { return IsMerged && MergedExitParameter.IsOutParam; } }
        private bool IsReturnValue { get { return ((m_messageType == MessageType.InterceptException || m_messageType == MessageType.InterceptExit) && IsRetval); } }

        // in
        private string TypeIn { get { return IsInParam ? Type : ""; } }
        /// <summary>
        /// The prefix test ignores case, but the remainder keeps its case: Array-&gt;ViInt32 gives
        /// ViInt32, array_ViReal64 gives ViReal64, and any other type passes through unchanged.
        /// </summary>
        private string ScalarTypeIn { get { return TypeIn.ToLower().StartsWith("array->") ? TypeIn.Substring(7) : (TypeIn.ToLower().StartsWith("array_") ? TypeIn.Substring(6) : TypeIn); } }
        private bool IsPointerIn { get { return (TypeIn.ToLower().Contains("void") || TypeIn.ToLower().Contains("pointer")); } }
        private string[] ValuesIn { get { return IsInParam ? Values : new string[0]; } }
        private string BinHexValueIn { get { return IsInParam ? BinHexValue : ""; } }

        // out
        private string TypeOut { get { return IsOutParam ? Type : (IsMergedOutParam ? MergedExitParameter.Type : ""); } }
        private string ScalarTypeOut { get { return TypeOut.ToLower().StartsWith("array->") ? TypeOut.Substring(7) : (TypeOut.ToLower().StartsWith("array_") ? TypeOut.Substring(6) : TypeOut); } }
        private bool IsPointerOut { get { return (TypeOut.ToLower().Contains("void") || TypeOut.ToLower().Contains("pointer")); } }
        private string[] ValuesOut { get { return IsOutParam ? Values : (IsMergedOutParam ? MergedExitParameter.Values : new string[0]); } }
        private string BinHexValueOut { get { return IsOutParam ? BinHexValue : (IsMergedOutParam ? MergedExitParameter.BinHexValue : ""); } }

        /// <summary>
        /// Call this on the entry-time parameter with the exit-time one; a later call replaces the
        /// earlier link, and null removes it.
        /// </summary>
        public void Merge(LogParameter exitParm)
        {
            m_exitParameter = exitParm;
        }

        /// <summary>
        /// Binary buffers are excluded here and shown through GetBinHexValueForDisplay instead; an
        /// empty string means there is nothing to show on the requested side.
        /// </summary>
        public string GetScalarValueForDisplay(bool displayOut)
        {
            bool displayIn = !displayOut;
            // Returns the first out Value element when there is at least one.
            if (displayOut && (IsOutParam || IsMergedOutParam) && (!IsBinHexValueOut) && ValuesOut.Length > 0) return ValuesOut[0];
            // Same for the in side.
            if (displayIn && IsInParam && (!IsBinHexValueIn) && ValuesIn.Length > 0) return ValuesIn[0];
            return "";
        }

        public string[] GetArrayValuesForDisplay(bool displayOut)
        {
            bool displayIn = !displayOut;
            // Returns the whole out or in array; an empty array means the parameter is not a
            // plain, non-buffer array on that side.
            if (displayOut && (IsArrayOut) && (!IsBinHexValueOut)) return ValuesOut;
            if (displayIn && (IsArrayIn) && (!IsBinHexValueIn)) return ValuesIn;
            return new string[0];
        }

        public string GetBinHexValueForDisplay(bool displayOut)
        {
            bool displayIn = !displayOut;
            if (displayOut && IsBinHexValueOut) return BinHexValueOut;
            if (displayIn && IsBinHexValueIn) return BinHexValueIn;
            return "";
        }

        public string DisplayType
        {
            get
            {
                string type = "";
                // Return values are labelled from the out side only. Example: an entry parameter
                // of type Array->ViInt32 with a merged out copy of type ViInt32 gives inout:
                // ViInt32[]/ViInt32, and a parameter matching no case gets an empty label.
                if (IsRetval) { type = "ret: " + DisplayTypeOut; }
                else
                {
                    if (IsInParam && (IsOutParam || IsMergedOutParam)) { type = "inout: " + DisplayTypeIn + "/" + DisplayTypeOut; }
                    else if (IsInParam) { type = "in: " + DisplayTypeIn; }
                    else if (IsOutParam || IsMergedOutParam) { type = "out: " + DisplayTypeOut; }
                }
                return type;
            }
        }

        private string DisplayTypeIn
        {
            get
            {
                string type = String.Empty;
                // A pointer type gets a leading star and never brackets, so VoidPointer becomes
                // *VoidPointer, while Array->ViInt32 becomes ViInt32[].
                if (IsPointerIn) { type += "*"; }
                type += ScalarTypeIn;
                if (!IsPointerIn && IsArrayIn) { type += "[]"; }
                return type;
            }
        }

        private string DisplayTypeOut
        {
            get
            {
                string type = String.Empty;
                if (IsPointerOut) { type += "*"; }
                type += ScalarTypeOut;
                if (!IsPointerOut && IsArrayOut) { type += "[]"; }
                return type;
            }
        }

        public ListViewItem GetParameterListViewItem()
        {
            // Row layout is a Text cell that holds the Buffer or Array tag or stays empty, then
            // the Name, DisplayType and value subitems; ImageIndex 1 marks the buffer and array
            // kinds.
            ListViewItem pitem = new ListViewItem();
            pitem.ImageIndex = 0;
            pitem.Text = "";

            pitem.SubItems.Add(Name);
            pitem.SubItems.Add(DisplayType);

            // The out side is tried first and the in side only when it yields nothing; the array
            // and scalar branches below use the same order.
            string binHexValue = GetBinHexValueForDisplay(true);
            if (binHexValue == "") { binHexValue = GetBinHexValueForDisplay(false); }

            if (binHexValue != "")
            {
                // The value column gets the text produced by MessageUtilities.BinHexToString
                // rather than the raw hex string.
                if (binHexValue.Length > 0) { binHexValue = MessageUtilities.BinHexToString(binHexValue); }
                pitem.ImageIndex = 1;
                pitem.Text = "Buffer";
                pitem.ForeColor = System.Drawing.Color.Blue;
                pitem.SubItems.Add(binHexValue);
            }
            else
            {
                string[] arrayValues = GetArrayValuesForDisplay(true);
                if (arrayValues.Length == 0) { arrayValues = GetArrayValuesForDisplay(false); }

                if (arrayValues.Length > 0)
                {
                    pitem.ImageIndex = 1;
                    pitem.Text = "Array";
                    pitem.ForeColor = System.Drawing.Color.Blue;
                    // Only the first element appears in the row; the full array stays available
                    // from GetArrayValuesForDisplay.
                    pitem.SubItems.Add(arrayValues[0]);
                }
                else
                {
                    string scalarValue = GetScalarValueForDisplay(true);
                    if (scalarValue == "") { scalarValue = GetScalarValueForDisplay(false); }
                    pitem.SubItems.Add(scalarValue);
                }
            }
            return pitem;
        }

        public void DumpToXml(XmlTextWriter writer)
        {
            writer.WriteStartElement("Parameter");
            writer.WriteAttributeString("Name", Name);
            // Writes the raw flags rather than the message-type-filtered ones, under attribute
            // names the constructor matches, so the constructor can read the element back; the
            // merged exit copy is not written.
            writer.WriteAttributeString("RetVal", IsRetval.ToString());
            writer.WriteAttributeString("InParam", IsInParameter.ToString());
            writer.WriteAttributeString("OutParam", IsOutParameter.ToString());
            writer.WriteAttributeString("ParamType", Type);
            DumpValueToXml(writer);
            writer.WriteEndElement();
        }

        private void DumpValueToXml(XmlTextWriter writer)
        {
            // A buffer is written as a single Element carrying BinHexValue, and Values is then
            // skipped, mirroring how the constructor splits the two.
            if (BinHexValue != "")
            {
                writer.WriteStartElement("Element");
                writer.WriteAttributeString("BinHexValue", BinHexValue);
                writer.WriteEndElement();
            }
            else if (Values.Length > 0)
            {
                foreach (string val in Values)
                {
                    writer.WriteStartElement("Element");
                    writer.WriteAttributeString("Value", val);
                    writer.WriteEndElement();
                }
            }
            // Flushes after each parameter so the writer's buffered output is pushed to its
            // stream.
            writer.Flush();
        }
    }
}
