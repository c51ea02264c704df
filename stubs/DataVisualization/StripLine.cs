// Stand-in for the framework's chart library (System.Windows.Forms.DataVisualization), which Mono
// leaves unimplemented. A band (or a line, with no width) across the plot at an axis value, repeated
// every Interval when that is set.

using System.Drawing;

namespace System.Windows.Forms.DataVisualization.Charting
{
    public class StripLine : ChartElement
    {
        public Color BackColor { get; set; } = Color.Empty;

        public Color BorderColor { get; set; } = Color.Empty;

        public double Interval { get; set; }

        public double IntervalOffset { get; set; }

        public double StripWidth { get; set; }
    }
}
