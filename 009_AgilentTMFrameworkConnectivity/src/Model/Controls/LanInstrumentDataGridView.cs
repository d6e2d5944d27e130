using System;
using System.Windows.Forms;
using Agilent.TMFramework.Connectivity.Explorer.Dialogs;
using System.ComponentModel;

namespace Agilent.TMFramework.Connectivity.Model.Controls
{
    /// <summary>
    /// Control for LAN instrument data display including checkbox to allow
    /// selection for connection expert to add.
    /// </summary>
    public partial class LanInstrumentDataGridView : UserControl
    {
        public delegate void InstrumentWebPageRequestDelegate( int row);
        private InstrumentWebPageRequestDelegate _instrumentWebPageRequestHandler;
        public event InstrumentWebPageRequestDelegate InstrumentWebPageRequestEvent
        {
            add
            {
                _instrumentWebPageRequestHandler += value;
            }
            remove
            {
                _instrumentWebPageRequestHandler -= value;
            }
        }

        /// <summary>
        /// These indexes must match the column order added in InitializeComponent: select 0, ACE
        /// icon 2, web button 5.
        /// </summary>
        readonly int ColumnSelected = 0;
        readonly int ColumnAceConfigured = 2;
        readonly int ColumnWebPageLink = 5;

        /// <summary>
        /// Only header clicks flip this. It starts false, so the first header click selects every
        /// item.
        /// </summary>
        bool _selectAllMode;

        delegate void SetDataSourceDelegate(Object dataSource);

        public LanInstrumentDataGridView()
        {
            InitializeComponent();
        }

        public DataGridView DataGridView { get { return dgv1; } }
        public Object DataSource {
           get { return dgv1.DataSource; }
           set
           {
              // Invoke runs SetDataSource on the grid's UI thread so other threads can assign; it
              // throws if the grid's handle does not exist yet.
              dgv1.Invoke(new SetDataSourceDelegate(SetDataSource), new Object[] { value });
           }
        }
        private void SetDataSource(Object dataSource)
        {
           dgv1.DataSource = dataSource;
        }

        private void dgv1_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            // Clicks are ignored unless the source is an IBindingList. The row index doubles as
            // the list index.
            IBindingList iBindingList = dgv1.DataSource as IBindingList;
            if (iBindingList == null)
                return;

            if (e.ColumnIndex == ColumnSelected)
            {
                if ( e.RowIndex < 0) // header row
                {
                    _selectAllMode = !_selectAllMode;
                    // instead of changing checkbox cell values, we will go to dataItems and change Selected value
                    for (int i = 0; i < iBindingList.Count; ++i)
                    {
                        ((ItemData)(iBindingList[i])).Selected = _selectAllMode;
                    }
                    return;
                }

                // instead of changing checkbox cell values, we will go to dataItems and change Selected value
                ((ItemData)(iBindingList[e.RowIndex])).Selected = !((ItemData)(iBindingList[e.RowIndex])).Selected;
            }
            else if (e.ColumnIndex == ColumnWebPageLink)
            {
                // Header clicks have row index -1 and are not forwarded.
                if (_instrumentWebPageRequestHandler != null && e.RowIndex >= 0)
                    _instrumentWebPageRequestHandler(e.RowIndex);
            }
        }

        private void dgv1_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            // The configured column is bound to a bool: its image list holds the blank image and the icon of a
            // configured item.
            if (e.ColumnIndex == ColumnAceConfigured && e.Value is bool)
            {
                e.Value = AceConfiguredimageList.Images[(bool)e.Value ? 1 : 0];
                e.FormattingApplied = true;
            }
        }

        private void dgv1_DataError(object sender, DataGridViewDataErrorEventArgs e)
        {
            // Cancels the failing operation and logs only the row index; nothing is shown to the
            // user.
            e.Cancel = true;
            string mesg = string.Format("DataError - Row {0}", e.RowIndex);
            IoLog.Message(mesg, "LanInstrumentDataGridView");
        }
   }
}
