namespace Agilent.TMFramework.Connectivity
{
	/// <summary>
	/// Values are implicit, running 0 to 39 in declaration order. Inserting or reordering members
	/// changes the number of every later member.
	/// </summary>
	public enum IocExplorerEventType
	{
		ShowRebootDialog,
		UpdateSelectedNode,
		UpdatePropertiesView,
        UpdateExplorerStatus,
        Show488Options,
        RefreshInterface,
        RefreshInstrument,
        RefreshAll,
        ModifyInstrument,
        ModifyInterface,
        ModifyVisaAlias,
        DisableInstrument,
        DisableInterface,
        EnableInstrument,
        EnableInterface,
        ClearResource,
		AddVisaAlias,
		RenameResource,
		DeleteElement,
        AddInstrument,
        AddInterface,
        InstrumentWebInterface,
        // Names the instrument explorer view (part 003) also switches on.
        UpdateRebootStatus,
        IoConfigFileChanged,
        TestServerReferencedIoResourcesChanged,
        ExportIoResource,
        ValidateConfigSetItem,
        ImportIoResource,
        LoadConfigSetItem,
        CompareLiveWithConfigSet,
        CompareConfigSetWithLive,
        SelectItemInIoExplorer,
        PersistLanSettingsToDevice,
        DownloadTransferFile,
        UploadTransferFile,
        TestServerIoResourcesReloaded,
        SaveConfigSetItem,
        DeleteTransferFile,
        RenameTransferFile,
        ShowTestServerStatus
	}
}
