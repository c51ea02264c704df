// Stand-in for the framework's chart library (System.Windows.Forms.DataVisualization), which Mono
// leaves unimplemented. A title drawn at the top of the chart, or of the area it is docked to.

using System.Drawing;

namespace System.Windows.Forms.DataVisualization.Charting
{
    public class Title : ChartNamedElement
    {
        public ContentAlignment Alignment { get; set; } = ContentAlignment.MiddleCenter;

        public Color BackColor { get; set; } = Color.Empty;

        public string DockedToChartArea { get; set; } = string.Empty;

        public Font Font { get; set; } = new Font("Microsoft Sans Serif", 8F);

        public Color ForeColor { get; set; } = Color.Black;

        public string Text { get; set; } = string.Empty;
    }
}
