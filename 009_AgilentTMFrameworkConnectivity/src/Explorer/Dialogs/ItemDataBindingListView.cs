using System;

namespace Agilent.TMFramework.Connectivity.Explorer.Dialogs
{
    //
    // Summary:
    //     Represent a generic list of ItemData class that can be bound to a UI class
    public sealed class ItemDataBindingListView : BindingListView<ItemData>
    {
        /// <summary>
        /// Construct a new ItemDataBindingListView with a filter method
        /// </summary>
        /// <param name="filterMethod">a method that returns true to show the item in table, false to hide</param>
        public ItemDataBindingListView(ItemFilterDelegate filterMethod)
            : base(filterMethod)
        { 
        }

        /// <summary>
        /// Hides the base indexer to return ItemData typed; writing through it always throws.
        /// </summary>
        public new ItemData this[int index]
        {
            get
            {
                return base[index] as ItemData;
            }
            set
            {
                throw new NotImplementedException("BindingListView<T>.this_set[index] is not implemented.");
            }
        }
    }
}
