/*
 * Sorts the list in place by one property when the grid asks, then tells the grid to redraw all
 * rows with one Reset event.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace MelraZo
{
    /// <summary>A binding list the grid can sort by a column's property.</summary>
    public class SortableBindingList<T> : BindingList<T>
    {
        private bool sorted;
        private ListSortDirection direction;
        private PropertyDescriptor property;

        protected override bool SupportsSortingCore => true;
        protected override bool IsSortedCore => sorted;
        protected override ListSortDirection SortDirectionCore => direction;
        protected override PropertyDescriptor SortPropertyCore => property;

        protected override void ApplySortCore(PropertyDescriptor prop, ListSortDirection dir)
        {
            // Values that are not IComparable are compared as null. OrderBy keeps equal values in
            // their current order.
            List<T> items = Items.ToList();
            items = dir == ListSortDirection.Ascending
                ? items.OrderBy(i => prop.GetValue(i) as System.IComparable).ToList()
                : items.OrderByDescending(i => prop.GetValue(i) as System.IComparable).ToList();
            // Change events stay off while the list is emptied and refilled, so the grid gets one
            // Reset at the end instead of one event per item.
            RaiseListChangedEvents = false;
            ClearItems();
            foreach (T item in items)
                Add(item);
            RaiseListChangedEvents = true;
            property = prop;
            direction = dir;
            sorted = true;
            OnListChanged(new ListChangedEventArgs(ListChangedType.Reset, -1));
        }

        protected override void RemoveSortCore()
        {
            // Only clears the flag; the items keep the order of the last sort.
            sorted = false;
        }
    }
}
