using System;
using System.Windows.Forms;
namespace Agilent.TMFramework.Connectivity
{
    public partial class SplashScreen : IProgressDialog
    {
        private System.Windows.Forms.ProgressBar m_progressBar;
        private System.Windows.Forms.Label m_phaseLabel;
        private System.Windows.Forms.Label m_progressLabel;
        private System.Windows.Forms.Label m_applicationTitleLabel;
        private System.Windows.Forms.Label m_productTitleLabel;
        private System.Windows.Forms.Timer m_progressRefactoryTimer;
        private System.Windows.Forms.Label m_agilentLinkLabel;
        private System.Windows.Forms.PictureBox m_sidePictureBox;
        private System.Windows.Forms.Label m_companyLabel;
        private System.Windows.Forms.Label m_copyrightLabel;
        private System.Windows.Forms.PictureBox m_sparkPictureBox;
        private System.Windows.Forms.Button m_cancelButton;

        private System.ComponentModel.IContainer components = null;

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager ApplicationResources = new System.ComponentModel.ComponentResourceManager(typeof(SplashScreen));
            this.m_applicationTitleLabel = new System.Windows.Forms.Label();
            this.m_phaseLabel = new System.Windows.Forms.Label();
            this.m_progressBar = new System.Windows.Forms.ProgressBar();
            this.m_progressLabel = new System.Windows.Forms.Label();
            this.m_productTitleLabel = new System.Windows.Forms.Label();
            this.m_sidePictureBox = new System.Windows.Forms.PictureBox();
            this.m_progressRefactoryTimer = new System.Windows.Forms.Timer(this.components);
            this.m_agilentLinkLabel = new System.Windows.Forms.Label();
            this.m_companyLabel = new System.Windows.Forms.Label();
            this.m_copyrightLabel = new System.Windows.Forms.Label();
            this.m_sparkPictureBox = new System.Windows.Forms.PictureBox();
            this.m_cancelButton = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.m_sidePictureBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_sparkPictureBox)).BeginInit();
            this.SuspendLayout();
            // 
            // m_applicationTitleLabel
            // 
            this.m_applicationTitleLabel.FlatStyle = System.Windows.Forms.FlatStyle.System;
            ApplicationResources.ApplyResources(this.m_applicationTitleLabel, "m_applicationTitleLabel");
            this.m_applicationTitleLabel.ForeColor = System.Drawing.Color.Navy;
            this.m_applicationTitleLabel.Name = "m_applicationTitleLabel";
            // 
            // m_phaseLabel
            // 
            this.m_phaseLabel.FlatStyle = System.Windows.Forms.FlatStyle.System;
            ApplicationResources.ApplyResources(this.m_phaseLabel, "m_phaseLabel");
            this.m_phaseLabel.ForeColor = System.Drawing.Color.Navy;
            this.m_phaseLabel.Name = "m_phaseLabel";
            // 
            // m_progressBar
            // 
            ApplicationResources.ApplyResources(this.m_progressBar, "m_progressBar");
            this.m_progressBar.Name = "m_progressBar";
            // 
            // m_progressLabel
            // 
            this.m_progressLabel.FlatStyle = System.Windows.Forms.FlatStyle.System;
            ApplicationResources.ApplyResources(this.m_progressLabel, "m_progressLabel");
            this.m_progressLabel.ForeColor = System.Drawing.Color.Navy;
            this.m_progressLabel.Name = "m_progressLabel";
            // 
            // m_productTitleLabel
            // 
            this.m_productTitleLabel.FlatStyle = System.Windows.Forms.FlatStyle.System;
            ApplicationResources.ApplyResources(this.m_productTitleLabel, "m_productTitleLabel");
            this.m_productTitleLabel.ForeColor = System.Drawing.Color.Navy;
            this.m_productTitleLabel.Name = "m_productTitleLabel";
            // 
            // m_sidePictureBox
            // 
            ApplicationResources.ApplyResources(this.m_sidePictureBox, "m_sidePictureBox");
            this.m_sidePictureBox.Name = "m_sidePictureBox";
            this.m_sidePictureBox.TabStop = false;
            // 
            // m_progressRefactoryTimer
            // 
            this.m_progressRefactoryTimer.Interval = 200;
            this.m_progressRefactoryTimer.Tick += new System.EventHandler(this.m_progressRefactoryTimer_Tick);
            // 
            // m_agilentLinkLabel
            // 
            this.m_agilentLinkLabel.FlatStyle = System.Windows.Forms.FlatStyle.System;
            ApplicationResources.ApplyResources(this.m_agilentLinkLabel, "m_agilentLinkLabel");
            this.m_agilentLinkLabel.ForeColor = System.Drawing.Color.Navy;
            this.m_agilentLinkLabel.Name = "m_agilentLinkLabel";
            // 
            // m_companyLabel
            // 
            this.m_companyLabel.FlatStyle = System.Windows.Forms.FlatStyle.System;
            ApplicationResources.ApplyResources(this.m_companyLabel, "m_companyLabel");
            this.m_companyLabel.ForeColor = System.Drawing.Color.Navy;
            this.m_companyLabel.Name = "m_companyLabel";
            // 
            // m_copyrightLabel
            // 
            this.m_copyrightLabel.FlatStyle = System.Windows.Forms.FlatStyle.System;
            ApplicationResources.ApplyResources(this.m_copyrightLabel, "m_copyrightLabel");
            this.m_copyrightLabel.ForeColor = System.Drawing.Color.Navy;
            this.m_copyrightLabel.Name = "m_copyrightLabel";
            // 
            // m_sparkPictureBox
            // 
            ApplicationResources.ApplyResources(this.m_sparkPictureBox, "m_sparkPictureBox");
            this.m_sparkPictureBox.Name = "m_sparkPictureBox";
            this.m_sparkPictureBox.TabStop = false;
            // 
            // m_cancelButton
            // 
            ApplicationResources.ApplyResources(this.m_cancelButton, "m_cancelButton");
            this.m_cancelButton.BackColor = System.Drawing.SystemColors.Control;
            this.m_cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.m_cancelButton.Name = "m_cancelButton";
            this.m_cancelButton.UseVisualStyleBackColor = false;
            this.m_cancelButton.Click += new System.EventHandler(this.m_cancelButton_Click);
            // 
            // SplashScreen
            // 
            ApplicationResources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.CancelButton = this.m_cancelButton;
            this.ControlBox = false;
            this.Controls.Add(this.m_cancelButton);
            this.Controls.Add(this.m_sparkPictureBox);
            this.Controls.Add(this.m_copyrightLabel);
            this.Controls.Add(this.m_companyLabel);
            this.Controls.Add(this.m_agilentLinkLabel);
            this.Controls.Add(this.m_sidePictureBox);
            this.Controls.Add(this.m_productTitleLabel);
            this.Controls.Add(this.m_progressLabel);
            this.Controls.Add(this.m_progressBar);
            this.Controls.Add(this.m_phaseLabel);
            this.Controls.Add(this.m_applicationTitleLabel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SplashScreen";
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            ((System.ComponentModel.ISupportInitialize)(this.m_sidePictureBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_sparkPictureBox)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private void m_progressRefactoryTimer_Tick(System.Object sender, System.EventArgs e)
        {
            // disable the refactory timer so the refactory condition is cleared
            m_progressRefactoryTimer.Enabled = false;
        }
    }
}
