/*
 * Builds the strategy tester dialog and prepares its state before any test runs. The constructor
 * caps the length of numeric inputs and binds the load-source and price-type combo boxes to
 * Dconfig and Config through binding sources. It also restores the saved grid column layouts,
 * fills the buy/sell colour table, registers chart marker images, picks the frames page size and
 * subscribes to the graph-settings and filter events. The Load handler then attaches Config and
 * Dconfig to those binding sources, fills the security list and binds the graph toolbar to
 * TGSettings. Paging counters, hit-test results and two cancellation sources are shared by the
 * handlers that use them.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using IxriLia.Dialogs.Helpers;
using IxriLia.StrategyTester;
using System.Windows.Forms.DataVisualization.Charting;
using System.Threading;
using IxriLia.Dialogs.Controls;
using IxriLia.Dialogs.Controls.DropDownControls;

namespace IxriLia.Dialogs
{
    public partial class TesterForm : Form
    {
        /// <summary>
        /// Tester settings object: its OpenPriceList and ClosePriceList feed the two price-type
        /// combo boxes, and TesterConfigBS binds the selected indexes back into it.
        /// </summary>
        private TesterConfig Config = new TesterConfig();
        /// <summary>
        /// Data-loading settings; its LoadHistoryFrom property is bound to LoadHistoryFromComboBox
        /// through TesterDataConfigBS.
        /// </summary>
        private TesterDataConfig Dconfig = new TesterDataConfig();
        /// <summary>
        /// SelectedSettingsID is only stored here in the field of the same name; this constructor
        /// does nothing else with it.
        /// </summary>
        public TesterForm(int SelectedSettingsID)
        {
            // InitializeComponent has to run first, because every control used below is created
            // inside it and would still be null before this call.
            InitializeComponent();
            this.SelectedSettingsID = SelectedSettingsID;

            // Устанавливаем максимальную длинну вводимых значений для полей ввода данных            
            ((TextBox)StartUpCapital_NUD.Controls[1]).MaxLength = 10;
            ((TextBox)MICEX_LotSize_NUD.Controls[1]).MaxLength = 7;

            ((TextBox)FORTS_InitialMargin_NUD.Controls[1]).MaxLength = 9;
            ((TextBox)FORTS_StepCost_NUD.Controls[1]).MaxLength = 10;

            ((TextBox)OpenPriceSlippage_NUD.Controls[1]).MaxLength = 8;
            ((TextBox)ClosePriceSlippage_NUD.Controls[1]).MaxLength = 8;
            ((TextBox)StopPriceSlippage_NUD.Controls[1]).MaxLength = 8;

            // The SelectedIndex is bound rather than the item, so LoadHistoryFrom holds a position
            // in the combo's item list. Item order and property values must match.
            // OnPropertyChanged writes each new selection back at once instead of waiting for
            // validation.
            LoadHistoryFromComboBox.DataBindings.Add("SelectedIndex", TesterDataConfigBS, "LoadHistoryFrom", false, DataSourceUpdateMode.OnPropertyChanged);

            // DataSource is set before DisplayMember and the binding, so the list already exists
            // when the bound index is applied. Each entry shows its Name property.
            OpenPriceTypeCB.DataSource = Config.OpenPriceList;
            OpenPriceTypeCB.DisplayMember = "Name";
            // OpenPriceType is stored as an index into Config.OpenPriceList. Reordering that list
            // changes which price type a saved index means.
            OpenPriceTypeCB.DataBindings.Add("SelectedIndex", TesterConfigBS, "OpenPriceType", false, DataSourceUpdateMode.OnPropertyChanged);

            ClosePriceTypeCB.DataSource = Config.ClosePriceList;
            ClosePriceTypeCB.DisplayMember = "Name";
            // The close price works like the open price: ClosePriceType is an index into
            // Config.ClosePriceList.
            ClosePriceTypeCB.DataBindings.Add("SelectedIndex", TesterConfigBS, "ClosePriceType", false, DataSourceUpdateMode.OnPropertyChanged);

            // The column selector wraps the trades grid, and RestoreColumnState reapplies the
            // column layout kept in the user settings.
            TradesColumnSelector = new DataGridViewColumnSelector(TradesDataGridView);
            TradesColumnSelector.RestoreColumnState(Properties.Settings.Default.TesterTradesColumnsState);

            // The trade-operations grid gets its own selector and its own saved state, so the two
            // grids keep separate layouts.
            TradeOperationsColumnSelector = new DataGridViewColumnSelector(TradeOperationDataGridView);
            TradeOperationsColumnSelector.RestoreColumnState(Properties.Settings.Default.TesterTradeOperationsColumnsState);

            // Keys combine a side prefix ("BUY" or "SELL") with a role. Dictionary.Add throws on a
            // duplicate key, so these entries can be added only once per form instance.
            Colors.Add("BUYBackColor", Properties.Settings.Default.DOMBuyBackColor);
            Colors.Add("BUYTextColor", Properties.Settings.Default.DOMBuyTextColor);
            // The selection background is not stored in the settings. It is derived by blending
            // the side's background with LemonChiffon at a factor of 0.5.
            Colors.Add("BUYSelectionBackColor", FormHelper.BlendColors(Properties.Settings.Default.DOMBuyBackColor, Color.LemonChiffon, 0.5));

            Colors.Add("SELLBackColor", Properties.Settings.Default.DOMSellBackColor);
            Colors.Add("SELLTextColor", Properties.Settings.Default.DOMSellTextColor);
            Colors.Add("SELLSelectionBackColor", FormHelper.BlendColors(Properties.Settings.Default.DOMSellBackColor, Color.LemonChiffon, 0.5));

            // Registering the images under names lets chart points refer to a marker by its string
            // name, for example "buy_marker".
            chart1.Images.Add(new NamedImage("buy_marker", Properties.Resources.buy_marker));
            chart1.Images.Add(new NamedImage("sell_marker", Properties.Resources.sell_marker));
            chart1.Images.Add(new NamedImage("buy_marker_2", Properties.Resources.buy_marker_2));
            chart1.Images.Add(new NamedImage("sell_marker_2", Properties.Resources.sell_marker_2));

            // The field default of 20 is replaced by the saved limit before the combo box is
            // synchronised.
            PageSize = Properties.Settings.Default.StrategyTesterFramesLimit;
            // Items are compared as strings, so the saved number is turned into text first.
            // IndexOf returns -1 when no item matches.
            var pageSizeIndex = FramesPageSizeComboBox.Items.IndexOf(PageSize.ToString());
            // Index 0 and -1 both fall back to item 1. For example, a saved 37 with no "37" item
            // gives -1, so item 1 is selected while PageSize stays 37.
            FramesPageSizeComboBox.SelectedIndex = pageSizeIndex > 0 ? pageSizeIndex : 1;

            // TGSettings is a field initializer, so it is already loaded when the constructor body
            // subscribes to it.
            TGSettings.PropertyChanged += TGSettings_PropertyChanged;

            // Mouse-wheel events on the price chart are handled by chart1_MouseWheel.
            chart1.MouseWheel += chart1_MouseWheel;

            // Each filter event is routed to its own handler: trades, FTrades, log and candles.
            // This lets a change in one filter be handled apart from the others.
            filter.TradesFilterChanged += Filter_TradesFilterChanged;
            filter.FTradesFilterChanged += Filter_FTradesFilterChanged;
            filter.LogFilterChanged += Filter_LogFilterChanged;
            filter.CandlesFilterChanged += Filter_CandlesFilterChanged;

            // The same helper call is applied to each of the five data grids on the form,
            // including the frames grid.
            FormHelper.SetDoubleBuffered(FramesDataDGV);
            FormHelper.SetDoubleBuffered(TradesDataGridView);
            FormHelper.SetDoubleBuffered(TradeOperationDataGridView);
            FormHelper.SetDoubleBuffered(SecLogDGV);
            FormHelper.SetDoubleBuffered(StatementDataGridView);

            // These three calls come last, after every binding, colour, image and handler above is
            // in place.
            Bindings();
            ShowEmptyStatement();
            SetChartColorTheme();
        }

        /// <summary>
        /// Loaded once per form instance. Field initializers run before the constructor body, so
        /// the constructor can subscribe to its PropertyChanged event and Load can bind toolbar
        /// buttons to it.
        /// </summary>
        TesterGraphSettings TGSettings = TesterGraphSettingsHelper.LoadConfig();
        /// <summary>
        /// Filled in the constructor with six entries, three per trade side.
        /// </summary>
        Dictionary<string, Color> Colors = new Dictionary<string, Color>();

        /// <summary>
        /// Source of the four filter-changed events subscribed in the constructor.
        /// </summary>
        StatementFilter filter = new StatementFilter();

        int YAxisPadding = 4;
        /// <summary>
        /// Graph page counter, starting from page 1.
        /// </summary>
        int GraphPageNumber = 1;
        /// <summary>
        /// Stays Point.Empty until a click position is stored.
        /// </summary>
        private Point Chart1ClickPosition = Point.Empty;

        /// <summary>
        /// Runs once the form's controls exist. It finishes the setup that the constructor leaves
        /// to this point: binding data sources, the security list and the toolbar-to-settings
        /// bindings.
        /// </summary>
        private void TesterForm_Load(object sender, EventArgs e)
        {
            // Each page is shown once, and every page except the selected one is hidden again, so
            // only the selected tab stays visible.
            foreach (TabPage item in TesterTabControl.TabPages)
            {
                item.Show();
                if (item != TesterTabControl.SelectedTab)
                    item.Hide(); // Mono, unlike .NET, leaves every shown page visible over the selected one
            }

            // The constructor bound the combo boxes to these binding sources. From here on, those
            // controls show and update Dconfig and Config.
            TesterDataConfigBS.DataSource = Dconfig;
            TesterConfigBS.DataSource = Config;

            // Called after both binding sources have their data objects.
            SetSecurityList();

            // formattingEnabled is true here, unlike the constructor bindings. OnPropertyChanged
            // writes each toolbar toggle back into TGSettings as soon as it changes.
            GraphTypeToolStrip.DataBindings.Add("Selected", TGSettings, "GraphTypeValue", true, DataSourceUpdateMode.OnPropertyChanged);
            ShowVolumeToolStripButton.DataBindings.Add("Checked", TGSettings, "ShowVolume", true, DataSourceUpdateMode.OnPropertyChanged);
            // The position-size button is bound to ShowPosSize in the same way as the volume
            // button.
            ShowPSizeGraphToolStripButton.DataBindings.Add("Checked", TGSettings, "ShowPosSize", true, DataSourceUpdateMode.OnPropertyChanged);
            // No update mode is given, so the default OnValidation applies. The chart has no user
            // editing of AntiAliasing, so the setting in practice drives the chart.
            chart1.DataBindings.Add("AntiAliasing", TGSettings, "AntiAliasing", false);

            // Called only after all four graph bindings above have been added.
            TGSettings.OnLoad();
        }

        /// <summary>
        /// Starts at the origin until a mouse position is recorded.
        /// </summary>
        Point MouseLocation = new Point(0, 0);

        /// <summary>
        /// State of the chart element picked by the user: border, plot rectangle, indicator name
        /// and colour. The colour starts as Transparent.
        /// </summary>
        int SelectedIndicatorBorder = 0;
        Rectangle areaRectangle;
        string SelectedIndicator = string.Empty;
        Color SelectedIndicatorColor = Color.Transparent;
        /// <summary>
        /// Chart hit-test results are kept between mouse events. These fields are null until a test
        /// is done.
        /// </summary>
        HitTestResult Chart1ClickResult;
        HitTestResult hitResult;

        /// <summary>
        /// No initializer, so both sources are null until a load or a calculation creates one. Each
        /// kind of work has its own source, so one can be cancelled without touching the other.
        /// </summary>
        CancellationTokenSource DataLoadCancellation;
        CancellationTokenSource CalculationCancellation;

        /// <summary>
        /// Page counter starting from 1.
        /// </summary>
        private int PageNumber = 1;

        /// <summary>
        /// Replaced in the constructor by the saved StrategyTesterFramesLimit.
        /// </summary>
        private int PageSize = 20;

        /// <summary>
        /// Общее количество готовности для разных процессов
        /// </summary>
        private Dictionary<StatementType, int> TotalProgress = new Dictionary<StatementType, int>();

        /// <summary>
        /// Starts false.
        /// </summary>
        private bool FormIsClosing = false;

        /// <summary>
        /// Starts empty.
        /// </summary>
        private List<TesterStatement> Statements = new List<TesterStatement>();
        /// <summary>
        /// Set from the constructor argument.
        /// </summary>
        private int SelectedSettingsID;
        /// <summary>
        /// Written with the full namespace; null until assigned.
        /// </summary>
        private IxriLia.StrategyTester.TesterData Data;

        /// <summary>
        /// Both column selectors are created in the constructor, right after their grids exist.
        /// </summary>
        private DataGridViewColumnSelector TradeOperationsColumnSelector;
        private DataGridViewColumnSelector TradesColumnSelector;

        /// <summary>
        /// Container for components created by InitializeComponent.
        /// </summary>
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Grid for frames; it gets double buffering in the constructor.
        /// </summary>
        private DataGridView FramesDataDGV;
        private TabControl TesterTabControl;
        private TabPage GraphTabPage;
        private TabPage tabPage3;
        private TabPage TradesTabPage;
        /// <summary>
        /// Trades grid, whose column layout is restored through TradesColumnSelector.
        /// </summary>
        private DataGridView TradesDataGridView;
        private OpenFileDialog OpenHistoryFileDialog;
        private TabPage tabPage1;
        private GroupBox TesterSettingsGroupBox;
        private Button StartButton;
        private GroupBox groupBox1;
        private Button SelectFileButton;
        private TextBox FilePathTextBox;
        private Button GetHistoryButton;
        private DateTimePicker HistoryEndDateTimePicker;
        private DateTimePicker HistoryBeginDateTimePicker;
        private TabPage LogTabPage;
        private ProgressBar WorkProgressBar;
        private ProgressBar LoadDataProgressBar;
        private GroupBox MICEXGroupBox;
        private Label label5;
        /// <summary>
        /// Starting capital input; its inner text box is limited to 10 characters.
        /// </summary>
        private NumericUpDown StartUpCapital_NUD;
        private CheckBox SkipPreAuctionTradingCB;
        private Label label10;
        private GroupBox FORTSGroupBox;
        /// <summary>
        /// FORTS inputs; the step cost box accepts up to 10 characters and the initial margin box
        /// up to 9.
        /// </summary>
        private NumericUpDown FORTS_StepCost_NUD;
        private NumericUpDown FORTS_InitialMargin_NUD;
        private Label label12;
        private Label label11;
        /// <summary>
        /// MICEX lot size input, limited to 7 characters.
        /// </summary>
        private NumericUpDown MICEX_LotSize_NUD;
        private GroupBox groupBox7;
        /// <summary>
        /// Open-price slippage input, limited to 8 characters like the close and stop slippage
        /// inputs.
        /// </summary>
        private NumericUpDown OpenPriceSlippage_NUD;
        private Label label21;
        private Label label20;
        private Label label19;
        /// <summary>
        /// Bound to Config.OpenPriceType by index.
        /// </summary>
        private ComboBox OpenPriceTypeCB;
        private Label label22;
        private NumericUpDown ClosePriceSlippage_NUD;
        /// <summary>
        /// Bound to Config.ClosePriceType by index.
        /// </summary>
        private ComboBox ClosePriceTypeCB;
        /// <summary>
        /// Gets Config as its data source in the Load handler.
        /// </summary>
        private BindingSource TesterConfigBS;
        private ErrorProvider ErrorProvider;
        private GroupBox groupBox2;
        /// <summary>
        /// Security choice box; it is filled by SetSecurityList during Load.
        /// </summary>
        private GroupedComboBox SecurityListComboBox;
        private Label label6;
        /// <summary>
        /// Gets Dconfig as its data source in the Load handler.
        /// </summary>
        private BindingSource TesterDataConfigBS;
        private TabPage OperationsTabPage;
        /// <summary>
        /// Trade-operations grid, with its own saved column layout.
        /// </summary>
        private DataGridView TradeOperationDataGridView;
        private ContextMenuStrip TradesOpContextMenu;
        private ToolStripMenuItem ExportStripMenuItem;
        private ToolStripMenuItem ClipboardStripMenuItem;
        private SaveFileDialog SaveFileDialog;
        private ContextMenuStrip TradesContextMenu;
        private ToolStripMenuItem DealsExportStripMenuItem;
        private ToolStripMenuItem DealsClipboardStripMenuItem;
        private BindingSource TradeOperationBS;
        private TabPage ReportTabPage;
        /// <summary>
        /// Statement grid; ShowEmptyStatement is called for it at the end of the constructor.
        /// </summary>
        private DataGridView StatementDataGridView;
        private BindingSource ReportRowBS;
        private DataGridViewTextBoxColumn nameDataGridViewTextBoxColumn;
        private DataGridViewTextBoxColumn longAndShortDataGridViewTextBoxColumn;
        private DataGridViewTextBoxColumn longOnlyDataGridViewTextBoxColumn;
        private DataGridViewTextBoxColumn shortOnlyDataGridViewTextBoxColumn;
        private DataGridViewTextBoxColumn buyAndHoldDataGridViewTextBoxColumn;
        private ContextMenuStrip StatementContextMenu;
        private ToolStripMenuItem ExportStatementContextMenu;
        private ToolStripMenuItem ClipboardStatementContextMenu;
        private TabPage CapitalTabPage;
        private BindingSource TradesBS;
        private Label label1;
        /// <summary>
        /// Stop-price slippage input, limited to 8 characters.
        /// </summary>
        private NumericUpDown StopPriceSlippage_NUD;
        private GroupBox groupBox3;
        private CheckBox checkBox3;
        private CheckBox checkBox2;
        private CheckBox checkBox1;
        private CheckBox checkBox4;
        private Label label13;
        /// <summary>
        /// Its selected index is bound to Dconfig.LoadHistoryFrom.
        /// </summary>
        private ComboBox LoadHistoryFromComboBox;
        /// <summary>
        /// Price chart holding the four named marker images, wired to the mouse-wheel handler.
        /// </summary>
        private Chart chart1;
        private FlowLayoutPanel flowLayoutPanel1;
        /// <summary>
        /// Its Selected value is bound to TGSettings.GraphTypeValue.
        /// </summary>
        private RadioToolStrip GraphTypeToolStrip;
        private ToolStripRadioButton GraphType_Bar_toolStripRadioButton;
        private ToolStripRadioButton GraphType_Candle_toolStripRadioButton;
        private ToolStripRadioButton GraphType_Line_toolStripRadioButton;
        private ToolStrip ShowVolumeToolStrip;
        /// <summary>
        /// Checked state is bound to TGSettings.ShowVolume.
        /// </summary>
        private BindableToolStripButton ShowVolumeToolStripButton;
        /// <summary>
        /// Checked state is bound to TGSettings.ShowPosSize.
        /// </summary>
        private BindableToolStripButton ShowPSizeGraphToolStripButton;
        private ToolStrip ResizeToolStrip;
        private ToolStripButton ZoomAll_ToolStripButton;
        private ToolStripButton ZoomIn_ToolStripButton;
        private ToolStripButton ZoomOut_ToolStripButton;
        private ToolStrip ToolsToolStrip;
        private ToolStripButton CrossHair_toolStripButton;
        private ToolStrip ConfigToolStrip;
        private ToolStripButton HChartConfigToolStripButton;
        private FlowLayoutPanel flowLayoutPanel2;
        private ToolStrip toolStrip1;
        private ToolStripButton PreviousFrameToolStripButton;
        private ToolStripLabel FramesNavLabel;
        private ToolStripButton NextFrameToolStripButton;
        private ToolStrip toolStrip2;
        private ToolStripButton ExportHistoryButton;
        private ToolStripLabel toolStripLabel1;
        /// <summary>
        /// Frames page-size selector; its items are matched as text against the saved limit.
        /// </summary>
        private ToolStripComboBox FramesPageSizeComboBox;
        private ToolStripSeparator toolStripSeparator1;
        /// <summary>
        /// Log grid, double buffered in the constructor.
        /// </summary>
        private DataGridView SecLogDGV;
        private BindingSource LogBSource;
        private FlowLayoutPanel flowLayoutPanel3;
        private ToolStrip toolStrip3;
        private ToolStripLabel toolStripLabel2;
        private ToolStripComboBox TradesPageSizeComboBox;
        private ToolStripSeparator toolStripSeparator2;
        private ToolStripButton TradesPreviosPageToolStripButton;
        private BindableToolStripLabel TradesPageNavigatorToolStripLabel;
        private ToolStripButton TradesNextPageToolStripButton;
        private ToolStrip TradesPeriodToolStrip;
        private OpenFileDialog openFileDialog1;
        private ToolStripLabel toolStripLabel4;
        private ToolStripDateTimePicker TradesBeginFilter;
        private ToolStripLabel toolStripLabel5;
        private ToolStripDateTimePicker TradesEndFilter;
        private ToolStrip TradesStatementTypeToolStrip;
        private ToolStripComboBox TradesStatementTypeCB;
        private BindingSource StatementBS;
        private FlowLayoutPanel flowLayoutPanel4;
        private ToolStrip toolStrip5;
        private ToolStripComboBox TOStatementTypeCB;
        private ToolStrip toolStrip6;
        private ToolStripLabel toolStripLabel3;
        private ToolStripComboBox TOPageSizeComboBox;
        private ToolStripSeparator toolStripSeparator3;
        private ToolStripButton TOPreviosPageToolStripButton;
        private ToolStripButton TONextPageToolStripButton;
        private BindableToolStripLabel TOPageNavigatorToolStripLabel;
        private ToolStrip TOPeriodToolStrip;
        private ToolStripLabel toolStripLabel6;
        private ToolStripDateTimePicker TOBeginFilter;
        private ToolStripLabel toolStripLabel7;
        private ToolStripDateTimePicker TOEndFilter;
        private FlowLayoutPanel flowLayoutPanel5;
        private ToolStrip toolStrip4;
        private ToolStripComboBox LogStatementTypeCB;
        private ToolStrip toolStrip7;
        private ToolStripLabel toolStripLabel8;
        private ToolStripComboBox LogPageSizeComboBox;
        private ToolStripSeparator toolStripSeparator4;
        private ToolStripButton LogPreviosPageToolStripButton;
        private BindableToolStripLabel LogPageNavigatorToolStripLabel;
        private ToolStripButton LogNextPageToolStripButton;
        private ToolStrip toolStrip8;
        private ToolStripLabel toolStripLabel9;
        private ToolStripDateTimePicker LogBeginFilter;
        private ToolStripLabel toolStripLabel10;
        private ToolStripDateTimePicker LogEndFilter;
        private ToolStrip toolStrip10;
        private ToolStripLabel toolStripLabel13;
        private ToolStripComboBox GraphStatementTypeCB;
        private ToolStrip toolStrip9;
        private ToolStripLabel toolStripLabel11;
        private ToolStripDateTimePicker GraphBeginFilter;
        private ToolStripLabel toolStripLabel12;
        private ToolStripDateTimePicker GraphEndFilter;
        private ToolStripLabel toolStripLabel15;
        private ToolStripComboBox CandlesLimitComboBox;
        private ToolStripButton GraphPreviousPageToolStripButton;
        private BindableToolStripLabel GraphPageNavigatorToolStripLabel;
        private ToolStripButton GraphNextPageToolStripButton;
        private ToolStripSeparator toolStripSeparator6;
        private ContextMenuStrip THistoryGraphContextMenu;
        private ToolStripMenuItem THCM_PriceType_ToolStripMenuItem;
        private ToolStripMenuItem THCM_PT_Bars_ToolStripMenuItem;
        private ToolStripMenuItem THCM_PT_JCandles_ToolStripMenuItem;
        private ToolStripMenuItem THCM_PT_Line_ToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator9;
        private ToolStripMenuItem THCM_ShowVolume_ToolStripMenuItem;
        private ToolStripMenuItem THCM_ShowTrades_ToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator5;
        private ToolStripMenuItem THCM_Refresh_toolStripMenuItem;
        private ToolStripSeparator toolStripSeparator7;
        private ToolStripMenuItem THCM_ZoomIn_ToolStripMenuItem;
        private ToolStripMenuItem THCM_ZoomOut_ToolStripMenuItem;
        private ToolStripMenuItem THCM_ZoomAll_ToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator11;
        private ToolStripMenuItem THCM_SaveImage_toolStripMenuItem;
        private ToolStripMenuItem THCM_CopyToClipboard_toolStripMenuItem;
        private ToolStripMenuItem THCM_PrintPreview_ToolStripMenuItem;
        private ToolStripMenuItem THCM_Print_ToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator12;
        private ToolStripMenuItem THCM_Config_ToolStripMenuItem;
        private ContextMenuStrip LogContextMenu;
        private ToolStripMenuItem LogExportStripMenuItem;
        private ToolStripMenuItem LogClipboardStripMenuItem;
        private FlowLayoutPanel flowLayoutPanel6;
        private ToolStrip AGScaleToolStrip;
        private ToolStripButton CGZoomAll_ToolStripButton;
        private ToolStripButton CGZoomIn_ToolStripButton;
        private ToolStripButton CGZoomOut_ToolStripButton;
        /// <summary>
        /// Second chart on the form, separate from chart1.
        /// </summary>
        private Chart AccountGraph;
        private CheckBox HistoryEndDate_CheckBox;
        private CheckBox HistoryBeginDate_CheckBox;
        private ContextMenuStrip AccountGraphMenuStrip;
        private ToolStripMenuItem AG_ZoomIn_ToolStripMenuItem;
        private ToolStripMenuItem AG_ZoomOut_ToolStripMenuItem;
        private ToolStripMenuItem AG_ZoomAll_ToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator13;
        private ToolStripMenuItem AG_SaveImage_toolStripMenuItem;
        private ToolStripMenuItem AG_CopyToClipboard_toolStripMenuItem;
        private ToolStripMenuItem AG_PrintPreview_ToolStripMenuItem;
        private ToolStripMenuItem AG_Print_ToolStripMenuItem;
        /// <summary>
        /// Binding source for the statement filter.
        /// </summary>
        private BindingSource StatementFilterBS;
        private ToolStripButton LogStartPageToolStripButton;
        private ToolStripButton LogEndPageToolStripButton;
        private DataGridViewTextBoxColumn serverTimeDataGridViewTextBoxColumn;
        private DataGridViewTextBoxColumn secCodeDataGridViewTextBoxColumn2;
        private DataGridViewTextBoxColumn moduleNameDataGridViewTextBoxColumn;
        private DataGridViewImageColumn iconDataGridViewImageColumn1;
        private DataGridViewTextBoxColumn messageDataGridViewTextBoxColumn;
        private ToolStripButton TOStartPageToolStripButton;
        private ToolStripButton TOEndPageToolStripButton;
        private ToolStripButton TradesStartPageToolStripButton;
        private ToolStripButton TradesEndPageToolStripButton;
        private ToolStripButton StartFrameToolStripButton;
        private ToolStripButton EndFrameToolStripButton;
        private ToolStripButton GraphStartPageToolStripButton;
        private ToolStripButton GraphEndPageToolStripButton;
        private DataGridViewTextBoxColumn dateTimeDataGridViewTextBoxColumn;
        private DataGridViewTextBoxColumn tradeNumDataGridViewTextBoxColumn;
        private DataGridViewTextBoxColumn orderNumDataGridViewTextBoxColumn;
        private DataGridViewTextBoxColumn priceDataGridViewTextBoxColumn;
        private DataGridViewTextBoxColumn operationDataGridViewTextBoxColumn;
        private DataGridViewTextBoxColumn quantityDataGridViewTextBoxColumn1;
        private DataGridViewTextBoxColumn valueDataGridViewTextBoxColumn;
        private DataGridViewTextBoxColumn clientCodeDataGridViewTextBoxColumn;
        private DataGridViewTextBoxColumn accountDataGridViewTextBoxColumn;
        private DataGridViewTextBoxColumn classCodeDataGridViewTextBoxColumn1;
        private DataGridViewTextBoxColumn secCodeDataGridViewTextBoxColumn1;
        private DataGridViewTextBoxColumn tSCommissionDataGridViewTextBoxColumn;
        private DataGridViewTextBoxColumn clearingCommissionDataGridViewTextBoxColumn;
        private DataGridViewTextBoxColumn exchangeCommissionDataGridViewTextBoxColumn;
        private DataGridViewTextBoxColumn techCenterCommissionDataGridViewTextBoxColumn;
        private DataGridViewTextBoxColumn BrokerCommission;
        private DataGridViewTextBoxColumn cLASSCODEDataGridViewTextBoxColumn;
        private DataGridViewTextBoxColumn sECCODEDataGridViewTextBoxColumn;
        private DataGridViewTextBoxColumn OPERATION;
        private DataGridViewTextBoxColumn qUANTITYDataGridViewTextBoxColumn;
        private DataGridViewTextBoxColumn oPENPRICEDataGridViewTextBoxColumn;
        private DataGridViewTextBoxColumn cLOSEPRICEDataGridViewTextBoxColumn;
        private DataGridViewTextBoxColumn oPENDATETIMEDataGridViewTextBoxColumn;
        private DataGridViewTextBoxColumn cLOSEDATETIMEDataGridViewTextBoxColumn;
        private DataGridViewTextBoxColumn oPENVOLUMEDataGridViewTextBoxColumn;
        private DataGridViewTextBoxColumn cLOSEVOLUMEDataGridViewTextBoxColumn;
        private DataGridViewTextBoxColumn sUMCOMMISSIONDataGridViewTextBoxColumn;
        private DataGridViewTextBoxColumn sUMTSCOMMISSIONDataGridViewTextBoxColumn;
        private DataGridViewTextBoxColumn sUMCLEARINGCOMMISSIONDataGridViewTextBoxColumn;
        private DataGridViewTextBoxColumn sUMEXCHANGECOMMISSIONDataGridViewTextBoxColumn;
        private DataGridViewTextBoxColumn sUMTRADINGSYSTEMCOMMISSIONDataGridViewTextBoxColumn;
        private DataGridViewTextBoxColumn SUM_BROKERCOMMISSION;
        private DataGridViewTextBoxColumn yIELDDataGridViewTextBoxColumn;
        private DataGridViewTextBoxColumn YIELD_IN_POINTS;
    }
}
