// Stand-in for the framework's chart library (System.Windows.Forms.DataVisualization), which Mono
// leaves unimplemented. The base of chart elements: a tag and Dispose.

namespace System.Windows.Forms.DataVisualization.Charting
{
    public abstract class ChartElement : IDisposable
    {
        public object Tag { get; set; }

        private Chart chart;

        // The chart this element belongs to, once it is added; used to repaint on changes.
        internal virtual Chart Chart
        {
            get { return chart; }
            set { chart = value; }
        }

        internal void Invalidate()
        {
            Chart?.Invalidate();
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
        }
    }
}
