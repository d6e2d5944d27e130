/*
 * Parses one trace record, given as the text of a single XML element, into a method-call message
 * with named parameters, and serves it to list-view displays and back to XML. The constructor maps
 * the element name to a MessageType, reads header attributes as raw text and then parses the
 * numeric ones, and wraps each child element in a LogParameter. An enter record can absorb its
 * matching exit or error record through Merge, after which the return code and elapsed time come
 * from the exit record. GetListViewItem builds the summary row, while GetParamEntries and the
 * buffer helpers feed per-parameter views. DumpToXml writes the record, followed by any merged
 * exit record, in the same attribute layout the constructor reads.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Windows.Forms;
using System.Drawing;
using System.Xml;
using Agilent.TMFramework.DevApps;
using Agilent.TMFramework.InstrumentIO.MessageFramework;

namespace Agilent.TMFramework.InstrumentIO.Tracing
{
	public class LogMessage : IMessage
	{
		/// <summary>
		/// Fields named m_str... keep the raw attribute text; the constructor parses them into the
		/// numeric fields below.
		/// </summary>
		string m_typeName = String.Empty;
		MessageType m_type;
		string m_methodName = String.Empty;
		/// <summary>
		/// Unlike the other text fields, this stays null when the record has no TraceSource
		/// attribute.
		/// </summary>
		string m_messageSource;
		/// <summary>
		/// The raw timestamp text is kept because TimeStamp rebuilds its object from it on every
		/// read and DumpMessageToXml writes it back unchanged.
		/// </summary>
		string m_strTimeStamp = String.Empty;
		string m_strElapsedNS = String.Empty;
		string m_appName = String.Empty;
		string m_strThreadID = String.Empty;
		string m_strProcessID = String.Empty;
        string m_strHResult = String.Empty;
		string m_address = String.Empty;
		string m_strParamCount = String.Empty;
		/// <summary>
		/// Null until Merge succeeds; a non-null value is exactly what IsMerged reports.
		/// </summary>
		LogMessage m_exitMessage;
		/// <summary>
		/// Keyed by parameter name and kept sorted by that key, so every view and the XML dump list
		/// parameters in key order rather than document order.
		/// </summary>
		SortedDictionary<string, LogParameter> m_parameters = new SortedDictionary<string, LogParameter>();
		/// <summary>
		/// The numeric fields stay 0 when their attribute is missing or cannot be parsed.
		/// </summary>
		double m_elapsedNS = 0;
		uint m_threadID = 0;
		uint m_processID = 0;
		int m_hResult = 0;
		byte m_paramCount = 0;

		#region properties
		public string TypeName
		{
			get { return m_typeName; }
		}
		public MessageTimeStamp TimeStamp
		{
			// Builds a new MessageTimeStamp from the raw text on each call, so each read parses
			// again and returns a distinct object.
			get { return new MessageTimeStamp(m_strTimeStamp); }
		}
		public double ElapsedNS
		{
			get { return m_elapsedNS; }
		}
		public string AppName
		{
			get { return m_appName; }
		}
		public uint ThreadID
		{
			get { return m_threadID; }
		}
		public uint ProcessID
		{
			get { return m_processID; }
		}
		public int HRESULT
		{
			get { return m_hResult; }
		}
		public string Address
		{
			get { return m_address; }
		}
		public byte ParamCount
		{
			get { return m_paramCount; }
		}
		#endregion

		/// <summary>
		/// Any XmlException thrown by LoadXml on malformed text propagates to the caller; the text
		/// must hold a single root element.
		/// </summary>
		public LogMessage(string strXmlElement)
		{
			XmlDocument xmlDoc = new XmlDocument();

			xmlDoc.LoadXml(strXmlElement);
			XmlElement xmlEl = xmlDoc.DocumentElement;
			m_typeName = xmlEl.Name;
			XmlAttributeCollection attrs = xmlEl.Attributes;
			// The element name is compared case-sensitively, so for example "method_enter" or
			// "Method_Unknown" becomes MessageType.Unknown.
			switch (m_typeName)
			{
				case "Method_Enter":
					m_type = MessageType.Method_Enter;
					break;
				case "Method_Exit":
					m_type = MessageType.Method_Exit;
					break;
				case "Method_Error":
					m_type = MessageType.Method_Error;
					break;
				default:
					m_type = MessageType.Unknown;
					break;
			}
            
			foreach (XmlAttribute attr in attrs)
			{
				// Attribute names are lower-cased before matching, so "ThreadID" and "threadid"
				// both land in the same field; unrecognised attributes are ignored.
				switch (attr.Name.ToLower())
				{
					case "tracesource":
						m_messageSource = attr.Value;
						break;
					case "methodname":
						m_methodName = attr.Value;
						break;
					case "timestamp":
						m_strTimeStamp = attr.Value;
						break;
					case "appname":
						m_appName = attr.Value;
						break;
					case "threadid":
						m_strThreadID = attr.Value;
						break;
					case "processid":
						m_strProcessID = attr.Value;
						break;
					case "address":
						m_address = attr.Value;
						break;
					case "paramcount":
						m_strParamCount = attr.Value;
						break;
					case "hresult":
						m_strHResult = attr.Value;
						break;
					case "elapsedns":
						m_strElapsedNS = attr.Value;
						break;
				}
			}
			// Each parse has its own try so that one bad value leaves the others intact; a missing
			// attribute gives an empty string, which throws, and ParamCount "300" overflows a
			// byte, and both leave the field at 0.
			try
			{
				m_paramCount = byte.Parse(m_strParamCount);
			}
			catch
			{
			}
			try
			{
				m_threadID = uint.Parse(m_strThreadID);
			}
			catch
			{
			}
			try
			{
				m_processID = uint.Parse(m_strProcessID);
			}
			catch
			{
			}
			try
			{
				m_elapsedNS = double.Parse(m_strElapsedNS);
			}
			catch
			{
			}
			try
			{
				m_hResult = int.Parse(m_strHResult);
			}
			catch
			{
			}
			#region generate message's parameters
			{
				// Only element children become parameters; text and comment nodes are skipped.
				// Each LogParameter is given this record's type.
				XmlNodeList xmlNodes = xmlEl.ChildNodes;
				foreach (XmlNode node in xmlNodes)
				{
					switch (node.NodeType)
					{
						case XmlNodeType.Element:
							XmlElement ele = (XmlElement)node;
							LogParameter param = new LogParameter(m_type, ele);
							// Add throws ArgumentException when two child elements share a name,
							// and that exception leaves the constructor.
							m_parameters.Add(param.Name, param);
							break;
					}
				}

			}
			#endregion
		}
		#region Message Info
		public string MessageSource
		{
			get { return m_messageSource; }
		}
		public string MethodName
		{
			get { return m_methodName; }
		}
		public int ReturnCode
		{
			get
			{
				// For a merged enter record, the exit record's source and HRESULT decide the
				// result.
				LogMessage tocheck = IsMerged ? m_exitMessage : this;
				//for VISA sources, only a negative HRESULT is reported as return code
				string source = tocheck.MessageSource.ToLower().Trim();
				// For the two VISA sources a non-negative HRESULT is reported as 0, for example 5
				// gives 0 and -3 gives -3; every other source reports its HRESULT unchanged.
				if ((source != "visacom" && source != "agilent visa") || tocheck.HRESULT < 0)
				{
					return tocheck.HRESULT;
				}
				return 0;
			}
		}
		public MessageType Type
		{
			get { return m_type; }
		}
		public bool IsEnter
		{
			get { return m_type == MessageType.Method_Enter; }
		}
		public bool IsExit
		{
			get { return m_type == MessageType.Method_Exit || m_type == MessageType.Method_Error; }
		}
		public bool IsError
		{
			get { return m_type == MessageType.Method_Error; }
		}
		public bool IsMerged
		{
			get { return !System.Object.ReferenceEquals(m_exitMessage, null); }
		}
		public string ApiDetailTitle
		{
			get
			{
				// Yields the method name, the resource separator, the resource thread-ID label, a
				// space and the numeric thread ID.
				return this.MethodName + ResMgr.GetString("VisaSicl_SeparatorDash") + ResMgr.GetString("VisaSicl_ApiTitleThreadID") + " " + this.ThreadID.ToString();
			}
		}
		internal string ElapsedTime
		{
			get
			{
				LogMessage tocheck = IsMerged ? m_exitMessage : this;
				// The cast to long runs before scaling, so fractional nanoseconds are dropped:
				// 2345678.9 ns becomes 2345678, then 2.345678 ms. An unmerged record uses its own
				// ElapsedNS, which is 0 when the attribute was absent.
				double ms = ((long)tocheck.ElapsedNS * 0.000001);
				return ms.ToString();
			}
		}
		internal SortedDictionary<string, LogParameter> Parameters
		{
			get { return m_parameters; }
		}
		#endregion

		#region IMessage implementation
		public int CompareEventTime(IMessage message)
		{
			// The cast throws InvalidCastException if the other message is not a LogMessage.
			LogMessage m = (LogMessage)message;
			return TimeStamp.CompareTime(m.TimeStamp);
		}
		/// <summary>
		/// Pairs this enter record with its exit or error record. It returns false and changes
		/// nothing unless this record is an enter record, the sources match exactly and
		/// case-sensitively, and the timestamps agree.
		/// </summary>
		public bool Merge(IMessage exitMessage)
		{
			LogMessage exitMsg = (LogMessage)exitMessage;
			if (Type != MessageType.Method_Enter)
			{
				//Can only merge enterMessage + exitMessage
				return false;
			}
			if (exitMsg.MessageSource != MessageSource)
			{
				//not message from same source
				return false;
			}
			if (!System.Object.ReferenceEquals(TimeStamp, null))
			{
				// Records of the same call are paired by their timestamp.
				if (!TimeStamp.SameTime(exitMsg.TimeStamp))
				{
					//not message from same function
					return false;
				}
			}
			else
			{
				if (TimeStamp.InputTimeStampString != exitMsg.TimeStamp.InputTimeStampString || IsMerged)
				{
					//not message from same function
					return false;
				}
			}
			//Merge parameters
			foreach (KeyValuePair<string, LogParameter> kvp in exitMsg.Parameters)
			{
				// Only parameters whose names already exist on the enter record absorb the exit
				// values; parameters found only on the exit record are not copied in.
				if (Parameters.ContainsKey(kvp.Value.Name))
				{
					Parameters[kvp.Value.Name].Merge(kvp.Value);
				}
			}

			//Update IMessage status
			m_exitMessage = exitMsg;

			return true;
		}
		/// <summary>
		/// Builds one row with nine cells: time, application, address, source label, method, first
		/// buffer text, return value, elapsed milliseconds and raw timestamp.
		/// </summary>
		public System.Windows.Forms.ListViewItem GetListViewItem()
		{
			#region ListView columns
			//timestamp
			//	time stamp (PC Time)
			//appname
			//	application name
			//address
			//message source
			//command(e.g.viOut32)
			//	API: viXXX，ibXXX
			//string value
			//returned value
			//elapsed time
			//raw timestamp(Analyzer Time)
			#endregion

			ListViewItem item = new ListViewItem();

			item.Text = TimeStamp.DateTimeString;
			item.SubItems.Add(AppName);
            item.SubItems.Add(Address);
			// "top" is tested before "sicl", so a source containing both labels the row "SICL";
			// any other source is shown as written.
			if( MessageSource.ToLower().Contains("top") )
                item.SubItems.Add("SICL");
            else if( MessageSource.ToLower().Contains("sicl") )
                item.SubItems.Add("SICL Detail");
            else
                item.SubItems.Add(MessageSource); 
			item.SubItems.Add(MethodName);
			item.SubItems.Add(GetFirstBuffer());
			// A standalone exit or error record also fills the result columns from its own values.
			if (IsMerged || Type == MessageType.Method_Exit || Type == MessageType.Method_Error)
			{
				item.SubItems.Add(ReturnValueToString());
				item.SubItems.Add(ElapsedTime);
			}
			else
			{
				//For the enter message that has not merged with exit message, the last 2 columns have no real value
				item.SubItems.Add("--");
				// The "D" format of 0 gives "0".
				item.SubItems.Add(0.ToString("D"));
			}
			item.SubItems.Add(TimeStamp.InputTimeStampString);
			// ReturnCode uses the merged exit record, so a VISA call with a positive status is not
			// coloured; only negative codes turn the whole row red.
			if (ReturnCode < 0)
			{
				item.ForeColor = Color.Red;
				foreach (ListViewItem.ListViewSubItem subItem in item.SubItems)
				{
					subItem.ForeColor = Color.Red;
				}
			}
			return item;
		}
		public System.Windows.Forms.ListViewItem[] GetParamEntries()
		{
			// The array is sized to the parameter count and filled in the dictionary's sorted key
			// order.
			ListViewItem[] items = new ListViewItem[m_parameters.Count];
			int id = 0;
			foreach (KeyValuePair<string, LogParameter> item in this.Parameters)
			{
				items[id++] = item.Value.GetParameterListViewItem();
			}
			return items;
		}
		public string[][] GetParamBufferValueList(string name, bool displayOutBuffer)
		{
			// The indexer throws KeyNotFoundException for a name that is not a parameter of this
			// record, as do the helpers below.
			return MessageUtilities.BinHexToList(m_parameters[name].GetBinHexValueForDisplay(displayOutBuffer));
		}
		public Message_HasBuffer GetParamBufferCountMap(string parameterName)
		{
			LogParameter parameter = m_parameters[parameterName];
			// A parameter with buffers in both directions reports both, so the checks go from the
			// combined case to the single ones.
			if (parameter.IsArrayIn && parameter.IsArrayOut)
				return Message_HasBuffer.HasBothInAndOutBuffer;
			else if (parameter.IsArrayIn)
				return Message_HasBuffer.HasInOnlyBuffer;
			else if (parameter.IsArrayOut)
				return Message_HasBuffer.HasOutOnlyBuffer;
			return Message_HasBuffer.HasNoBuffer;
		}
		public bool IsBinHexValueIn(string parameterName)
		{
			return m_parameters[parameterName].IsBinHexValueIn;
		}
		public bool IsBinHexValueOut(string parameterName)
		{
			return m_parameters[parameterName].IsBinHexValueOut;
		}
		#endregion
		public bool DumpToXml(XmlTextWriter writer)
		{
			// Calls the two-argument overload with undoMerge set to false.
			return DumpToXml(writer, false);
		}
		public bool DumpToXml(XmlTextWriter writer, bool undoMerge)
		{
			// The enter element is written first and the exit element follows as a sibling only if
			// the first write succeeded, so reading the output back gives two records that Merge
			// can pair again.
			bool result = DumpMessageToXml(writer, this);
			if (result)
			{
				if (IsMerged)
				{
					result = DumpMessageToXml(writer, m_exitMessage);
				}
			}
			return result;
		}
		bool DumpMessageToXml(XmlTextWriter writer, LogMessage message)
		{
			bool result = true;
			try
			{
				string name = string.Empty;
				// MessageType.Unknown is written as "Method_Unknown", which the constructor reads
				// back as Unknown.
				switch (message.Type)
				{
					case MessageType.Method_Enter:
						name = "Method_Enter";
						break;
					case MessageType.Method_Exit:
						name = "Method_Exit";
						break;
					case MessageType.Method_Error:
						name = "Method_Error";
						break;
					default:
						name = "Method_Unknown";
						break;
				}
				writer.WriteStartElement(name);
				writer.WriteAttributeString("TraceSource", message.MessageSource);
				writer.WriteAttributeString("MethodName", message.MethodName);
				// The raw input timestamp string is written back: it is the call's key, which a
				// reader parses as a number.
				writer.WriteAttributeString("Timestamp", message.TimeStamp.InputTimeStampString);
				writer.WriteAttributeString("AppName", message.AppName);
				writer.WriteAttributeString("ThreadID", message.ThreadID.ToString());
				writer.WriteAttributeString("ProcessID", message.ProcessID.ToString());
				writer.WriteAttributeString("Address", message.Address);
				writer.WriteAttributeString("ParamCount", message.ParamCount.ToString());
				if (message.IsExit)
				{
					// HRESULT is written only for exit records from the two VISA sources. It holds
					// ReturnCode, so a non-negative VISA code is written as 0 rather than its
					// original value.
					if (message.MessageSource.ToLower() == "agilent visa" || message.MessageSource.ToLower() == "visacom")
					{
						writer.WriteAttributeString("HRESULT", message.ReturnCode.ToString());
					}
				}
				// Enter records carry no ElapsedNS attribute, so on reload their elapsed time
				// stays 0.
				if (message.IsExit)
				{
					writer.WriteAttributeString("ElapsedNS", message.ElapsedNS.ToString());
				}
				foreach (KeyValuePair<string, LogParameter> kvp in message.Parameters)
				{
					kvp.Value.DumpToXml(writer);
				}
				writer.WriteEndElement();
				// Flushing after each element pushes out every completed record as soon as it is
				// written.
				writer.Flush();
			}
			catch
			{
				// Any failure returns false instead of throwing; whatever the writer had already
				// emitted for this element is not undone.
				result = false;
			}
			return result;
		}
		/// <summary>
		/// Walks the parameters in key order, trying each one's out buffer and then its in buffer,
		/// and returns the first non-empty one decoded to text, or an empty string when none holds
		/// data.
		/// </summary>
		string GetFirstBuffer()
		{
			string vlas = string.Empty;
			foreach (KeyValuePair<string, LogParameter> item in m_parameters)
			{
				vlas = item.Value.GetBinHexValueForDisplay(true);
				if (vlas.Length > 0)
				{
					return MessageUtilities.BinHexToString(vlas);
				}
				vlas = item.Value.GetBinHexValueForDisplay(false);
				if (vlas.Length > 0)
				{
					return MessageUtilities.BinHexToString(vlas);
				}
			}
			return "";
		}
		/// <summary>
		/// Converts the first return-value parameter to an int; it returns 0 when there is none,
		/// and Convert throws when the text is not numeric.
		/// </summary>
		int GetReturnValue()
		{
			//Get Return Value Parameter to display on List View
			foreach (KeyValuePair<string, LogParameter> item in m_parameters)
			{
				if (item.Value.HasReturnValue)
				{
					return Convert.ToInt32(item.Value.GetScalarValueForDisplay(true));
				}
			}
			return 0;
		}

		/// <summary>
		/// Builds the text of the return-value column. For VISA it turns the numeric status into
		/// its constant name; for other sources it returns the parameter's text unchanged.
		/// </summary>
		string ReturnValueToString()
		{
			//Get Return Value Parameter to display on List View
			string rtnValue = string.Empty, strRtnValue = string.Empty;

			//Added to handle empty ReturnValue.
			int viStatus = 0;
			// This is an exact, case-sensitive match on "Agilent VISA" and does not include
			// "visacom", unlike the lower-cased test in ReturnCode.
			if (this.MessageSource == "Agilent VISA")
			{
				#region For VISA, the returned value is a status number
				// The loop does not stop at a match, so if several parameters hold a return value
				// the last numeric one decides viStatus.
				foreach (KeyValuePair<string, LogParameter> item in m_parameters)
				{
					if (item.Value.HasReturnValue)
					{
						rtnValue = item.Value.GetScalarValueForDisplay(true);
						try
						{
							// When the value is not numeric, its raw text is returned at once as
							// the column value.
							viStatus = Convert.ToInt32(rtnValue);
						}
						catch {
							strRtnValue = rtnValue;
							return strRtnValue;
						}
					}
				}

                #region reference legal status code
                // A status with no case here falls out of the switch and returns the raw text of
                // the return parameter. With no return parameter at all, viStatus stays 0 and goes
                // through the switch, and if nothing matches an empty string is returned.
                switch (viStatus)
                {
                    case VisaConst.VI_SUCCESS:
                        return "VI_SUCCESS";
                    case VisaConst.VI_SUCCESS_EVENT_EN:
                        return "VI_SUCCESS_EVENT_EN";
                    case VisaConst.VI_SUCCESS_EVENT_DIS:
                        return "VI_SUCCESS_EVENT_DIS";
                    case VisaConst.VI_SUCCESS_QUEUE_EMPTY:
                        return "VI_SUCCESS_QUEUE_EMPTY";
                    case VisaConst.VI_SUCCESS_TERM_CHAR:
                        return "VI_SUCCESS_TERM_CHAR";
                    case VisaConst.VI_SUCCESS_MAX_CNT:
                        return "VI_SUCCESS_MAX_CNT";
                    case VisaConst.VI_SUCCESS_DEV_NPRESENT:
                        return "VI_SUCCESS_DEV_NPRESENT";
                    case VisaConst.VI_SUCCESS_TRIG_MAPPED:
                        return "VI_SUCCESS_TRIG_MAPPED";
                    case VisaConst.VI_SUCCESS_QUEUE_NEMPTY:
                        return "VI_SUCCESS_QUEUE_NEMPTY";
                    case VisaConst.VI_SUCCESS_NCHAIN:
                        return "VI_SUCCESS_NCHAIN";
                    case VisaConst.VI_SUCCESS_NESTED_SHARED:
                        return "VI_SUCCESS_NESTED_SHARED";
                    case VisaConst.VI_SUCCESS_NESTED_EXCLUSIVE:
                        return "VI_SUCCESS_NESTED_EXCLUSIVE";
                    case VisaConst.VI_SUCCESS_SYNC:
                        return "VI_SUCCESS_SYNC";

                    case VisaConst.VI_WARN_QUEUE_OVERFLOW:
                        return "VI_WARN_QUEUE_OVERFLOW";
                    case VisaConst.VI_WARN_CONFIG_NLOADED:
                        return "VI_WARN_CONFIG_NLOADED";
                    case VisaConst.VI_WARN_NULL_OBJECT:
                        return "VI_WARN_NULL_OBJECT";
                    case VisaConst.VI_WARN_NSUP_ATTR_STATE:
                        return "VI_WARN_NSUP_ATTR_STATE";
                    case VisaConst.VI_WARN_UNKNOWN_STATUS:
                        return "VI_WARN_UNKNOWN_STATUS";
                    case VisaConst.VI_WARN_NSUP_BUF:
                        return "VI_WARN_NSUP_BUF";
                    case VisaConst.VI_WARN_EXT_FUNC_NIMPL:
                        return "VI_WARN_EXT_FUNC_NIMPL";
                    #endregion

                    #region reference error status code
                    case VisaConst.VI_ERROR_SYSTEM_ERROR:
						return "VI_ERROR_SYSTEM_ERROR";
					case VisaConst.VI_ERROR_INV_OBJECT:
						return "VI_ERROR_INV_OBJECT";
					case VisaConst.VI_ERROR_RSRC_LOCKED:
                        return "VI_ERROR_RSRC_LOCKED";
					case VisaConst.VI_ERROR_INV_EXPR:
                        return "VI_ERROR_INV_EXPR";
					case VisaConst.VI_ERROR_RSRC_NFOUND:
						return "VI_ERROR_RSRC_NFOUND";
					case VisaConst.VI_ERROR_INV_RSRC_NAME:
						return "VI_ERROR_INV_RSRC_NAME";
					case VisaConst.VI_ERROR_INV_ACC_MODE:
                        return "VI_ERROR_INV_ACC_MODE";
					case VisaConst.VI_ERROR_TMO:
						return "VI_ERROR_TMO";
					case VisaConst.VI_ERROR_CLOSING_FAILED:
                        return "VI_ERROR_CLOSING_FAILED";
					case VisaConst.VI_ERROR_INV_DEGREE:
                        return "VI_ERROR_INV_DEGREE";
					case VisaConst.VI_ERROR_INV_JOB_ID:
                        return "VI_ERROR_INV_JOB_ID";
					case VisaConst.VI_ERROR_NSUP_ATTR:
                        return "VI_ERROR_NSUP_ATTR";
					case VisaConst.VI_ERROR_NSUP_ATTR_STATE:
                        return "VI_ERROR_NSUP_ATTR_STATE";
					case VisaConst.VI_ERROR_ATTR_READONLY:
                        return "VI_ERROR_ATTR_READONLY";
					case VisaConst.VI_ERROR_INV_LOCK_TYPE:
                        return "VI_ERROR_INV_LOCK_TYPE";
					case VisaConst.VI_ERROR_INV_ACCESS_KEY:
                        return "VI_ERROR_INV_ACCESS_KEY";
					case VisaConst.VI_ERROR_INV_EVENT:
						return "VI_ERROR_INV_EVENT";
					case VisaConst.VI_ERROR_INV_MECH:
						return "VI_ERROR_INV_MECH";
					case VisaConst.VI_ERROR_HNDLR_NINSTALLED:
						return "VI_ERROR_HNDLR_NINSTALLED";
					case VisaConst.VI_ERROR_INV_HNDLR_REF:
                        return "VI_ERROR_INV_HNDLR_REF";
					case VisaConst.VI_ERROR_INV_CONTEXT:
                        return "VI_ERROR_INV_CONTEXT";
					case VisaConst.VI_ERROR_QUEUE_OVERFLOW:
                        return "VI_ERROR_QUEUE_OVERFLOW";
					case VisaConst.VI_ERROR_NENABLED:
                        return "VI_ERROR_NENABLED";
                    case VisaConst.VI_ERROR_ABORT:
                        return "VI_ERROR_ABORT"; 
					case VisaConst.VI_ERROR_RAW_WR_PROT_VIOL:
						return "VI_ERROR_RAW_WR_PROT_VIOL";
					case VisaConst.VI_ERROR_RAW_RD_PROT_VIOL:
                        return "VI_ERROR_RAW_RD_PROT_VIOL";
					case VisaConst.VI_ERROR_OUTP_PROT_VIOL:
                        return "VI_ERROR_OUTP_PROT_VIOL";
					case VisaConst.VI_ERROR_INP_PROT_VIOL:
                        return "VI_ERROR_INP_PROT_VIOL";
					case VisaConst.VI_ERROR_BERR:
                        return "VI_ERROR_BERR";
					case VisaConst.VI_ERROR_IN_PROGRESS:
                        return "VI_ERROR_IN_PROGRESS";
					case VisaConst.VI_ERROR_INV_SETUP:
                        return "VI_ERROR_INV_SETUP";
					case VisaConst.VI_ERROR_QUEUE_ERROR:
                        return "VI_ERROR_QUEUE_ERROR";
					case VisaConst.VI_ERROR_ALLOC:
                        return "VI_ERROR_ALLOC";
					case VisaConst.VI_ERROR_INV_MASK:
						return "VI_ERROR_INV_MASK";
					case VisaConst.VI_ERROR_IO:
                        return "VI_ERROR_IO";
					case VisaConst.VI_ERROR_INV_FMT:
                        return "VI_ERROR_INV_FMT";
					case VisaConst.VI_ERROR_NSUP_FMT:
                        return "VI_ERROR_NSUP_FMT";
					case VisaConst.VI_ERROR_LINE_IN_USE:
						return "VI_ERROR_LINE_IN_USE";
					case VisaConst.VI_ERROR_NSUP_MODE:
                        return "VI_ERROR_NSUP_MODE";
					case VisaConst.VI_ERROR_SRQ_NOCCURRED:
						return "VI_ERROR_SRQ_NOCCURRED";
					case VisaConst.VI_ERROR_INV_SPACE:
                        return "VI_ERROR_INV_SPACE";
					case VisaConst.VI_ERROR_INV_OFFSET:
                        return "VI_ERROR_INV_OFFSET";
					case VisaConst.VI_ERROR_INV_WIDTH:
                        return "VI_ERROR_INV_WIDTH";
					case VisaConst.VI_ERROR_NSUP_OFFSET:
                        return "VI_ERROR_NSUP_OFFSET";
					case VisaConst.VI_ERROR_NSUP_VAR_WIDTH:
                        return "VI_ERROR_NSUP_VAR_WIDTH";
					case VisaConst.VI_ERROR_WINDOW_NMAPPED:
                        return "VI_ERROR_WINDOW_NMAPPED";
					case VisaConst.VI_ERROR_RESP_PENDING:
                        return "VI_ERROR_RESP_PENDING";
					case VisaConst.VI_ERROR_NLISTENERS:
                        return "VI_ERROR_NLISTENERS";
					case VisaConst.VI_ERROR_NCIC:
                        return "VI_ERROR_NCIC";
					case VisaConst.VI_ERROR_NSYS_CNTLR:
                        return "VI_ERROR_NSYS_CNTLR";
					case VisaConst.VI_ERROR_NSUP_OPER:
                        return "VI_ERROR_NSUP_OPER";
					case VisaConst.VI_ERROR_INTR_PENDING:
                        return "VI_ERROR_INTR_PENDING";
					case VisaConst.VI_ERROR_ASRL_PARITY:
                        return "VI_ERROR_ASRL_PARITY";
					case VisaConst.VI_ERROR_ASRL_FRAMING:
						return "VI_ERROR_ASRL_FRAMING";
					case VisaConst.VI_ERROR_ASRL_OVERRUN:
						return "VI_ERROR_ASRL_OVERRUN";
					case VisaConst.VI_ERROR_TRIG_NMAPPED:
                        return "VI_ERROR_TRIG_NMAPPED";
					case VisaConst.VI_ERROR_NSUP_ALIGN_OFFSET:
                        return "VI_ERROR_NSUP_ALIGN_OFFSET";
					case VisaConst.VI_ERROR_USER_BUF:
						return "VI_ERROR_USER_BUF";
					case VisaConst.VI_ERROR_RSRC_BUSY:
                        return "VI_ERROR_RSRC_BUSY";
					case VisaConst.VI_ERROR_NSUP_WIDTH:
                        return "VI_ERROR_NSUP_WIDTH";
					case VisaConst.VI_ERROR_INV_PARAMETER:
						return "VI_ERROR_INV_PARAMETER";
					case VisaConst.VI_ERROR_INV_PROT:
                        return "VI_ERROR_INV_PROT";
					case VisaConst.VI_ERROR_INV_SIZE:
                        return "VI_ERROR_INV_SIZE";
					case VisaConst.VI_ERROR_WINDOW_MAPPED:
                        return "VI_ERROR_WINDOW_MAPPED";
					case VisaConst.VI_ERROR_NIMPL_OPER:
						return "VI_ERROR_NIMPL_OPER";
					case VisaConst.VI_ERROR_INV_LENGTH:
                        return "VI_ERROR_INV_LENGTH";
					case VisaConst.VI_ERROR_INV_MODE:
                        return "VI_ERROR_INV_MODE";
					case VisaConst.VI_ERROR_SESN_NLOCKED:
                        return "VI_ERROR_SESN_NLOCKED";
					case VisaConst.VI_ERROR_MEM_NSHARED:
                        return "VI_ERROR_MEM_NSHARED";
					case VisaConst.VI_ERROR_LIBRARY_NFOUND:
                        return "VI_ERROR_LIBRARY_NFOUND";
					case VisaConst.VI_ERROR_NSUP_INTR:
                        return "VI_ERROR_NSUP_INTR";
					case VisaConst.VI_ERROR_INV_LINE:
						return "VI_ERROR_INV_LINE";
					case VisaConst.VI_ERROR_FILE_ACCESS:
                        return "VI_ERROR_FILE_ACCESS";
					case VisaConst.VI_ERROR_FILE_IO:
                        return "VI_ERROR_FILE_IO";
					case VisaConst.VI_ERROR_NSUP_LINE:
                        return "VI_ERROR_NSUP_LINE";
					case VisaConst.VI_ERROR_NSUP_MECH:
                        return "VI_ERROR_NSUP_MECH";
					case VisaConst.VI_ERROR_INTF_NUM_NCONFIG:
                        return "VI_ERROR_INTF_NUM_NCONFIG";
					case VisaConst.VI_ERROR_CONN_LOST:
                        return "VI_ERROR_CONN_LOST";
                    #endregion
				}
				#endregion
			}
			else
			{
				#region For SICL, the returned value is string directly, like VI_SUCCESS
				// The first return-value parameter in key order supplies its display text
				// verbatim.
				foreach (KeyValuePair<string, LogParameter> item in m_parameters)
				{
					if (item.Value.HasReturnValue)
					{
						return item.Value.GetScalarValueForDisplay(true);
					}
				}
				#endregion
			}

			// This is reached for VISA when no case matched, and for other sources when no
			// return-value parameter exists, which gives an empty string.
			return rtnValue;
		}
	}
}
