// Stand-in for the framework's chart library (System.Windows.Forms.DataVisualization), which Mono
// leaves unimplemented. The grid lines of an axis.

using System.Drawing;

namespace System.Windows.Forms.DataVisualization.Charting
{
    public class Grid
    {
        public bool Enabled { get; set; } = true;

        public Color LineColor { get; set; } = Color.Black;

        public ChartDashStyle LineDashStyle { get; set; } = ChartDashStyle.Solid;
    }
}
