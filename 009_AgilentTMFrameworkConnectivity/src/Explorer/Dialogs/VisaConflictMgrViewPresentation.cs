/*
 * Holds the data behind the VISA conflict manager view. One presentation object owns a list of
 * grid rows, the set of installed VISA implementations and a table of device rows. In that table
 * each row is a list of cells, and each cell carries a message, flags and column/row positions.
 * The set of implementations sorts its members lazily, on the first read after a change. Each cell
 * raises PropertyChanged from every setter, so anything bound to it can refresh.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace Agilent.TMFramework.Connectivity.Explorer.Dialogs
{
    public class VisaConflictMgrViewPresentation
    {
        private VisaConflictDataGridPresentation _dgPresentation;
        private VisaConflictAvailableVisaImplementations _visas;
        private VisaConflictMgrTable _conflictTable;

        /// <summary>
        /// All three parts start empty and never null, but the setters accept any replacement,
        /// including null.
        /// </summary>
        public VisaConflictMgrViewPresentation()
        {
            _dgPresentation = new VisaConflictDataGridPresentation();
            _visas = new VisaConflictAvailableVisaImplementations();
            _conflictTable = new VisaConflictMgrTable();
        }

        public VisaConflictDataGridPresentation DataGridPresentationData
        {
            get { return _dgPresentation; }
            set { _dgPresentation = value; }
        }

        public VisaConflictAvailableVisaImplementations Visas
        {
            get { return _visas; }
            set { _visas = value; }
        }

        public VisaConflictMgrTable ConflictTable
        {
            get { return _conflictTable; }
            set { _conflictTable = value; }
        }
    }

    public class VisaConflictDataGridPresentation : List<VisaConflictMgrGridRow>
    {
        public VisaConflictDataGridPresentation()
        { }
    }

    public class VisaConflictAvailableVisaImplementations
    {
        /// <summary>
        /// Kept in sorted order only while _sorted is true; Members restores the order before
        /// handing the list out.
        /// </summary>
        List<InstalledVisaRecord> _members = new List<InstalledVisaRecord>();
        bool _sorted;

        public VisaConflictAvailableVisaImplementations()
        { }

        /// <summary>
        /// Sorts on first access after an Add, using the default comparison of InstalledVisaRecord,
        /// and then returns the live list. Callers that add straight to this list skip the _sorted
        /// reset, so their additions stay unsorted until the next Add.
        /// </summary>
        public List<InstalledVisaRecord> Members
        {
            get
            {
                if (_sorted == false)
                {
                    _members.Sort();
                    _sorted = true;
                }

                return _members;
            }
        }

        /// <summary>
        /// Builds a new list on each call, holding only the Enabled records. Filtering keeps the
        /// sorted order, so records at A, B, C with B disabled come back as A, C.
        /// </summary>
        public List<InstalledVisaRecord> AvailableVisas
        {
            get
            {
                List<InstalledVisaRecord> availables = new List<InstalledVisaRecord>();

                foreach (InstalledVisaRecord visa in Members)
                {
                    if (visa.Enabled) availables.Add(visa);
                }

                return availables;
            }
        }

        public void
            Add(
            InstalledVisaRecord visa)
        {
            // Going through Members may sort first, but the new item can land out of order, so the
            // flag is cleared afterwards.
            Members.Add(visa);
            _sorted = false;
        }

        public void
            Clear()
        {
            Members.Clear();
            // An empty list counts as sorted, so the next read skips a needless Sort.
            _sorted = true;
        }
    }

    public class VisaConflictMgrTable : List<VisaConflictMgrRow>
    { }

    /// <summary>
    /// One device's row in the conflict table, with one cell per VISA column.
    /// </summary>
    public class VisaConflictMgrRow : List<VisaConflictMgrCell>
    {
        private string _deviceName = string.Empty;

        public VisaConflictMgrRow()
        { }

        public string DeviceName
        {
            get { return _deviceName; }
            set { _deviceName = value; }
        }
    }

    public class VisaConflictMgrCell : INotifyPropertyChanged
    {
        private string _message = string.Empty;
        private bool _preferred = false;
        private bool _enabled = false;
        private bool _selected = false;
        private bool _visaDisabled = false;
        /// <summary>
        /// Both positions stay -1 until assigned by the full constructor or a setter.
        /// </summary>
        private int _visaColumn = -1;
        private int _deviceRow = -1;

        public VisaConflictMgrCell()
        { }

        /// <summary>
        /// Assigns through the properties, so each assignment raises an event, though a new object
        /// has no subscribers yet.
        /// </summary>
        public VisaConflictMgrCell(
            string message,
            int visaColumn, 
            int deviceRow,
            bool visaDisabled,
            bool enabled,
            bool preferred,
            bool selected)
        {
            Message = message;
            VisaColumn = visaColumn;
            DeviceRow = deviceRow;
            VisaDisabled = visaDisabled;
            Enabled = enabled;
            Preferred = preferred;
            Selected = selected;
        }

        public string Message
        {
            get { return _message; }
            set 
            { 
                // Every setter raises PropertyChanged even when the value is unchanged.
                _message = value;
                OnPropertyChanged("Message");
            }
        }

        public bool Preferred
        {
            get { return _preferred; }
            set 
            { 
                _preferred = value;
                OnPropertyChanged("Preferred");
            }
        }

        public bool Enabled
        {
            get { return _enabled; }
            set 
            { 
                _enabled = value;
                OnPropertyChanged("Enabled");
            }
        }

        public bool Selected
        {
            get { return _selected; }
            set 
            { 
                _selected = value;
                OnPropertyChanged("Selected");
            }
        }

        public bool VisaDisabled
        { 
            get { return _visaDisabled; }
            set 
            { 
                _visaDisabled = value;
                OnPropertyChanged("VisaDisabled");
            }
        }

        public int VisaColumn
        {
            get { return _visaColumn; }
            set 
            { 
                _visaColumn = value;
                OnPropertyChanged("VisaColumn");
            }
        }

        public int DeviceRow
        {
            get { return _deviceRow; }
            set 
            { 
                _deviceRow = value;
                OnPropertyChanged("DeviceRow");
            }
        }

        // NotifyPropertyChanged contract
        public event PropertyChangedEventHandler PropertyChanged;

        private void 
        OnPropertyChanged(
            string parmName)
        {
          // Copying the delegate first keeps an unsubscribe on another thread, between the check
          // and the call, from leaving a null invocation.
          PropertyChangedEventHandler propChngHandler = PropertyChanged;
          if (propChngHandler != null)
          {
              propChngHandler(this, new PropertyChangedEventArgs(parmName));
          }
        }
    }
}
