// Stand-in for the framework's chart library (System.Windows.Forms.DataVisualization), which Mono
// leaves unimplemented. An axis of a chart area: its range (set, or computed from the area's series),
// its scale view, and the look of its line, labels, grid and strips. Once the chart is laid out it
// converts between values and pixels.

using System.Drawing;

namespace System.Windows.Forms.DataVisualization.Charting
{
    public class Axis : ChartNamedElement
    {
        private double minimum = double.NaN;
        private double maximum = double.NaN;

        // Computed by ChartArea.RecalculateAxesScale when Minimum or Maximum is not set.
        internal double AutoMinimum = double.NaN;
        internal double AutoMaximum = double.NaN;

        // Pixel positions of ViewMinimum and ViewMaximum from the last layout.
        internal float PixelMinimum;
        internal float PixelMaximum;

        internal Axis(ChartArea area, AxisName name)
        {
            Area = area;
            AxisName = name;
            Name = name.ToString();
            ScaleView = new AxisScaleView(this);
            StripLines = new StripLinesCollection(this);
            CustomLabels = new CustomLabelsCollection(this);
            MinorGrid.Enabled = false;
            MinorTickMark.Enabled = false;
        }

        internal ChartArea Area { get; }

        internal override Chart Chart
        {
            get { return Area.Chart; }
            set { }
        }

        internal bool IsX => AxisName == AxisName.X || AxisName == AxisName.X2;

        // The primary axes show unless turned off; the secondary ones only when turned on.
        internal bool IsShown => AxisName == AxisName.X || AxisName == AxisName.Y ? Enabled != AxisEnabled.False : Enabled == AxisEnabled.True;

        public AxisName AxisName { get; }

        public double Minimum
        {
            get { return double.IsNaN(minimum) ? AutoMinimum : minimum; }
            set { minimum = value; Invalidate(); }
        }

        public double Maximum
        {
            get { return double.IsNaN(maximum) ? AutoMaximum : maximum; }
            set { maximum = value; Invalidate(); }
        }

        public double Crossing { get; set; } = double.NaN;

        public AxisEnabled Enabled { get; set; }

        public IntervalAutoMode IntervalAutoMode { get; set; }

        public bool IsLabelAutoFit { get; set; } = true;

        public bool IsMarginVisible { get; set; } = true;

        public bool IsStartedFromZero { get; set; } = true;

        public LabelAutoFitStyles LabelAutoFitStyle { get; set; }

        public LabelStyle LabelStyle { get; } = new LabelStyle();

        public Color LineColor { get; set; } = Color.Black;

        public Grid MajorGrid { get; } = new Grid();

        public Grid MinorGrid { get; } = new Grid();

        public TickMark MajorTickMark { get; } = new TickMark();

        public TickMark MinorTickMark { get; } = new TickMark();

        public AxisScaleView ScaleView { get; }

        public AxisScrollBar ScrollBar { get; } = new AxisScrollBar();

        public StripLinesCollection StripLines { get; }

        public CustomLabelsCollection CustomLabels { get; }

        public double ValueToPixelPosition(double value)
        {
            double min = ScaleView.ViewMinimum;
            double max = ScaleView.ViewMaximum;
            if (!(max > min))
                return PixelMinimum;
            return PixelMinimum + (value - min) / (max - min) * (PixelMaximum - PixelMinimum);
        }

        public double PixelPositionToValue(double position)
        {
            double min = ScaleView.ViewMinimum;
            double max = ScaleView.ViewMaximum;
            if (PixelMaximum == PixelMinimum)
                return min;
            return min + (position - PixelMinimum) / (PixelMaximum - PixelMinimum) * (max - min);
        }
    }
}
