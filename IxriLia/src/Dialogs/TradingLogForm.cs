/*
 * A trading-log window that shows trades, trade operations, summaries, history, open positions and
 * commissions in grids, alongside a price chart and a histogram chart. The constructor sets up the
 * grids, column selectors, binding sources, chart images and event subscriptions. The Load handler
 * then restores column layouts, starts the table update, binds toolbar controls to TLSettings and
 * HLSettings and fills the chart. FormClosing sets the closing flag, removes the same
 * subscriptions and persists window size, column layouts, the filter and both settings objects.
 * Moving through trade operations fills TOTradesBS with the trades tied to the selected operation.
 */
using IxriLia.Components;
using IxriLia.Dialogs.Components;
using IxriLia.Dialogs.Controls;
using IxriLia.Dialogs.Helpers;
using IxriLia.Properties;
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;

namespace IxriLia.Dialogs;
public partial class TradingLogForm : Form
{
	/// <summary>
	/// TFilter is the data source for TradeFilterBS, and its SecFilter and AccountFilter lists feed
	/// the security and account filter grids; it saves itself when the form closes.
	/// </summary>
	private TradingLogForm.TradeFilter TFilter = new();
	/// <summary>
	/// Keys are "BUY" or "SELL" followed by BackColor, TextColor or SelectionBackColor; all six
	/// entries are added in the constructor.
	/// </summary>
	private Dictionary<string, Color> Colors = new();
	/// <summary>
	/// Loaded from config when the field is initialised and written back with SaveConfig in
	/// FormClosing; several toolbar controls are bound to it in the Load handler.
	/// </summary>
	private TradingLogSettings TLSettings = TradingLogSettings.LoadConfig();
	/// <summary>
	/// Backs HistogramSettingsBS and supplies the item lists and selected indices of the three
	/// histogram combo boxes.
	/// </summary>
	private HistogramChartSettings HLSettings = new();

	private int YAxisPadding = 4;
	private Point Chart1ClickPosition = Point.Empty;
	private Point MouseLocation = new(0, 0);

	private string SelectedIndicator = string.Empty;
	private Color SelectedIndicatorColor = Color.Transparent;

	public TradingLogForm()
	{
		InitializeComponent();

		FormHelper.SetDoubleBuffered(AccountsDataGridView);
		FormHelper.SetDoubleBuffered(SecCodeDataGridView);
		FormHelper.SetDoubleBuffered(TradesDGV);
		FormHelper.SetDoubleBuffered(TradeOperationDGV);
		FormHelper.SetDoubleBuffered(TOTradesDGV);
		FormHelper.SetDoubleBuffered(SummaryInformationByAccount);
		FormHelper.SetDoubleBuffered(SummaryInformationBySecurity);
		FormHelper.SetDoubleBuffered(HistoryInfoDGV);
		FormHelper.SetDoubleBuffered(HistoryInfoByDateDGV);
		FormHelper.SetDoubleBuffered(OpenPositionsDGV);
		FormHelper.SetDoubleBuffered(OpenPositionsTradesDGV);
		FormHelper.SetDoubleBuffered(CommissionDGV);

		// Clamps the saved size to the virtual screen, e.g. a saved 2560x1440 on a 1920x1080
		// desktop gives 1920x1080.
		this.Size = new Size(Math.Min(SystemInformation.VirtualScreen.Width, Settings.Default.TradingLogWinSize.Width),
							 Math.Min(SystemInformation.VirtualScreen.Height, Settings.Default.TradingLogWinSize.Height));


		// Both pickers show date and time in the current culture, e.g. "M/d/yyyy" and "h:mm:ss tt"
		// combine into "M/d/yyyy h:mm:ss tt".
		string dateFormat = CultureInfo.CurrentCulture.DateTimeFormat.ShortDatePattern;
		string timeFormat = CultureInfo.CurrentCulture.DateTimeFormat.LongTimePattern;

		StartDateTimePicker.CustomFormat = $"{dateFormat} {timeFormat}";
		EndDateTimePicker.CustomFormat = $"{dateFormat} {timeFormat}";

		// Nine grids get a column selector; CommissionDGV is double-buffered but has none, so its
		// column layout is not restored or saved here.
		DGVColumnSelector_Trades = new DataGridViewColumnSelector(TradesDGV);
		DGVColumnSelector_TradeOperations = new DataGridViewColumnSelector(TradeOperationDGV);
		DGVColumnSelector_TOTrades = new DataGridViewColumnSelector(TOTradesDGV);
		DGVColumnSelector_SummaryInformationByAccount = new DataGridViewColumnSelector(SummaryInformationByAccount);
		DGVColumnSelector_SummaryInformationBySecurity = new DataGridViewColumnSelector(SummaryInformationBySecurity);
		DGVColumnSelector_HistoryInfo = new DataGridViewColumnSelector(HistoryInfoDGV);
		DGVColumnSelector_HistoryInfoByDate = new DataGridViewColumnSelector(HistoryInfoByDateDGV);
		DGVColumnSelector_OpenPositions = new DataGridViewColumnSelector(OpenPositionsDGV);
		DGVColumnSelector_OpenPositionsTrades = new DataGridViewColumnSelector(OpenPositionsTradesDGV);

		var idx = TradesPageSizeComboBox.Items.IndexOf(Settings.Default.TradingLogTradesLimit.ToString());

		// Any index not above zero selects the second item, including -1 when the saved limit is
		// not in the list.
		TradesPageSizeComboBox.SelectedIndex = idx > 0 ? idx : 1;

		idx = TOPageSizeComboBox.Items.IndexOf(Settings.Default.TradingLogTOLimit.ToString());

		TOPageSizeComboBox.SelectedIndex = idx > 0 ? idx : 1;

		// Filter bindings are set before the PropertyChanged subscription, so the initial binding
		// does not pass through TFilter_PropertyChanged.
		TradeFilterBS.DataSource = TFilter;
		SecCodeFilterBS.DataSource = TFilter.SecFilter;
		AccountFilterBS.DataSource = TFilter.AccountFilter;

		TFilter.PropertyChanged += TFilter_PropertyChanged;

		// Position and data-source changes share one handler, so each detail grid refreshes both
		// when the user moves to another row and when the whole list is replaced.
		TradeOperationBS.PositionChanged += TradeOperationBS_PositionChanged;
		TradeOperationBS.DataSourceChanged += TradeOperationBS_PositionChanged;

		HistoryInfoBS.PositionChanged += HistoryInfoBS_PositionChanged;
		HistoryInfoBS.DataSourceChanged += HistoryInfoBS_PositionChanged;

		OpenPositionsBS.PositionChanged += OpenPositionsBS_PositionChanged;
		OpenPositionsBS.DataSourceChanged += OpenPositionsBS_PositionChanged;

		dbСommissions.PropertyChanged += dbСommissions_PropertyChanged;

		QuotesHistory.HistoryLoaded += QuotesHistory_HistoryLoaded;
		QuotesHistory.DownloadProgressChanged += QuotesHistory_DownloadProgressChanged;

		TLSettings.PropertyChanged += TLSettings_PropertyChanged;
		HLSettings.PropertyChanged += HLSettings_PropertyChanged;

		// These wheel handlers are removed again in FormClosing together with the other
		// subscriptions.
		chart1.MouseWheel += chart1_MouseWheel;
		HistogramChart.MouseWheel += HistogramChart_MouseWheel;

		//Chart
		HistogramSettingsBS.DataSource = HLSettings;
		GraphTypeToolStripComboBox.ComboBox.DataSource = HLSettings.GraphTypeList;
		PeriodsToolStripComboBox.ComboBox.DataSource = HLSettings.PeriodsList;
		BarLabelsToolStripComboBox.ComboBox.DataSource = HLSettings.BarLabelsList;

		FillHistogramContextMenu();

		//Set up the colors
		Colors.Add("BUYBackColor", Settings.Default.DOMBuyBackColor);
		Colors.Add("BUYTextColor", Settings.Default.DOMBuyTextColor);
		Colors.Add("BUYSelectionBackColor", FormHelper.BlendColors(Settings.Default.DOMBuyBackColor, Color.LemonChiffon, 0.5));

		Colors.Add("SELLBackColor", Settings.Default.DOMSellBackColor);
		Colors.Add("SELLTextColor", Settings.Default.DOMSellTextColor);
		Colors.Add("SELLSelectionBackColor", FormHelper.BlendColors(Settings.Default.DOMSellBackColor, Color.LemonChiffon, 0.5));

		// The securities combo lists TLSettings.SecuritiesList by SecCode; its SelectedValue is
		// bound to TLSettings.SecCode in the Load handler.
		HChart_SecCode_TSComboBox.ComboBox.DataSource = TLSettings.SecuritiesList;
		HChart_SecCode_TSComboBox.ComboBox.DisplayMember = "SecCode";
		HChart_SecCode_TSComboBox.ComboBox.ValueMember = "SecCode";

		CreateIndicatorsMenu();

		this.RecalculateAreasSize();

		// The loading panel is moved from tabPage1 into DataPanel and brought to the front so it
		// covers the data area.
		Panel loadingPanel = LoadingPanel;

		tabPage1.Controls.Remove(loadingPanel);
		DataPanel.Controls.Add(loadingPanel);

		LoadingPanel.Parent = DataPanel;
		LoadingPanel.BringToFront();

		LoadingImage = new(Resources.loading_60x60, 60);

		LoadingPictureBox.Parent = LoadingPanel;

		ChartLoadingPanel.Parent = tabPage9;
		ChartLoadingPanel.BringToFront();

		ChartLoadingImage = new(Resources.loading_60x60, 60);

		ChartLoadingPictureBox.Parent = ChartLoadingPanel;

		// Registered under names so chart markers can refer to these images by string.
		chart1.Images.Add(new NamedImage("buy_marker", Resources.buy_marker));
		chart1.Images.Add(new NamedImage("sell_marker", Resources.sell_marker));

		chart1.Images.Add(new NamedImage("buy_marker_2", Resources.buy_marker_2));
		chart1.Images.Add(new NamedImage("sell_marker_2", Resources.sell_marker_2));

		SetChartColorTheme();
	}

	private void TradingLogForm_Load(object sender, EventArgs e)
	{
		foreach (object c in TradingLogTabControl.TabPages)
			((TabPage)c).Show();
		// Mono, unlike .NET, leaves every shown page visible over the selected one (and ignores TabPage.Visible = false).
		foreach (object c in TradingLogTabControl.TabPages)
			if (c != TradingLogTabControl.SelectedTab)
				((TabPage)c).Hide();

		// Each grid's column layout comes from the string saved by GetColumnState in FormClosing.
		DGVColumnSelector_Trades.RestoreColumnState(Settings.Default.TradingLogTradesColumnsState);
		DGVColumnSelector_TradeOperations.RestoreColumnState(Settings.Default.TradingLogTradeOperationsColumnsState);
		DGVColumnSelector_TOTrades.RestoreColumnState(Settings.Default.TradingLogTOTradesColumnsState);
		DGVColumnSelector_SummaryInformationByAccount.RestoreColumnState(Settings.Default.TradingLogSummaryInfoByAccountColumnsState);
		DGVColumnSelector_SummaryInformationBySecurity.RestoreColumnState(Settings.Default.TradingLogSummaryInfoBySecurityColumnsState);
		DGVColumnSelector_HistoryInfo.RestoreColumnState(Settings.Default.TradingLogHistoryInfoColumnsState);
		DGVColumnSelector_HistoryInfoByDate.RestoreColumnState(Settings.Default.TradingLogHistoryInfoByDateColumnsState);
		DGVColumnSelector_OpenPositions.RestoreColumnState(Settings.Default.TradingLogOpenPositionsColumnsState);
		DGVColumnSelector_OpenPositionsTrades.RestoreColumnState(Settings.Default.TradingLogOpenPositionsTradesColumnsState);

		// Called without await, so the bindings below are set up without waiting for the tables.
		TablesUpdateAsync();

		// With OnPropertyChanged, each control writes back to TLSettings as soon as its bound
		// property changes; formatting is on for these and off for the SecCode combo.
		TimeFrameToolStrip.DataBindings.Add("Selected", TLSettings, nameof(TradingLogSettings.TimeframeValue), true, DataSourceUpdateMode.OnPropertyChanged);
		GraphTypeToolStrip.DataBindings.Add("Selected", TLSettings, nameof(TradingLogSettings.GraphTypeValue), true, DataSourceUpdateMode.OnPropertyChanged);
		ShowVolumeToolStripButton.DataBindings.Add("Checked", TLSettings, nameof(TradingLogSettings.ShowVolume), true, DataSourceUpdateMode.OnPropertyChanged);
		ShowPSizeGraphToolStripButton.DataBindings.Add("Checked", TLSettings, nameof(TradingLogSettings.ShowPosSize), true, DataSourceUpdateMode.OnPropertyChanged);
		HChart_SecCode_TSComboBox.ComboBox.DataBindings.Add("SelectedValue", TLSettings, nameof(TradingLogSettings.SecCode), false, DataSourceUpdateMode.OnPropertyChanged);

		// Uses the default update mode, unlike the bindings above.
		chart1.DataBindings.Add("AntiAliasing", this.TLSettings, nameof(TradingLogSettings.AntiAliasing));

		// The histogram combos are bound by index through HistogramSettingsBS, not directly to
		// HLSettings.
		GraphTypeToolStripComboBox.ComboBox.DataBindings.Add("SelectedIndex", HistogramSettingsBS, nameof(HistogramChartSettings.GraphTypeSelectedIndex), false, DataSourceUpdateMode.OnPropertyChanged);
		PeriodsToolStripComboBox.ComboBox.DataBindings.Add("SelectedIndex", HistogramSettingsBS, nameof(HistogramChartSettings.PeriodsSelectedIndex), false, DataSourceUpdateMode.OnPropertyChanged);
		BarLabelsToolStripComboBox.ComboBox.DataBindings.Add("SelectedIndex", HistogramSettingsBS, nameof(HistogramChartSettings.BarLabelsSelectedIndex), false, DataSourceUpdateMode.OnPropertyChanged);

		// Runs after all bindings exist, so any values it sets reach the bound controls.
		this.TLSettings.OnLoad();

		UpdateChartData();
	}

	private void TradingLogForm_FormClosing(object sender, FormClosingEventArgs e)
	{
		// Set first so both Invoke overloads stop handing work to the form while handlers are
		// being detached and settings saved.
		this.FormIsClosing = true;

		// Cancellation is only requested; the worker is not waited for.
		if (ImportBackgroundWorker.IsBusy)
			ImportBackgroundWorker.CancelAsync();

		QuotesHistory.CancelDownload();

		dbСommissions.PropertyChanged -= dbСommissions_PropertyChanged;
		TFilter.PropertyChanged -= TFilter_PropertyChanged;

		TradeOperationBS.PositionChanged -= TradeOperationBS_PositionChanged;
		TradeOperationBS.DataSourceChanged -= TradeOperationBS_PositionChanged;

		HistoryInfoBS.PositionChanged -= HistoryInfoBS_PositionChanged;
		HistoryInfoBS.DataSourceChanged -= HistoryInfoBS_PositionChanged;

		OpenPositionsBS.PositionChanged -= OpenPositionsBS_PositionChanged;
		OpenPositionsBS.DataSourceChanged -= OpenPositionsBS_PositionChanged;

		dbСommissions.PropertyChanged -= dbСommissions_PropertyChanged;

		QuotesHistory.HistoryLoaded -= QuotesHistory_HistoryLoaded;
		QuotesHistory.DownloadProgressChanged -= QuotesHistory_DownloadProgressChanged;

		TLSettings.PropertyChanged -= TLSettings_PropertyChanged;
		HLSettings.PropertyChanged -= HLSettings_PropertyChanged;

		chart1.MouseWheel -= chart1_MouseWheel;
		HistogramChart.MouseWheel -= HistogramChart_MouseWheel;

		// Window size and column layouts go to application settings and are saved before the
		// filter and chart settings save their own data.
		Settings.Default.TradingLogWinSize = this.Size;
		Settings.Default.TradingLogTradesColumnsState = DGVColumnSelector_Trades.GetColumnState();
		Settings.Default.TradingLogTradeOperationsColumnsState = DGVColumnSelector_TradeOperations.GetColumnState();
		Settings.Default.TradingLogTOTradesColumnsState = DGVColumnSelector_TOTrades.GetColumnState();
		Settings.Default.TradingLogSummaryInfoByAccountColumnsState = DGVColumnSelector_SummaryInformationByAccount.GetColumnState();
		Settings.Default.TradingLogSummaryInfoBySecurityColumnsState = DGVColumnSelector_SummaryInformationBySecurity.GetColumnState();
		Settings.Default.TradingLogHistoryInfoColumnsState = DGVColumnSelector_HistoryInfo.GetColumnState();
		Settings.Default.TradingLogHistoryInfoByDateColumnsState = DGVColumnSelector_HistoryInfoByDate.GetColumnState();
		Settings.Default.TradingLogOpenPositionsColumnsState = DGVColumnSelector_OpenPositions.GetColumnState();
		Settings.Default.TradingLogOpenPositionsTradesColumnsState = DGVColumnSelector_OpenPositionsTrades.GetColumnState();
		Settings.Default.Save();

		TFilter.SaveSettings();
		TradingLogSettings.SaveConfig(TLSettings);
		HLSettings.SaveSettings();
	}

	/// <summary>
	/// Unlike Control.Invoke this overload returns nothing; while FormIsClosing is set the delegate
	/// is dropped, otherwise it goes to TryBeginInvoke.
	/// </summary>
	public void Invoke(Delegate method)
	{
		if (!this.FormIsClosing)
			this.TryBeginInvoke(method);
	}

	/// <summary>
	/// Same as the overload above, passing args along to TryBeginInvoke.
	/// </summary>
	public void Invoke(Delegate method, params object[] args)
	{
		if (!this.FormIsClosing)
			this.TryBeginInvoke(method, args);
	}

	/// <summary>
	/// Ending the edit on mouse up commits the cell value as soon as the button is released, so the
	/// bound filter sees it without focus leaving the cell.
	/// </summary>
	private void SecCodeDataGridView_MouseUp(object sender, MouseEventArgs e) => SecCodeDataGridView.EndEdit();
	private void AccountsDataGridView_MouseUp(object sender, MouseEventArgs e) => AccountsDataGridView.EndEdit();

	private void TradeOperationBS_PositionChanged(object sender, EventArgs e)
	{
		// Proceeds only with an in-range position, a TradeOperation as the current item and a
		// PagedList of trades behind dbTradeBS; any other case clears the detail grid.
		if (TradeOperationBS.Position >= 0 && TradeOperationBS.Position < TradeOperationBS.Count && TradeOperationBS.Current is TradeOperation tradeOperation && dbTradeBS.DataSource is PagedList<dbTrade> dbTradeList)
		{
			// The ID is copied to a local so the query below tests each trade against a single
			// value.
			var toId = tradeOperation.ID;

			// With toId 42, this keeps every trade in BaseList whose opening or closing operation
			// id is 42; a trade matching both appears once.
			TOTradesBS.DataSource = new SortableBindingList<dbTrade>(dbTradeList.BaseList
				.Where(a => a.Trade_Operation_Open_Id == toId || a.Trade_Operation_Close_Id == toId).ToArray());

			// Detail trades are shown in DateTime order.
			TOTradesBS.Sort = nameof(dbTrade.DateTime);
		}
		else
		{
			// The sort is cleared before the data source, so no sort is left pending on an empty
			// binding.
			TOTradesBS.Sort = null;
			TOTradesBS.DataSource = null;
		}
	}
}
