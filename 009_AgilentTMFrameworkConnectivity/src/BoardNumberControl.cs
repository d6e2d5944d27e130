/*
 * Shows a board number in a borderless, read-only text box. Setting BoardNumber stores the raw
 * string and displays it in a GPIB form. On load the box takes the control's background colour, so
 * it reads like a label.
 */
using System;
using System.Text;
using System.Windows.Forms;

namespace Agilent.TMFramework.Connectivity
{
    public class BoardNumberControl : UserControl
    {
        private System.Windows.Forms.ToolTip m_toolTips;
        private System.Windows.Forms.Label m_boardNumberLabel;
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.TextBox m_boardNumberTextBox;
        private String m_boardNumber = String.Empty;

        public BoardNumberControl()
        {
            InitializeComponent();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BoardNumberControl));
            this.m_boardNumberLabel = new System.Windows.Forms.Label();
            this.m_toolTips = new System.Windows.Forms.ToolTip(this.components);
            this.m_boardNumberTextBox = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // m_boardNumberLabel
            // 
            this.m_boardNumberLabel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            resources.ApplyResources(this.m_boardNumberLabel, "m_boardNumberLabel");
            this.m_boardNumberLabel.Name = "m_boardNumberLabel";
            this.m_toolTips.SetToolTip(this.m_boardNumberLabel, resources.GetString("m_boardNumberLabel.ToolTip"));
            // 
            // m_boardNumberTextBox
            // 
            this.m_boardNumberTextBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
            resources.ApplyResources(this.m_boardNumberTextBox, "m_boardNumberTextBox");
            this.m_boardNumberTextBox.Name = "m_boardNumberTextBox";
            this.m_boardNumberTextBox.ReadOnly = true;
            this.m_toolTips.SetToolTip(this.m_boardNumberTextBox, resources.GetString("m_boardNumberTextBox.ToolTip"));
            // 
            // BoardNumberControl
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.Controls.Add(this.m_boardNumberTextBox);
            this.Controls.Add(this.m_boardNumberLabel);
            this.Name = "BoardNumberControl";
            resources.ApplyResources(this, "$this");
            this.Load += new System.EventHandler(this.BoardNumberControl_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion

        private void BoardNumberControl_Load(object sender, EventArgs e)
        {
            m_boardNumberTextBox.BackColor = this.BackColor;
        }

        #region Public Properties
        public String BoardNumber
        {
            get { return m_boardNumber;}
            // Both placeholders get the same value, so "7" shows as "7 (GPIB7)". A null value
            // formats as " (GPIB)", because String.Format renders a null argument as empty.
            set { m_boardNumber = value; m_boardNumberTextBox.Text = String.Format("{0} (GPIB{0})", value); }
        }

        #endregion
    }
}
