using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace IxriLia.Dialogs.Components
{
    /// <summary>
    /// A list shown one page at a time: the list itself (what a BindingSource binds to) holds the
    /// current page, BaseList holds every item. A filter narrows the items the pages are cut
    /// from; BaseList stays whole. Pages are numbered from 1, and there is always at least one.
    /// A page size of 0 or less puts everything on one page.
    /// </summary>
    public class PagedList<T> : SortableBindingList<T>
    {
        private List<T> Filtered;
        private int _PageSize;
        private int _CurrentPageNumber = 1;

        public List<T> BaseList { get; }

        public PagedList(IEnumerable<T> source, int pageSize) : base(new T[0])
        {
            BaseList = source?.ToList() ?? new List<T>();
            Filtered = BaseList;
            _PageSize = pageSize;
            Refresh();
        }

        public int PageSize
        {
            get { return _PageSize; }
            set
            {
                _PageSize = value;
                Refresh();
            }
        }

        public int TotalPages
        {
            get { return _PageSize > 0 ? Math.Max(1, (Filtered.Count + _PageSize - 1) / _PageSize) : 1; }
        }

        public int CurrentPageNumber
        {
            get { return _CurrentPageNumber; }
            set
            {
                _CurrentPageNumber = value;
                Refresh();
            }
        }

        public void NextPage()
        {
            CurrentPageNumber = _CurrentPageNumber + 1;
        }

        public void PreviousPage()
        {
            CurrentPageNumber = _CurrentPageNumber - 1;
        }

        /// <summary>
        /// The items of a page (clamped to the existing pages) after the filter.
        /// </summary>
        public List<T> GetPage(int pageNumber)
        {
            if (_PageSize <= 0)
                return Filtered.ToList();

            int page = Math.Min(Math.Max(pageNumber, 1), TotalPages);
            return Filtered.Skip((page - 1) * _PageSize).Take(_PageSize).ToList();
        }

        /// <summary>
        /// Keeps only the items the filter accepts (null accepts all).
        /// </summary>
        public void SetFilter(Func<T, bool> filter)
        {
            Filtered = filter == null ? BaseList : BaseList.Where(filter).ToList();
            Refresh();
        }

        /// <summary>
        /// Refills the list with the current page. Items are removed and added one by one, which
        /// bound grids follow on Mono too.
        /// </summary>
        private void Refresh()
        {
            _CurrentPageNumber = Math.Min(Math.Max(_CurrentPageNumber, 1), TotalPages);
            Clear();
            foreach (var item in GetPage(_CurrentPageNumber))
                Add(item);
        }
    }
}
