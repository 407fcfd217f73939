/*
 * Extends BindingList with sorting by any property whose type implements IComparable, undoing that
 * sort, and searching by property value. ApplySortCore records the sort property and direction and
 * keeps a snapshot of the item order before sorting. RemoveSortCore later uses that snapshot to
 * swap items back. AddNewCore and EndNew work together so that a newly added item is moved to its
 * sorted place only once it is committed. Sorting and unsorting rearrange items by swapping them
 * in place, then raise a single Reset notification.
 */
namespace Jalvanor.Demos_Utils.Framework.DataTypes
{
    using System;
    using System.Collections;
    using System.ComponentModel;
    using System.Reflection;

    public class SortableSearchableList<T> : BindingList<T>
    {
        /// <summary>
        /// Property values of every item, sorted in ApplySortCore; position i holds the value the
        /// item at index i must end up with.
        /// </summary>
        private ArrayList m_SortedList;
        private ListSortDirection m_SortDirectionValue;
        private PropertyDescriptor m_SortPropertyValue;
        /// <summary>
        /// Items in the order they had just before the last sort. Null until a sort is applied; it
        /// is set at the same time as the sort property, so a non-null snapshot implies a sort
        /// property exists.
        /// </summary>
        private ArrayList m_UnsortedItems;
        /// <summary>
        /// Index of the item created by AddNew that has not been committed yet, or -1 when there is
        /// none.
        /// </summary>
        private int m_NewItemIndex = -1;

        public SortableSearchableList()
        {
        }

        protected override PropertyDescriptor SortPropertyCore
        {
            get
            {
                return m_SortPropertyValue;
            }
        }

        protected override ListSortDirection SortDirectionCore
        {
            get
            {
                return m_SortDirectionValue;
            }
        }

        protected override bool SupportsSortingCore
        {
            get
            {
                return true;
            }
        }

        protected override bool SupportsSearchingCore
        {
            get
            {
                return true;
            }
        }

        protected override object AddNewCore()
        {
            object newItem = base.AddNewCore();
            // Remembered so that EndNew can tell when this particular item is committed.
            this.m_NewItemIndex = this.IndexOf((T)newItem);
            return newItem;
        }

        public override void EndNew(int itemIndex)
        {
            if (itemIndex == this.m_NewItemIndex)
            {
                this.m_NewItemIndex = -1;
                // A committed new item is only moved when a sort is active, and an item committed
                // at index 0 stays where it is.
                if ((this.m_SortPropertyValue != null) && (itemIndex > 0))
                {
                    this.ApplySortCore(this.m_SortPropertyValue, this.m_SortDirectionValue);
                }
            }
            base.EndNew(itemIndex);
        }

        public void RemoveSort()
        {
            this.RemoveSortCore();
        }

        public int Find(string property, object key)
        {
            // Property names are matched ignoring case, and an unknown name returns -1 instead of
            // throwing.
            PropertyDescriptor descriptor = TypeDescriptor.GetProperties(typeof(T)).Find(property, true);
            if (descriptor == null)
            {
                return -1;
            }
            return this.FindCore(descriptor, key);
        }

        protected override void ApplySortCore(PropertyDescriptor prop, ListSortDirection direction)
        {
            this.m_SortedList = new ArrayList();
            // ArrayList.Sort compares the values themselves, so the property type must implement
            // IComparable. If it does not, no field or item changes and NotSupportedException is
            // thrown.
            if (prop.PropertyType.GetInterface("IComparable") != null)
            {
                this.m_SortPropertyValue = prop;
                this.m_SortDirectionValue = direction;
                this.m_UnsortedItems = new ArrayList(this.Count);
                foreach (T item in this.Items)
                {
                    object componentItem = item;
                    this.m_SortedList.Add(prop.GetValue(componentItem));
                    this.m_UnsortedItems.Add(componentItem);
                }
                this.m_SortedList.Sort();
                if (direction == ListSortDirection.Descending)
                {
                    this.m_SortedList.Reverse();
                }
                // Each position i receives the first item at or after i that holds the i-th sorted
                // value, so duplicate values are used up in turn. Example: values 3,1,2 sort to
                // 1,2,3. At i=0 index 1 is swapped in, giving 1,3,2. At i=1 index 2 is swapped in,
                // giving 1,2,3. At i=2 the value already matches.
                for (int i = 0; i < this.Count; i++)
                {
                    int newIndex = this.FindFrom(prop, this.m_SortedList[i], i);
                    if (newIndex != i)
                    {
                        T temp = this[i];
                        this[i] = this[newIndex];
                        this[newIndex] = temp;
                    }
                }
                // The swaps go through the indexer one at a time, so a final Reset tells bound
                // controls to reload the whole list.
                this.OnListChanged(new ListChangedEventArgs(ListChangedType.Reset, -1));
            }
            else
            {
                throw new NotSupportedException("Cannot sort by " + prop.Name + ". This" + prop.PropertyType.ToString() + " does not implement IComparable");
            }
        }

        protected override void RemoveSortCore()
        {
            // Without an earlier ApplySortCore there is no snapshot, and the list is left as it
            // is.
            if (m_UnsortedItems != null)
            {
                int i = 0;
                while (i < this.m_UnsortedItems.Count)
                {
                    // Find returns the first list index whose sort property equals this snapshot
                    // item's value, and that item is swapped into position i.
                    int newIndex = this.Find(this.SortPropertyCore.Name, this.m_UnsortedItems[i].GetType().GetProperty(this.SortPropertyCore.Name).GetValue(this.m_UnsortedItems[i], null));
                    if ((newIndex >= 0) && (newIndex != i))
                    {
                        T val = this[i];
                        this[i] = this[newIndex];
                        this[newIndex] = val;
                        i++;
                    }
                    else if (newIndex == i)
                    {
                        i++;
                    }
                    else
                    {
                        // A snapshot item whose value is no longer in the list is dropped from the
                        // snapshot. i does not advance, so the next entry is handled at the same
                        // slot.
                        this.m_UnsortedItems.RemoveAt(i);
                    }
                }
                this.OnListChanged(new ListChangedEventArgs(ListChangedType.Reset, -1));
            }
        }

        protected override int FindCore(PropertyDescriptor prop, object key)
        {
            PropertyInfo propInfo = typeof(T).GetProperty(prop.Name);
            // A null key never matches. Otherwise items are compared in order with object.Equals,
            // and the index of the first match is returned.
            if (key != null)
            {
                for (int i = 0; i < this.Count; i++)
                {
                    T itemValue = this.Items[i];
                    if (object.Equals(propInfo.GetValue(itemValue, null), key))
                    {
                        return i;
                    }
                }
            }
            return -1;
        }

        /// <summary>
        /// Linear search that begins at start, so ApplySortCore does not search positions it has
        /// already filled. Returns -1 if no item matches.
        /// </summary>
        private int FindFrom(PropertyDescriptor prop, object key, int start)
        {
            for (int j = start; j < this.Count; j++)
            {
                if (object.Equals(prop.GetValue(this.Items[j]), key))
                {
                    return j;
                }
            }
            return -1;
        }
    }
}
