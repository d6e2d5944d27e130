/*
 * Wraps a BindingList<T> source and exposes a filtered, read-only view of it for data binding
 * through IBindingListView. Setting DataSource or Filter rebuilds _filteredList by passing each
 * source item and the upper-cased filter text to the filter delegate, then raises a Reset. The
 * view subscribes to the source's ListChanged and turns each source event into one expressed in
 * filtered-list indices. Reads such as the indexer, Count, enumeration, IndexOf and Find use the
 * filtered list, while Add, Remove, Insert, Clear and RemoveAt change the source and reach the
 * view only through that event. Events are marshalled through SynchronizingObject when it reports
 * InvokeRequired.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;

namespace Agilent.TMFramework.Connectivity.Explorer.Dialogs
{
    public class BindingListView<T> : Component, IBindingListView
    {
        /// <summary>
        /// Returns true to keep an item in the view. It receives the item and the current Filter
        /// string, which the Filter setter has already trimmed and upper-cased.
        /// </summary>
        public delegate bool ItemFilterDelegate(Object item, string filter);

        /// <summary>
        /// Stays null until DataSource is first assigned, so DataSource must be set before Add,
        /// Clear, Contains, Insert, Remove or RemoveAt are called, since they use this field
        /// directly.
        /// </summary>
        BindingList<T> _dataSource;
        ISynchronizeInvoke _synchronizingObject;

        /// <summary>
        /// Replaced by a new list on every FilterCurrentData call rather than updated in place;
        /// every read member answers from this list, so its order is the source order of the
        /// accepted items.
        /// </summary>
        BindingList<T> _filteredList = new BindingList<T>();
        string _filter = String.Empty;
        private ItemFilterDelegate _filterDelegate;

        /// <summary>
        /// A null delegate is accepted and makes every source item pass the filter.
        /// </summary>
        public BindingListView(ItemFilterDelegate filterMethod)
        {
            _filterDelegate = filterMethod;
        }

        /// <summary>
        /// Write-only, and setting it does not refilter: the new delegate first takes effect on the
        /// next DataSource, Filter or RemoveFilter assignment or the next handled source change.
        /// </summary>
        public ItemFilterDelegate FilterMethod
        {
            set { _filterDelegate = value; }
        }

        public BindingList<T> DataSource
        {
            get
            {
                return _dataSource;
            }
            set
            {
                // Detach from the previous source first, so its later changes can no longer
                // refilter this view.
                if (_dataSource != null)
                {
                    _dataSource.ListChanged -= _dataSource_ListChanged;
                }

                // A null assignment is replaced by a fresh empty list, so _dataSource is never
                // null again once DataSource has been set.
                if (value == null)
                {
                    _dataSource = new BindingList<T>();
                    _dataSource.ListChanged += _dataSource_ListChanged;
                }
                else
                {
                    _dataSource = value;
                    _dataSource.ListChanged += _dataSource_ListChanged;
                }

                // Refilter before raising Reset, so listeners that re-read Count and the indexer
                // see the new contents.
                FilterCurrentData();

                OnListChanged(new ListChangedEventArgs(ListChangedType.Reset, -1));
            }
        }

        #region IBindingListView Implementation
        public void ApplySort(ListSortDescriptionCollection sorts)
        {
            throw new NotImplementedException("BindingListView<T>.ApplySort is not implemented.");
        }

        /// <summary>
        /// Only clears the text; the delegate still runs for each item, now with an empty string,
        /// so what remains in the view depends on how it treats empty text.
        /// </summary>
        public void RemoveFilter()
        {
            _filter = String.Empty;
            FilterCurrentData();

            OnListChanged(new ListChangedEventArgs(ListChangedType.Reset, -1));
        }

        public ListSortDescriptionCollection SortDescriptions
        {
            get { throw new NotImplementedException("BindingListView<T>.SortDescriptions is not implemented."); }
        }

        public bool SupportsAdvancedSorting
        {
            get { return false; }
        }

        public bool SupportsFiltering
        {
            get { return true; }
        }

        public string Filter
        {
            get
            {
                return _filter;
            }
            set
            {
                // The filter is trimmed and upper-cased with the current culture, so the delegate
                // always gets upper-case text. Mono's BindingSource passes its own null Filter when it
                // takes this list as data source; null means no filter.
                _filter = (value ?? string.Empty).Trim().ToUpper();
                // The view is rebuilt and a Reset raised on every assignment, even when the
                // normalized text equals the previous one.
                FilterCurrentData();

                OnListChanged(new ListChangedEventArgs(ListChangedType.Reset, -1));
            }
        }

        #endregion

        #region IBindingList Implementation

        public void AddIndex(PropertyDescriptor property)
        {
            throw new NotImplementedException("BindingListView<T>.AddIndex is not implemented.");
        }

        public object AddNew()
        {
            throw new NotImplementedException("BindingListView<T>.AddNew is not implemented.");
        }

        public bool AllowEdit
        {
            get { return false; }
        }

        public bool AllowNew
        {
            get { return false; }
        }

        public bool AllowRemove
        {
            get { return false; }
        }

        public void ApplySort(PropertyDescriptor property, ListSortDirection direction)
        {
            throw new NotImplementedException("BindingListView<T>.ApplySort is not implemented.");
        }

        /// <summary>
        /// Linear search of the filtered view, so the returned index matches the indexer and Count.
        /// GetValue must return a non-null value for each item checked before a match, because
        /// Equals is called on that result; with duplicates the first match wins, and no match
        /// gives -1.
        /// </summary>
        public int Find(PropertyDescriptor property, object key)
        {
            for (int index = 0; index < _filteredList.Count; index++)
            {
                if (property.GetValue(_filteredList[index]).Equals(key))
                    return index;
            }
            return -1;
        }

        public bool IsSorted
        {
            get { return false; }
        }

        // ListChanged
        private ListChangedEventHandler _listChanged;

        /// <summary>
        /// Only guards subscribing and unsubscribing; OnListChanged reads _listChanged without
        /// taking this lock.
        /// </summary>
        private readonly object m_ListChangedLock = new object();
        
        public event ListChangedEventHandler ListChanged
        {
            add
            {
                lock (m_ListChangedLock)
                {
                    _listChanged += value;
                }
            }
            remove
            {
                lock (m_ListChangedLock)
                {
                    _listChanged -= value;
                }
            }
        }

        public void RemoveIndex(PropertyDescriptor property)
        {
            throw new NotImplementedException("BindingListView<T>.RemoveIndex is not implemented.");
        }

        public void RemoveSort()
        {
            throw new NotImplementedException("BindingListView<T>.RemoveSort is not implemented.");
        }

        public ListSortDirection SortDirection
        {
            get { throw new NotImplementedException("BindingListView<T>.SortDirection is not implemented."); }
        }

        public PropertyDescriptor SortProperty
        {
            get { throw new NotImplementedException("BindingListView<T>.AddIndex is not implemented."); }
        }

        public bool SupportsChangeNotification
        {
            get { return true; }
        }

        public bool SupportsSearching
        {
            get { return false; }
        }

        public bool SupportsSorting
        {
            get { return false; }
        }

        #endregion


        #region IList Implementation
        /// <summary>
        /// The item goes into the source, whose ListChanged event then refilters the view. The
        /// returned number is the item's position in the source, which need not match its position
        /// in this view or be below Count.
        /// </summary>
        public int Add(object value)
        {
            _dataSource.Add((T)value);
            return _dataSource.IndexOf((T)value);
        }

        public void Clear()
        {
            _dataSource.Clear();
        }

        /// <summary>
        /// Checks the source, so it returns true for an item the filter hides, unlike IndexOf
        /// below.
        /// </summary>
        public bool Contains(object value)
        {
            return _dataSource.Contains((T)value);
        }

        /// <summary>
        /// Searches only the filtered view, so a hidden item gives -1.
        /// </summary>
        public int IndexOf(object value)
        {
            return _filteredList.IndexOf((T)value);
        }

        /// <summary>
        /// The index is a position in the source list, not in this view; the same holds for
        /// RemoveAt.
        /// </summary>
        public void Insert(int index, object value)
        {
            _dataSource.Insert(index, (T)value);
        }

        public bool IsFixedSize
        {
            get { return false; }
        }

        public bool IsReadOnly
        {
            get { return true; }
        }

        public void Remove(object value)
        {
            _dataSource.Remove((T)value);
        }

        public void RemoveAt(int index)
        {
            _dataSource.RemoveAt(index);
        }

        public object this[int index]
        {
            get { return _filteredList[index]; }
            set { throw new NotImplementedException("BindingListView<T>.this_set[index] is not implemented."); }
        }
        #endregion

        #region ICollectionImplementation

        /// <summary>
        /// The array must really be a T[], because it is cast before copying.
        /// </summary>
        public void CopyTo(Array array, int index)
        {
            _filteredList.CopyTo((T[])array, index);
        }

        public int Count
        {
            get { return _filteredList.Count; }
        }

        /// <summary>
        /// Reports only whether a SynchronizingObject is set; SyncRoot returns that object, or null
        /// when none is set.
        /// </summary>
        public bool IsSynchronized
        {
            get { return SynchronizingObject != null; }
        }

        public object SyncRoot
        {
            get { return SynchronizingObject; }
        }

        #endregion

        #region IEnumerable Implementation

        public IEnumerator GetEnumerator()
        {
            return _filteredList.GetEnumerator();
        }

        #endregion

        /// <summary>
        /// The new empty list is assigned before the null check, so with no source the view is
        /// empty.
        /// </summary>
        private void FilterCurrentData()
        {
            // Decided once per pass: with no delegate every item is copied without calling it.
            bool all = (_filterDelegate == null);
            _filteredList = new BindingList<T>();
            if (_dataSource == null)
                return;

            for (int i = 0; i < _dataSource.Count; i++)
            { 
                T item = _dataSource[i];
                FilterOneItem(all, item);
            }
        }

        /// <summary>
        /// Appends the item when accepted, so accepted items keep their source order; the returned
        /// flag tells whether it was added.
        /// </summary>
        private Boolean FilterOneItem(Boolean all, T item)
        {
            Boolean result = false;
            if (all)
            {
                _filteredList.Add(item);
                result = true; 
            }
            else
            {
                if (_filterDelegate.Invoke(item, _filter))
                {
                    _filteredList.Add(item);
                    result = true;
                }
            }
            return result;
        }

        /// <summary>
        /// Translates one source event into view terms. Each branch refilters the whole list and
        /// compares the item's view index before and after, then raises an add, change, move or
        /// Reset in view indices.
        /// </summary>
        private void _dataSource_ListChanged(object sender, ListChangedEventArgs e)
        {
            // A sender that is not a BindingList<T> cannot be indexed here, so the view just
            // reports a Reset.
            IBindingList list = sender as BindingList<T>;
            if (list == null)
            {
                OnListChanged(ListChangedType.Reset, -1);
                return;
            }

            try
            {
                // Read the item at NewIndex before refiltering; an out-of-range NewIndex, such as
                // -1 on a Reset, leaves it at default(T).
                T beforeItem = default(T);
                if (e.NewIndex >= 0 && e.NewIndex < list.Count)
                {
                    beforeItem = (T)list[e.NewIndex];
                }

                int filteredIndex;
                switch (e.ListChangedType)
                {
                    // After a full refilter the added item's view index is looked up by equality,
                    // so with duplicates the first equal item's index is reported; an item the
                    // filter rejects raises nothing.
                    case ListChangedType.ItemAdded:
                        FilterCurrentData();
                        filteredIndex = _filteredList.IndexOf(beforeItem);
                        if (filteredIndex > -1)
                            OnListChanged(ListChangedType.ItemAdded, filteredIndex);
                        break;

                    // The view index is taken before and after refiltering. Leaving the view
                    // raises Reset, entering raises ItemAdded, staying put raises ItemChanged, and
                    // a new position raises ItemMoved(new, old). Example: with filter "AB", an
                    // item at view index 2 renamed so the delegate rejects it gives old 2, new -1,
                    // hence Reset.
                    case ListChangedType.ItemChanged:
                        int filteredOldIndex = _filteredList.IndexOf(beforeItem);
                        FilterCurrentData();
                        filteredIndex = _filteredList.IndexOf(beforeItem);
                        bool oldIndexFound = filteredOldIndex >= 0;
                        bool newIndexFound = filteredIndex >= 0;
                        if (oldIndexFound || newIndexFound)
                        {
                            if (oldIndexFound && (!newIndexFound))
                                OnListChanged(ListChangedType.Reset, -1);
                            else if ((!oldIndexFound) && newIndexFound)
                                OnListChanged(ListChangedType.ItemAdded, filteredIndex);
                            else if (oldIndexFound)
                            {
                                if (newIndexFound)
                                {
                                    if (filteredIndex == filteredOldIndex)
                                        OnListChanged(ListChangedType.ItemChanged, filteredIndex);
                                    else
                                        OnListChanged(ListChangedType.ItemMoved, filteredIndex,
                                                      filteredOldIndex);
                                }
                            }

                        }
                        break;

                    // Deletions always give Reset, since no lookup of the removed item's view
                    // position is made.
                    case ListChangedType.ItemDeleted:
                        FilterCurrentData();
                        OnListChanged(ListChangedType.Reset, -1);
                        break;

                    // Here NewIndex is the item's new source position, so the moved item is read
                    // from there. Only items currently in the view are tracked: a hidden item's
                    // move raises nothing.
                    case ListChangedType.ItemMoved:
                        if (e.NewIndex > -1)
                        {
                            var deletedItem = (T)list[e.NewIndex];
                            var oldFilteredIndex = _filteredList.IndexOf(deletedItem);
                            if (oldFilteredIndex >= 0)
                            {
                                FilterCurrentData();
                                var newFilteredIndex = _filteredList.IndexOf(deletedItem);
                                // The refiltered list no longer holds the item, so no move can be
                                // described and a Reset is raised instead.
                                if (newFilteredIndex < 0)
                                    OnListChanged(ListChangedType.Reset, -1);
                                else
                                    OnListChanged(ListChangedType.ItemMoved, newFilteredIndex, oldFilteredIndex);
                            }
                        }
                        
                        break;

                    case ListChangedType.Reset:
                        FilterCurrentData();
                        OnListChanged(ListChangedType.Reset, -1);
                        break;
                }
            }
            catch (Exception ex)
            {
                string message = ex.Message;
            }
        }

        [Browsable(false)]                          // this keeps it out of the property grid and disables the designer from serializing it
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)] // this keeps it from being serialized in InitializeComponent()
        public ISynchronizeInvoke SynchronizingObject
        {
            get { return _synchronizingObject; }
            set { _synchronizingObject = value; }
        }

        /// <summary>
        /// Copy the property to a local once so the null check and InvokeRequired test use the same
        /// object. ISynchronizeInvoke.Invoke is synchronous, so the caller waits until the handlers
        /// finish on the target thread.
        /// </summary>
        protected virtual void OnListChanged(ListChangedEventArgs e)
        {
            if (_listChanged != null)
            {
                ISynchronizeInvoke synchronizer = SynchronizingObject;
                if (synchronizer != null && synchronizer.InvokeRequired)
                {
                    SynchronizingObject.Invoke(_listChanged, new Object[] { this, e });
                    return;
                }

                _listChanged(this, e);
            }
        }

        /// <summary>
        /// Shorthand overloads that build the ListChangedEventArgs; the three-index form carries
        /// the old index for ItemMoved.
        /// </summary>
        private void OnListChanged(ListChangedType listChangedType, int newIndex)
        {
            OnListChanged(new ListChangedEventArgs(listChangedType, newIndex));
        }

        private void OnListChanged(ListChangedType listChangedType, int newIndex, int oldIndex)
        {
            OnListChanged(new ListChangedEventArgs(listChangedType, newIndex, oldIndex));
        }
    }
}
