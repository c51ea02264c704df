using System;

namespace IxriLia.StrategyTester
{
    /// <summary>
    /// Изменился фильтр списка отчета: новый размер страницы и условие отбора
    /// </summary>
    public class FilterChangedEventArgs<T> : EventArgs
    {
        public int PageSize { get; }
        public Func<T, bool> Filter { get; }
        public FilterChangedEventArgs(int PageSize, Func<T, bool> Filter)
        {
            this.PageSize = PageSize;
            this.Filter = Filter;
        }
    }
}
