/*
 * Base properties dialog for instrument elements, extended by bus-specific dialogs such as the
 * GPIB one. On OK, UpdateIocElement lets the base dialog apply its changes and then gives the
 * instrument a VISA address if it has none. The protected static helper applies the outcome of a
 * verification run to an instrument's identification string and state flags.
 */
#define TRACE

using System;
using System.Windows.Forms;

namespace Agilent.TMFramework.Connectivity
{
    public class IocInstrumentPropertiesDialog : IocElementPropertiesDialog
    {
        /// <summary>
        /// Typed view of the element; null with the parameterless constructor.
        /// </summary>
        private IocInstrument m_IocInstrument;
        System.ComponentModel.IContainer components;

        /// <summary>
        ///  Standard constructor
        /// </summary>
        public IocInstrumentPropertiesDialog() : base()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Constructor that passes an IocElement to the dialog.
        /// </summary>
        /// <param name="element"></param>
        /// <param name="model"></param>
        /// <param name="services"></param>
        public IocInstrumentPropertiesDialog(IocElement element, IocModel model, ApplicationServices services) : base(element, model, services)
        {
            InitializeComponent();

            m_IocInstrument = (IocInstrument)element;
        }

        /// <summary>
        /// Standard override to dispose the object.
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if( components != null )
                    components.Dispose();
            }
            base.Dispose( disposing );
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Method that initializes Windows Form Designer generated components.
        /// </summary>
        private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(IocInstrumentPropertiesDialog));
            this.SuspendLayout();
            // 
            // buttonOK
            // 
            resources.ApplyResources(this.buttonOK, "buttonOK");
            this.m_toolTips.SetToolTip(this.buttonOK, resources.GetString("buttonOK.ToolTip"));
            // 
            // buttonCancel
            // 
            resources.ApplyResources(this.buttonCancel, "buttonCancel");
            this.m_toolTips.SetToolTip(this.buttonCancel, resources.GetString("buttonCancel.ToolTip"));
            // 
            // m_helpButton
            // 
            resources.ApplyResources(this.m_helpButton, "m_helpButton");
            this.m_toolTips.SetToolTip(this.m_helpButton, resources.GetString("m_helpButton.ToolTip"));
            // 
            // IocInstrumentPropertiesDialog
            // 
            this.AcceptButton = this.buttonOK;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.DialogActionVisible = true;
            this.DialogTitle = "Instrument Properties";
            this.Name = "IocInstrumentPropertiesDialog";
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        /// <summary>
        /// Sets the state of the buttons and text boxes to match the model data.
        /// </summary>
        public override void UpdatePropertiesDialog()
        {
            base.UpdatePropertiesDialog();
        }

        /// <summary> 
        /// Updates the instrument with the dialog data.
        /// </summary>
        public override void UpdateIocElement()
        {
            base.UpdateIocElement();

            // An empty address is filled with the interface id, "::" and a new GUID, for example
            // GPIB0::<guid>, so each such instrument gets a distinct address; an existing address
            // is left as is.
            if (( m_IocInstrument.VisaAddress == null ) || (m_IocInstrument.VisaAddress == string.Empty))
            {
                m_IocInstrument.VisaAddress = m_IocInstrument.VisaInterfaceId + "::" + Guid.NewGuid().ToString();
            }
        }

        /// <summary>
        /// Protected and static so subclass dialogs can call it with the values they collected; it
        /// writes only to the given instrument.
        /// </summary>
        protected static void UpdateInstrumentPropertiesOnOk(IocInstrument instrument, IocElementDisplayState propDlgDisplayState, string idnTextBoxValue, string failedReason, IocElementVerifiedSubState subState)
        {
            string idnNoResult = ResMgr.GetString("Instrument_IdnText_NoResult");

            if (propDlgDisplayState == IocElementDisplayState.Verified)
            {
                // The IDN text is kept only for a verified instrument, and only when it is neither
                // empty nor the localized no-result placeholder; in every other case it is
                // cleared.
                if ((idnTextBoxValue != null) && (idnTextBoxValue != string.Empty) && (idnTextBoxValue != idnNoResult))
                {
                    instrument.IdnString = idnTextBoxValue;
                }
                else
                {
                    instrument.IdnString = string.Empty;
                }
            }
            else
            {
                instrument.IdnString = string.Empty;
            }

            switch (propDlgDisplayState)
            {
                case IocElementDisplayState.Failed:
                    instrument.Failed = true;
                    instrument.FailedReason = failedReason;
                    break;
                case IocElementDisplayState.Verified:
                    instrument.Verified = true;
                    // InstrumentHandshakes is true for FullyVerified or ListenerCheckOnly and
                    // false for any other sub-state.
                    if ((subState == IocElementVerifiedSubState.FullyVerified) || (subState == IocElementVerifiedSubState.ListenerCheckOnly))
                    {
                        instrument.InstrumentHandshakes = true;
                    }
                    else
                    {
                        instrument.InstrumentHandshakes = false;
                    }
                    break;
                // Unknown clears Verified, Failed and Disabled. Warning, New and any other state
                // leave the flags untouched, though IdnString was already cleared above.
                case IocElementDisplayState.Unknown:
                    instrument.Verified = false;
                    instrument.Failed = false;
                    instrument.Disabled = false;
                    break;
                case IocElementDisplayState.Warning:
                case IocElementDisplayState.New:
                default:
                    break;
            }
        }
    }
}
