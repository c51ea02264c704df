// Stand-in for the framework's chart library (System.Windows.Forms.DataVisualization), which Mono
// leaves unimplemented. The tick marks of an axis (size in percent of the chart).

namespace System.Windows.Forms.DataVisualization.Charting
{
    public class TickMark : Grid
    {
        public float Size { get; set; } = 1;
    }
}
