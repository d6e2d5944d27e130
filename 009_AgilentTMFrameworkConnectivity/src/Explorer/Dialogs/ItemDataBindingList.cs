using System.ComponentModel;

namespace Agilent.TMFramework.Connectivity.Explorer.Dialogs
{
    //
    // Summary:
    //     Represent a generic list of ItemData class that can be bound to a UI class
    public sealed class ItemDataBindingList : BindingList<ItemData>
    {
        /// <summary>
        /// Empty list; items are added after construction and bound to a grid.
        /// </summary>
        public ItemDataBindingList() { }
    }
}
