// Stand-in for the framework's chart library (System.Windows.Forms.DataVisualization), which Mono
// leaves unimplemented. A chart area: a plot with four axes where the series that name it are drawn.
// RecalculateAxesScale computes the axes' automatic ranges from those series.

using System.Collections.Generic;
using System.Drawing;
using System.Linq;

namespace System.Windows.Forms.DataVisualization.Charting
{
    public class ChartArea : ChartNamedElement
    {
        public ChartArea()
        {
            AxisX = new Axis(this, AxisName.X);
            AxisY = new Axis(this, AxisName.Y);
            AxisX2 = new Axis(this, AxisName.X2);
            AxisY2 = new Axis(this, AxisName.Y2);
        }

        public Axis AxisX { get; }

        public Axis AxisY { get; }

        public Axis AxisX2 { get; }

        public Axis AxisY2 { get; }

        public Axis[] Axes => new[] { AxisX, AxisY, AxisX2, AxisY2 };

        public ElementPosition Position { get; } = new ElementPosition();

        public string AlignWithChartArea { get; set; } = string.Empty;

        public Cursor CursorX { get; } = new Cursor();

        public Cursor CursorY { get; } = new Cursor();

        public Color BackColor { get; set; } = Color.Empty;

        public Color BorderColor { get; set; } = Color.Black;

        public ChartDashStyle BorderDashStyle { get; set; }

        public bool Visible { get; set; } = true;

        // The plot rectangle in pixels from the last layout.
        internal RectangleF PlotRectangle;

        internal IEnumerable<Series> GetSeries()
        {
            if (Chart == null)
                return Enumerable.Empty<Series>();
            string first = Chart.ChartAreas.Count > 0 ? Chart.ChartAreas[0].Name : null;
            return Chart.Series.Where(s => s.Enabled && (s.ChartArea == Name || (string.IsNullOrEmpty(s.ChartArea) && Name == first)));
        }

        public void RecalculateAxesScale()
        {
            var series = GetSeries().ToList();

            // X: indexed series put point i at i + 1, so the axis runs from 0 to count + 1.
            double xMin = double.NaN, xMax = double.NaN;
            if (series.Any(s => s.IsXValueIndexed))
            {
                xMin = 0;
                xMax = series.Max(s => s.Points.Count) + 1;
            }
            else
            {
                // This stub uses the exact span of the X values as the range and ignores
                // IsMarginVisible, while the library widens the range by a margin when that is
                // set.
                foreach (var p in series.SelectMany(s => s.Points))
                {
                    if (double.IsNaN(xMin) || p.XValue < xMin) xMin = p.XValue;
                    if (double.IsNaN(xMax) || p.XValue > xMax) xMax = p.XValue;
                }
                if (double.IsNaN(xMin))
                {
                    xMin = 0;
                    xMax = 1;
                }
                else if (xMin == xMax)
                {
                    xMin -= 1;
                    xMax += 1;
                }
            }
            AxisX.AutoMinimum = AxisX2.AutoMinimum = xMin;
            AxisX.AutoMaximum = AxisX2.AutoMaximum = xMax;

            SetAutoRange(AxisY, series.Where(s => s.YAxisType == AxisType.Primary));
            if (series.Any(s => s.YAxisType == AxisType.Secondary))
            {
                SetAutoRange(AxisY2, series.Where(s => s.YAxisType == AxisType.Secondary));
            }
            else
            {
                AxisY2.AutoMinimum = AxisY.AutoMinimum;
                AxisY2.AutoMaximum = AxisY.AutoMaximum;
            }
        }

        private static void SetAutoRange(Axis axis, IEnumerable<Series> series)
        {
            double min = double.NaN, max = double.NaN;
            var stacked = new Dictionary<int, double[]>();
            foreach (var s in series)
            {
                for (int i = 0; i < s.Points.Count; i++)
                {
                    DataPoint p = s.Points[i];
                    if (p.IsEmpty)
                        continue;
                    // This stub sums points per index only for StackedColumn and ranges other
                    // stacked types, such as StackedBar or StackedArea, point by point, unlike the
                    // library, which stacks those too.
                    if (s.ChartType == SeriesChartType.StackedColumn)
                    {
                        if (!stacked.TryGetValue(i, out double[] sums))
                            stacked[i] = sums = new double[2];
                        if (p.YValues[0] >= 0) sums[1] += p.YValues[0]; else sums[0] += p.YValues[0];
                        continue;
                    }
                    foreach (double y in p.YValues.Take(s.YValuesPerPoint))
                        Extend(ref min, ref max, y);
                }
            }
            foreach (double[] sums in stacked.Values)
            {
                Extend(ref min, ref max, sums[0]);
                Extend(ref min, ref max, sums[1]);
            }
            if (double.IsNaN(min))
            {
                min = 0;
                max = 1;
            }
            if (axis.IsStartedFromZero)
            {
                min = Math.Min(min, 0);
                max = Math.Max(max, 0);
            }
            if (min == max)
            {
                min -= 1;
                max += 1;
            }
            double step = Chart.NiceStep((max - min) / 5);
            axis.AutoMinimum = Math.Floor(min / step) * step;
            axis.AutoMaximum = Math.Ceiling(max / step) * step;
        }

        private static void Extend(ref double min, ref double max, double y)
        {
            if (double.IsNaN(y) || double.IsInfinity(y))
                return;
            if (double.IsNaN(min) || y < min) min = y;
            if (double.IsNaN(max) || y > max) max = y;
        }
    }
}
