namespace Agilent.TMFramework.Connectivity.Explorer.Dialogs
{
	partial class DetermineLanInstrumentTypeDialog
	{
		/// <summary>
		///  Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DetermineLanInstrumentTypeDialog));
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.rbRemoteInstr = new System.Windows.Forms.RadioButton();
            this.rbLanInstr = new System.Windows.Forms.RadioButton();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // buttonOK
            // 
            this.m_toolTips.SetToolTip(this.buttonOK, resources.GetString("buttonOK.ToolTip"));
            // 
            // buttonCancel
            // 
            this.m_toolTips.SetToolTip(this.buttonCancel, resources.GetString("buttonCancel.ToolTip"));
            // 
            // m_helpButton
            // 
            this.m_toolTips.SetToolTip(this.m_helpButton, resources.GetString("m_helpButton.ToolTip"));
            // 
            // groupBox1
            // 
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.rbRemoteInstr);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this.rbLanInstr);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // rbRemoteInstr
            // 
            resources.ApplyResources(this.rbRemoteInstr, "rbRemoteInstr");
            this.rbRemoteInstr.Name = "rbRemoteInstr";
            this.rbRemoteInstr.TabStop = true;
            this.m_toolTips.SetToolTip(this.rbRemoteInstr, resources.GetString("rbRemoteInstr.ToolTip"));
            this.rbRemoteInstr.UseVisualStyleBackColor = true;
            // 
            // rbLanInstr
            // 
            resources.ApplyResources(this.rbLanInstr, "rbLanInstr");
            this.rbLanInstr.Checked = true;
            this.rbLanInstr.Name = "rbLanInstr";
            this.rbLanInstr.TabStop = true;
            this.m_toolTips.SetToolTip(this.rbLanInstr, resources.GetString("rbLanInstr.ToolTip"));
            this.rbLanInstr.UseVisualStyleBackColor = true;
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // DetermineLanInstrumentTypeDialog
            // 
            this.AcceptButton = this.buttonOK;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.Controls.Add(this.groupBox1);
            this.DialogActionVisible = true;
            this.Name = "DetermineLanInstrumentTypeDialog";
            this.Load += new System.EventHandler(this.DetermineLanInstrumentTypeDialog_Load);
            this.Controls.SetChildIndex(this.groupBox1, 0);
            this.Controls.SetChildIndex(this.buttonOK, 0);
            this.Controls.SetChildIndex(this.buttonCancel, 0);
            this.Controls.SetChildIndex(this.m_helpButton, 0);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

		}

        #endregion

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.RadioButton rbRemoteInstr;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.RadioButton rbLanInstr;
        private System.Windows.Forms.Label label2;
    }
}
