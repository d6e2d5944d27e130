namespace Agilent.TMFramework.Connectivity
{
    /// <summary>
    /// A Dictionary with list values.
    /// </summary>
    class LDictionary<TKey, TValue> : System.Collections.Generic.Dictionary<TKey, System.Collections.Generic.List<TValue>>
    {
        /// <summary>
        /// Adds a value with the specified key.  If the key already exists in the
        /// dictionary, the value will be added to the end of the existing value
        /// list.  If key does not exist, then a new list will be added for this
        /// key and this value will be the only value for the key.
        /// </summary>
        /// <param name="key">The key to add the value to</param>
        /// <param name="value">The value to add to the list for this key.</param>
        public void Add(TKey key, TValue value)
        {
            System.Collections.Generic.List<TValue> valueList;

            // Duplicates are allowed. Adding the same value twice leaves two entries in that key's
            // list.
            if (this.ContainsKey(key))
            {
                valueList = this[key];
            }
            else
            {
                // Only this path creates a list, and it always receives a value, so keys added
                // here never map to an empty list.
                valueList = new System.Collections.Generic.List<TValue>();
                base.Add(key, valueList);
            }

            // The list is stored by reference, so appending after base.Add still updates the
            // dictionary entry.
            valueList.Add(value);
        }

        /// <summary>
        /// Removes the specified value from the what is associated with the
        /// specified key.
        /// </summary>
        /// <remarks>If the value is the last value associated with the key, then
        /// the key will also be removed from the dictionary.</remarks>
        /// <param name="key">The key associated with the value to remove.</param>
        /// <param name="value">The value to remove from the list.</param>
        /// <returns>True if it exists and was removed, False otherwise</returns>
        public bool Remove(TKey key, TValue value)
        {
            bool removed = false;

            if (this.ContainsKey(key))
            {
                System.Collections.Generic.List<TValue> valueList = this[key];

                // Uses the default equality of TValue. List.Remove drops only the first match, so
                // one duplicate of two stays.
                if (valueList.Contains(value) == true)
                {
                    removed = true;
                    valueList.Remove(value);

                    if (valueList.Count == 0)
                    {
                        // Dropping the emptied key keeps the rule that every key added through Add
                        // has at least one value.
                        base.Remove(key);
                    }
                }
            }

            return removed;
        }

        /// <summary>
        /// Returns true if the value is associated with any key in the dictionary.
        /// </summary>
        /// <param name="value">the value to check for</param>
        /// <returns>True if the value exists with any key in the dictionary, false
        /// otherwise.</returns>
        public bool ContainsValue(TValue value)
        {
            bool found = false;

            System.Collections.Generic.ICollection<System.Collections.Generic.List<TValue>> collection = this.Values;

            // Linear scan of every list that stops at the first match. On an empty dictionary it
            // returns false.
            foreach (System.Collections.Generic.List<TValue> list in collection)
            {
                if (list.Contains(value) == true)
                {
                    found = true;
                    break;
                }
            }

            return found;
        }

        /// <summary>
        /// Get the number of values stored.
        /// </summary>
        public int ValueCount
        {
            get
            {
                int i = 0;
                System.Collections.Generic.ICollection<TKey> collection = this.Keys;

                // Duplicates are counted. Key A with {1, 2} and key B with {2} gives 3.
                foreach (TKey key in collection)
                {
                    System.Collections.Generic.List<TValue> list = this[key];
                    i += list.Count;
                }

                return i;
            }
        }

        /// <summary>
        /// Gets a list of all values regardless of the keys.
        /// </summary>
        public System.Collections.Generic.List<TValue> ValueList
        {
            get
            {
                // Builds a new flat list on each read, so changing it does not change the
                // dictionary. It follows key enumeration order and then each list's order, and it
                // keeps duplicates.
                System.Collections.Generic.List<TValue> newList = new System.Collections.Generic.List<TValue>();

                System.Collections.Generic.ICollection<TKey> collection = this.Keys;

                foreach (TKey key in collection)
                {
                    System.Collections.Generic.List<TValue> list = this[key];

                    foreach (TValue value in list)
                    {
                        newList.Add(value);
                    }
                }

                return newList;
            }
        }
    }
}
