// Stand-in for the framework's chart library (System.Windows.Forms.DataVisualization), which Mono
// leaves unimplemented. How an axis shows its labels.

using System.Drawing;

namespace System.Windows.Forms.DataVisualization.Charting
{
    public class LabelStyle
    {
        public bool Enabled { get; set; } = true;

        public Font Font { get; set; } = new Font("Microsoft Sans Serif", 8F);

        public Color ForeColor { get; set; } = Color.Black;

        public string Format { get; set; } = string.Empty;

        public DateTimeIntervalType IntervalType { get; set; }

        public bool IsEndLabelVisible { get; set; } = true;

        public bool TruncatedLabels { get; set; }
    }
}
