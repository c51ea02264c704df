// Stand-in for the framework's chart library (System.Windows.Forms.DataVisualization), which Mono
// leaves unimplemented. A collection of chart elements that sets their owning chart and repaints it when
// it changes (unless updates are suspended).

using System.Collections.ObjectModel;

namespace System.Windows.Forms.DataVisualization.Charting
{
    public class ChartElementCollection<T> : Collection<T>
    {
        private readonly ChartElement owner;
        private readonly Chart chart;
        private int suspended;

        internal ChartElementCollection(Chart chart)
        {
            this.chart = chart;
        }

        internal ChartElementCollection(ChartElement owner)
        {
            this.owner = owner;
        }

        internal Chart Chart => chart ?? owner?.Chart;

        public void SuspendUpdates()
        {
            suspended++;
        }

        public void ResumeUpdates()
        {
            if (suspended > 0)
                suspended--;
            if (suspended == 0)
                Chart?.Invalidate();
        }

        protected override void InsertItem(int index, T item)
        {
            base.InsertItem(index, item);
            if (chart != null && item is ChartElement element)
                element.Chart = chart;
            Changed();
        }

        protected override void SetItem(int index, T item)
        {
            base.SetItem(index, item);
            if (chart != null && item is ChartElement element)
                element.Chart = chart;
            Changed();
        }

        protected override void RemoveItem(int index)
        {
            base.RemoveItem(index);
            Changed();
        }

        protected override void ClearItems()
        {
            base.ClearItems();
            Changed();
        }

        private void Changed()
        {
            if (suspended == 0)
                Chart?.Invalidate();
        }
    }
}
