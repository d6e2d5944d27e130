using System;
using System.Drawing;
using System.Windows.Forms;

namespace Agilent.TMFramework.Connectivity
{
	/// <summary>
	/// Logical element for an ASRL interface on an IOC computer.
	/// </summary>
	public class IocInterfaceAsrl : IocInterface
	{
		#region Construction
		// Constructor
		public IocInterfaceAsrl() : base()
		{
			// Every instance is a serial VISA interface and counts as a standard interface of the
			// computer.
			VisaInterfaceType = VisaInterfaceType.ASRL;
			ComputerStandardInterface = true;
		}
		#endregion

		#region Fields
		// Initial values
		private const int s_ComPort_InitialValue = 0;
		/// <summary>
		/// The initial values also serve as "unset" markers. MergeElement replaces a field only
		/// while it still equals its initial value. A real setting of 0 or "" is therefore
		/// overwritten by a merge.
		/// </summary>
		private const int s_Baud_InitialValue = 0;
		private const string s_Parity_InitialValue = "";
		private const int s_Width_InitialValue = 0;
		private const int s_Stop_InitialValue = 0;
		private const string s_Flow_InitialValue = "";
		private const string s_Srq_InitialValue = "";

		// ASRL settings
		private int m_ComPort = s_ComPort_InitialValue;
		private int m_Baud = s_Baud_InitialValue;
		private string m_Parity = s_Parity_InitialValue;
		private int m_Width = s_Width_InitialValue;
		private int m_Stop = s_Stop_InitialValue;
		private string m_Flow = s_Flow_InitialValue;
		private string m_Srq = s_Srq_InitialValue;
		#endregion

		#region Properties
		// Property: Interface com port
		public int ComPort
		{ 
			get { return m_ComPort; }
			// Setting ComPort also sets the base MainBoardNumber to the same number. CopyData and
			// MergeElement write m_ComPort directly and do not go through this setter.
			set { m_ComPort = value; MainBoardNumber = value; }
		}

		// Property: Interface baud rate
		public int Baud
		{ 
			get { return m_Baud; }
			set { m_Baud = value; }
		}

		// Property: Interface parity
		public string Parity
		{ 
			get { return m_Parity; }
			set { m_Parity = value; }
		}

		// Property: Interface width
		public int Width
		{ 
			get { return m_Width; }
			set { m_Width = value; }
		}

		// Property: Interface stop
		public int Stop
		{ 
			get { return m_Stop; }
			set { m_Stop = value; }
		}

		// Property: Interface flow
		public string Flow
		{ 
			get { return m_Flow; }
			set { m_Flow = value; }
		}

		// Property: Interface srq
		public string Srq
		{ 
			get { return m_Srq; }
			set { m_Srq = value; }
		}
		#endregion

		#region Public Methods
		/// <summary>
		/// Tests for identical elements.
		/// </summary>
		/// <param name="element">Element to compare to.</param>
		/// <returns>True if elements are identical.</returns>
		public override bool IsIdentical(IocElement element)
		{
			bool BaseIdentical = base.IsIdentical(element);
			bool SubclassIdentical = false;

			// An element of any other type is never identical, even when the base fields match.
			if (element is IocInterfaceAsrl)
			{
				IocInterfaceAsrl TestElement = (IocInterfaceAsrl) element;

				// String fields use ==, which compares values: case-sensitive and ordinal.
				SubclassIdentical =	(m_ComPort == TestElement.m_ComPort) &&
									(m_Baud == TestElement.m_Baud) &&
									(m_Parity == TestElement.m_Parity) &&
									(m_Width == TestElement.m_Width) &&
									(m_Stop == TestElement.m_Stop) &&
									(m_Flow == TestElement.m_Flow) &&
									(m_Srq == TestElement.m_Srq);
			}

			return (BaseIdentical && SubclassIdentical);
		}

		/// <summary>
		/// Tests for equivalent elements.
		/// </summary>
		/// <param name="element">Element to compare to.</param>
		/// <returns>True if elements are Equivalent.</returns>
		public override bool IsEquivalent(IocElement element)
		{
			// The serial settings are ignored here. Two ASRL interfaces that differ only in baud,
			// parity or the like still count as equivalent.
			bool BaseEquivalent = base.IsEquivalent(element);
			return BaseEquivalent;
		}

		/// <summary>
		/// Returns copy of element.
		/// </summary>
		/// <returns>Deep copy of element</returns>
		public override IocElement MakeCopy()
		{
			IocInterfaceAsrl NewElement = new IocInterfaceAsrl();
			// NewElement is typed IocInterfaceAsrl, so the overload below runs and copies the
			// serial fields from this instance into NewElement. Through a base-typed variable only
			// the base fields would be copied.
			CopyData(NewElement);
			return NewElement;
		}

		/// <summary>
		/// Merges contents of another element into this one. Expect merge 
		/// to be called on instances with same PID fields.
		/// </summary>
		/// <param name="element">Element to merge from.</param>
		public override void MergeElement(IocElement element)
		{
			// The base fields are merged first. Then each serial field is taken from the source
			// only while it is still unset. Example: Baud 0 with a source of 9600 becomes 9600,
			// but Baud 19200 stays 19200.
			base.MergeElement(element);
			// A source of another type contributes only base fields.
			if (element is IocInterfaceAsrl)
			{
				IocInterfaceAsrl SourceElement = (IocInterfaceAsrl)element;

				if (m_ComPort == s_ComPort_InitialValue)
					m_ComPort = SourceElement.m_ComPort;
				if (m_Baud == s_Baud_InitialValue)
					m_Baud = SourceElement.m_Baud;
				if (m_Parity == s_Parity_InitialValue)
					m_Parity = SourceElement.m_Parity;
				if (m_Width == s_Width_InitialValue)
					m_Width = SourceElement.m_Width;
				if (m_Stop == s_Stop_InitialValue)
					m_Stop = SourceElement.m_Stop;
				if (m_Flow == s_Flow_InitialValue)
					m_Flow = SourceElement.m_Flow;
				if (m_Srq == s_Srq_InitialValue)
					m_Srq = SourceElement.m_Srq;
			}
		}

		/// <summary>
		/// Create new instrument element.
		/// </summary>
		/// <returns>New instrument derived from this one.</returns>
		public override IocInstrument NewInstrument()
		{
			IocInstrument Instr = new IocInstrumentAsrl();
			return (IocInstrument)InitializeNewDevice(Instr);
		}

		/// <summary>
		/// Returns new property view tied to this element.
		/// </summary>
		/// <param name="model">IOC model that the view is part of.</param>
		/// <param name="services">Host services.</param>
		/// <returns></returns>
		public override IocElementPropertiesView CreateDefaultPropertiesView(IocModel model, ApplicationServices services)
		{
			IocInterfacePropertiesView NewView = new IocInterfaceAsrlPropertiesView(this, model, services);
			NewView.Hide();
			return NewView;
		}

		/// <summary>
		/// Returns new properties dialog tied to this element.
		/// </summary>
		/// <param name="model">IOC model that the view is part of.</param>
		/// <param name="services">Host services.</param>
		/// <returns></returns>
		public override IocElementPropertiesDialog CreateDefaultPropertiesDialog(IocModel model, ApplicationServices services)
		{
			IocInterfacePropertiesDialog NewDialog = new IocInterfaceAsrlPropertiesDialog(this, model, services);
			NewDialog.Hide();
			NewDialog.UpdatePropertiesDialog();
			return NewDialog;
		}

		/// <summary>
		/// Returns icon assocated with specified state.
		/// </summary>
		/// <param name="State">Element state to use when determining icon to return.</param>
		/// <returns>Icon that represents element.</returns>
		public override System.Drawing.Icon GetIcon(IocElementDisplayState State)
		{
			// Icons are looked up by resource name, as Icon_Interface_Asrl_<State>. Any state not
			// listed falls back to the _Default icon.
			Icon bitmap = null;
			switch (State)
			{
				case IocElementDisplayState.Disabled :
					bitmap = (Icon)GetLocalResource("Icon_Interface_Asrl_Disabled");
					break;
				case IocElementDisplayState.New :
					bitmap = (Icon)GetLocalResource("Icon_Interface_Asrl_New");
					break;
				case IocElementDisplayState.Verified :
					bitmap = (Icon)GetLocalResource("Icon_Interface_Asrl_Verified");
					break;
				case IocElementDisplayState.Unknown :
					bitmap = (Icon)GetLocalResource("Icon_Interface_Asrl_Unknown");
					break;
				case IocElementDisplayState.Failed :
					bitmap = (Icon)GetLocalResource("Icon_Interface_Asrl_Failed");
					break;
				case IocElementDisplayState.Warning :
					bitmap = (Icon)GetLocalResource("Icon_Interface_Asrl_Warning");
					break;
				default:
					bitmap = (Icon)GetLocalResource("Icon_Interface_Asrl_Default");
					break;
			}
			return bitmap;
		}

		/// <summary>
		/// Returns icon assocated with specified state.
		/// </summary>
		/// <param name="State">Element state to use when determining icon to return.</param>
		/// <returns>Icon that represents element.</returns>
		public override System.Drawing.Icon GetIconWithSharedDecoration(IocElementDisplayState State)
		{
			// These are the same states as in GetIcon with a _Shared suffix. The two switches must
			// list the same cases.
			Icon bitmap = null;
			switch (State)
			{
				case IocElementDisplayState.Disabled :
					bitmap = (Icon)GetLocalResource("Icon_Interface_Asrl_Disabled_Shared");
					break;
				case IocElementDisplayState.New :
					bitmap = (Icon)GetLocalResource("Icon_Interface_Asrl_New_Shared");
					break;
				case IocElementDisplayState.Verified :
					bitmap = (Icon)GetLocalResource("Icon_Interface_Asrl_Verified_Shared");
					break;
				case IocElementDisplayState.Unknown :
					bitmap = (Icon)GetLocalResource("Icon_Interface_Asrl_Unknown_Shared");
					break;
				case IocElementDisplayState.Failed :
					bitmap = (Icon)GetLocalResource("Icon_Interface_Asrl_Failed_Shared");
					break;
				case IocElementDisplayState.Warning :
					bitmap = (Icon)GetLocalResource("Icon_Interface_Asrl_Warning_Shared");
					break;
				default:
					bitmap = (Icon)GetLocalResource("Icon_Interface_Asrl_Default_Shared");
					break;
			}
			return bitmap;
		}

		/// <summary>
		/// Returns string of useful debugging information.
		/// </summary>
		/// <returns></returns>
		public override string DumpString()
		{
			// This appends to the base dump, putting each serial field on its own indented line.
			String TheString = base.DumpString();

			TheString += "\n" + "IocInterfaceAsrl" +
					"\n" + "   COM Port = " + ComPort +
					"\n" + "   Baud rate = " + Baud +
					"\n" + "   Parity = " + Parity +
					"\n" + "   Width = " + Width +
					"\n" + "   Stop = " + Stop +
					"\n" + "   Flow = " + Flow +
					"\n" + "   Srq = " + Srq;

			return TheString;
		}
		#endregion

		#region Protected Methods
		/// <summary>
		/// Helper method for copying contents of another instance to this one.
		/// </summary>
		/// <param name="element">Element to make copy of.</param>
		protected new void CopyData(IocInterfaceAsrl element)
		{
			// Copy the base class
			base.CopyData(element);

			// Copy clsss data.
			element.m_ComPort = m_ComPort;
			// Data flows from this instance into the argument. The ComPort setter is bypassed, so
			// MainBoardNumber is left to base.CopyData.
			element.m_Baud = m_Baud;
			element.m_Parity = m_Parity;
			element.m_Width = m_Width;
			element.m_Stop = m_Stop;
			element.m_Flow = m_Flow;
			element.m_Srq = m_Srq;
		}
		#endregion
	} // IocInterfaceAsrl
}
