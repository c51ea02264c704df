/*
 * Fills and scales the trading log's charts. A histogram chart gets Y auto-scaling, wheel
 * scrolling, focus handling and a context menu that writes the selected indices into HLSettings. A
 * price chart, chart1, is driven by TLSettings change notifications. Those notifications recolour
 * it, resize its areas or reload data, either through a BackgroundWorker (timeframe change) or
 * through UpdateChartData and QuotesHistory.GetHistoryAsync (security or interval change). Both
 * load paths end in DrawChartGraph, which rebuilds the series on the UI thread and then rescales
 * and redraws indicators and trades.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;

using System.Windows.Forms.DataVisualization.Charting;

using IxriLia.Components;
using IxriLia.Components.Charting;
using IxriLia.Dialogs.Helpers;
using HistoryProviders;

namespace IxriLia.Dialogs
{
    /// <summary>Торговый журнал</summary>
    public partial class TradingLogForm : Form
    {
        /// <summary>
        /// Fits both Y axes of the first histogram area to the non-empty points in the current X
        /// view, across every series in that area. Each series gives its count, minimum and
        /// maximum. Series with no visible points are skipped, and if none remain both extremes
        /// fall back to 0.
        /// </summary>
        private void Change_HC_YAxisScale()
        {
            var chartArea = HistogramChart.ChartAreas[0];
            int offset = (int)chartArea.AxisX.ScaleView.ViewMinimum;
            int count = (int)chartArea.AxisX.ScaleView.ViewMaximum - offset;

            // Skip/Take use the view bounds truncated to int as point indices, so the view is
            // assumed to start at index 0 with one point per X unit.
            var arr = HistogramChart.Series.Where(s => s.ChartArea == chartArea.Name)
                .Select(a => a.Points.Skip(offset).Take(count).Where((p, i) => !p.IsEmpty))
                .Select(a => new
                {
                    count = a.Count(),
                    min = a.Select(y => y.YValues.Min()).DefaultIfEmpty().Min(),
                    max = a.Select(y => y.YValues.Max()).DefaultIfEmpty().Max()
                }).ToArray();

            if (arr != null)
            {
                double yMax = arr.Where(a => a.count > 0).Select(a => a.max).DefaultIfEmpty().Max();
                double yMin = arr.Where(a => a.count > 0).Select(a => a.min).DefaultIfEmpty().Min();

                double precision = 0.000001d;
                // Rescales only when yMax is above yMin and their absolute values differ by at
                // least 1e-6; otherwise the Y view is left as it was.
                if (!(Math.Abs(Math.Abs(yMax) - Math.Abs(yMin)) < (precision)) && (yMax > yMin))
                {
                    // Works out a rounding step one decade below the range and a 4% margin.
                    // Example: yMin=100, yMax=150 gives range 50, y=1 and ys=1, so m=2. That gives
                    // minValue=floor(98)=98 and maxValue=ceil(150-98+4)=56, so the view spans 98
                    // to 154.
                    double y = Math.Floor(Math.Log10(yMax - yMin));
                    double ys = Math.Pow(10d, y - 1d);

                    double m = ((yMax - yMin) / 100d) * 4d;

                    double minValue = Math.Floor((yMin - m) / ys) * ys;
                    double maxValue = Math.Ceiling((yMax - minValue + m * 2d) / ys) * ys;

                    // Both primary and secondary Y axes get the same view so that series on either
                    // axis line up.
                    chartArea.AxisY.ScaleView.Position = minValue;
                    chartArea.AxisY2.ScaleView.Position = minValue;

                    chartArea.AxisY.ScaleView.Size = maxValue;
                    chartArea.AxisY2.ScaleView.Size = maxValue;
                }
            }
        }

        /// <summary>
        /// Shows col_num columns. Size is col_num-0.5, capped at the axis maximum, and the view is
        /// anchored at the right end (end=true) or at 0. Example: col_num=20 and Maximum=50 give
        /// Size 19.5 and Position 30.5.
        /// </summary>
        private void HistogramChartSetPosition(int col_num, bool end = true)
        {
            var chartArea = HistogramChart.ChartAreas[0];

            double newSize = col_num - .5d;
            bool changedLength = false;

            if (double.IsNaN(newSize))
                newSize = chartArea.AxisX.Maximum;

            if (newSize > chartArea.AxisX.Maximum)
                newSize = chartArea.AxisX.Maximum;

            if (chartArea.AxisX.ScaleView.Size != newSize)
                changedLength = true;

            chartArea.AxisX.ScaleView.Size = newSize;

            double pos = end ? chartArea.AxisX.Maximum - chartArea.AxisX.ScaleView.Size : 0;

            // The Y rescan runs only when the position or the size actually changed.
            if ((chartArea.AxisX.ScaleView.Position != pos) || changedLength)
            {
                chartArea.AxisX.ScaleView.Position = pos;

                Change_HC_YAxisScale();
            }
        }

        /// <summary>
        /// Recomputes the Y range after the user scrolls or zooms X in the first chart area; Y-axis
        /// events and other areas are ignored.
        /// </summary>
        private void HistogramChart_AxisViewChanged(object sender, ViewEventArgs e)
        {
            if ((e.Axis.AxisName == AxisName.X) && (HistogramChart.ChartAreas.IndexOf(e.ChartArea) == 0))
            {
                Change_HC_YAxisScale();
            }
        }

        /// <summary>
        /// Moves focus to the chart, but only while the form already has focus, so that the chart
        /// receives wheel events. Leaving hands focus back to the parent.
        /// </summary>
        private void HistogramChart_MouseEnter(object sender, EventArgs e)
        {
            if (this.ContainsFocus)
            {
                HistogramChart.Focus();
            }
        }

        private void HistogramChart_MouseLeave(object sender, EventArgs e)
        {
            if (this.ContainsFocus)
            {
                HistogramChart.Parent.Focus();
            }
        }

        /// <summary>
        /// Scrolls the X view without changing its size: positive Delta moves right, negative moves
        /// left.
        /// </summary>
        private void HistogramChart_MouseWheel(object sender, MouseEventArgs e)
        {
            var chart = sender as Chart;
            var axisX = chart.ChartAreas[0].AxisX;
            chart.HitTest(e.X, e.Y);

            // The step grows with the view size and the wheel delta. Abs(e.Delta)/100 is integer
            // division, so a notch of 120 counts as 1. Example: Size 50 gives deltaPerc 1, so
            // delta=ceil(1*1*4)=4 units.
            var deltaPerc = Math.Ceiling((axisX.ScaleView.Size) / 100);
            var delta = Math.Ceiling((Math.Abs(e.Delta) / 100) * (deltaPerc) * 4d);

            if (e.Delta > 0)
            {
                // Clamps so the view never runs past Maximum; near the end it snaps to
                // Maximum-Size instead of moving the full step.
                if ((axisX.ScaleView.Position + axisX.ScaleView.Size + (delta)) > axisX.Maximum)
                    axisX.ScaleView.Position = axisX.Maximum - axisX.ScaleView.Size;
                else
                    axisX.ScaleView.Position += delta;

                Change_HC_YAxisScale();
            }

            if (e.Delta < 0)
            {
                // Clamps the left edge at Minimum.
                if ((axisX.ScaleView.Position - delta) < axisX.Minimum)
                    axisX.ScaleView.Position = axisX.Minimum;
                else
                    axisX.ScaleView.Position -= delta;

                Change_HC_YAxisScale();
            }
        }

        /// <summary>Заполняет меню параметров гистограммы</summary>
        private void FillHistogramContextMenu()
        {
            // Each item's Tag holds its list index, which the click handlers write back as the
            // selected index. IndexOf returns the first match, so duplicate captions share the
            // first one's index and check state.
            foreach (string s in HLSettings.GraphTypeList)
            {
                ToolStripMenuItem HC_GraphType_toolStripMenuItem = new ToolStripMenuItem(s, null, HC_ChangeGraphType_Click);
                HC_GraphType_toolStripMenuItem.Tag = HLSettings.GraphTypeList.IndexOf(s);
                HC_GraphType_toolStripMenuItem.Checked = HLSettings.GraphTypeList.IndexOf(s) == HLSettings.GraphTypeSelectedIndex;
                HC_GraphTypeToolStripMenuItem.DropDownItems.Add(HC_GraphType_toolStripMenuItem);
            }

            foreach (string s in HLSettings.PeriodsList)
            {
                ToolStripMenuItem HC_Period_toolStripMenuItem = new ToolStripMenuItem(s, null, HC_ChangePeriod_Click);
                HC_Period_toolStripMenuItem.Tag = HLSettings.PeriodsList.IndexOf(s);
                HC_Period_toolStripMenuItem.Checked = HLSettings.PeriodsList.IndexOf(s) == HLSettings.PeriodsSelectedIndex;
                HC_PeriodsToolStripMenuItem.DropDownItems.Add(HC_Period_toolStripMenuItem);
            }

            foreach (string s in HLSettings.BarLabelsList)
            {
                ToolStripMenuItem HC_Label_toolStripMenuItem = new ToolStripMenuItem(s, null, HC_ChangeBarLabel_Click);
                HC_Label_toolStripMenuItem.Tag = HLSettings.BarLabelsList.IndexOf(s);
                HC_Label_toolStripMenuItem.Checked = HLSettings.BarLabelsList.IndexOf(s) == HLSettings.BarLabelsSelectedIndex;
                HC_LabelsToolStripMenuItem.DropDownItems.Add(HC_Label_toolStripMenuItem);
            }
        }

        /// <summary>Изменяет тип гистограммы</summary>
        private void HC_ChangeGraphType_Click(object sender, EventArgs e)
        {
            // Only items whose Tag is an int change the setting; the handler does not update the
            // menu check marks itself.
            ToolStripMenuItem item = sender as ToolStripMenuItem;

            if (item.Tag is int)
            {
                HLSettings.GraphTypeSelectedIndex = (int)item.Tag;
            }
        }


        /// <summary>Изменяет период данных гистограммы</summary>
        private void HC_ChangePeriod_Click(object sender, EventArgs e)
        {
            ToolStripMenuItem item = sender as ToolStripMenuItem;

            if (item.Tag is int)
            {
                HLSettings.PeriodsSelectedIndex = (int)item.Tag;
            }
        }

        /// <summary>Изменяет подписи столбцов гистограммы</summary>
        private void HC_ChangeBarLabel_Click(object sender, EventArgs e)
        {
            ToolStripMenuItem item = sender as ToolStripMenuItem;

            if (item.Tag is int)
            {
                HLSettings.BarLabelsSelectedIndex = (int)item.Tag;
            }
        }

        private void HC_SaveImage_toolStripMenuItem_Click(object sender, EventArgs e)
        {
            ChartExtension.ExtensionSaveImage(HistogramChart);
        }

        private void HC_ZoomIn_ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Zoom in, zoom out and "all" pass 10, -10 and 100 to Change_HC_XAxisScale; reset goes
            // through HistogramChart_ResetScale instead.
            Change_HC_XAxisScale(10);
        }

        private void HC_ZoomOut_ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Change_HC_XAxisScale(-10);
        }

        private void HC_ZoomAll_ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Change_HC_XAxisScale(100);
        }

        private void HC_ZoomReset_ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            HistogramChart_ResetScale();
        }

        private void HC_CopyToClipboard_toolStripMenuItem_Click(object sender, EventArgs e)
        {
            ChartExtension.ExtensionCopyToClipboard(HistogramChart);
        }

        private void HC_PrintPreview_ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ChartExtension.ExtensionPrintPreview(HistogramChart);
        }

        private void HC_Print_ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ChartExtension.ExtensionPrint(HistogramChart);
        }

        private void TLSettings_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Dispatches by changed property name; names not listed here are ignored.
            switch (e.PropertyName)
            {
                case "ShowVolume":
                    // Hiding or showing an area changes the space the other areas need, so the
                    // layout is recalculated afterwards.
                    chart1.ChartAreas["ChartArea2"].Visible = TLSettings.ShowVolume;
                    RecalculateAreasSize();
                    break;
                case "ShowPosSize":
                    chart1.ChartAreas["ChartArea3"].Visible = TLSettings.ShowPosSize;
                    RecalculateAreasSize();
                    break;
                case "YAxis":
                    RecalculateAreasSize();
                    break;
                case "TimeframeValue":
                    // A timeframe change that arrives while the worker is still busy is dropped
                    // rather than queued.
                    if (!ChangeTimeframeBackgroundWorker.IsBusy)
                    {
                        ShowChartLoadingPanel(false);
                        ChangeTimeframeBackgroundWorker.RunWorkerAsync();
                    }
                    break;
                case "GraphTypeValue":
                case "LineThreshold":
                    ChangeChartType();
                    break;
                // A new security or interval type reloads through UpdateChartData, which
                // recomputes the date range; a timeframe change reuses the stored range.
                case "SecCode":
                case "EndIntervalType":
                    UpdateChartData();
                    break;
                case "BackColor":
                case "BackSecondaryColor":
                case "BackColorArea":
                case "BorderColor":
                case "TextColor":
                case "GridColor":
                case "PriceColor":
                case "PriceUpColor":
                case "PriceDownColor":
                case "VolumeColor":
                case "LongPositionColor":
                case "ShortPositionColor":
                    SetChartColorTheme();
                    break;
            }
        }

        /// <summary>
        /// Copies every colour from TLSettings onto the price chart, its series, each area's axes
        /// and scrollbars, and its titles; it also recolours the loading label.
        /// </summary>
        private void SetChartColorTheme()
        {
            chart1.BackColor = TLSettings.BackColor;
            chart1.BackSecondaryColor = TLSettings.BackSecondaryColor;
            LoadingLabel.ForeColor = TLSettings.TextColor;

            chart1.Series["Price"].Color = TLSettings.PriceColor;
            chart1.Series["Price"].BorderColor = TLSettings.PriceColor;
            // Candle up and down colours are custom properties, so they are stored as ARGB
            // integers written as strings.
            chart1.Series["Price"].SetCustomProperty("PriceUpColor", TLSettings.PriceUpColor.ToArgb().ToString());
            chart1.Series["Price"].SetCustomProperty("PriceDownColor", TLSettings.PriceDownColor.ToArgb().ToString());
            chart1.Series["Volume"].Color = TLSettings.VolumeColor;
            chart1.Series["Position_long"].Color = TLSettings.LongPositionColor;
            chart1.Series["Position_short"].Color = TLSettings.ShortPositionColor;

            foreach (ChartArea area in chart1.ChartAreas)
            {
                area.BackColor = TLSettings.BackColorArea;
                area.BorderColor = TLSettings.BorderColor;

                foreach (Axis axis in area.Axes)
                {
                    axis.ScrollBar.BackColor = TLSettings.GridColor;
                    axis.ScrollBar.ButtonColor = TLSettings.BackSecondaryColor;
                    axis.ScrollBar.LineColor = TLSettings.BorderColor;
                    axis.LabelStyle.ForeColor = TLSettings.TextColor;
                    axis.LineColor = TLSettings.BorderColor;
                    axis.MajorTickMark.LineColor = TLSettings.BorderColor;
                    axis.MinorTickMark.LineColor = TLSettings.BorderColor;
                    axis.MajorGrid.LineColor = TLSettings.GridColor;
                    axis.MinorGrid.LineColor = TLSettings.GridColor;
                }
            }

            foreach (Title title in chart1.Titles)
            {
                // If the area background and the text colour are within 50 on each RGB channel,
                // the title would be hard to read, so a blend of the two back colours is used
                // instead. Example: area (30,30,30) and text (60,60,60) differ by 30 per channel,
                // so the title gets the blend.
                if (Math.Abs(TLSettings.BackColorArea.R - TLSettings.TextColor.R) < 50 &&
                    Math.Abs(TLSettings.BackColorArea.G - TLSettings.TextColor.G) < 50 &&
                    Math.Abs(TLSettings.BackColorArea.B - TLSettings.TextColor.B) < 50)
                    title.ForeColor = FormHelper.BlendColors(TLSettings.BackColor, TLSettings.BackSecondaryColor, 0.2);
                else
                    title.ForeColor = TLSettings.TextColor;
            }
        }

        /// <summary>
        /// Runs on the worker thread and only reads from the database; the frames travel to
        /// RunWorkerCompleted through e.Result.
        /// </summary>
        private void ChangeTimeframeBackgroundWorker_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            List<IHistoryRow> frames = QuotesHistory.GetFramesFromDB(TLSettings.SecCode, TLSettings.Start, TLSettings.End, TLSettings.Timeframe, TLSettings.FramesLimit);

            e.Result = frames;
        }

        private void ChangeTimeframeBackgroundWorker_RunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
        {
            // On error this handler only hides the loading panel. On success DrawChartGraph draws
            // the frames and hides the panel itself.
            if (e.Error != null)
                HideChartLoadingPanel();
            else if (!e.Cancelled)
                if (e.Result is List<IHistoryRow>)
                {
                    List<IHistoryRow> frames = e.Result as List<IHistoryRow>;

                    DrawChartGraph(frames, TLSettings.SecCode);
                }
        }

        /// <summary>Загружает данные для графика</summary>
        private void UpdateChartData()
        {
            // The timeframe is captured before SetInterval runs, while the history request uses
            // the Start and End read back from settings afterwards.
            TimeFrame timeframe = TLSettings.Timeframe;

            var si = TLSettings.SecuritiesList.FirstOrDefault(a => a.SecCode == TLSettings.SecCode);

            // If the selected SecCode is not in SecuritiesList, nothing is loaded and no loading
            // panel is shown.
            if (si != null)
            {
                DateTime start = TLSettings.Start;
                DateTime end = TLSettings.End;

                // Filter bounds override the stored interval; any missing bound is then derived
                // from the Trades table.
                if (TFilter.Start)
                    start = TFilter.StartDT;
                if (TFilter.End)
                    end = TFilter.EndDT;

                if (!TFilter.Start || !TFilter.End)
                {
                    List<string> arr = new List<string>();
                    // Single quotes in the code are doubled so the SQL string literal stays
                    // intact. Dates use the sortable "s" format, which is the same format
                    // ParseExact expects below.
                    arr.Add(string.Format("seccode = '{0}'", (si.SecCode ?? "").Replace("'", "''")));

                    if (TFilter.Start) arr.Add(string.Format("datetime(date_time) >= datetime('{0}')", TFilter.StartDT.ToString("s")));
                    if (TFilter.End) arr.Add(string.Format("datetime(date_time) <= datetime('{0}')", TFilter.EndDT.ToString("s")));

                    string where = arr.Count > 0 ? " WHERE " + string.Join(" AND ", arr) : "";

                    string command = string.Format("SELECT min(date_time) AS min, max(date_time) AS max FROM Trades {0} ", where);

                    var dt = SQLiteDB.db.GetDataTable(command);

                    if (dt.Rows.Count == 1)
                    {
                        if (!TFilter.Start)
                        {
                            var o = dt.Rows[0]["min"];
                            // With no trades the start defaults to 30 days before the server date;
                            // any found start is truncated to midnight.
                            var dt_o = (o == DBNull.Value) ? Connector.ConnectorHelper.Connector.ServerDateTime.Date.AddDays(-30) : DateTime.ParseExact((string)o, "s", System.Globalization.CultureInfo.InvariantCulture);

                            start = dt_o.Date;
                        }

                        if (!TFilter.End)
                        {
                            var o = dt.Rows[0]["max"];
                            var dt_o = (o != DBNull.Value) ? DateTime.ParseExact((string)o, "s", System.Globalization.CultureInfo.InvariantCulture) : Connector.ConnectorHelper.Connector.ServerDateTime;

                            // With a non-zero EndIntervalType the range ends at midnight after the
                            // last trade, or after the current server time if there are none.
                            // Otherwise it ends at midnight after the server date, e.g. a last
                            // trade at 15:20 still yields the end of that day.
                            end = (TLSettings.EndIntervalType != 0) ? dt_o.Date.AddDays(1) : Connector.ConnectorHelper.Connector.ServerDateTime.Date.AddDays(1);
                        }
                    }
                }

                //Записать интервал в настройки
                TLSettings.SetInterval(start, end);

                //Получить историю котировок
                QuotesHistory.GetHistoryAsync(si.ClassCode, si.SecCode, TLSettings.Start, TLSettings.End, timeframe, TLSettings.FramesLimit);

                //Отобразить уведомление о процессе загрузки
                ShowChartLoadingPanel(true);
            }
        }

        /// <summary>
        /// Results for any security other than the one currently selected are ignored, so a late
        /// reply cannot overwrite the chart.
        /// </summary>
        private void QuotesHistory_HistoryLoaded(object sender, QuotesHistory.GetHistoryEventArgs e)
        {
            if (e.SecCode == TLSettings.SecCode)
                DrawChartGraph(e.Frames, e.SecCode);
        }

        /// <summary>Отображает результат на графике</summary>
        private void DrawChartGraph(List<IHistoryRow> Frames, string SecCode)
        {
            // Invoke runs the rebuild on the UI thread, since callers include the history callback
            // and worker completion.
            Invoke(new Action(() =>
            {
                chart1.SuspendLayout();

                // Matches per-trade and indicator series created elsewhere, such as "Buy_12...",
                // so they can be removed before trades and indicators are redrawn. Names are
                // collected first because the collection cannot be changed while it is enumerated.
                Regex rgx = new Regex(@"^(Buy|Sell|IND)_(\d+)(.*)$");
                string[] remove_series = chart1.Series.Where(a => rgx.IsMatch(a.Name)).Select(a => a.Name).ToArray();

                foreach (Series s in chart1.Series)
                {
                    s.Points.SuspendUpdates();

                    // Every series, fixed ones included, is emptied point by point from the end
                    // inside SuspendUpdates.
                    while (s.Points.Count > 0)
                        s.Points.RemoveAt(s.Points.Count - 1);

                    s.Points.ResumeUpdates();
                    s.Points.Clear();
                }

                chart1.Series.SuspendUpdates();
                foreach (string n in remove_series)
                {
                    Series s = chart1.Series[n];
                    chart1.Series.RemoveAt(chart1.Series.IndexOf(n));
                    s.Dispose();
                }
                chart1.Series.ResumeUpdates();

                // With no frames the chart stays empty, but the axes, indicators, trades and
                // layout below are still refreshed.
                if (Frames.Count > 0)
                {
                    chart1.Series["Price"].AxisLabel = string.Format("#VALX{{{0}}}\n#VALX{{{1}}}",
                        System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat.LongTimePattern,
                        System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat.ShortDatePattern
                        );

                    if ((chart1.Series["Price"].Points.Count == 0) && (Frames.Count > 0))
                    {
                        //Получить максимальную точность из текущего набора фреймов
                        int max_price_precision = new decimal[] { Frames[0].OPEN, Frames[0].CLOSE, Frames[0].HIGH, Frames[0].LOW }
                            .Select(a => BitConverter.GetBytes(decimal.GetBits(a)[3])[2]).Max();

                        chart1.ChartAreas["ChartArea1"].AxisY.LabelStyle.Format = string.Format("F{0}", max_price_precision);
                        chart1.ChartAreas["ChartArea1"].AxisY2.LabelStyle.Format = string.Format("F{0}", max_price_precision);
                    }

                    for (int i = 0; i < Frames.Count; i++)
                    {
                        // Y values are stored as high, low, open, close, so Y, Y2 and Y4 below
                        // refer to high, low and close.
                        chart1.Series["Price"].Points.AddXY(Frames[i].OPEN_TIME, new object[] { Frames[i].HIGH, Frames[i].LOW, Frames[i].OPEN, Frames[i].CLOSE });
                        chart1.Series["Volume"].Points.AddXY(Frames[i].OPEN_TIME, Frames[i].VOLUME);
                    }

                    SeriesChartType price_type = chart1.Series["Price"].ChartType;

                    // The typical price (H+L+C)/3 and median price (H+L)/2 series are computed
                    // while Price is a candlestick, and the user's chart type is restored
                    // immediately after.
                    chart1.Series["Price"].ChartType = SeriesChartType.Candlestick;
                    chart1.Series["Price_Typical"].Points.Clear();
                    chart1.DataManipulator.FinancialFormula(FinancialFormula.TypicalPrice, "Price:Y,Price:Y2,Price:Y4", "Price_Typical");
                    chart1.Series["Price_Median"].Points.Clear();
                    chart1.DataManipulator.FinancialFormula(FinancialFormula.MedianPrice, "Price:Y,Price:Y2", "Price_Median");

                    chart1.Series["Price"].ChartType = price_type;

                    ChangeChartType();
                }
                chart1.ResumeLayout();

                chart1.ChartAreas["ChartArea1"].RecalculateAxesScale();
                chart1.ChartAreas["ChartArea2"].RecalculateAxesScale();
                // The X view always shows at least 60 units even when AreaSize is smaller.
                ChangeXAxisScale((TLSettings.AreaSize) > 60d ? TLSettings.AreaSize : 60d, true);
                ReDrawIndicators();
                ReDrawTrades();
                RecalculateAreasSize();

                chart1.Invalidate();

                HideChartLoadingPanel();
            }));
        }
    }
}
