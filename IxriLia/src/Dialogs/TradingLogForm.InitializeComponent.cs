/*
 * Creates, lays out and data-binds the trading log form's controls, filters, grids and charts.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace IxriLia.Dialogs
{
    /// <summary>
    /// Журнал сделок.
    /// </summary>
    public partial class TradingLogForm : Form
    {
        #region Designer

        /// <summary>
        /// Layout is suspended first; InitializeComponentPart2 through Part6 then finish the setup
        /// in order.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            this.UpadateButton = new System.Windows.Forms.Button();
            this.TimeIntervalGroupBox = new System.Windows.Forms.GroupBox();
            this.SetDayButton = new System.Windows.Forms.Button();
            this.SetMonthButton = new System.Windows.Forms.Button();
            this.SetWeekButton = new System.Windows.Forms.Button();
            this.SetTodayButton = new System.Windows.Forms.Button();
            this.SetEveningButton = new System.Windows.Forms.Button();
            this.EndCheckBox = new System.Windows.Forms.CheckBox();
            this.TradeFilterBS = new System.Windows.Forms.BindingSource(this.components);
            this.StartCheckBox = new System.Windows.Forms.CheckBox();
            this.EndDateTimePicker = new System.Windows.Forms.DateTimePicker();
            this.StartDateTimePicker = new System.Windows.Forms.DateTimePicker();
            this.FilterPanel = new System.Windows.Forms.Panel();
            this.SecuritiesGroupBox = new System.Windows.Forms.GroupBox();
            this.SecCodeDataGridView = new System.Windows.Forms.DataGridView();
            this.showDataGridViewCheckBoxColumn = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.secCodeDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.SecCodeFilterBS = new System.Windows.Forms.BindingSource(this.components);
            this.AllSecuritiesPanel = new System.Windows.Forms.Panel();
            this.AllSecuritiesCheckBox = new System.Windows.Forms.CheckBox();
            this.AccountsGroupBox = new System.Windows.Forms.GroupBox();
            this.AccountsDataGridView = new System.Windows.Forms.DataGridView();
            this.showDataGridViewCheckBoxColumn1 = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.accountDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.clientCodeDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.AccountFilterBS = new System.Windows.Forms.BindingSource(this.components);
            this.AllAccountsPanel = new System.Windows.Forms.Panel();
            this.AllAccountsCheckBox = new System.Windows.Forms.CheckBox();
            this.UpdateGroupBox = new System.Windows.Forms.GroupBox();
            this.ImportProgressBar = new System.Windows.Forms.ProgressBar();
            this.ImportButton = new System.Windows.Forms.Button();
            this.ExportButton = new System.Windows.Forms.Button();
            this.TradeModeGroupBox = new System.Windows.Forms.GroupBox();
            this.IsEmulatorRadioButton = new System.Windows.Forms.RadioButton();
            this.IsRealRadioButton = new System.Windows.Forms.RadioButton();
            this.TurnPanel = new System.Windows.Forms.Panel();
            this.TurnButton = new System.Windows.Forms.Button();
            this.DataPanel = new System.Windows.Forms.Panel();
            this.TradingLogTabControl = new System.Windows.Forms.TabControl();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.panel1 = new System.Windows.Forms.Panel();
            this.TradesDGV = new System.Windows.Forms.DataGridView();
            this.aCCOUNTDataGridViewTextBoxColumn2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.cLIENTCODEDataGridViewTextBoxColumn2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.cLASSCODEDataGridViewTextBoxColumn1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.sECCODEDataGridViewTextBoxColumn2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dATETIMEDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.operationDataGridViewTextBoxColumn1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.nUMBERDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.oRDERNUMBERDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.pRICEDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.qUANTITYDataGridViewTextBoxColumn1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.vOLUMEDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.eXCHANGECOMMISSIONDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ClearingCommission = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.tRADINGSYSTEMCOMMISSIONDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.BrokerCommission = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.tSCOMMISSIONDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Trade_Operation_Quantity = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.useFormatDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dbTradeBS = new System.Windows.Forms.BindingSource(this.components);
            this.LoadingPanel = new System.Windows.Forms.Panel();
            this.LoadingLabel = new System.Windows.Forms.Label();
            this.LoadingPictureBox = new System.Windows.Forms.PictureBox();
            this.flowLayoutPanel3 = new System.Windows.Forms.FlowLayoutPanel();
            this.toolStrip3 = new System.Windows.Forms.ToolStrip();
            this.toolStripLabel3 = new System.Windows.Forms.ToolStripLabel();
            this.TradesPageSizeComboBox = new System.Windows.Forms.ToolStripComboBox();
            this.toolStripSeparator14 = new System.Windows.Forms.ToolStripSeparator();
            this.TradesStartPageToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.TradesPreviosPageToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.TradesPageNavigatorToolStripLabel = new IxriLia.Dialogs.Controls.BindableToolStripLabel();
            this.TradesNextPageToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.TradesEndPageToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.tabPage5 = new System.Windows.Forms.TabPage();
            this.splitContainer4 = new System.Windows.Forms.SplitContainer();
            this.OpenPositionsDGV = new System.Windows.Forms.DataGridView();
            this.accountDataGridViewTextBoxColumn5 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.clientCodeDataGridViewTextBoxColumn5 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.classCodeDataGridViewTextBoxColumn2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.secCodeDataGridViewTextBoxColumn6 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.openDateDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.operationDataGridViewTextBoxColumn2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.quantityDataGridViewTextBoxColumn2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.openPriceFormatDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.volumeDataGridViewTextBoxColumn1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.sUMCOMMISSIONDataGridViewTextBoxColumn4 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.tSCOMMISSIONDataGridViewTextBoxColumn4 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.cLEARINGCOMMISSIONDataGridViewTextBoxColumn4 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.eXCHANGECOMMISSIONDataGridViewTextBoxColumn4 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.tRADINGSYSTEMCOMMISSIONDataGridViewTextBoxColumn4 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.bROKERCOMMISSIONDataGridViewTextBoxColumn3 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.OpenPositionsBS = new System.Windows.Forms.BindingSource(this.components);
            this.OpenPositionsTradesDGV = new System.Windows.Forms.DataGridView();
            this.dataGridViewTextBoxColumn1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn18 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn38 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn39 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn40 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn41 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn42 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn43 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn44 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn45 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn46 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn47 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn48 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn49 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn50 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dbTradeBS2 = new System.Windows.Forms.BindingSource(this.components);
            this.tabPage8 = new System.Windows.Forms.TabPage();
            this.CommissionDGV = new System.Windows.Forms.DataGridView();
            this.tSUseDataGridViewCheckBoxColumn = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.accountDataGridViewTextBoxColumn6 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.clientcodeDataGridViewTextBoxColumn6 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.secCodeDataGridViewTextBoxColumn7 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.IsPercent = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.brockerOpenDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.brockerCloseDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.tSOpenDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.tSCloseDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dbСommissionsBS = new System.Windows.Forms.BindingSource(this.components);
            this.tabPage2 = new System.Windows.Forms.TabPage();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.TradeOperationDGV = new System.Windows.Forms.DataGridView();
            this.aCCOUNTDataGridViewTextBoxColumn1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.cLIENTCODEDataGridViewTextBoxColumn1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.cLASSCODEDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.sECCODEDataGridViewTextBoxColumn1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.oPERATIONDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.TRADES_COUNT = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.qUANTITYDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.OPEN_PRICE_FORMAT = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.CLOSE_PRICE_FORMAT = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.oPENDATETIMEDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.cLOSEDATETIMEDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.TRADE_TIME = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.oPENVOLUMEDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.cLOSEVOLUMEDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.SUM_VOLUME = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.sUMCOMMISSIONDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.sUMTSCOMMISSIONDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.sUMCLEARINGCOMMISSIONDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.sUMEXCHANGECOMMISSIONDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.sUMTRADINGSYSTEMCOMMISSIONDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.BROKER_COMMISSION = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.PROFIT = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.yIELDDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.YIELD_IN_POINTS_FORMAT = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.TradeOperationBS = new System.Windows.Forms.BindingSource(this.components);
            this.flowLayoutPanel4 = new System.Windows.Forms.FlowLayoutPanel();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.toolStripLabel5 = new System.Windows.Forms.ToolStripLabel();
            this.TOPageSizeComboBox = new System.Windows.Forms.ToolStripComboBox();
            this.toolStripSeparator15 = new System.Windows.Forms.ToolStripSeparator();
            this.TOStartPageToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.TOPreviosPageToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.TOPageNavigatorToolStripLabel = new IxriLia.Dialogs.Controls.BindableToolStripLabel();
            this.TONextPageToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.TOEndPageToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.TOTradesDGV = new System.Windows.Forms.DataGridView();
            this.dataGridViewTextBoxColumn7 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn3 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn4 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn5 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn6 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn51 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn8 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn9 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn10 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn11 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn12 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn13 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn14 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn15 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn16 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn52 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.TOTradesBS = new System.Windows.Forms.BindingSource(this.components);
            this.tabPage3 = new System.Windows.Forms.TabPage();
            this.splitContainer2 = new System.Windows.Forms.SplitContainer();
            this.SummaryInformationByAccount = new System.Windows.Forms.DataGridView();
            this.accountDataGridViewTextBoxColumn3 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.clientCodeDataGridViewTextBoxColumn3 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.yieldDataGridViewTextBoxColumn1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.profitDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.sumCommissionDataGridViewTextBoxColumn1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.tSCommissionDataGridViewTextBoxColumn1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.clearingCommissionDataGridViewTextBoxColumn1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.exchangeCommissionDataGridViewTextBoxColumn1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.tradingSystemCommissionDataGridViewTextBoxColumn1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.brokerCommissionDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.fullTradesDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.profitCountDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.lossCountDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.profitLossPercentDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.avProfitDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.avLossDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.avProfitAvLossDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.tradesDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.sumVolumeDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.SummaryInfoByAccountBS = new System.Windows.Forms.BindingSource(this.components);
            this.SummaryInformationBySecurity = new System.Windows.Forms.DataGridView();
            this.accountDataGridViewTextBoxColumn4 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.clientCodeDataGridViewTextBoxColumn4 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.secCodeDataGridViewTextBoxColumn3 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.yieldDataGridViewTextBoxColumn2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.profitDataGridViewTextBoxColumn1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.sumCommissionDataGridViewTextBoxColumn2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.tSCommissionDataGridViewTextBoxColumn2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.clearingCommissionDataGridViewTextBoxColumn2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.exchangeCommissionDataGridViewTextBoxColumn2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.tradingSystemCommissionDataGridViewTextBoxColumn2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.brokerCommissionDataGridViewTextBoxColumn1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.fullTradesDataGridViewTextBoxColumn1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.profitCountDataGridViewTextBoxColumn1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.lossCountDataGridViewTextBoxColumn1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.profitLossPercentDataGridViewTextBoxColumn1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.avProfitDataGridViewTextBoxColumn1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.avLossDataGridViewTextBoxColumn1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.avProfitAvLossDataGridViewTextBoxColumn1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.tradesDataGridViewTextBoxColumn1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.sumVolumeDataGridViewTextBoxColumn1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.SummaryInfoBySecurityBS = new System.Windows.Forms.BindingSource(this.components);
            this.tabPage4 = new System.Windows.Forms.TabPage();
            this.splitContainer3 = new System.Windows.Forms.SplitContainer();
            this.HistoryInfoDGV = new System.Windows.Forms.DataGridView();
            this.dateDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.yieldDataGridViewTextBoxColumn3 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.profitDataGridViewTextBoxColumn2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.fullTradesDataGridViewTextBoxColumn2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.longCountDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.shortCountDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.profitCountDataGridViewTextBoxColumn2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.lossCountDataGridViewTextBoxColumn2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.profitLossPercentDataGridViewTextBoxColumn2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.avProfitDataGridViewTextBoxColumn2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.avLossDataGridViewTextBoxColumn2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.avProfitAvLossDataGridViewTextBoxColumn2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.maxProfitDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.minProfitDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.tradesDataGridViewTextBoxColumn2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.sumVolumeDataGridViewTextBoxColumn2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.sumCommissionDataGridViewTextBoxColumn3 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.tSCommissionDataGridViewTextBoxColumn3 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.clearingCommissionDataGridViewTextBoxColumn3 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.exchangeCommissionDataGridViewTextBoxColumn3 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.tradingSystemCommissionDataGridViewTextBoxColumn3 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.brokerCommissionDataGridViewTextBoxColumn2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.HistoryInfoBS = new System.Windows.Forms.BindingSource(this.components);
            this.HistoryInfoByDateDGV = new System.Windows.Forms.DataGridView();
            this.Account = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.сlientCodeDataGridViewTextBoxColumn3 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.secCodeDataGridViewTextBoxColumn5 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn17 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.secCodeDataGridViewTextBoxColumn4 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn19 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn20 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn21 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn22 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn23 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn24 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn25 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn26 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn27 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn34 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn35 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn37 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn30 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn31 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn36 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn32 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn33 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn28 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn29 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.HistoryInfoByDateBS = new System.Windows.Forms.BindingSource(this.components);
            this.tabPage7 = new System.Windows.Forms.TabPage();
            this.HistogramChart = new System.Windows.Forms.DataVisualization.Charting.Chart();
            this.HistogramContextMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.HC_GraphTypeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.HC_PeriodsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.HC_LabelsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator12 = new System.Windows.Forms.ToolStripSeparator();
            this.HC_ZoomIn_ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.HC_ZoomOut_ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.HC_ZoomReset_ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.HC_ZoomAll_ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator11 = new System.Windows.Forms.ToolStripSeparator();
            this.HC_SaveImage_toolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.HC_CopyToClipboard_toolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.HC_PrintPreview_ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.HC_Print_ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.flowLayoutPanel2 = new System.Windows.Forms.FlowLayoutPanel();
            this.HCParamsToolStrip = new System.Windows.Forms.ToolStrip();
            this.toolStripLabel1 = new System.Windows.Forms.ToolStripLabel();
            this.GraphTypeToolStripComboBox = new System.Windows.Forms.ToolStripComboBox();
            this.toolStripLabel4 = new System.Windows.Forms.ToolStripLabel();
            this.PeriodsToolStripComboBox = new System.Windows.Forms.ToolStripComboBox();
            this.toolStripLabel2 = new System.Windows.Forms.ToolStripLabel();
            this.BarLabelsToolStripComboBox = new System.Windows.Forms.ToolStripComboBox();
            this.HCScaleToolStrip = new System.Windows.Forms.ToolStrip();
            this.HC_ZoomAll_ToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.HC_ZoomReset_ToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.HC_ZoomIn_ToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.HC_ZoomOut_ToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.tabPage6 = new System.Windows.Forms.TabPage();
            this.AccountGraph = new System.Windows.Forms.DataVisualization.Charting.Chart();
            this.AccountGraphMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.AG_ZoomIn_ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.AG_ZoomOut_ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.AG_ZoomAll_ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator13 = new System.Windows.Forms.ToolStripSeparator();
            this.AG_SaveImage_toolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.AG_CopyToClipboard_toolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.AG_PrintPreview_ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.AG_Print_ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            this.AGScaleToolStrip = new System.Windows.Forms.ToolStrip();
            this.AGZoomAll_ToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.AGZoomIn_ToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.AGZoomOut_ToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.tabPage9 = new System.Windows.Forms.TabPage();
            this.ChartLoadingPanel = new System.Windows.Forms.Panel();
            this.ChartLoadingStopButton = new System.Windows.Forms.Button();
            this.ChartLoadingProgressBar = new System.Windows.Forms.ProgressBar();
            this.label1 = new System.Windows.Forms.Label();
            this.ChartLoadingPictureBox = new System.Windows.Forms.PictureBox();
            this.chart1 = new System.Windows.Forms.DataVisualization.Charting.Chart();
            this.HistoryGraphFlowLayoutPanel = new System.Windows.Forms.FlowLayoutPanel();
            this.ConfigToolStrip = new System.Windows.Forms.ToolStrip();
            this.HChartConfigToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.SecSelectToolStrip = new System.Windows.Forms.ToolStrip();
            this.HChart_SecCode_TSComboBox = new System.Windows.Forms.ToolStripComboBox();
            this.ChartIndicators_toolStrip = new System.Windows.Forms.ToolStrip();
            this.Indicators_ToolStripDropDownButton1 = new System.Windows.Forms.ToolStripDropDownButton();
            this.AddIndicatorToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.EditIndicatorToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.DeleteIndicatorToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.TimeFrameToolStrip = new IxriLia.Dialogs.Controls.RadioToolStrip();
            this.TimeFrame_M1_Button = new IxriLia.Dialogs.Controls.ToolStripRadioButton();
            this.TimeFrame_M5_Button = new IxriLia.Dialogs.Controls.ToolStripRadioButton();
            this.TimeFrame_M10_Button = new IxriLia.Dialogs.Controls.ToolStripRadioButton();
            this.TimeFrame_M15_Button = new IxriLia.Dialogs.Controls.ToolStripRadioButton();
            this.TimeFrame_M30_Button = new IxriLia.Dialogs.Controls.ToolStripRadioButton();
            this.TimeFrame_H1_Button = new IxriLia.Dialogs.Controls.ToolStripRadioButton();
            this.TimeFrame_H2_Button = new IxriLia.Dialogs.Controls.ToolStripRadioButton();
            this.TimeFrame_H4_Button = new IxriLia.Dialogs.Controls.ToolStripRadioButton();
            this.TimeFrame_D1_Button = new IxriLia.Dialogs.Controls.ToolStripRadioButton();
            this.GraphTypeToolStrip = new IxriLia.Dialogs.Controls.RadioToolStrip();
            this.GraphType_Bar_toolStripRadioButton = new IxriLia.Dialogs.Controls.ToolStripRadioButton();
            this.GraphType_Candle_toolStripRadioButton = new IxriLia.Dialogs.Controls.ToolStripRadioButton();
            this.GraphType_Line_toolStripRadioButton = new IxriLia.Dialogs.Controls.ToolStripRadioButton();
            this.ShowVolumeToolStrip = new System.Windows.Forms.ToolStrip();
            this.ShowVolumeToolStripButton = new IxriLia.Dialogs.Controls.BindableToolStripButton();
            this.ShowPSizeGraphToolStripButton = new IxriLia.Dialogs.Controls.BindableToolStripButton();
            this.ResizeToolStrip = new System.Windows.Forms.ToolStrip();
            this.ZoomAll_ToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.ZoomIn_ToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.ZoomOut_ToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.ToolsToolStrip = new System.Windows.Forms.ToolStrip();
            this.CrossHair_toolStripButton = new System.Windows.Forms.ToolStripButton();
            this.TradesContextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.UseTradeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.NotUseToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.AddTradeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.AddBasedOnSelectedToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.EditToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.DeleteTradeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.TradesToolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.TradesExportStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.TradesClipboardStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.SaveFileDialog = new System.Windows.Forms.SaveFileDialog();
            this.OpenTradesFileDialog = new System.Windows.Forms.OpenFileDialog();
            this.ImportBackgroundWorker = new System.ComponentModel.BackgroundWorker();
            this.DGVContextMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.ExportDGVContextMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.ClipboardDGVContextMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.ChangeTimeframeBackgroundWorker = new System.ComponentModel.BackgroundWorker();
            this.LoadingAnimationTimer = new System.Windows.Forms.Timer(this.components);
            this.EditIndicatorContextMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.EditIndToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.DeleteIndToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.THistoryGraphContextMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.THCM_Indicators_ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.THCM_AddIndicator_ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.THCM_EditIndicator_ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator10 = new System.Windows.Forms.ToolStripSeparator();
            this.THCM_DeleteIndicator_ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator8 = new System.Windows.Forms.ToolStripSeparator();
            this.THCM_PriceType_ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.THCM_PT_Bars_ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.THCM_PT_JCandles_ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.THCM_PT_Line_ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator9 = new System.Windows.Forms.ToolStripSeparator();
            this.THCM_ShowVolume_ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.THCM_ShowTrades_ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.THCM_TF_ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.CM_TF_M1_toolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.CM_TF_M5_toolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.CM_TF_M10_toolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.CM_TF_M15_toolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.CM_TF_M30_toolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.CM_TF_H1_toolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.CM_TF_H2_toolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.CM_TF_H4_toolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.CM_TF_D1_toolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.THCM_Refresh_toolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
            this.THCM_ZoomIn_ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.THCM_ZoomOut_ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.THCM_ZoomAll_ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator6 = new System.Windows.Forms.ToolStripSeparator();
            this.THCM_SaveImage_toolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.THCM_CopyToClipboard_toolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.THCM_PrintPreview_ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.THCM_Print_ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator7 = new System.Windows.Forms.ToolStripSeparator();
            this.THCM_Config_ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.ChartLoadingAnimationTimer = new System.Windows.Forms.Timer(this.components);
            this.HistogramSettingsBS = new System.Windows.Forms.BindingSource(this.components);
            this.TOContextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.TOExportStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.TOClipboardStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.TimeIntervalGroupBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.TradeFilterBS)).BeginInit();
            this.FilterPanel.SuspendLayout();
            this.SecuritiesGroupBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.SecCodeDataGridView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.SecCodeFilterBS)).BeginInit();
            this.AllSecuritiesPanel.SuspendLayout();
            this.AccountsGroupBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.AccountsDataGridView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.AccountFilterBS)).BeginInit();
            this.AllAccountsPanel.SuspendLayout();
            this.UpdateGroupBox.SuspendLayout();
            this.TradeModeGroupBox.SuspendLayout();
            this.TurnPanel.SuspendLayout();
            this.DataPanel.SuspendLayout();
            this.TradingLogTabControl.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.TradesDGV)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dbTradeBS)).BeginInit();
            this.LoadingPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.LoadingPictureBox)).BeginInit();
            this.flowLayoutPanel3.SuspendLayout();
            this.toolStrip3.SuspendLayout();
            this.tabPage5.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer4)).BeginInit();
            this.splitContainer4.Panel1.SuspendLayout();
            this.splitContainer4.Panel2.SuspendLayout();
            this.splitContainer4.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.OpenPositionsDGV)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.OpenPositionsBS)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.OpenPositionsTradesDGV)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dbTradeBS2)).BeginInit();
            this.tabPage8.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.CommissionDGV)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dbСommissionsBS)).BeginInit();
            this.tabPage2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.TradeOperationDGV)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.TradeOperationBS)).BeginInit();
            this.flowLayoutPanel4.SuspendLayout();
            this.toolStrip1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.TOTradesDGV)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.TOTradesBS)).BeginInit();
            this.tabPage3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer2)).BeginInit();
            this.splitContainer2.Panel1.SuspendLayout();
            this.splitContainer2.Panel2.SuspendLayout();
            this.splitContainer2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.SummaryInformationByAccount)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.SummaryInfoByAccountBS)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.SummaryInformationBySecurity)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.SummaryInfoBySecurityBS)).BeginInit();
            this.tabPage4.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer3)).BeginInit();
            this.splitContainer3.Panel1.SuspendLayout();
            this.splitContainer3.Panel2.SuspendLayout();
            this.splitContainer3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.HistoryInfoDGV)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.HistoryInfoBS)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.HistoryInfoByDateDGV)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.HistoryInfoByDateBS)).BeginInit();
            this.tabPage7.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.HistogramChart)).BeginInit();
            this.HistogramContextMenu.SuspendLayout();
            this.flowLayoutPanel2.SuspendLayout();
            this.HCParamsToolStrip.SuspendLayout();
            this.HCScaleToolStrip.SuspendLayout();
            this.tabPage6.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.AccountGraph)).BeginInit();
            this.AccountGraphMenuStrip.SuspendLayout();
            this.flowLayoutPanel1.SuspendLayout();
            this.AGScaleToolStrip.SuspendLayout();
            this.tabPage9.SuspendLayout();
            this.ChartLoadingPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ChartLoadingPictureBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chart1)).BeginInit();
            this.HistoryGraphFlowLayoutPanel.SuspendLayout();
            this.ConfigToolStrip.SuspendLayout();
            this.SecSelectToolStrip.SuspendLayout();
            this.ChartIndicators_toolStrip.SuspendLayout();
            this.TimeFrameToolStrip.SuspendLayout();
            this.GraphTypeToolStrip.SuspendLayout();
            this.ShowVolumeToolStrip.SuspendLayout();
            this.ResizeToolStrip.SuspendLayout();
            this.ToolsToolStrip.SuspendLayout();
            this.TradesContextMenuStrip.SuspendLayout();
            this.DGVContextMenu.SuspendLayout();
            this.EditIndicatorContextMenu.SuspendLayout();
            this.THistoryGraphContextMenu.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.HistogramSettingsBS)).BeginInit();
            this.TOContextMenuStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // UpadateButton
            // 
            this.UpadateButton.Location = new System.Drawing.Point(146, 15);
            this.UpadateButton.Name = "UpadateButton";
            this.UpadateButton.Size = new System.Drawing.Size(67, 23);
            this.UpadateButton.TabIndex = 3;
            this.UpadateButton.Text = "Обновить";
            this.UpadateButton.UseVisualStyleBackColor = true;
            this.UpadateButton.Click += new System.EventHandler(this.UpadateButton_Click);
            // 
            // TimeIntervalGroupBox
            // 
            this.TimeIntervalGroupBox.Controls.Add(this.SetDayButton);
            this.TimeIntervalGroupBox.Controls.Add(this.SetMonthButton);
            this.TimeIntervalGroupBox.Controls.Add(this.SetWeekButton);
            this.TimeIntervalGroupBox.Controls.Add(this.SetTodayButton);
            this.TimeIntervalGroupBox.Controls.Add(this.SetEveningButton);
            this.TimeIntervalGroupBox.Controls.Add(this.EndCheckBox);
            this.TimeIntervalGroupBox.Controls.Add(this.StartCheckBox);
            this.TimeIntervalGroupBox.Controls.Add(this.EndDateTimePicker);
            this.TimeIntervalGroupBox.Controls.Add(this.StartDateTimePicker);
            this.TimeIntervalGroupBox.Dock = System.Windows.Forms.DockStyle.Top;
            this.TimeIntervalGroupBox.Location = new System.Drawing.Point(3, 3);
            this.TimeIntervalGroupBox.Name = "TimeIntervalGroupBox";
            this.TimeIntervalGroupBox.Size = new System.Drawing.Size(219, 120);
            this.TimeIntervalGroupBox.TabIndex = 1;
            this.TimeIntervalGroupBox.TabStop = false;
            this.TimeIntervalGroupBox.Text = "Временной интервал";
            // 
            // SetDayButton
            // 
            this.SetDayButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.SetDayButton.Location = new System.Drawing.Point(75, 66);
            this.SetDayButton.Name = "SetDayButton";
            this.SetDayButton.Size = new System.Drawing.Size(67, 23);
            this.SetDayButton.TabIndex = 5;
            this.SetDayButton.Text = "Основная";
            this.SetDayButton.UseVisualStyleBackColor = true;
            this.SetDayButton.Click += new System.EventHandler(this.SetDayButton_Click);
            // 
            // SetMonthButton
            // 
            this.SetMonthButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.SetMonthButton.Location = new System.Drawing.Point(146, 92);
            this.SetMonthButton.Name = "SetMonthButton";
            this.SetMonthButton.Size = new System.Drawing.Size(67, 23);
            this.SetMonthButton.TabIndex = 9;
            this.SetMonthButton.Text = "Месяц";
            this.SetMonthButton.UseVisualStyleBackColor = true;
            this.SetMonthButton.Click += new System.EventHandler(this.SetMonthButton_Click);
            // 
            // SetWeekButton
            // 
            this.SetWeekButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.SetWeekButton.Location = new System.Drawing.Point(75, 92);
            this.SetWeekButton.Name = "SetWeekButton";
            this.SetWeekButton.Size = new System.Drawing.Size(67, 23);
            this.SetWeekButton.TabIndex = 8;
            this.SetWeekButton.Text = "Неделя";
            this.SetWeekButton.UseVisualStyleBackColor = true;
            this.SetWeekButton.Click += new System.EventHandler(this.SetWeekButton_Click);
            // 
            // SetTodayButton
            // 
            this.SetTodayButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.SetTodayButton.Location = new System.Drawing.Point(4, 92);
            this.SetTodayButton.Name = "SetTodayButton";
            this.SetTodayButton.Size = new System.Drawing.Size(67, 23);
            this.SetTodayButton.TabIndex = 7;
            this.SetTodayButton.Text = "День";
            this.SetTodayButton.UseVisualStyleBackColor = true;
            this.SetTodayButton.Click += new System.EventHandler(this.SetTodayButton_Click);
            // 
            // SetEveningButton
            // 
            this.SetEveningButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.SetEveningButton.Location = new System.Drawing.Point(146, 66);
            this.SetEveningButton.Name = "SetEveningButton";
            this.SetEveningButton.Size = new System.Drawing.Size(67, 23);
            this.SetEveningButton.TabIndex = 6;
            this.SetEveningButton.Text = "Вечерняя";
            this.SetEveningButton.UseVisualStyleBackColor = true;
            this.SetEveningButton.Click += new System.EventHandler(this.SetEveningButton_Click);
            // 
            // EndCheckBox
            // 
            this.EndCheckBox.AutoSize = true;
            this.EndCheckBox.DataBindings.Add(new System.Windows.Forms.Binding("Checked", this.TradeFilterBS, "End", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.EndCheckBox.Location = new System.Drawing.Point(5, 44);
            this.EndCheckBox.Name = "EndCheckBox";
            this.EndCheckBox.Size = new System.Drawing.Size(60, 17);
            this.EndCheckBox.TabIndex = 3;
            this.EndCheckBox.Text = "Конец:";
            this.EndCheckBox.UseVisualStyleBackColor = true;
            // 
            // TradeFilterBS
            // 
            this.TradeFilterBS.DataSource = typeof(TradingLogForm.TradeFilter);
            // 
            // StartCheckBox
            // 
            this.StartCheckBox.AutoSize = true;
            this.StartCheckBox.DataBindings.Add(new System.Windows.Forms.Binding("Checked", this.TradeFilterBS, "Start", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.StartCheckBox.Location = new System.Drawing.Point(5, 21);
            this.StartCheckBox.Name = "StartCheckBox";
            this.StartCheckBox.Size = new System.Drawing.Size(66, 17);
            this.StartCheckBox.TabIndex = 1;
            this.StartCheckBox.Text = "Начало:";
            this.StartCheckBox.UseVisualStyleBackColor = true;
            // 
            // EndDateTimePicker
            // 
            this.EndDateTimePicker.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.EndDateTimePicker.Checked = false;
            this.EndDateTimePicker.CustomFormat = "dd.MM.yyyy HH:mm:ss";
            this.EndDateTimePicker.DataBindings.Add(new System.Windows.Forms.Binding("Value", this.TradeFilterBS, "EndDT", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.EndDateTimePicker.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.EndDateTimePicker.Location = new System.Drawing.Point(72, 42);
            this.EndDateTimePicker.Name = "EndDateTimePicker";
            this.EndDateTimePicker.Size = new System.Drawing.Size(143, 20);
            this.EndDateTimePicker.TabIndex = 4;
            // 
            // StartDateTimePicker
            // 
            this.StartDateTimePicker.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.StartDateTimePicker.Checked = false;
            this.StartDateTimePicker.CustomFormat = "dd.MM.yyyy HH:mm:ss";
            this.StartDateTimePicker.DataBindings.Add(new System.Windows.Forms.Binding("Value", this.TradeFilterBS, "StartDT", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.StartDateTimePicker.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.StartDateTimePicker.Location = new System.Drawing.Point(72, 18);
            this.StartDateTimePicker.Name = "StartDateTimePicker";
            this.StartDateTimePicker.Size = new System.Drawing.Size(143, 20);
            this.StartDateTimePicker.TabIndex = 2;
            // 
            // FilterPanel
            // 
            this.FilterPanel.Controls.Add(this.SecuritiesGroupBox);
            this.FilterPanel.Controls.Add(this.AccountsGroupBox);
            this.FilterPanel.Controls.Add(this.UpdateGroupBox);
            this.FilterPanel.Controls.Add(this.TradeModeGroupBox);
            this.FilterPanel.Controls.Add(this.TimeIntervalGroupBox);
            this.FilterPanel.DataBindings.Add(new System.Windows.Forms.Binding("Visible", this.TradeFilterBS, "Show", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.FilterPanel.Dock = System.Windows.Forms.DockStyle.Left;
            this.FilterPanel.Location = new System.Drawing.Point(0, 0);
            this.FilterPanel.Name = "FilterPanel";
            this.FilterPanel.Padding = new System.Windows.Forms.Padding(3);
            this.FilterPanel.Size = new System.Drawing.Size(225, 562);
            this.FilterPanel.TabIndex = 6;
            // 
            // SecuritiesGroupBox
            // 
            this.SecuritiesGroupBox.Controls.Add(this.SecCodeDataGridView);
            this.SecuritiesGroupBox.Controls.Add(this.AllSecuritiesPanel);
            this.SecuritiesGroupBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.SecuritiesGroupBox.Location = new System.Drawing.Point(3, 343);
            this.SecuritiesGroupBox.Name = "SecuritiesGroupBox";
            this.SecuritiesGroupBox.Size = new System.Drawing.Size(219, 216);
            this.SecuritiesGroupBox.TabIndex = 5;
            this.SecuritiesGroupBox.TabStop = false;
            this.SecuritiesGroupBox.Text = "Инструменты";
            // 
            // SecCodeDataGridView
            // 
            this.SecCodeDataGridView.AllowUserToAddRows = false;
            this.SecCodeDataGridView.AllowUserToDeleteRows = false;
            this.SecCodeDataGridView.AllowUserToResizeColumns = false;
            this.SecCodeDataGridView.AllowUserToResizeRows = false;
            this.SecCodeDataGridView.AutoGenerateColumns = false;
            this.SecCodeDataGridView.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.SecCodeDataGridView.BackgroundColor = System.Drawing.SystemColors.ControlLightLight;
            this.SecCodeDataGridView.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.SecCodeDataGridView.CellBorderStyle = System.Windows.Forms.DataGridViewCellBorderStyle.None;
            this.SecCodeDataGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.SecCodeDataGridView.ColumnHeadersVisible = false;
            this.SecCodeDataGridView.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.showDataGridViewCheckBoxColumn,
            this.secCodeDataGridViewTextBoxColumn});
            this.SecCodeDataGridView.DataSource = this.SecCodeFilterBS;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.SecCodeDataGridView.DefaultCellStyle = dataGridViewCellStyle1;
            this.SecCodeDataGridView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.SecCodeDataGridView.Location = new System.Drawing.Point(3, 40);
            this.SecCodeDataGridView.MultiSelect = false;
            this.SecCodeDataGridView.Name = "SecCodeDataGridView";
            this.SecCodeDataGridView.RowHeadersVisible = false;
            this.SecCodeDataGridView.RowTemplate.Height = 17;
            this.SecCodeDataGridView.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.SecCodeDataGridView.Size = new System.Drawing.Size(213, 173);
            this.SecCodeDataGridView.TabIndex = 2;
            this.SecCodeDataGridView.TabStop = false;
            this.SecCodeDataGridView.MouseUp += new System.Windows.Forms.MouseEventHandler(this.SecCodeDataGridView_MouseUp);
            // 
            // showDataGridViewCheckBoxColumn
            // 
            this.showDataGridViewCheckBoxColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.showDataGridViewCheckBoxColumn.DataPropertyName = "Show";
            this.showDataGridViewCheckBoxColumn.HeaderText = "Show";
            this.showDataGridViewCheckBoxColumn.Name = "showDataGridViewCheckBoxColumn";
            this.showDataGridViewCheckBoxColumn.Width = 22;
            // 
            // secCodeDataGridViewTextBoxColumn
            // 
            this.secCodeDataGridViewTextBoxColumn.DataPropertyName = "SecCode";
            this.secCodeDataGridViewTextBoxColumn.HeaderText = "SecCode";
            this.secCodeDataGridViewTextBoxColumn.Name = "secCodeDataGridViewTextBoxColumn";
            this.secCodeDataGridViewTextBoxColumn.ReadOnly = true;
            // 
            // SecCodeFilterBS
            // 
            this.SecCodeFilterBS.AllowNew = true;
            this.SecCodeFilterBS.DataSource = typeof(TradingLogForm.SecFilterRow);
            // 
            // AllSecuritiesPanel
            // 
            this.AllSecuritiesPanel.Controls.Add(this.AllSecuritiesCheckBox);
            this.AllSecuritiesPanel.Dock = System.Windows.Forms.DockStyle.Top;
            this.AllSecuritiesPanel.Location = new System.Drawing.Point(3, 16);
            this.AllSecuritiesPanel.Name = "AllSecuritiesPanel";
            this.AllSecuritiesPanel.Size = new System.Drawing.Size(213, 24);
            this.AllSecuritiesPanel.TabIndex = 10;
            // 
            // AllSecuritiesCheckBox
            // 
            this.AllSecuritiesCheckBox.AutoSize = true;
            this.AllSecuritiesCheckBox.DataBindings.Add(new System.Windows.Forms.Binding("Checked", this.TradeFilterBS, "AllSecurities", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.AllSecuritiesCheckBox.Location = new System.Drawing.Point(5, 4);
            this.AllSecuritiesCheckBox.Name = "AllSecuritiesCheckBox";
            this.AllSecuritiesCheckBox.Size = new System.Drawing.Size(45, 17);
            this.AllSecuritiesCheckBox.TabIndex = 1;
            this.AllSecuritiesCheckBox.Text = "Все";
            this.AllSecuritiesCheckBox.UseVisualStyleBackColor = true;
            // 
            // AccountsGroupBox
            // 
            this.AccountsGroupBox.Controls.Add(this.AccountsDataGridView);
            this.AccountsGroupBox.Controls.Add(this.AllAccountsPanel);
            this.AccountsGroupBox.Dock = System.Windows.Forms.DockStyle.Top;
            this.AccountsGroupBox.Location = new System.Drawing.Point(3, 223);
            this.AccountsGroupBox.Name = "AccountsGroupBox";
            this.AccountsGroupBox.Size = new System.Drawing.Size(219, 120);
            this.AccountsGroupBox.TabIndex = 4;
            this.AccountsGroupBox.TabStop = false;
            this.AccountsGroupBox.Text = "Счета";
            // 
            // AccountsDataGridView
            // 
            this.AccountsDataGridView.AllowUserToAddRows = false;
            this.AccountsDataGridView.AllowUserToDeleteRows = false;
            this.AccountsDataGridView.AllowUserToResizeColumns = false;
            this.AccountsDataGridView.AllowUserToResizeRows = false;
            this.AccountsDataGridView.AutoGenerateColumns = false;
            this.AccountsDataGridView.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.AccountsDataGridView.BackgroundColor = System.Drawing.SystemColors.ControlLightLight;
            this.AccountsDataGridView.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.AccountsDataGridView.CellBorderStyle = System.Windows.Forms.DataGridViewCellBorderStyle.None;
            this.AccountsDataGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.AccountsDataGridView.ColumnHeadersVisible = false;
            this.AccountsDataGridView.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.showDataGridViewCheckBoxColumn1,
            this.accountDataGridViewTextBoxColumn,
            this.clientCodeDataGridViewTextBoxColumn});
            this.AccountsDataGridView.DataSource = this.AccountFilterBS;
            
            InitializeComponentPart2();
            InitializeComponentPart3();
            InitializeComponentPart4();
            InitializeComponentPart5();
            InitializeComponentPart6();
        }
        #endregion
    }
}
