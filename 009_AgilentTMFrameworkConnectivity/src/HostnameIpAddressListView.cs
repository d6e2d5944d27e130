/*
 * A Windows Forms user control shows a RemoteIoFindInfoCollection as a details list view, either
 * with host name, IP address and remote name columns or with only IP address and remote name. Each
 * row's Tag holds its position in the collection, so sorting by clicking a column header never
 * loses the link back to the source entry, and selection is reported to listeners by that
 * position. Switching between the two layouts rewrites the existing rows in place instead of
 * rebuilding them, and it resets sorting to the first column ascending. Selected rows can be
 * copied to the clipboard as padded, comma-separated text through Ctrl+C or the context menu.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;

namespace Agilent.TMFramework.Connectivity
{
	/// <summary>
	/// Summary description for HostnameIpAddressListView.
	/// </summary>
	public class HostnameIpAddressListView : System.Windows.Forms.UserControl
	{
		#region Variables
		/// <summary>
		/// Receives the collection index of the selected row, taken from the row's Tag, not its
		/// position in the sorted view.
		/// </summary>
		public delegate void ListViewSelectedIndexChangedEventHandler(int index);
		public delegate void ListViewDoubleClickEventHandler();

		/// <summary>
		/// Index of the column the ItemSorter compares on; it is set by header clicks and reset to
		/// 0 whenever the columns are rebuilt.
		/// </summary>
		private int			                        m_sortColumn;
		private HostnameIpAddressListView.ItemSorter	m_itemSorter;
		/// <summary>
		/// One entry per visible column giving the direction used the next time that column is
		/// sorted; unset entries stay SortOrder.None.
		/// </summary>
		private System.Windows.Forms.SortOrder[]    m_lastSortOrder;

		/// <summary>
		/// Kept so that rows can be given their host name again, looked up by Tag, when switching
		/// back to the three-column layout.
		/// </summary>
		private RemoteIoFindInfoCollection	m_visaLanCollection;
		/// <summary>
		/// True when the host name column is shown first; it chooses both the column set and how
		/// each row's cells are filled.
		/// </summary>
		private bool				        m_lookupHostnames;
		#endregion // Variables

        #region Components
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		private System.Windows.Forms.ColumnHeader	m_ipAddressColumnHeader;
		private System.Windows.Forms.ListView		m_listView;
		private System.Windows.Forms.ColumnHeader	m_hostNameColumnHeader;
		private System.Windows.Forms.ColumnHeader	m_remoteNameColumnHeader;
		private System.Windows.Forms.ContextMenu	m_contextMenu;
		private System.Windows.Forms.MenuItem		m_copyMenuItem;

		#endregion // Components


		public HostnameIpAddressListView()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			// Initialize member variables
			m_itemSorter = new HostnameIpAddressListView.ItemSorter(this, m_listView);
			// The sorter reads m_sortColumn and m_lastSortOrder from this control on every
			// comparison, so those fields must be ready before any Sort call.
			m_listView.ListViewItemSorter = m_itemSorter;
			// Sized from the three columns the designer added; only the first starts as Ascending,
			// so a first click on column 0 sorts descending while a first click on any other
			// column sorts ascending.
			m_lastSortOrder = new System.Windows.Forms.SortOrder[m_listView.Columns.Count];
			m_lastSortOrder[0] = System.Windows.Forms.SortOrder.Ascending;

			m_lookupHostnames = true;
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(HostnameIpAddressListView));
			this.m_listView = new System.Windows.Forms.ListView();
			this.m_hostNameColumnHeader = new System.Windows.Forms.ColumnHeader();
			this.m_ipAddressColumnHeader = new System.Windows.Forms.ColumnHeader();
			this.m_remoteNameColumnHeader = new System.Windows.Forms.ColumnHeader();
			this.m_contextMenu = new System.Windows.Forms.ContextMenu();
			this.m_copyMenuItem = new System.Windows.Forms.MenuItem();
			this.SuspendLayout();
			// 
			// m_listView
			// 
			this.m_listView.BackColor = System.Drawing.SystemColors.Window;
			this.m_listView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																						 this.m_hostNameColumnHeader,
																						 this.m_ipAddressColumnHeader,
																						 this.m_remoteNameColumnHeader});
			this.m_listView.ContextMenu = this.m_contextMenu;
			resources.ApplyResources(this.m_listView, "m_listView");
			this.m_listView.FullRowSelect = true;
			this.m_listView.GridLines = true;
			this.m_listView.HideSelection = false;
			this.m_listView.MultiSelect = false;
			this.m_listView.Name = "m_listView";
			this.m_listView.UseCompatibleStateImageBehavior = false;
			this.m_listView.View = System.Windows.Forms.View.Details;
			this.m_listView.DoubleClick += new System.EventHandler(this.m_listView_DoubleClick);
			this.m_listView.SelectedIndexChanged += new System.EventHandler(this.m_listView_SelectedIndexChanged);
			this.m_listView.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ModulesListBoxKeyDownHandler);
			this.m_listView.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.ColumnClickHandler);
			// 
			// m_hostNameColumnHeader
			// 
			resources.ApplyResources(this.m_hostNameColumnHeader, "m_hostNameColumnHeader");
			// 
			// m_ipAddressColumnHeader
			// 
			resources.ApplyResources(this.m_ipAddressColumnHeader, "m_ipAddressColumnHeader");
			// 
			// m_remoteNameColumnHeader
			// 
			resources.ApplyResources(this.m_remoteNameColumnHeader, "m_remoteNameColumnHeader");
			// 
			// m_contextMenu
			// 
			this.m_contextMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																						  this.m_copyMenuItem});
			this.m_contextMenu.Popup += new System.EventHandler(this.ConextMenuPopupHandler);
			// 
			// m_copyMenuItem
			// 
			this.m_copyMenuItem.Index = 0;
			resources.ApplyResources(this.m_copyMenuItem, "m_copyMenuItem");
			this.m_copyMenuItem.Click += new System.EventHandler(this.CopyMenuItemClickHandler);
			// 
			// HostnameIpAddressListView
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
			resources.ApplyResources(this, "$this");
			this.Controls.Add(this.m_listView);
			this.Name = "HostnameIpAddressListView";
			this.ResumeLayout(false);

		}
		#endregion


		#region Properties
		/// <summary>
		/// The column to use when sorting.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public int SortColumn 
		{
			get 
			{
				return m_sortColumn;
			}
			set 
			{
				// The limit is the current column count, which is 3 with host names shown and 2
				// without.
				if ((value < 0) || (value >= m_listView.Columns.Count)) 
				{
					throw new ArgumentOutOfRangeException("SortColumn");
				}
				m_sortColumn = value;
			}
		}


		/// <summary>
		/// The currently selected index.  The index is the same as the Index of the original
		/// collection, not view index.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public int SelectedIndex
		{
			get 
			{
				ListView.SelectedIndexCollection selectedIndices = m_listView.SelectedIndices;
				if (selectedIndices.Count <= 0) 
				{
					// Returns -1 when nothing is selected and 0 when more than one row is
					// selected; otherwise it returns the stored collection index.
					return -1;
				}
				else if (selectedIndices.Count != 1) 
				{
					return 0;
				}
				int indexToUse = selectedIndices[0];
				ListViewItem item = m_listView.Items[indexToUse];
				// The Tag was set to the row's collection position in PopulateListView and stays
				// with the row through sorting and column switches.
				int originalIndex = (int)item.Tag;
				
				return originalIndex;
			}
		}


		/// <summary>
		/// The VisaLanInfo items used to populate the View.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public RemoteIoFindInfoCollection Data
		{
			set 
			{
				m_visaLanCollection = value;
				// Replaces every row and selects the first one, then sorts using the current
				// column and direction.
				PopulateListView(m_visaLanCollection, true);

				m_listView.Sort();
			}
		}


		#endregion // Properties


		#region Public Methods
		/// <summary>
		/// By default, the host name is displayed in the first column of the list view.  Use this
		/// function to adjust how the name is displayed in this control.
		/// </summary>
		/// <param name="value">True to display the host names (in the first column of list view).
		/// False to display the remote names (in the first column of list view).</param>
		public void SetShowHostNameColumn(bool value)
		{
			int originalIndex = -1;
			if ((m_visaLanCollection != null) && (m_visaLanCollection.Count > 0))
			{
				// Saved before the layout changes so the same entry can be selected again
				// afterwards by matching its Tag.
				originalIndex = SelectedIndex;
			}
			
			m_lookupHostnames = value;

			// Rebuilds the columns and resets sorting before the row cells are shifted to match
			// the new layout.
			SetupColumns();

			if ((m_visaLanCollection != null) && (m_visaLanCollection.Count > 0)) 
			{
				if (m_lookupHostnames) 
				{
					// Expects the rows to be in the two-column layout, with IP, remote name and an
					// empty third cell.
					ChangeListViewContentsBigger();
				}
				else 
				{
					ChangeListViewContentsSmaller();
				}

				// Reselect the item that used to be selected
				if (originalIndex >= 0) 
				{
					ListView.ListViewItemCollection items = m_listView.Items;
					foreach (System.Windows.Forms.ListViewItem item in items) 
					{
						// Matching on Tag rather than on position works because the row order can
						// differ from the collection order after sorting.
						if ((int)item.Tag == originalIndex) 
						{
							item.Selected = true;
							m_listView.Select();
							break;
						}
					}
					
				}
			}
		}


		public void SetColumnSortOrder(int column, System.Windows.Forms.SortOrder sortOrder)
		{
			if ((column < 0) || (column >= m_lastSortOrder.Length)) 
			{
				throw new ArgumentOutOfRangeException("column");
			}
			// This setting is lost whenever SetupColumns reallocates the array on a layout change.
			m_lastSortOrder[column] = sortOrder;
		}
	
		#endregion // Public functions



		#region Events

		public event ListViewSelectedIndexChangedEventHandler ListViewSelectedIndexChanged;
		public event ListViewDoubleClickEventHandler	 ListViewDoubleClick;

		#endregion // Events


		#region Event handlers

		private void m_listView_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			ListView.SelectedIndexCollection indices = m_listView.SelectedIndices;
			// Changing the selection fires the event once for the deselect, with no rows selected,
			// and again for the new row; only the non-empty case is passed on.
			if (indices.Count == 0) 
			{
				// No selection to process
				return;
			}

			if (ListViewSelectedIndexChanged != null) 
			{
				int originalIndex = SelectedIndex;
				ListViewSelectedIndexChanged(originalIndex);
			}
			return;
		}


		private void m_listView_DoubleClick(object sender, System.EventArgs e)
		{
			if (ListViewDoubleClick != null) 
			{
				ListViewDoubleClick();
			}
		}


		private void ColumnClickHandler(object sender, System.Windows.Forms.ColumnClickEventArgs e)
		{
			// Set the member variable we use to sort with
			m_sortColumn = e.Column;

			// Also set our m_lastSortOrder member variable
			if ((m_lastSortOrder[m_sortColumn] == 0) || 
				(m_lastSortOrder[m_sortColumn] != System.Windows.Forms.SortOrder.Ascending))
			{
				m_lastSortOrder[m_sortColumn] = System.Windows.Forms.SortOrder.Ascending;
			}
			else
			{
				m_lastSortOrder[m_sortColumn] = System.Windows.Forms.SortOrder.Descending;
			}

			m_listView.Sort();
			return;
		}


		private void ConextMenuPopupHandler(object sender, System.EventArgs e)
		{
			// Copy is only enabled when at least one row is selected.
			if (m_listView.SelectedItems.Count > 0) 
			{
				m_copyMenuItem.Enabled = true;
			}
			else 
			{
				m_copyMenuItem.Enabled = false;
			}
		}

		
		private void CopyMenuItemClickHandler(object sender, System.EventArgs e)
		{
			CopySelectedItemsToClipboard();
			return;
		}


		private void ModulesListBoxKeyDownHandler(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if (e.Control && e.KeyCode == Keys.A) 
			{
				// Each row is marked selected in turn.
				foreach (ListViewItem item in m_listView.Items) 
				{
					item.Selected = true;
				}
			}
			else if (e.Control && e.KeyCode == Keys.C) 
			{
				CopySelectedItemsToClipboard();
			}
		}


		#endregion // Event handlers


		#region Private Methods
		private void SetupColumns()
		{
			if (m_lookupHostnames) 
			{
				ListView.ColumnHeaderCollection columns = m_listView.Columns;
				columns.Clear();

				columns.Add(m_hostNameColumnHeader);
				columns.Add(m_ipAddressColumnHeader);
				columns.Add(m_remoteNameColumnHeader);
			}
			else 
			{
				ListView.ColumnHeaderCollection columns = m_listView.Columns;
				columns.Clear();

				columns.Add(m_ipAddressColumnHeader);
				columns.Add(m_remoteNameColumnHeader);
			}

			// The array size follows the new column count, so any per-column directions set
			// earlier are discarded.
			m_lastSortOrder = new System.Windows.Forms.SortOrder[m_listView.Columns.Count];
			m_lastSortOrder[0] = System.Windows.Forms.SortOrder.Ascending;

			m_sortColumn = 0;
		}


		private void PopulateListView(RemoteIoFindInfoCollection infoCollection, bool autoSelectFirstRow)
		{
			// Rows are cleared first, so a null collection leaves the list empty.
			m_listView.Items.Clear();
			if (infoCollection == null) 
			{
				return;
			}

			// The previous cursor is restored in the finally block even if reading an entry
			// throws.
			Cursor currentCursor = this.Cursor;
			try 
			{
				this.Cursor = Cursors.WaitCursor;
				for (int i = 0; i < infoCollection.Count; i++) 
				{
					RemoteIoFindInfo info = infoCollection[i];
					ListViewItem item = new ListViewItem();

					// The loop index is stored so the row can be traced back to its collection
					// entry after sorting.
					item.Tag = i;
					if (m_lookupHostnames)
					{
						item.Text = info.HostName;
						item.SubItems.Add(info.IpAddress);
						item.SubItems.Add(info.RemoteSiclName);
					}
					else
					{
						item.Text = info.IpAddress;
						item.SubItems.Add(info.RemoteSiclName);
						// The empty third cell keeps every row at three cells in both layouts,
						// which lets the Bigger and Smaller methods shift text between cells
						// without adding or removing subitems.
						item.SubItems.Add(string.Empty);
					}
					m_listView.Items.Insert(m_listView.Items.Count, item);

				}
			}
			finally 
			{
				this.Cursor = currentCursor;
			}

			if (autoSelectFirstRow && infoCollection.Count > 0) 
			{
				m_listView.Items[0].Selected = true;
				m_listView.Select();
			}
		}


		private void ChangeListViewContentsBigger()
		{
			ListView.ListViewItemCollection items = m_listView.Items;
			foreach (ListViewItem item in items) 
			{
				// Cells are shifted right in this order so that no text is overwritten before it
				// has been moved: remote name to cell 2, IP to cell 1, then the host name into the
				// main text.
				item.SubItems[2].Text = item.SubItems[1].Text;
				item.SubItems[1].Text = item.Text;

				int originalIndex = (int)item.Tag;
				RemoteIoFindInfo info = m_visaLanCollection[originalIndex];
				item.Text = info.HostName;
			}
		}

		private void ChangeListViewContentsSmaller()
		{
			ListView.ListViewItemCollection items = m_listView.Items;
			foreach (ListViewItem item in items) 
			{
				// Cells are shifted left: the IP goes into the main text, the remote name into
				// cell 1, and cell 2 is blanked.
				item.Text = item.SubItems[1].Text;
				item.SubItems[1].Text = item.SubItems[2].Text;
				item.SubItems[2].Text = string.Empty;
			}
		}


		private void CopySelectedItemsToClipboard()
		{
			bool hostnameWasDisplayed = m_lookupHostnames;

			if (m_listView.SelectedItems.Count <= 0) 
			{
				return;
			}

			StringBuilder sb = new StringBuilder();

			// Append a header
			string row1Text = ResMgr.GetString("HostnameIpAddress_ListView_IpHeaderName");
			string row2Text = ResMgr.GetString("HostnameIpAddress_ListView_HostNameHeaderName");
			string row3Text = ResMgr.GetString("HostnameIpAddress_ListView_RemoteNameHeaderName");
			if (hostnameWasDisplayed) 
			{
				// Each field is left-aligned and padded: 60 characters for the first and 20 for
				// the others, so the columns line up in plain text.
				sb.AppendFormat("{0,-60} {1,-20} {2,-20}\r\n", row1Text, row2Text, row3Text);
			}
			else
			{
				sb.AppendFormat("{0,-20} {1,-20}\r\n", row2Text, row3Text);
			}

			// Append the values
			ListView.SelectedListViewItemCollection items = m_listView.SelectedItems;
			ListViewItem.ListViewSubItemCollection subItems;
			foreach (ListViewItem item in items) 
			{
				subItems = item.SubItems;
				if (hostnameWasDisplayed) 
				{
					// In host name mode the IP (cell 1) is written first, then the host name (cell
					// 0), then the remote name (cell 2), which differs from the on-screen order.
					row1Text = subItems[1].Text + ",";  /* Include the , so this can be pasted as csv */
					row2Text = subItems[0].Text + ",";
					row3Text = subItems[2].Text;
					sb.AppendFormat("{0,-60} {1,-20} {2,-20}\r\n", row1Text, row2Text, row3Text);
				}
				else
				{
					row2Text = subItems[0].Text + ",";
					row3Text = subItems[1].Text;
					sb.AppendFormat("{0,-20} {1,-20}\r\n", row2Text, row3Text);
				}
			}

			string data = sb.ToString();
			try
			{
				// Passing true asks the clipboard to keep the text after this application exits.
				Clipboard.SetDataObject(data, true);
			}
			catch (ExternalException)
			{
			}
			catch (System.Exception)
			{
			}
		}
		#endregion // Private Methods


		/// <summary>
		/// Compares two list rows by the text of the parent's current sort column, using that
		/// column's stored direction.
		/// </summary>
		private class ItemSorter : System.Collections.IComparer 
		{
			private HostnameIpAddressListView	m_parent;
			private System.Windows.Forms.ListView	m_listView;

			public ItemSorter(HostnameIpAddressListView parent, System.Windows.Forms.ListView listView) 
			{
				m_parent = parent;
				m_listView = listView;
			}


			public int Compare(object x, object y) 
			{
				ListViewItem itemX = x as System.Windows.Forms.ListViewItem;
				ListViewItem itemY = y as System.Windows.Forms.ListViewItem;
				if (itemX == null) 
				{
					throw new System.ArgumentException(ResMgr.GetString("HostnameIpAddress_ListView_WrongType"), "x");
				}
				if (itemY == null) 
				{
					throw new System.ArgumentException(ResMgr.GetString("HostnameIpAddress_ListView_WrongType"), "y");
				}

				int column = m_parent.m_sortColumn;
				IComparable itemXCompared = itemX.SubItems[column].Text;
				IComparable itemYCompared = itemY.SubItems[column].Text;

				if (m_parent.m_lastSortOrder[column] == System.Windows.Forms.SortOrder.Ascending)
				{
					return (itemXCompared.CompareTo(itemYCompared));
				}
				else
				{
					// Descending order is produced by swapping the two operands rather than
					// negating the result.
					return (itemYCompared.CompareTo(itemXCompared));
				}
			}
		}
	}
}
