// Stand-in for the framework's chart library (System.Windows.Forms.DataVisualization), which Mono
// leaves unimplemented. The visible part of an axis: Position is its start and Size its width, both NaN
// while the axis is not zoomed; ViewMinimum and ViewMaximum give the range actually shown.

namespace System.Windows.Forms.DataVisualization.Charting
{
    public class AxisScaleView
    {
        private readonly Axis axis;
        private double position = double.NaN;
        private double size = double.NaN;

        internal AxisScaleView(Axis axis)
        {
            this.axis = axis;
        }

        public double Position
        {
            get { return position; }
            set { position = value; axis.Invalidate(); }
        }

        public double Size
        {
            get { return size; }
            set { size = value; axis.Invalidate(); }
        }

        public bool Zoomable { get; set; } = true;

        public double ViewMinimum
        {
            get
            {
                if (double.IsNaN(size))
                    return axis.Minimum;
                return double.IsNaN(position) ? axis.Minimum : position;
            }
        }

        public double ViewMaximum
        {
            get { return double.IsNaN(size) ? axis.Maximum : ViewMinimum + size; }
        }
    }
}
