namespace Agilent.TMFramework.Connectivity
{
	/// <summary>
	/// Values are implicit, running 0 to 21 in declaration order. Inserting or reordering members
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
        InstrumentWebInterface
	}
}
