// Stand-in for the framework's chart library (System.Windows.Forms.DataVisualization), which Mono
// leaves unimplemented. Paints a laid-out chart plainly with GDI+: each area's background, strip lines,
// grid, series (lines, areas, ranges, columns, candles, bars, points, markers and point labels),
// axes and labels, then the titles and legends; and finds the point of a series under a position
// with the same geometry.

using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Linq;

namespace System.Windows.Forms.DataVisualization.Charting
{
    internal static class ChartRenderer
    {
        private static readonly Color[] Palette =
        {
            Color.FromArgb(65, 140, 240), Color.FromArgb(252, 180, 65), Color.FromArgb(224, 64, 10),
            Color.FromArgb(5, 100, 146), Color.FromArgb(191, 191, 191), Color.FromArgb(26, 59, 105),
            Color.FromArgb(255, 227, 130), Color.FromArgb(18, 156, 221), Color.FromArgb(202, 107, 75)
        };

        internal static void DrawArea(Chart chart, Graphics g, ChartArea area)
        {
            RectangleF plot = area.PlotRectangle;
            if (!area.BackColor.IsEmpty)
            {
                using (var brush = new SolidBrush(area.BackColor))
                    g.FillRectangle(brush, plot);
            }

            Series first = area.GetSeries().FirstOrDefault();
            bool indexed = first != null && first.IsXValueIndexed;
            DrawGrid(g, area, plot, indexed);

            var clip = g.Clip;
            g.SetClip(plot);
            foreach (Axis axis in area.Axes)
                DrawStripLines(g, axis, plot);
            var stacks = new Dictionary<int, double[]>();
            foreach (Series series in area.GetSeries().ToList())
                DrawSeries(chart, g, area, series, stacks);
            g.Clip = clip;

            // Any border style other than NotSet gives a one-pixel solid border here, while the
            // library draws the area border with the area's BorderWidth and dash style.
            if (area.BorderDashStyle != ChartDashStyle.NotSet)
            {
                using (var pen = new Pen(area.BorderColor))
                    g.DrawRectangle(pen, plot.X, plot.Y, plot.Width, plot.Height);
            }
            DrawAxes(g, area, plot, first);
        }

        private static void DrawGrid(Graphics g, ChartArea area, RectangleF plot, bool indexed)
        {
            Axis x = area.AxisX;
            if (x.MajorGrid.Enabled && x.IsShown)
            {
                using (Pen pen = GridPen(x.MajorGrid))
                {
                    foreach (double value in Ticks(x, plot.Width, indexed))
                    {
                        float px = (float)x.ValueToPixelPosition(value);
                        g.DrawLine(pen, px, plot.Top, px, plot.Bottom);
                    }
                }
            }
            Axis y = area.AxisY.IsShown ? area.AxisY : area.AxisY2;
            if (y.MajorGrid.Enabled)
            {
                using (Pen pen = GridPen(y.MajorGrid))
                {
                    foreach (double value in Ticks(y, plot.Height, false))
                    {
                        float py = (float)y.ValueToPixelPosition(value);
                        g.DrawLine(pen, plot.Left, py, plot.Right, py);
                    }
                }
            }
        }

        /// <summary>
        /// Only a dashed style changes the pen here, so every other style draws a solid one-pixel
        /// line; the library also draws Dot, DashDot and DashDotDot grid lines and applies the
        /// grid's LineWidth.
        /// </summary>
        private static Pen GridPen(Grid grid)
        {
            var pen = new Pen(grid.LineColor);
            if (grid.LineDashStyle == ChartDashStyle.Dash)
                pen.DashStyle = Drawing.Drawing2D.DashStyle.Dash;
            return pen;
        }

        private static void DrawStripLines(Graphics g, Axis axis, RectangleF plot)
        {
            double min = axis.ScaleView.ViewMinimum, max = axis.ScaleView.ViewMaximum;
            foreach (StripLine strip in axis.StripLines)
            {
                double start = strip.IntervalOffset;
                if (strip.Interval > 0)
                    start += Math.Floor((min - strip.IntervalOffset) / strip.Interval) * strip.Interval;
                for (int n = 0; n < 10000 && start <= max; n++, start += strip.Interval)
                {
                    float a = (float)axis.ValueToPixelPosition(start);
                    float b = (float)axis.ValueToPixelPosition(start + strip.StripWidth);
                    if (strip.StripWidth > 0 && !strip.BackColor.IsEmpty)
                    {
                        using (var brush = new SolidBrush(strip.BackColor))
                        {
                            if (axis.IsX)
                                g.FillRectangle(brush, Math.Min(a, b), plot.Top, Math.Abs(b - a), plot.Height);
                            else
                                g.FillRectangle(brush, plot.Left, Math.Min(a, b), plot.Width, Math.Abs(b - a));
                        }
                    }
                    Color border = strip.BorderColor.IsEmpty ? (strip.StripWidth > 0 ? Color.Empty : strip.BackColor) : strip.BorderColor;
                    if (!border.IsEmpty)
                    {
                        using (var pen = new Pen(border))
                        {
                            if (axis.IsX)
                                g.DrawLine(pen, a, plot.Top, a, plot.Bottom);
                            else
                                g.DrawLine(pen, plot.Left, a, plot.Right, a);
                        }
                    }
                    if (strip.Interval <= 0)
                        break;
                }
            }
        }

        private static void DrawAxes(Graphics g, ChartArea area, RectangleF plot, Series first)
        {
            Axis x = area.AxisX;
            if (x.IsShown)
            {
                using (var pen = new Pen(x.LineColor))
                    g.DrawLine(pen, plot.Left, plot.Bottom, plot.Right, plot.Bottom);
                if (x.LabelStyle.Enabled)
                {
                    using (var brush = new SolidBrush(x.LabelStyle.ForeColor))
                    {
                        Font font = x.LabelStyle.Font;
                        float rowHeight = font.GetHeight(g) + 2;
                        if (x.CustomLabels.Count > 0)
                        {
                            foreach (CustomLabel label in x.CustomLabels)
                            {
                                float a = (float)x.ValueToPixelPosition(label.FromPosition);
                                float b = (float)x.ValueToPixelPosition(label.ToPosition);
                                if (b < plot.Left || a > plot.Right)
                                    continue;
                                float top = plot.Bottom + 2 + label.RowIndex * rowHeight;
                                var format = new StringFormat { Alignment = StringAlignment.Center };
                                g.DrawString(label.Text, font, brush, new RectangleF(a, top, b - a, rowHeight), format);
                                // Only LineSideMark draws marks in this stub; the library also
                                // draws SideMark and Box label marks, which give nothing here.
                                if (label.LabelMark == LabelMarkStyle.LineSideMark)
                                {
                                    using (var pen = new Pen(x.LineColor))
                                    {
                                        g.DrawLine(pen, a, top, a, top + rowHeight - 2);
                                        g.DrawLine(pen, b, top, b, top + rowHeight - 2);
                                    }
                                }
                            }
                        }
                        else
                        {
                            bool indexed = first != null && first.IsXValueIndexed;
                            bool dates = first != null && first.XValueType == ChartValueType.DateTime;
                            foreach (double value in Ticks(x, plot.Width, indexed))
                            {
                                string text = XLabel(first, indexed, dates, value, x.LabelStyle.Format);
                                SizeF textSize = g.MeasureString(text, font);
                                float px = (float)x.ValueToPixelPosition(value);
                                g.DrawString(text, font, brush, px - textSize.Width / 2, plot.Bottom + 2);
                            }
                        }
                    }
                }
            }
            foreach (Axis y in new[] { area.AxisY, area.AxisY2 }.Where(a => a.IsShown))
            {
                bool left = y.AxisName == AxisName.Y;
                float edge = left ? plot.Left : plot.Right;
                using (var pen = new Pen(y.LineColor))
                    g.DrawLine(pen, edge, plot.Top, edge, plot.Bottom);
                if (!y.LabelStyle.Enabled)
                    continue;
                using (var brush = new SolidBrush(y.LabelStyle.ForeColor))
                {
                    foreach (double value in Ticks(y, plot.Height, false))
                    {
                        string text = Format(value, y.LabelStyle.Format, false);
                        SizeF textSize = g.MeasureString(text, y.LabelStyle.Font);
                        float py = (float)y.ValueToPixelPosition(value) - textSize.Height / 2;
                        g.DrawString(text, y.LabelStyle.Font, brush, left ? edge - textSize.Width - 2 : edge + 2, py);
                    }
                }
            }
        }

        internal static float LabelWidth(Graphics g, Axis axis)
        {
            double min = axis.ScaleView.ViewMinimum, max = axis.ScaleView.ViewMaximum;
            return new[] { min, max, (min + max) / 2 }
                .Max(v => g.MeasureString(Format(v, axis.LabelStyle.Format, false), axis.LabelStyle.Font).Width) + 4;
        }

        // Round values across the axis view, about one every 90 pixels on X and 35 on Y; whole
        // indexes on an indexed X axis.
        private static IEnumerable<double> Ticks(Axis axis, float pixels, bool indexed)
        {
            double min = axis.ScaleView.ViewMinimum, max = axis.ScaleView.ViewMaximum;
            if (!(max > min) || double.IsInfinity(max - min))
                yield break;
            double step = Chart.NiceStep((max - min) / Math.Max(1, pixels / (axis.IsX ? 90 : 35)));
            if (indexed)
                step = Math.Max(1, Math.Round(step));
            double value = Math.Ceiling(min / step) * step;
            for (int n = 0; n < 1000 && value <= max + step * 1e-9; n++, value += step)
                yield return Math.Round(value / step) * step;
        }

        private static string XLabel(Series first, bool indexed, bool dates, double value, string format)
        {
            if (indexed)
            {
                int index = (int)Math.Round(value) - 1;
                if (index < 0 || index >= first.Points.Count)
                    return string.Empty;
                DataPoint point = first.Points[index];
                if (!string.IsNullOrEmpty(point.AxisLabel))
                    return point.AxisLabel;
                value = point.XValue;
            }
            return Format(value, format, dates);
        }

        private static string Format(double value, string format, bool date)
        {
            try
            {
                if (date)
                    return DateTime.FromOADate(value).ToString(string.IsNullOrEmpty(format) ? "dd.MM.yy" : format);
                return value.ToString(string.IsNullOrEmpty(format) ? "G6" : format);
            }
            catch (Exception ex) when (ex is FormatException || ex is ArgumentException)
            {
                return value.ToString("G6", CultureInfo.CurrentCulture);
            }
        }

        private static Color SeriesColor(Chart chart, Series series)
        {
            return series.Color.IsEmpty ? Palette[Math.Max(0, chart.Series.IndexOf(series)) % Palette.Length] : series.Color;
        }

        private static Color CustomColor(Series series, string name, Color byDefault)
        {
            string value = series.GetCustomProperty(name);
            if (string.IsNullOrEmpty(value))
                return byDefault;
            if (int.TryParse(value, out int argb))
                return Color.FromArgb(argb);
            Color named = Color.FromName(value);
            return named.IsKnownColor ? named : byDefault;
        }

        private static double XOf(Series series, int index)
        {
            return series.IsXValueIndexed ? index + 1 : series.Points[index].XValue;
        }

        private static Axis YAxisOf(ChartArea area, Series series)
        {
            return series.YAxisType == AxisType.Secondary ? area.AxisY2 : area.AxisY;
        }

        // The indexes of the points inside the X view (and one on each side, so lines reach the edge).
        private static IEnumerable<int> VisibleIndexes(ChartArea area, Series series)
        {
            double min = area.AxisX.ScaleView.ViewMinimum, max = area.AxisX.ScaleView.ViewMaximum;
            int count = series.Points.Count;
            if (series.IsXValueIndexed)
            {
                int from = Math.Max(0, (int)Math.Floor(min) - 2);
                int to = Math.Min(count - 1, (int)Math.Ceiling(max));
                for (int i = from; i <= to; i++)
                    yield return i;
                yield break;
            }
            for (int i = 0; i < count; i++)
            {
                double x = series.Points[i].XValue;
                bool inside = x >= min && x <= max;
                bool nextInside = i + 1 < count && series.Points[i + 1].XValue >= min;
                bool previousInside = i > 0 && series.Points[i - 1].XValue <= max;
                if (inside || (x < min && nextInside) || (x > max && previousInside))
                    yield return i;
            }
        }

        // The width of a column or candle in pixels: PointWidth (0.8 by default) of the distance
        // between neighbouring X values, at most MaxPixelPointWidth.
        private static float PointWidth(ChartArea area, Series series)
        {
            double unit = 1;
            if (!series.IsXValueIndexed && series.Points.Count > 1)
            {
                unit = double.MaxValue;
                for (int i = 1; i < series.Points.Count; i++)
                {
                    double d = Math.Abs(series.Points[i].XValue - series.Points[i - 1].XValue);
                    if (d > 0 && d < unit)
                        unit = d;
                }
                if (unit == double.MaxValue)
                    unit = 1;
            }
            Axis x = area.AxisX;
            double width = Math.Abs(x.ValueToPixelPosition(unit) - x.ValueToPixelPosition(0));
            string pointWidth = series.GetCustomProperty("PointWidth");
            width *= pointWidth != null && double.TryParse(pointWidth, NumberStyles.Float, CultureInfo.InvariantCulture, out double w) ? w : 0.8;
            string maxWidth = series.GetCustomProperty("MaxPixelPointWidth");
            if (maxWidth != null && double.TryParse(maxWidth, NumberStyles.Float, CultureInfo.InvariantCulture, out double m))
                width = Math.Min(width, m);
            return (float)Math.Max(1, width);
        }

        private static bool IsLine(SeriesChartType type)
        {
            return type == SeriesChartType.Line || type == SeriesChartType.FastLine || type == SeriesChartType.Area;
        }

        private static bool IsPoint(SeriesChartType type)
        {
            return type == SeriesChartType.Point || type == SeriesChartType.FastPoint;
        }

        // The vertical extent of a bar-like point, in values (low, high); stacks is null when not drawing.
        private static bool BarExtent(Series series, int index, Dictionary<int, double[]> stacks, out double low, out double high)
        {
            DataPoint p = series.Points[index];
            double[] y = p.YValues;
            low = high = double.NaN;
            switch (series.ChartType)
            {
                case SeriesChartType.Column:
                case SeriesChartType.StackedColumn:
                    double bottom = 0;
                    if (stacks != null && series.ChartType == SeriesChartType.StackedColumn)
                    {
                        if (!stacks.TryGetValue(index, out double[] sums))
                            stacks[index] = sums = new double[2];
                        bottom = y[0] >= 0 ? sums[1] : sums[0];
                        if (y[0] >= 0) sums[1] += y[0]; else sums[0] += y[0];
                    }
                    low = Math.Min(bottom, bottom + y[0]);
                    high = Math.Max(bottom, bottom + y[0]);
                    break;
                case SeriesChartType.RangeColumn:
                case SeriesChartType.Range:
                    if (y.Length < 2) return false;
                    low = Math.Min(y[0], y[1]);
                    high = Math.Max(y[0], y[1]);
                    break;
                case SeriesChartType.Candlestick:
                case SeriesChartType.Stock:
                    if (y.Length < 2) return false;
                    low = y[1];
                    high = y[0];
                    break;
                default:
                    return false;
            }
            return !double.IsNaN(low) && !double.IsNaN(high);
        }

        private static void DrawSeries(Chart chart, Graphics g, ChartArea area, Series series, Dictionary<int, double[]> stacks)
        {
            Color color = SeriesColor(chart, series);
            Axis xAxis = area.AxisX, yAxis = YAxisOf(area, series);
            var indexes = VisibleIndexes(area, series).ToList();
            SeriesChartType type = series.ChartType;
            float width = PointWidth(area, series);

            if (IsLine(type) || type == SeriesChartType.Range)
            {
                var upper = new List<PointF>();
                var lower = new List<PointF>();
                float zero = (float)yAxis.ValueToPixelPosition(Math.Max(yAxis.ScaleView.ViewMinimum, Math.Min(yAxis.ScaleView.ViewMaximum, 0)));
                foreach (int i in indexes.Concat(new[] { -1 }))
                {
                    DataPoint p = i >= 0 ? series.Points[i] : null;
                    bool valid = p != null && !p.IsEmpty && !double.IsNaN(p.YValues[0]) && (type != SeriesChartType.Range || (p.YValues.Length > 1 && !double.IsNaN(p.YValues[1])));
                    if (valid)
                    {
                        float px = (float)xAxis.ValueToPixelPosition(XOf(series, i));
                        upper.Add(new PointF(px, (float)yAxis.ValueToPixelPosition(p.YValues[0])));
                        lower.Add(new PointF(px, type == SeriesChartType.Range ? (float)yAxis.ValueToPixelPosition(p.YValues[1]) : zero));
                        continue;
                    }
                    if (upper.Count > 1)
                    {
                        if (type == SeriesChartType.Area || type == SeriesChartType.Range)
                        {
                            using (var brush = new SolidBrush(color))
                                g.FillPolygon(brush, upper.Concat(Enumerable.Reverse(lower)).ToArray());
                        }
                        if (series.BorderWidth > 0 && type != SeriesChartType.Area)
                        {
                            Color lineColor = type == SeriesChartType.Range && !series.BorderColor.IsEmpty ? series.BorderColor : color;
                            using (var pen = new Pen(lineColor, series.BorderWidth))
                            {
                                g.DrawLines(pen, upper.ToArray());
                                if (type == SeriesChartType.Range)
                                    g.DrawLines(pen, lower.ToArray());
                            }
                        }
                    }
                    upper.Clear();
                    lower.Clear();
                }
            }
            else if (!IsPoint(type))
            {
                foreach (int i in indexes)
                {
                    DataPoint p = series.Points[i];
                    // Chart types that BarExtent does not handle, such as Bar, Pie, Spline or
                    // Bubble, end here and draw no body, unlike the library, which renders each of
                    // them.
                    if (p.IsEmpty || !BarExtent(series, i, stacks, out double low, out double high))
                        continue;
                    float px = (float)xAxis.ValueToPixelPosition(XOf(series, i));
                    float top = (float)yAxis.ValueToPixelPosition(high), bottom = (float)yAxis.ValueToPixelPosition(low);
                    Color pointColor = p.Color.IsEmpty ? color : p.Color;
                    if (type == SeriesChartType.Candlestick || type == SeriesChartType.Stock)
                    {
                        DrawCandle(g, series, p, yAxis, px, top, bottom, width, pointColor);
                        continue;
                    }
                    using (var brush = new SolidBrush(pointColor))
                        g.FillRectangle(brush, px - width / 2, top, width, Math.Max(1, bottom - top));
                    if (!series.BorderColor.IsEmpty && series.BorderWidth > 0 && pointColor.A > 0)
                    {
                        using (var pen = new Pen(series.BorderColor, series.BorderWidth))
                            g.DrawRectangle(pen, px - width / 2, top, width, Math.Max(1, bottom - top));
                    }
                }
            }

            DrawMarkersAndLabels(chart, g, area, series, indexes, color);
        }

        private static void DrawCandle(Graphics g, Series series, DataPoint p, Axis yAxis, float px, float top, float bottom, float width, Color color)
        {
            double[] y = p.YValues;
            bool hasOpenClose = y.Length >= 4 && !double.IsNaN(y[2]) && !double.IsNaN(y[3]);
            using (var pen = new Pen(color))
            {
                g.DrawLine(pen, px, top, px, bottom);
                if (!hasOpenClose)
                    return;
                float open = (float)yAxis.ValueToPixelPosition(y[2]), close = (float)yAxis.ValueToPixelPosition(y[3]);
                if (series.ChartType == SeriesChartType.Stock)
                {
                    g.DrawLine(pen, px - width / 2, open, px, open);
                    g.DrawLine(pen, px, close, px + width / 2, close);
                    return;
                }
                Color body = y[3] >= y[2] ? CustomColor(series, "PriceUpColor", color) : CustomColor(series, "PriceDownColor", color);
                using (var brush = new SolidBrush(body))
                    g.FillRectangle(brush, px - width / 2, Math.Min(open, close), width, Math.Max(1, Math.Abs(close - open)));
                g.DrawRectangle(pen, px - width / 2, Math.Min(open, close), width, Math.Max(1, Math.Abs(close - open)));
            }
        }

        private static void DrawMarkersAndLabels(Chart chart, Graphics g, ChartArea area, Series series, List<int> indexes, Color color)
        {
            Axis xAxis = area.AxisX, yAxis = YAxisOf(area, series);
            bool point = IsPoint(series.ChartType);
            MarkerStyle style = series.MarkerStyle == MarkerStyle.None && point ? MarkerStyle.Circle : series.MarkerStyle;
            Image image = string.IsNullOrEmpty(series.MarkerImage) ? null : chart.Images.FindByName(series.MarkerImage)?.Image;
            int step = Math.Max(1, series.MarkerStep);
            foreach (int i in indexes)
            {
                DataPoint p = series.Points[i];
                if (p.IsEmpty || double.IsNaN(p.YValues[0]))
                    continue;
                float px = (float)xAxis.ValueToPixelPosition(XOf(series, i));
                float py = (float)yAxis.ValueToPixelPosition(p.YValues[0]);
                if (i % step == 0)
                {
                    if (image != null)
                    {
                        g.DrawImage(image, px - image.Width / 2f, py - image.Height / 2f, image.Width, image.Height);
                    }
                    else if (style != MarkerStyle.None && series.MarkerSize > 0)
                    {
                        Color markerColor = !series.MarkerColor.IsEmpty ? series.MarkerColor : p.Color.IsEmpty ? color : p.Color;
                        float size = series.MarkerSize, half = size / 2;
                        using (var brush = new SolidBrush(markerColor))
                        {
                            // Every style other than Circle and Square is drawn as a triangle in
                            // this stub, while the library draws Diamond, Cross and the star
                            // styles in their own shapes.
                            if (style == MarkerStyle.Circle)
                                g.FillEllipse(brush, px - half, py - half, size, size);
                            else if (style == MarkerStyle.Square)
                                g.FillRectangle(brush, px - half, py - half, size, size);
                            else
                                g.FillPolygon(brush, new[] { new PointF(px, py - half), new PointF(px + half, py + half), new PointF(px - half, py + half) });
                        }
                    }
                }
                string label = string.IsNullOrEmpty(p.Label) ? series.Label : p.Label;
                if (!string.IsNullOrEmpty(label))
                {
                    SizeF size = g.MeasureString(label, series.Font);
                    bool below = series.GetCustomProperty("LabelStyle") == "Bottom" || (series.GetCustomProperty("LabelStyle") == null && p.YValues[0] < 0);
                    // Point labels are always black in this stub; the library uses the series'
                    // LabelForeColor, which is black only by default.
                    using (var brush = new SolidBrush(Color.Black))
                        g.DrawString(label, series.Font, brush, px - size.Width / 2, below ? py + 2 : py - size.Height - 2);
                }
            }
        }

        internal static int FindPoint(Chart chart, ChartArea area, Series series, int x, int y)
        {
            Axis xAxis = area.AxisX, yAxis = YAxisOf(area, series);
            SeriesChartType type = series.ChartType;
            float half = Math.Max(3, PointWidth(area, series) / 2);
            float reach = Math.Max(3, series.BorderWidth / 2f + 2);
            PointF previous = PointF.Empty;
            int previousIndex = -1;
            foreach (int i in VisibleIndexes(area, series))
            {
                DataPoint p = series.Points[i];
                if (p.IsEmpty || double.IsNaN(p.YValues[0]))
                {
                    previousIndex = -1;
                    continue;
                }
                float px = (float)xAxis.ValueToPixelPosition(XOf(series, i));
                float py = (float)yAxis.ValueToPixelPosition(p.YValues[0]);
                if (IsLine(type) || type == SeriesChartType.Range)
                {
                    var current = new PointF(px, py);
                    if (type == SeriesChartType.Range && BarExtent(series, i, null, out double low, out double high)
                        && Math.Abs(x - px) <= half && y >= yAxis.ValueToPixelPosition(high) - reach && y <= yAxis.ValueToPixelPosition(low) + reach)
                        return i;
                    if (Distance(x, y, current, current) <= reach)
                        return i;
                    if (previousIndex >= 0 && Distance(x, y, previous, current) <= reach)
                        return x - previous.X < px - x ? previousIndex : i;
                    previous = current;
                    previousIndex = i;
                }
                else if (IsPoint(type))
                {
                    if (Distance(x, y, new PointF(px, py), new PointF(px, py)) <= Math.Max(3, series.MarkerSize / 2f + 1))
                        return i;
                }
                else if (BarExtent(series, i, null, out double low, out double high))
                {
                    if (Math.Abs(x - px) <= half && y >= yAxis.ValueToPixelPosition(high) - 1 && y <= yAxis.ValueToPixelPosition(low) + 1)
                        return i;
                }
            }
            return -1;
        }

        private static double Distance(float x, float y, PointF a, PointF b)
        {
            double dx = b.X - a.X, dy = b.Y - a.Y;
            double length = dx * dx + dy * dy;
            double t = length == 0 ? 0 : Math.Max(0, Math.Min(1, ((x - a.X) * dx + (y - a.Y) * dy) / length));
            double cx = a.X + t * dx - x, cy = a.Y + t * dy - y;
            return Math.Sqrt(cx * cx + cy * cy);
        }

        // Titles go at the top of the area they are docked to, or of the chart; legends list their
        // series along the top right of the same place.
        internal static void DrawTitlesAndLegends(Chart chart, Graphics g, Size size)
        {
            var offsets = new Dictionary<string, float>();
            foreach (Title title in chart.Titles.Where(t => !string.IsNullOrEmpty(t.Text)))
            {
                RectangleF place = Place(chart, title.DockedToChartArea, size);
                offsets.TryGetValue(title.DockedToChartArea ?? string.Empty, out float offset);
                SizeF textSize = g.MeasureString(title.Text, title.Font);
                float left = place.Left + 2;
                string alignment = title.Alignment.ToString();
                if (alignment.EndsWith("Center"))
                    left = place.Left + (place.Width - textSize.Width) / 2;
                else if (alignment.EndsWith("Right"))
                    left = place.Right - textSize.Width - 2;
                var box = new RectangleF(left, place.Top + offset + 1, textSize.Width, textSize.Height);
                if (!title.BackColor.IsEmpty)
                {
                    using (var brush = new SolidBrush(title.BackColor))
                        g.FillRectangle(brush, box);
                }
                using (var brush = new SolidBrush(title.ForeColor))
                    g.DrawString(title.Text, title.Font, brush, box.Location);
                offsets[title.DockedToChartArea ?? string.Empty] = offset + textSize.Height + 1;
            }

            Legend firstLegend = chart.Legends.FirstOrDefault();
            foreach (Legend legend in chart.Legends.Where(l => l.Enabled))
            {
                var items = chart.Series.Where(s => s.Enabled && s.IsVisibleInLegend
                    && (s.Legend == legend.Name || (string.IsNullOrEmpty(s.Legend) && legend == firstLegend))).ToList();
                if (items.Count == 0)
                    continue;
                RectangleF place = Place(chart, legend.DockedToChartArea, size);
                // This font is fixed, while the library draws legend items with the legend's own
                // Font setting.
                var font = new Font("Microsoft Sans Serif", 8F);
                float width = items.Sum(s => g.MeasureString(s.Name, font).Width + 16);
                float height = font.GetHeight(g) + 4;
                // The legend is laid out as one row at the top right of its place, while the
                // library docks a legend at the right by default.
                var box = new RectangleF(place.Right - width - 4, place.Top + 2, width, height);
                if (!legend.BackColor.IsEmpty)
                {
                    using (var brush = new SolidBrush(legend.BackColor))
                        g.FillRectangle(brush, box);
                }
                if (!legend.BorderColor.IsEmpty)
                {
                    using (var pen = new Pen(legend.BorderColor))
                        g.DrawRectangle(pen, box.X, box.Y, box.Width, box.Height);
                }
                float left = box.Left + 2;
                foreach (Series s in items)
                {
                    using (var brush = new SolidBrush(SeriesColor(chart, s)))
                        g.FillRectangle(brush, left, box.Top + height / 2 - 4, 8, 8);
                    using (var brush = new SolidBrush(Color.Black))
                        g.DrawString(s.Name, font, brush, left + 10, box.Top + 2);
                    left += g.MeasureString(s.Name, font).Width + 16;
                }
                font.Dispose();
            }
        }

        private static RectangleF Place(Chart chart, string areaName, Size size)
        {
            ChartArea area = string.IsNullOrEmpty(areaName) ? null : chart.ChartAreas.FindByName(areaName);
            return area != null && area.Visible ? area.PlotRectangle : new RectangleF(0, 0, size.Width, size.Height);
        }
    }
}
