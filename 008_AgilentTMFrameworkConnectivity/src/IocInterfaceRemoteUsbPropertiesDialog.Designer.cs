namespace Agilent.TMFramework.Connectivity
{
    using System;
    using System.Windows.Forms;
    using System.ComponentModel;
    using IO = Agilent.TMFramework.Connectivity.IoConfiguration;

    public partial class IocInterfaceRemoteUsbPropertiesDialog
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label m_visaNameLabel;
        private System.Windows.Forms.ComboBox m_visaNameComboBox;
        private System.Windows.Forms.Label m_tcpipNameLabel;
        private System.Windows.Forms.ComboBox m_tcpipNameComboBox;
        private Agilent.TMFramework.Connectivity.RemoteIoConnectionInfoGroupBox m_visaLanConnectionInfoGroupBox;
        private System.Windows.Forms.ErrorProvider m_errorProvider;

        #region Windows Form Designer generated code
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(IocInterfaceRemoteUsbPropertiesDialog));
            this.m_visaNameLabel = new System.Windows.Forms.Label();
            this.m_visaNameComboBox = new System.Windows.Forms.ComboBox();
            this.m_tcpipNameLabel = new System.Windows.Forms.Label();
            this.m_tcpipNameComboBox = new System.Windows.Forms.ComboBox();
            this.m_visaLanConnectionInfoGroupBox = new Agilent.TMFramework.Connectivity.RemoteIoConnectionInfoGroupBox();
            this.m_errorProvider = new System.Windows.Forms.ErrorProvider(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.m_errorProvider)).BeginInit();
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
            resources.ApplyResources(this.m_helpButton, "m_helpButton");
            this.m_toolTips.SetToolTip(this.m_helpButton, resources.GetString("m_helpButton.ToolTip"));
            // 
            // m_visaNameLabel
            // 
            resources.ApplyResources(this.m_visaNameLabel, "m_visaNameLabel");
            this.m_visaNameLabel.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.m_visaNameLabel.Name = "m_visaNameLabel";
            this.m_toolTips.SetToolTip(this.m_visaNameLabel, resources.GetString("m_visaNameLabel.ToolTip"));
            // 
            // m_visaNameComboBox
            // 
            resources.ApplyResources(this.m_visaNameComboBox, "m_visaNameComboBox");
            this.m_visaNameComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.m_visaNameComboBox.Name = "m_visaNameComboBox";
            this.m_toolTips.SetToolTip(this.m_visaNameComboBox, resources.GetString("m_visaNameComboBox.ToolTip"));
            // 
            // m_tcpipNameLabel
            // 
            resources.ApplyResources(this.m_tcpipNameLabel, "m_tcpipNameLabel");
            this.m_tcpipNameLabel.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.m_tcpipNameLabel.Name = "m_tcpipNameLabel";
            this.m_toolTips.SetToolTip(this.m_tcpipNameLabel, resources.GetString("m_tcpipNameLabel.ToolTip"));
            // 
            // m_tcpipNameComboBox
            // 
            resources.ApplyResources(this.m_tcpipNameComboBox, "m_tcpipNameComboBox");
            this.m_tcpipNameComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.m_tcpipNameComboBox.Name = "m_tcpipNameComboBox";
            this.m_tcpipNameComboBox.Sorted = true;
            this.m_toolTips.SetToolTip(this.m_tcpipNameComboBox, resources.GetString("m_tcpipNameComboBox.ToolTip"));
            this.m_tcpipNameComboBox.SelectedIndexChanged += new System.EventHandler(this.m_tcpipNameComboBox_SelectedIndexChanged);
            // 
            // m_visaLanConnectionInfoGroupBox
            // 
            resources.ApplyResources(this.m_visaLanConnectionInfoGroupBox, "m_visaLanConnectionInfoGroupBox");
            this.m_visaLanConnectionInfoGroupBox.BackColor = System.Drawing.SystemColors.Control;
            this.m_visaLanConnectionInfoGroupBox.Name = "m_visaLanConnectionInfoGroupBox";
            // 
            // m_errorProvider
            // 
            this.m_errorProvider.ContainerControl = this;
            resources.ApplyResources(this.m_errorProvider, "m_errorProvider");
            // 
            // IocInterfaceRemoteUsbPropertiesDialog
            // 
            this.AcceptButton = null;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = null;
            this.Controls.Add(this.m_visaLanConnectionInfoGroupBox);
            this.Controls.Add(this.m_tcpipNameComboBox);
            this.Controls.Add(this.m_tcpipNameLabel);
            this.Controls.Add(this.m_visaNameComboBox);
            this.Controls.Add(this.m_visaNameLabel);
            this.DialogActionVisible = true;
            this.DialogTitle = "";
            this.Name = "IocInterfaceRemoteUsbPropertiesDialog";
            this.Load += new System.EventHandler(this.IocInterfaceUsbRemotePropertiesDialog_Load);
            this.Controls.SetChildIndex(this.m_visaNameLabel, 0);
            this.Controls.SetChildIndex(this.m_visaNameComboBox, 0);
            this.Controls.SetChildIndex(this.m_tcpipNameLabel, 0);
            this.Controls.SetChildIndex(this.m_tcpipNameComboBox, 0);
            this.Controls.SetChildIndex(this.m_visaLanConnectionInfoGroupBox, 0);
            this.Controls.SetChildIndex(this.buttonOK, 0);
            this.Controls.SetChildIndex(this.buttonCancel, 0);
            this.Controls.SetChildIndex(this.m_helpButton, 0);
            ((System.ComponentModel.ISupportInitialize)(this.m_errorProvider)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
        #endregion
    }
}
