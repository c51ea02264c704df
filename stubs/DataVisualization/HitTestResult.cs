// Stand-in for the framework's chart library (System.Windows.Forms.DataVisualization), which Mono
// leaves unimplemented. What Chart.HitTest found at a position: the kind of element, its area, axis,
// series and point index.

namespace System.Windows.Forms.DataVisualization.Charting
{
    public class HitTestResult
    {
        public ChartElementType ChartElementType { get; internal set; }

        public ChartArea ChartArea { get; internal set; }

        public Axis Axis { get; internal set; }

        public Series Series { get; internal set; }

        public int PointIndex { get; internal set; } = -1;
    }
}
