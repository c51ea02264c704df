/*
 * Controls how the trade chart looks and moves. The visible bar count on the main area's X axis
 * decides the series types for price, volume and trade markers, and each change of that view
 * refits the Y ranges of every area. ChangeXAxisScale, the mouse wheel and the view-changed event
 * all end in ChangeYAxisScale, and ChangeXAxisScale and the view events also call ChangeChartType.
 * The visible size is written back to TLSettings.AreaSize. Indicator areas added below the price
 * area keep their parameters in Tag, which tells the Y refit to leave fixed-range areas alone.
 * Mouse handlers store the press point and open a context menu whose checks mirror the settings.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using IxriLia.Components.Charting;

namespace IxriLia.Dialogs
{
    public partial class TradingLogForm
    {
        private bool FormIsClosing = false;

        private Task TablesUpdateTask;
        private CancellationTokenSource TablesUpdateCancellation;

        /// <summary>
        /// Id сделки, страницу которой показать после обновления таблиц (0 - последняя страница)
        /// </summary>
        private long AnchorTradeId = 0;

        private HitTestResult hitResult;
        /// <summary>
        /// Set on mouse down and cleared on mouse up, so it is non-null only while a button is held
        /// over the chart.
        /// </summary>
        private HitTestResult Chart1ClickResult;
        private Rectangle areaRectangle = Rectangle.Empty;
        private int SelectedIndicatorBorder = 0;

        private SpriteAnimation LoadingImage;
        private SpriteAnimation ChartLoadingImage;

        private DataGridViewColumnSelector DGVColumnSelector_Trades;
        private DataGridViewColumnSelector DGVColumnSelector_TradeOperations;
        private DataGridViewColumnSelector DGVColumnSelector_TOTrades;
        private DataGridViewColumnSelector DGVColumnSelector_SummaryInformationByAccount;
        private DataGridViewColumnSelector DGVColumnSelector_SummaryInformationBySecurity;
        private DataGridViewColumnSelector DGVColumnSelector_HistoryInfo;
        private DataGridViewColumnSelector DGVColumnSelector_HistoryInfoByDate;
        private DataGridViewColumnSelector DGVColumnSelector_OpenPositions;
        private DataGridViewColumnSelector DGVColumnSelector_OpenPositionsTrades;

        #region График сделок: вид и масштаб

        /// <summary>
        /// Вид цены и объема по настройке и числу видимых баров: больше LineThreshold - линией
        /// </summary>
        private void ChangeChartType()
        {
            // ScaleView.Size is NaN when the axis is not zoomed. The negated test also catches
            // NaN, and in that case the whole Price series counts as visible.
            double visiblePoints = chart1.ChartAreas["ChartArea1"].AxisX.ScaleView.Size;
            if (!(visiblePoints > 1)) visiblePoints = chart1.Series["Price"].Points.Count;

            // With LineThreshold 300, a view of 301 bars or more is dense and drawn with lines;
            // exactly 300 bars is not dense.
            bool dense = visiblePoints > TLSettings.LineThreshold;

            // The line setting or a dense view gives FastLine. Otherwise a value of 1 gives
            // candles, and any other value, including 0, gives bars (Stock).
            SeriesChartType price = TLSettings.GraphTypeValue == 2 || dense ? SeriesChartType.FastLine
                : TLSettings.GraphTypeValue == 1 ? SeriesChartType.Candlestick : SeriesChartType.Stock;
            SeriesChartType volume = dense ? SeriesChartType.FastLine : SeriesChartType.Column;

            if (chart1.Series["Price"].ChartType != price) chart1.Series["Price"].ChartType = price;
            if (chart1.Series["Volume"].ChartType != volume) chart1.Series["Volume"].ChartType = volume;

            // серии сделок: на плотном графике точки, иначе отрезки
            Regex reSeriesName = new Regex(@"^(Buy|Sell)_(\d+)$");
            // Only series named Buy_ or Sell_ followed by digits are switched; series with other
            // names keep their types.
            foreach (var series in chart1.Series.Where(s => reSeriesName.IsMatch(s.Name)))
            {
                series.ChartType = dense ? SeriesChartType.FastPoint : SeriesChartType.RangeColumn;
                series.MarkerStyle = dense ? MarkerStyle.Circle : MarkerStyle.Square;
                series.MarkerSize = dense ? 5 : 8;
            }
        }

        /// <summary>
        /// Показывает size баров: у правого края (end) или вокруг середины текущего вида
        /// </summary>
        private void ChangeXAxisScale(double size, bool end = false)
        {
            bool isChange = false;
            var Area = chart1.ChartAreas["ChartArea1"];
            // The midpoint is taken before the size changes, so a rescale that is not anchored to
            // the end keeps the same center. With Maximum 1000 and a view of 400–600, a size of
            // 100 gives position 450.
            double midPos = Area.AxisX.ScaleView.ViewMinimum + ((Area.AxisX.ScaleView.ViewMaximum - Area.AxisX.ScaleView.ViewMinimum) / 2);

            // NaN or a request larger than the axis shows the whole axis.
            if (double.IsNaN(size) || size > Area.AxisX.Maximum)
                size = Area.AxisX.Maximum;
            if (Area.AxisX.ScaleView.Size != size) isChange = true;
            Area.AxisX.ScaleView.Size = size;

            // Position is clamped to the range 0 to Maximum − size. With end set, Maximum 1000 and
            // size 100, it becomes 900.
            double pos = end ? Area.AxisX.Maximum - Area.AxisX.ScaleView.Size : midPos - (Area.AxisX.ScaleView.Size / 2);
            if (pos < 0)
                pos = 0;
            else if (pos + Area.AxisX.ScaleView.Size > Area.AxisX.Maximum)
                pos = Area.AxisX.Maximum - Area.AxisX.ScaleView.Size;

            // Y scale and series types are refreshed only when the size or position actually
            // changed; AreaSize is stored in every case.
            if (Area.AxisX.ScaleView.Position != pos || isChange)
            {
                Area.AxisX.ScaleView.Position = pos;
                ChangeYAxisScale();
                ChangeChartType();
            }
            TLSettings.AreaSize = size;
        }

        /// <summary>
        /// Масштаб Y всех областей по видимым точкам; области с заданными границами не меняются
        /// </summary>
        private void ChangeYAxisScale()
        {
            foreach (var Area in chart1.ChartAreas)
            {
                // Areas that addIndicatorChartArea tagged with both fixed Y bounds keep those
                // bounds.
                if (Area.Tag is Dictionary<string, string> areaParams && areaParams.ContainsKey("AxisY_Minimum") && areaParams.ContainsKey("AxisY_Maximum"))
                    continue;

                // The truncated view bounds are used as point indexes for Skip and Take. A view of
                // 12.5–40.5 takes 28 points, indexes 12 through 39.
                int start = (int)Area.AxisX.ScaleView.ViewMinimum;
                int end = (int)Area.AxisX.ScaleView.ViewMaximum;
                int count = end - start;
                // For each series in this area, collects the lowest and highest Y of its visible
                // non-empty points, and whether it is a column or area type that starts from zero.
                // DefaultIfEmpty makes a series with no visible points report 0 and 0.
                var pos_list = chart1.Series
                    .Where(s => s.ChartArea == Area.Name)
                    .Select(a => new { start_from_zerro = a.ChartType == SeriesChartType.Column || a.ChartType == SeriesChartType.Area, points = a.Points.Skip(start).Take(count).Where(p => !p.IsEmpty) })
                    .Select(a => new { a.start_from_zerro, count = a.points.Count(), min = a.points.Select(y => y.YValues.Min()).DefaultIfEmpty().Min(), max = a.points.Select(y => y.YValues.Max()).DefaultIfEmpty().Max() })
                    .ToList();

                // Series with no visible points are left out; if none remain, both max and min
                // become 0.
                double max = pos_list.Where(a => a.count > 0).Select(a => a.max).DefaultIfEmpty().Max();
                double min = pos_list.Where(a => a.count > 0).Select(a => a.min).DefaultIfEmpty().Min();

                // The area is left unchanged when max is not above min, which covers the all-empty
                // case, or when max and min have the same magnitude within 1e-6.
                if (Math.Abs(Math.Abs(max) - Math.Abs(min)) < 0.000001 || max <= min)
                    continue;

                if (Area.Name == "ChartArea1")
                {
                    // YAxisPadding - отступ сверху и снизу в процентах видимого диапазона
                    double dist = ((max - min) / 100) * YAxisPadding;
                    // With min 100, max 110 and YAxisPadding 5, dist is 0.5, so the view starts at
                    // 99.5 and has size 11.
                    Area.AxisY.ScaleView.Position = Area.AxisY2.ScaleView.Position = min - dist;
                    Area.AxisY.ScaleView.Size = Area.AxisY2.ScaleView.Size = max - min + dist * 2;
                }
                else if (Area.Name != "ChartArea3")
                {
                    // Areas other than ChartArea1 and ChartArea3 get a fixed 2% margin. When any
                    // series is a column or area type, no margin goes below min. The bottom is
                    // passed through ChartHelper.getSignificationDigit with 3.
                    bool fromZerro = pos_list.Any(a => a.start_from_zerro);
                    double dist = ((max - min) / 100) * 2;
                    double pos = ChartHelper.getSignificationDigit(3, min - (fromZerro ? 0 : dist));
                    Area.AxisY.ScaleView.Position = Area.AxisY2.ScaleView.Position = pos;
                    // Size runs from the adjusted bottom to max, plus the top margin, plus a
                    // second margin when there is one below.
                    Area.AxisY.ScaleView.Size = Area.AxisY2.ScaleView.Size = max - pos + dist + (fromZerro ? 0 : dist);
                }
            }
        }

        /// <summary>
        /// Добавляет область под графиком цены для индикатора с отдельной областью
        /// </summary>
        private void addIndicatorChartArea(IChartIndicator indicator)
        {
            ChartArea area = new ChartArea();
            // The new area aligns with ChartArea1; its X labels, tick marks and scroll bars are
            // turned off.
            area.AlignWithChartArea = "ChartArea1";
            area.AxisX.IntervalAutoMode = IntervalAutoMode.VariableCount;
            area.AxisX.LabelStyle.Enabled = false;
            area.AxisX.MajorTickMark.Enabled = false;
            area.AxisX.MajorGrid.LineColor = Color.Silver;
            area.AxisX.MajorGrid.LineDashStyle = ChartDashStyle.Dash;
            area.AxisX.ScrollBar.Enabled = false;
            area.AxisY.IntervalAutoMode = IntervalAutoMode.VariableCount;
            area.AxisY.LabelStyle.Font = new Font("Microsoft Sans Serif", 8F, FontStyle.Regular, GraphicsUnit.Point, 204);
            area.AxisY.MajorGrid.LineColor = Color.Silver;
            area.AxisY.MajorGrid.LineDashStyle = ChartDashStyle.Dash;
            area.AxisY.ScrollBar.Enabled = false;
            area.AxisY2.Enabled = AxisEnabled.True;
            area.AxisY2.IntervalAutoMode = IntervalAutoMode.VariableCount;
            area.AxisY2.LabelStyle.Font = new Font("Microsoft Sans Serif", 8F, FontStyle.Regular, GraphicsUnit.Point, 204);
            area.AxisY2.MajorGrid.Enabled = false;
            area.AxisY2.ScrollBar.Enabled = false;
            area.BorderDashStyle = ChartDashStyle.Solid;
            area.CursorX.IsUserEnabled = true;
            area.CursorX.IsUserSelectionEnabled = true;
            area.Name = indicator.AreaName;
            area.Position.Auto = false;

            var areaParams = indicator.AreaParams;
            // Fixed bounds apply only when both minimum and maximum are given, which matches the
            // skip test in ChangeYAxisScale.
            if (areaParams.ContainsKey("AxisY_Minimum") && areaParams.ContainsKey("AxisY_Maximum"))
            {
                double min = Convert.ToDouble(areaParams["AxisY_Minimum"]);
                double max = Convert.ToDouble(areaParams["AxisY_Maximum"]);
                area.AxisY.Minimum = area.AxisY2.Minimum = min;
                area.AxisY.Maximum = area.AxisY2.Maximum = max;

                // полосы: нижняя от минимума до второго уровня, верхняя от первого уровня до максимума
                var lines = areaParams.ContainsKey("StripLine") ? areaParams["StripLine"].Split(';') : new string[0];
                // lines[0] is the upper level and lines[1] the lower one. With min 0, max 100 and
                // "70;30", the bands cover 0–30 and 70–100. Fewer than two values add no bands.
                if (lines.Length >= 2)
                {
                    // Adds |min| to the lower level. For min −100 and lower level −80, the width
                    // is 100 + (−80) = 20 from offset −100, giving a band from −100 to −80.
                    // Negative widths become 0.
                    double lowerWidth = Math.Abs(min) + Convert.ToDouble(lines[1]);
                    area.AxisY.StripLines.Add(new StripLine
                    {
                        Interval = 0,
                        StripWidth = lowerWidth > 0 ? lowerWidth : 0,
                        IntervalOffset = min < 0 ? min : 0,
                        BackColor = Color.FromArgb(64, 165, 191, 228),
                        BorderColor = Color.Teal
                    });

                    double upperWidth = Math.Abs(max) - Convert.ToDouble(lines[0]);
                    area.AxisY.StripLines.Add(new StripLine
                    {
                        Interval = 0,
                        StripWidth = upperWidth > 0 ? upperWidth : 0,
                        IntervalOffset = Convert.ToDouble(lines[0]),
                        BackColor = Color.FromArgb(64, 165, 191, 228),
                        BorderColor = Color.Teal
                    });
                }
            }
            // Stored even without fixed bounds; ChangeYAxisScale reads it back as a dictionary.
            area.Tag = areaParams;

            chart1.ChartAreas.Add(area);

            // The title is docked to the new area and named after the indicator's id, so each
            // indicator area has its own title.
            chart1.Titles.Add(new Title
            {
                Alignment = ContentAlignment.TopLeft,
                BackColor = Color.Transparent,
                Font = new Font("Microsoft Sans Serif", 8F, FontStyle.Regular, GraphicsUnit.Point, 204),
                DockedToChartArea = area.Name,
                Name = string.Format("Indicator_ChartArea_{0}_Title", indicator.id),
                Text = indicator.ToString()
            });

            SetChartColorTheme();
        }

        #endregion

        #region График сделок: мышь

        private void chart1_AxisViewChanging(object sender, ViewEventArgs e)
        {
            // Only size changes of the main X axis are recorded; plain scrolling leaves AreaSize
            // as it was.
            if (e.Axis == chart1.ChartAreas["ChartArea1"].AxisX && e.NewSize != e.Axis.ScaleView.Size)
                TLSettings.AreaSize = e.NewSize;
        }

        private void chart1_AxisViewChanged(object sender, ViewEventArgs e)
        {
            // Any change of the main X view, by zoom or by scroll, refits Y and may switch series
            // between bars and lines.
            if (e.ChartArea.Name == "ChartArea1" && e.Axis.AxisName == AxisName.X)
            {
                ChangeYAxisScale();
                ChangeChartType();
            }
        }

        /// <summary>
        /// Колесо прокручивает видимый интервал примерно на 10% за щелчок
        /// </summary>
        private void chart1_MouseWheel(object sender, MouseEventArgs e)
        {
            Axis xAxis = chart1.ChartAreas["ChartArea1"].AxisX;

            // With a view of 250 bars, step is 3. A wheel notch of 120 gives 120 / 100 = 1 in
            // integer math, so the view moves by 30 bars.
            double step = Math.Ceiling(xAxis.ScaleView.Size / 100);
            double moveBy = Math.Ceiling(Math.Abs(e.Delta) / 100 * step * 10);

            // A positive delta moves toward the end of the axis, capped so the view does not pass
            // Maximum. A negative delta moves back, but not below Minimum.
            if (e.Delta > 0)
                xAxis.ScaleView.Position = Math.Min(xAxis.ScaleView.Position + moveBy, xAxis.Maximum - xAxis.ScaleView.Size);
            else if (e.Delta < 0)
                xAxis.ScaleView.Position = Math.Max(xAxis.ScaleView.Position - moveBy, xAxis.Minimum);
            else
                return;

            // Only Y is refit here, because scrolling keeps the view size.
            ChangeYAxisScale();
        }

        private void chart1_MouseDown(object sender, MouseEventArgs e)
        {
            HitTestResult result = chart1.HitTest(e.X, e.Y);
            // место нажатия нужно MouseMove для масштабирования перетаскиванием оси
            Chart1ClickResult = result;
            Chart1ClickPosition = e.Location;

            // Only a right click that misses data points goes on; other presses just store the
            // hit.
            if (e.Button != MouseButtons.Right || result.ChartElementType == ChartElementType.DataPoint)
                return;

            // The menu appears only over the plotting area, grid lines, strip lines or
            // annotations, and its check marks are first synced to the current settings.
            if (result.ChartElementType == ChartElementType.PlottingArea || result.ChartElementType == ChartElementType.Gridlines ||
                result.ChartElementType == ChartElementType.StripLines || result.ChartElementType == ChartElementType.Annotation)
            {
                THCM_PT_Bars_ToolStripMenuItem.Checked = TLSettings.GraphTypeValue == 0;
                THCM_PT_JCandles_ToolStripMenuItem.Checked = TLSettings.GraphTypeValue == 1;
                THCM_PT_Line_ToolStripMenuItem.Checked = TLSettings.GraphTypeValue == 2;

                THCM_ShowVolume_ToolStripMenuItem.Checked = TLSettings.ShowVolume;
                THCM_ShowTrades_ToolStripMenuItem.Checked = TLSettings.ShowPosSize;

                THistoryGraphContextMenu.Show(chart1, new Point(e.X, e.Y));
            }
        }

        private void chart1_MouseUp(object sender, MouseEventArgs e)
        {
            // Releasing any button ends dragging: the cursor is restored and the stored press is
            // cleared.
            chart1.Cursor = Cursors.Default;
            Chart1ClickResult = null;
            Chart1ClickPosition = Point.Empty;
        }

        /// <summary>
        /// Колесо мыши доходит до графика только в фокусе; фокус берется, если форма активна
        /// </summary>
        private void chart1_MouseEnter(object sender, EventArgs e)
        {
            if (this.ContainsFocus)
                chart1.Focus();
        }

        private void chart1_MouseLeave(object sender, EventArgs e)
        {
            // Focus goes back to the chart's parent, so wheel events stop reaching the chart.
            if (this.ContainsFocus)
                chart1.Parent.Focus();
        }

        private void CrossHair_toolStripButton_Click(object sender, EventArgs e)
        {
            // The crosshair flag lives in the button's Checked state; Invalidate redraws the chart
            // so the change shows.
            CrossHair_toolStripButton.Checked = !CrossHair_toolStripButton.Checked;
            chart1.Invalidate();
        }

        #endregion
    }
}
