// Stand-in for the framework's chart library (System.Windows.Forms.DataVisualization), which Mono
// leaves unimplemented. An axis's scroll bar settings (the stand-in draws no scroll bar).

using System.Drawing;

namespace System.Windows.Forms.DataVisualization.Charting
{
    public class AxisScrollBar
    {
        public Color BackColor { get; set; } = Color.White;

        public Color ButtonColor { get; set; } = Color.LightGray;

        public ScrollBarButtonStyles ButtonStyle { get; set; }

        public bool Enabled { get; set; } = true;

        public bool IsVisible { get { return false; } }

        public Color LineColor { get; set; } = Color.Black;

        public double Size { get; set; } = 14;
    }
}
