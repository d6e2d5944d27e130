using System;
using System.Drawing;
using System.Windows.Forms;

namespace Agilent.TMFramework.Connectivity.Explorer.Dialogs
{
	/// <summary>
	/// The VISA conflict manager: one row per resource of the conflict table, one column per
	/// installed VISA, telling which VISA handles the resource. Clicking a cell that can be chosen
	/// makes that VISA the resource's handler; the combo box sets the preferred VISA. OK writes
	/// the table back through TallalorVisaCM.
	/// </summary>
	public class VisaConflictMgrDialog : Form
	{
		private ApplicationServices m_services;
		private TallalorVisaCM m_conflictMgr;
		private VisaConflictMgrViewPresentation m_presentation = new VisaConflictMgrViewPresentation();

		private ComboBox m_preferredComboBox;
		private DataGridView m_grid;
		private Label m_detailLabel;
		private Button m_okButton;
		private Button m_cancelButton;
		private bool m_filling;

		public VisaConflictMgrDialog(ApplicationServices services)
		{
			m_services = services;
			InitializeComponent();
			m_conflictMgr = TallalorVisaCM.CreateInstance();
			FillPresentation();
			FillControls();
		}

		private void InitializeComponent()
		{
			Label preferredLabel = new Label();
			preferredLabel.Text = ResMgr.GetString("Visa64ConflictDialog_DefaultVisa");
			preferredLabel.AutoSize = true;
			preferredLabel.Location = new Point(12, 15);

			m_preferredComboBox = new ComboBox();
			m_preferredComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
			m_preferredComboBox.Location = new Point(140, 12);
			m_preferredComboBox.Width = 300;
			m_preferredComboBox.SelectedIndexChanged += new EventHandler(PreferredComboBox_SelectedIndexChanged);

			m_grid = new DataGridView();
			m_grid.Location = new Point(12, 45);
			m_grid.Size = new Size(610, 280);
			m_grid.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			m_grid.AllowUserToAddRows = false;
			m_grid.AllowUserToDeleteRows = false;
			m_grid.ReadOnly = true;
			m_grid.RowHeadersVisible = false;
			m_grid.SelectionMode = DataGridViewSelectionMode.CellSelect;
			m_grid.CellClick += new DataGridViewCellEventHandler(Grid_CellClick);
			m_grid.CurrentCellChanged += new EventHandler(Grid_CurrentCellChanged);

			m_detailLabel = new Label();
			m_detailLabel.Location = new Point(12, 332);
			m_detailLabel.Size = new Size(610, 32);
			m_detailLabel.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;

			m_okButton = new Button();
			m_okButton.Text = "OK";
			m_okButton.Location = new Point(466, 370);
			m_okButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			m_okButton.Click += new EventHandler(OkButton_Click);

			m_cancelButton = new Button();
			m_cancelButton.Text = "Cancel";
			m_cancelButton.Location = new Point(547, 370);
			m_cancelButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			m_cancelButton.DialogResult = DialogResult.Cancel;

			this.Text = "VISA Conflict Manager";
			this.ClientSize = new Size(634, 405);
			this.AcceptButton = m_okButton;
			this.CancelButton = m_cancelButton;
			this.MinimizeBox = false;
			this.ShowInTaskbar = false;
			this.Controls.AddRange(new Control[] { preferredLabel, m_preferredComboBox, m_grid, m_detailLabel, m_okButton, m_cancelButton });
		}

		/// <summary>Builds the rows and the VISA list from the conflict manager's tables.</summary>
		private void FillPresentation()
		{
			m_presentation.Visas.Clear();
			m_presentation.DataGridPresentationData.Clear();
			m_presentation.ConflictTable.Clear();
			if (m_conflictMgr == null)
				return;
			InstalledVisaRecord[] visas = m_conflictMgr.VisaArray;
			foreach (InstalledVisaRecord visa in visas)
			{
				m_presentation.Visas.Add(visa);
			}
			HandlerRecord[,] handlers = m_conflictMgr.HandlerArray;
			for (int row = 0; row < handlers.GetLength(0); row++)
			{
				VisaConflictMgrGridRow gridRow = new VisaConflictMgrGridRow();
				VisaConflictMgrRow tableRow = new VisaConflictMgrRow();
				gridRow.Device = handlers[row, 0].HandlerName;
				tableRow.DeviceName = gridRow.Device;
				for (int col = 0; col < handlers.GetLength(1); col++)
				{
					HandlerRecord handler = handlers[row, col];
					gridRow.set_visa(col, CellText(handler));
					gridRow.set_visaVisible(col, handler.VisaRecord.Enabled);
					tableRow.Add(new VisaConflictMgrCell(DetailMessage(handler), col, row, !handler.VisaRecord.Enabled,
						handler.Choosable, handler.VisaRecord.Preferred, handler.HandlerType != HandlerRecord.HandlerTypeEnum.NotChosen));
				}
				m_presentation.DataGridPresentationData.Add(gridRow);
				m_presentation.ConflictTable.Add(tableRow);
			}
		}

		private static string CellText(HandlerRecord handler)
		{
			switch (handler.HandlerType)
			{
				case HandlerRecord.HandlerTypeEnum.UserChosen:
					return ResMgr.GetString("Visa64ConflictDialog_ManuallySelectedVisa");
				case HandlerRecord.HandlerTypeEnum.RMChosen:
					return ResMgr.GetString("Visa64ConflictDialog_DefaultVisa");
			}
			return handler.Choosable ? ResMgr.GetString("Visa64ConflictDialog_CanBeSelected") : string.Empty;
		}

		private static string DetailMessage(HandlerRecord handler)
		{
			if (!handler.Choosable)
				return ResMgr.GetString("Visa64ConflictDialog_DetailMessage_InterfaceNotImplemented");
			switch (handler.HandlerType)
			{
				case HandlerRecord.HandlerTypeEnum.UserChosen:
					return ResMgr.GetString("Visa64ConflictDialog_DetailMessage_SelectedProvider");
				case HandlerRecord.HandlerTypeEnum.RMChosen:
					return ResMgr.GetString("Visa64ConflictDialog_DetailMessage_DefaultProvider");
			}
			return ResMgr.GetString("Visa64ConflictDialog_DetailMessage_SelectableProvider");
		}

		/// <summary>Shows the presentation in the combo box and the grid.</summary>
		private void FillControls()
		{
			m_filling = true;
			m_preferredComboBox.Items.Clear();
			m_preferredComboBox.Items.Add(ResMgr.GetString("Visa64ConflictDialog_NoPreference"));
			m_preferredComboBox.SelectedIndex = 0;
			foreach (InstalledVisaRecord visa in m_presentation.Visas.AvailableVisas)
			{
				int index = m_preferredComboBox.Items.Add(visa);
				if (visa.Preferred)
					m_preferredComboBox.SelectedIndex = index;
			}

			m_grid.Columns.Clear();
			m_grid.Columns.Add("Device", string.Empty);
			foreach (InstalledVisaRecord visa in m_presentation.Visas.Members)
			{
				m_grid.Columns.Add(visa.Guid_SRM, visa.FriendlyName);
			}
			m_grid.Rows.Clear();
			foreach (VisaConflictMgrGridRow gridRow in m_presentation.DataGridPresentationData)
			{
				object[] values = new object[m_grid.Columns.Count];
				values[0] = gridRow.Device;
				for (int col = 1; col < values.Length; col++)
				{
					values[col] = gridRow.get_visaVisible(col - 1) ? gridRow.get_visa(col - 1) : string.Empty;
				}
				m_grid.Rows.Add(values);
			}
			m_filling = false;
		}

		private VisaConflictMgrCell CellAt(int row, int column)
		{
			if (row < 0 || column < 1 || row >= m_presentation.ConflictTable.Count)
				return null;
			VisaConflictMgrRow tableRow = m_presentation.ConflictTable[row];
			return column - 1 < tableRow.Count ? tableRow[column - 1] : null;
		}

		private void Grid_CurrentCellChanged(object sender, EventArgs e)
		{
			DataGridViewCell current = m_grid.CurrentCell;
			VisaConflictMgrCell cell = current == null ? null : CellAt(current.RowIndex, current.ColumnIndex);
			m_detailLabel.Text = cell == null ? string.Empty : cell.Message;
		}

		/// <summary>A click on a VISA that can handle the resource makes it the chosen handler.</summary>
		private void Grid_CellClick(object sender, DataGridViewCellEventArgs e)
		{
			VisaConflictMgrCell cell = CellAt(e.RowIndex, e.ColumnIndex);
			if (m_conflictMgr == null || cell == null || !cell.Enabled || cell.VisaDisabled || cell.Selected)
				return;
			string resource = m_presentation.ConflictTable[e.RowIndex].DeviceName;
			string visaName = m_presentation.Visas.Members[cell.VisaColumn].FriendlyName;
			m_conflictMgr.SetChosenProviderForResource(resource, visaName, true);
			FillPresentation();
			FillControls();
		}

		private void PreferredComboBox_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (m_filling || m_conflictMgr == null)
				return;
			InstalledVisaRecord visa = m_preferredComboBox.SelectedItem as InstalledVisaRecord;
			m_conflictMgr.SetPreferredVisa(visa == null ? string.Empty : visa.FriendlyName);
			FillPresentation();
			FillControls();
		}

		private void OkButton_Click(object sender, EventArgs e)
		{
			if (m_conflictMgr != null)
			{
				m_conflictMgr.WriteConflictTableToDisk();
			}
			this.DialogResult = DialogResult.OK;
			this.Close();
		}
	}
}
