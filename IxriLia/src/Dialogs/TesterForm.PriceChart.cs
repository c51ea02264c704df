/*
 * Handles closing of the tester form, the data bindings, filter propagation and drawing of the
 * price chart with indicator series. Closing cancels any pending calculation and data load, saves
 * settings and unsubscribes handlers, then sets FormIsClosing so the Invoke wrappers stop queuing
 * work. Bindings ties the four statement selectors and the three grid sources to StatementBS, and
 * ties the dates and page sizes to filter; filter events push page size and filter into every
 * statement's paged lists. Page buttons change GraphPageNumber and call DrawChartGraph, which
 * refills Price and Volume from one page of candles and then calls ReDrawIndicators and
 * ReDrawTrades. MakeSeries relies on Price already holding the current page, because it pairs
 * indicator values with Price points by index.
 */
using IxriLia.Dialogs.Components;
using IxriLia.StrategyTester;
using StrategyInterface;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using IxriLia.Components.Log;
using IxriLia.Components.Charting;
using System.Windows.Forms.DataVisualization.Charting;
using Legend = System.Windows.Forms.DataVisualization.Charting.Legend;
using System.Text.RegularExpressions;

namespace IxriLia.Dialogs
{
    using DateTime = System.DateTime;
   

	public partial class TesterForm : Form
    {

        private void TesterForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Cancel any background calculation that is still running. The field is nulled
            // afterwards, so a second pass through this handler finds nothing left to cancel.
            if (CalculationCancellation != null)
            {
                CalculationCancellation.Cancel();
                CalculationCancellation = null;
            }

            if (DataLoadCancellation != null)
            {
                DataLoadCancellation.Cancel();
                DataLoadCancellation = null;
            }

            // Persist the candle page size and the column layout of both grids in application
            // settings; nothing is written until Save is called.
            IxriLia.Properties.Settings.Default.StrategyTesterFramesLimit = PageSize;
            IxriLia.Properties.Settings.Default.TesterTradesColumnsState = TradesColumnSelector.GetColumnState();
            IxriLia.Properties.Settings.Default.TesterTradeOperationsColumnsState = TradeOperationsColumnSelector.GetColumnState();
            IxriLia.Properties.Settings.Default.Save();

            // Detach the handlers so that later settings changes, wheel scrolling and filter
            // events no longer reach this form.
            TGSettings.PropertyChanged -= TGSettings_PropertyChanged;
            chart1.MouseWheel -= chart1_MouseWheel;
            filter.TradesFilterChanged -= Filter_TradesFilterChanged;
            filter.FTradesFilterChanged -= Filter_FTradesFilterChanged;
            filter.LogFilterChanged -= Filter_LogFilterChanged;
            filter.CandlesFilterChanged -= Filter_CandlesFilterChanged;

            TesterGraphSettingsHelper.SaveConfig(TGSettings);
            filter.Save();

            // Set last. From here on, both Invoke wrappers return without handing anything to
            // TryBeginInvoke, so later drawing requests are dropped.
            FormIsClosing = true;
        }

        private void TesterForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Unbind the security list before the statement and candle data it may show are
            // dropped.
            SecurityListComboBox.DataSource = null;
            ShowEmptyStatement();
            Data = null;
            Statements.Clear();
        }

        ///<summary>Безопасный вызов в GUI потоке</summary>
        private void Invoke(Delegate method)
        {
            // Once closing has started, the call is silently ignored. Otherwise the delegate goes
            // to TryBeginInvoke, and the result of the call is not returned to the caller.
            if (FormIsClosing)
                return;
            this.TryBeginInvoke(method);
        }
        ///<summary>Безопасный вызов в GUI потоке</summary>
        private void Invoke(Delegate method, params object[] args)
        {
            // This is the same guard as the overload above, for delegates that take arguments.
            if (FormIsClosing)
                return;
            this.TryBeginInvoke(method, args);
        }

        ///<summary>Задать привязки источников данных к контролам</summary>
        private void Bindings()
        {
            // All four selectors share StatementBS and therefore one current position. Picking a
            // statement on one tab selects it on every tab and raises PositionChanged, which is
            // handled by StatementBS_PositionChanged.
            GraphStatementTypeCB.ComboBox.DataSource = StatementBS;
            GraphStatementTypeCB.ComboBox.DisplayMember = "Description";

            TradesStatementTypeCB.ComboBox.DataSource = StatementBS;
            TradesStatementTypeCB.ComboBox.DisplayMember = "Description";

            TOStatementTypeCB.ComboBox.DataSource = StatementBS;
            TOStatementTypeCB.ComboBox.DisplayMember = "Description";

            LogStatementTypeCB.ComboBox.DataSource = StatementBS;
            LogStatementTypeCB.ComboBox.DisplayMember = "Description";


            // Each grid source is chained to StatementBS through a DataMember, so it shows the
            // Trades, FTrades or Log list of whichever statement is currently selected. Each
            // navigator label shows that statement's page text.
            TradesBS.DataSource = StatementBS;
            TradesBS.DataMember = "Trades";
            TradesPageNavigatorToolStripLabel.DataBindings.Add("Text", StatementBS, "TradesPageNavigator");

            TradeOperationBS.DataSource = StatementBS;
            TradeOperationBS.DataMember = "FTrades";
            TOPageNavigatorToolStripLabel.DataBindings.Add("Text", StatementBS, "FTradesPageNavigator");

            LogBSource.DataSource = StatementBS;
            LogBSource.DataMember = "Log";
            LogPageNavigatorToolStripLabel.DataBindings.Add("Text", StatementBS, "LogPageNavigator");


            // filter is the source for every date picker and page-size combo below.
            // OnPropertyChanged writes each change into filter at once instead of waiting for
            // validation.
            StatementFilterBS.DataSource = filter;

            // The combo lists a copy of CandlesLimitValues, and only the selected index is bound,
            // so the index points into that sequence.
            CandlesLimitComboBox.ComboBox.DataSource = filter.CandlesLimitValues.ToList();
            CandlesLimitComboBox.ComboBox.DataBindings.Add("SelectedIndex", StatementFilterBS, "CandlesLimitSelectedIndex", true, DataSourceUpdateMode.OnPropertyChanged);

            // The same BeginDate and EndDate are bound on all four tabs, so moving a date on one
            // tab moves it on the others too.
            GraphBeginFilter.DateTimePicker.DataBindings.Add("Value", StatementFilterBS, "BeginDate", true, DataSourceUpdateMode.OnPropertyChanged);
            GraphEndFilter.DateTimePicker.DataBindings.Add("Value", StatementFilterBS, "EndDate", true, DataSourceUpdateMode.OnPropertyChanged);


            // The three grids keep separate page-size indexes, but all three draw their choices
            // from PageSizeValues.
            TradesPageSizeComboBox.ComboBox.DataSource = filter.PageSizeValues.ToList();
            TradesPageSizeComboBox.ComboBox.DataBindings.Add("SelectedIndex", StatementFilterBS, "TradesPageSizeSelectedIndex", true, DataSourceUpdateMode.OnPropertyChanged);
            TradesBeginFilter.DateTimePicker.DataBindings.Add("Value", StatementFilterBS, "BeginDate", true, DataSourceUpdateMode.OnPropertyChanged);
            TradesEndFilter.DateTimePicker.DataBindings.Add("Value", StatementFilterBS, "EndDate", true, DataSourceUpdateMode.OnPropertyChanged);

            TOPageSizeComboBox.ComboBox.DataSource = filter.PageSizeValues.ToList();
            TOPageSizeComboBox.ComboBox.DataBindings.Add("SelectedIndex", StatementFilterBS, "FTradesPageSizeSelectedIndex", true, DataSourceUpdateMode.OnPropertyChanged);
            TOBeginFilter.DateTimePicker.DataBindings.Add("Value", StatementFilterBS, "BeginDate", true, DataSourceUpdateMode.OnPropertyChanged);
            TOEndFilter.DateTimePicker.DataBindings.Add("Value", StatementFilterBS, "EndDate", true, DataSourceUpdateMode.OnPropertyChanged);

            LogPageSizeComboBox.ComboBox.DataSource = filter.PageSizeValues.ToList();
            LogPageSizeComboBox.ComboBox.DataBindings.Add("SelectedIndex", StatementFilterBS, "LogPageSizeSelectedIndex", true, DataSourceUpdateMode.OnPropertyChanged);
            LogBeginFilter.DateTimePicker.DataBindings.Add("Value", StatementFilterBS, "BeginDate", true, DataSourceUpdateMode.OnPropertyChanged);
            LogEndFilter.DateTimePicker.DataBindings.Add("Value", StatementFilterBS, "EndDate", true, DataSourceUpdateMode.OnPropertyChanged);

        }

        /// <summary>
        /// Applies a trade filter change to every loaded statement, not only the visible one, so
        /// switching statements keeps the same page size and filter. If StatementBS does not hold
        /// an IEnumerable of TesterStatement, nothing is changed.
        /// </summary>
        private void Filter_TradesFilterChanged(object sender, FilterChangedEventArgs<ITrade> e)
        {
            IEnumerable<TesterStatement> statements = this.StatementBS.DataSource as IEnumerable<TesterStatement>;
            if (statements != null)
            {
                foreach (var stats in statements)
                {
                    stats.Trades.PageSize = e.PageSize;

                    stats.Trades.SetFilter(e.Filter);
                }
            }
        }

        /// <summary>
        /// Same as the trades handler, but for the FTrades list of every statement.
        /// </summary>
        private void Filter_FTradesFilterChanged(object sender, FilterChangedEventArgs<FullTrade> e)
        {
            IEnumerable<TesterStatement> statements = this.StatementBS.DataSource as IEnumerable<TesterStatement>;
            if (statements != null)
            {
                foreach (var stats in statements)
                {
                    stats.FTrades.PageSize = e.PageSize;

                    stats.FTrades.SetFilter(e.Filter);
                }
            }
        }

        /// <summary>
        /// Same as the trades handler, but for the Log list of every statement.
        /// </summary>
        private void Filter_LogFilterChanged(object sender, FilterChangedEventArgs<LogRow> e)
        {
            IEnumerable<TesterStatement> statements = this.StatementBS.DataSource as IEnumerable<TesterStatement>;
            if (statements != null)
            {
                foreach (var stats in statements)
                {
                    stats.Log.PageSize = e.PageSize;

                    stats.Log.SetFilter(e.Filter);
                }
            }
        }

        /// <summary>
        /// A different statement was selected, so the trade marks on the chart are redrawn for it.
        /// </summary>
        private void StatementBS_PositionChanged(object sender, EventArgs e)
        {
            ReDrawTrades();
        }

        private void GraphPreviousPageToolStripButton_Click(object sender, EventArgs e)
        {
            // GraphPageNumber changes only after HasPage accepts the target page under the current
            // candle limit and candle filter. An unavailable page leaves both the number and the
            // chart as they were.
            if (Data != null && Data.Candles.Length > 0)
                if (Data.HasPage(GraphPageNumber - 1, filter.CandlesLimit, filter.GetCandlesFilter()))
                {
                    GraphPageNumber--;
                    DrawChartGraph(Data);
                }
        }

        private void GraphNextPageToolStripButton_Click(object sender, EventArgs e)
        {
            if (Data != null && Data.Candles.Length > 0)
                if (Data.HasPage(GraphPageNumber + 1, filter.CandlesLimit, filter.GetCandlesFilter()))
                {
                    GraphPageNumber++;
                    DrawChartGraph(Data);
                }
        }

        private void GraphStartPageToolStripButton_Click(object sender, EventArgs e)
        {
            if (Data != null && Data.Candles.Length > 0)
            {
                // Candle pages are numbered from 1 here.
                GraphPageNumber = 1;
                DrawChartGraph(Data);
            }
        }

        private void GraphEndPageToolStripButton_Click(object sender, EventArgs e)
        {
            if (Data != null && Data.Candles.Length > 0)
            {
                // The last page is the page count under the same limit and filter. If getPageCount
                // returns 0, GraphPageNumber becomes 0.
                GraphPageNumber = Data.getPageCount(filter.CandlesLimit, filter.GetCandlesFilter());
                DrawChartGraph(Data);
            }
        }

        ///<summary>Нарисовать данные в таблице графика цены</summary>
        private void DrawChartGraph(TesterData Data)
        {
            // The whole redraw goes through the Invoke wrapper, so nothing is drawn once the form
            // is closing. The parameter Data hides the field of the same name.
            Invoke(() =>
            {
                chart1.SuspendLayout();

                // Names are snapshotted with ToArray before any series is removed, because the
                // collection cannot be changed while it is being enumerated. For example, "Buy_12"
                // and "IND_7_0" match but "Price" and "Volume" do not; an IND series whose next
                // part is not digits is removed later in ReDrawIndicators.
                Regex rgx = new Regex("^(Buy|Sell|IND)_(\\d+)(.*)$");
                string[] indicators = chart1.Series.Where(a => rgx.IsMatch(a.Name)).Select(a => a.Name).ToArray();

                // Every series, including Price and Volume, loses all of its points. Points are
                // removed from the end while updates are suspended, and Clear follows as a final
                // pass.
                foreach (var item in chart1.Series)
                {
                    item.Points.SuspendUpdates();

                    while (item.Points.Count > 0)
                    {
                        item.Points.RemoveAt(item.Points.Count - 1);
                    }

                    item.Points.ResumeUpdates();

                    item.Points.Clear();
                }

                chart1.Series.SuspendUpdates();

                // Only the matched trade and indicator series are removed and disposed. Price and
                // Volume stay and are refilled below.
                foreach (var name in indicators)
                {
                    var chartSeries = chart1.Series[name];

                    chart1.Series.RemoveAt(chart1.Series.IndexOf(name));

                    chartSeries.Dispose();
                }

                chart1.Series.ResumeUpdates();


                // Candles are paged by CandlesLimit and the candle filter. MakeSeries pages
                // indicator values with the same limit and page number, and the two page sizes
                // must agree or no indicator is drawn.
                PagedList<ICandleInfo> cpgs = new PagedList<ICandleInfo>(Data.Candles, filter.CandlesLimit);
				cpgs.SetFilter(filter.GetCandlesFilter());
                var page = cpgs.GetPage(GraphPageNumber);

                if (page.Count > 0)
                {
                    // Each X label shows the candle time in the culture's long time pattern, with
                    // the short date on a second line.
                    chart1.Series["Price"].AxisLabel = String.Format("#VALX{{{0}}}\n#VALX{{{1}}}", CultureInfo.CurrentCulture.DateTimeFormat.LongTimePattern, CultureInfo.CurrentCulture.DateTimeFormat.ShortDatePattern);

                    if (chart1.Series["Price"].Points.Count == 0)
                    {
                        // Decimal places come from Data.Scale; for example, Scale 2 gives the
                        // format F2 on both price axes.
                        chart1.ChartAreas["ChartArea1"].AxisY.LabelStyle.Format = String.Format("F{0}", Data.Scale);
                        chart1.ChartAreas["ChartArea1"].AxisY2.LabelStyle.Format = String.Format("F{0}", Data.Scale);
                    }
                    
                    foreach (var data in page)
                    {
                        // Price takes four Y values in the order High, Low, Open, Close, as the
                        // library's candlestick type expects. Volume gets one point per candle at
                        // the same X.
                        chart1.Series["Price"].Points.AddXY(data.DateTime, data.High, data.Low, data.Open, data.Close);
                        chart1.Series["Volume"].Points.AddXY(data.DateTime, data.Volume);
                    }

                    // The current chart type is saved in n, Price is switched to Candlestick, and
                    // then it is set straight back to n, so the user's chosen type is what
                    // remains.
                    SeriesChartType n = chart1.Series["Price"].ChartType;

                    chart1.Series["Price"].ChartType = SeriesChartType.Candlestick;
                    chart1.Series["Price"].ChartType = n;

                    ChangeChartType();
                }

                chart1.ResumeLayout();
                chart1.ChartAreas["ChartArea1"].RecalculateAxesScale();
                chart1.ChartAreas["ChartArea2"].RecalculateAxesScale();
                // The visible X span is AreaSize but never below 60. For example, AreaSize 40
                // gives 60, while 120 stays 120. The view is then scrolled back to the start.
                ChangeXAxisScale(TGSettings.AreaSize > 60 ? TGSettings.AreaSize : 60, false);
                chart1.ChartAreas["ChartArea1"].AxisX.ScaleView.Position = 0;

                // Indicators must be drawn after Price is filled, because MakeSeries takes its X
                // values from the Price points and returns nothing when the counts differ.
                ReDrawIndicators(Data);
                ReDrawTrades();

                RecalculateAreasSize();

                chart1.Invalidate();

                // The label reads "page/total". When there are no pages it shows "0/0" instead of
                // the old page number.
                GraphPageNavigatorToolStripLabel.Text = string.Format("{0}/{1}", cpgs.TotalPages > 0 ? GraphPageNumber : 0, cpgs.TotalPages);
            });
        }
        ///<summary>Нарисовать данные на контрол графика цены</summary>
        private void ReDrawIndicators(TesterData Data)
        {
            // Removes every indicator chart area, its title and every IND_ series, each matched by
            // name. Names are snapshotted with ToArray before each removal loop. Then it rebuilds
            // areas and series for the indicators marked Show.
            chart1.SuspendLayout();

            chart1.Series.SuspendUpdates();

            Regex area_rgx = new Regex("^(Indicator_ChartArea)_(.+)$");
            foreach (var name in chart1.ChartAreas.Where(a => area_rgx.IsMatch(a.Name)).Select(a => a.Name).ToArray())
            {
                var chartArea = chart1.ChartAreas[name];

                chart1.ChartAreas.RemoveAt(chart1.ChartAreas.IndexOf(name));

                chartArea.Dispose();
            }

            Regex title_rgx = new Regex("^(Indicator_ChartArea_Title)_(.+)$");
            foreach (var name in chart1.Titles.Where(a => title_rgx.IsMatch(a.Name)).Select(a => a.Name).ToArray())
            {
                var title = chart1.Titles[name];

                chart1.Titles.RemoveAt(chart1.Titles.IndexOf(name));

                title.Dispose();

                title = null;
            }

            // This pattern is looser than the one in DrawChartGraph, so it also catches series
            // named after a non-numeric ControlName, such as "IND_rsi_0".
            Regex ser_rgx = new Regex("^(IND)_(.+)$");

            foreach (var name in chart1.Series.Where(a => ser_rgx.IsMatch(a.Name)).Select(a => a.Name).ToArray())
            {
                var chartSeries = chart1.Series[name];

                chart1.Series.RemoveAt(chart1.Series.IndexOf(name));

                chartSeries.Dispose();
            }

            // Price is held at Candlestick while the indicator series are added and is restored
            // afterwards; the save and the restore must stay paired.
            SeriesChartType chartType = chart1.Series["Price"].ChartType;

            chart1.Series["Price"].ChartType = SeriesChartType.Candlestick;

            chart1.DataManipulator.IsStartFromFirst = true;

            // An indicator that is not a price indicator gets its own chart area before its series
            // are added, because MakeSeries assigns those series to "Indicator_ChartArea_{Id}".
            // Price indicators draw in ChartArea1.
            foreach (IndicatorData ind in Data.Indicators.Where(a => a.Show))
            {
                if (!ind.IsPriceIndicator)
                {
                    addIndicatorChartArea(ind);
                }

                foreach (var s in MakeSeries(ind))
                {
                    chart1.Series.Add(s);
                }
            }

            chart1.Series["Price"].ChartType = chartType;

            chart1.Series.ResumeUpdates();

            chart1.ResumeLayout();
        }
        ///<summary>Сделать серию для индикатора</summary>
        private Series[] MakeSeries(IndicatorData Ind)
        {
            // Each element of Values holds one value per curve, and the number of curves is read
            // from the first element. With no elements, or no curves, an empty array is returned.
            if (Ind.Values.Length == 0 || Ind.Values[0].Length == 0)
                return new Series[] { };

            Series[] output = new Series[Ind.Values[0].Length];

            // HighLow indicators use circle markers with pattern 8; all others use FastLine with
            // pattern 1. pattern also serves as marker size and border width.
            int chartPattern = Ind.Itype == IndicatorType.HighLow ? 4 : 0;
            int pattern = Ind.Itype == IndicatorType.HighLow ? 8 : 1;
            // The area name must match the one built in addIndicatorChartArea.
            string carea = Ind.IsPriceIndicator ? "ChartArea1" : String.Format("Indicator_ChartArea_{0}", Ind.Id);

            // The alpha is ceil(2.55 × 100) = 255, so each curve is drawn fully opaque.
            int color_inc = 100;

            // A colour is picked at random only for a curve that has none stored yet. It is then
            // saved in CurvesColors, so later redraws reuse it.
            Random rnd = new Random();
            var pltColors = ChartHelper.ChartPaletteColors.GetPaletteColors(ChartColorPalette.BrightPastel);

            PagedList<IIndicatorValueEx> pl = new PagedList<IIndicatorValueEx>(Ind.Values, filter.CandlesLimit);
            pl.SetFilter(filter.GetIndValuesFilter());

            List<IIndicatorValueEx> ivPage = pl.GetPage(GraphPageNumber);

            // If the filtered indicator page and the Price page differ in length, the indicator is
            // skipped rather than drawn against the wrong candles.
            if (ivPage.Count != chart1.Series["Price"].Points.Count)
                return new Series[] { };

            for (int i = 0; i < Ind.Values[0].Length; ++i)
            {
                Series chartSeries = new Series();

                // Point j takes the X of Price point j. A missing value, or a 0 in a price
                // indicator, becomes NaN, so it is not plotted as a real value.
                for (int j = 0; j < chart1.Series["Price"].Points.Count; j++)
                {
                    var value = ivPage[j];
                    chartSeries.Points.AddXY(chart1.Series["Price"].Points[j].XValue, !value.Values[i].DoesExist || (Ind.IsPriceIndicator && value[i] == 0M) ? double.NaN : Convert.ToDouble(value[i]));
                }

                SeriesChartType scht = System.Windows.Forms.DataVisualization.Charting.SeriesChartType.FastLine;

                System.Drawing.Color clr;
                if (Ind.CurvesColors.ContainsKey(i))
                    clr = Ind.CurvesColors[i];
                else
                {
                    clr = pltColors[rnd.Next(pltColors.Length)];
                    Ind.CurvesColors.Add(i, clr);
                }

                switch (chartPattern)
                {
                    case 0:
                        scht = SeriesChartType.FastLine;
                        break;
                    case 1:
                        scht = SeriesChartType.Column;
                        chartSeries.CustomProperties = "PixelPointWidth=" + pattern;

                        break;
                    case 2:
                        scht = SeriesChartType.Column;
                        chartSeries.CustomProperties = "MaxPixelPointWidth=20";
                        break;
                    case 3:
                        scht = SeriesChartType.Area;
                        break;
                    case 4:
                        scht = SeriesChartType.FastPoint;

                        chartSeries.MarkerStyle = MarkerStyle.Circle;
                        chartSeries.MarkerSize = pattern;

                        break;
                    case 5:
                        scht = SeriesChartType.FastPoint;

                        chartSeries.MarkerStyle = MarkerStyle.Triangle;
                        chartSeries.MarkerSize = pattern;

                        break;
                }

                chartSeries.ChartArea = carea;
                chartSeries.ChartType = scht;
                chartSeries.Color = System.Drawing.Color.FromArgb((int)Math.Ceiling(2.55M * color_inc),
                                                clr);
                chartSeries.Palette = ChartColorPalette.None;
                chartSeries.BorderWidth = pattern;
                chartSeries.IsVisibleInLegend = true;
                chartSeries.Legend = "Legend1";
                // The name ends with the curve index, for example "IND_{ControlName}_0". The IND_
                // prefix is what both redraw methods use to remove these series later.
                chartSeries.Name = string.Format("IND_{0}_{1}", Ind.ControlName, i);
                // Points are placed by index, the same way the Price points are paired above.
                chartSeries.IsXValueIndexed = true;
                chartSeries.YAxisType = AxisType.Primary;
                chartSeries.XValueType = ChartValueType.DateTime;
                chartSeries.YValueType = ChartValueType.Double;
                // The tooltip uses the curve's name when one exists, and the indicator type
                // otherwise.
                chartSeries.ToolTip = ((Ind.NamesCurves.Length > i ? Ind.NamesCurves[i] : Ind.Itype.ToString()) + "\nВремя: #VALX{dd.MM.yyyy HH:mm:ss}  \nЗначение: #VALY{F2}");

                output[i] = chartSeries;
            }

            return output;
        }
        ///<summary>Добавить новую область графика цен для индикатора</summary>
        private void addIndicatorChartArea(IndicatorData Ind)
        {
            // The area, its title and its series are all tied together by Ind.Id through these
            // names.
            string areaName = string.Format("Indicator_ChartArea_{0}", Ind.Id);
            string titleName = string.Format("Indicator_ChartArea_Title_{0}", Ind.Id);

            ChartArea area = new ChartArea();
            // The X axis is aligned with the price area. Position.Auto is false, so the area gets
            // no automatic position and must be placed by code.
            area.AlignWithChartArea = "ChartArea1";
            area.AxisX.IntervalAutoMode = IntervalAutoMode.VariableCount;
            area.AxisX.LabelStyle.Enabled = false;
            area.AxisX.LabelStyle.Format = "G";
            area.AxisX.LabelStyle.IsEndLabelVisible = false;
            area.AxisX.LabelStyle.TruncatedLabels = true;
            area.AxisX.MajorTickMark.Enabled = false;
            area.AxisX.MajorGrid.LineColor = Color.Silver;
            area.AxisX.MajorGrid.LineDashStyle = ChartDashStyle.Dash;
            area.AxisX.ScrollBar.Enabled = false;
            area.AxisY.IntervalAutoMode = IntervalAutoMode.VariableCount;
            area.AxisY.IsLabelAutoFit = true;
            area.AxisY.LabelAutoFitStyle = LabelAutoFitStyles.DecreaseFont;
            area.AxisY.LabelStyle.Font = new Font("Microsoft Sans Serif", 8F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(204)));
            area.AxisY.LabelStyle.IntervalType = DateTimeIntervalType.Number;
            area.AxisY.MajorGrid.LineColor = Color.Silver;
            area.AxisY.MajorGrid.LineDashStyle = ChartDashStyle.Dash;
            area.AxisY.ScrollBar.Enabled = false;
            area.AxisY2.Enabled = AxisEnabled.True;
            area.AxisY2.IntervalAutoMode = IntervalAutoMode.VariableCount;
            area.AxisY2.IsLabelAutoFit = true;
            area.AxisY2.LabelAutoFitStyle = LabelAutoFitStyles.DecreaseFont;
            area.AxisY2.LabelStyle.Font = new Font("Microsoft Sans Serif", 8F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(204)));
            area.AxisY2.LabelStyle.IntervalType = DateTimeIntervalType.Number;
            area.AxisY2.MajorGrid.Enabled = false;
            area.AxisY2.MajorGrid.LineColor = Color.Silver;
            area.AxisY2.MajorGrid.LineDashStyle = ChartDashStyle.Dash;
            area.AxisY2.ScrollBar.Enabled = false;
            area.BorderDashStyle = ChartDashStyle.Solid;
            area.CursorX.IsUserEnabled = true;
            area.CursorX.IsUserSelectionEnabled = true;
            area.Name = areaName;
            area.Position.Auto = false;


            // The Y range is fixed only when both AxisY_Minimum and AxisY_Maximum are given, and
            // it is applied to both Y axes.
            if (Ind.AreaParams.Count > 0)
            {
                if (Ind.AreaParams.ContainsKey("AxisY_Minimum") && Ind.AreaParams.ContainsKey("AxisY_Maximum"))
                {
                    area.AxisY.Minimum = area.AxisY2.Minimum = Convert.ToDouble(Ind.AreaParams["AxisY_Minimum"]);
                    area.AxisY.Maximum = area.AxisY2.Maximum = Convert.ToDouble(Ind.AreaParams["AxisY_Maximum"]);
                }

                // StripLine is read as "upper;lower". With min 0, max 100 and "70;30", the lower
                // strip starts at 0 with width 0+30 and covers 0–30, and the upper strip starts at
                // 70 with width 100−70 and covers 70–100. A negative width is clamped to 0.
                if (Ind.AreaParams.ContainsKey("AxisY_Minimum") && Ind.AreaParams.ContainsKey("AxisY_Maximum") && Ind.AreaParams.ContainsKey("StripLine"))
                {
                    var nums = Ind.AreaParams["StripLine"].Split(';');

                    if(nums.Length >= 2)
                    {
                        double min = Convert.ToDouble(Ind.AreaParams["AxisY_Minimum"]);
                        double max = Convert.ToDouble(Ind.AreaParams["AxisY_Maximum"]);

                        StripLine lowerStrip = new StripLine();
                        // Interval 0 draws each strip once instead of repeating it along the axis.
                        lowerStrip.Interval = 0;
                        double lowerWidth = Math.Abs(min) + Convert.ToDouble(nums[1]);
                        lowerStrip.StripWidth = lowerWidth > 0 ? lowerWidth : 0;
                        lowerStrip.IntervalOffset = min < 0 ? min : 0;
                        lowerStrip.BackColor = Color.FromArgb(64, 165, 191, 228);
                        lowerStrip.BorderColor = Color.Teal;
                        area.AxisY.StripLines.Add(lowerStrip);

                        StripLine upperStrip = new StripLine();
                        upperStrip.Interval = 0;
                        double upperWidth = Math.Abs(max) - Convert.ToDouble(nums[0]);
                        upperStrip.StripWidth = upperWidth > 0 ? upperWidth : 0;
                        upperStrip.IntervalOffset = Convert.ToDouble(nums[0]);
                        upperStrip.BackColor = Color.FromArgb(64, 165, 191, 228);
                        upperStrip.BorderColor = Color.Teal;
                        area.AxisY.StripLines.Add(upperStrip);
                    }
                }

                // The raw parameters are kept on the area's Tag.
                area.Tag = Ind.AreaParams;
            }

            chart1.ChartAreas.Add(area);


            // A title docked to the new area shows the indicator name in its top-left corner.
            Title title = new Title();
            title.Alignment = ContentAlignment.TopLeft;
            title.BackColor = Color.Transparent;
            title.Font = new Font("Microsoft Sans Serif", 8F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(204)));
            title.DockedToChartArea = areaName;
            title.Name = titleName;
            title.Text = Ind.IndicatorName;


            chart1.Titles.Add(title);

            // The colour theme is applied after the new area and title exist, so they are themed
            // too.
            SetChartColorTheme();
        }




    }
}
