namespace Agilent.TMFramework.Connectivity
{
    partial class JalriLinForm
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.TextBox = new System.Windows.Forms.RichTextBox();
            this.SuspendLayout();
            // 
            // TextBox
            // 
            this.TextBox.BackColor = System.Drawing.SystemColors.Control;
            this.TextBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.TextBox.Location = new System.Drawing.Point(0, 0);
            this.TextBox.Name = "TextBox";
            this.TextBox.ReadOnly = true;
            this.TextBox.Size = new System.Drawing.Size(614, 199);
            this.TextBox.TabIndex = 0;
            this.TextBox.Text = "";
            this.TextBox.WordWrap = false;
            this.TextBox.TextChanged += new System.EventHandler(this.TextBox_TextChanged);
            // 
            // JalriLinForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(614, 199);
            this.Controls.Add(this.TextBox);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "IORemoteServerForm";
            this.Opacity = 0D;
            this.ShowInTaskbar = false;
            this.Text = "Agilent Remote Discovery Server";
            this.Shown += new System.EventHandler(this.ListInstServerForm_Shown);
            this.Load += new System.EventHandler(this.server_Load);
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.RichTextBox TextBox;
    }
}
