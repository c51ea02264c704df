/*
 * Draws the trading-history histogram and zooms its X axis. DrawHistoryInformation clears the
 * chart and, depending on HLSettings, keeps daily records as they are or rolls them up into month
 * or year totals. It then fills a positive series and a negative series with one point per record,
 * mirrors those points into two label series, and builds up to three rows of X-axis custom labels:
 * per point, month and year. It finishes through HistogramChart_ResetScale. Change_HC_XAxisScale
 * resizes the visible X range by a percentage around its current center and refreshes the Y scale
 * only when the view actually changes.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;

namespace IxriLia.Dialogs
{
    public partial class TradingLogForm : Form
    {
        #region Методы только для отрисовки на графике суммарных параметров торговли за периоды (день, месяц, год)
        /// <summary>
        /// Rebuilds the whole histogram from HistoryInfo, and a null argument leaves the chart
        /// untouched. Period, graph type and label kind are read from HLSettings once at the start,
        /// so a later change to HLSettings shows only on the next call.
        /// </summary>
        private void DrawHistoryInformation(IEnumerable<HistoryInformation> HistoryInfo)
        {
            if (HistoryInfo == null)
                return;
            HistoryTimeFrame HistoryPeriod = HLSettings.Period;
            HistoryGraphType HGraphType = HLSettings.GraphType;
            HistoryLabels HLabelsParam = HLSettings.Labels;

            // Layout stays suspended for the whole rebuild and resumes at the end. Custom labels
            // and the points of every series are emptied first so nothing from the previous
            // drawing survives.
            HistogramChart.SuspendLayout();
            HistogramChart.ChartAreas[0].AxisX.CustomLabels.Clear();

            // Each series is emptied from its last point backwards while updates are suspended,
            // and then Clear is called on the now empty collection.
            foreach (Series S in HistogramChart.Series)
            {
                S.Points.SuspendUpdates();
                while (S.Points.Count > 0) S.Points.RemoveAt(S.Points.Count - 1);
                S.Points.ResumeUpdates();
                S.Points.Clear();
            }
            // Profit and Loss hold the bars, while Profit_Labels and Loss_Labels get copies of the
            // same values and carry only the text. In each graph-type branch all four get one
            // point per record, so their indices stay aligned.
            DataPointCollection Points_Profit = HistogramChart.Series["Profit"].Points;
            DataPointCollection Points_Loss = HistogramChart.Series["Loss"].Points;
            DataPointCollection Points_ProfitLabels = HistogramChart.Series["Profit_Labels"].Points;
            DataPointCollection Points_LossLabels = HistogramChart.Series["Loss_Labels"].Points;

            #region Определение параметров группировки исторических данных в зависимости от выбранного периода
            IEnumerable<HistoryInformation> HInfo = null;
            string HistInfoDateFormat = string.Empty;
            switch (HistoryPeriod)
            {
                // Days are drawn in the order given, without sorting or grouping.
                case HistoryTimeFrame.Day:
                    HInfo = HistoryInfo;
                    HistInfoDateFormat = "dd";
                    break;
                case HistoryTimeFrame.Month:
                    // Month totals sum counts, commissions, volume, profit and yield. AvProfit and
                    // AvLoss are a plain mean of the daily averages, not weighted by trade count,
                    // and MaxProfit and MinProfit take the extremes. Each bar is dated the first
                    // of its month, and groups are sorted by year and then month.
                    HInfo = HistoryInfo.GroupBy(DayInfo => new { Year = DayInfo.Date.Year, Month = DayInfo.Date.Month })
                               .OrderBy(Group => Group.Key.Year)
                               .ThenBy(Group => Group.Key.Month)
                               .Select(Group => new HistoryInformation(string.Empty, string.Empty, string.Empty, new DateTime(Group.Key.Year, Group.Key.Month, 1),
                                                                        Group.Sum(x => x.Yield), Group.Sum(x => x.Profit), Group.Sum(x => x.SumCommission), Group.Sum(x => x.TSCommission), Group.Sum(x => x.ClearingCommission), Group.Sum(x => x.ExchangeCommission),
                                                                        Group.Sum(x => x.TradingSystemCommission), Group.Sum(x => x.BrokerCommission), Group.Sum(x => x.FullTrades), Group.Sum(x => x.Trades), Group.Sum(x => x.SumVolume), 
                                                                        Group.Average(x => x.AvProfit), Group.Average(x => x.AvLoss),
                                                                        Group.Sum(x => x.ProfitCount), Group.Sum(x => x.LossCount), Group.Sum(x => x.LongCount), Group.Sum(x => x.ShortCount), Group.Max(x => x.MaxProfit), Group.Min(x => x.MinProfit)));
                    HistInfoDateFormat = "MMM";
                    break;
                case HistoryTimeFrame.Year:
                    // Year totals use the same aggregation as the month totals, keyed on the year
                    // alone and dated January 1.
                    HInfo = HistoryInfo.GroupBy(DayInfo => DayInfo.Date.Year)
                              .OrderBy(Group => Group.Key)
                              .Select(Group => new HistoryInformation(string.Empty, string.Empty, string.Empty, new DateTime(Group.Key, 1, 1),
                                                                        Group.Sum(x => x.Yield), Group.Sum(x => x.Profit), Group.Sum(x => x.SumCommission), Group.Sum(x => x.TSCommission), Group.Sum(x => x.ClearingCommission), Group.Sum(x => x.ExchangeCommission),
                                                                        Group.Sum(x => x.TradingSystemCommission), Group.Sum(x => x.BrokerCommission), Group.Sum(x => x.FullTrades), Group.Sum(x => x.Trades), Group.Sum(x => x.SumVolume),
                                                                        Group.Average(x => x.AvProfit), Group.Average(x => x.AvLoss),
                                                                        Group.Sum(x => x.ProfitCount), Group.Sum(x => x.LossCount), Group.Sum(x => x.LongCount), Group.Sum(x => x.ShortCount), Group.Max(x => x.MaxProfit), Group.Min(x => x.MinProfit)));
                    HistInfoDateFormat = "yyyy";
                    break;
            }
            #endregion

            //Формируем столбец с названиями месяцев, когда выбран период для отображения ДЕНЬ
            if (HistoryPeriod == HistoryTimeFrame.Day)
            {
                // Axis row 1 gets one month label per year-month group. GroupBy keeps the order in
                // which groups first appear, so the spans match the bars only when each month's
                // days are contiguous in the input.
                var HistoryInfoMonthYear = HInfo.GroupBy(h => new { Year = h.Date.Year, Month = h.Date.Month });
                var MonthYearCounts = HistoryInfoMonthYear.Select(Group => new { Key = Group.Key, Count = Group.Count(), Month = Group.First().Date.ToString("MMM") });

                int CountSum = 0;
                foreach (var GroupedInfo in MonthYearCounts)
                {
                    int PrevCount = CountSum;
                    CountSum += GroupedInfo.Count;
                    // Spans run between half-positions. With 3 January days followed by 2 February
                    // days, January covers 0.5 to 3.5 and February covers 3.5 to 5.5, which lines
                    // up with the per-point labels centered on positions 1 to 5.
                    CustomLabel CLabel = new CustomLabel(PrevCount + 0.5, CountSum + 0.5, GroupedInfo.Month, 1, LabelMarkStyle.LineSideMark, GridTickTypes.None);
                    HistogramChart.ChartAreas[0].AxisX.CustomLabels.Add(CLabel);
                }
            }
            //Формируем столбец с годами, когда выбран период для отображения ДЕНЬ или МЕСЯЦ
            if (HistoryPeriod == HistoryTimeFrame.Day || HistoryPeriod == HistoryTimeFrame.Month)
            {
                // Axis row 2 carries years for both day bars and month bars and is built the same
                // cumulative way. For month bars, a year with all 12 months spans 12 positions.
                IEnumerable<IGrouping<int, HistoryInformation>> HistoryInfoYear = HInfo.GroupBy(h => h.Date.Year);
                var YearCounts = HistoryInfoYear.Select(Group => new { Key = Group.Key, Count = Group.Count() });

                int CountSum = 0;
                foreach (var GroupedInfo in YearCounts)
                {
                    int PrevCount = CountSum;
                    CountSum += GroupedInfo.Count;
                    CustomLabel CLabel = new CustomLabel(PrevCount + 0.5, CountSum + 0.5, GroupedInfo.Key.ToString(), 2, LabelMarkStyle.LineSideMark, GridTickTypes.None);
                    HistogramChart.ChartAreas[0].AxisX.CustomLabels.Add(CLabel);
                }
            }

            int PointCounter = 0; ;
            // Each record takes one position on the axis. Its value goes to Profit when
            // non-negative and to Loss otherwise, and the other series gets NaN so the pair stays
            // index-aligned and only one bar shows.
            foreach (var cl in HInfo)
            {
                if (HGraphType == HistoryGraphType.Profit)
                {
                    if (cl.Profit >= 0)
                    {
                        Points_Profit.AddXY(cl.Date, cl.Profit);
                        Points_Loss.AddXY(cl.Date, double.NaN);
                    }
                    else
                    {
                        Points_Profit.AddXY(cl.Date, double.NaN);
                        Points_Loss.AddXY(cl.Date, cl.Profit);
                    }
                }
                else if (HGraphType == HistoryGraphType.Yield)
                {
                    if (cl.Yield >= 0)
                    {
                        Points_Profit.AddXY(cl.Date, cl.Yield);
                        Points_Loss.AddXY(cl.Date, double.NaN);
                    }
                    else
                    {
                        Points_Profit.AddXY(cl.Date, double.NaN);
                        Points_Loss.AddXY(cl.Date, cl.Yield);
                    }
                }
                else if (HGraphType == HistoryGraphType.MaxProfitMinProfit)
                {
                    // In this mode a record can show both bars. MaxProfit 50 with MinProfit -20
                    // puts 50 in Profit and -20 in Loss, while MinProfit 5 leaves Loss at NaN, and
                    // a negative MaxProfit shows only MinProfit.
                    if (cl.MaxProfit >= 0)
                    {
                        Points_Profit.AddXY(cl.Date, cl.MaxProfit);
                        if (cl.MinProfit < 0)
                            Points_Loss.AddXY(cl.Date, cl.MinProfit);
                        else
                            Points_Loss.AddXY(cl.Date, double.NaN);
                    }
                    else
                    {
                        Points_Profit.AddXY(cl.Date, double.NaN);
                        Points_Loss.AddXY(cl.Date, cl.MinProfit);
                    }
                }

                // The text is chosen by HLSettings.Labels, and a value outside the listed cases
                // leaves it empty.
                string Label = string.Empty;
                switch (HLabelsParam)
                {
                    case HistoryLabels.Profit: Label = cl.Profit.ToString("F2"); break;
                    case HistoryLabels.Yield: Label = cl.Yield.ToString("F2"); break;
                    case HistoryLabels.FullTrades: Label = cl.FullTrades.ToString(); break;
                    case HistoryLabels.Trades: Label = cl.Trades.ToString(); break;
                    case HistoryLabels.LongShort: Label = $"{cl.LongCount}/{cl.ShortCount}"; break;
                    case HistoryLabels.ProfitLossCount: Label = $"{cl.ProfitCount}/{cl.LossCount}"; break;
                    case HistoryLabels.ProfitLossPercent: Label = cl.ProfitLossPercent; break;
                    case HistoryLabels.AvProfitAvLoss: Label = $"{cl.AvProfit.ToString("F2")}/{cl.AvLoss.ToString("F2")}"; break;
                    case HistoryLabels.MinProfitMaxProfit: Label = $"{cl.MinProfit.ToString("F2")}/{cl.MaxProfit.ToString("F2")}"; break;
                    case HistoryLabels.SumCommission: Label = cl.SumCommission.ToString("F2"); break;
                    case HistoryLabels.BrokerCommission: Label = cl.BrokerCommission.ToString("F2"); break;
                    case HistoryLabels.TSCommission: Label = cl.TSCommission.ToString("F2"); break;
                    case HistoryLabels.SumVolume: Label = cl.SumVolume.ToString("F0"); break;
                }
                // The label points copy the X and Y just added to the bar series. Text is attached
                // only when the value is strictly positive for profit or strictly negative for
                // loss, so NaN fails both tests and zero gets no text either. For example, Profit
                // 0 stores 0 in Profit_Labels and NaN in Loss_Labels, and neither is labelled.
                DataPoint PProfit = Points_Profit.Last();
                Points_ProfitLabels.AddXY(PProfit.XValue, PProfit.YValues[0]);
                DataPoint PProfitLabel = Points_ProfitLabels.Last();
                if (PProfit.YValues[0] > 0)
                    PProfitLabel.Label = Label;
                DataPoint PLoss = Points_Loss.Last();
                Points_LossLabels.AddXY(PLoss.XValue, PLoss.YValues[0]);
                DataPoint PLossLabel = Points_LossLabels.Last();
                if (PLoss.YValues[0] < 0)
                    PLossLabel.Label = Label;

                // Axis row 0 holds each bar's date in the period's format. The label spans
                // PointCounter+0.5 to PointCounter+1.5, which centers the text at PointCounter+1,
                // and GridTickTypes.All draws a tick mark and grid line for every bar.
                CustomLabel CLabel = new CustomLabel(PointCounter + 0.5, PointCounter + 1.5, cl.Date.ToString(HistInfoDateFormat), 0, LabelMarkStyle.None, GridTickTypes.All);
                HistogramChart.ChartAreas[0].AxisX.CustomLabels.Add(CLabel);

                PointCounter++;
            }
            // The axis scale is recalculated from the new points before the view is reset. Layout
            // then resumes and Invalidate forces a repaint.
            HistogramChart.ChartAreas[0].RecalculateAxesScale();
            HistogramChart_ResetScale();
            HistogramChart.ResumeLayout();
            HistogramChart.Invalidate();
        }
        /// <summary>
        /// Restores the default view by calling HistogramChartSetPosition with 28 for days and 12
        /// for months or years, always passing true. Any other period does nothing.
        /// </summary>
        private void HistogramChart_ResetScale()
        {
            switch (HLSettings.Period)
            {
                case HistoryTimeFrame.Day: HistogramChartSetPosition(28, true); break;
                case HistoryTimeFrame.Month: HistogramChartSetPosition(12, true); break;
                case HistoryTimeFrame.Year: HistogramChartSetPosition(12, true); break;
            }
        }
        /// <summary>
        /// Zooms the X view by Percent around the center of the visible range. A value of 100 shows
        /// the axis up to Maximum, and 1 to 99 shrinks the current size by that share, so size 20
        /// with Percent 25 becomes 15. Values from -1 to -99 enlarge it, so 20 with -50 becomes 30,
        /// and every other value returns without change.
        /// </summary>
        private void Change_HC_XAxisScale(int Percent)
        {
            double NewAxisXScaleSize = 0;
            ChartArea CArea = HistogramChart.ChartAreas[0];
            if (Percent == 100)
                NewAxisXScaleSize = CArea.AxisX.Maximum;
            else if (Percent > 0 && Percent < 100)
            {
                // An unset view size is NaN, so the axis Maximum is used as the base instead.
                NewAxisXScaleSize = double.IsNaN(CArea.AxisX.ScaleView.Size) ? CArea.AxisX.Maximum : CArea.AxisX.ScaleView.Size;
                NewAxisXScaleSize = NewAxisXScaleSize / 100 * (100 - Percent);
            }
            else if (Percent < 0 && Percent > -100)
            {
                NewAxisXScaleSize = double.IsNaN(CArea.AxisX.ScaleView.Size) ? CArea.AxisX.Maximum : CArea.AxisX.ScaleView.Size;
                NewAxisXScaleSize = NewAxisXScaleSize / 100 * (100 + Math.Abs(Percent));
            }
            else
                return;
            bool Axis_warning = false;


            //Запомнить текущее выделение на оси Х
            double ViewMinimum = CArea.AxisX.ScaleView.ViewMinimum;
            // The center is taken from the view before its size changes, so the zoom stays
            // anchored on the range that was visible.
            double ViewMaximim = CArea.AxisX.ScaleView.ViewMaximum;
            double CurrentPositon = ViewMinimum + (ViewMaximim - ViewMinimum) / 2;
            // The size is capped at Maximum, so zooming out never goes beyond the whole axis.
            if (double.IsNaN(NewAxisXScaleSize))
                NewAxisXScaleSize = CArea.AxisX.Maximum;

            if (NewAxisXScaleSize > CArea.AxisX.Maximum)
                NewAxisXScaleSize = CArea.AxisX.Maximum;


            // A change from a NaN size also counts as a change, because NaN compares unequal to
            // every value.
            if (CArea.AxisX.ScaleView.Size != NewAxisXScaleSize)
                Axis_warning = true;
            CArea.AxisX.ScaleView.Size = NewAxisXScaleSize;
            // The position is the start of the view, clamped to the range 0 to Maximum minus size.
            // For example, a view from 10 to 30 (center 20) zoomed to 15 starts at 12.5.
            double NewAxisXPosition = CurrentPositon - CArea.AxisX.ScaleView.Size / 2;
            if (NewAxisXPosition < 0)
                NewAxisXPosition = 0;
            else if (NewAxisXPosition + CArea.AxisX.ScaleView.Size > CArea.AxisX.Maximum)
                NewAxisXPosition = CArea.AxisX.Maximum - CArea.AxisX.ScaleView.Size;

            // The Y scale is refreshed through Change_HC_YAxisScale only when the size or the
            // start actually changed.
            if (CArea.AxisX.ScaleView.Position != NewAxisXPosition || Axis_warning)
            {
                CArea.AxisX.ScaleView.Position = NewAxisXPosition;
                Change_HC_YAxisScale();
            }
        }


        #endregion
    }
}
