using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using IxriLia.Components.Charting;
using IxriLia.Components.Log;
using IxriLia.Connector;
using IxriLia.Dialogs.Helpers;
using IxriLia.StrategyTester;
using StrategyInterface;
using System.Drawing;

namespace IxriLia.Dialogs
{
    public partial class TesterForm : Form
    {
        #region ОБРАБОТКА СОБЫТИЙ ФОРМЫ ГРАФИКА ACCOUNTGRAPH, КОНТЕКСТНОГО МЕНЮ И ДЕЙСТВИЙ ВНУТРИ НЕГО

        /// <summary>
        /// Обработка событий изменения границ области графика, для расчета положения и размера оси Y
        /// Расчитываются размеры и положение графика в соответствии с видимой частью графика
        /// </summary>
        private void Change_AccountGraph_YAxisScale()
        {
            // Only the first chart area is rescaled; the handler below also triggers only for area
            // index 0.
            ChartArea Area = AccountGraph.ChartAreas[0];

            //получаем начало области и конец области в неотрицательных числах
            int pointStart = (int)Area.AxisX.ScaleView.ViewMinimum;
            // ViewMinimum and ViewMaximum are truncated to point indexes. They are used as
            // Skip/Take counts, so the X axis is assumed to be indexed by point number rather than
            // by date.
            int pointEnd = (int)Area.AxisX.ScaleView.ViewMaximum;
            // Take(pointCount) excludes the point at pointEnd itself.
            int pointCount = pointEnd - pointStart;

            //Для каждой области на графике, в каждой серии, пропускаем нужное кол-во точек и берем нужное кол-во
            //непустых точек. Для каждого участка определяем Его минимальное и максимальное значение.
            var result = AccountGraph.Series.Where(s => s.ChartArea == Area.Name)
               .Select(a => a.Points.Skip(pointStart).Take(pointCount).Where(p => !p.IsEmpty))
               .Select(a => new
               {
                   min = a.Select(y => y.YValues.Min()).DefaultIfEmpty().Min(),
                   max = a.Select(y => y.YValues.Max()).DefaultIfEmpty().Max(),
                   count = a.Count()
               }

                  );
            // A LINQ Select never returns null, so this check always passes. A series with no
            // visible non-empty points yields count 0 and is filtered out below.
            if (result != null)
            {
                // When no series has visible points, DefaultIfEmpty makes both max and min 0. The
                // range check below then skips rescaling.
                double max_result = result.Where(a => a.count > 0).Select(a => a.max).DefaultIfEmpty().Max();
                double min_result = result.Where(a => a.count > 0).Select(a => a.min).DefaultIfEmpty().Min();
                double epsilon = 0.000_001;

                // Only rescale when there is a real range; when |max| and |min| are within 1e-6 of
                // each other or max <= min, the Y views are left as they were. This also skips
                // rescaling for a symmetric range such as -5..5, because only absolute values are
                // compared.
                if (!(Math.Abs(Math.Abs(max_result) - Math.Abs(min_result)) < epsilon) && max_result > min_result)
                {
                    // The grid step is one decimal order below the range. Example: min 120, max
                    // 180 gives range 60, Log10 = 1.78, floor 1, minus 1 = 0, so step_2 = 1. A
                    // range of 0.5 gives floor(-0.30) - 1 = -2, so step_2 = 0.01.
                    double step_1 = Math.Floor(Math.Log10(max_result - min_result)) - 1;
                    double step_2 = Math.Pow(10, step_1);

                    // The padding is 4% of the range on each side. Example: range 60 gives
                    // search_range 2.4.
                    double search_range = ((max_result - min_result) / 100) * 4;
                    // The padded bottom is rounded down to a multiple of the step. Example: (120 -
                    // 2.4) / 1 = 117.6, floored to 117.
                    double start_point = Math.Floor((min_result - search_range) / step_2) * step_2;

                    // The size spans from start_point to max plus double padding, rounded up to
                    // the step. Example: 180 - 117 + 4.8 = 67.8, which becomes 68, so the view
                    // covers 117..185. The double padding covers both the top margin and the part
                    // of the bottom margin lost to rounding.
                    double scale_size = Math.Ceiling((max_result - start_point + (search_range * 2)) / step_2) * step_2;

                    // Both Y axes get the same position and size, so series on the primary and
                    // secondary axes stay aligned.
                    Area.AxisY.ScaleView.Position = start_point;
                    Area.AxisY2.ScaleView.Position = start_point;

                    Area.AxisY.ScaleView.Size = scale_size;
                    Area.AxisY2.ScaleView.Size = scale_size;
                }
            }
        }

        /// <summary>
        /// Обработка событий изменения границ области графика, вызывает Change_AccountGraph_YAxisScale()
        /// Возникает при увеличении, сжатии или прокрутке графика
        /// </summary>
        private void AccountGraph_AxisViewChanged(object sender, ViewEventArgs e)
        {
            // Проверка на то, что событие затрагивает Ось Х
            if (e.Axis.AxisName == AxisName.X && AccountGraph.ChartAreas.IndexOf(e.ChartArea) == 0)
            {
                // Only X-axis changes, such as zooming or scrolling in time, refit the Y axis to
                // the visible candles.
                Change_AccountGraph_YAxisScale();
            }
        }

        /// <summary>
        /// Обработка кнопки "Сохранить изображение"
        /// </summary>
        private void AG_SaveImage_toolStripMenuItem_Click(object sender, EventArgs e)
        {
            AccountGraph.ExtensionSaveImage();
        }

        /// <summary>
        /// Обработка кнопки "Скопировать в буфер"
        /// </summary>
        private void AG_CopyToClipboard_toolStripMenuItem_Click(object sender, EventArgs e)
        {
            AccountGraph.ExtensionCopyToClipboard();
        }

        /// <summary>
        /// Обработка кнопки "Предварительный просмотр"
        /// </summary>
        private void AG_PrintPreview_ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            AccountGraph.ExtensionPrintPreview();
        }

        /// <summary>
        /// Обработка кнопки "Печать"
        /// </summary>
        private void AG_Print_ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            AccountGraph.ExtensionPrint();
        }

        #endregion

        #region ОБРАБОТКА СОБЫТИЙ ШТАТНОЙ ТОРГОВОЙ СИСТЕМЫ (ТИП ГРАФИКА, КОЛ-ВО ВИДИМЫХ СВЕЧЕЙ, ОБЪЕМ)

        /// <summary>
        /// Обработчик нажатия на кнопки для смене характера построения свечи или демонстрирования объема
        /// </summary>
        private void THCM_SetPriceType_ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ToolStripMenuItem button = sender as ToolStripMenuItem;

            if (button != null)
            {
                if (button.Tag != null)
                {
                    // The menu item's Tag holds the graph type id. Items without a Tag are
                    // ignored, and a Tag that does not convert to an integer throws an exception.
                    int id = Convert.ToInt32(button.Tag);
                    TGSettings.GraphTypeValue = id;
                }
            }
        }

        /// <summary>
        /// Метод обработки выбора объема в контекстном меню
        /// </summary>

        private void THCM_ShowVolume_ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            TGSettings.ShowVolume = !TGSettings.ShowVolume;
        }

        /// <summary>
        /// Метод обработки выбора отображения сделок
        /// </summary>
        private void THCM_ShowTrades_ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            TGSettings.ShowPosSize = !TGSettings.ShowPosSize;
        }

        /// <summary>
        /// Обработка события выбора обновления графика
        /// </summary>
        private void THCM_Refresh_toolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (Data != null) DrawChartGraph(Data);
        }

        /// <summary>
        /// Обработка кнопки "Сохранить изображение"
        /// </summary>
        private void THCM_SaveImage_toolStripMenuItem_Click(object sender, EventArgs e)
        {
            chart1.ExtensionSaveImage();
        }

        /// <summary>
        /// Обработка кнопки "Скопировать в буфер"
        /// </summary>
        private void THCM_CopyToClipboard_toolStripMenuItem_Click(object sender, EventArgs e)
        {
            chart1.ExtensionCopyToClipboard();
        }

        /// <summary>
        /// Обработка кнопки "Предварительный просмотр"
        /// </summary>
        private void THCM_PrintPreview_ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            chart1.ExtensionPrintPreview();
        }

        /// <summary>
        /// Обработка кнопки "Печать"
        /// </summary>
        private void THCM_Print_ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            chart1.ExtensionPrint();
        }

        #endregion

        #region ОБРАБОТКА СОБЫТИЙ ФОРМЫ
        /// <summary>
        /// Установка списка настроек на форму
        /// </summary>
        private void SetSecurityList()
        {
            SecurityListComboBox.DataBindings.Clear();

            SecurityListComboBox.DisplayMember = nameof(Settings_item.TesterStrategyName);

            // Settings whose strategy name is "Нет" are excluded from the list.
            var w = SettingsHelper.GetSettingsList().Where(a => a.StrategyName != "Нет").ToList();

            if (w.Count > 0)
            {
                SecurityListComboBox.GroupMember = nameof(Settings_item.TabGroupName);

                SecurityListComboBox.DataSource = w;

                //Выбираем необходимый элемент в комбобоксе
                //это может являться как сохраненный элемен в настройках, либо
                //элемент, с котрого необходимо начать работу
                ISettings item1 = SecurityListComboBox.Items.Cast<ISettings>()
                    .FirstOrDefault(s => s.id == SelectedSettingsID);

                if (item1 != null)
                {
                    int index2 = SecurityListComboBox.Items.IndexOf(item1); //Выбранный элемент в списке

                    // item1 comes from Items, so IndexOf normally finds it. The fallback to 0
                    // guards against a -1 result. If no item matches SelectedSettingsID, the
                    // selection is left as the data source set it.
                    SecurityListComboBox.SelectedIndex = (index2 >= 0) ? index2 : 0;
                }
            }
            else
            {
                // When no real settings exist, a placeholder list is bound so the combo box still
                // has an item at index 0.
                SecurityListComboBox.DataSource = SettingsHelper.GetFakeList();
                SecurityListComboBox.SelectedIndex = 0;
            }

        }

        /// <summary>
        /// Событие выбора необходимого инструмента
        /// </summary>
        private void SecurityListComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            int index = SecurityListComboBox.SelectedIndex;

            //проверка выбранного индекса
            if (index >= 0 && index < SecurityListComboBox.Items.Count)
            {
                // Choosing another instrument disables the tester settings and resets load
                // progress, because previously loaded data no longer matches the selection.
                LoadDataProgressBar.Value = 0;
                TesterSettingsGroupBox.Enabled = false;

                Settings_item settings = SecurityListComboBox.Items[index] as Settings_item;

                Dconfig.Settings = settings; // сохранить выбранные параметры
                // The groups bound to isMICEX / isFORTS re-read them (Mono doesn't on its own).
                TesterDataConfigBS.ResetBindings(false);
            }
        }

        /// <summary>
        /// Выбор файла с котировками
        /// </summary>
        private void SelectFileButton_Click(object sender, EventArgs e)
        {
            if (OpenHistoryFileDialog.ShowDialog() == DialogResult.OK)
            {
                Dconfig.HistoryFilePath = OpenHistoryFileDialog.FileName;
                FilePathTextBox.Text = OpenHistoryFileDialog.FileName;
            }
        }

        /// <summary>
        /// Нажатие на кнопку получить историю котировок
        /// </summary>
        private void GetHistoryButton_Click(object sender, EventArgs e)
        {
            // The same button starts and cancels the load, and its caption is the state flag. The
            // caption text must match the text set when a load starts.
            if (GetHistoryButton.Text == "Отмена")
            {
                if (DataLoadCancellation != null)
                {
                    DataLoadCancellation.Cancel();
                    // The source is dropped right after Cancel so a new load can start. A load
                    // only starts when DataLoadCancellation is null.
                    DataLoadCancellation = null;
                }

                GetHistoryButton.Text = "Получить";
                return;
            }

            // A terminal connection is required only when history is not loaded from a file.
            if (!(Dconfig.LoadHistoryFromFile) && ConnectorHelper.Connector.ConnectorState !=
                global::Connector.ConnectorState.Connected)
            {
                MessageBox.Show(this, "Нет соединения с терминалом QUIK",
                    "Ошибка получения истории котировок",
                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            // This only catches an empty path; a null path falls through to File.Exists, which
            // returns false for null.
            if (Dconfig.LoadHistoryFromFile && Dconfig.HistoryFilePath == string.Empty)
            {
                MessageBox.Show(this, "Необходимо указать файл с историей", "Ошибка", MessageBoxButtons.OK,
                        MessageBoxIcon.Warning);
                return;
            }

            if (Dconfig.LoadHistoryFromFile && !System.IO.File.Exists(Dconfig.HistoryFilePath))
            {
                MessageBox.Show(this, "Файл с историей не найден", "Ошибка", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            // The begin time must be strictly earlier than the end time; equal times are rejected.
            if (HistoryBeginDateTimePicker.Value < HistoryEndDateTimePicker.Value)
            {
                // This prevents a second concurrent load while a source is still held.
                if (DataLoadCancellation == null)
                {
                    GetHistoryButton.Text = "Отмена";
                    TesterSettingsGroupBox.Enabled = false;
                    LoadDataProgressBar.Value = 0;
                    WorkProgressBar.Value = 0;
                    ShowEmptyStatement();

                    DataLoadCancellation = new CancellationTokenSource();

                    // A file path is passed only when the combo box index is 1. Otherwise an empty
                    // string tells the loader to use the terminal.
                    // The strategy's indicators are read before the load task starts, so a failure
                    // there is caught here and ends the load as DataLoadCompleted does.
                    try
                    {
                        TesterData.LoadDataAsync(Dconfig, DataLoadCompleted,
                            DataLoadCancellation.Token, DataLoadProgressChanged, LoadHistoryFromComboBox.SelectedIndex == 1 ? FilePathTextBox.Text : string.Empty);
                    }
                    catch (Exception ex)
                    {
                        LogHelper.ErrorException("Ошибка получения истории котировок", ex);
                        DataLoadCompleted(null);
                    }
                }
            }
            else
            {
                MessageBox.Show(this, "Время начала интервала должно быть меньшего его конца",
                    "Ошибка получения истории котировок", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// Событие нажатия на кнопку расчета
        /// </summary>
        private void StartButton_Click(object sender, EventArgs e)
        {
            if (StartButton.Text == "Отмена")
            {
                if (CalculationCancellation != null)
                {
                    // Keys are copied to an array first, because assigning through the indexer
                    // while enumerating Keys would invalidate the enumerator.
                    foreach (StatementType k in TotalProgress.Keys.ToArray())
                    {
                        TotalProgress[k] = 0;
                    }

                    CalculationCancellation.Cancel();
                    CalculationCancellation = null;
                }

                StartButton.Text = "Рассчитать";
                return;
            }

            if (CalculationCancellation == null)
            {
                // Statements is refilled on every run. Variants that are turned off get an empty
                // statement now, and calculated variants are expected to be added by
                // CalculationCompleted.
                Statements.Clear();

                StartButton.Text = "Отмена";

                List<StatementType> statementsTypes = new List<StatementType>();

                if (Config.CalculateLongAndShort)
                    statementsTypes.Add(StatementType.LongAndShort);
                else
                    Statements.Add(new TesterStatement(StatementType.LongAndShort, Config));

                if (Config.CalculateOnlyLong)
                    statementsTypes.Add(StatementType.LongOnly);
                else
                    Statements.Add(new TesterStatement(StatementType.LongOnly, Config));

                if (Config.CalculateOnlyShort)
                    statementsTypes.Add(StatementType.ShortOnly);
                else
                    Statements.Add(new TesterStatement(StatementType.ShortOnly, Config));

                if (Config.CalculateBuyAndHold)
                    statementsTypes.Add(StatementType.BuyAndHold);
                else
                    Statements.Add(new TesterStatement(StatementType.BuyAndHold, Config));

                // Progress is tracked only for the variants actually being calculated, with each
                // starting at 0.
                TotalProgress = statementsTypes.ToDictionary(k => k, v => 0);

                CalculationCancellation = new CancellationTokenSource();

                foreach (StatementType type in statementsTypes)
                {
                    // Each tester gets its own copy of the config, so the Buy-and-Hold price
                    // overrides do not affect the other variants or the form's Config.
                    TesterConfig config = (TesterConfig)Config.Clone();
                    if (type == StatementType.BuyAndHold)
                    {
                        // Buy-and-Hold is forced to fixed open and close price types, whatever the
                        // user has chosen.
                        config.OpenPriceType = 0;
                        config.ClosePriceType = 1;
                    }

                    Tester tester = new Tester(Data, config, type);
                    // All variants run concurrently and share one cancellation token, so one
                    // Cancel stops all of them.
                    tester.Start(CalculationCompleted, CalculationCancellation.Token, CalculationProgressChanged);
                }

                // The grids are cleared to empty statements while the calculation runs.
                ShowEmptyStatement();
            }
        }

        /// <summary>
        /// Заполнить данные о котировках
        /// </summary>
        private void ShowFrames()
        {
            if (Data != null && Data.Candles.Length > 0)
            {
                // PageNumber is 1-based, as the first-page button sets it to 1.
                FramesDataDGV.DataSource = Data.getFrames(PageNumber, PageSize);
                FramesNavLabel.Text = $"{PageNumber}/{Data.getPageCount(PageSize)}";
            }
        }

        /// <summary>
        /// Нажатие на кнопку: <
        /// </summary>
        private void PreviousFrameToolStripButton_Click(object sender, EventArgs e)
        {
            if (Data != null && Data.Candles.Length > 0 && Data.HasPage(PageNumber - 1, PageSize))
            {
                PageNumber--;
                ShowFrames();
            }
        }

        /// <summary>
        /// Нажатие на кнопку: >
        /// </summary>
        private void NextFrameToolStripButton_Click(object sender, EventArgs e)
        {
            if (Data != null && Data.Candles.Length > 0 && Data.HasPage(PageNumber + 1, PageSize))
            {
                PageNumber++;
                ShowFrames();
            }
        }

        /// <summary>
        /// Нажатие на кнопку: |<
        /// </summary>
        private void StartFrameToolStripButton_Click(object sender, EventArgs e)
        {
            if (Data != null && Data.Candles.Length > 0 && Data.HasPage(1, PageSize))
            {
                PageNumber = 1;
                ShowFrames();
            }
        }

        /// <summary>
        /// Нажатие на кнопку: >|
        /// </summary>
        private void EndFrameToolStripButton_Click(object sender, EventArgs e)
        {
            if (Data != null && Data.Candles.Length > 0)
            {
                var pageCount = Data.getPageCount(PageSize);
                // With a single page, the method does nothing because the user is already on the
                // last page.
                if (pageCount > 1)
                {
                    PageNumber = pageCount;
                    ShowFrames();
                }
            }
        }

        /// <summary>
        /// Обработка событий выбора кол-ва кадров на странице
        /// </summary>
        private void FramesPageSizeComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Пересчитываем страницы с данными
            PageNumber = 1;
            // Changing the page size always resets to the first page, because the old page number
            // may not exist at the new size.
            PageSize = Convert.ToInt32(FramesPageSizeComboBox.SelectedItem);
            ShowFrames();
        }

        /// <summary>
        /// Метод заполнение компонентов формы данными
        /// </summary>
        private void ShowStatementData(TesterStatement[] Statements)
        {
            // Задать кол-во записей на страницу для сделок и лога
            foreach (TesterStatement statement in Statements)
            {
                if (!statement.IsEmpty)
                {
                    // Page sizes come from the filter and are applied only to statements with
                    // data. Empty statements keep their own defaults.
                    statement.Trades.PageSize = filter.TradesPageSize;
                    statement.FTrades.PageSize = filter.FTradesPageSize;
                    statement.Log.PageSize = filter.LogPageSize;
                }
            }

            // The binding list wraps the caller's array, so the grids show these exact statement
            // objects.
            StatementBS.DataSource = new BindingList<TesterStatement>(Statements);

            // Индекс первой программы в массиве, для которой расчитаны показатели 
            TesterStatement firstStatementWithData = Statements.FirstOrDefault(s => !s.IsEmpty);

            if (firstStatementWithData != null)
            {
                // The position of the first non-empty statement is selected, so the details show
                // real results instead of an empty variant. When all are empty, the binding
                // source's position is left as it is.
                var ind = Array.IndexOf(Statements, firstStatementWithData);

                StatementBS.Position = ind;

                // Задать начальные и конечные даты в фильтре
                filter.BeginDate = firstStatementWithData.BeginDate;
                filter.EndDate = firstStatementWithData.EndDate;
            }

            // The comparison report needs the loaded history; without it, the report grid is
            // cleared to an empty list, not null: after a null source Mono's grid doesn't rebind
            // its columns to the rows that come later, and every cell stays blank.
            ReportRowBS.DataSource = Data != null ? CreateReport(Statements, Data) : new List<ReportRow>();

            ReDrawTrades();
        }
        /// <summary>
        /// Метод задание пустого отчета
        /// </summary>
        private void ShowEmptyStatement()
        {
            // One empty statement per variant, in the same order that StartButton_Click uses, so
            // grid rows keep a fixed order.
            TesterStatement[] EmtyStatement = new TesterStatement[]
            {
                new TesterStatement(StatementType.LongAndShort, Config),
                new TesterStatement(StatementType.LongOnly, Config),
                new TesterStatement(StatementType.ShortOnly, Config),
                new TesterStatement(StatementType.BuyAndHold, Config)
            };

            ShowStatementData(EmtyStatement);
        }
        #endregion

        #region ОБРАБОТКА СОБЫТИЙ НАВИГАЦИИ ПО СТРАНИЦЕ СДЕЛОК.

        /// <summary>
        /// Обработка кнопок перехода на страницу сделок : "<"
        /// </summary>
        private void TradesPreviosPageToolStripButton_Click(object sender, EventArgs e)
        {
            TesterStatement s = StatementBS.Current as TesterStatement;

            if (s != null)
            {
                s.Trades.PreviousPage();
            }
        }

        /// <summary>
        /// Обработка кнопок перехода на страницу сделок : ">"
        /// </summary>
        private void TradesNextPageToolStripButton_Click(object sender, EventArgs e)
        {
            TesterStatement s = StatementBS.Current as TesterStatement;

            if (s != null)
            {
                s.Trades.NextPage();
            }
        }

        /// <summary>
        /// Обработка кнопок перехода на страницу сделок :"|<"
        /// </summary>
        private void TradesStartPageToolStripButton_Click(object sender, EventArgs e)
        {
            if (StatementBS.Current is TesterStatement s && s.Trades != null)
            {
                s.Trades.CurrentPageNumber = 1;
            }
        }

        /// <summary>
        /// Обработка кнопок перехода на страницу сделок :">|"
        /// </summary>
        private void TradesEndPageToolStripButton_Click(object sender, EventArgs e)
        {
            if (StatementBS.Current is TesterStatement s && s.Trades != null)
            {
                //Перейти на последнюю страницу
                s.Trades.CurrentPageNumber = s.Trades.TotalPages;
            }
        }
        #endregion

        #region ОБРАБОТКА СОБЫТИЙ НАВИГАЦИИ ПО СТРАНИЦЕ БОЕВЫХ ОПЕРАЦИЙ

        /// <summary>
        /// Обработка кнопок перехода на страницу боевых: "<"
        /// </summary>
        private void TOPreviosPageToolStripButton_Click(object sender, EventArgs e)
        {
            TesterStatement s = StatementBS.Current as TesterStatement;

            if (s != null)
            {
                s.FTrades.PreviousPage();
            }
        }

        /// <summary>
        /// Обработка кнопок перехода на страницу боевых: ">"
        /// </summary>
        private void TONextPageToolStripButton_Click(object sender, EventArgs e)
        {
            TesterStatement s = StatementBS.Current as TesterStatement;

            if (s != null)
            {
                s.FTrades.NextPage();
            }
        }

        /// <summary>
        /// Обработка кнопок перехода на страницу боевых: "|<"
        /// </summary>
        private void TOStartPageToolStripButton_Click(object sender, EventArgs e)
        {
            if (StatementBS.Current is TesterStatement s && s.FTrades != null)
            {
                s.FTrades.CurrentPageNumber = 1;
            }
        }
        /// <summary>
        /// Обработка кнопок перехода на страницу боевых: ">|"
        /// </summary>
        private void TOEndPageToolStripButton_Click(object sender, EventArgs e)
        {
            if (StatementBS.Current is TesterStatement s && s.FTrades != null)
            {
                s.FTrades.CurrentPageNumber = s.FTrades.TotalPages;
            }
        }

        #endregion

        #region ОБРАБОТКА СОБЫТИЙ НАВИГАЦИИ ПО СТРАНИЦЕ ЛОГА.

        /// <summary>
        /// Обработка кнопок перехода на страницу Log: "<"
        /// </summary>
        private void LogPreviosPageToolStripButton_Click(object sender, EventArgs e)
        {
            TesterStatement s = StatementBS.Current as TesterStatement;

            if (s != null)
            {
                s.Log.PreviousPage();
            }
        }

        /// <summary>
        /// Обработка кнопок перехода на страницу Log: ">"
        /// </summary>
        private void LogNextPageToolStripButton_Click(object sender, EventArgs e)
        {
            TesterStatement s = StatementBS.Current as TesterStatement;

            if (s != null)
            {
                s.Log.NextPage();
            }
        }

        /// <summary>
        /// Обработка кнопок перехода на страницу Log: "|<"
        /// </summary>
        private void LogStartPageToolStripButton_Click(object sender, EventArgs e)
        {
            if (StatementBS.Current is TesterStatement s && s.Log != null)
            {
                s.Log.CurrentPageNumber = 1;
            }
        }

        /// <summary>
        /// Обработка кнопок перехода на страницу Log: ">|"
        /// </summary>
        private void LogEndPageToolStripButton_Click(object sender, EventArgs e)
        {
            if (StatementBS.Current is TesterStatement s && s.Log != null)
            {
                s.Log.CurrentPageNumber = s.Log.TotalPages;
            }
        }

        #endregion

        #region ОБРАБОТКА СОБЫТИЙ СОХРАНЕНИЯ ДАННЫХ В БУФЕР ОБМЕНА ИЛИ ФАЙЛ КСВ

        /// <summary>
        /// Экспорт данных с разбивкой по страницам в CSV файл
        /// </summary>

        private void ExportStripMenuItem_Click(object sender, EventArgs e)
        {
            if (StatementBS.Current is TesterStatement s)
            {
                // The security code is added to the file name only when history is loaded.
                SaveFileDialog.FileName = $"TO_{DateTime.Now.ToString("yyyy.MM.dd")}_{Data?.Settings.SecCode}";
                DataGridViewHelper.ExportPagedListToCSV(s.FTrades, TradeOperationDataGridView, SaveFileDialog);
            }
        }

        /// <summary>
        /// Выгрузка данных с разбивкой по страницам в буфер обмена
        /// </summary>
        private void ClipboardStripMenuItem_Click(object sender, EventArgs e)
        {
            DataGridViewHelper.CopyToClipboard(TradeOperationDataGridView);
        }

        /// <summary>
        /// Экспорт сделок с разбивкой по страницам в CSV файл
        /// </summary>
        private void DealsExportStripMenuItem_Click(object sender, EventArgs e)
        {
            if (StatementBS.Current is TesterStatement s)
            {
                SaveFileDialog.FileName = $"Trades_{DateTime.Now.ToString("yyyy.MM.dd")}_{Data?.Settings.SecCode}";
                DataGridViewHelper.ExportPagedListToCSV(s.Trades, TradesDataGridView, SaveFileDialog);
            }
        }

        /// <summary>
        /// Выгрузка журнала сделок с разбивкой по страницам в буфер обмена
        /// </summary>
        private void DealsClipboardStripMenuItem_Click(object sender, EventArgs e)
        {
            DataGridViewHelper.CopyToClipboard(TradesDataGridView);
        }

        /// <summary>
        /// Выгрузка отчета между программами в CSV файл
        /// </summary>
        private void ExportStatementContextMenu_Click(object sender, EventArgs e)
        {
            if (Data != null)
            {
                SaveFileDialog.FileName = $"Statement_{DateTime.Now.ToString("yyyy.MM.dd")}_{Data.Settings.SecCode}";
                DataGridViewHelper.ExportToCSV(StatementDataGridView, SaveFileDialog);
            }
        }

        /// <summary>
        /// Выгрузка отчета между программами в буфер обмена
        /// </summary>
        private void ClipboardStatementContextMenu_Click(object sender, EventArgs e)
        {
            DataGridViewHelper.CopyToClipboard(StatementDataGridView);
        }

        /// <summary>
        /// Выгрузка лга с разбивкой на страницы в файл CSV
        /// </summary>
        private void LogExportStripMenuItem_Click(object sender, EventArgs e)
        {
            var s = StatementBS.Current as TesterStatement;

            if (s != null)
            {
                SaveFileDialog.FileName = $"TesterLog_{DateTime.Now:yyyy.MM.dd}_{Data?.Settings.SecCode}";
                DataGridViewHelper.ExportPagedListToCSV(s.Log, SecLogDGV, SaveFileDialog);
            }
        }

        /// <summary>
        /// Выгрузка лога в буфер обмена памяти
        /// </summary>
        private void LogClipboardStripMenuItem_Click(object sender, EventArgs e)
        {
            DataGridViewHelper.CopyToClipboard(SecLogDGV);
        }
        #endregion

        #region ШТАТНЫЕ ОБРАБОТКИ СОБЫТИЙ В DATAGRIDVIEW
        /// <summary>
        /// Штатная обработка событий окрашивания гридов (задний фон, цвет фона и текста)
        /// </summary>
        private void TradeOperationDataGridView_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            DataGridView dgv = sender as DataGridView;
            IList<FullTrade> resultList = (dgv?.DataSource as BindingSource)?.List as IList<FullTrade>;

            // Rows and columns outside the bound list are skipped; a new row or a header cell may
            // fall outside it.
            if (resultList == null
                || e.RowIndex < 0
                || e.RowIndex > resultList.Count - 1
                || e.ColumnIndex < 0
                || e.ColumnIndex > dgv.Columns.Count - 1)
                return;

            FullTrade row = resultList[e.RowIndex];
            string n = dgv.Columns[e.ColumnIndex].DataPropertyName;

            if (n == nameof(row.OPERATION))
            {
                if (row.OPERATION_TYPE == OprationType.Long)
                {
                    // BUY and SELL colours come from the Colors dictionary by key. A missing key
                    // throws an exception on every repaint.
                    e.CellStyle.BackColor = Colors["BUYBackColor"];
                    e.CellStyle.SelectionBackColor = Colors["BUYSelectionBackColor"];
                    e.CellStyle.ForeColor = Colors["BUYTextColor"];
                    e.CellStyle.SelectionForeColor = Colors["BUYTextColor"];
                }
                else
                {
                    e.CellStyle.BackColor = Colors["SELLBackColor"];
                    e.CellStyle.SelectionBackColor = Colors["SELLSelectionBackColor"];
                    e.CellStyle.ForeColor = Colors["SELLTextColor"];
                    e.CellStyle.SelectionForeColor = Colors["SELLTextColor"];
                }
            }
            else if (n == nameof(row.YIELD))
            {
                // Zero yield keeps the default style; only a positive or negative value is
                // coloured.
                if (row.YIELD > 0)
                {
                    e.CellStyle.Font = new Font(TradeOperationDataGridView.Font, FontStyle.Regular);
                    e.CellStyle.ForeColor = Color.Green;
                    e.CellStyle.SelectionForeColor = Color.Green;
                }
                else if (row.YIELD < 0)
                {
                    e.CellStyle.Font = new Font(TradeOperationDataGridView.Font, FontStyle.Regular);
                    e.CellStyle.ForeColor = Color.Red;
                    e.CellStyle.SelectionForeColor = Color.Red;
                }
            }
            else if (n == nameof(row.YIELD_IN_POINTS))
            {
                if (row.YIELD_IN_POINTS > 0)
                {
                    e.CellStyle.Font = new Font(TradeOperationDataGridView.Font, FontStyle.Regular);
                    e.CellStyle.ForeColor = Color.Green;
                    e.CellStyle.SelectionForeColor = Color.Green;
                }
                else if (row.YIELD_IN_POINTS < 0)
                {
                    e.CellStyle.Font = new Font(TradeOperationDataGridView.Font, FontStyle.Regular);
                    e.CellStyle.ForeColor = Color.Red;
                    e.CellStyle.SelectionForeColor = Color.Red;
                }
            }
        }

        private void StatementDataGridView_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            DataGridView dgv = sender as DataGridView;
            IList<ReportRow> resultList = (dgv?.DataSource as BindingSource)?.List as IList<ReportRow>;

            if (resultList == null
                || e.RowIndex < 0
                || e.RowIndex > resultList.Count - 1
                || e.ColumnIndex < 0
                || e.ColumnIndex > dgv.Columns.Count - 1)
                return;

            ReportRow row = resultList[e.RowIndex];
            string n = dgv.Columns[e.ColumnIndex].DataPropertyName;

            // Title rows of the report are styled bold white on steel blue in every column, so the
            // column name n is not used.
            if (row.IsTitle)
            {
                e.CellStyle.Font = new Font(StatementDataGridView.Font, FontStyle.Bold);
                e.CellStyle.BackColor = Color.SteelBlue;
                e.CellStyle.SelectionBackColor = Color.SteelBlue;
                e.CellStyle.ForeColor = Color.White;
                e.CellStyle.SelectionForeColor = Color.White;
            }
        }

        #endregion
    }
}
