using System;
using System.Drawing;
using System.Windows.Forms;

namespace Agilent.TMFramework.Connectivity
{
    partial class InstrumentExplorerView : BaseView
    {
        private System.Windows.Forms.Splitter m_splitter;
        private System.Windows.Forms.Label m_treeLabel;
        private System.Windows.Forms.Button m_buttonRefresh;
        private System.Windows.Forms.ToolTip m_toolTip;
        private System.ComponentModel.IContainer components;
        private Panel m_iocExplorerPanel;
        private Panel m_treeViewPanel;
        private Panel m_propertiesViewPanel;
        private Panel panel1;

        #region Private interface
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer m_components;

        /// <summary>
        /// User control that provides the instrument tree/explorer.
        /// </summary>
        private IocExplorer m_iocExplorer = null;

        /// <summary>
        /// The properties view that is currently displayed in the UI pane reserved
        /// for showing properties.  Note that this object is not actively managed
        /// to avoid the cost of instantiation and collecting the results of the 
        /// "get properties" queries.
        /// </summary>
        private IocElementPropertiesView m_activePropertiesView;

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources =
                new System.ComponentModel.ComponentResourceManager(typeof(InstrumentExplorerView));
            this.m_treeViewPanel = new System.Windows.Forms.Panel();
            this.m_iocExplorerPanel = new System.Windows.Forms.Panel();
            this.m_treeLabel = new System.Windows.Forms.Label();
            this.m_buttonRefresh = new System.Windows.Forms.Button();
            this.m_splitter = new System.Windows.Forms.Splitter();
            this.m_propertiesViewPanel = new System.Windows.Forms.Panel();
            this.m_toolTip = new System.Windows.Forms.ToolTip(this.components);
            this.panel1 = new System.Windows.Forms.Panel();
            this.m_treeViewPanel.SuspendLayout();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_treeViewPanel
            // 
            this.m_treeViewPanel.BackColor = System.Drawing.SystemColors.Window;
            this.m_treeViewPanel.Controls.Add(this.panel1);
            this.m_treeViewPanel.Controls.Add(this.m_treeLabel);
            this.m_treeViewPanel.Controls.Add(this.m_buttonRefresh);
            resources.ApplyResources(this.m_treeViewPanel, "m_treeViewPanel");
            this.m_treeViewPanel.Name = "m_treeViewPanel";
            this.m_treeViewPanel.Paint += new System.Windows.Forms.PaintEventHandler(this.m_treeViewPanel_Paint);
            // 
            // m_iocExplorerPanel
            // 
            resources.ApplyResources(this.m_iocExplorerPanel, "m_iocExplorerPanel");
            this.m_iocExplorerPanel.Name = "m_iocExplorerPanel";
            // 
            // m_treeLabel
            // 
            this.m_treeLabel.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.m_treeLabel, "m_treeLabel");
            this.m_treeLabel.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.m_treeLabel.ForeColor = System.Drawing.Color.White;
            this.m_treeLabel.Name = "m_treeLabel";
            // 
            // m_buttonRefresh
            // 
            resources.ApplyResources(this.m_buttonRefresh, "m_buttonRefresh");
            this.m_buttonRefresh.BackColor = System.Drawing.SystemColors.Control;
            this.m_buttonRefresh.Name = "m_buttonRefresh";
            this.m_toolTip.SetToolTip(this.m_buttonRefresh, resources.GetString("m_buttonRefresh.ToolTip"));
            this.m_buttonRefresh.UseVisualStyleBackColor = false;
            this.m_buttonRefresh.Click += new System.EventHandler(this.m_buttonRefresh_Click);
            // 
            // m_splitter
            // 
            this.m_splitter.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            resources.ApplyResources(this.m_splitter, "m_splitter");
            this.m_splitter.Name = "m_splitter";
            this.m_splitter.TabStop = false;
            // 
            // m_propertiesViewPanel
            // 
            resources.ApplyResources(this.m_propertiesViewPanel, "m_propertiesViewPanel");
            this.m_propertiesViewPanel.BackColor = System.Drawing.Color.Gray;
            this.m_propertiesViewPanel.Name = "m_propertiesViewPanel";
            // 
            // panel1
            // 
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Controls.Add(this.m_iocExplorerPanel);
            this.panel1.Name = "panel1";
            // 
            // InstrumentExplorerView
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            this.Controls.Add(this.m_propertiesViewPanel);
            this.Controls.Add(this.m_splitter);
            this.Controls.Add(this.m_treeViewPanel);
            this.DoubleBuffered = true;
            this.Name = "InstrumentExplorerView";
            this.Load += new System.EventHandler(this.InstrumentExplorerView_Load);
            this.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.InstrumentExplorerView_HelpRequested);
            this.m_treeViewPanel.ResumeLayout(false);
            this.m_treeViewPanel.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private void InstrumentExplorerView_HelpRequested(object sender, HelpEventArgs helpEvent)
        {
            Control propertyView = this.ActivePropertiesView;

            if (propertyView != null &&
                propertyView as IocElementPropertiesView != null &&
                !(propertyView as IocSystemPropertiesView != null))
            {
                IocElementPropertiesView iepv = propertyView as IocElementPropertiesView;
                iepv.ShowHelp();
            }
            else
            {
                m_help.ShowHelp(this, HelpNavigator.KeywordIndex, "Explorer");
            }

            helpEvent.Handled = true;
        }

        private void InstrumentExplorerView_Load(object sender, EventArgs e)
        {
            //retrieve and set the application containers sizes from last session
            string tpwSetting = m_settings.UserSettings.GetValue("Application.TreePanelWidth");
            int tpw = Convert.ToInt32(tpwSetting);
            string tphSetting = m_settings.UserSettings.GetValue("Application.TreePanelHeight");
            int tph = Convert.ToInt32(tphSetting);
            TreePanelSize = new System.Drawing.Size(tpw, tph);
        }

        #endregion

        private void m_buttonRefresh_Click(object sender, EventArgs e)
        {
            OnApplicationEvent(this, new ApplicationEventArgs(ApplicationEventType.RefreshSelectedNode,
                                                              m_iocExplorer.SelectedIxTreeNode));
        }


    }
}
