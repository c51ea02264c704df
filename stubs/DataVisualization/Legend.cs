// Stand-in for the framework's chart library (System.Windows.Forms.DataVisualization), which Mono
// leaves unimplemented. A legend listing the series that name it, drawn along the top of the chart or of
// the area it is docked to.

using System.Drawing;

namespace System.Windows.Forms.DataVisualization.Charting
{
    public class Legend : ChartNamedElement
    {
        public Color BackColor { get; set; } = Color.Empty;

        public Color BorderColor { get; set; } = Color.Empty;

        public string DockedToChartArea { get; set; } = string.Empty;

        public Docking Docking { get; set; } = Docking.Right;

        public bool Enabled { get; set; } = true;
    }
}
