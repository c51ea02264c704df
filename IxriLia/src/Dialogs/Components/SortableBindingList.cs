using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace IxriLia.Dialogs.Components
{
    /// <summary>
    /// BindingList that a BindingSource or a grid header click can sort by any property. The items
    /// are copied into the list's own store, so sorting never reorders the caller's collection.
    /// </summary>
    public class SortableBindingList<T> : BindingList<T>
    {
        private bool isSorted;
        private PropertyDescriptor sortProperty;
        private ListSortDirection sortDirection;

        public SortableBindingList(IEnumerable<T> items) : base(items.ToList())
        {
        }

        protected override bool SupportsSortingCore => true;

        protected override bool IsSortedCore => isSorted;

        protected override PropertyDescriptor SortPropertyCore => sortProperty;

        protected override ListSortDirection SortDirectionCore => sortDirection;

        protected override void ApplySortCore(PropertyDescriptor prop, ListSortDirection direction)
        {
            var list = (List<T>)Items;
            list.Sort((a, b) =>
            {
                int r = Compare(prop.GetValue(a), prop.GetValue(b));
                return direction == ListSortDirection.Ascending ? r : -r;
            });

            sortProperty = prop;
            sortDirection = direction;
            isSorted = true;
            OnListChanged(new ListChangedEventArgs(ListChangedType.Reset, -1));
        }

        /// <summary>
        /// Values that cannot compare themselves (images, for example) are ordered by their text.
        /// </summary>
        private static int Compare(object x, object y)
        {
            if (x is IComparable && y != null && x.GetType() == y.GetType())
                return Comparer.Default.Compare(x, y);
            return string.Compare(x?.ToString(), y?.ToString(), StringComparison.CurrentCulture);
        }

        protected override void RemoveSortCore()
        {
            isSorted = false;
            sortProperty = null;
        }
    }
}
