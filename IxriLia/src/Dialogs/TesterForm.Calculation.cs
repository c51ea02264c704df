/*
 * Handles the tester dialog's callbacks and grid events. It opens context menus when a grid is
 * right-clicked, exports history, and shows progress for data loading and strategy calculation. It
 * also builds a tabular report from the calculated statements. Loader and tester callbacks pass
 * their work to the UI thread through Invoke before touching any control. Finished statements
 * collect in Statements, one per statement type; only when four are present is the run treated as
 * finished, displayed and charted. Loaded data is stored in Data, together with instrument
 * parameters read from the connected terminal into Config, and then the settings bindings, paging
 * and charts are refreshed.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using IxriLia.Connector;
using IxriLia.StrategyTester;
using StatementType = IxriLia.StrategyTester.StatementType;
using NLog;

namespace IxriLia.Dialogs
{
    public partial class TesterForm : Form
    {
        /// <summary>
        /// Opens the trade-operations context menu on a right-click anywhere in the grid except the
        /// column header. The point is passed relative to the grid, because e.X and e.Y are in the
        /// grid's client coordinates.
        /// </summary>
        private void TradeOperationDataGridView_MouseDown(Object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                DataGridView.HitTestInfo hitTest = this.TradeOperationDataGridView.HitTest(e.X, e.Y);
                // Header hits are excluded so that right-clicking a header does not open the row
                // menu.
                if (hitTest.Type != DataGridViewHitTestType.ColumnHeader)
                {

                    this.TradesOpContextMenu.Show(TradeOperationDataGridView, new Point(e.X, e.Y));
                }
            }
        }
        /// <summary>
        /// Same right-click rule as the trade-operations grid, but for the trades grid and its own
        /// context menu.
        /// </summary>
        private void TradesDataGridView_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                DataGridView.HitTestInfo hitTest = this.TradesDataGridView.HitTest(e.X, e.Y);
                if (hitTest.Type != DataGridViewHitTestType.ColumnHeader)
                {
                    this.TradesContextMenu.Show(TradesDataGridView, new Point(e.X, e.Y));
                }
            }
        }
        /// <summary>
        /// Same right-click rule for the log grid, showing the log context menu at the cursor.
        /// </summary>
        private void SecLogDGV_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                DataGridView.HitTestInfo hitTest = SecLogDGV.HitTest(e.X, e.Y);
                if (hitTest.Type != DataGridViewHitTestType.ColumnHeader)
                {
                    this.LogContextMenu.Show(SecLogDGV, new Point(e.X, e.Y));
                }
            }
        }
        /// <summary>
        /// Does nothing until history has been loaded into Data. The export form is modal and owned
        /// by this form, and the using block disposes it after ShowDialog returns.
        /// </summary>
        private void ExportHistoryButton_Click(object sender, EventArgs e)
        {
            if (Data != null)
            {
                using (Form tdex = new TesterDataExport(Data))
                {
                    tdex.Owner = this;
                    // The export form copies TopMost so it cannot end up behind this form while
                    // this form is topmost.
                    tdex.TopMost = TopMost;
                    tdex.StartPosition = FormStartPosition.CenterParent;
                    tdex.ShowDialog();
                }
            }
        }
        /// <summary>
        /// Receives a per-type percentage from a running calculation and combines all types into
        /// one overall bar value. Invoke blocks the calling thread until the UI thread has run the
        /// delegate.
        /// </summary>
        private void CalculationProgressChanged(CalculationProgress Progress)
        {
            this.Invoke(new Action(() =>
            {
                // Only statement types already present as keys in TotalProgress are updated, so
                // progress for any other type is ignored and does not change the total.
                if (TotalProgress.ContainsKey(Progress.Stype))
                    TotalProgress[Progress.Stype] = Progress.Percent;

                // The overall value is the sum of all per-type percentages divided by the maximum
                // possible sum, then floored. For example, four types at 100, 50, 0 and 0 give 150
                // / 400 = 37.5, and the bar shows 37.
                Int32 MaxProgress = TotalProgress.Count * 100;
                Int32 Pr = TotalProgress.Sum(a => a.Value);
                WorkProgressBar.Value = Convert.ToInt32(Math.Floor((Pr/(Double)MaxProgress)*100));
            }));
        }
        /// <summary>
        /// Handles one tester finishing. The tester that raised the event is disposed at once, and
        /// its statement is merged into Statements on the UI thread.
        /// </summary>
        private void CalculationCompleted(Object sender, StatementEventArgs e)
        {
            (sender as Tester).Dispose();
            this.Invoke(new Action(() =>
            {
                // A null statement adds nothing, but the completion check below still runs.
                if (e.Statement != null)
                {
                    // Any earlier statement of the same type is removed first, so a repeated
                    // result replaces the old one instead of adding a second entry.
                    Statements.RemoveAll(a => a.StType == e.Statement.StType);
                    Statements.Add(e.Statement);
                }
                // Because each type is stored at most once, a count of four means every statement
                // type has reported. Only then are the results shown and the start button caption
                // restored.
                if (Statements.Count == 4)
                {
                    CalculationCancellation = null;
                    StartButton.Text = "Расcчитать";

                    // Statements are passed ordered by type, so the display order does not depend
                    // on which tester finished first.
                    ShowStatementData(Statements.OrderBy(a => a.StType).ToArray());
                    DrawCapitalHistory(Statements);
                }
            }));
        }

        /// <summary>
        /// Shows the loader's percentage unchanged on the UI thread. The value must lie within the
        /// bar's Minimum to Maximum range, or the ProgressBar setter throws.
        /// </summary>
        private void DataLoadProgressChanged(Int32 Percent)
        {
            this.Invoke(new Action(() =>
            {
                LoadDataProgressBar.Value = Percent;
            }));
        }
        /// <summary>
        /// Handles the end of history loading. Either the new data is applied to the settings,
        /// grids and charts, or the user is warned and nothing is applied.
        /// </summary>
        private void DataLoadCompleted(TesterData Data)
        {
            this.Invoke(new Action(() =>
            {
                // Cleared whether the load succeeded or failed, so the get-history button is back
                // to its idle caption in both cases.
                DataLoadCancellation = null;
                GetHistoryButton.Text = "Получить";
                // Success requires data, at least one candle and no errors. Anything else goes to
                // the warning branch.
                if (Data != null && Data.Candles.Length > 0 && Data.Errors.Length == 0)
                {
                    // With a connected terminal, live instrument parameters override the config
                    // values. A zero or non-positive reading leaves the existing config value in
                    // place.
                    if (ConnectorHelper.Connector.IsTerminalConnected)
                    {
                        if (Data.Settings.Exchange == StrategyInterface.ExchangeType.FORTS)
                        {
                            var stepCost = ConnectorHelper.Connector.getParam<Decimal>(Data.Settings.ClassCode, Data.Settings.SecCode, StrategyInterface.SecurityParams.StepPrice);
                            if (stepCost != 0)
                                Config.FORTS_StepCost = stepCost;

                            var BuyMargin = ConnectorHelper.Connector.getParam<Decimal>(Data.Settings.ClassCode, Data.Settings.SecCode, StrategyInterface.SecurityParams.BuyDeposit);
                            var SellMargin = ConnectorHelper.Connector.getParam<Decimal>(Data.Settings.ClassCode, Data.Settings.SecCode, StrategyInterface.SecurityParams.SellDeposit);
                            // The larger of the buy and sell deposits is used as the initial
                            // margin. For example, a buy deposit of 12000 and a sell deposit of
                            // 13500 store 13500.
                            var Margin = Math.Max(BuyMargin, SellMargin);
                            if (Margin > 0)
                                Config.FORTS_InitialMargin = Margin;

                        }
                        else if (Data.Settings.Exchange == StrategyInterface.ExchangeType.MICEX || Data.Settings.Exchange == StrategyInterface.ExchangeType.MICEX || Data.Settings.Exchange == StrategyInterface.ExchangeType.SPBXM)
                        {
                            var lotSize = ConnectorHelper.Connector.getParam<Int32>(Data.Settings.ClassCode, Data.Settings.SecCode, StrategyInterface.SecurityParams.LotSize);
                            if (lotSize != 0)
                                Config.MICEX_LotSize = lotSize;
                        }
                    }
                    // The settings group is only enabled once valid data exists, so settings
                    // cannot be edited before a successful load.
                    TesterSettingsGroupBox.Enabled = true;
                    Config.StepPrice = Data.StepPrice;
                    // Rebuilds the selectable price types from the indicators that came with the
                    // loaded data.
                    Config.UpdatePriceTypeList(Data.Indicators);
                    
                    // Data is assigned before the bindings are reset and the charts are drawn,
                    // because ShowFrames and the export button work from this field.
                    this.Data = Data;
                    // ResetBindings makes the bound settings controls re-read the values
                    // changed above (Mono's ResetCurrentItem doesn't re-read them).
                    this.TesterConfigBS.ResetBindings(false);
                    // Both the graph and the table paging restart at page 1, because page numbers
                    // from earlier data may not exist in the new data.
                    this.GraphPageNumber = 1;
                    this.PageNumber = 1;
                    if (Data != null)
                    {
                        // The filter and both date pickers are set to the full loaded range.
                        this.filter.BeginDate = Data.BeginDate;
                        this.filter.EndDate = Data.EndDate;
                        HistoryBeginDateTimePicker.Value = Data.BeginDate;
                        HistoryEndDateTimePicker.Value = Data.EndDate;

                        // Price columns show as many decimals as the instrument's scale. For
                        // example, a Scale of 2 gives the format "F2", so 123.4 displays as
                        // 123.40.
                        this.priceDataGridViewTextBoxColumn.DefaultCellStyle.Format = "F" + Data.Scale;
                        this.oPENPRICEDataGridViewTextBoxColumn.DefaultCellStyle.Format = "F" + Data.Scale;
                        this.cLOSEPRICEDataGridViewTextBoxColumn.DefaultCellStyle.Format = "F" + Data.Scale;

                        ShowFrames();
                        DrawChartGraph(Data);
                    }
                }
                else
                {
                    // On failure the progress bar is cleared.
                    LoadDataProgressBar.Value = 0;
                    // If Data is not null, has no errors and has no candles, error stays empty and
                    // the message shows only its first line.
                    string error = String.Empty;
                    if (Data == null)
                    {
                        error = "Не удалось получить требуемые данные.";
                    }
                    else if (Data != null && Data.Errors.Length > 0)
                    {
                        // Each error message goes on its own line in the warning box.
                        error = string.Join("\n", Data.Errors);
                    }
                    MessageBox.Show(this, "Ошибка получения истории котировок. \n" + error, "Ошибка", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }));
        }
        #region Stats
        /// <summary>
        /// Replaces the Operation enum value with Russian text and applies the buy or sell colours
        /// from the Colors table. Any other value, and every other column, is left unchanged.
        /// </summary>
        private void TradesDataGridView_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            DataGridView grid = sender as DataGridView;
            // The row index is checked against the grid's bounds; events outside 0 to Rows.Count -
            // 1 are ignored.
            if (e.RowIndex < 0 || e.RowIndex > grid.Rows.Count - 1)
                return;

            if (grid.Columns[e.ColumnIndex].DataPropertyName == "Operation")
            {
                switch (e.Value)
                {
                    case StrategyInterface.Operation.Buy:
                        {
                            e.Value = "Покупка";
                            e.CellStyle.BackColor = Colors["BUYBackColor"];
                            e.CellStyle.SelectionBackColor = Colors["BUYSelectionBackColor"];
                            e.CellStyle.ForeColor = Colors["BUYTextColor"];
                            e.CellStyle.SelectionForeColor = Colors["BUYTextColor"];
                            break;
                        }
                    case StrategyInterface.Operation.Sell:
                        {
                            e.Value = "Продажа";
                            e.CellStyle.BackColor = Colors["SELLBackColor"];
                            e.CellStyle.SelectionBackColor = Colors["SELLSelectionBackColor"];
                            e.CellStyle.ForeColor = Colors["SELLTextColor"];
                            e.CellStyle.SelectionForeColor = Colors["SELLTextColor"];
                            break;
                        }
                }
            }
        }
        /// <summary>
        /// Builds the report shown for a run. Each detail row holds four values in the column order
        /// LongAndShort, LongOnly, ShortOnly, BuyAndHold. Each value is looked up by the same
        /// integer key in that type's statistic dictionary.
        /// </summary>
        private List<ReportRow> CreateReport(TesterStatement[] Statements, TesterData Data)
        {
            Dictionary<Int32, String> mega;
            Dictionary<Int32, String> megaL;
            Dictionary<Int32, String> megaS;
            Dictionary<Int32, String> megaBH;

            // The first statement of each type supplies its statistics. When a type is absent, 60
            // empty strings keyed 0 to 59 are used instead, so every lookup below still succeeds
            // and that column shows blank.
            if (Statements.Any(a => a.StType == StatementType.LongAndShort))
                mega = Statements.FirstOrDefault(a => a.StType == StatementType.LongAndShort).GetStatistic();
            else
            {
                mega = new Dictionary<Int32, String>();
                for (Int32 i = 0; i < 60; i++)
                {
                    mega.Add(i, String.Empty);
                }
            }

            if (Statements.Any(a => a.StType == StatementType.LongOnly))
                megaL = Statements.FirstOrDefault(a => a.StType == StatementType.LongOnly).GetStatistic();
            else
            {
                megaL = new Dictionary<Int32, String>();
                for (Int32 i = 0; i < 60; i++)
                {
                    megaL.Add(i, String.Empty);
                }
            }

            if (Statements.Any(a => a.StType == StatementType.ShortOnly))
                megaS = Statements.FirstOrDefault(a => a.StType == StatementType.ShortOnly).GetStatistic();
            else
            {
                megaS = new Dictionary<Int32, String>();
                for (Int32 i = 0; i < 60; i++)
                {
                    megaS.Add(i, String.Empty);
                }
            }

            if (Statements.Any(a => a.StType == StatementType.BuyAndHold))
                megaBH = Statements.FirstOrDefault(a => a.StType == StatementType.BuyAndHold).GetStatistic();
            else
            {
                megaBH = new Dictionary<Int32, String>();
                for (Int32 i = 0; i < 60; i++)
                {
                    megaBH.Add(i, String.Empty);
                }
            }


            // Rows are added in display order. Section titles are built with true and a name only,
            // detail rows with a name and four values, and blank separators with no arguments.
            List<ReportRow> Report = new List<ReportRow>();

            var rowGeneral = new ReportRow("Общее", true);
            var rowInstrument = new ReportRow("Инструмент: " + Data.SecCode, false);
            var rowStrategy = new ReportRow("Стратегия: " + Data.StrategyName, false);
            // The interval comes from the first non-empty statement. If every statement is empty,
            // the interval row is left out completely.
            var row4 = Statements.FirstOrDefault(s=>!s.IsEmpty);
            ReportRow rowInterval = row4!=null ? new ReportRow(String.Format("Интервал: {0} - {1}",row4.BeginDate, row4.EndDate), false) : null;
            var rowSettings = new ReportRow("Временной интервал баров: " + Data.TimeFrame + " мин.", false);
            var rowEmpty = new ReportRow();

            Report.Add(rowGeneral);
            Report.Add(rowInstrument);
            Report.Add(rowStrategy);
            if (rowInterval!=null)
                Report.Add(rowInterval);
            Report.Add(rowSettings);
            Report.Add(rowEmpty);

            var rowFinancialResult = new ReportRow("Финансовый результат",true);
            // Keys 1 to 4 give the profit figures. The dictionaries returned by GetStatistic must
            // contain every key read here, or the Dictionary indexer throws KeyNotFoundException.
            var row7 = new ReportRow("Прибыль в руб.", mega[1], megaL[1], megaS[1], megaBH[1]);
            var row8 = new ReportRow("Прибыль в %", mega[2], megaL[2], megaS[2], megaBH[2]);
            var row9 = new ReportRow("Прибыль в % годовых", mega[3], megaL[3], megaS[3], megaBH[3]);
            var row10 = new ReportRow("Прибыль в пунктах", mega[4], megaL[4], megaS[4], megaBH[4]);
            var rowEmpty2 = new ReportRow();

            Report.Add(rowFinancialResult);
            Report.Add(row7);
            Report.Add(row8);
            Report.Add(row9);
            Report.Add(row10);
            Report.Add(rowEmpty2);

            var rowAccountability = new ReportRow("Отчетность", true);
            // Keys 5 to 9 give the capital, income, loss, commission and current-funds figures.
            var row11 = new ReportRow("Стартовый капитал в руб.", mega[5], megaL[5], megaS[5], megaBH[5]);
            var row12 = new ReportRow("Полученный доход в руб. (без учета комиссии)", mega[6], megaL[6], megaS[6], megaBH[6]);
            var row13 = new ReportRow("Полученный убыток в руб. (без учета комиссии)", mega[7], megaL[7], megaS[7], megaBH[7]);
            var row14 = new ReportRow("Комиссия в руб.", mega[8], megaL[8], megaS[8], megaBH[8]);
            var row15 = new ReportRow("Текущие средства в руб.", mega[9], megaL[9], megaS[9], megaBH[9]);
            var rowEmpty3 = new ReportRow();

            Report.Add(rowAccountability);
            Report.Add(row11);
            Report.Add(row12);
            Report.Add(row13);
            Report.Add(row14);
            Report.Add(row15);
            Report.Add(rowEmpty3);

            var rowPortfolio = new ReportRow("Портфель", true);
            // Keys 10 to 16 give the portfolio extremes and the drawdown with its date.
            var row16 = new ReportRow("Максимальная стоимость портфеля в руб.", mega[10], megaL[10], megaS[10], megaBH[10]);
            var row17 = new ReportRow("Дата максимальной стоимости портфеля", mega[11], megaL[11], megaS[11], megaBH[11]);
            var row18 = new ReportRow("Минимальная стоимость портфеля в руб.", mega[12], megaL[12], megaS[12], megaBH[12]);
            var row19 = new ReportRow("Дата минимальной стоимости портфеля", mega[13], megaL[13], megaS[13], megaBH[13]);
            var row20 = new ReportRow("Максимальная просадка в руб.", mega[14], megaL[14], megaS[14], megaBH[14]);
            var row21 = new ReportRow("Максимальная просадка в %", mega[15], megaL[15], megaS[15], megaBH[15]);
            var row22 = new ReportRow("Дата максимальной просадки", mega[16], megaL[16], megaS[16], megaBH[16]);
            var rowEmpty4 = new ReportRow();

            Report.Add(rowPortfolio);
            Report.Add(row16);
            Report.Add(row17);
            Report.Add(row18);
            Report.Add(row19);
            Report.Add(row20);
            Report.Add(row21);
            Report.Add(row22);
            Report.Add(rowEmpty4);

            var rowTrades = new ReportRow("Торговля", true);
            // Keys 17 and 18 give the trade counts. Key 19 is never read, so the profitable-trades
            // section below starts at key 20.
            var row23 = new ReportRow("Всего полных сделок", mega[17], megaL[17], megaS[17], megaBH[17]);
            var row24 = new ReportRow("Прибыльные/Убыточные", mega[18], megaL[18], megaS[18], megaBH[18]);
            var rowEmpty5 = new ReportRow();

            Report.Add(rowTrades);
            Report.Add(row23);
            Report.Add(row24);
            Report.Add(rowEmpty5);

            var rowGain = new ReportRow("Прибыльные сделки (с учетом комиссии)", true);
            // Keys 20 to 32 fill the profitable-trades section: the counts, the series, and then
            // the average, maximum and minimum profit, each in roubles, percent and points.
            var row25 = new ReportRow("Всего", mega[20], megaL[20], megaS[20], megaBH[20]);
            var row26 = new ReportRow("Лонг", mega[21], megaL[21], megaS[21], megaBH[21]);
            var row27 = new ReportRow("Шорт", mega[22], megaL[22], megaS[22], megaBH[22]);
            var row28 = new ReportRow("Серия", mega[23], megaL[23], megaS[23], megaBH[23]);
            var row29 = new ReportRow("Средняя прибыль в руб.", mega[24], megaL[24], megaS[24], megaBH[24]);
            var row30 = new ReportRow("Средняя прибыль в %", mega[25], megaL[25], megaS[25], megaBH[25]);
            var row31 = new ReportRow("Средняя прибыль в пунктах", mega[26], megaL[26], megaS[26], megaBH[26]);
            var row32 = new ReportRow("Максимальная прибыль в руб.", mega[27], megaL[27], megaS[27], megaBH[27]);
            var row33 = new ReportRow("Максимальная прибыль в %", mega[28], megaL[28], megaS[28], megaBH[28]);
            var row34 = new ReportRow("Максимальная прибыль в пунктах", mega[29], megaL[29], megaS[29], megaBH[29]);
            var row35 = new ReportRow("Минимальная прибыль в руб.", mega[30], megaL[30], megaS[30], megaBH[30]);
            var row36 = new ReportRow("Минимальная прибыль в %", mega[31], megaL[31], megaS[31], megaBH[31]);
            var row37 = new ReportRow("Минимальная прибыль в пунктах", mega[32], megaL[32], megaS[32], megaBH[32]);
            var rowEmpty6 = new ReportRow();

            Report.Add(rowGain);
            Report.Add(row25);
            Report.Add(row26);
            Report.Add(row27);
            Report.Add(row28);
            Report.Add(row29);
            Report.Add(row30);
            Report.Add(row31);
            Report.Add(row32);
            Report.Add(row33);
            Report.Add(row34);
            Report.Add(row35);
            Report.Add(row36);
            Report.Add(row37);
            Report.Add(rowEmpty6);

            var rowLoss = new ReportRow("Убыточные сделки (с учетом комиссии)", true);
            // Keys 33 to 45 fill the losing-trades section in the same layout as the profitable
            // section.
            var row38 = new ReportRow("Всего", mega[33], megaL[33], megaS[33], megaBH[33]);
            var row39 = new ReportRow("Лонг", mega[34], megaL[34], megaS[34], megaBH[34]);
            var row40 = new ReportRow("Шорт", mega[35], megaL[35], megaS[35], megaBH[35]);
            var row41 = new ReportRow("Серия", mega[36], megaL[36], megaS[36], megaBH[36]);
            var row42 = new ReportRow("Средний убыток в руб.", mega[37], megaL[37], megaS[37], megaBH[37]);
            var row43 = new ReportRow("Средний убыток в %", mega[38], megaL[38], megaS[38], megaBH[38]);
            var row44 = new ReportRow("Средний убыток в пунктах", mega[39], megaL[39], megaS[39], megaBH[39]);
            var row45 = new ReportRow("Максимальный убыток в руб.", mega[40], megaL[40], megaS[40], megaBH[40]);
            var row46 = new ReportRow("Максимальный убыток в %", mega[41], megaL[41], megaS[41], megaBH[41]);
            var row47 = new ReportRow("Максимальный убыток в пунктах", mega[42], megaL[42], megaS[42], megaBH[42]);
            var row48 = new ReportRow("Минимальный убыток в руб.", mega[43], megaL[43], megaS[43], megaBH[43]);
            var row49 = new ReportRow("Минимальный убыток в %", mega[44], megaL[44], megaS[44], megaBH[44]);
            var row50 = new ReportRow("Минимальный убыток в пунктах", mega[45], megaL[45], megaS[45], megaBH[45]);
            var rowEmpty7 = new ReportRow();

            Report.Add(rowLoss);
            Report.Add(row38);
            Report.Add(row39);
            Report.Add(row40);
            Report.Add(row41);
            Report.Add(row42);
            Report.Add(row43);
            Report.Add(row44);
            Report.Add(row45);
            Report.Add(row46);
            Report.Add(row47);
            Report.Add(row48);
            Report.Add(row49);
            Report.Add(row50);
            Report.Add(rowEmpty7);

            var rowCoeff = new ReportRow("Коэффициенты", true);
            // Keys 46 to 51 give the ratios. Keys 0 and 52 to 59 are not shown in the report.
            var row51 = new ReportRow("Коэффициент Прибыль/Убыток", mega[46], megaL[46], megaS[46], megaBH[46]);
            var row52 = new ReportRow("Средняя прибыль/Средний убыток", mega[47], megaL[47], megaS[47], megaBH[47]);
            var row53 = new ReportRow("Коэффициент прибыльности", mega[48], megaL[48], megaS[48], megaBH[48]);
            var row54 = new ReportRow("Коэффициент покрытия", mega[49], megaL[49], megaS[49], megaBH[49]);
            var row55 = new ReportRow("Коэффициент удачи", mega[50], megaL[50], megaS[50], megaBH[50]);
            var row56 = new ReportRow("Пессимистичная норма прибыли", mega[51], megaL[51], megaS[51], megaBH[51]);

            Report.Add(rowCoeff);
            Report.Add(row51);
            Report.Add(row52);
            Report.Add(row53);
            Report.Add(row54);
            Report.Add(row55);
            Report.Add(row56);

            return Report;
        }
        #endregion

        /// <summary>
        /// Disposes the designer components container only on an explicit dispose, not from a
        /// finalizer, and then lets the base Form release its own resources.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
