// Stand-in for the framework's chart library (System.Windows.Forms.DataVisualization), which Mono
// leaves unimplemented. A chart area's cursor settings; selection with the mouse zooms the X axis.

namespace System.Windows.Forms.DataVisualization.Charting
{
    public class Cursor
    {
        public double Interval { get; set; } = 1;

        public bool IsUserEnabled { get; set; }

        public bool IsUserSelectionEnabled { get; set; }
    }
}
