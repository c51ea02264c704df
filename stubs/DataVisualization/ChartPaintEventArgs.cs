// Stand-in for the framework's chart library (System.Windows.Forms.DataVisualization), which Mono
// leaves unimplemented. The arguments of the chart's PostPaint event.

namespace System.Windows.Forms.DataVisualization.Charting
{
    public class ChartPaintEventArgs : EventArgs
    {
        internal ChartPaintEventArgs(Chart chart, object chartElement, ChartGraphics chartGraphics)
        {
            Chart = chart;
            ChartElement = chartElement;
            ChartGraphics = chartGraphics;
        }

        public Chart Chart { get; }

        public object ChartElement { get; }

        public ChartGraphics ChartGraphics { get; }
    }
}
