using System;

namespace Agilent.TMFramework.Connectivity {

	public class IocExplorer : System.Windows.Forms.UserControl {

    private System.Windows.Forms.Timer m_renameNodeTimer;
    private IxTreeView m_ixTreeView;
    private System.Windows.Forms.ContextMenu m_controlContextMenu;

    private System.ComponentModel.IContainer components;

    protected ApplicationServices m_services;
    protected HelpWrapper m_help;
    protected SettingsManager m_settings;
    protected UndoStack m_undo;

    private IocDiscoveryManager m_discoveryManager;
    private IocModel m_masterModel;

    private bool m_refreshBusy;
    private bool m_rebootDialogAlreadyShown;

    public event IocExplorerEventHandler SendIocExplorerEvent;
    public event ContextMenuEventHandler SendContextMenuEvent;

    private bool m_undoRecordingDisabled;
    private bool m_undoSelectDisabled;

    private void InitializeComponent() {
      this.components = new System.ComponentModel.Container();
      this.m_renameNodeTimer = new System.Windows.Forms.Timer(this.components);
      this.m_ixTreeView = new Agilent.TMFramework.Connectivity.IxTreeView();
      this.m_controlContextMenu = new System.Windows.Forms.ContextMenu();

      this.SuspendLayout();

      //
      // m_ixTreeView
      //
      this.m_ixTreeView.Dock = System.Windows.Forms.DockStyle.Fill;
      this.m_ixTreeView.Location = new System.Drawing.Point(0, 0);
      this.m_ixTreeView.Name = "m_ixTreeView";
      this.m_ixTreeView.TabIndex = 0;

      //
      // IocExplorer
      //
      this.Controls.Add(this.m_ixTreeView);
      this.Name = "IocExplorer";

      this.ResumeLayout(false);
    }

		private object m_discoveryLock= new object();
 
    public IocExplorer() {
      InitializeComponent();
    }

    public IocExplorer(ApplicationServices services) {
      InitializeComponent();

      this.m_services = services;
      this.m_help = services.HelpWrapper;
      this.m_settings = services.SettingsManager;
      this.m_undo = services.UndoStack;

      SettingsConstants.InitializeSettings(this.m_settings);

      string detailedViewDefault = this.m_settings.UserSettings.GetValue("IoConfiguration.PropertiesViewDetailedViewEnabled");
      IocElementPropertiesView.DetailedViewPersistentState = System.Convert.ToBoolean(detailedViewDefault);

      this.m_masterModel= new IocModel();
      this.m_discoveryManager = new IocDiscoveryManager(services);

			this.m_masterModel.SendIocElementEvent+= new IocElementEventHandler(ReceiveIocElementEvent);
			this.m_masterModel.SendIocElementEvent+= new IocElementEventHandler(m_ixTreeView.ReceiveIocElementEvent);

      this.m_ixTreeView.SendSelectNodeEvent+= new System.Windows.Forms.TreeViewEventHandler(ReceiveSelectNodeEvent);
      this.m_ixTreeView.SendRenameNodeEvent+= new System.Windows.Forms.NodeLabelEditEventHandler(ReceiveRenameNodeEvent);
      this.m_ixTreeView.SendContextMenuEvent+= new ContextMenuEventHandler(ReceiveContextMenuEvent);
      this.m_renameNodeTimer.Interval= 5;
      this.m_renameNodeTimer.Tick+= new EventHandler(ReceiveRenameNodeTimerTick);
    }

    protected override void Dispose( bool disposing ) {
      if( disposing ) {
        if( components != null ) {
          components.Dispose();
        }
      }

      base.Dispose( disposing );
    }

    public IocModel ConfigurationModel{
      get{
        return this.m_masterModel;
      }
    }

    public IxTreeNode RootIxTreeNode{
      get{
        return this.m_ixTreeView.RootIxTreeNode;
      }
    }

    public IxTreeNode SelectedIxTreeNode{
      get{
        return this.m_ixTreeView.SelectedIxTreeNode;
      }
    }

		public IocElement SelectedIocElement{
			get{
				return this.m_ixTreeView.SelectedIxTreeNode.IocElement;
			}
		}

    public bool IoLibDiscoveryEnabled{
      get{
        return this.m_discoveryManager.IoLibDiscoveryEnabled;
      }
      set{
        this.m_discoveryManager.IoLibDiscoveryEnabled= value;
      }
    }

    public bool VisaDiscoveryEnabled{
      get{
        return this.m_discoveryManager.VisaDiscoveryEnabled;
      }
      set{
        this.m_discoveryManager.VisaDiscoveryEnabled= value;
      }
    }

    public bool DebugDiscoveryEnabled{
      get{
        return this.m_discoveryManager.DebugDiscoveryEnabled;
      }
      set{
        this.m_discoveryManager.DebugDiscoveryEnabled= value;
      }
    }

    public bool IviDiscoveryEnabled{
      get{
        return this.m_discoveryManager.IviDiscoveryEnabled;
      }
      set{
        this.m_discoveryManager.IviDiscoveryEnabled= value;
      }
    }

    public void SetSelectedIxTreeNode(IxTreeNode node){
      this.m_ixTreeView.SetSelectedIxTreeNode(node);
    }

    public bool IsSaveNeeded(){
  		return (this.m_masterModel.NewResources);
    }

    public bool IsVxiPresent(){
      foreach( IocInterface iface in m_masterModel.GetInterfaces() ){
        if( iface.IsVxiFirewireResource() ){
          return( true );
        }
      }
      return( false );
    }
    
    public bool IsRemoteIoServerRunning(){
      return( IocUtility.LanServerRunning() );
    }

    public void ShowWebPageForNode(IxTreeNode node) {
      IocElement element = node.IocElement;
      if (element == null)
        return;

      IocInstrumentTcpip inst = element as IocInstrumentTcpip;
      if (inst == null)
        return;
      string host = inst.LanName;
      ViewInstrumentWebPage(host);
    }

    public static void ViewInstrumentWebPage(string host) {
      host = host.Trim();
      if (host.Length == 0)
        return;
      string url = "http://" + host;
      System.Uri uri = null;
      try {
        uri = new System.Uri(url);
      } catch (System.UriFormatException exc) {
        IoLog.Error(string.Format("Instrument web page URL was invalid: {0}\n{1}", url, exc.Message), "InstrumentWebPage");
        return;
      }
      if (uri == null)
        return;

      string sUri = uri.ToString();

      try {
        // Start the process with the info we specified.
        System.Diagnostics.ProcessStartInfo info = new System.Diagnostics.ProcessStartInfo(sUri);
        System.Diagnostics.Process.Start(info);
      } catch (System.Exception exc) {
        IoLog.Error(string.Format("Error starting web page on instrument at {0}\n{1}", url, exc.Message), "InstrumentWebPage");
      }
    }

		public bool IsRebootActionNeeded(){
			return( IocUtility.RebootRequired );
		}

    public bool IsRebootDialogNeeded(){
      return( IsRebootActionNeeded() && !this.m_rebootDialogAlreadyShown );
    }
    
    public void Shutdown(){
      this.m_settings.UserSettings.SetValue("IoConfiguration.PropertiesViewDetailedViewEnabled", IocElementPropertiesView.DetailedViewPersistentState.ToString());
      this.m_discoveryManager.Shutdown();
    }

    public void SaveAll(){
      this.m_discoveryManager.SaveModel(this.m_masterModel);
    }

    public void WriteConfigurationFile(string fileName) {
      IocDiscoveryManager.WriteConfigurationFile(this.m_masterModel, fileName);
    }

		public void SaveResource(IxTreeNode node){
      if( node == null ){ return; }
      if( node.IocElement == null ){ return; }
      SaveResource(node.IocElement);
		}

    public void SaveResource(IocElement element){
      if( element == null ){ return; }
			IocModel submodel= this.m_masterModel.GetSubmodel(element);
			this.m_discoveryManager.SaveModel(submodel);
		}

		public void ConfigureAll(IProgressDialog progressDialog){
      lock (m_discoveryLock) {
        if (this.m_refreshBusy) { return; }
        this.m_refreshBusy = true;
        StartIoControlSilently();
        UndoBegin(true);
        UndoRecordAction(IxUndoActionType.UndoSelect, this.m_ixTreeView.SelectedIxTreeNode.IocElement);

        this.m_discoveryManager.ConfigureAll(m_masterModel, true, progressDialog);
        SaveAll();
        UndoEnd();

        this.m_ixTreeView.UpdateIxTreeView(this.m_ixTreeView.RootIxTreeNode);
        this.m_ixTreeView.ExpandResource(this.m_ixTreeView.RootIxTreeNode.IocElement);
        this.m_ixTreeView.SetSelectedIxTreeNode(this.m_ixTreeView.RootIxTreeNode);
        this.m_refreshBusy = false;

      }
    }

    public void DiscoverAll(IxTreeNode currentNode, string title, string description) {
      lock (m_discoveryLock) {
        if (currentNode == null) { return; }
        if (currentNode.IocElement == null) { return; }
        if (this.m_refreshBusy) { return; }
        this.m_refreshBusy = true;
        StartIoControlSilently();
        UndoBegin(true);
        UndoRecordAction(IxUndoActionType.UndoSelect, currentNode.IocElement);
        UndoRecordAction(IxUndoActionType.UndoReboot, currentNode.IocElement);

        string t = title;
        string d = description;
        if (t == null) { t = ResMgr.GetString("ProgressTitle_DiscoverAll"); }
        if (d == null) { d = ResMgr.GetString("ProgressDescription_Default"); }
        int minTime = this.ProgressDialogMinimumDisplayTime();
        int cancelTimeout = this.ProgressDialogCancelTimeout();
        IProgressDialog progressDialog = new ProgressDialog(t, d, minTime, cancelTimeout);

        this.m_discoveryManager.DiscoverAll(m_masterModel, true, progressDialog);
        SaveAll();
        UndoEnd();
        this.m_refreshBusy = false;
      }
    }

    public void DiscoverAllFromExternalEvent(IxTreeNode currentNode, string title, string description) {
      lock (m_discoveryLock) {
        if (currentNode == null) { return; }
        if (currentNode.IocElement == null) { return; }
        if (this.m_refreshBusy) { return; }
        this.m_refreshBusy = true;
        StartIoControlSilently();
        UndoBegin(true);
        UndoRecordAction(IxUndoActionType.UndoSelect, currentNode.IocElement);
        UndoRecordAction(IxUndoActionType.UndoReboot, currentNode.IocElement);

        string t = title;
        string d = description;
        if (t == null) { t = ResMgr.GetString("ProgressTitle_DiscoverAll"); }
        if (d == null) { d = ResMgr.GetString("ProgressDescription_Default"); }
        int minTime = this.ProgressDialogMinimumDisplayTime();
        int cancelTimeout = this.ProgressDialogCancelTimeout();
        IProgressDialog progressDialog = new ProgressDialog(t, d, minTime, cancelTimeout);

        IocModel persistedModel = this.m_discoveryManager.DiscoverAllPersistedConfiguration();
        foreach (IocInterface element in persistedModel.GetInterfaces()) {
          if (!(element is IocInterfaceAsrl) && !(element is IocInterfaceTcpip)) {
            this.m_discoveryManager.DiscoverElement(element, this.m_masterModel, true, progressDialog);
          }
        }
        UndoEnd();
        this.m_refreshBusy = false;
      }
    }

    public void DiscoverSelectedVisaIdFromExternalEvent(IxTreeNode currentNode, string visaId, string title, string description) {
      if (visaId == null || visaId.Length == 0) { return; }
      if (currentNode == null) { return; }
      if (currentNode.IocElement == null) { return; }
      if (this.m_refreshBusy) { return; }
      this.m_refreshBusy = true;
      StartIoControlSilently();

      string t = title;
      string d = description;
      if (t == null) { t = ResMgr.GetString("ProgressTitle_DiscoverAll"); }
      if (d == null) { d = ResMgr.GetString("ProgressDescription_Default"); }
      int minTime = this.ProgressDialogMinimumDisplayTime();
      int cancelTimeout = this.ProgressDialogCancelTimeout();
      IProgressDialog progressDialog = new ProgressDialog(t, d, minTime, cancelTimeout);

      IocModel persistedModel = this.m_discoveryManager.DiscoverAllPersistedConfiguration();
      IocElement element = persistedModel.FindElement(visaId);
      if (element != null) {
        bool disabled = element.Disabled;
        if (!disabled) {
          if (element is IocDevice) {
            IocElement parent = m_masterModel.FindElement(element.ParentHashKey);
            if (parent != null) {
              disabled = parent.Disabled;
            }
          }
        }
        if (element != null && !disabled) {
          UndoBegin(true);
          UndoRecordAction(IxUndoActionType.UndoSelect, currentNode.IocElement);
          UndoRecordAction(IxUndoActionType.UndoReboot, currentNode.IocElement);
          this.m_discoveryManager.DiscoverElement(element, this.m_masterModel, true, progressDialog);
          UndoEnd();
        }
      } else {
        IoLog.Message(string.Format("{0} has been deleted and is not in the tree.", visaId), "IocExplorer.DiscoverSelectedVisaIdFromExternalEvent");
      }

      this.m_refreshBusy = false;
    }

    public void DiscoverResource(IxTreeNode node, string title, string description){
			lock (m_discoveryLock) {
				if (node == null) { return; }
				if (this.m_refreshBusy) { return; }
				this.m_refreshBusy = true;
				StartIoControlSilently();
				UndoBegin(true);
				UndoRecordAction(IxUndoActionType.UndoSelect, node.IocElement);
				UndoRecordAction(IxUndoActionType.UndoReboot, node.IocElement);
				DiscoverElementWithNoUndo(node.IocElement, title, description, false);
				UndoEnd();
				this.m_refreshBusy = false;
			}
		}

    public void DiscoverElementWithNoUndo(IocElement element, string title, string description, bool testForBusy){
			lock (m_discoveryLock) {
				if (element == null) {  return; }
				if (testForBusy) {
					if (this.m_refreshBusy) { return; }
					this.m_refreshBusy = true;
				}
				StartIoControlSilently();

				IocElement target= element;
				if (target is IocVisaAlias) {
					if (this.m_masterModel.ContainsEquivalent(target.ParentHashKey, IocElementType.Device)) {
						IocElement parent= this.m_masterModel.FindElement(target.ParentHashKey,IocElementType.Device);
						if (parent != null) {
							target= parent;
						} else {
							IoLog.Error(string.Format("Could not find parent {0} for IocVisaAlias element {1}",target.ParentHashKey,target.HashKey),"InstrumentExplorerController.DiscoverElementWithNoUndo");
						}
					} else {
						IoLog.Error(string.Format("Could not find parent {0} for IocVisaAlias element {1}",target.ParentHashKey,target.HashKey),"InstrumentExplorerController.DiscoverElementWithNoUndo");
					}
				}

				string t = title;
				string d = description;
				if (t == null) { t= string.Format(ResMgr.GetString("ProgressTitle_DiscoverElement"),element.DisplayName); }
				if (d == null) { d = ResMgr.GetString("ProgressDescription_Default"); }
				int minTime = this.ProgressDialogMinimumDisplayTime();
				int cancelTimeout = this.ProgressDialogCancelTimeout();
        int timeDelay = this.ProgressDialogTimeDelay();
				IProgressDialog progressDialog= new ProgressDialog(t,d,minTime,cancelTimeout);

				this.m_discoveryManager.DiscoverElement(target,this.m_masterModel,true,progressDialog);
				SaveAll();
				if (testForBusy) {
					this.m_refreshBusy = false;
				}
			}
		}

    public void RenameResource(IxTreeNode node){
      if( node == null ){ return; }
      if( node.IocElement == null ){ return; }
      this.m_ixTreeView.RenameIxTreeNode(node);
		}

    public void ClearResource(IxTreeNode node){
      if( node == null ){ return; }
      if( node.IocElement == null ){ return; }

      IocElement element = node.IocElement;
      IocElement elementCopy= element.MakeCopy();
      if( element.IsWarningClearable() ){
        element.Warning= false;
        this.SaveResource(element);
        IocAgent.InitializeWarnings();
        this.DiscoverElementWithNoUndo(element,null,null,true);
        element.OnElementUpdateEvent(element);
        this.m_ixTreeView.UpdateIxTreeNode(node);
        if( node == this.m_ixTreeView.SelectedIxTreeNode )
          this.m_ixTreeView.OnSelectNodeEvent(this,
                                              new System.Windows.Forms.TreeViewEventArgs(node,
                                                                                         System.Windows.Forms.TreeViewAction.Unknown
                                                                                        )
                                             );
        
      } else {
        UnclearableWarningsDialog dialog= new UnclearableWarningsDialog(this.m_services);
        dialog.StartPosition= System.Windows.Forms.FormStartPosition.CenterParent;
        dialog.ShowDialog();

      }

    }

    public void DisableResource(IxTreeNode node){
      if( node == null ){ return; }
      if( node.IocElement == null ){ return; }

      IocElement element = node.IocElement;
			IocElement elementCopy= element.MakeCopy();

			UndoBegin(true);
			UndoRecordAction(IxUndoActionType.UndoSelect,this.m_ixTreeView.SelectedIxTreeNode.IocElement);
			UndoRecordAction(IxUndoActionType.UndoModify,elementCopy);

			element.Disabled= true;
			this.SaveResource(element);
			element.OnElementUpdateEvent(elementCopy);
			this.DiscoverElementWithNoUndo(element,null,null,true);
			this.m_ixTreeView.ExpandResource(element);
			this.m_ixTreeView.UpdateIxTreeView(node);
			this.SaveResource(element);
			
			UndoEnd();

			IxTreeNode selectedNode= this.m_ixTreeView.SelectedIxTreeNode;
			if( node == selectedNode ){
				this.OnIocExplorerEvent(this,new IocExplorerEventArgs(IocExplorerEventType.UpdatePropertiesView,null));
			} else {
				this.OnIocExplorerEvent(this,new IocExplorerEventArgs(IocExplorerEventType.UpdateExplorerStatus,null));
			}
		}

    public void EnableResource(IxTreeNode node){
      if( node == null ){ return; }
      if( node.IocElement == null ){ return; }

      IocElement element = node.IocElement;
			IocElement elementCopy= element.MakeCopy();

			UndoBegin(true);
			UndoRecordAction(IxUndoActionType.UndoSelect,this.m_ixTreeView.SelectedIxTreeNode.IocElement);
			UndoRecordAction(IxUndoActionType.UndoModify,elementCopy);

			element.Disabled= false;
			this.SaveResource(element);
			element.OnElementUpdateEvent(elementCopy);
			this.DiscoverElementWithNoUndo(element,null,null,true);
			this.m_ixTreeView.ExpandResource(element);
			this.m_ixTreeView.UpdateIxTreeView(node);
			this.SaveResource(element);
			
			UndoEnd();

			IxTreeNode selectedNode= this.m_ixTreeView.SelectedIxTreeNode;
			if( node == selectedNode ){
				this.OnIocExplorerEvent(this,new IocExplorerEventArgs(IocExplorerEventType.UpdatePropertiesView,null));
			} else {
				this.OnIocExplorerEvent(this,new IocExplorerEventArgs(IocExplorerEventType.UpdateExplorerStatus,null));
			}

		}

    public void ModifyResource(IxTreeNode node, IocElementPropertiesDialog dialog){
      if( node == null ){ return; }
      if( node.IocElement == null ){ return; }

			if (dialog == null) {
				dialog= node.IocElement.CreateDefaultPropertiesDialog(m_masterModel,this.m_services);
      }

			IocElement element= node.IocElement;
			IocElement elementCopy= element.MakeCopy();

			dialog.SendPropertiesDialogEvent+= new IocElementPropertiesViewEventHandler(ReceiveIocElementPropertiesViewEvent);
			dialog.StartPosition= System.Windows.Forms.FormStartPosition.CenterParent;
      
			System.Windows.Forms.DialogResult result= dialog.ShowDialog();
			if( result != System.Windows.Forms.DialogResult.OK ){ return; }
      if(element.HashKey != elementCopy.HashKey &&
         this.m_masterModel.ContainsEquivalent(element)){
        //restore the element to its original state
        this.m_masterModel.ReplaceElement(elementCopy,true);

        if( element is IocDevice ){
          string title = ResMgr.GetString("DialogTitle_ConnectionExpert");
          string message = ResMgr.GetString("DialogMessage_DuplicateInstrument");
          message = string.Format(message, element.DisplayName);
          System.Windows.Forms.MessageBox.Show(message, title, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
        } else if( element is IocVisaAlias ){
          string title = ResMgr.GetString("DialogTitle_ConnectionExpert");
          string message = ResMgr.GetString("DialogMessage_DuplicateInstrument");
          message = string.Format(message, element.DisplayName);
          System.Windows.Forms.MessageBox.Show(message, title, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
        } else {
          IoLog.Error(string.Format("A duplicate of {0} = '{1}' was created.",element.PrimaryElementType.ToString(),element.DisplayName), "InstrumentExplorerController.ModifyResource");
        }
        return;
      }

			UndoBegin(true);
			UndoRecordAction(IxUndoActionType.UndoSelect,elementCopy);
			UndoRecordAction(IxUndoActionType.UndoReboot,elementCopy);

			element.New= false;
			element.Warning= false;
			if( !element.IsIdentical(elementCopy) ){

				if( element is IocInterface ){
					IocInterface iface= (IocInterface) element;
					IocInterface ifaceCopy= (IocInterface) elementCopy;
				  
					if( iface.VisaInterfaceId != ifaceCopy.VisaInterfaceId ||
					 		iface.SiclInterfaceId != ifaceCopy.SiclInterfaceId){
						
						string savedVisaInterfaceId= iface.VisaInterfaceId;
						string savedSiclInterfaceId= iface.SiclInterfaceId;
						
						iface.VisaInterfaceId= ifaceCopy.VisaInterfaceId;
						iface.SiclInterfaceId= ifaceCopy.SiclInterfaceId;

						this.m_masterModel.ReplaceElement(ifaceCopy,false);
						IocModel submodel= this.m_masterModel.DeleteElement(iface);

						foreach( IocElement alias in submodel.GetVisaAliases() ){ 
							this.m_discoveryManager.DeleteElement(alias); 
						}

						foreach( IocElement device in submodel.GetDevices() ){ 
							this.m_discoveryManager.DeleteElement(device); 
						}

						submodel.ReplaceElement(iface,false);

						if( iface.VisaInterfaceId != savedVisaInterfaceId ){
							IocModelUtility.UpdateVisaInterfaceIdAndChildren(submodel,iface,savedVisaInterfaceId);
						}
						if( iface.SiclInterfaceId != savedSiclInterfaceId ){
							IocModelUtility.UpdateSiclInterfaceIdAndChildren(submodel,iface,savedSiclInterfaceId);
						}

						IocModelUtility.MergeSubmodel(this.m_masterModel,submodel);
						IocModelUtility.UpdateDependentInterfaces(this.m_masterModel,iface,ifaceCopy);
						SaveAll();

					} else {
						element.OnElementUpdateEvent(elementCopy);
						SaveResource(element);
					}

				} else if( element is IocDevice ){
					IocDevice device= (IocDevice) element;
					IocDevice deviceCopy= (IocDevice) elementCopy;
				  
					if( device.VisaAddress != deviceCopy.VisaAddress ){
						string savedVisaAddress= device.VisaAddress;
						device.VisaAddress= deviceCopy.VisaAddress;
						this.m_masterModel.ReplaceElement(deviceCopy,false);
						IocModel submodel= this.m_masterModel.DeleteElement(device);
						this.m_discoveryManager.DeleteModel(submodel);
						submodel.ReplaceElement(device,false);
						submodel.UpdateVisaAddress(device,savedVisaAddress);
						IocModelUtility.MergeSubmodel(this.m_masterModel,submodel);
						SaveAll();
					} else {
						element.OnElementUpdateEvent(elementCopy);
						SaveResource(element);
					}

				} else if( element is IocVisaAlias ){
					IocVisaAlias alias= (IocVisaAlias) element;
					IocVisaAlias aliasCopy= (IocVisaAlias) elementCopy;
				  
					if( alias.VisaAlias != aliasCopy.VisaAlias ){
						string savedVisaAlias= alias.VisaAlias;
						alias.VisaAlias= aliasCopy.VisaAlias;
						IocModel submodel= this.m_masterModel.DeleteElement(alias);
						this.m_discoveryManager.DeleteModel(submodel);
						IocModelUtility.UpdateVisaAlias(submodel,alias,savedVisaAlias);
						IocModelUtility.MergeSubmodel(this.m_masterModel,submodel);
						SaveAll();
					} else {
						element.OnElementUpdateEvent(elementCopy);
						SaveResource(element);
					}

				} else {
					element.OnElementUpdateEvent(elementCopy);
					SaveResource(element);
				}
			} else {
				element.OnElementUpdateEvent(elementCopy);
				SaveResource(element);
			}

			if( !(element is IocVisaAlias ) && !element.Disabled ){
				this.DiscoverElementWithNoUndo(element,null,null,true);
				this.m_ixTreeView.ExpandResource(element);
				this.m_ixTreeView.UpdateIxTreeNode(node);
			}

			UndoEnd();

			if( node.IocElement is IocInterface && 
			 		this.IsRebootDialogNeeded() ){
        this.OnIocExplorerEvent(this,new IocExplorerEventArgs(IocExplorerEventType.ShowRebootDialog,true));
			}

    }

    public void Modify488InterfaceResource(IxTreeNode node){
      if( node == null ){ return; }
      if( node.IocElement == null ){ return; }

			IocInterfaceGpib element= node.IocElement as IocInterfaceGpib;
			if( element == null ){ return; }  
			IocElement elementCopy= element.MakeCopy();

			this.m_ixTreeView.SetSelectedIxTreeNode(element);

			Agilent.TMFramework.Connectivity.Model.DerivedElements.Tallalor488PropertiesDialog dialog= 
				new Agilent.TMFramework.Connectivity.Model.DerivedElements.Tallalor488PropertiesDialog(element, this.m_services.HelpWrapper) ;
			dialog.SendPropertiesViewEvent+= new IocElementPropertiesViewEventHandler(ReceiveIocElementPropertiesViewEvent);
			dialog.UpdatePropertiesDialog();
			dialog.StartPosition= System.Windows.Forms.FormStartPosition.CenterParent;
        
			System.Windows.Forms.DialogResult result= dialog.ShowDialog();
			if( result != System.Windows.Forms.DialogResult.OK ){ return; }

			UndoBegin(true);
			UndoRecordAction(IxUndoActionType.UndoSelect,elementCopy);
			UndoRecordAction(IxUndoActionType.UndoReboot,elementCopy);

			element.New= false;
			element.Warning= false;
			dialog.UpdateTallalor488Properties();
			element.OnElementUpdateEvent(elementCopy);
			SaveResource(element);
			if( !element.Disabled ){
				this.DiscoverElementWithNoUndo(element,null,null,true);
				this.m_ixTreeView.ExpandResource(element);
				this.m_ixTreeView.UpdateIxTreeNode(node);
			}

			UndoEnd();

			if( this.IsRebootDialogNeeded() ){
        this.OnIocExplorerEvent(this,new IocExplorerEventArgs(IocExplorerEventType.ShowRebootDialog,true));
			}

		}

    public void DeleteInterface(IxTreeNode node){
      if( node == null ){ return; }
      if( node.IocElement == null ){ return; }

      if( !(node.IocElement is IocInterface) ){ return; }
      IocInterface element = (IocInterface) node.IocElement;

      IocInterface[] dependents= IocModelUtility.GetDependentInterfaces(this.m_masterModel,element);
      if( dependents.Length > 0 ){
        InterfaceDependenciesDialog dialog= new InterfaceDependenciesDialog(element,dependents,this.m_services);
        dialog.StartPosition= System.Windows.Forms.FormStartPosition.CenterParent;
        dialog.ShowDialog();

      } else {

			UndoBegin(true);
			UndoRecordAction(IxUndoActionType.UndoSelect,element);

			IocModel submodel= this.m_masterModel.DeleteElement(element);
			this.m_discoveryManager.DeleteModel(submodel);
			UndoEnd();
      OnIocExplorerEvent(this,new IocExplorerEventArgs(IocExplorerEventType.UpdateExplorerStatus,null));

			if( this.IsRebootDialogNeeded() ){
        this.OnIocExplorerEvent(this,new IocExplorerEventArgs(IocExplorerEventType.ShowRebootDialog,true));
			}

		}

    }

    public void DeleteResource(IxTreeNode node){
      if( node == null ){ return; }
      if( node.IocElement == null ){ return; }

      if( node == this.m_ixTreeView.RootIxTreeNode ){ return; }
      IocElement element= node.IocElement;

      if( element is IocInterface ){
        this.DeleteInterface(node);
        return;
      }

			UndoBegin(true);
			UndoRecordAction(IxUndoActionType.UndoSelect,element);

			IocModel submodel= this.m_masterModel.DeleteElement(element);
			this.m_discoveryManager.DeleteModel(submodel);
			UndoEnd();
		  
			OnIocExplorerEvent(this,new IocExplorerEventArgs(IocExplorerEventType.UpdateExplorerStatus,null));
		}

    public void AddInterface(){
      IocInterfaceTypeSelection[] interfaceTypes= this.m_discoveryManager.GetAvailableInterfaceTypes();
      
      AddInterfaceDialog typeDialog= new AddInterfaceDialog(interfaceTypes,this.m_services);
			typeDialog.StartPosition= System.Windows.Forms.FormStartPosition.CenterParent;
      System.Windows.Forms.DialogResult typeResult= typeDialog.ShowDialog();
      if( typeResult != System.Windows.Forms.DialogResult.OK ){ return; } 

      IocInterfaceTypeSelection selectedType= typeDialog.SelectedInterfaceType;
      if( selectedType == null ){ return; }

			IocInterfaceInstanceSelection[] instances= this.m_discoveryManager.GetAvailableInterfaceInstances(selectedType);
      if( instances.Length == 0 ){ return; }

			IocInterfaceInstanceSelection selectedInstance= instances[0];
      if (instances.Length > 1) {
        InterfaceInstancesDialog instanceDialog = new InterfaceInstancesDialog(instances, this.m_services);
			  instanceDialog.StartPosition= System.Windows.Forms.FormStartPosition.CenterParent;
        System.Windows.Forms.DialogResult instanceResult = instanceDialog.ShowDialog();
        if (instanceResult == System.Windows.Forms.DialogResult.Cancel) { return; }
        selectedInstance = instanceDialog.SelectedInstance;
      }
      
      IocInterface iface = this.m_discoveryManager.NewInterface(selectedInstance);
      iface.New = false;
      IocInterfacePropertiesDialog ifcdlg = (IocInterfacePropertiesDialog)iface.CreateDefaultPropertiesDialog(m_masterModel, this.m_services);
			ifcdlg.SendPropertiesDialogEvent+= new IocElementPropertiesViewEventHandler(ReceiveIocElementPropertiesViewEvent);
			ifcdlg.StartPosition= System.Windows.Forms.FormStartPosition.CenterParent;
      System.Windows.Forms.DialogResult ifcdlgResult= ifcdlg.ShowDialog();
      if( ifcdlgResult != System.Windows.Forms.DialogResult.OK ){ return; }

			if (!this.m_masterModel.ContainsEquivalent(iface)) {
				UndoBegin(true);
				UndoRecordAction(IxUndoActionType.UndoSelect, this.m_ixTreeView.SelectedIxTreeNode.IocElement);

				this.m_masterModel.AddElement(iface);
				this.SaveResource(iface);
				this.DiscoverElementWithNoUndo(iface, null, null,true);
				this.m_ixTreeView.ExpandResource(iface);
				this.m_ixTreeView.SetSelectedIxTreeNode(iface);
				UndoEnd();

				if (this.IsRebootDialogNeeded()) {
					this.OnIocExplorerEvent(this, new IocExplorerEventArgs(IocExplorerEventType.ShowRebootDialog, true));
				}
			} else {
				IoLog.Error(string.Format("A duplicate of interface '{0}' was created.", iface.VisaInterfaceId), "InstrumentExplorerController.AddInterface");
			}
    }

		public void AddInstrument(IxTreeNode node){
      if( node == null ){ return; }
      if( node.IocElement == null ){ return; }

      AddInstrumentDialog dialog= null;
      IocInterface iface= null;

      if( node.IocElement is IocSystem ){
        dialog= new AddInstrumentDialog(node.IocElement,this.m_masterModel,this.m_services);
				dialog.StartPosition= System.Windows.Forms.FormStartPosition.CenterParent;
        System.Windows.Forms.DialogResult result= dialog.ShowDialog();
        if( result != System.Windows.Forms.DialogResult.OK ){ return; }
        iface= dialog.SelectedInterface; 

      } else if( node.IocElement is IocInstrument ){
        IocInstrument inst= node.IocElement as IocInstrument;
        iface= (IocInterface) this.m_masterModel.FindElement(inst.ParentHashKey,IocElementType.Interface);
        if( iface == null ){ return; }
        IxTreeNode parent= node.Parent as IxTreeNode;
        AddInstrument(parent);
        return;

      } else if( node.IocElement is IocInterface ){
        iface= node.IocElement as IocInterface;

      } else if (node.IocElement is IocVisaAlias) {
				IocVisaAlias alias = node.IocElement as IocVisaAlias;
        IocInstrument instr = (IocInstrument)this.m_masterModel.FindElement(alias.ParentHashKey, IocElementType.Instrument);
        iface = (IocInterface)this.m_masterModel.FindElement(instr.ParentHashKey, IocElementType.Interface);
			}
      if( iface == null ){ return; } 

      int capacity= iface.DeviceCapacity;
			int child= IocModelUtility.NumberDirectChildrenDevicesOnInterface(this.m_masterModel,iface);
			if( child >= capacity ){ return; }
  		
      if( iface is IocInterfaceUsb ){ 
        return;
      } else if( iface is IocInterfaceTcpip ){

				IocInterfaceTcpip tcpip= iface as IocInterfaceTcpip;
				Agilent.TMFramework.Connectivity.Explorer.Dialogs.AddLxiInstrumentsDialog addLxiDialog= null;

				try{
					addLxiDialog= 
						new Agilent.TMFramework.Connectivity.Explorer.Dialogs.AddLxiInstrumentsDialog(
							iface,
							this.m_masterModel,
							this.m_services);

					addLxiDialog.StartPosition= System.Windows.Forms.FormStartPosition.CenterScreen;

					System.Windows.Forms.DialogResult result= addLxiDialog.ShowDialog();
					if( result != System.Windows.Forms.DialogResult.OK ){ return; }

					UndoBegin(true);
					UndoRecordAction(IxUndoActionType.UndoSelect,this.m_ixTreeView.SelectedIxTreeNode.IocElement.MakeCopy());

					IocInstrument otherInstrument= addLxiDialog.GetOtherInstrument();
					if( otherInstrument != null && !this.m_masterModel.ContainsEquivalent(otherInstrument) ){
						this.m_masterModel.AddElement(otherInstrument);
						this.SaveResource(otherInstrument);
						this.DiscoverElementWithNoUndo(otherInstrument,null,null,true);
						this.m_ixTreeView.ExpandResource(otherInstrument);
						this.m_ixTreeView.SetSelectedIxTreeNode(otherInstrument);
					}

					var foundRecords= addLxiDialog.GetSelectedInstruments();
					IocInstrumentTcpip selected= null;
					foreach( var record in foundRecords ){
						try{
							selected= this.AddTcpipInstrument(tcpip,selected,record);
						} catch( Exception exc ){
							IoLog.Error(string.Format("Error processing return from AddLxiInstrumentDialog:\n{0}",exc.Message),"IocExplorer.AddInstrument");
						}
					} // end foreach

					if( selected != null ){
						this.m_ixTreeView.ExpandResource(selected);
						this.m_ixTreeView.SetSelectedIxTreeNode(selected);
					}

					UndoEnd();

				} finally {
					addLxiDialog.Dispose();
					addLxiDialog= null;
				}

      } else if( child < capacity ){

				IocInstrument instrument= iface.NewInstrument();
				instrument.New= false;
				IocElementPropertiesDialog dialog2= instrument.CreateDefaultPropertiesDialog(this.m_masterModel, this.m_services);
				dialog2.StartPosition= System.Windows.Forms.FormStartPosition.CenterParent;
        System.Windows.Forms.DialogResult result= dialog2.ShowDialog();

        if (result == System.Windows.Forms.DialogResult.OK) {
          if (!this.m_masterModel.ContainsEquivalent(instrument)) {
            UndoBegin(true);
            UndoRecordAction(IxUndoActionType.UndoSelect, this.m_ixTreeView.SelectedIxTreeNode.IocElement.MakeCopy());

            this.m_masterModel.AddElement(instrument);
            this.SaveResource(instrument);
            this.DiscoverElementWithNoUndo(instrument, null, null, true);
            this.m_ixTreeView.ExpandResource(instrument);
            this.m_ixTreeView.SetSelectedIxTreeNode(instrument);
            UndoEnd();

          } else {
            string title = ResMgr.GetString("DialogTitle_ConnectionExpert");
            string message = ResMgr.GetString("DialogMessage_DuplicateInstrument");
            message = string.Format(message, instrument.DisplayName);
            System.Windows.Forms.MessageBox.Show(message, title, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
          }
        }
			
      } else {
        IoLog.Error(string.Format("The maximum number of devices ({0}) has been exceeded for {1}",capacity,iface.VisaInterfaceId),"InstrumentExplorerContoller.AddInstrumnet");
				
      }
		}

		public bool AddInstrumentAllowed(IxTreeNode node){
			if( node == null ){ return( false ); }
			return( this.AddInstrumentAllowed(node.IocElement) );
		}

		bool AddInstrumentAllowed(IocElement node){
			if (node == null) { return (false); }
			IocInterface iface = null;

			if (node is IocSystem) {
				return (true);
			} else if (node is IocInstrument) {
				IocInstrument inst = node as IocInstrument;
				iface = (IocInterface)this.m_masterModel.FindElement(inst.ParentHashKey, IocElementType.Interface);
				
			} else if (node is IocInterface) {
				iface = node as IocInterface;

			} else if (node is IocVisaAlias) {
				IocVisaAlias alias = node as IocVisaAlias;
				IocInstrument instr = (IocInstrument)this.m_masterModel.FindElement(alias.ParentHashKey, IocElementType.Instrument);
				iface = (IocInterface)this.m_masterModel.FindElement(instr.ParentHashKey, IocElementType.Interface);
			}
			if (iface == null) { return (false); }

			int capacity = iface.DeviceCapacity;
			int child = IocModelUtility.NumberDirectChildrenDevicesOnInterface(this.m_masterModel, iface);
			if (child >= capacity) { return (false); }

			if (iface is IocInterfaceUsb) {
				return (false);
			}

			return( true );
		}

    IocInstrumentTcpip AddTcpipInstrument(IocInterfaceTcpip tcpip, IocInstrumentTcpip instrument, Agilent.TMFramework.Connectivity.Explorer.Dialogs.FoundInstrumentData record){

      instrument= (IocInstrumentTcpip)tcpip.NewInstrument();
      
      if( record.Ip.IsValidHostname ){
        record.Ip.AddressType= IPAddressEX.AddressTypeEnum.HostName;

      } else if( record.Ip.IsValidIpAddress ){
        record.Ip.AddressType= IPAddressEX.AddressTypeEnum.IpAddress;

      }
			instrument.IpAddressEx= record.Ip;

			if( record.Data == null ){
				instrument.AutoIdentifyEnabled= true;
				instrument.IdentificationMethodIsWeb= true;
			} else {
				instrument.AutoIdentifyEnabled= false;

				string idn;
				if( record.Data.GetBoolean("RealIdnRequested") ){
					instrument.AutoIdentifyEnabled= true;
					instrument.IdentificationMethodIsIdn= true;
				} else if( record.Data.GetBoolean("AltIdnRequested") ){
					instrument.AutoIdentifyEnabled= true;
					instrument.IdentificationMethodIsWeb= true;
					if( record.Data.ContainsKey("IdnDerived") ){
						idn= record.Data["IdnDerived"];
						instrument.IdnString= idn;
					}

					if( record.Data.ContainsKey("TitleFromWeb") ){
						instrument.IdnAlternate= record.Data["TitleFromWeb"];
					}
				}
				bool socket= record.Data.GetBoolean("IsSocketConnection");
				instrument.IsSocket= socket;
				if (socket) {
					// The port number might have been in a dictionary item, it might be supplied
					// in the IpAddressEx.Port, or the instrument may have identify it and supplied
					// it in the SocketPortNumber dictionary entry.
					int socketPort= record.Data.GetInteger("SocketPortNumber");
					if (socketPort != int.MinValue) {
						instrument.PortNumber= socketPort;
					} else {
						instrument.PortNumber= 0;
					}
				}

				if( !this.m_masterModel.ContainsEquivalent(instrument) ){
					this.m_masterModel.AddElement(instrument);
					this.SaveResource(instrument);
					this.DiscoverElementWithNoUndo(instrument,null,null,true);
				}
			}
		
      return instrument;
    }

    public void AddVisaAlias(IxTreeNode node){
      if( node == null ){ return; }
      if( node.IocElement == null ){ return; }
      if( !(node.IocElement is IocDevice) ){ return; }
      IocDevice element = (IocDevice) node.IocElement;

      IocVisaAlias alias = element.NewVisaAlias();
      string aliasBase= element.GetDefaultAliasBase();
      aliasBase= IocModelUtility.MakeVisaAliasUniqueForUseByModel(this.m_masterModel,aliasBase);
      alias.VisaAlias= aliasBase;
      alias.New= false;
      IocElementPropertiesDialog dialog = alias.CreateDefaultPropertiesDialog(this.m_masterModel, this.m_services);
			dialog.StartPosition= System.Windows.Forms.FormStartPosition.CenterParent;
      System.Windows.Forms.DialogResult result= dialog.ShowDialog();
      if( result != System.Windows.Forms.DialogResult.OK ){ return; }

			if( !this.m_masterModel.ContainsEquivalent(alias) ){
				UndoBegin(true);
				UndoRecordAction(IxUndoActionType.UndoSelect,this.m_ixTreeView.SelectedIxTreeNode.IocElement);

				this.m_masterModel.AddElement(alias);
				this.SaveResource(alias);
				this.m_ixTreeView.SetSelectedIxTreeNode(alias);
				UndoEnd();

			} else {
        string title = ResMgr.GetString("DialogTitle_ConnectionExpert");
        string message = ResMgr.GetString("DialogMessage_DuplicateVisaAlias");
        message = string.Format(message, alias.DisplayName);
        System.Windows.Forms.MessageBox.Show(message, title, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
			}
    }
    
    public void ConfigureRemoteIoServer(){
      IocInterface serverConfiguration= this.m_discoveryManager.GetRemoteIoServerConfiguration();
      if( serverConfiguration != null ){
        IocInterface serverConfigurationCopy= (IocInterface) serverConfiguration.MakeCopy();
        IocInterfacePropertiesDialog dialog= 
          (IocInterfacePropertiesDialog) serverConfiguration.CreateDefaultPropertiesDialog(m_masterModel,this.m_services);
				dialog.StartPosition= System.Windows.Forms.FormStartPosition.CenterParent;
        System.Windows.Forms.DialogResult result= dialog.ShowDialog();
        if( result != System.Windows.Forms.DialogResult.OK ){ return; }

        if( !serverConfiguration.IsIdentical(serverConfigurationCopy) ){
          this.m_discoveryManager.SetRemoteIoServerConfiguration(serverConfiguration);
          if( this.IsRemoteIoServerRunning() ){
            this.StopRemoteIoServer();
            System.Threading.Thread.Sleep(200);
            this.StartRemoteIoServer();
          }
        }
      }
    }

    public void StartRemoteIoServer(){
      IOServiceController controller= IOServiceController.CreateInstance();
      if( controller != null ){
        controller.ExecuteCustomCommand(IOServiceControllerInterface.Command.StartRemoteIOServer);
        controller.Dispose();
      }
    }

    public void StopRemoteIoServer(){
      IOServiceController controller= IOServiceController.CreateInstance();
      if( controller != null ){
        controller.ExecuteCustomCommand(IOServiceControllerInterface.Command.StopRemoteIOServer);
        controller.Dispose();
      }
    }

    public void UpdateRemotelySharedState(){
      bool remotelyShared= IocUtility.LanServerRunning();
      this.m_masterModel.RemotelyShared= remotelyShared;
      this.m_ixTreeView.UpdateIxTreeView();
    }

    public void StartIoControlSilently(){
      if (!IocUtility.IoControlRunning()) {
        try {
          System.Diagnostics.Process.Start(IoPaths.IoControl, "-q");
        } catch (System.Exception exc) {
          IoLog.Error("Failed to start the IO Control", "InstrumentExplorerController.StartIoControlSilently");
          IoLog.Error(exc.ToString(), "InstrumentExplorerController.StartIoControlSilently");
        }
      }
    }

    public System.Windows.Forms.DialogResult ShowRebootDialog(bool undoButton){
			RebootRequiredDialog dialog= new RebootRequiredDialog(undoButton,this.m_services);
			dialog.StartPosition= System.Windows.Forms.FormStartPosition.CenterParent;
			System.Windows.Forms.DialogResult result= dialog.ShowDialog();
      this.m_rebootDialogAlreadyShown= true;
      if( undoButton && result == System.Windows.Forms.DialogResult.Cancel ){
        this.m_undo.Undo();
        result= System.Windows.Forms.DialogResult.No;
      }
      return( result );
    }

    public void ShowVisaOpenReport(){
      VisaOpenReportDialog report= VisaOpenReportDialog.CreateInstance(this.m_services);
      report.Show();
      int maxTries= 200;
      while( report.ReportComplete == false && maxTries > 0 ){
        maxTries--;
        System.Windows.Forms.Application.DoEvents();
        System.Threading.Thread.Sleep(50);
      }
      report.BringToFront();
    }

    public void ShowVisa64ConflictManager() {
      Agilent.TMFramework.Connectivity.Explorer.Dialogs.VisaConflictMgrDialog dialog = 
        new Agilent.TMFramework.Connectivity.Explorer.Dialogs.VisaConflictMgrDialog(this.m_services);
      dialog.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
      dialog.ShowDialog();
    }

    public void ReceiveIocElementPropertiesViewEvent(object sender, IocElementPropertiesViewEventArgs e){
      if( sender == null || e == null ){ return; }
      if( e.EventType == IocElementPropertiesViewEventType.ModifyProperties ){
				this.OnIocExplorerEvent(this,new IocExplorerEventArgs(IocExplorerEventType.ModifyInstrument,this.m_ixTreeView.SelectedIxTreeNode));
      } else if( e.EventType == IocElementPropertiesViewEventType.Modify488Properties ){
        this.Modify488InterfaceResource(this.m_ixTreeView.SelectedIxTreeNode);
			  this.SetSelectedIxTreeNode(this.m_ixTreeView.SelectedIxTreeNode);

			} else if( e.EventType == IocElementPropertiesViewEventType.Modify488Options ){
				this.OnIocExplorerEvent(this,new IocExplorerEventArgs(IocExplorerEventType.Show488Options,null));
			  this.SetSelectedIxTreeNode(this.m_ixTreeView.SelectedIxTreeNode);

      } else if( e.EventType == IocElementPropertiesViewEventType.ClearWarning){
        this.OnIocExplorerEvent(this,new IocExplorerEventArgs(IocExplorerEventType.ClearResource,this.m_ixTreeView.SelectedIxTreeNode));

      } else {
        IoLog.Error(string.Format("Unrecognized event {0} of type {1}",e.GetType().ToString(),e.EventType.ToString()),"IocExplorer.ReceiveIocElementPropertiesViewEvent");

			}
    }

		public void ReceiveIocElementEvent(object sender, IocElementEventArgs e){
			if( sender == null || e == null ){ return; }
			if( e.Element == null ){ return; }
			if( e.PreviousStateOfElement == null ){ return; }

			if( sender is IocModel ){
				this.UndoRecordIocElementEvent(e);

			} else {
				IoLog.Error(string.Format("Unrecognized sender of type {0}",sender.GetType().ToString()),"InstrumentExplorerController.ReceiveIocElementEvent");

			}
		}

    public void ReceiveContextMenuEvent(object sender, ContextMenuEventArgs e){
      if( sender == null || e == null ){ return; }
      if( e.ContextMenu == null ){ return; }

      if( sender is IxTreeNode ){
        IxTreeNode node= (IxTreeNode) sender;
        if( node.IocElement != null ){
          IocElement element= node.IocElement;
          System.Windows.Forms.ContextMenu menu= e.ContextMenu;
          if( element is IocSystem ){
            menu= this.CreateContextMenuForSystemNode(menu,element);

          } else if( element is IocInterface ){
            menu= this.CreateContextMenuForInterfaceNode(menu,element);

          } else if( element is IocDevice ){
            menu= this.CreateContextMenuForInstrumentNode(menu,element);

          } else if( element is IocVisaAlias ){
            menu= this.CreateContextMenuForVisaAliasNode(menu,element);

          }

        }
      }

      this.OnContextMenuEvent(sender,e);
    }

    private void ReceiveSelectNodeEvent(object sender, System.Windows.Forms.TreeViewEventArgs e){
      if( sender == null || e == null ){ return; }
      if( e.Node == null ){ return; }
      if( !(e.Node is IxTreeNode) ){ return; }
      if( ((IxTreeNode) e.Node).IocElement == null ){ return; }
			
			IxTreeNode xtreenode= (IxTreeNode) e.Node;
			IocElement element= xtreenode.IocElement;
			if( element.DisplayState == IocElementDisplayState.New){
				element.New= false;
				this.SaveResource(element);
				this.m_ixTreeView.UpdateIxTreeNode( xtreenode );
			}

      this.OnIocExplorerEvent(this,new IocExplorerEventArgs(IocExplorerEventType.UpdateSelectedNode,xtreenode));
    }

    private void ReceiveRenameNodeEvent(object sender, System.Windows.Forms.NodeLabelEditEventArgs e){
      if( sender == null ){ return; }
      if( !(sender is IxTreeView) ){ return; }
      if( e == null ){ return; }
      if( !(e.Node is IxTreeNode) ){ return; }
      IxTreeNode node= (IxTreeNode) e.Node;
      if( node.IocElement == null ){ return; }

      IocElement element= node.IocElement;
      string newExplicitName= e.Label;
      if( newExplicitName == null ){ newExplicitName= string.Empty; }
      
      if( element is IocSystem ){
        IocSystem system= (IocSystem) element;
        if( newExplicitName == system.SystemName ){ newExplicitName= string.Empty; }
        
      } else if( element is IocInterface ){
        IocInterface iface= (IocInterface) element;
        if( newExplicitName == iface.VisaInterfaceId ){ newExplicitName= string.Empty; }
        
      } else if( element is IocDevice ){
        IocDevice device= (IocDevice) element;
        if( newExplicitName == device.VisaAddress ){ newExplicitName= string.Empty; }

      }

      IocElement elementCopy= element.MakeCopy();
      IocElement elementRename= element;
      elementRename.ExplicitName= newExplicitName;
      if( elementRename.ExplicitName != elementCopy.ExplicitName ){

        
        if( elementRename is IocVisaAlias ){
          
          IocVisaAlias aliasNew= (IocVisaAlias) elementRename;
          IocVisaAlias aliasCopy= (IocVisaAlias) elementCopy;

          UndoBegin(true);
          UndoRecordAction(IxUndoActionType.UndoSelect,elementCopy);
          
          string savedVisaAlias= aliasNew.VisaAlias;
          aliasNew.VisaAlias= aliasCopy.VisaAlias;
          IocModel submodel= this.m_masterModel.DeleteElement(aliasNew);
          this.m_discoveryManager.DeleteModel(submodel);
          IocModelUtility.UpdateVisaAlias(submodel,aliasNew,savedVisaAlias);
          IocModelUtility.MergeSubmodel(this.m_masterModel,submodel);

          this.SaveAll();
          UndoEnd();

        } else {

          UndoBegin(true);
          UndoRecordAction(IxUndoActionType.UndoSelect, elementCopy);

          elementRename.OnElementUpdateEvent(elementCopy);
          this.m_discoveryManager.SaveElement(elementRename);
          
          UndoEnd();

        }

        this.m_ixTreeView.SetSelectedIxTreeNode(elementRename);

      }
      node.EndEdit(false);
      this.m_renameNodeTimer.Enabled= true;
		}

    private void ReceiveRenameNodeTimerTick(object sender, EventArgs e){
      this.m_renameNodeTimer.Enabled= false;
      this.m_ixTreeView.UpdateIxTreeNode(this.m_ixTreeView.SelectedIxTreeNode);
      this.OnIocExplorerEvent(this,new IocExplorerEventArgs(IocExplorerEventType.UpdateExplorerStatus,null));
    }

    private void OnIocExplorerEvent(object sender,IocExplorerEventArgs e){
      if( this.SendIocExplorerEvent != null ){
        this.SendIocExplorerEvent(sender,e);
      }
    }

		private void OnContextMenuEvent(object sender, ContextMenuEventArgs e){
      if( this.SendContextMenuEvent != null ){
        this.SendContextMenuEvent(sender,e);
      }
		}

    public void RenameElement_Click(object sender, System.EventArgs e){
      if( this.m_ixTreeView.ContextIxTreeNode != null ){
        this.OnIocExplorerEvent(this,new IocExplorerEventArgs(IocExplorerEventType.RenameResource,this.m_ixTreeView.ContextIxTreeNode));
      }
    }

    public void ClearElement_Click(object sender, System.EventArgs e){
      if( this.m_ixTreeView.ContextIxTreeNode != null ){
        this.OnIocExplorerEvent(this,new IocExplorerEventArgs(IocExplorerEventType.ClearResource,this.m_ixTreeView.ContextIxTreeNode));
      }
    }

    public void RefreshSystem_Click(object sender, System.EventArgs e){
			IxTreeNode node= this.m_ixTreeView.RootIxTreeNode;
			this.DoRefreshSystem(node);
		}

		void DoRefreshSystem(IxTreeNode node){
			if ((node != null) &&
					(node.IocElement is IocSystem)) {
				this.OnIocExplorerEvent(this,new IocExplorerEventArgs(IocExplorerEventType.RefreshAll,this.m_ixTreeView.ContextIxTreeNode));
			}
		}

    public void AddInterface_Click(object sender, System.EventArgs e){
      if( this.m_ixTreeView.ContextIxTreeNode != null ){
        this.OnIocExplorerEvent(this,new IocExplorerEventArgs(IocExplorerEventType.AddInterface,this.m_ixTreeView.ContextIxTreeNode));
      }
    }

    public void RefreshInterface_Click(object sender, System.EventArgs e){
			IxTreeNode node= this.m_ixTreeView.ContextIxTreeNode;
			this.DoRefreshInterface(node);
		}

		void DoRefreshInterface(IxTreeNode node){
			if (node != null &&
					node.IocElement is IocInterface){
				this.OnIocExplorerEvent(this,new IocExplorerEventArgs(IocExplorerEventType.RefreshInterface,node));

			}
		}

		public void UpdateNodeView(IxTreeNode node) {
			this.m_ixTreeView.UpdateIxTreeView();
			this.ExpandNodeView(node);
			if (node == this.m_ixTreeView.SelectedIxTreeNode) {
				this.OnIocExplorerEvent(this, new IocExplorerEventArgs(IocExplorerEventType.UpdatePropertiesView, null));
			}

			if (node.IocElement is IocInterface &&
					this.IsRebootDialogNeeded()) {
				this.OnIocExplorerEvent(this, new IocExplorerEventArgs(IocExplorerEventType.ShowRebootDialog, false));
			}
		}
		public void ExpandNodeView(IxTreeNode node) {
			this.m_ixTreeView.ExpandResource(node.IocElement);
		}

    public void ModifyInterface_Click(object sender, System.EventArgs e){
      if( this.m_ixTreeView.ContextIxTreeNode != null && 
          this.m_ixTreeView.ContextIxTreeNode.IocElement is IocInterface ){
        this.OnIocExplorerEvent(this,new IocExplorerEventArgs(IocExplorerEventType.ModifyInterface,this.m_ixTreeView.ContextIxTreeNode));
      }
    }

		public void DisableInterface_Click(object sender, System.EventArgs e){
			if( this.m_ixTreeView.ContextIxTreeNode != null && 
				this.m_ixTreeView.ContextIxTreeNode.IocElement is IocInterface ){
				this.OnIocExplorerEvent(this,new IocExplorerEventArgs(IocExplorerEventType.DisableInterface,this.m_ixTreeView.ContextIxTreeNode));
			}
		}

		public void EnableInterface_Click(object sender, System.EventArgs e){
			if( this.m_ixTreeView.ContextIxTreeNode != null && 
				this.m_ixTreeView.ContextIxTreeNode.IocElement is IocInterface ){
				this.OnIocExplorerEvent(this,new IocExplorerEventArgs(IocExplorerEventType.EnableInterface,this.m_ixTreeView.ContextIxTreeNode));
			}
		}

    public void DeleteInterface_Click(object sender, System.EventArgs e){
      if( this.m_ixTreeView.ContextIxTreeNode != null && 
          this.m_ixTreeView.ContextIxTreeNode.IocElement is IocInterface ){
        this.OnIocExplorerEvent(this,new IocExplorerEventArgs(IocExplorerEventType.DeleteElement,this.m_ixTreeView.ContextIxTreeNode));
      }
    }

    public void AddInstrument_Click(object sender, System.EventArgs e){
      if( this.m_ixTreeView.ContextIxTreeNode != null ){
        this.OnIocExplorerEvent(this,new IocExplorerEventArgs(IocExplorerEventType.AddInstrument,this.m_ixTreeView.ContextIxTreeNode));
      }
    }

		public void InstrumentWebInterface_Click(object sender, System.EventArgs e) {
			if (this.m_ixTreeView.ContextIxTreeNode.IocElement == null) { return; }
			IocInstrumentTcpip inst = this.m_ixTreeView.ContextIxTreeNode.IocElement as IocInstrumentTcpip;
			if (inst == null) { return; }

			this.OnIocExplorerEvent(this, new IocExplorerEventArgs(IocExplorerEventType.InstrumentWebInterface, this.m_ixTreeView.ContextIxTreeNode));
		}

		public void RefreshInstrument_Click(object sender, System.EventArgs e){
			IxTreeNode node= this.m_ixTreeView.ContextIxTreeNode;
			this.DoRefreshInstrument(node);
		}

		void DoRefreshInstrument(IxTreeNode node){
			if (node != null) {
				if (node.IocElement is IocDevice ||
						node.IocElement is IocVisaAlias ) {
					this.OnIocExplorerEvent(this, new IocExplorerEventArgs(IocExplorerEventType.RefreshInstrument, node));
				}
			}
		}

		public void ModifyInstrument_Click(object sender, System.EventArgs e){
			if( this.m_ixTreeView.ContextIxTreeNode != null && 
				this.m_ixTreeView.ContextIxTreeNode.IocElement is IocDevice ){
				this.OnIocExplorerEvent(this,new IocExplorerEventArgs(IocExplorerEventType.ModifyInstrument,this.m_ixTreeView.ContextIxTreeNode));
			}
		}

    public void DisableInstrument_Click(object sender, System.EventArgs e){
      if( this.m_ixTreeView.ContextIxTreeNode != null && 
        this.m_ixTreeView.ContextIxTreeNode.IocElement is IocDevice ){
        this.OnIocExplorerEvent(this,new IocExplorerEventArgs(IocExplorerEventType.DisableInstrument,this.m_ixTreeView.ContextIxTreeNode));
      }
    }

		public void EnableInstrument_Click(object sender, System.EventArgs e){
			if( this.m_ixTreeView.ContextIxTreeNode != null && 
				this.m_ixTreeView.ContextIxTreeNode.IocElement is IocDevice ){
				this.OnIocExplorerEvent(this,new IocExplorerEventArgs(IocExplorerEventType.EnableInstrument,this.m_ixTreeView.ContextIxTreeNode));
			}
		}

    public void DeleteInstrument_Click(object sender, System.EventArgs e){
      if( this.m_ixTreeView.ContextIxTreeNode != null && 
          this.m_ixTreeView.ContextIxTreeNode.IocElement is IocDevice ){
        this.OnIocExplorerEvent(this,new IocExplorerEventArgs(IocExplorerEventType.DeleteElement,this.m_ixTreeView.ContextIxTreeNode));
      }
    }

    public void AddVisaAlias_Click(object sender, System.EventArgs e){
      if( this.m_ixTreeView.ContextIxTreeNode != null && 
          this.m_ixTreeView.ContextIxTreeNode.IocElement is IocDevice ){
        this.OnIocExplorerEvent(this,new IocExplorerEventArgs(IocExplorerEventType.AddVisaAlias,this.m_ixTreeView.ContextIxTreeNode));
      }
    }

		public void ModifyVisaAlias_Click(object sender, System.EventArgs e){
			if( this.m_ixTreeView.ContextIxTreeNode != null && 
				this.m_ixTreeView.ContextIxTreeNode.IocElement is IocVisaAlias ){
				this.OnIocExplorerEvent(this,new IocExplorerEventArgs(IocExplorerEventType.ModifyVisaAlias,this.m_ixTreeView.ContextIxTreeNode));
			}
		}

		public void DeleteVisaAlias_Click(object sender, System.EventArgs e){
			if( this.m_ixTreeView.ContextIxTreeNode != null && 
				this.m_ixTreeView.ContextIxTreeNode.IocElement is IocVisaAlias ){
				this.OnIocExplorerEvent(this,new IocExplorerEventArgs(IocExplorerEventType.DeleteElement,this.m_ixTreeView.ContextIxTreeNode));
			}
		}

		private bool AutoDiscoveryEnabled(){
			string autoDiscoveryEnabled_str= m_services.SettingsManager.UserSettings.GetValue("ApplicationUtilities.AutoDiscoveryEnabled");
			bool enabled= 
				System.Convert.ToBoolean(autoDiscoveryEnabled_str);
			return( enabled );
		}

    private System.Windows.Forms.ContextMenu CreateContextMenuForSystemNode(System.Windows.Forms.ContextMenu contextmenu, IocElement element){
      contextmenu.MenuItems.Clear();

      string menuText= string.Empty;
      System.Windows.Forms.MenuItem menuItem= null;

			if( AutoDiscoveryEnabled() ){
			  menuText= ResMgr.GetString("MenuText_DiscoverAll");
			  menuItem= new System.Windows.Forms.MenuItem(menuText,new System.EventHandler(this.RefreshSystem_Click));
        contextmenu.MenuItems.Add(menuItem);
			}

			menuText= ResMgr.GetString("MenuText_AddInstrument");
			menuItem= new System.Windows.Forms.MenuItem(menuText,new System.EventHandler(this.AddInstrument_Click));
      contextmenu.MenuItems.Add(menuItem);

			menuText= ResMgr.GetString("MenuText_AddInterface");
			menuItem= new System.Windows.Forms.MenuItem(menuText,new System.EventHandler(this.AddInterface_Click));
      contextmenu.MenuItems.Add(menuItem);

      return contextmenu;
    }

    private System.Windows.Forms.ContextMenu CreateContextMenuForInterfaceNode(System.Windows.Forms.ContextMenu contextmenu, IocElement element){
      contextmenu.MenuItems.Clear();

      string menuText= string.Empty;                                             
      System.Windows.Forms.MenuItem menuItem= null;
			bool addAllowed= this.AddInstrumentAllowed(element);
      if( !element.Disabled ){
        menuText= ResMgr.GetString("MenuText_RefreshThisInterface");
        menuItem= new System.Windows.Forms.MenuItem(menuText,new System.EventHandler(this.RefreshInterface_Click));
        contextmenu.MenuItems.Add(menuItem);
      }
      if( element.Warning && !element.Failed ){
        menuText= ResMgr.GetString("MenuText_ClearWarning");
        menuItem= new System.Windows.Forms.MenuItem(menuText,new System.EventHandler(this.ClearElement_Click));
        contextmenu.MenuItems.Add(menuItem);
      }
      if( !element.IsReadOnly ){
				menuText= ResMgr.GetString("MenuText_ChangeProperties");
				menuItem= new System.Windows.Forms.MenuItem(menuText,new System.EventHandler(this.ModifyInterface_Click));
				contextmenu.MenuItems.Add(menuItem);

				if (element.Disabled) {
					menuText= ResMgr.GetString("MenuText_StopIgnoring");
					menuItem= new System.Windows.Forms.MenuItem(menuText,new System.EventHandler(this.EnableInterface_Click));
					contextmenu.MenuItems.Add(menuItem);
				} else {
					menuText= ResMgr.GetString("MenuText_Ignore");
					menuItem= new System.Windows.Forms.MenuItem(menuText,new System.EventHandler(this.DisableInterface_Click));
					contextmenu.MenuItems.Add(menuItem);
				}

				menuText= ResMgr.GetString("MenuText_Delete");
				menuItem= new System.Windows.Forms.MenuItem(menuText,new System.EventHandler(this.DeleteInterface_Click));
				contextmenu.MenuItems.Add(menuItem);
			}
			menuText= ResMgr.GetString("MenuText_ChangeLabel");
			menuItem= new System.Windows.Forms.MenuItem(menuText,new System.EventHandler(this.RenameElement_Click));
			contextmenu.MenuItems.Add(menuItem);
			if( addAllowed ){
				menuText= ResMgr.GetString("MenuText_Separator");
				menuItem= new System.Windows.Forms.MenuItem(menuText);
				contextmenu.MenuItems.Add(menuItem);

				menuText= ResMgr.GetString("MenuText_AddInstrument");
				menuItem= new System.Windows.Forms.MenuItem(menuText,new System.EventHandler(this.AddInstrument_Click));
				contextmenu.MenuItems.Add(menuItem);
			}

      return contextmenu;
    }
    
    private System.Windows.Forms.ContextMenu CreateContextMenuForInstrumentNode(System.Windows.Forms.ContextMenu contextmenu, IocElement element){
      contextmenu.MenuItems.Clear();

      string menuText= string.Empty;
      System.Windows.Forms.MenuItem menuItem= null;

			bool addAllowed= this.AddInstrumentAllowed(element);

			if( !element.Disabled ){
        menuText= ResMgr.GetString("MenuText_RefreshThisInstrument");
        menuItem= new System.Windows.Forms.MenuItem(menuText,new System.EventHandler(this.RefreshInstrument_Click));
        contextmenu.MenuItems.Add(menuItem);
      }
      if( element.Warning && !element.Failed ){
        menuText= ResMgr.GetString("MenuText_ClearWarning");
        menuItem= new System.Windows.Forms.MenuItem(menuText,new System.EventHandler(this.ClearElement_Click));
        contextmenu.MenuItems.Add(menuItem);
      }
      if( !element.IsReadOnly ){
				menuText= ResMgr.GetString("MenuText_ChangeProperties");
				menuItem= new System.Windows.Forms.MenuItem(menuText,new System.EventHandler(this.ModifyInstrument_Click));
				contextmenu.MenuItems.Add(menuItem);

				if (element.Disabled) {
					menuText= ResMgr.GetString("MenuText_StopIgnoring");
					menuItem= new System.Windows.Forms.MenuItem(menuText,new System.EventHandler(this.EnableInstrument_Click));
					contextmenu.MenuItems.Add(menuItem);
				} else {
					menuText= ResMgr.GetString("MenuText_Ignore");
					menuItem= new System.Windows.Forms.MenuItem(menuText,new System.EventHandler(this.DisableInstrument_Click));
					contextmenu.MenuItems.Add(menuItem);
				}

				menuText= ResMgr.GetString("MenuText_Delete");
				menuItem= new System.Windows.Forms.MenuItem(menuText,new System.EventHandler(this.DeleteInstrument_Click));
				contextmenu.MenuItems.Add(menuItem);
			}
			menuText= ResMgr.GetString("MenuText_AddVisaAlias");
			menuItem= new System.Windows.Forms.MenuItem(menuText,new System.EventHandler(this.AddVisaAlias_Click));
      contextmenu.MenuItems.Add(menuItem);

			menuText= ResMgr.GetString("MenuText_ChangeLabel");
			menuItem= new System.Windows.Forms.MenuItem(menuText,new System.EventHandler(this.RenameElement_Click));
			contextmenu.MenuItems.Add(menuItem);

			bool separatorAdded= false;
			if( addAllowed ){
				menuText= ResMgr.GetString("MenuText_Separator");
				menuItem= new System.Windows.Forms.MenuItem(menuText);
				contextmenu.MenuItems.Add(menuItem);
				separatorAdded= true;

				menuText= ResMgr.GetString("MenuText_AddInstrument");
				menuItem= new System.Windows.Forms.MenuItem(menuText,new System.EventHandler(this.AddInstrument_Click));
				contextmenu.MenuItems.Add(menuItem);

			}

			if( element is IocInstrumentTcpip ){
				if (!separatorAdded) {
					menuText = ResMgr.GetString("MenuText_Separator");
					menuItem = new System.Windows.Forms.MenuItem(menuText);
					contextmenu.MenuItems.Add(menuItem);
					separatorAdded = true;
				}

				menuText = ResMgr.GetString("AccessWebInterface_Click");
				if (IocInstrumentTcpip.IsLanInstr(element as IocInstrumentTcpip) ){
					menuItem= new System.Windows.Forms.MenuItem(menuText,new System.EventHandler(this.InstrumentWebInterface_Click));
				}
				contextmenu.MenuItems.Add(menuItem);
			}
      return contextmenu;
    }


    private System.Windows.Forms.ContextMenu CreateContextMenuForVisaAliasNode(System.Windows.Forms.ContextMenu contextmenu, IocElement element){
      contextmenu.MenuItems.Clear();

			string parentHashKey= element.ParentHashKey;
			IocInstrument parent= this.m_masterModel.FindElement(parentHashKey) as IocInstrument;

      string menuText= string.Empty;
      System.Windows.Forms.MenuItem menuItem= null;

			bool addAllowed= this.AddInstrumentAllowed(element);

			if( parent != null && !parent.Disabled ){
				menuText= ResMgr.GetString("MenuText_RefreshThisInstrument");
				menuItem= new System.Windows.Forms.MenuItem(menuText,new System.EventHandler(this.RefreshInstrument_Click));
				contextmenu.MenuItems.Add(menuItem);
			}

			menuText= ResMgr.GetString("MenuText_ChangeProperties");
			menuItem= new System.Windows.Forms.MenuItem(menuText,new System.EventHandler(this.ModifyVisaAlias_Click));
			contextmenu.MenuItems.Add(menuItem);
			menuText= ResMgr.GetString("MenuText_Delete");
			menuItem= new System.Windows.Forms.MenuItem(menuText,new System.EventHandler(this.DeleteVisaAlias_Click));
			contextmenu.MenuItems.Add(menuItem);

			if( addAllowed ){
				menuText= ResMgr.GetString("MenuText_Separator");
				menuItem= new System.Windows.Forms.MenuItem(menuText);
				contextmenu.MenuItems.Add(menuItem);

				menuText= ResMgr.GetString("MenuText_AddInstrument");
				menuItem= new System.Windows.Forms.MenuItem(menuText,new System.EventHandler(this.AddInstrument_Click));
				contextmenu.MenuItems.Add(menuItem);
			}
			return contextmenu;

    }

		void UndoBegin(bool selectDisabled){
			if( this.m_undo == null ){ return; }
			this.m_undoRecordingDisabled= false;
			m_undoSelectDisabled= selectDisabled;
			this.m_undo.RecordUndoBegin();
		}

		void UndoEnd(){
			if( this.m_undo == null ){ return; }
			this.m_undo.RecordUndoEnd();
			m_undoSelectDisabled= false;
		}

		void UndoClear(){
			if( this.m_undo == null ){ return; }
			this.m_undo.Clear();
		}

		void UndoSuspend(){
			this.m_undoRecordingDisabled= true;
		}

		void UndoResume(){
			this.m_undoRecordingDisabled= false;
		}

		void UndoRecordAction(IxUndoActionType action, IocElement element){
			if( this.m_undo == null ){ return; }
			if( action == IxUndoActionType.UndoUnknown ){ return; }
			if( this.m_undoRecordingDisabled ){ return; }
			
			UndoActionType actionType= UndoActionType.Undo;
			UndoActionHandler undoHandler= new UndoActionHandler(this.UndoPerformAction);
		
			bool reboot= IocUtility.RebootRequired;
			bool select= !m_undoSelectDisabled;
			if( action == IxUndoActionType.UndoSelect ){
			 	select= true;
			}

			IxUndoPayload payload= new IxUndoPayload(action,select,reboot,element.MakeCopy());
			UndoAction undoAction= new UndoAction(actionType,payload,undoHandler);
			this.m_undo.RecordUndoAction(undoAction);
		}

		void UndoRecordIocElementEvent(IocElementEventArgs e){
			if( this.m_undoRecordingDisabled ){ return; }
			switch( e.EventType ){
				case IocElementEventType.AddElement:
					this.UndoRecordAction(IxUndoActionType.UndoAdd,e.PreviousStateOfElement);
					break;

				case IocElementEventType.UpdateElement:
				case IocElementEventType.ModifyElement:
					this.UndoRecordAction(IxUndoActionType.UndoModify,e.PreviousStateOfElement);
					break;
		  	
				case IocElementEventType.ReplaceElement:
					this.UndoRecordAction(IxUndoActionType.UndoModify,e.PreviousStateOfElement);
					break;
		  	
				case IocElementEventType.DeleteElement:
					this.UndoRecordAction(IxUndoActionType.UndoDelete,e.PreviousStateOfElement);
					break;

				default:
					IoLog.Error(string.Format("Unrecognized IocElementEventType {0}",e.EventType.ToString()),"InstrumentExplorerController.UndoRecordIocElementEvent");
					break;
		  }
		}

		void UndoPerformAction(object payload){
			if( payload == null ){ return; }
			if( !(payload is IxUndoPayload) ){ return; }
			bool savedMode= this.m_undoRecordingDisabled;
			this.m_undoRecordingDisabled= true;

			IxUndoPayload pay= (IxUndoPayload) payload;
			IxUndoActionType action= pay.Action;
			IocElement element= pay.Element;
			bool select= pay.Select;
			bool reboot= pay.Reboot;
			if( element == null ){ return; }

			switch( action ){
				case IxUndoActionType.UndoAdd:
					if( this.m_masterModel.ContainsEquivalent(element) ){
						this.m_masterModel.DeleteElement(element);
						this.m_discoveryManager.DeleteElement(element);
					} else {
						IoLog.Error(string.Format("Model doesnot contain element {0} of type {1}",element.HashKey,element.GetType().ToString()),"InstrumentExplorerController.UndoPerformAction");
					}
					break;

				case IxUndoActionType.UndoDelete:
					this.m_masterModel.AddElement(element);
					this.m_discoveryManager.SaveElement(element);
					if( select ){ 
						this.m_ixTreeView.SetSelectedIxTreeNode(element); 
					}
					break;
				case IxUndoActionType.UndoModify:
					if( this.m_masterModel.ContainsEquivalent(element) ){
						this.m_masterModel.ReplaceElement(element);
						this.m_discoveryManager.SaveElement(element);
						if( select ){ 
							this.m_ixTreeView.SetSelectedIxTreeNode(element); 
						}
					} else {
						IoLog.Error(string.Format("Model doesnot contain element {0} of type {1}",element.HashKey,element.GetType().ToString()),"InstrumentExplorerController.UndoPerformAction");
					}
					break;

				case IxUndoActionType.UndoSelect:
					if( this.m_masterModel.ContainsEquivalent(element) ){
						this.m_ixTreeView.SetSelectedIxTreeNode(element);
					} else {
						IoLog.Error(string.Format("Model doesnot contain element {0} of type {1}",element.HashKey,element.GetType().ToString()),"InstrumentExplorerController.UndoPerformAction");
					}
					break;

				case IxUndoActionType.UndoReboot:
					IocUtility.RebootRequired= reboot;
					this.OnIocExplorerEvent(this,new IocExplorerEventArgs(IocExplorerEventType.UpdateExplorerStatus,null));
					break;

				default:
					IoLog.Error(string.Format("Unrecognized IxUndoActionType {0}",action.ToString()),"InstrumentExplorerController.UndoPerformAction");
					break;
			}

			UpdateRemotelySharedState();
			this.m_undoRecordingDisabled= savedMode;
		}

    private int ProgressDialogTimeDelay(){
      string timeDelayString= this.m_services.SettingsManager.ConfigSettings.GetValue("ApplicationUtilities.ProgressDialogTimeDelay");
      int timeDelay= System.Convert.ToInt32(timeDelayString);
      return( timeDelay );
    }

    private int ProgressDialogMinimumDisplayTime(){
      string minimumDisplayTimeString= this.m_services.SettingsManager.ConfigSettings.GetValue("ApplicationUtilities.ProgressDialogMinimumDisplayTime");
      int minTime= System.Convert.ToInt32(minimumDisplayTimeString);
      return( minTime );
    }

    private int ProgressDialogCancelTimeout(){
      string minimumDisplayTimeString= this.m_services.SettingsManager.ConfigSettings.GetValue("ApplicationUtilities.ProgressDialogMinimumDisplayTime");
      int cancelTimeout= System.Convert.ToInt32(minimumDisplayTimeString);
      return( cancelTimeout );
    }

  }
}
