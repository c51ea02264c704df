// Stand-in for the framework's chart library (System.Windows.Forms.DataVisualization), which Mono
// leaves unimplemented. The graphics a chart paints with, handed to PostPaint, with conversions between
// axis values, relative (percent of the chart) and absolute (pixel) coordinates.

using System.Drawing;

namespace System.Windows.Forms.DataVisualization.Charting
{
    public class ChartGraphics
    {
        private readonly Chart chart;
        private readonly Size size;

        internal ChartGraphics(Chart chart, Graphics graphics, Size size)
        {
            this.chart = chart;
            this.size = size;
            Graphics = graphics;
        }

        public Graphics Graphics { get; }

        /// <summary>
        /// The position of an axis value in relative coordinates (percent of the chart's width for
        /// X axes, of its height for Y axes).
        /// </summary>
        public double GetPositionFromAxis(string chartAreaName, AxisName axis, double axisValue)
        {
            ChartArea area = chart.ChartAreas[chartAreaName];
            Axis a = axis == AxisName.X ? area.AxisX : axis == AxisName.X2 ? area.AxisX2 : axis == AxisName.Y ? area.AxisY : area.AxisY2;
            double pixel = a.ValueToPixelPosition(axisValue);
            return pixel * 100.0 / (a.IsX ? size.Width : size.Height);
        }

        public RectangleF GetAbsoluteRectangle(RectangleF rectangle)
        {
            return new RectangleF(rectangle.X * size.Width / 100f, rectangle.Y * size.Height / 100f,
                rectangle.Width * size.Width / 100f, rectangle.Height * size.Height / 100f);
        }
    }
}
