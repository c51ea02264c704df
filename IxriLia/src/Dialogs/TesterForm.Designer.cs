using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using IxriLia.Dialogs.Controls;
using IxriLia.StrategyTester;

namespace IxriLia.Dialogs
{
    public partial class TesterForm
    {
        /// <summary>
        /// Создает объявленные элементы формы, раскладывает их по контейнерам (по именам) и подключает обработчики.
        /// </summary>
        private void InitializeComponent()
        {
            components = new Container();
            // Все поля-компоненты и колонки таблиц формы создаются конструктором по умолчанию
            foreach (FieldInfo f in typeof(TesterForm).GetFields(BindingFlags.Instance | BindingFlags.NonPublic)
                .Where(f => (typeof(Component).IsAssignableFrom(f.FieldType) || typeof(DataGridViewColumn).IsAssignableFrom(f.FieldType)) && f.GetValue(this) == null))
            {
                f.SetValue(this, Activator.CreateInstance(f.FieldType));
            }
            SuspendLayout();
            // Типы данных источников, как их задает конструктор форм; сами объекты назначаются в Load и Bindings.
            // Список отчетов сразу не пуст: Mono не переносит замену пустого списка родительского источника.
            StatementBS.DataSource = new BindingList<TesterStatement> { new TesterStatement(StatementType.LongAndShort, Config) };
            ReportRowBS.DataSource = typeof(ReportRow);
            TesterConfigBS.DataSource = typeof(TesterConfig);
            TesterDataConfigBS.DataSource = typeof(TesterDataConfig);

            #region Вкладки
            Text = "Тестирование стратегий";
            ClientSize = new Size(1000, 680);
            MinimumSize = new Size(800, 560);
            StartPosition = FormStartPosition.CenterScreen;
            TesterTabControl.Dock = DockStyle.Fill;
            Page(tabPage1, "Настройки"); Page(tabPage3, "Котировки"); Page(GraphTabPage, "График"); Page(ReportTabPage, "Отчет");
            Page(TradesTabPage, "Сделки"); Page(OperationsTabPage, "Полные сделки"); Page(CapitalTabPage, "Капитал"); Page(LogTabPage, "Лог");
            Controls.Add(TesterTabControl);
            #endregion

            #region Настройки: инструмент, история, параметры расчета
            Box(groupBox2, "Инструмент и стратегия", 8, 8, 480, 60, (object)Row(label6, "Стратегия:", SecurityListComboBox, 300));
            SecurityListComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            FilePathTextBox.ReadOnly = true; SelectFileButton.Text = "...";
            Box(groupBox1, "История котировок", 8, 72, 480, 230,
                Row(label13, "Источник:", LoadHistoryFromComboBox, 160), Row(FilePathTextBox, null, SelectFileButton, 30),
                Row(HistoryBeginDate_CheckBox, "Начало:", HistoryBeginDateTimePicker, 160), Row(HistoryEndDate_CheckBox, "Конец:", HistoryEndDateTimePicker, 160),
                Row(SkipPreAuctionTradingCB, "Без торгов до основной сессии", null, 0), Row(GetHistoryButton, "Получить", LoadDataProgressBar, 300));
            LoadHistoryFromComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            FilePathTextBox.Width = 400; SelectFileButton.Left = FilePathTextBox.Right + 6;
            LoadHistoryFromComboBox.Items.AddRange(new object[] { "Терминал QUIK", "Файл" });
            SkipPreAuctionTradingCB.Width = 300;
            foreach (var dtp in new[] { HistoryBeginDateTimePicker, HistoryEndDateTimePicker }) { dtp.Format = DateTimePickerFormat.Custom; dtp.CustomFormat = "dd.MM.yyyy HH:mm"; }
            OpenHistoryFileDialog.Filter = "Файлы истории (*.csv;*.txt)|*.csv;*.txt|Все файлы|*.*";

            Box(MICEXGroupBox, "Фондовый рынок", 8, 60, 220, 60, (object)Row(label10, "Лот:", MICEX_LotSize_NUD, 80));
            Box(FORTSGroupBox, "Срочный рынок", 236, 60, 230, 90, Row(label11, "ГО:", FORTS_InitialMargin_NUD, 100), Row(label12, "Шаг цены, руб.:", FORTS_StepCost_NUD, 100));
            Box(groupBox7, "Цены исполнения", 8, 156, 458, 180,
                Row(label19, "Открытие:", OpenPriceTypeCB, 300), Row(label20, "Проскальз. откр.:", OpenPriceSlippage_NUD, 100),
                Row(label21, "Закрытие:", ClosePriceTypeCB, 300), Row(label22, "Проскальз. закр.:", ClosePriceSlippage_NUD, 100), Row(label1, "Проскальз. стопов:", StopPriceSlippage_NUD, 100));
            Box(groupBox3, "Варианты расчета", 8, 342, 458, 90,
                Row(checkBox1, "Лонг и шорт", checkBox2, 110), Row(checkBox3, "Только шорт", checkBox4, 130));
            checkBox2.Text = "Только лонг"; checkBox4.Text = "Купил и держи";
            foreach (var cb in new[] { OpenPriceTypeCB, ClosePriceTypeCB }) cb.DropDownStyle = ComboBoxStyle.DropDownList;
            Box(TesterSettingsGroupBox, "Тестирование", 496, 8, 480, 480, Row(label5, "Капитал, руб.:", StartUpCapital_NUD, 120),
                MICEXGroupBox, FORTSGroupBox, groupBox7, groupBox3, Row(StartButton, "Рассчитать", WorkProgressBar, 300));
            StartButton.Location = new Point(8, 444); WorkProgressBar.Location = new Point(140, 446);
            TesterSettingsGroupBox.Enabled = false;
            foreach (var nud in new[] { StartUpCapital_NUD, MICEX_LotSize_NUD, FORTS_InitialMargin_NUD, FORTS_StepCost_NUD, OpenPriceSlippage_NUD, ClosePriceSlippage_NUD, StopPriceSlippage_NUD })
            {
                nud.Maximum = 1000000000; nud.DecimalPlaces = nud == StartUpCapital_NUD || nud == MICEX_LotSize_NUD ? 0 : 2;
            }
            tabPage1.Controls.AddRange(new Control[] { groupBox2, groupBox1, TesterSettingsGroupBox });

            Bind(StartUpCapital_NUD, "Value", TesterConfigBS, nameof(TesterConfig.StartUpCapital));
            Bind(MICEX_LotSize_NUD, "Value", TesterConfigBS, nameof(TesterConfig.MICEX_LotSize));
            Bind(FORTS_InitialMargin_NUD, "Value", TesterConfigBS, nameof(TesterConfig.FORTS_InitialMargin));
            Bind(FORTS_StepCost_NUD, "Value", TesterConfigBS, nameof(TesterConfig.FORTS_StepCost));
            Bind(OpenPriceSlippage_NUD, "Value", TesterConfigBS, nameof(TesterConfig.OpenPriceSlippage));
            Bind(ClosePriceSlippage_NUD, "Value", TesterConfigBS, nameof(TesterConfig.ClosePriceSlippage));
            Bind(StopPriceSlippage_NUD, "Value", TesterConfigBS, nameof(TesterConfig.StopPriceSlippage));
            Bind(checkBox1, "Checked", TesterConfigBS, nameof(TesterConfig.CalculateLongAndShort));
            Bind(checkBox2, "Checked", TesterConfigBS, nameof(TesterConfig.CalculateOnlyLong));
            Bind(checkBox3, "Checked", TesterConfigBS, nameof(TesterConfig.CalculateOnlyShort));
            Bind(checkBox4, "Checked", TesterConfigBS, nameof(TesterConfig.CalculateBuyAndHold));
            Bind(SkipPreAuctionTradingCB, "Checked", TesterDataConfigBS, nameof(TesterDataConfig.SkipPreAuctionTrading));
            Bind(HistoryBeginDate_CheckBox, "Checked", TesterDataConfigBS, nameof(TesterDataConfig.BeginDateFilter));
            Bind(HistoryEndDate_CheckBox, "Checked", TesterDataConfigBS, nameof(TesterDataConfig.EndDateFilter));
            Bind(HistoryBeginDateTimePicker, "Value", TesterDataConfigBS, nameof(TesterDataConfig.BeginDate));
            Bind(HistoryEndDateTimePicker, "Value", TesterDataConfigBS, nameof(TesterDataConfig.EndDate));
            Bind(FilePathTextBox, "Text", TesterDataConfigBS, nameof(TesterDataConfig.HistoryFilePath));
            Bind(MICEXGroupBox, "Enabled", TesterDataConfigBS, nameof(TesterDataConfig.isMICEX));
            Bind(FORTSGroupBox, "Enabled", TesterDataConfigBS, nameof(TesterDataConfig.isFORTS));
            #endregion

            #region Котировки
            Strip(toolStrip1, StartFrameToolStripButton, "|<", PreviousFrameToolStripButton, "<", FramesNavLabel, "0/0", NextFrameToolStripButton, ">", EndFrameToolStripButton, ">|");
            Strip(toolStrip2, toolStripLabel1, "Строк на странице:", FramesPageSizeComboBox, null, toolStripSeparator1, null, ExportHistoryButton, "Экспорт истории");
            FramesPageSizeComboBox.Items.AddRange(new object[] { "10", "20", "50", "100", "500" });
            FramesPageSizeComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            Panel(flowLayoutPanel2, tabPage3, FramesDataDGV, toolStrip1, toolStrip2);
            Grid(FramesDataDGV, null);
            FramesDataDGV.AutoGenerateColumns = true;
            #endregion

            #region График цены
            Strip(GraphTypeToolStrip, GraphType_Bar_toolStripRadioButton, "Бары", GraphType_Candle_toolStripRadioButton, "Свечи", GraphType_Line_toolStripRadioButton, "Линия");
            GraphType_Bar_toolStripRadioButton.Tag = 0; GraphType_Candle_toolStripRadioButton.Tag = 1; GraphType_Line_toolStripRadioButton.Tag = 2;
            Strip(ShowVolumeToolStrip, ShowVolumeToolStripButton, "Объем", ShowPSizeGraphToolStripButton, "Позиция");
            ShowVolumeToolStripButton.CheckOnClick = ShowPSizeGraphToolStripButton.CheckOnClick = true;
            Strip(ResizeToolStrip, ZoomAll_ToolStripButton, "[ ]", ZoomIn_ToolStripButton, "+", ZoomOut_ToolStripButton, "-");
            Strip(ToolsToolStrip, CrossHair_toolStripButton, "Перекрестие");
            Strip(ConfigToolStrip, HChartConfigToolStripButton, "Настройки");
            Strip(toolStrip10, toolStripLabel13, "Вариант:", GraphStatementTypeCB, null);
            Strip(toolStrip9, toolStripLabel11, "С", GraphBeginFilter, null, toolStripLabel12, "по", GraphEndFilter, null, toolStripSeparator6, null, toolStripLabel15, "Баров:",
                CandlesLimitComboBox, null, GraphStartPageToolStripButton, "|<", GraphPreviousPageToolStripButton, "<", GraphPageNavigatorToolStripLabel, "0/0",
                GraphNextPageToolStripButton, ">", GraphEndPageToolStripButton, ">|");
            Panel(flowLayoutPanel1, GraphTabPage, chart1, GraphTypeToolStrip, ShowVolumeToolStrip, ResizeToolStrip, ToolsToolStrip, ConfigToolStrip, toolStrip10, toolStrip9);
            foreach (var name in new[] { "ChartArea1", "ChartArea2", "ChartArea3" })
            {
                var area = new ChartArea { Name = name };
                area.AxisY2.Enabled = AxisEnabled.True;
                area.CursorX.IsUserEnabled = area.CursorX.IsUserSelectionEnabled = true;
                area.AxisX.ScrollBar.Enabled = name == "ChartArea1";
                if (name != "ChartArea1") { area.AlignWithChartArea = "ChartArea1"; area.AxisX.LabelStyle.Enabled = false; }
                area.Position.Auto = false; area.Position.X = 0; area.Position.Width = 100;
                chart1.ChartAreas.Add(area);
            }
            chart1.Legends.Add(new Legend { Name = "Legend1", Docking = Docking.Top, DockedToChartArea = "ChartArea1" });
            ChartSeries(chart1, "Price", "ChartArea1", SeriesChartType.Candlestick, 4);
            ChartSeries(chart1, "Volume", "ChartArea2", SeriesChartType.Column, 1);
            ChartSeries(chart1, "Position_long", "ChartArea3", SeriesChartType.Column, 1);
            ChartSeries(chart1, "Position_short", "ChartArea3", SeriesChartType.Column, 1);

            Menu(THistoryGraphContextMenu, THCM_PriceType_ToolStripMenuItem, "Вид графика", toolStripSeparator9, null, THCM_ShowVolume_ToolStripMenuItem, "Объем",
                THCM_ShowTrades_ToolStripMenuItem, "Позиция", toolStripSeparator5, null, THCM_Refresh_toolStripMenuItem, "Обновить", toolStripSeparator7, null,
                THCM_ZoomIn_ToolStripMenuItem, "Приблизить", THCM_ZoomOut_ToolStripMenuItem, "Отдалить", THCM_ZoomAll_ToolStripMenuItem, "Показать все", toolStripSeparator11, null,
                THCM_SaveImage_toolStripMenuItem, "Сохранить изображение...", THCM_CopyToClipboard_toolStripMenuItem, "Копировать в буфер", THCM_PrintPreview_ToolStripMenuItem, "Предварительный просмотр",
                THCM_Print_ToolStripMenuItem, "Печать...", toolStripSeparator12, null, THCM_Config_ToolStripMenuItem, "Настройки графика...");
            THCM_PriceType_ToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] { THCM_PT_Bars_ToolStripMenuItem, THCM_PT_JCandles_ToolStripMenuItem, THCM_PT_Line_ToolStripMenuItem });
            THCM_PT_Bars_ToolStripMenuItem.Text = "Бары"; THCM_PT_Bars_ToolStripMenuItem.Tag = 0;
            THCM_PT_JCandles_ToolStripMenuItem.Text = "Японские свечи"; THCM_PT_JCandles_ToolStripMenuItem.Tag = 1;
            THCM_PT_Line_ToolStripMenuItem.Text = "Линия"; THCM_PT_Line_ToolStripMenuItem.Tag = 2;
            #endregion

            #region Отчет, сделки, полные сделки, лог
            Grid(StatementDataGridView, ReportRowBS, nameDataGridViewTextBoxColumn, "Name", "Показатель", longAndShortDataGridViewTextBoxColumn, "LongAndShort", "Лонг и шорт",
                longOnlyDataGridViewTextBoxColumn, "LongOnly", "Только лонг", shortOnlyDataGridViewTextBoxColumn, "ShortOnly", "Только шорт", buyAndHoldDataGridViewTextBoxColumn, "BuyAndHold", "Купил и держи");
            nameDataGridViewTextBoxColumn.Width = 320;
            StatementDataGridView.Dock = DockStyle.Fill;
            StatementDataGridView.ContextMenuStrip = StatementContextMenu;
            ReportTabPage.Controls.Add(StatementDataGridView);
            Menu(StatementContextMenu, ExportStatementContextMenu, "Экспорт в CSV...", ClipboardStatementContextMenu, "Копировать в буфер");

            Strip(TradesStatementTypeToolStrip, TradesStatementTypeCB, null);
            Strip(toolStrip3, toolStripLabel2, "Строк:", TradesPageSizeComboBox, null, toolStripSeparator2, null, TradesStartPageToolStripButton, "|<", TradesPreviosPageToolStripButton, "<",
                TradesPageNavigatorToolStripLabel, "0/0", TradesNextPageToolStripButton, ">", TradesEndPageToolStripButton, ">|");
            Strip(TradesPeriodToolStrip, toolStripLabel4, "С", TradesBeginFilter, null, toolStripLabel5, "по", TradesEndFilter, null);
            Panel(flowLayoutPanel3, TradesTabPage, TradesDataGridView, TradesStatementTypeToolStrip, toolStrip3, TradesPeriodToolStrip);
            Grid(TradesDataGridView, TradesBS, dateTimeDataGridViewTextBoxColumn, "DateTime", "Время", tradeNumDataGridViewTextBoxColumn, "TradeNum", "Номер",
                orderNumDataGridViewTextBoxColumn, "OrderNum", "Заявка", priceDataGridViewTextBoxColumn, "Price", "Цена", operationDataGridViewTextBoxColumn, "Operation", "Операция",
                quantityDataGridViewTextBoxColumn1, "Quantity", "Кол-во", valueDataGridViewTextBoxColumn, "Value", "Объем", clientCodeDataGridViewTextBoxColumn, "ClientCode", "Код клиента",
                accountDataGridViewTextBoxColumn, "Account", "Счет", classCodeDataGridViewTextBoxColumn1, "ClassCode", "Класс", secCodeDataGridViewTextBoxColumn1, "SecCode", "Бумага",
                tSCommissionDataGridViewTextBoxColumn, "TSCommission", "Комиссия ТС", clearingCommissionDataGridViewTextBoxColumn, "ClearingCommission", "Клиринг",
                exchangeCommissionDataGridViewTextBoxColumn, "ExchangeCommission", "Биржа", techCenterCommissionDataGridViewTextBoxColumn, "TechCenterCommission", "Тех. центр",
                BrokerCommission, "BrokerCommission", "Брокер");
            Menu(TradesContextMenu, DealsExportStripMenuItem, "Экспорт в CSV...", DealsClipboardStripMenuItem, "Копировать в буфер");

            Strip(toolStrip5, TOStatementTypeCB, null);
            Strip(toolStrip6, toolStripLabel3, "Строк:", TOPageSizeComboBox, null, toolStripSeparator3, null, TOStartPageToolStripButton, "|<", TOPreviosPageToolStripButton, "<",
                TOPageNavigatorToolStripLabel, "0/0", TONextPageToolStripButton, ">", TOEndPageToolStripButton, ">|");
            Strip(TOPeriodToolStrip, toolStripLabel6, "С", TOBeginFilter, null, toolStripLabel7, "по", TOEndFilter, null);
            Panel(flowLayoutPanel4, OperationsTabPage, TradeOperationDataGridView, toolStrip5, toolStrip6, TOPeriodToolStrip);
            Grid(TradeOperationDataGridView, TradeOperationBS, cLASSCODEDataGridViewTextBoxColumn, "CLASSCODE", "Класс", sECCODEDataGridViewTextBoxColumn, "SECCODE", "Бумага",
                OPERATION, "OPERATION", "Позиция", qUANTITYDataGridViewTextBoxColumn, "QUANTITY", "Кол-во", oPENPRICEDataGridViewTextBoxColumn, "OPEN_PRICE", "Цена откр.",
                cLOSEPRICEDataGridViewTextBoxColumn, "CLOSE_PRICE", "Цена закр.", oPENDATETIMEDataGridViewTextBoxColumn, "OPEN_DATETIME", "Открыта",
                cLOSEDATETIMEDataGridViewTextBoxColumn, "CLOSE_DATETIME", "Закрыта", oPENVOLUMEDataGridViewTextBoxColumn, "OPEN_VOLUME", "Объем откр.",
                cLOSEVOLUMEDataGridViewTextBoxColumn, "CLOSE_VOLUME", "Объем закр.", sUMCOMMISSIONDataGridViewTextBoxColumn, "SUM_COMMISSION", "Комиссия",
                sUMTSCOMMISSIONDataGridViewTextBoxColumn, "SUM_TSCOMMISSION", "Комиссия ТС", sUMCLEARINGCOMMISSIONDataGridViewTextBoxColumn, "SUM_CLEARINGCOMMISSION", "Клиринг",
                sUMEXCHANGECOMMISSIONDataGridViewTextBoxColumn, "SUM_EXCHANGECOMMISSION", "Биржа", sUMTRADINGSYSTEMCOMMISSIONDataGridViewTextBoxColumn, "SUM_TRADINGSYSTEMCOMMISSION", "Торг. система",
                SUM_BROKERCOMMISSION, "SUM_BROKERCOMMISSION", "Брокер", yIELDDataGridViewTextBoxColumn, "YIELD", "Доход", YIELD_IN_POINTS, "YIELD_IN_POINTS", "Доход в пунктах");
            Menu(TradesOpContextMenu, ExportStripMenuItem, "Экспорт в CSV...", ClipboardStripMenuItem, "Копировать в буфер");

            Strip(toolStrip4, LogStatementTypeCB, null);
            Strip(toolStrip7, toolStripLabel8, "Строк:", LogPageSizeComboBox, null, toolStripSeparator4, null, LogStartPageToolStripButton, "|<", LogPreviosPageToolStripButton, "<",
                LogPageNavigatorToolStripLabel, "0/0", LogNextPageToolStripButton, ">", LogEndPageToolStripButton, ">|");
            Strip(toolStrip8, toolStripLabel9, "С", LogBeginFilter, null, toolStripLabel10, "по", LogEndFilter, null);
            Panel(flowLayoutPanel5, LogTabPage, SecLogDGV, toolStrip4, toolStrip7, toolStrip8);
            Grid(SecLogDGV, LogBSource, serverTimeDataGridViewTextBoxColumn, "ServerTime", "Время", secCodeDataGridViewTextBoxColumn2, "SecCode", "Бумага",
                moduleNameDataGridViewTextBoxColumn, "ModuleName", "Модуль", iconDataGridViewImageColumn1, "Icon", "", messageDataGridViewTextBoxColumn, "Message", "Сообщение");
            messageDataGridViewTextBoxColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            Menu(LogContextMenu, LogExportStripMenuItem, "Экспорт в CSV...", LogClipboardStripMenuItem, "Копировать в буфер");
            foreach (var cb in new[] { GraphStatementTypeCB, TradesStatementTypeCB, TOStatementTypeCB, LogStatementTypeCB }) { cb.DropDownStyle = ComboBoxStyle.DropDownList; cb.Width = 150; }
            #endregion

            #region Капитал
            Strip(AGScaleToolStrip, CGZoomAll_ToolStripButton, "[ ]", CGZoomIn_ToolStripButton, "+", CGZoomOut_ToolStripButton, "-");
            Panel(flowLayoutPanel6, CapitalTabPage, AccountGraph, AGScaleToolStrip);
            AccountGraph.ChartAreas.Add(new ChartArea { Name = "ChartArea1" });
            AccountGraph.Legends.Add(new Legend { Name = "Legend1", Docking = Docking.Top });
            foreach (StatementType st in Enum.GetValues(typeof(StatementType)))
            {
                ChartSeries(AccountGraph, st.ToString(), "ChartArea1", SeriesChartType.FastLine, 1);
                AccountGraph.Series[st.ToString()].IsVisibleInLegend = true;
            }
            AccountGraph.ContextMenuStrip = AccountGraphMenuStrip;
            Menu(AccountGraphMenuStrip, AG_ZoomIn_ToolStripMenuItem, "Приблизить", AG_ZoomOut_ToolStripMenuItem, "Отдалить", AG_ZoomAll_ToolStripMenuItem, "Показать все", toolStripSeparator13, null,
                AG_SaveImage_toolStripMenuItem, "Сохранить изображение...", AG_CopyToClipboard_toolStripMenuItem, "Копировать в буфер", AG_PrintPreview_ToolStripMenuItem, "Предварительный просмотр", AG_Print_ToolStripMenuItem, "Печать...");
            #endregion

            #region Обработчики
            Load += TesterForm_Load;
            FormClosing += TesterForm_FormClosing;
            FormClosed += TesterForm_FormClosed;
            SecurityListComboBox.SelectedIndexChanged += SecurityListComboBox_SelectedIndexChanged;
            SelectFileButton.Click += SelectFileButton_Click;
            GetHistoryButton.Click += GetHistoryButton_Click;
            StartButton.Click += StartButton_Click;
            StatementBS.PositionChanged += StatementBS_PositionChanged;
            FramesPageSizeComboBox.SelectedIndexChanged += FramesPageSizeComboBox_SelectedIndexChanged;
            StartFrameToolStripButton.Click += StartFrameToolStripButton_Click;
            PreviousFrameToolStripButton.Click += PreviousFrameToolStripButton_Click;
            NextFrameToolStripButton.Click += NextFrameToolStripButton_Click;
            EndFrameToolStripButton.Click += EndFrameToolStripButton_Click;
            ExportHistoryButton.Click += ExportHistoryButton_Click;
            GraphStartPageToolStripButton.Click += GraphStartPageToolStripButton_Click;
            GraphPreviousPageToolStripButton.Click += GraphPreviousPageToolStripButton_Click;
            GraphNextPageToolStripButton.Click += GraphNextPageToolStripButton_Click;
            GraphEndPageToolStripButton.Click += GraphEndPageToolStripButton_Click;
            ZoomAll_ToolStripButton.Click += ZoomAll_ToolStripButton_Click;
            ZoomIn_ToolStripButton.Click += ZoomIn_ToolStripButton_Click;
            ZoomOut_ToolStripButton.Click += ZoomOut_ToolStripButton_Click;
            CrossHair_toolStripButton.Click += CrossHair_toolStripButton_Click;
            HChartConfigToolStripButton.Click += HChartConfigToolStripButton_Click;
            chart1.AxisViewChanged += chart1_AxisViewChanged;
            chart1.AxisViewChanging += chart1_AxisViewChanging;
            chart1.MouseDown += chart1_MouseDown;
            chart1.MouseEnter += chart1_MouseEnter;
            chart1.MouseLeave += chart1_MouseLeave;
            chart1.MouseMove += chart1_MouseMove;
            chart1.MouseUp += chart1_MouseUp;
            chart1.PostPaint += chart1_PostPaint;
            foreach (var item in new[] { THCM_PT_Bars_ToolStripMenuItem, THCM_PT_JCandles_ToolStripMenuItem, THCM_PT_Line_ToolStripMenuItem }) item.Click += THCM_SetPriceType_ToolStripMenuItem_Click;
            THCM_ShowVolume_ToolStripMenuItem.Click += THCM_ShowVolume_ToolStripMenuItem_Click;
            THCM_ShowTrades_ToolStripMenuItem.Click += THCM_ShowTrades_ToolStripMenuItem_Click;
            THCM_Refresh_toolStripMenuItem.Click += THCM_Refresh_toolStripMenuItem_Click;
            THCM_ZoomIn_ToolStripMenuItem.Click += ZoomIn_ToolStripButton_Click;
            THCM_ZoomOut_ToolStripMenuItem.Click += ZoomOut_ToolStripButton_Click;
            THCM_ZoomAll_ToolStripMenuItem.Click += ZoomAll_ToolStripButton_Click;
            THCM_SaveImage_toolStripMenuItem.Click += THCM_SaveImage_toolStripMenuItem_Click;
            THCM_CopyToClipboard_toolStripMenuItem.Click += THCM_CopyToClipboard_toolStripMenuItem_Click;
            THCM_PrintPreview_ToolStripMenuItem.Click += THCM_PrintPreview_ToolStripMenuItem_Click;
            THCM_Print_ToolStripMenuItem.Click += THCM_Print_ToolStripMenuItem_Click;
            THCM_Config_ToolStripMenuItem.Click += HChartConfigToolStripButton_Click;
            StatementDataGridView.CellFormatting += StatementDataGridView_CellFormatting;
            ExportStatementContextMenu.Click += ExportStatementContextMenu_Click;
            ClipboardStatementContextMenu.Click += ClipboardStatementContextMenu_Click;
            TradesDataGridView.CellFormatting += TradesDataGridView_CellFormatting;
            TradesDataGridView.MouseDown += TradesDataGridView_MouseDown;
            TradesStartPageToolStripButton.Click += TradesStartPageToolStripButton_Click;
            TradesPreviosPageToolStripButton.Click += TradesPreviosPageToolStripButton_Click;
            TradesNextPageToolStripButton.Click += TradesNextPageToolStripButton_Click;
            TradesEndPageToolStripButton.Click += TradesEndPageToolStripButton_Click;
            DealsExportStripMenuItem.Click += DealsExportStripMenuItem_Click;
            DealsClipboardStripMenuItem.Click += DealsClipboardStripMenuItem_Click;
            TradeOperationDataGridView.CellFormatting += TradeOperationDataGridView_CellFormatting;
            TradeOperationDataGridView.MouseDown += TradeOperationDataGridView_MouseDown;
            TOStartPageToolStripButton.Click += TOStartPageToolStripButton_Click;
            TOPreviosPageToolStripButton.Click += TOPreviosPageToolStripButton_Click;
            TONextPageToolStripButton.Click += TONextPageToolStripButton_Click;
            TOEndPageToolStripButton.Click += TOEndPageToolStripButton_Click;
            ExportStripMenuItem.Click += ExportStripMenuItem_Click;
            ClipboardStripMenuItem.Click += ClipboardStripMenuItem_Click;
            SecLogDGV.MouseDown += SecLogDGV_MouseDown;
            LogStartPageToolStripButton.Click += LogStartPageToolStripButton_Click;
            LogPreviosPageToolStripButton.Click += LogPreviosPageToolStripButton_Click;
            LogNextPageToolStripButton.Click += LogNextPageToolStripButton_Click;
            LogEndPageToolStripButton.Click += LogEndPageToolStripButton_Click;
            LogExportStripMenuItem.Click += LogExportStripMenuItem_Click;
            LogClipboardStripMenuItem.Click += LogClipboardStripMenuItem_Click;
            AccountGraph.AxisViewChanged += AccountGraph_AxisViewChanged;
            CGZoomAll_ToolStripButton.Click += CGZoomAll_ToolStripButton_Click;
            CGZoomIn_ToolStripButton.Click += CGZoomIn_ToolStripButton_Click;
            CGZoomOut_ToolStripButton.Click += CGZoomOut_ToolStripButton_Click;
            AG_ZoomIn_ToolStripMenuItem.Click += CGZoomIn_ToolStripButton_Click;
            AG_ZoomOut_ToolStripMenuItem.Click += CGZoomOut_ToolStripButton_Click;
            AG_ZoomAll_ToolStripMenuItem.Click += CGZoomAll_ToolStripButton_Click;
            AG_SaveImage_toolStripMenuItem.Click += AG_SaveImage_toolStripMenuItem_Click;
            AG_CopyToClipboard_toolStripMenuItem.Click += AG_CopyToClipboard_toolStripMenuItem_Click;
            AG_PrintPreview_ToolStripMenuItem.Click += AG_PrintPreview_ToolStripMenuItem_Click;
            AG_Print_ToolStripMenuItem.Click += AG_Print_ToolStripMenuItem_Click;
            #endregion

            ResumeLayout(false);
        }

        #region Вспомогательные методы разметки
        private void Page(TabPage page, string text)
        {
            page.Text = text;
            TesterTabControl.TabPages.Add(page);
        }

        /// <summary>Строка группы: элемент с подписью и поле ввода справа от него</summary>
        private static Control[] Row(Control first, string text, Control second, int width)
        {
            if (text != null) first.Text = text;
            if (second == null) return new[] { first };
            first.Width = Math.Max(first.Width, 120);
            second.Width = width;
            return new[] { first, second };
        }

        /// <summary>Группа со строками элементов сверху вниз (вложенные группы сохраняют свое положение);
        /// единственная строка передается как (object), иначе params примет ее массив за список строк</summary>
        private static void Box(GroupBox box, string text, int x, int y, int w, int h, params object[] rows)
        {
            box.Text = text;
            box.SetBounds(x, y, w, h);
            int top = 20;
            foreach (var row in rows)
            {
                if (row is Control c) { box.Controls.Add(c); continue; }
                int left = 8;
                foreach (Control item in (Control[])row)
                {
                    item.Location = new Point(left, top);
                    left += item.Width + 6;
                    box.Controls.Add(item);
                }
                top += 30;
            }
        }

        /// <summary>Панель инструментов: пары (элемент, текст)</summary>
        private static void Strip(ToolStrip strip, params object[] items)
        {
            strip.GripStyle = ToolStripGripStyle.Hidden;
            strip.Dock = DockStyle.None;
            for (int i = 0; i < items.Length; i += 2)
            {
                var item = (ToolStripItem)items[i];
                if (items[i + 1] is string text) item.Text = text;
                strip.Items.Add(item);
            }
        }

        private static void Menu(ContextMenuStrip menu, params object[] items) => Strip(menu, items);

        /// <summary>Вкладка: сверху панель с панелями инструментов, ниже элемент на всю площадь</summary>
        private static void Panel(FlowLayoutPanel panel, TabPage page, Control fill, params ToolStrip[] strips)
        {
            panel.Dock = DockStyle.Top;
            panel.AutoSize = true;
            panel.Controls.AddRange(strips);
            fill.Dock = DockStyle.Fill;
            page.Controls.Add(fill);
            page.Controls.Add(panel);
        }

        /// <summary>Таблица только для чтения: тройки (колонка, свойство данных, заголовок)</summary>
        private static void Grid(DataGridView grid, BindingSource source, params object[] columns)
        {
            grid.AutoGenerateColumns = false;
            grid.ReadOnly = true;
            grid.AllowUserToAddRows = grid.AllowUserToDeleteRows = false;
            grid.RowHeadersVisible = false;
            grid.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            for (int i = 0; i < columns.Length; i += 3)
            {
                var col = (DataGridViewColumn)columns[i];
                col.DataPropertyName = col.Name = (string)columns[i + 1];
                col.HeaderText = (string)columns[i + 2];
                grid.Columns.Add(col);
            }
            if (source != null) grid.DataSource = source;
        }

        private static void Bind(IBindableComponent control, string property, BindingSource source, string member) =>
            control.DataBindings.Add(property, source, member, true, DataSourceUpdateMode.OnPropertyChanged);

        private static void ChartSeries(Chart chart, string name, string area, SeriesChartType type, int yValues)
        {
            chart.Series.Add(new Series(name) { ChartArea = area, ChartType = type, YValuesPerPoint = yValues, IsXValueIndexed = true, XValueType = ChartValueType.DateTime, IsVisibleInLegend = false, Legend = "Legend1" });
        }
        #endregion
    }
}
