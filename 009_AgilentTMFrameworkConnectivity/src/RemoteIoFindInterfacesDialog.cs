/*
 * A dialog in which the user searches the LAN for remote servers of one VISA interface type and
 * picks one. The search button clears earlier results, runs LanDiscoveryManager through the given
 * TCPIP interface, keeps only TCPIP instruments as RemoteIoFindInfo entries, and binds them to the
 * list view. Selection events from the list view record the chosen index and enable OK. The
 * internal properties then expose the chosen entry's hostname, IP address and remote name, or null
 * or false when no valid entry is selected. Double-clicking the list accepts the dialog.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace Agilent.TMFramework.Connectivity
{
	public class RemoteIoFindInterfacesDialog : IocInterfacePropertiesDialog
	{
        private System.Windows.Forms.Button m_fillInstrumentListButton;
        private HostnameIpAddressListView m_hostnameIpAddressListView;
        private System.Windows.Forms.Label m_listLabel;
        private System.Windows.Forms.CheckBox m_showHostnamesCheckBox;
        private System.ComponentModel.IContainer components;

        private VisaInterfaceType m_interfaceType;
        private IocInterfaceTcpip m_iocInterfaceLan;
        private RemoteIoFindInfoCollection m_foundInfo;
        /// <summary>
        /// A value of -1 means no selection. Every selection property checks this index against
        /// m_foundInfo before using it.
        /// </summary>
        private int m_foundInfoSelectedIndex = -1;
        private ApplicationServices m_services;

		/// <summary>
		/// Builds only the controls. The interface type, LAN interface and services stay at their
		/// defaults.
		/// </summary>
		public RemoteIoFindInterfacesDialog()
		{
			InitializeComponent();			
		}

        /// <summary>
        /// Stores the interface type, LAN interface and services that the search uses, and starts
        /// with OK disabled until an entry is chosen.
        /// </summary>
        public RemoteIoFindInterfacesDialog(VisaInterfaceType interfaceType, IocInterfaceTcpip interfaceLan, IocElement element, IocModel model, ApplicationServices services) :
            base(element, model, services)
		{
			InitializeComponent();
            m_services = services;
            m_iocInterfaceLan = interfaceLan;
            m_interfaceType = interfaceType;
            HelpLinkName = "discover remote interfaces";

            // Subscribe to Listview selection change notification
            m_hostnameIpAddressListView.ListViewSelectedIndexChanged += new HostnameIpAddressListView.ListViewSelectedIndexChangedEventHandler(ListViewSelectedIndexChanged);
            m_hostnameIpAddressListView.ListViewDoubleClick += new HostnameIpAddressListView.ListViewDoubleClickEventHandler(ListViewDoubleClick);

            // Do NOT allow 'OK' if nothing has been selected.
            DisableOKButton(); 
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Disposes components only when disposing is true, that is, on an explicit Dispose
			// rather than from a finalizer.
			if( disposing )
			{
                if (components != null) 
                {
                    components.Dispose();
                }
			}
            base.Dispose( disposing );
		}

        /// <summary>
        /// Control text, layout and tooltips come from the resources. The hostname checkbox starts
        /// checked, so the hostname column and the first search use hostnames.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new ComponentResourceManager(typeof(RemoteIoFindInterfacesDialog));
            this.m_listLabel = new System.Windows.Forms.Label();
            this.m_fillInstrumentListButton = new System.Windows.Forms.Button();
            this.m_hostnameIpAddressListView = new Agilent.TMFramework.Connectivity.HostnameIpAddressListView();
            this.m_showHostnamesCheckBox = new System.Windows.Forms.CheckBox();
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
            // m_listLabel
            // 
            resources.ApplyResources(this.m_listLabel, "m_listLabel");
            this.m_listLabel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.m_listLabel.Name = "m_listLabel";
            // 
            // m_fillInstrumentListButton
            // 
            resources.ApplyResources(this.m_fillInstrumentListButton, "m_fillInstrumentListButton");
            this.m_fillInstrumentListButton.Name = "m_fillInstrumentListButton";
            this.m_toolTips.SetToolTip(this.m_fillInstrumentListButton, resources.GetString("m_fillInstrumentListButton.ToolTip"));
            this.m_fillInstrumentListButton.Click += new System.EventHandler(this.m_fillInstrumentListButton_Click);
            // 
            // m_hostnameIpAddressListView
            // 
            resources.ApplyResources(this.m_hostnameIpAddressListView, "m_hostnameIpAddressListView");
            this.m_hostnameIpAddressListView.Name = "m_hostnameIpAddressListView";
            this.m_hostnameIpAddressListView.TabStop = false;
            this.m_toolTips.SetToolTip(this.m_hostnameIpAddressListView, resources.GetString("m_hostnameIpAddressListView.ToolTip"));
            this.m_hostnameIpAddressListView.DoubleClick += new System.EventHandler(this.m_hostnameIpAddressListView_DoubleClick);
            // 
            // m_showHostnamesCheckBox
            // 
            resources.ApplyResources(this.m_showHostnamesCheckBox, "m_showHostnamesCheckBox");
            this.m_showHostnamesCheckBox.Checked = true;
            this.m_showHostnamesCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
            this.m_showHostnamesCheckBox.Name = "m_showHostnamesCheckBox";
            this.m_toolTips.SetToolTip(this.m_showHostnamesCheckBox, resources.GetString("m_showHostnamesCheckBox.ToolTip"));
            this.m_showHostnamesCheckBox.CheckedChanged += new System.EventHandler(this.m_showHostnamesCheckBox_CheckedChanged);
            // 
            // RemoteIoFindInterfacesDialog
            // 
            this.AcceptButton = this.buttonOK;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.Controls.Add(this.m_showHostnamesCheckBox);
            this.Controls.Add(this.m_hostnameIpAddressListView);
            this.Controls.Add(this.m_fillInstrumentListButton);
            this.Controls.Add(this.m_listLabel);
            this.DialogActionVisible = true;
            this.Name = "RemoteIoFindInterfacesDialog";
            this.Load += new System.EventHandler(this.RemoteIoFindInterfacesDialog_Load);
            this.Controls.SetChildIndex(this.m_listLabel, 0);
            this.Controls.SetChildIndex(this.m_fillInstrumentListButton, 0);
            this.Controls.SetChildIndex(this.m_hostnameIpAddressListView, 0);
            this.Controls.SetChildIndex(this.buttonOK, 0);
            this.Controls.SetChildIndex(this.buttonCancel, 0);
            this.Controls.SetChildIndex(this.m_helpButton, 0);
            this.Controls.SetChildIndex(this.m_showHostnamesCheckBox, 0);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #region public properties

        /// <summary>
        /// Returns false when there are no results or the stored index is outside the current
        /// collection.
        /// </summary>
        internal bool HaveHostName                     
        { 
            get 
            {
                if ( m_foundInfo == null )
                    return false;
                if ( m_foundInfoSelectedIndex<0 || m_foundInfoSelectedIndex>= m_foundInfo.Count )
                    return false;
                RemoteIoFindInfo info = m_foundInfo[m_foundInfoSelectedIndex];
                return (info.HaveHostName);
            }
        }
        
        /// <summary>
        /// Reads the checkbox on each call, so the answer follows the user's latest choice.
        /// </summary>
        internal bool UserWantsHostname               
        { 
            get 
            {
                return m_showHostnamesCheckBox.Checked;
            }
        }
        /// <summary>
        /// Uses the same guard as HaveHostName and returns null when nothing valid is selected.
        /// </summary>
        internal string HostName
        {
            get
            {
                if ( m_foundInfo == null )
                    return null;
                if ( m_foundInfoSelectedIndex<0 || m_foundInfoSelectedIndex>= m_foundInfo.Count )
                    return null;
                RemoteIoFindInfo info = m_foundInfo[m_foundInfoSelectedIndex];
                return info.HostName;
            }
        }
        internal string IpAddress
        {
            get
            {
                if ( m_foundInfo == null )
                    return null;
                if ( m_foundInfoSelectedIndex<0 || m_foundInfoSelectedIndex>= m_foundInfo.Count )
                    return null;
                RemoteIoFindInfo info = m_foundInfo[m_foundInfoSelectedIndex];
                return info.IpAddress;
            }
        }
        /// <summary>
        /// Returns the selected entry's RemoteSiclName, or null under the same guard.
        /// </summary>
        internal string RemoteInterfaceId
        {
            get
            {
                if ( m_foundInfo == null )
                    return null;
                if ( m_foundInfoSelectedIndex<0 || m_foundInfoSelectedIndex>= m_foundInfo.Count )
                    return null;
                RemoteIoFindInfo info = m_foundInfo[m_foundInfoSelectedIndex];
                return info.RemoteSiclName;
            }
        }

        #endregion public properties
        
        #region private methods


        /// <summary>
        /// Resets the list view, the results, the selection index and the OK button together, so no
        /// stale selection survives a new search or a failure.
        /// </summary>
        private void ClearDiscoveredDeviceInfo()
        {
            m_hostnameIpAddressListView.Data = null;
            m_foundInfo = null;
            m_foundInfoSelectedIndex = -1;
            DisableOKButton(); 
        }

        /// <summary>
        /// Ignores indices outside the current results, which leaves the earlier selection and OK
        /// state unchanged.
        /// </summary>
        private void ListViewSelectedIndexChanged( int index )
        {
            if ( index < 0 || index >= m_foundInfo.Count )
                return;
            m_foundInfoSelectedIndex = index;            
            EnableOKButton();
        }

        private void ListViewDoubleClick()
        {
            // Sets the OK result before closing so the caller sees the dialog as accepted.
            DialogResult = System.Windows.Forms.DialogResult.OK;
            this.Close();
        }
        #endregion private methods

        #region event handlers

        private void RemoteIoFindInterfacesDialog_Load(object sender, System.EventArgs e)
        {
            // Formats the title, synopsis and list label resource strings with the display name of
            // the interface type.
            string interfaceTypeString = VisaInfo.GetVisaInterfaceTypeString( m_interfaceType );

            // DialogTitle:   Discover remote interfaces
            string fmt = ResMgr.GetString( "RemoteIoFindInterfacesDlg_Title" );
            DialogTitle = String.Format( fmt, interfaceTypeString );

            fmt = ResMgr.GetString( "RemoteIoFindInterfacesDlg_Synopsis" );
            DialogAction = String.Format( fmt, interfaceTypeString );
            DialogActionVisible = true;

            fmt = ResMgr.GetString( "RemoteIoFindInterfacesDlg_ListLabel_Init" );
            m_listLabel.Text = String.Format( fmt, interfaceTypeString );
        }


        private void m_fillInstrumentListButton_Click(object sender, System.EventArgs e)
        {
            ClearDiscoveredDeviceInfo();
            string fmt;

            fmt = ResMgr.GetString( "RemoteIoFindInterfacesDlg_ListLabel_Searching1" );
            m_listLabel.Text = fmt;
            // Forces the "searching" text to repaint now, because the discovery call that follows
            // blocks the UI thread.
            m_listLabel.Update();

            try
            {
                this.Cursor = Cursors.WaitCursor;
                m_hostnameIpAddressListView.Cursor = Cursors.WaitCursor;

                VisaInterfaceType[] interfaceTypes = new VisaInterfaceType[1];
                interfaceTypes[0] = m_interfaceType;

                // Discover the remote interfaces
                IocModel modelRequests = null;
                // The using block disposes the manager as soon as discovery returns. The checkbox
                // state is passed as the last argument to DiscoverServers.
                using (LanDiscoveryManager mgr = new LanDiscoveryManager(m_iocInterfaceLan, m_services))
                {
                    modelRequests = mgr.DiscoverServers( true, null, null, interfaceTypes, m_showHostnamesCheckBox.Checked );
                }

                this.Refresh();

                ICollection collInstruments = modelRequests.GetDevices();
                int nInstruments = collInstruments.Count;

                m_foundInfo = new RemoteIoFindInfoCollection();
                foreach ( object obj in collInstruments )
                {
                    // Entries that are not IocDevice or not IocInstrumentTcpip are skipped, so the
                    // list can hold fewer entries than nInstruments.
                    IocDevice device = obj as IocDevice;
                    if ( device == null )
                        continue;
                    if ( !(device is IocInstrumentTcpip) )
                        continue;

                    IocInstrumentTcpip instrument = (IocInstrumentTcpip) device;
                    RemoteIoFindInfo info = new RemoteIoFindInfo();
                    info.IpAddressEx = instrument.IpAddressEx;
                    info.RemoteSiclName = instrument.LanDeviceName;
                    m_foundInfo.Add( info );
                }

                m_hostnameIpAddressListView.Data = m_foundInfo;

                // OK is enabled only once an entry is selected; filling the list selects its first
                // entry. Until an entry is selected, the index stays -1 and the selection properties
                // return null.
                if ( m_foundInfoSelectedIndex >= 0 )
                    EnableOKButton();
            }
            catch (Exception )
            {
                // Clears any partial results before rethrowing. The finally block still restores
                // the label and cursors.
                ClearDiscoveredDeviceInfo();
                throw;
            }
            finally
            {
                // Runs on success and on failure alike, switching the label to the "available"
                // text and restoring the normal cursor.
                fmt = ResMgr.GetString( "RemoteIoFindInterfacesDlg_ListLabel_Available" );
                string available = String.Format( fmt,
                    VisaInfo.GetVisaInterfaceTypeString( m_interfaceType ) );
                m_listLabel.Text = available;

                this.Cursor = Cursors.Arrow;
                m_hostnameIpAddressListView.Cursor = Cursors.Arrow;
            }
        }

        private void m_discoveredDevicesListBox_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            EnableOKButton();
        }

        /// <summary>
        /// Only shows or hides the hostname column; the results found earlier are kept and
        /// discovery is not run again.
        /// </summary>
        private void m_showHostnamesCheckBox_CheckedChanged(object sender, System.EventArgs e)
        {
            bool visible = m_showHostnamesCheckBox.Checked;
            m_hostnameIpAddressListView.SetShowHostNameColumn( visible );
        }
        private void m_hostnameIpAddressListView_DoubleClick(object sender, System.EventArgs e)
        {
            // Handles a plain double-click through the base DoOKButton, in addition to the list
            // view's own double-click event subscribed in the constructor.
            DoOKButton( sender, e );
        }

        #endregion event handlers
    }
}
