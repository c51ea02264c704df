/*
 * Draws and rescales the tester's price chart: it overlays position-size bands and buy/sell
 * markers from the current statement's trades, fits each chart area's Y axis to the bars in the
 * visible X window, stacks the visible chart areas vertically and applies the colour theme.
 * Changes to the X view flow through the axis-view handlers or ChangeXAxisScale into
 * ChangeYAxisScale and ChangeChartType, while settings changes flow through
 * TGSettings_PropertyChanged. The Price series is the shared reference: bar times, trade windows
 * and the Y-axis rounding scale all come from its points, so it should be filled before
 * ReDrawTrades or ChangeYAxisScale run. The chart areas and series are looked up by fixed names,
 * so each named area and series must already exist.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Text.RegularExpressions;
using System.Text;
using System.Windows.Forms;
using Connector;
using System.Collections.Concurrent;
using System;
using IxriLia.StrategyTester;
using StrategyInterface;
using IxriLia.Dialogs.Helpers;
using IxriLia.Components.Charting;

namespace IxriLia.Dialogs
{
    public partial class TesterForm : Form
    {
        #region ========== Chart 1 ==========

        /// <summary>
        /// Rebuilds the trade overlay from scratch each time, so calling it repeatedly does not
        /// pile up series; updates are suspended at the start and resumed at the end.
        /// </summary>
        private void ReDrawTrades()
        {
            chart1.SuspendLayout();
            chart1.Series.SuspendUpdates();

            // Удаление неиспользуемых фантомных серий
            var ser_rgx = new Regex(@"^(Buy|Sell)_(\d+)$");
            // The names are copied with ToArray before removal because removing from chart1.Series
            // while enumerating it would invalidate the enumeration. The pattern matches the Buy_1
            // and Sell_1 series that this method adds later, which are then disposed.
            foreach (string ser_name in chart1.Series.Where(s => ser_rgx.IsMatch(s.Name)).Select(s => s.Name).ToArray())
            {
                var s = chart1.Series[ser_name];
                chart1.Series.RemoveAt(chart1.Series.IndexOf(ser_name));
                s.Dispose();
            }

            // Фон позиции
            chart1.Series["Position_long"].Points.Clear();
            chart1.Series["Position_short"].Points.Clear();
            // With no data or no price bars, only the cleared series remain and no markers are
            // drawn.
            if (Data != null && chart1.Series["Price"].Points.Count > 0)
            {
                // Расчет позиции
                var bars = chart1.Series["Price"].Points.Select(x => new { Start = x.XValue.ToDateTime(), End = x.XValue.ToDateTime().AddMinutes(Data.TimeFrame), bar_h = (decimal)(x.YValues[1] - x.YValues[0]) }).ToList();
                // Each bar spans from its X time to X plus Data.TimeFrame minutes, so the overall
                // window is from the earliest bar start to the latest bar end.
                DateTime min = bars.Min(x => x.Start);
                DateTime max = bars.Max(x => x.End);
                var tradesList = (StatementBS.Current as TesterStatement)?.Trades.BaseList.Where(x => x.DateTime > min && x.DateTime < max).ToList() ?? new List<ITrade>();
                if (tradesList.Count > 0)
                {
                    // Seeds the running position with the trades made up to the first visible bar,
                    // since those are missing from tradesList.
                    int opened_pos = ((TesterStatement)StatementBS.Current).Trades.BaseList.Where(x => x.DateTime <= min).Sum(x => x.Operation == Operation.Buy ? x.Quantity : -x.Quantity);
                    foreach (var F in bars)
                    {
                        // The position at a bar is the signed running sum of quantities, buys
                        // positive and sells negative. For example, if 3 were bought before the
                        // window and a 5-lot sell falls at or before this bar's start, size is -2,
                        // giving a zero long point and a -2 short point.
                        var size = opened_pos + tradesList.Where(x => x.DateTime <= F.Start).Sum(x => x.Operation == Operation.Buy ? x.Quantity : -x.Quantity);
                        var long_point_size = size > 0 ? size : 0;
                        var short_point_size = size < 0 ? size : 0;
                        chart1.Series["Position_long"].Points.AddXY(F.Start, long_point_size);
                        chart1.Series["Position_short"].Points.AddXY(F.Start, short_point_size);
                    }
                    // Маркеры открытия/закрытия позиции
                    for (int t = 1; t <= 2; t++)
                    {
                        var OType = t == 1 ? Operation.Buy : Operation.Sell;
                        var ser = new System.Windows.Forms.DataVisualization.Charting.Series(string.Format("{0}_1", OType));
                        ser.ChartArea = "ChartArea1";
                        ser.YValuesPerPoint = 2;
                        // A narrow X view, at or below LineThreshold bars, gets range columns;
                        // wider views get fast point markers.
                        if (chart1.ChartAreas["ChartArea1"].AxisX.ScaleView.Size <= TGSettings.LineThreshold)
                        {
                            ser.ChartType = System.Windows.Forms.DataVisualization.Charting.SeriesChartType.RangeColumn;
                            ser.MarkerStyle = System.Windows.Forms.DataVisualization.Charting.MarkerStyle.Square;
                            ser.MarkerSize = 8;
                        }
                        else
                        {
                            ser.ChartType = System.Windows.Forms.DataVisualization.Charting.SeriesChartType.FastPoint;
                            ser.MarkerStyle = System.Windows.Forms.DataVisualization.Charting.MarkerStyle.Circle;
                            ser.MarkerSize = 5;
                        }
                        ser.SetCustomProperty("MaxPixelPointWidth", "20");
                        // Alpha 0 makes the series body transparent so only the marker images show
                        // over the candles.
                        ser.Color = Color.FromArgb(0, TGSettings.PriceColor);
                        ser.XValueType = System.Windows.Forms.DataVisualization.Charting.ChartValueType.DateTime;
                        // Because X values are indexed, points are placed by position rather than
                        // by time, which is why every bar gets exactly one point below, a NaN
                        // placeholder when it has no trades, to stay aligned with the Price bars.
                        ser.IsXValueIndexed = true;
                        ser.IsVisibleInLegend = false;
                        ser.EmptyPointStyle.BorderWidth = 0;
                        ser.EmptyPointStyle.MarkerStyle = System.Windows.Forms.DataVisualization.Charting.MarkerStyle.None;
                        ser.MarkerSize = 7;
                        ser.MarkerStyle = System.Windows.Forms.DataVisualization.Charting.MarkerStyle.Circle;
                        ser.MarkerColor = OType == Operation.Buy ? Color.Green : Color.Red;
                        ser.MarkerImage = OType == Operation.Buy ? "buy_marker_2" : "sell_marker_2";
                        foreach (var F in bars)
                        {
                            // открытые позиции
                            var tList = tradesList.Where(x => x.Operation == OType && x.DateTime >= F.Start && x.DateTime <= F.End);
                            if (tList.Count() > 0)
                            {
                                // The marker price is the quantity-weighted average of the bar's
                                // trades of this type, for example 2 at 100 and 1 at 103 give (200
                                // + 103) / 3 = 101.
                                decimal open_price = tList.Sum(x => x.Price * x.Quantity) / tList.Sum(x => x.Quantity);
                                var dp = chart1.Series["Price"].Points.SingleOrDefault(x => x.XValue.ToDateTime() == F.Start);
                                // The second Y value sits a quarter of the bar's height below the
                                // average price, giving the range column its lower end.
                                ser.Points.AddXY(F.Start, open_price, open_price - F.bar_h / 4);
                                // The tooltip shows the operation, the average price with
                                // Data.Scale decimals, the total quantity and the number of
                                // trades.
                                ser.Points[ser.Points.Count - 1].ToolTip = string.Format("{0} {1} ({2}) {3}", OType, open_price.ToString("F" + Data.Scale), tList.Sum(x => x.Quantity), tList.Count());
                            }
                            else
                            {
                                ser.Points.AddXY(F.Start, double.NaN);
                            }
                        }
                        chart1.Series.Add(ser);
                    }
                }
            }
            chart1.Series.ResumeUpdates();
            chart1.ResumeLayout();
        }

        /// <summary>
        /// Only a change to ChartArea1's X view triggers the Y refit, and the refit then runs over
        /// every chart area.
        /// </summary>
        private void chart1_AxisViewChanged(object sender, System.Windows.Forms.DataVisualization.Charting.ViewEventArgs e)
        {
            if (e.ChartArea.Name == "ChartArea1" && e.Axis.AxisName == System.Windows.Forms.DataVisualization.Charting.AxisName.X)
            {
                ChangeYAxisScale();
            }
        }
        /// <summary>
        /// Fires before the new view is applied; when the visible size changes, the chart type is
        /// switched for the new size and the size is saved to the settings.
        /// </summary>
        private void chart1_AxisViewChanging(object sender, System.Windows.Forms.DataVisualization.Charting.ViewEventArgs e)
        {
            if (e.Axis == chart1.ChartAreas["ChartArea1"].AxisX)
            {
                var Axis = e.ChartArea.AxisX;
                if (e.NewSize != Axis.ScaleView.Size)
                {
                    ChangeChartType(e.NewSize);
                    TGSettings.AreaSize = e.NewSize;
                }
            }
        }

        /// <summary>
        /// Sets the visible X width to size bars, keeping the current view centred on its midpoint,
        /// or aligned to the right end of the axis when end_position is true. NaN or a size larger
        /// than the axis maximum means the whole axis.
        /// </summary>
        private void ChangeXAxisScale(double size, bool end_position = false)
        {
            bool isChange = false;
            var Area = chart1.ChartAreas["ChartArea1"];
            double beginPosition = Area.AxisX.ScaleView.ViewMinimum;
            double endPosition = Area.AxisX.ScaleView.ViewMaximum;
            double midPos = beginPosition + ((endPosition - beginPosition) / 2);
            if (double.IsNaN(size)) size = Area.AxisX.Maximum;
            if (size > Area.AxisX.Maximum)
                size = Area.AxisX.Maximum;
            if (Area.AxisX.ScaleView.Size != size) isChange = true;
            Area.AxisX.ScaleView.Size = size;
            // For example, a view from 100 to 200 has midpoint 150, so a new size of 50 gives
            // position 125. With a maximum of 250, a size of 300 is first cut to 250, giving
            // position 150 - 125 = 25, and the check below then pulls it back to 0.
            double pos = end_position ? Area.AxisX.Maximum - Area.AxisX.ScaleView.Size : midPos - (Area.AxisX.ScaleView.Size / 2);
            if (pos < 0)
                pos = 0;
            else if (pos + Area.AxisX.ScaleView.Size > Area.AxisX.Maximum)
            {
                pos = Area.AxisX.Maximum - Area.AxisX.ScaleView.Size;
            }
            // The Y refit and chart type switch run only when the position or size actually
            // changed, but the size is saved to the settings either way.
            if (Area.AxisX.ScaleView.Position != pos || isChange)
            {
                Area.AxisX.ScaleView.Position = pos;
                ChangeYAxisScale();
                ChangeChartType();
            }
            TGSettings.AreaSize = size;
        }


        /// <summary>
        /// Fits each area's Y view to the non-empty points of that area's series that fall within
        /// the visible X index range.
        /// </summary>
        private void ChangeYAxisScale()
        {
            foreach (var Area in chart1.ChartAreas)
            {
                // не изменять ось, если указан явный диапазон
                if (Area.Tag is Dictionary<String, String> && ((Dictionary<String, String>)Area.Tag).Count > 0 && ((((Dictionary<String, String>)Area.Tag).ContainsKey("AxisY_Minimum") && ((Dictionary<String, String>)Area.Tag).ContainsKey("AxisY_Maximum"))))
                {
                    // An area whose Tag dictionary holds both AxisY_Minimum and AxisY_Maximum
                    // keeps its fixed range.
                    continue;
                }
                int start = (int)Area.AxisX.ScaleView.ViewMinimum;
                int end = (int)Area.AxisX.ScaleView.ViewMaximum;
                int count = end - start;
                // Points are selected by index with Skip and Take, which matches the X view only
                // because the series are X-indexed. Column and Area series are flagged because
                // their bars grow from a baseline.
                var pos_list =
                chart1.Series
                .Where(s => s.ChartArea == Area.Name)
                .Select(a => new { series = a.Name, start_from_zerro = a.ChartType == System.Windows.Forms.DataVisualization.Charting.SeriesChartType.Column || a.ChartType == System.Windows.Forms.DataVisualization.Charting.SeriesChartType.Area, points = a.Points.Skip(start).Take(count).Where((p, i) => !p.IsEmpty) })
                .Select(a => new { a.series, a.start_from_zerro, count = a.points.Count(), min = a.points.Select(y => y.YValues.Min()).DefaultIfEmpty().Min(), max = a.points.Select(y => y.YValues.Max()).DefaultIfEmpty().Max() });
                if (pos_list != null)
                {
                    // Series with no visible points are left out; if none remain, both extremes
                    // default to 0 and the check below skips the area.
                    double max = pos_list.Where(a => a.count > 0).Select(a => a.max).DefaultIfEmpty().Max();
                    double min = pos_list.Where(a => a.count > 0).Select(a => a.min).DefaultIfEmpty().Min();
                    double tolerance = 0.000001;
                    // The area is left as it is unless max exceeds min and their absolute values
                    // differ, so a range of -5 to 5 is not rescaled.
                    if (!(Math.Abs(Math.Abs(max) - Math.Abs(min)) < tolerance) && max > min)
                    {
                        if (Area.Name == "ChartArea1")
                        {
                            // The scale byte of a decimal's flags word, byte 2 of element 3 from
                            // GetBits, is its count of decimal places, so this takes the largest
                            // number of decimal places among the visible Price first Y values.
                            int scale = chart1.Series["Price"].Points.Where((x, i) => i >= start && i <= end).Select(a => (decimal)a.YValues[0]).DefaultIfEmpty().Select(a => BitConverter.GetBytes(decimal.GetBits(a)[3])[2]).Max();
                            // YAxisPadding is a percentage of the visible range added below min
                            // and, via the size, above max.
                            double dist = ((max - min) / 100) * YAxisPadding;
                            double pos = min - dist;
                            // statments below fix elastic height of candle at some cases
                            var position = (pos - Math.Floor(pos)) / Math.Ceiling(pos) * 100 < 1 ? Math.Floor(pos) : Math.Round(pos, scale);
                            Area.AxisY.ScaleView.Position = position;
                            Area.AxisY2.ScaleView.Position = position;
                            Area.AxisY.ScaleView.Size = Math.Round((max - position + (dist * 2)), scale);
                            Area.AxisY2.ScaleView.Size = Math.Round((max - position + (dist * 2)), scale);
                        }
                        else if (Area.Name != "ChartArea3")
                        {
                            // When values go negative, the view is made symmetric around zero with
                            // the axis crossing at 0, padded by 2 percent of the largest magnitude
                            // and passed through ChartHelper.getSignificationDigit.
                            if (min < 0)
                            {
                                double max_value = Math.Max(Math.Abs(max), Math.Abs(min));
                                double dist = (max_value / 100) * 2;
                                double pos = ChartHelper.getSignificationDigit(3, max_value + dist) * -1;
                                double size = Math.Abs(pos) * 2;
                                Area.AxisY.Crossing = 0;
                                Area.AxisY.ScaleView.Position = pos;
                                Area.AxisY2.ScaleView.Position = pos;
                                Area.AxisY.ScaleView.Size = size;
                                Area.AxisY2.ScaleView.Size = size;
                            }
                            else
                            {
                                double dist = ((max - min) / 100) * 2;
                                // Baseline series get no padding below min, so columns and areas
                                // start at the lowest value instead of floating above the bottom.
                                bool FromZerro = pos_list.Any(a => a.start_from_zerro);
                                double pos = ChartHelper.getSignificationDigit(3, min - (FromZerro ? 0 : dist));
                                Area.AxisY.ScaleView.Position = pos;
                                Area.AxisY2.ScaleView.Position = pos;
                                Area.AxisY.ScaleView.Size = max - pos + dist + (FromZerro ? 0 : dist);
                                Area.AxisY2.ScaleView.Size = max - pos + dist + (FromZerro ? 0 : dist);
                            }
                        }
                        // The volume axis label format is picked from the midpoint of the visible
                        // range. Each trailing comma in a .NET custom format divides by 1000, so
                        // an average of 4,200,000 shows as "4 млн", and the last section shows
                        // zero as "0".
                        if (Area.Name == "ChartArea2")
                        {
                            double avg = (max + min) / 2;
                            string format = string.Empty;
                            if (avg > 1e9)
                                format += "#,##0,,, млрд;;0";
                            else if (avg > 1e6)
                                format += "#,##0,, млн;;0";
                            else if (avg > 1000)
                                format += "#,##0, тыс;;0";
                            else format += "#,##;;0";
                            chart1.ChartAreas["ChartArea2"].AxisY.LabelStyle.Format = format;
                            chart1.ChartAreas["ChartArea2"].AxisY2.LabelStyle.Format = format;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Splits the chart's height, in percent, so that ChartArea1 gets a weight of 84 and each
        /// other visible area a weight of 16. The areas are stacked top to bottom in collection
        /// order with a 0.5 margin at each end.
        /// </summary>
        private void RecalculateAreasSize()
        {
            int count_area = chart1.ChartAreas.Count(a => a.Visible);
            float border_size = 0.5f;
            float h1 = 84f;
            float h2 = 16f;
            // name:   ChartArea1 | ChartArea2 | ChartArea3 |  ...  |   name n
            // index:       0     |     1      |      2     |  ...  | index n - 1
            // size: k*h1 or 100  | k*h2 or 0  | k*h2 or 0  |  ...  |   k*h2 or 0
            switch (count_area)
            {
                // A single visible area takes 99 percent.
                case (1):
                    chart1.ChartAreas[0].Position.Height = 99f;
                    break;
                case (var i) when (i > 1):
                    // For example, with three visible areas h = 84 + 32 = 116 and k = 99 / 116 ≈
                    // 0.853, so ChartArea1 gets about 71.7 and the other two about 13.7 each,
                    // adding up to 99 from Y 0.5.
                    var h = h1 + h2 * (i - 1);
                    var k = (100f - border_size * 2) / h;
                    float area_pos = border_size;
                    foreach (var area in chart1.ChartAreas.Where(a => a.Visible))
                    {
                        if (area.Name == "ChartArea1")
                        {
                            area.Position.Height = h1 * k;
                        }
                        else
                        {
                            area.Position.Height = h2 * k;
                            // Не пропадают линии при закрытии окна программы
                            area.AxisX.ScaleView.Position += 0.1;
                            area.AxisX.ScaleView.Position -= 0.1;
                        }
                        area.Position.Y = area_pos;
                        area_pos += area.Position.Height;
                    }
                    break;
                // With no visible areas, the sizes are left unchanged.
                default:
                    break;
            }

            foreach (var area in chart1.ChartAreas)
            {
                // The left axis shows its ticks and labels for Left or Both, and the right axis
                // for Right or Both.
                area.AxisY.MajorTickMark.Enabled = TGSettings.YAxis == VisibleYAxis.Left || TGSettings.YAxis == VisibleYAxis.Both;
                area.AxisY.LabelStyle.Enabled = TGSettings.YAxis == VisibleYAxis.Left || TGSettings.YAxis == VisibleYAxis.Both;
                area.AxisY2.LabelStyle.Enabled = TGSettings.YAxis == VisibleYAxis.Right || TGSettings.YAxis == VisibleYAxis.Both;
                area.AxisY2.MajorTickMark.Enabled = TGSettings.YAxis == VisibleYAxis.Right || TGSettings.YAxis == VisibleYAxis.Both;
            }
            // Area heights changed, so the Y views are refitted afterwards.
            ChangeYAxisScale();
        }

        /// <summary>
        /// Routes each changed graph setting to the narrowest update it needs: toggling the volume
        /// or position-size area changes visibility and then relayouts the areas, the axis side
        /// relayouts them, the graph type or threshold switches the chart type, and any colour
        /// reapplies the whole theme. Other properties are ignored.
        /// </summary>
        private void TGSettings_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                case (nameof(TesterGraphSettings.ShowVolume)):
                    chart1.ChartAreas["ChartArea2"].Visible = TGSettings.ShowVolume;
                    RecalculateAreasSize();
                    break;
                case (nameof(TesterGraphSettings.ShowPosSize)):
                    chart1.ChartAreas["ChartArea3"].Visible = TGSettings.ShowPosSize;
                    RecalculateAreasSize();
                    break;
                case (nameof(TesterGraphSettings.YAxis)):
                    RecalculateAreasSize();
                    break;
                case (nameof(TesterGraphSettings.GraphTypeValue)):
                case (nameof(TesterGraphSettings.LineThreshold)):
                    ChangeChartType();
                    break;
                case (nameof(TGSettings.BackColor)):
                case (nameof(TGSettings.BackSecondaryColor)):
                case (nameof(TGSettings.BackColorArea)):
                case (nameof(TGSettings.BorderColor)):
                case (nameof(TGSettings.TextColor)):
                case (nameof(TGSettings.GridColor)):
                case (nameof(TGSettings.PriceColor)):
                case (nameof(TGSettings.PriceUpColor)):
                case (nameof(TGSettings.PriceDownColor)):
                case (nameof(TGSettings.VolumeColor)):
                case (nameof(TGSettings.LongPositionColor)):
                case (nameof(TGSettings.ShortPositionColor)):
                    SetChartColorTheme();
                    break;
            }
        }

        /// <summary>
        /// Pushes every colour from TGSettings onto the chart, its fixed series, each area and each
        /// axis.
        /// </summary>
        private void SetChartColorTheme()
        {
            chart1.BackColor = TGSettings.BackColor;
            chart1.BackSecondaryColor = TGSettings.BackSecondaryColor;

            chart1.Series["Price"].Color = TGSettings.PriceColor;
            chart1.Series["Price"].BorderColor = TGSettings.PriceColor;
            // The candle up and down colours are set as custom properties, written as ARGB
            // integers in text form.
            chart1.Series["Price"].SetCustomProperty("PriceUpColor", TGSettings.PriceUpColor.ToArgb().ToString());
            chart1.Series["Price"].SetCustomProperty("PriceDownColor", TGSettings.PriceDownColor.ToArgb().ToString());

            chart1.Series["Volume"].Color = TGSettings.VolumeColor;

            chart1.Series["Position_long"].Color = TGSettings.LongPositionColor;
            chart1.Series["Position_short"].Color = TGSettings.ShortPositionColor;

            foreach (var Area in chart1.ChartAreas)
            {
                Area.BackColor = TGSettings.BackColorArea;
                Area.BorderColor = TGSettings.BorderColor;
                foreach (var A in Area.Axes)
                {
                    A.ScrollBar.BackColor = TGSettings.GridColor;
                    A.ScrollBar.ButtonColor = TGSettings.BackSecondaryColor;
                    A.ScrollBar.LineColor = TGSettings.BorderColor;
                    A.LabelStyle.ForeColor = TGSettings.TextColor;
                    A.LineColor = TGSettings.BorderColor;
                    A.MajorTickMark.LineColor = TGSettings.BorderColor;
                    A.MinorTickMark.LineColor = TGSettings.BorderColor;
                    A.MajorGrid.LineColor = TGSettings.GridColor;
                    A.MinorGrid.LineColor = TGSettings.GridColor;
                }
            }
            foreach (var t in chart1.Titles)
            {
                // If the text colour is within 50 of the area background on each of R, G and B,
                // for example white and (230, 230, 230), the titles use a blend of the two
                // background colours instead of the text colour.
                if (Math.Abs(TGSettings.BackColorArea.R - TGSettings.TextColor.R) < 50
                    && Math.Abs(TGSettings.BackColorArea.G - TGSettings.TextColor.G) < 50
                    && Math.Abs(TGSettings.BackColorArea.B - TGSettings.TextColor.B) < 50)
                {
                    t.ForeColor = FormHelper.BlendColors(TGSettings.BackColor, TGSettings.BackSecondaryColor, 0.2);
                }
                else
                {
                    t.ForeColor = TGSettings.TextColor;
                }
            }
        }
        /// <summary>
        /// Uses the current visible width of ChartArea1 as the size that chooses the chart type.
        /// </summary>
        private void ChangeChartType() => ChangeChartType(chart1.ChartAreas["ChartArea1"].AxisX.ScaleView.Size);
        #endregion


    }
}
