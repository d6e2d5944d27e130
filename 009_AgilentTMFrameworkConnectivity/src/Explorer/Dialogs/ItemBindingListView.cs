/*
 * Holds ItemData rows in a BindingList that also declares IBindingListView, so it can be given to
 * data-binding code that checks for that interface. The list's change notifications come from
 * BindingList<ItemData>.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace Agilent.TMFramework.Connectivity.Explorer.Dialogs
{
    //
    // Summary:
    //     Represent a generic list of ItemData class that can be bound to a UI class
    public sealed class ItemBindingListView : BindingList<ItemData>, IBindingListView
    {
        public void ApplySort(ListSortDescriptionCollection sorts)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public string Filter
        {
            get
            {
                throw new Exception("The method or operation is not implemented.");
            }
            set
            {
                throw new Exception("The method or operation is not implemented.");
            }
        }

        public void RemoveFilter()
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public System.ComponentModel.ListSortDescriptionCollection SortDescriptions
        {
            get { throw new Exception("The method or operation is not implemented."); }
        }

        /// <summary>
        /// Returning false tells binding consumers not to ask ApplySort to sort by several columns
        /// at once.
        /// </summary>
        public bool SupportsAdvancedSorting
        {
            get { return false; }
        }

        public bool SupportsFiltering
        {
            get { throw new Exception("The method or operation is not implemented."); }
        }
    }
}
