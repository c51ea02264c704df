/*
 * Redraws the trade overlays and indicator series of a price chart whose "Price" series already
 * holds the bars. ReDrawTrades takes each bar's time window and fetches the trades for that span.
 * It seeds each account's running position from the database through GetPositionByTime, then fills
 * the Position_long and Position_short series and builds one Buy and one Sell marker series with a
 * volume-weighted price per bar. ReDrawIndicators rebuilds every enabled indicator and
 * ReDrawIndicator rebuilds one by id; both remove old chart objects by name pattern, run the
 * indicator's financial formulas and pad the outputs with empty points so they line up with the
 * price bars. Each redraw wraps its changes in suspended layout and suspended series updates.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using IxriLia.Components.Charting;
using static IxriLia.Components.SQLiteDB;
using IxriLia.Connector;
using StrategyInterface;
using System.Text.RegularExpressions;

namespace IxriLia.Dialogs
{
    public partial class TradingLogForm : Form
    {

        /// <summary>
        /// Bar times and heights come from the Price series, so it must be filled first; with no
        /// price points, the old markers and position points are only cleared.
        /// </summary>
        private void ReDrawTrades()
        {
            chart1.SuspendLayout();
            chart1.Series.SuspendUpdates();

            // Removes the marker series of a previous run by name pattern, which also matches the
            // Buy_1 and Sell_1 series created below; names are copied to an array first because
            // the collection changes inside the loop.
            var ser_rgx = new Regex("^(Buy|Sell)_(\\d+)$");
            foreach (string name in chart1.Series.Where(s => ser_rgx.IsMatch(s.Name)).Select(s => s.Name).ToArray())
            {
                Series serie = chart1.Series[name];
                chart1.Series.RemoveAt(chart1.Series.IndexOf(name));
                serie.Dispose();
            }

            // Position points are cleared even when nothing is redrawn, so a chart without bars or
            // trades shows no stale positions.
            chart1.Series["Position_long"].Points.Clear();
            chart1.Series["Position_short"].Points.Clear();

            if (chart1.Series["Price"].Points.Count > 0)
            {
                // Each bar becomes (open time, close time, height). The close time is the open
                // time plus the chart's timeframe (its value is the bar length in minutes), and
                // the height is high minus low, YValues[0]-YValues[1] in the order DrawChartGraph
                // adds them (high, low, open, close).
                List<(DateTime open_time, DateTime close_time, decimal bar_h)> bars = chart1.Series["Price"].Points.Select(x => (DateTime.FromOADate(x.XValue),
                                                                                                                        DateTime.FromOADate(x.XValue).AddMinutes((int)TLSettings.Timeframe),
                                                                                                                        (decimal)(x.YValues[0] - x.YValues[1]))).ToList();
                // The query window runs from the earliest bar open to the latest bar close, e.g.
                // 60-minute bars at 10:00 and 11:00 give 10:00 to 12:00.
                DateTime begin = bars.Min(x => x.open_time);
                DateTime end = bars.Max(x => x.close_time);

                List<dbTrade> trades = TFilter.GetTrades(TLSettings.SecCode, begin, end);
                
                if(trades.Count > 0)
                {
                    // Security info is looked up only for the first trade's class and code and is
                    // used only to round tooltip prices; a null result is checked where it is
                    // used.
                    ISecurityInfo sin = ConnectorHelper.Connector.getSecurityInfo(trades[0].ClassCode, trades[0].SecCode);

                    // The largest decimal count among the trades sets the tooltip price format,
                    // e.g. 2 gives "F2".
                    int decimals = trades.Max(x => x.Decimals);

                    // The grouping is materialised with ToList, so inserting into trades inside
                    // this loop does not disturb the iteration.
                    foreach (var ts in trades.GroupBy(x => new { x.Account, x.ClientCode, x.SecCode }).Select(x => new { x.Key, tl = x.ToList() }).ToList())
                    {
                        // The position held before the first bar comes from the database, so
                        // running totals start from the real opening position rather than zero.
                        int calc_position = (int)GetPositionByTime(ts.Key.Account, ts.Key.ClientCode, ts.Key.SecCode, begin);

                        if(calc_position != 0)
                        {
                            // A nonzero opening position becomes a synthetic trade at the front of
                            // the list, whose side follows the sign (e.g. -3 becomes a Sell of 3).
                            // It is dated DateTime.MinValue, which is earlier than any date
                            // FromOADate can give, so it falls outside every bar window below.
                            trades.Insert(0, new dbTrade(0L, 0L, 0L, ts.Key.Account, ts.Key.ClientCode, string.Empty, ts.Key.SecCode, 0M, 
                                                         Math.Abs(calc_position), DateTime.MinValue, calc_position > 0 ? Operation.Buy : Operation.Sell, 
                                                         0M, 0M, 0M, 0M, 0M, 0L, true, !TFilter.IsReal));
                        }

                        // Each trade of the group gets the running position after it, e.g. opening
                        // 2, then Buy 3 and Sell 4, gives 5 and then 1; the synthetic trade is not
                        // in the group list and gets no running value.
                        int position = calc_position;

                        foreach (var t in ts.tl)
                        {
                            position += (t.Operation == Operation.Buy ? 1 : -1) * t.Quantity;

                            t.Trade_Operation_Quantity = position;
                        }
                    }

                    foreach (var F in bars)
                    {
                        // Trades inside [open, close) are summed per account and client, counting
                        // only Position-type quantities; Position_long takes the largest positive
                        // sum and Position_short the most negative one, each 0 when none
                        // qualifies.
                        var t = trades.Where(x => F.open_time <= x.DateTimeMS && x.DateTimeMS < F.close_time).GroupBy(x => new { x.Account, x.ClientCode }).Select(x => x.Sum(y => y.Type == TransactionType.Position ? y.Quantity : 0));
                    
                        int position_max = (t.Count() > 0 ? (t.Max() > 0 ? t.Max() : 0) : 0);
                        int position_min = (t.Count() > 0 ? (t.Min() < 0 ? t.Min() : 0) : 0);
                    
                        // Position_1 trades add their raw quantities; DefaultIfEmpty yields 0 for
                        // a bar without them, so Max and Min do not throw and the 0 floor or
                        // ceiling is kept.
                        int position_max2 = trades.Where(x => F.open_time <= x.DateTimeMS && x.DateTimeMS < F.close_time && x.Type == TransactionType.Position_1).Select(x => x.Quantity).DefaultIfEmpty().Max();
                        position_max = Math.Max(position_max, position_max2);
                    
                        int position_min2 = trades.Where(x => F.open_time <= x.DateTimeMS && x.DateTimeMS < F.close_time && x.Type == TransactionType.Position_1).Select(x => x.Quantity).DefaultIfEmpty().Min();
                        position_min = Math.Min(position_min, position_min2);
                    
                        chart1.Series["Position_long"].Points.AddXY(F.open_time, position_max);
                        chart1.Series["Position_short"].Points.AddXY(F.open_time, position_min);
                    }

                    // The first pass builds the Buy_1 series and the second pass builds Sell_1;
                    // both names match the removal pattern at the top.
                    for (int i = 1; i <= 2; i++)
                    {
                        Operation OType = (i == 1 ? Operation.Buy : Operation.Sell);

                        Series ser = new Series(string.Format("{0}_1", OType))
                        {
                            ChartArea = "ChartArea1",
                            YValuesPerPoint = 2
                        };

                        // When the X scale view spans at most LineThreshold, trades draw as range
                        // columns; wider views use fast points.
                        if(chart1.ChartAreas["ChartArea1"].AxisX.ScaleView.Size <= TLSettings.LineThreshold)
                        {
                            ser.ChartType = SeriesChartType.RangeColumn;
                            ser.MarkerStyle = MarkerStyle.Square;
                            ser.MarkerSize = 8;
                        }
                        else
                        {
                            ser.ChartType = SeriesChartType.FastPoint;
                            ser.MarkerStyle = MarkerStyle.Circle;
                            ser.MarkerSize = 5;
                        }

                        ser.SetCustomProperty("MaxPixelPointWidth", "20");
                        // Alpha 0 makes the series body transparent, so only the markers show.
                        ser.Color = Color.FromArgb(0, TLSettings.PriceColor);
                        ser.XValueType = ChartValueType.DateTime;
                        // Indexed X values place points by position, so every bar gets a point
                        // below (a NaN one when the bar has no trades) to keep the indexes in step
                        // with the bars.
                        ser.IsXValueIndexed = true;
                        ser.IsVisibleInLegend = false;
                        // Empty NaN points draw neither a border nor a marker.
                        ser.EmptyPointStyle.BorderWidth = 0;
                        ser.EmptyPointStyle.MarkerStyle = MarkerStyle.None;
                        ser.MarkerSize = 7;
                        ser.MarkerStyle = MarkerStyle.Circle;
                        ser.MarkerColor = (OType == Operation.Buy ? Color.Green : Color.Red);
                        ser.MarkerImage = (OType == Operation.Buy ? "buy_marker_2" : "sell_marker_2");

                        foreach (var F in bars)
                        {
                            var t = trades.Where(x => x.Operation == OType && F.open_time <= x.DateTimeMS && x.DateTimeMS < F.close_time);

                            if (t.Count() > 0)
                            {
                                // The average is weighted by volume, e.g. 2 at 100 and 3 at 105
                                // give (200 + 315) / 5 = 103.
                                decimal avg_price = t.Sum(x => x.Price * x.Quantity) / t.Sum(x => x.Quantity);

                                // The two Y values run from the average price down by a quarter of
                                // the bar height, e.g. a height of 8 gives 103 and 101.
                                ser.Points.AddXY(F.open_time, avg_price, avg_price - F.bar_h / 4);

                                // The tooltip shows the side, the price floored to the step price
                                // when one is known, the total quantity and the trade count; with
                                // step 0.25 and an average of 103.1, floor(412.4) * 0.25 gives
                                // 103.00 under F2.
                                ser.Points[ser.Points.Count - 1].ToolTip = string.Format("{0} {1} ({2}) {3}", OType, (sin != null && sin.StepPrice != 0M ? Math.Floor(avg_price / sin.StepPrice) * sin.StepPrice : avg_price).ToString("F" + decimals), t.Sum(x => x.Quantity), t.Count());
                            }
                            else
                            {
                                ser.Points.AddXY(F.open_time, double.NaN);
                            }
                        }

                        // The series is added only after all its points are built, while updates
                        // are still suspended.
                        chart1.Series.Add(ser);
                    }
                }
            }

            // These resume calls pair with the suspends at the top and run on every path,
            // including the empty ones.
            chart1.Series.ResumeUpdates();
            chart1.ResumeLayout();
        }

        /// <summary>
        /// Returns the net quantity of counted trades strictly before Time for one account, client
        /// and security in the current real or emulator mode; type 0 rows add and type 1 rows
        /// subtract, so buys of 5 and 2 and a sell of 4 give 3.
        /// </summary>
        private long GetPositionByTime(string Account, string ClientCode, string SecCode, DateTime Time)
        {
            // Values are embedded in the SQL text with single quotes doubled, so a quote inside a
            // name stays inside the literal; the time uses the sortable "s" format so SQLite's
            // datetime can compare it, and emulator is 0 in real mode and 1 otherwise.
            string sql = string.Format(@"SELECT SUM(CASE WHEN type = 0 THEN quantity WHEN type = 1 THEN -quantity END) AS position
                                        FROM Trades WHERE use_calculation = 1 AND emulator = {0} AND account = '{1}' 
                                                AND clientcode = '{2}' AND seccode = '{3}' AND datetime(date_time) < datetime('{4}') 
                                        GROUP BY account, clientcode, seccode
                                        ORDER BY date_time", TFilter.IsReal ? 0 : 1,
                                        Account?.Replace("'", "''"), ClientCode?.Replace("'", "''"), SecCode?.Replace("'", "''"), Time.ToString("s"));

            object position = db.ExecuteScalar(sql);
            // When no rows match there is no result row, which is read as a flat position of 0;
            // any other result is unboxed directly to long, so the sum must come back as a 64-bit
            // integer.
            if (position == null)
                return 0L;

            return (long)position;
        }

        #region chart indicators
        /// <summary>
        /// Only indicators that are enabled and not filtered out are rebuilt; all other indicators
        /// end up with no series, area or title, because everything matching the indicator name
        /// patterns is removed first.
        /// </summary>
        private void ReDrawIndicators()
        {
            var arr_ind = TLSettings.Indicators.Where(c => c.isEnabled && !c.isFilteredOut);

            chart1.SuspendLayout();
            chart1.Series.SuspendUpdates();

            // Old indicator areas, titles and series are found by name pattern and disposed; their
            // names are copied to arrays first because the collections change inside the loops.
            var area_rgx = new Regex("^(Indicator_ChartArea)_(\\d+)$");
            foreach (string area_name in chart1.ChartAreas.Where(s => area_rgx.IsMatch(s.Name)).Select(s => s.Name).ToArray())
            {
                ChartArea area = chart1.ChartAreas[area_name];
                chart1.ChartAreas.RemoveAt(chart1.ChartAreas.IndexOf(area));
                area.Dispose();
            }
            
            var title_rgx = new Regex("^(Indicator_ChartArea)_(\\d+)_Title$");                       
            foreach (string title_name in chart1.Titles.Where(s => title_rgx.IsMatch(s.Name)).Select(s => s.Name).ToArray())
            {
                Title title = chart1.Titles[title_name];                
                chart1.Titles.RemoveAt(chart1.Titles.IndexOf(title));
                title.Dispose();
                title = null;
            }

            var ser_rgx = new Regex("^(IND)_(\\d+)_(.+)$");
            foreach (string ser_name in chart1.Series.Where(s => ser_rgx.IsMatch(s.Name)).Select(s => s.Name).ToArray())
            {
                Series ser = chart1.Series[ser_name];
                chart1.Series.RemoveAt(chart1.Series.IndexOf(ser_name));
                ser.Dispose();
            }

            // Price is switched to Candlestick while the formulas run, and its previous type is
            // restored after the loop.
            var price_chart_type = chart1.Series["Price"].ChartType;
            chart1.Series["Price"].ChartType = SeriesChartType.Candlestick;

            // Asks the data manipulator to start formula output from the first point of the input
            // series.
            chart1.DataManipulator.IsStartFromFirst = true;

            foreach (IChartIndicator indicator in arr_ind)
            {
                // An indicator that needs more periods than there are price bars is skipped
                // entirely.
                if (chart1.Series["Price"].Points.Count >= indicator.minPeriods)
                {
                    if (indicator.isSeparateArea)
                    {
                        addIndicatorChartArea(indicator);
                    }

                    List<string> y_names = new List<string>();

                    // The series names are kept so the padding step can find each output after the
                    // formulas have filled it.
                    foreach (var ser in indicator.GetSeries())
                    {
                        chart1.Series.Add(ser);
                        y_names.Add(ser.Name);
                    }

                    foreach (var f in indicator.GetFormulas())
                    {                        
                        chart1.DataManipulator.FinancialFormula(f.Formula, f.Parameters, f.InputSeries, f.OutputSeries);                        
                    }

                    foreach (string ser in y_names)
                    {
                        // An output shorter than Price gets NaN points at the missing bar times
                        // and is then sorted by X; e.g. with 100 bars and 87 outputs, 13 empty
                        // points fill the first bar times so the lines stay aligned.
                        if (chart1.Series[ser].Points.Count < chart1.Series["Price"].Points.Count)
                        {
                            foreach (double x in chart1.Series["Price"].Points.Select(y => y.XValue).Except(chart1.Series[ser].Points.Select(y => y.XValue)))
                            {
                                chart1.Series[ser].Points.AddXY(DateTime.FromOADate(x), double.NaN);
                            }

                            chart1.Series[ser].Sort(PointSortOrder.Ascending, "X");
                        }
                    }
                }
            }

            chart1.Series["Price"].ChartType = price_chart_type;

            chart1.Series.ResumeUpdates();
            chart1.ResumeLayout();
        }

        /// <summary>
        /// Rebuilds one indicator after a change to its settings. A known indicator with enough
        /// bars is redrawn with its area, title and strip lines updated; an unknown one, or one
        /// with too few bars, has its area and title removed.
        /// </summary>
        private void ReDrawIndicator(int id)
        {
            chart1.SuspendLayout();
            chart1.Series.SuspendUpdates();

            // The id is placed in the pattern, so only this indicator's series are removed.
            var ser_rgx = new Regex("^(IND)_(" + id + ")_(.+)$");
            foreach (string ser_name in chart1.Series.Where(s => ser_rgx.IsMatch(s.Name)).Select(s => s.Name).ToArray())
            {
                Series ser = chart1.Series[ser_name];
                chart1.Series.RemoveAt(chart1.Series.IndexOf(ser_name));
                ser.Dispose();
            }

            var price_chart_type = chart1.Series["Price"].ChartType;
            chart1.Series["Price"].ChartType = SeriesChartType.Candlestick;

            chart1.DataManipulator.IsStartFromFirst = true;

            // SingleOrDefault throws if two indicators share the id and returns null if none has
            // it; null leads to the removal branch.
            IChartIndicator indicator = (IChartIndicator)TLSettings.Indicators.SingleOrDefault(x => x.id == id);

            if (indicator != null && chart1.Series["Price"].Points.Count >= indicator.minPeriods)
            {
                // A new area is added only when a separate area is wanted and none with that name
                // exists yet; otherwise the existing title and strip lines are refreshed from the
                // current settings.
                if (indicator.isSeparateArea && chart1.ChartAreas.IndexOf(indicator.AreaName) == -1)
                {
                    addIndicatorChartArea(indicator);
                }
                else
                {
                    Title title = chart1.Titles.FindByName(String.Format("Indicator_ChartArea_{0}_Title", id));
                    
                    if (title != null)
                    {
                        title.Text = indicator.ToString();
                    }

                    if (indicator.AreaParams.ContainsKey("AxisY_Minimum") && indicator.AreaParams.ContainsKey("AxisY_Maximum") && indicator.AreaParams.ContainsKey("StripLine"))
                    {
                        // StripLine holds two values separated by ';', and the strips are updated
                        // only when the area already has exactly two strip lines.
                        var lines = indicator.AreaParams["StripLine"].Split(';');
                        
                        if (lines.Length >= 2 && chart1.ChartAreas[indicator.AreaName].AxisY.StripLines.Count == 2)
                        {
                            var AxisY_Min = Convert.ToDouble(indicator.AreaParams["AxisY_Minimum"]);
                            var AxisY_Max = Convert.ToDouble(indicator.AreaParams["AxisY_Maximum"]);

                            // The strip at index 0 covers the range from the axis minimum up to
                            // the second value, e.g. Min 0 and "70;30" give width 30 at offset 0,
                            // so 0 to 30; Min -100 gives width 100 + 30 at offset -100.
                            var top_strip = chart1.ChartAreas[indicator.AreaName].AxisY.StripLines[0];
                            top_strip.Interval = 0;
                            var w1 = Math.Abs(AxisY_Min) + Convert.ToDouble(lines[1]);
                            top_strip.StripWidth = w1 > 0 ? w1 : 0;
                            top_strip.IntervalOffset = AxisY_Min < 0 ? AxisY_Min : 0;

                            var bot_strip = chart1.ChartAreas[indicator.AreaName].AxisY.StripLines[1];
                            bot_strip.Interval = 0;
                            // The strip at index 1 covers the range from the first value up to the
                            // maximum, e.g. Max 100 and a first value of 70 give width 30 at
                            // offset 70; negative widths are clamped to 0.
                            var w2 = Math.Abs(AxisY_Max) - Convert.ToDouble(lines[0]);
                            bot_strip.StripWidth = w2 > 0 ? w2 : 0;
                            bot_strip.IntervalOffset = Convert.ToDouble(lines[0]);
                        }
                    }
                }

                List<string> y_names = new List<string>();

                foreach (var ser in indicator.GetSeries())
                {
                    chart1.Series.Add(ser);
                    y_names.Add(ser.Name);
                }

                foreach (var f in indicator.GetFormulas())
                {
                    chart1.DataManipulator.FinancialFormula(f.Formula, f.Parameters, f.InputSeries, f.OutputSeries);
                }

                foreach (string ser in y_names)
                {
                    if (chart1.Series[ser].Points.Count < chart1.Series["Price"].Points.Count)
                    {
                        foreach (double x in chart1.Series["Price"].Points.Select(y => y.XValue).Except(chart1.Series[ser].Points.Select(y => y.XValue)))
                        {
                            chart1.Series[ser].Points.AddXY(DateTime.FromOADate(x), double.NaN);
                        }

                        chart1.Series[ser].Sort(PointSortOrder.Ascending, "X");
                    }
                }
            }
            else
            {
                // This branch clears what a hidden or undrawable indicator leaves behind: its area
                // and its title, both found by the id in their names.
                ChartArea area = chart1.ChartAreas.SingleOrDefault(c => c.Name == String.Format("Indicator_ChartArea_{0}", id));
                if (area != null)
                {
                    chart1.ChartAreas.RemoveAt(chart1.ChartAreas.IndexOf(area.Name));
                    area.Dispose();
                    area = null;
                }

                Title title = chart1.Titles.SingleOrDefault(t => t.Name == String.Format("Indicator_ChartArea_{0}_Title", id));
                if (title != null)
                {
                    chart1.Titles.RemoveAt(chart1.Titles.IndexOf(title.Name));                        
                    title.Dispose();
                    title = null;
                }
            }

            // Area sizes are recomputed on both paths, since an area may have been added or
            // removed.
            RecalculateAreasSize();

            chart1.Series["Price"].ChartType = price_chart_type;

            chart1.Series.ResumeUpdates();
            chart1.ResumeLayout();

            // Invalidate forces a repaint once updates have resumed.
            chart1.Invalidate();
        }
        #endregion
    }
}
