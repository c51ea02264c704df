namespace IxriLia
{
	partial class MainForm
	{
		#region Windows Forms Designer generated methods

		void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle51 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle52 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle56 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle57 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle60 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle61 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle62 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle64 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle65 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle66 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle67 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle68 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle69 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle70 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle71 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle72 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle73 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle74 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle75 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle76 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle77 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle78 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle79 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle80 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle81 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle82 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle83 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4388 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4467 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1118 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1119 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1120 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1121 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1122 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1123 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1124 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1125 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1126 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1127 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1128 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1129 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1130 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1131 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1132 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1133 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1134 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1135 = new System.Windows.Forms.DataGridViewCellStyle();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
			this.StatusStrip = new System.Windows.Forms.StatusStrip();
			this.ConnectorStatus = new System.Windows.Forms.ToolStripStatusLabel();
			this.ServerStatus = new System.Windows.Forms.ToolStripStatusLabel();
			this.toolStripDropDownButton1 = new System.Windows.Forms.ToolStripDropDownButton();
			this.ServiceMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.AboutToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.HelpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator11 = new System.Windows.Forms.ToolStripSeparator();
			this.LicenceMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
			this.StrategyFolderToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.LogFolderToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator6 = new System.Windows.Forms.ToolStripSeparator();
			this.ImportToolStripMenu = new System.Windows.Forms.ToolStripMenuItem();
			this.ExportToolStripMenu = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator7 = new System.Windows.Forms.ToolStripSeparator();
			this.PropertiesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.LogToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.HotKeysToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.ViewMenu = new System.Windows.Forms.ToolStripDropDownButton();
			this.ViewMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.TradePanelMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator13 = new System.Windows.Forms.ToolStripSeparator();
			this.LogPanelMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.ControlPanelMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.ManualTradeMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator14 = new System.Windows.Forms.ToolStripSeparator();
			this.DealsMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.OrdersMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.StopOrdersMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator15 = new System.Windows.Forms.ToolStripSeparator();
			this.StrategyEditorMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.TesterMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.DOMToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.TradingLogMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
			this.OnTopMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.DDEname = new System.Windows.Forms.ToolStripStatusLabel();
			this.DDEStatus = new System.Windows.Forms.ToolStripStatusLabel();
			this.ConnectionName = new System.Windows.Forms.ToolStripStatusLabel();
			this.ConnectionStatus = new System.Windows.Forms.ToolStripStatusLabel();
			this.dataGridViewTextBoxColumn1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.dataGridViewTextBoxColumn2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.dataGridViewTextBoxColumn3 = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.ErrorProvider = new System.Windows.Forms.ErrorProvider(this.components);
			this.SettingsBindingSource = new System.Windows.Forms.BindingSource(this.components);
			this.ControlPanel = new System.Windows.Forms.Panel();
			this.ControlFloatingPanel = new System.Windows.Forms.Panel();
			this.RunWorkButton = new System.Windows.Forms.Button();
			this.SaveData = new System.Windows.Forms.Button();
			this.AddSecurity = new System.Windows.Forms.Button();
			this.SettinsButton = new System.Windows.Forms.Button();
			this.LogButton = new System.Windows.Forms.Button();
			this.DellSecurity = new System.Windows.Forms.Button();
			this.TradePanel = new System.Windows.Forms.Panel();
			this.TradeFloatingPanel = new System.Windows.Forms.Panel();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.ReverseButton = new System.Windows.Forms.Button();
			this.buttonCloseAll = new System.Windows.Forms.Button();
			this.LimitOptions = new System.Windows.Forms.GroupBox();
			this.QuantityLimit = new System.Windows.Forms.NumericUpDown();
			this.PriceLimit = new System.Windows.Forms.NumericUpDown();
			this.SellLimit = new System.Windows.Forms.Button();
			this.BuyLimit = new System.Windows.Forms.Button();
			this.label2 = new System.Windows.Forms.Label();
			this.label1 = new System.Windows.Forms.Label();
			this.groupClose = new System.Windows.Forms.GroupBox();
			this.AddStopOrderButton = new System.Windows.Forms.Button();
			this.KillStopOrders = new System.Windows.Forms.Button();
			this.KillsOptions = new System.Windows.Forms.GroupBox();
			this.AddOrderButton = new System.Windows.Forms.Button();
			this.KillOrders = new System.Windows.Forms.Button();
			this.MarketOptions = new System.Windows.Forms.GroupBox();
			this.SellMarket = new System.Windows.Forms.Button();
			this.BuyMarket = new System.Windows.Forms.Button();
			this.MainPanel = new System.Windows.Forms.Panel();
			this.SecAndLogSplitContainer = new System.Windows.Forms.SplitContainer();
			this.SecDataGridView = new System.Windows.Forms.DataGridView();
			this.SecTabControl = new IxriLia.Dialogs.Controls.DraggableTabControl();
			this.TabManagerMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.TabManager_AddMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.TabManager_RenameMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator18 = new System.Windows.Forms.ToolStripSeparator();
			this.TabManager_RemoveMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.sec_tab_0 = new System.Windows.Forms.TabPage();
			this.TabImageList = new System.Windows.Forms.ImageList(this.components);
			this.SaveFileDialog = new System.Windows.Forms.SaveFileDialog();
			this.OpenFileDialog = new System.Windows.Forms.OpenFileDialog();
			this.SystemLogTabControl = new System.Windows.Forms.TabControl();
			this.LogAll_TabPage = new System.Windows.Forms.TabPage();
			this.MainLogDGV = new System.Windows.Forms.DataGridView();
			this.dataGridViewTextBoxColumn6 = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.dataGridViewTextBoxColumn7 = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.dataGridViewTextBoxColumn8 = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.dataGridViewTextBoxColumn9 = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.dataGridViewTextBoxColumn10 = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.dataGridViewTextBoxColumn11 = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.IconDataGridViewImageColumn2 = new System.Windows.Forms.DataGridViewImageColumn();
			this.dataGridViewTextBoxColumn12 = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.MainLogBindingSource = new System.Windows.Forms.BindingSource(this.components);
			this.LogBySec_TabPage = new System.Windows.Forms.TabPage();
			this.SecLogDGV = new System.Windows.Forms.DataGridView();
			this.localTimeDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.serverTimeDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.modeTextDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.secCodeDataGridViewTextBoxColumn1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.strategyNameDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.moduleNameDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.IconDataGridViewImageColumn = new System.Windows.Forms.DataGridViewImageColumn();
			this.messageDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.SecLogBindingSource = new System.Windows.Forms.BindingSource(this.components);
			this.NotifyIcon = new System.Windows.Forms.NotifyIcon(this.components);
			this.SysTrayMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.OpenMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator9 = new System.Windows.Forms.ToolStripSeparator();
			this.ExitMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.dataGridViewImageColumn1 = new System.Windows.Forms.DataGridViewImageColumn();
			this.dataGridViewImageColumn2 = new System.Windows.Forms.DataGridViewImageColumn();
			this.DGVContextMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.SecEnableMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator19 = new System.Windows.Forms.ToolStripSeparator();
			this.SecGroupMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.SecMarkerMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.MarkerNone_MenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator20 = new System.Windows.Forms.ToolStripSeparator();
			this.MarkerRed_MenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.MarkerBlue_MenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.MarkerGreen_MenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.MarkerYellow_MenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.MarkerPurple_MenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.MarkerCyan_MenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.MarkerPink_MenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator0 = new System.Windows.Forms.ToolStripSeparator();
			this.DomOpenMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
			this.BuyMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.SellMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.ReverseMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.ReverseCurrentMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.ReverseSetVolMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.CloseAllMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
			this.KillAllMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.KillOrderMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.AlgoOrdersToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.KillStopMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator10 = new System.Windows.Forms.ToolStripSeparator();
			this.ModifyStopMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.EditAlgoOrderMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
			this.SecImortMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.SecExportMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator12 = new System.Windows.Forms.ToolStripSeparator();
			this.SecCopyMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator8 = new System.Windows.Forms.ToolStripSeparator();
			this.SecDeleteMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.dataGridViewImageColumn3 = new System.Windows.Forms.DataGridViewImageColumn();
			this.dataGridViewImageColumn4 = new System.Windows.Forms.DataGridViewImageColumn();
			this.dataGridViewImageColumn5 = new System.Windows.Forms.DataGridViewImageColumn();
			this.dataGridViewImageColumn6 = new System.Windows.Forms.DataGridViewImageColumn();
			this.dataGridViewImageColumn7 = new System.Windows.Forms.DataGridViewImageColumn();
			this.dataGridViewImageColumn8 = new System.Windows.Forms.DataGridViewImageColumn();
			this.dataGridViewImageColumn9 = new System.Windows.Forms.DataGridViewImageColumn();
			this.dataGridViewImageColumn10 = new System.Windows.Forms.DataGridViewImageColumn();
			this.DGVMainLogContextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.MainFilterStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator16 = new System.Windows.Forms.ToolStripSeparator();
			this.MainLogExportStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.MainLogClipboardStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.DGVSecLogContextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.SecFilterStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator17 = new System.Windows.Forms.ToolStripSeparator();
			this.SecLogExportStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.SecLogClipboardStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.dataGridViewImageColumn11 = new System.Windows.Forms.DataGridViewImageColumn();
			this.dataGridViewImageColumn12 = new System.Windows.Forms.DataGridViewImageColumn();
			this.dataGridViewImageColumn13 = new System.Windows.Forms.DataGridViewImageColumn();
			this.LogExportSaveFileDialog = new System.Windows.Forms.SaveFileDialog();
			this.dataGridViewImageColumn14 = new System.Windows.Forms.DataGridViewImageColumn();
			this.dataGridViewImageColumn15 = new System.Windows.Forms.DataGridViewImageColumn();
			this.dataGridViewImageColumn16 = new System.Windows.Forms.DataGridViewImageColumn();
			this.dataGridViewImageColumn17 = new System.Windows.Forms.DataGridViewImageColumn();
			this.dataGridViewImageColumn18 = new System.Windows.Forms.DataGridViewImageColumn();
			this.dataGridViewImageColumn19 = new System.Windows.Forms.DataGridViewImageColumn();
			this.DGStatusImgColumn = new System.Windows.Forms.DataGridViewImageColumn();
			this.DGClientCodeColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.DGAccountColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.DGSecCodeColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.DGSecNameColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.DGStrategyNameColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.DGTradeModeColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.DGSignalImgColumn = new System.Windows.Forms.DataGridViewImageColumn();
			this.DGTimeFrameColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.DGLotsColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.DGMaxBuyColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.DGMaxSellColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.DGLastPriceColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.DGCurrencyIDColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.DGPriceMinColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.DGPriceMaxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.DGChangeColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.DGLastChangeColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.DGLotSizeColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.DGLastLotPriceColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.DGEveningSessionAllowedColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.DGOrdersColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.DGAlgoOrdersColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.DGStopOrdersColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.DGTakeOrdersColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.DGYieldColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.DGCouponValueColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.DGCouponPeriodColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.DGAccruedInterestColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.DGMatDateColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.DGNextCouponDateColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.DGDurationColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.DGNominalPriceColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.DGBuyDepoColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.DGSellDepoColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.DGStepPriceColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.DGExpirationDateColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.DGNumContractsColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.DGPosPriceColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.DGResultPosPriceColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.DGSecFinancialResultsColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.DGFinResultOfPositionColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.DGFinResultOfPositionInTicksColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.DGFinResultOfPositionInPercentsColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.DGPositionValuationColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.StatusStrip.SuspendLayout();
			this.ServiceMenuStrip.SuspendLayout();
			this.ViewMenuStrip.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.ErrorProvider)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.SettingsBindingSource)).BeginInit();
			this.ControlPanel.SuspendLayout();
			this.ControlFloatingPanel.SuspendLayout();
			this.TradePanel.SuspendLayout();
			this.TradeFloatingPanel.SuspendLayout();
			this.groupBox1.SuspendLayout();
			this.LimitOptions.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.QuantityLimit)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.PriceLimit)).BeginInit();
			this.groupClose.SuspendLayout();
			this.KillsOptions.SuspendLayout();
			this.MarketOptions.SuspendLayout();
			this.MainPanel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.SecAndLogSplitContainer)).BeginInit();
			this.SecAndLogSplitContainer.Panel1.SuspendLayout();
			this.SecAndLogSplitContainer.Panel2.SuspendLayout();
			this.SecAndLogSplitContainer.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.SecDataGridView)).BeginInit();
			this.SecTabControl.SuspendLayout();
			this.TabManagerMenuStrip.SuspendLayout();
			this.SystemLogTabControl.SuspendLayout();
			this.LogAll_TabPage.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.MainLogDGV)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.MainLogBindingSource)).BeginInit();
			this.LogBySec_TabPage.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.SecLogDGV)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.SecLogBindingSource)).BeginInit();
			this.SysTrayMenuStrip.SuspendLayout();
			this.DGVContextMenu.SuspendLayout();
			this.DGVMainLogContextMenuStrip.SuspendLayout();
			this.DGVSecLogContextMenuStrip.SuspendLayout();
			this.SuspendLayout();
			// 
			// StatusStrip
			// 
			this.StatusStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ConnectorStatus,
            this.ServerStatus,
            this.toolStripDropDownButton1,
            this.ViewMenu});
			this.StatusStrip.Location = new System.Drawing.Point(0, 470);
			this.StatusStrip.Name = "StatusStrip";
			this.StatusStrip.ShowItemToolTips = true;
			this.StatusStrip.Size = new System.Drawing.Size(824, 22);
			this.StatusStrip.TabIndex = 5;
			this.StatusStrip.Text = "Строка состояния";
			// 
			// ConnectorStatus
			// 
			this.ConnectorStatus.Image = global::IxriLia.Properties.Resources.button_blank_gray_10;
			this.ConnectorStatus.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.ConnectorStatus.Margin = new System.Windows.Forms.Padding(4, 3, 0, 2);
			this.ConnectorStatus.Name = "ConnectorStatus";
			this.ConnectorStatus.Size = new System.Drawing.Size(44, 17);
			this.ConnectorStatus.Text = "QUIK";
			// 
			// ServerStatus
			// 
			this.ServerStatus.Image = global::IxriLia.Properties.Resources.button_blank_gray_10;
			this.ServerStatus.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.ServerStatus.Margin = new System.Windows.Forms.Padding(4, 3, 0, 2);
			this.ServerStatus.Name = "ServerStatus";
			this.ServerStatus.Size = new System.Drawing.Size(84, 17);
			this.ServerStatus.Text = "Соединение";
			// 
			// toolStripDropDownButton1
			// 
			this.toolStripDropDownButton1.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
			this.toolStripDropDownButton1.DropDown = this.ServiceMenuStrip;
			this.toolStripDropDownButton1.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.toolStripDropDownButton1.Name = "toolStripDropDownButton1";
			this.toolStripDropDownButton1.Size = new System.Drawing.Size(60, 20);
			this.toolStripDropDownButton1.Text = "Сервис";
			// 
			// ServiceMenuStrip
			// 
			this.ServiceMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.AboutToolStripMenuItem,
            this.HelpToolStripMenuItem,
            this.toolStripSeparator11,
            this.LicenceMenuItem,
            this.toolStripSeparator5,
            this.StrategyFolderToolStripMenuItem,
            this.LogFolderToolStripMenuItem,
            this.toolStripSeparator6,
            this.ImportToolStripMenu,
            this.ExportToolStripMenu,
            this.toolStripSeparator7,
            this.PropertiesToolStripMenuItem,
            this.LogToolStripMenuItem,
            this.HotKeysToolStripMenuItem});
			this.ServiceMenuStrip.Name = "ServiceMenuStrip";
			this.ServiceMenuStrip.OwnerItem = this.toolStripDropDownButton1;
			this.ServiceMenuStrip.Size = new System.Drawing.Size(194, 248);
			// 
			// AboutToolStripMenuItem
			// 
			this.AboutToolStripMenuItem.Image = global::IxriLia.Properties.Resources.button_info_16;
			this.AboutToolStripMenuItem.Name = "AboutToolStripMenuItem";
			this.AboutToolStripMenuItem.Size = new System.Drawing.Size(193, 22);
			this.AboutToolStripMenuItem.Text = "О программе";
			this.AboutToolStripMenuItem.Click += new System.EventHandler(this.AboutToolStripMenuItem__Click);
			// 
			// HelpToolStripMenuItem
			// 
			this.HelpToolStripMenuItem.Image = global::IxriLia.Properties.Resources.button_help_16;
			this.HelpToolStripMenuItem.Name = "HelpToolStripMenuItem";
			this.HelpToolStripMenuItem.Size = new System.Drawing.Size(193, 22);
			this.HelpToolStripMenuItem.Text = "Справка";
			this.HelpToolStripMenuItem.Click += new System.EventHandler(this.HelpToolStripMenuItem_Click);
			// 
			// toolStripSeparator11
			// 
			this.toolStripSeparator11.Name = "toolStripSeparator11";
			this.toolStripSeparator11.Size = new System.Drawing.Size(190, 6);
			// 
			// LicenceMenuItem
			// 
			this.LicenceMenuItem.Image = global::IxriLia.Properties.Resources.license_key_16;
			this.LicenceMenuItem.Name = "LicenceMenuItem";
			this.LicenceMenuItem.Size = new System.Drawing.Size(193, 22);
			this.LicenceMenuItem.Text = "Лицензия";
			this.LicenceMenuItem.Click += new System.EventHandler(this.LicenceMenuItem_Click);
			// 
			// toolStripSeparator5
			// 
			this.toolStripSeparator5.Name = "toolStripSeparator5";
			this.toolStripSeparator5.Size = new System.Drawing.Size(190, 6);
			// 
			// StrategyFolderToolStripMenuItem
			// 
			this.StrategyFolderToolStripMenuItem.Image = global::IxriLia.Properties.Resources.folder_16;
			this.StrategyFolderToolStripMenuItem.Name = "StrategyFolderToolStripMenuItem";
			this.StrategyFolderToolStripMenuItem.Size = new System.Drawing.Size(193, 22);
			this.StrategyFolderToolStripMenuItem.Text = "Стратегии";
			this.StrategyFolderToolStripMenuItem.Click += new System.EventHandler(this.StrategyFolderToolStripMenuItem_Click);
			// 
			// LogFolderToolStripMenuItem
			// 
			this.LogFolderToolStripMenuItem.Image = global::IxriLia.Properties.Resources.my_documents_16;
			this.LogFolderToolStripMenuItem.Name = "LogFolderToolStripMenuItem";
			this.LogFolderToolStripMenuItem.Size = new System.Drawing.Size(193, 22);
			this.LogFolderToolStripMenuItem.Text = "Лог-файлы";
			this.LogFolderToolStripMenuItem.Click += new System.EventHandler(this.LogFolderToolStripMenuItem_Click);
			// 
			// toolStripSeparator6
			// 
			this.toolStripSeparator6.Name = "toolStripSeparator6";
			this.toolStripSeparator6.Size = new System.Drawing.Size(190, 6);
			// 
			// ImportToolStripMenu
			// 
			this.ImportToolStripMenu.Image = global::IxriLia.Properties.Resources.import;
			this.ImportToolStripMenu.Name = "ImportToolStripMenu";
			this.ImportToolStripMenu.Size = new System.Drawing.Size(193, 22);
			this.ImportToolStripMenu.Text = "Импорт инструмента";
			this.ImportToolStripMenu.Click += new System.EventHandler(this.ImportToolStripMenu__Click);
			// 
			// ExportToolStripMenu
			// 
			this.ExportToolStripMenu.Image = global::IxriLia.Properties.Resources.export;
			this.ExportToolStripMenu.Name = "ExportToolStripMenu";
			this.ExportToolStripMenu.Size = new System.Drawing.Size(193, 22);
			this.ExportToolStripMenu.Text = "Экспорт инструмента";
			this.ExportToolStripMenu.Click += new System.EventHandler(this.ExportToolStripMenu__Click);
			// 
			// toolStripSeparator7
			// 
			this.toolStripSeparator7.Name = "toolStripSeparator7";
			this.toolStripSeparator7.Size = new System.Drawing.Size(190, 6);
			// 
			// PropertiesToolStripMenuItem
			// 
			this.PropertiesToolStripMenuItem.Image = global::IxriLia.Properties.Resources.button_settings_16;
			this.PropertiesToolStripMenuItem.Name = "PropertiesToolStripMenuItem";
			this.PropertiesToolStripMenuItem.Size = new System.Drawing.Size(193, 22);
			this.PropertiesToolStripMenuItem.Text = "Параметры";
			this.PropertiesToolStripMenuItem.Click += new System.EventHandler(this.PropertiesToolStripMenuItem_Click);
			// 
			// LogToolStripMenuItem
			// 
			this.LogToolStripMenuItem.Image = global::IxriLia.Properties.Resources.text_x_generic;
			this.LogToolStripMenuItem.Name = "LogToolStripMenuItem";
			this.LogToolStripMenuItem.Size = new System.Drawing.Size(193, 22);
			this.LogToolStripMenuItem.Text = "Журнал";
			this.LogToolStripMenuItem.Click += new System.EventHandler(this.LogToolStripMenuItem_Click);
			// 
			// HotKeysToolStripMenuItem
			// 
			this.HotKeysToolStripMenuItem.Image = global::IxriLia.Properties.Resources.keyboard_key;
			this.HotKeysToolStripMenuItem.Name = "HotKeysToolStripMenuItem";
			this.HotKeysToolStripMenuItem.Size = new System.Drawing.Size(193, 22);
			this.HotKeysToolStripMenuItem.Text = "Горячие клавиши";
			this.HotKeysToolStripMenuItem.Click += new System.EventHandler(this.HotKeysToolStripMenuItem_Click);
			// 
			// ViewMenu
			// 
			this.ViewMenu.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
			this.ViewMenu.DropDown = this.ViewMenuStrip;
			this.ViewMenu.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.ViewMenu.Name = "ViewMenu";
			this.ViewMenu.Size = new System.Drawing.Size(40, 20);
			this.ViewMenu.Text = "Вид";
			// 
			// ViewMenuStrip
			// 
			this.ViewMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.TradePanelMenuItem,
            this.toolStripSeparator13,
            this.LogPanelMenuItem,
            this.ControlPanelMenuItem,
            this.ManualTradeMenuItem,
            this.toolStripSeparator14,
            this.DealsMenuItem,
            this.OrdersMenuItem,
            this.StopOrdersMenuItem,
            this.toolStripSeparator15,
            this.StrategyEditorMenuItem,
            this.TesterMenuItem,
            this.DOMToolStripMenuItem,
            this.TradingLogMenuItem,
            this.toolStripSeparator4,
            this.OnTopMenuItem});
			this.ViewMenuStrip.Name = "contextMenuStrip1";
			this.ViewMenuStrip.OwnerItem = this.ViewMenu;
			this.ViewMenuStrip.Size = new System.Drawing.Size(214, 292);
			// 
			// TradePanelMenuItem
			// 
			this.TradePanelMenuItem.Name = "TradePanelMenuItem";
			this.TradePanelMenuItem.Size = new System.Drawing.Size(213, 22);
			this.TradePanelMenuItem.Text = "Параметры торговли";
			this.TradePanelMenuItem.Click += new System.EventHandler(this.TradePanelMenuItem_Click);
			// 
			// toolStripSeparator13
			// 
			this.toolStripSeparator13.Name = "toolStripSeparator13";
			this.toolStripSeparator13.Size = new System.Drawing.Size(210, 6);
			// 
			// LogPanelMenuItem
			// 
			this.LogPanelMenuItem.Name = "LogPanelMenuItem";
			this.LogPanelMenuItem.Size = new System.Drawing.Size(213, 22);
			this.LogPanelMenuItem.Text = "Панель событий";
			this.LogPanelMenuItem.Click += new System.EventHandler(this.LogPanelMenuItem_Click);
			// 
			// ControlPanelMenuItem
			// 
			this.ControlPanelMenuItem.Name = "ControlPanelMenuItem";
			this.ControlPanelMenuItem.Size = new System.Drawing.Size(213, 22);
			this.ControlPanelMenuItem.Text = "Панель управления";
			this.ControlPanelMenuItem.Click += new System.EventHandler(this.ControlPanelMenuItem_Click);
			// 
			// ManualTradeMenuItem
			// 
			this.ManualTradeMenuItem.Name = "ManualTradeMenuItem";
			this.ManualTradeMenuItem.Size = new System.Drawing.Size(213, 22);
			this.ManualTradeMenuItem.Text = "Панель ручной торговли";
			this.ManualTradeMenuItem.Click += new System.EventHandler(this.ManualTradeMenuItem_Click);
			// 
			// toolStripSeparator14
			// 
			this.toolStripSeparator14.Name = "toolStripSeparator14";
			this.toolStripSeparator14.Size = new System.Drawing.Size(210, 6);
			// 
			// DealsMenuItem
			// 
			this.DealsMenuItem.Name = "DealsMenuItem";
			this.DealsMenuItem.Size = new System.Drawing.Size(213, 22);
			this.DealsMenuItem.Text = "Таблица сделок";
			this.DealsMenuItem.Click += new System.EventHandler(this.DealsMenuItem_Click);
			// 
			// OrdersMenuItem
			// 
			this.OrdersMenuItem.Name = "OrdersMenuItem";
			this.OrdersMenuItem.Size = new System.Drawing.Size(213, 22);
			this.OrdersMenuItem.Text = "Таблица заявок";
			this.OrdersMenuItem.Click += new System.EventHandler(this.OrdersMenuItem_Click);
			// 
			// StopOrdersMenuItem
			// 
			this.StopOrdersMenuItem.Name = "StopOrdersMenuItem";
			this.StopOrdersMenuItem.Size = new System.Drawing.Size(213, 22);
			this.StopOrdersMenuItem.Text = "Таблица стоп-заявок";
			this.StopOrdersMenuItem.Click += new System.EventHandler(this.StopOrdersMenuItem_Click);
			// 
			// toolStripSeparator15
			// 
			this.toolStripSeparator15.Name = "toolStripSeparator15";
			this.toolStripSeparator15.Size = new System.Drawing.Size(210, 6);
			// 
			// StrategyEditorMenuItem
			// 
			this.StrategyEditorMenuItem.Name = "StrategyEditorMenuItem";
			this.StrategyEditorMenuItem.Size = new System.Drawing.Size(213, 22);
			this.StrategyEditorMenuItem.Text = "Конструктор стратегий";
			this.StrategyEditorMenuItem.Click += new System.EventHandler(this.StrategyEditorMenuItem_Click);
			// 
			// TesterMenuItem
			// 
			this.TesterMenuItem.Name = "TesterMenuItem";
			this.TesterMenuItem.Size = new System.Drawing.Size(213, 22);
			this.TesterMenuItem.Text = "Тестирование стратегий";
			this.TesterMenuItem.Click += new System.EventHandler(this.TesterMenuItem_Click);
			// 
			// DOMToolStripMenuItem
			// 
			this.DOMToolStripMenuItem.Name = "DOMToolStripMenuItem";
			this.DOMToolStripMenuItem.Size = new System.Drawing.Size(213, 22);
			this.DOMToolStripMenuItem.Text = "Стакан котировок";
			this.DOMToolStripMenuItem.Click += new System.EventHandler(this.DOMToolStripMenuItem_Click);
			// 
			// TradingLogMenuItem
			// 
			this.TradingLogMenuItem.Name = "TradingLogMenuItem";
			this.TradingLogMenuItem.Size = new System.Drawing.Size(213, 22);
			this.TradingLogMenuItem.Text = "Журнал сделок";
			this.TradingLogMenuItem.Click += new System.EventHandler(this.TradingLogMenuItem_Click);
			// 
			// toolStripSeparator4
			// 
			this.toolStripSeparator4.Name = "toolStripSeparator4";
			this.toolStripSeparator4.Size = new System.Drawing.Size(210, 6);
			// 
			// OnTopMenuItem
			// 
			this.OnTopMenuItem.Name = "OnTopMenuItem";
			this.OnTopMenuItem.Size = new System.Drawing.Size(213, 22);
			this.OnTopMenuItem.Text = "Поверх всех окон";
			this.OnTopMenuItem.Click += new System.EventHandler(this.OnTopMenuItem_Click);
			// 
			// DDEname
			// 
			this.DDEname.Name = "DDEname";
			this.DDEname.Size = new System.Drawing.Size(32, 17);
			this.DDEname.Text = "DDE:";
			// 
			// DDEStatus
			// 
			this.DDEStatus.Name = "DDEStatus";
			this.DDEStatus.Size = new System.Drawing.Size(13, 17);
			this.DDEStatus.Text = "0";
			// 
			// ConnectionName
			// 
			this.ConnectionName.Name = "ConnectionName";
			this.ConnectionName.Size = new System.Drawing.Size(77, 17);
			this.ConnectionName.Text = "Соединение:";
			// 
			// ConnectionStatus
			// 
			this.ConnectionStatus.Name = "ConnectionStatus";
			this.ConnectionStatus.Size = new System.Drawing.Size(27, 17);
			this.ConnectionStatus.Text = "Нет";
			// 
			// dataGridViewTextBoxColumn1
			// 
			this.dataGridViewTextBoxColumn1.DataPropertyName = "Status";
			this.dataGridViewTextBoxColumn1.HeaderText = "Status";
			this.dataGridViewTextBoxColumn1.Name = "dataGridViewTextBoxColumn1";
			this.dataGridViewTextBoxColumn1.Width = 106;
			// 
			// dataGridViewTextBoxColumn2
			// 
			this.dataGridViewTextBoxColumn2.DataPropertyName = "Status";
			this.dataGridViewTextBoxColumn2.FillWeight = 103.4291F;
			this.dataGridViewTextBoxColumn2.HeaderText = "Status";
			this.dataGridViewTextBoxColumn2.Name = "dataGridViewTextBoxColumn2";
			this.dataGridViewTextBoxColumn2.ReadOnly = true;
			this.dataGridViewTextBoxColumn2.Width = 93;
			// 
			// dataGridViewTextBoxColumn3
			// 
			this.dataGridViewTextBoxColumn3.DataPropertyName = "Status";
			this.dataGridViewTextBoxColumn3.FillWeight = 103.4291F;
			this.dataGridViewTextBoxColumn3.HeaderText = "Status";
			this.dataGridViewTextBoxColumn3.Name = "dataGridViewTextBoxColumn3";
			this.dataGridViewTextBoxColumn3.ReadOnly = true;
			this.dataGridViewTextBoxColumn3.Width = 98;
			// 
			// ErrorProvider
			// 
			this.ErrorProvider.ContainerControl = this;
			this.ErrorProvider.DataSource = this.SettingsBindingSource;
			// 
			// SettingsBindingSource
			// 
			this.SettingsBindingSource.DataSource = typeof(IxriLia.Settings_item);
			// 
			// ControlPanel
			// 
			this.ControlPanel.Controls.Add(this.ControlFloatingPanel);
			this.ControlPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.ControlPanel.Location = new System.Drawing.Point(2, 353);
			this.ControlPanel.Margin = new System.Windows.Forms.Padding(0, 3, 0, 0);
			this.ControlPanel.Name = "ControlPanel";
			this.ControlPanel.Size = new System.Drawing.Size(820, 32);
			this.ControlPanel.TabIndex = 1;
			// 
			// ControlFloatingPanel
			// 
			this.ControlFloatingPanel.Anchor = System.Windows.Forms.AnchorStyles.None;
			this.ControlFloatingPanel.Controls.Add(this.RunWorkButton);
			this.ControlFloatingPanel.Controls.Add(this.SaveData);
			this.ControlFloatingPanel.Controls.Add(this.AddSecurity);
			this.ControlFloatingPanel.Controls.Add(this.SettinsButton);
			this.ControlFloatingPanel.Controls.Add(this.LogButton);
			this.ControlFloatingPanel.Controls.Add(this.DellSecurity);
			this.ControlFloatingPanel.Location = new System.Drawing.Point(119, 0);
			this.ControlFloatingPanel.Margin = new System.Windows.Forms.Padding(0);
			this.ControlFloatingPanel.MaximumSize = new System.Drawing.Size(583, 32);
			this.ControlFloatingPanel.MinimumSize = new System.Drawing.Size(583, 32);
			this.ControlFloatingPanel.Name = "ControlFloatingPanel";
			this.ControlFloatingPanel.Size = new System.Drawing.Size(583, 32);
			this.ControlFloatingPanel.TabIndex = 14;
			// 
			// RunWorkButton
			// 
			this.RunWorkButton.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.SettingsBindingSource, "RunButtonText", true));
			this.RunWorkButton.DataBindings.Add(new System.Windows.Forms.Binding("Enabled", this.SettingsBindingSource, "IsNotFake", true, System.Windows.Forms.DataSourceUpdateMode.Never));
			this.RunWorkButton.DataBindings.Add(new System.Windows.Forms.Binding("Image", this.SettingsBindingSource, "RunButtonImg", true));
			this.RunWorkButton.Image = global::IxriLia.Properties.Resources.button_turn_on_16;
			this.RunWorkButton.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.RunWorkButton.Location = new System.Drawing.Point(4, 2);
			this.RunWorkButton.Name = "RunWorkButton";
			this.RunWorkButton.Size = new System.Drawing.Size(90, 27);
			this.RunWorkButton.TabIndex = 0;
			this.RunWorkButton.Text = "Включить";
			this.RunWorkButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
			this.RunWorkButton.Click += new System.EventHandler(this.RunWorkButton_Click);
			// 
			// SaveData
			// 
			this.SaveData.Image = global::IxriLia.Properties.Resources.save_16;
			this.SaveData.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.SaveData.Location = new System.Drawing.Point(295, 2);
			this.SaveData.Name = "SaveData";
			this.SaveData.Size = new System.Drawing.Size(90, 27);
			this.SaveData.TabIndex = 3;
			this.SaveData.Text = "Сохранить";
			this.SaveData.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
			this.SaveData.Click += new System.EventHandler(this.SaveData_Click);
			// 
			// AddSecurity
			// 
			this.AddSecurity.Image = global::IxriLia.Properties.Resources.button_add_16;
			this.AddSecurity.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.AddSecurity.Location = new System.Drawing.Point(101, 2);
			this.AddSecurity.Name = "AddSecurity";
			this.AddSecurity.Size = new System.Drawing.Size(90, 27);
			this.AddSecurity.TabIndex = 1;
			this.AddSecurity.Text = "Добавить";
			this.AddSecurity.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
			this.AddSecurity.Click += new System.EventHandler(this.AddSecurity_Click);
			// 
			// SettinsButton
			// 
			this.SettinsButton.Image = global::IxriLia.Properties.Resources.button_settings_16;
			this.SettinsButton.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.SettinsButton.Location = new System.Drawing.Point(392, 2);
			this.SettinsButton.Name = "SettinsButton";
			this.SettinsButton.Size = new System.Drawing.Size(90, 27);
			this.SettinsButton.TabIndex = 4;
			this.SettinsButton.Text = "Параметры";
			this.SettinsButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
			this.SettinsButton.Click += new System.EventHandler(this.SettinsButton_Click);
			// 
			// LogButton
			// 
			this.LogButton.Image = global::IxriLia.Properties.Resources.button_info_16;
			this.LogButton.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.LogButton.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.LogButton.Location = new System.Drawing.Point(489, 2);
			this.LogButton.Name = "LogButton";
			this.LogButton.Size = new System.Drawing.Size(90, 27);
			this.LogButton.TabIndex = 5;
			this.LogButton.Text = "Журнал";
			this.LogButton.Click += new System.EventHandler(this.LogButton_Click);
			// 
			// DellSecurity
			// 
			this.DellSecurity.DataBindings.Add(new System.Windows.Forms.Binding("Enabled", this.SettingsBindingSource, "CanDelete", true, System.Windows.Forms.DataSourceUpdateMode.Never));
			this.DellSecurity.Image = global::IxriLia.Properties.Resources.button_close_16;
			this.DellSecurity.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.DellSecurity.Location = new System.Drawing.Point(198, 2);
			this.DellSecurity.Name = "DellSecurity";
			this.DellSecurity.Size = new System.Drawing.Size(90, 27);
			this.DellSecurity.TabIndex = 2;
			this.DellSecurity.Text = "Удалить";
			this.DellSecurity.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
			this.DellSecurity.Click += new System.EventHandler(this.DellSecurity_Click);
			// 
			// TradePanel
			// 
			this.TradePanel.Controls.Add(this.TradeFloatingPanel);
			this.TradePanel.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.TradePanel.Location = new System.Drawing.Point(2, 385);
			this.TradePanel.Margin = new System.Windows.Forms.Padding(0, 2, 0, 0);
			this.TradePanel.Name = "TradePanel";
			this.TradePanel.Size = new System.Drawing.Size(820, 83);
			this.TradePanel.TabIndex = 2;
			// 
			// TradeFloatingPanel
			// 
			this.TradeFloatingPanel.Anchor = System.Windows.Forms.AnchorStyles.None;
			this.TradeFloatingPanel.Controls.Add(this.groupBox1);
			this.TradeFloatingPanel.Controls.Add(this.LimitOptions);
			this.TradeFloatingPanel.Controls.Add(this.groupClose);
			this.TradeFloatingPanel.Controls.Add(this.KillsOptions);
			this.TradeFloatingPanel.Controls.Add(this.MarketOptions);
			this.TradeFloatingPanel.Location = new System.Drawing.Point(119, 0);
			this.TradeFloatingPanel.Margin = new System.Windows.Forms.Padding(0);
			this.TradeFloatingPanel.MaximumSize = new System.Drawing.Size(583, 83);
			this.TradeFloatingPanel.MinimumSize = new System.Drawing.Size(583, 83);
			this.TradeFloatingPanel.Name = "TradeFloatingPanel";
			this.TradeFloatingPanel.Size = new System.Drawing.Size(583, 83);
			this.TradeFloatingPanel.TabIndex = 5;
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.ReverseButton);
			this.groupBox1.Controls.Add(this.buttonCloseAll);
			this.groupBox1.DataBindings.Add(new System.Windows.Forms.Binding("Enabled", this.SettingsBindingSource, "Enabled", true));
			this.groupBox1.Location = new System.Drawing.Point(303, 1);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(90, 80);
			this.groupBox1.TabIndex = 3;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "Закрытие";
			// 
			// ReverseButton
			// 
			this.ReverseButton.Location = new System.Drawing.Point(5, 17);
			this.ReverseButton.Name = "ReverseButton";
			this.ReverseButton.Size = new System.Drawing.Size(80, 27);
			this.ReverseButton.TabIndex = 1;
			this.ReverseButton.Text = "Реверс";
			this.ReverseButton.Click += new System.EventHandler(this.ReverseButton_Click);
			// 
			// buttonCloseAll
			// 
			this.buttonCloseAll.Location = new System.Drawing.Point(5, 48);
			this.buttonCloseAll.Name = "buttonCloseAll";
			this.buttonCloseAll.Size = new System.Drawing.Size(80, 27);
			this.buttonCloseAll.TabIndex = 2;
			this.buttonCloseAll.Text = "Закрыть всё";
			this.buttonCloseAll.Click += new System.EventHandler(this.buttonCloseAll_Click);
			// 
			// LimitOptions
			// 
			this.LimitOptions.Controls.Add(this.QuantityLimit);
			this.LimitOptions.Controls.Add(this.PriceLimit);
			this.LimitOptions.Controls.Add(this.SellLimit);
			this.LimitOptions.Controls.Add(this.BuyLimit);
			this.LimitOptions.Controls.Add(this.label2);
			this.LimitOptions.Controls.Add(this.label1);
			this.LimitOptions.Location = new System.Drawing.Point(5, 1);
			this.LimitOptions.Name = "LimitOptions";
			this.LimitOptions.Size = new System.Drawing.Size(212, 80);
			this.LimitOptions.TabIndex = 1;
			this.LimitOptions.TabStop = false;
			this.LimitOptions.Text = "Лимитированные";
			// 
			// QuantityLimit
			// 
			this.QuantityLimit.DataBindings.Add(new System.Windows.Forms.Binding("Value", this.SettingsBindingSource, "GUI_QuantityLimit", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
			this.QuantityLimit.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this.QuantityLimit.Location = new System.Drawing.Point(40, 51);
			this.QuantityLimit.Maximum = new decimal(new int[] {
            10000000,
            0,
            0,
            0});
			this.QuantityLimit.Name = "QuantityLimit";
			this.QuantityLimit.Size = new System.Drawing.Size(90, 22);
			this.QuantityLimit.TabIndex = 3;
			this.QuantityLimit.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
			// 
			// PriceLimit
			// 
			this.PriceLimit.DataBindings.Add(new System.Windows.Forms.Binding("Value", this.SettingsBindingSource, "Data_GUI_PriceInput", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
			this.PriceLimit.DataBindings.Add(new System.Windows.Forms.Binding("DecimalPlaces", this.SettingsBindingSource, "Data_GUI_ScalePrice", true, System.Windows.Forms.DataSourceUpdateMode.Never));
			this.PriceLimit.DataBindings.Add(new System.Windows.Forms.Binding("Enabled", this.SettingsBindingSource, "Enabled", true));
			this.PriceLimit.DataBindings.Add(new System.Windows.Forms.Binding("Increment", this.SettingsBindingSource, "Data_GUI_StepPrice", true, System.Windows.Forms.DataSourceUpdateMode.Never));
			this.PriceLimit.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this.PriceLimit.Increment = new decimal(new int[] {
            1,
            0,
            0,
            131072});
			this.PriceLimit.Location = new System.Drawing.Point(40, 20);
			this.PriceLimit.Maximum = new decimal(new int[] {
            10000000,
            0,
            0,
            0});
			this.PriceLimit.Name = "PriceLimit";
			this.PriceLimit.Size = new System.Drawing.Size(90, 22);
			this.PriceLimit.TabIndex = 1;
			this.PriceLimit.ValueChanged += new System.EventHandler(this.PriceLimit_ValueChanged);
			this.PriceLimit.EnabledChanged += new System.EventHandler(this.PriceLimit_EnabledChanged);
			this.PriceLimit.Enter += new System.EventHandler(this.PriceLimit_Enter);
			this.PriceLimit.Leave += new System.EventHandler(this.PriceLimit_Leave);
			// 
			// SellLimit
			// 
			this.SellLimit.DataBindings.Add(new System.Windows.Forms.Binding("Enabled", this.SettingsBindingSource, "Enabled", true));
			this.SellLimit.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.SellLimit.Location = new System.Drawing.Point(137, 48);
			this.SellLimit.Name = "SellLimit";
			this.SellLimit.Size = new System.Drawing.Size(70, 27);
			this.SellLimit.TabIndex = 4;
			this.SellLimit.Text = "Продать";
			this.SellLimit.Click += new System.EventHandler(this.SellLimit_Click);
			// 
			// BuyLimit
			// 
			this.BuyLimit.DataBindings.Add(new System.Windows.Forms.Binding("Enabled", this.SettingsBindingSource, "Enabled", true));
			this.BuyLimit.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.BuyLimit.Location = new System.Drawing.Point(137, 17);
			this.BuyLimit.Name = "BuyLimit";
			this.BuyLimit.Size = new System.Drawing.Size(70, 27);
			this.BuyLimit.TabIndex = 2;
			this.BuyLimit.Text = "Купить";
			this.BuyLimit.Click += new System.EventHandler(this.BuyLimit_Click);
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.label2.Location = new System.Drawing.Point(3, 55);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(37, 13);
			this.label2.TabIndex = 1;
			this.label2.Text = "Лоты:";
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.DataBindings.Add(new System.Windows.Forms.Binding("Enabled", this.SettingsBindingSource, "Enabled", true));
			this.label1.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.label1.Location = new System.Drawing.Point(3, 24);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(36, 13);
			this.label1.TabIndex = 0;
			this.label1.Text = "Цена:";
			// 
			// groupClose
			// 
			this.groupClose.Controls.Add(this.AddStopOrderButton);
			this.groupClose.Controls.Add(this.KillStopOrders);
			this.groupClose.DataBindings.Add(new System.Windows.Forms.Binding("Enabled", this.SettingsBindingSource, "Enabled", true));
			this.groupClose.Location = new System.Drawing.Point(489, 1);
			this.groupClose.Name = "groupClose";
			this.groupClose.Size = new System.Drawing.Size(90, 80);
			this.groupClose.TabIndex = 5;
			this.groupClose.TabStop = false;
			this.groupClose.Text = "Стоп-заявки";
			// 
			// AddStopOrderButton
			// 
			this.AddStopOrderButton.Location = new System.Drawing.Point(5, 48);
			this.AddStopOrderButton.Name = "AddStopOrderButton";
			this.AddStopOrderButton.Size = new System.Drawing.Size(80, 27);
			this.AddStopOrderButton.TabIndex = 2;
			this.AddStopOrderButton.Text = "Новая";
			this.AddStopOrderButton.Click += new System.EventHandler(this.AddStopOrderButton_Click);
			// 
			// KillStopOrders
			// 
			this.KillStopOrders.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.KillStopOrders.Location = new System.Drawing.Point(5, 17);
			this.KillStopOrders.Name = "KillStopOrders";
			this.KillStopOrders.Size = new System.Drawing.Size(80, 27);
			this.KillStopOrders.TabIndex = 1;
			this.KillStopOrders.Text = "Снять все";
			this.KillStopOrders.Click += new System.EventHandler(this.KillStopOrders_Click);
			// 
			// KillsOptions
			// 
			this.KillsOptions.Controls.Add(this.AddOrderButton);
			this.KillsOptions.Controls.Add(this.KillOrders);
			this.KillsOptions.DataBindings.Add(new System.Windows.Forms.Binding("Enabled", this.SettingsBindingSource, "Enabled", true));
			this.KillsOptions.Location = new System.Drawing.Point(396, 1);
			this.KillsOptions.Name = "KillsOptions";
			this.KillsOptions.Size = new System.Drawing.Size(90, 80);
			this.KillsOptions.TabIndex = 4;
			this.KillsOptions.TabStop = false;
			this.KillsOptions.Text = "Заявки";
			// 
			// AddOrderButton
			// 
			this.AddOrderButton.Location = new System.Drawing.Point(5, 48);
			this.AddOrderButton.Name = "AddOrderButton";
			this.AddOrderButton.Size = new System.Drawing.Size(80, 27);
			this.AddOrderButton.TabIndex = 2;
			this.AddOrderButton.Text = "Новая";
			this.AddOrderButton.Click += new System.EventHandler(this.AddOrderButton_Click);
			// 
			// KillOrders
			// 
			this.KillOrders.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.KillOrders.Location = new System.Drawing.Point(5, 17);
			this.KillOrders.Name = "KillOrders";
			this.KillOrders.Size = new System.Drawing.Size(80, 27);
			this.KillOrders.TabIndex = 1;
			this.KillOrders.Text = "Снять все";
			this.KillOrders.Click += new System.EventHandler(this.KillOrders_Click);
			// 
			// MarketOptions
			// 
			this.MarketOptions.Controls.Add(this.SellMarket);
			this.MarketOptions.Controls.Add(this.BuyMarket);
			this.MarketOptions.DataBindings.Add(new System.Windows.Forms.Binding("Enabled", this.SettingsBindingSource, "Enabled", true));
			this.MarketOptions.Location = new System.Drawing.Point(220, 1);
			this.MarketOptions.Name = "MarketOptions";
			this.MarketOptions.Size = new System.Drawing.Size(80, 80);
			this.MarketOptions.TabIndex = 2;
			this.MarketOptions.TabStop = false;
			this.MarketOptions.Text = "Рыночные";
			// 
			// SellMarket
			// 
			this.SellMarket.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.SellMarket.Location = new System.Drawing.Point(5, 48);
			this.SellMarket.Name = "SellMarket";
			this.SellMarket.Size = new System.Drawing.Size(70, 27);
			this.SellMarket.TabIndex = 2;
			this.SellMarket.Text = "Продать";
			this.SellMarket.Click += new System.EventHandler(this.SellMarket_Click);
			// 
			// BuyMarket
			// 
			this.BuyMarket.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.BuyMarket.Location = new System.Drawing.Point(5, 17);
			this.BuyMarket.Name = "BuyMarket";
			this.BuyMarket.Size = new System.Drawing.Size(70, 27);
			this.BuyMarket.TabIndex = 1;
			this.BuyMarket.Text = "Купить";
			this.BuyMarket.Click += new System.EventHandler(this.BuyMarket_Click);
			// 
			// MainPanel
			// 
			this.MainPanel.Controls.Add(this.SecAndLogSplitContainer);
			this.MainPanel.Controls.Add(this.ControlPanel);
			this.MainPanel.Controls.Add(this.TradePanel);
			this.MainPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.MainPanel.Location = new System.Drawing.Point(0, 0);
			this.MainPanel.Margin = new System.Windows.Forms.Padding(0);
			this.MainPanel.Name = "MainPanel";
			this.MainPanel.Padding = new System.Windows.Forms.Padding(2);
			this.MainPanel.Size = new System.Drawing.Size(824, 470);
			this.MainPanel.TabIndex = 0;
			// 
			// SecAndLogSplitContainer
			// 
			this.SecAndLogSplitContainer.Dock = System.Windows.Forms.DockStyle.Fill;
			this.SecAndLogSplitContainer.FixedPanel = System.Windows.Forms.FixedPanel.Panel2;
			this.SecAndLogSplitContainer.Location = new System.Drawing.Point(2, 2);
			this.SecAndLogSplitContainer.MinimumSize = new System.Drawing.Size(0, 80);
			this.SecAndLogSplitContainer.Name = "SecAndLogSplitContainer";
			this.SecAndLogSplitContainer.Orientation = System.Windows.Forms.Orientation.Horizontal;
			// 
			// SecAndLogSplitContainer.Panel1
			// 
			this.SecAndLogSplitContainer.Panel1.Controls.Add(this.SecDataGridView);
			this.SecAndLogSplitContainer.Panel1.Controls.Add(this.SecTabControl);
			// 
			// SecAndLogSplitContainer.Panel2
			// 
			this.SecAndLogSplitContainer.Panel2.Controls.Add(this.SystemLogTabControl);
			this.SecAndLogSplitContainer.Panel2.EnabledChanged += new System.EventHandler(this.SecAndLogSplitContainer_Panel2_EnabledChanged);
			this.SecAndLogSplitContainer.Size = new System.Drawing.Size(820, 351);
			this.SecAndLogSplitContainer.SplitterDistance = 294;
			this.SecAndLogSplitContainer.SplitterIncrement = 5;
			this.SecAndLogSplitContainer.SplitterWidth = 2;
			this.SecAndLogSplitContainer.TabIndex = 100;
			this.SecAndLogSplitContainer.TabStop = false;
			// 
			// SecDataGridView
			// 
			this.SecDataGridView.AllowUserToAddRows = false;
			this.SecDataGridView.AllowUserToDeleteRows = false;
			this.SecDataGridView.AllowUserToOrderColumns = true;
			this.SecDataGridView.AllowUserToResizeRows = false;
			dataGridViewCellStyle1.BackColor = System.Drawing.Color.WhiteSmoke;
			this.SecDataGridView.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle1;
			this.SecDataGridView.AutoGenerateColumns = false;
			this.SecDataGridView.BackgroundColor = System.Drawing.SystemColors.Window;
			this.SecDataGridView.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.None;
			dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
			dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Control;
			dataGridViewCellStyle2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.WindowText;
			dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
			dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
			dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
			this.SecDataGridView.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle2;
			this.SecDataGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			this.SecDataGridView.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.DGStatusImgColumn,
            this.DGClientCodeColumn,
            this.DGAccountColumn,
            this.DGSecCodeColumn,
            this.DGSecNameColumn,
            this.DGStrategyNameColumn,
            this.DGTradeModeColumn,
            this.DGSignalImgColumn,
            this.DGTimeFrameColumn,
            this.DGLotsColumn,
            this.DGMaxBuyColumn,
            this.DGMaxSellColumn,
            this.DGLastPriceColumn,
            this.DGCurrencyIDColumn,
            this.DGPriceMinColumn,
            this.DGPriceMaxColumn,
            this.DGChangeColumn,
            this.DGLastChangeColumn,
            this.DGLotSizeColumn,
            this.DGLastLotPriceColumn,
            this.DGEveningSessionAllowedColumn,
            this.DGOrdersColumn,
            this.DGAlgoOrdersColumn,
            this.DGStopOrdersColumn,
            this.DGTakeOrdersColumn,
            this.DGYieldColumn,
            this.DGCouponValueColumn,
            this.DGCouponPeriodColumn,
            this.DGAccruedInterestColumn,
            this.DGMatDateColumn,
            this.DGNextCouponDateColumn,
            this.DGDurationColumn,
            this.DGNominalPriceColumn,
            this.DGBuyDepoColumn,
            this.DGSellDepoColumn,
            this.DGStepPriceColumn,
            this.DGExpirationDateColumn,
            this.DGNumContractsColumn,
            this.DGPosPriceColumn,
            this.DGResultPosPriceColumn,
            this.DGSecFinancialResultsColumn,
            this.DGFinResultOfPositionColumn,
            this.DGFinResultOfPositionInTicksColumn,
            this.DGFinResultOfPositionInPercentsColumn,
            this.DGPositionValuationColumn});
			this.SecDataGridView.DataSource = this.SettingsBindingSource;
			this.SecDataGridView.Dock = System.Windows.Forms.DockStyle.Fill;
			this.SecDataGridView.GridColor = System.Drawing.Color.LightGray;
			this.SecDataGridView.Location = new System.Drawing.Point(0, 21);
			this.SecDataGridView.Margin = new System.Windows.Forms.Padding(0);
			this.SecDataGridView.MultiSelect = false;
			this.SecDataGridView.Name = "SecDataGridView";
			this.SecDataGridView.ReadOnly = true;
			this.SecDataGridView.RowHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
			this.SecDataGridView.RowHeadersVisible = false;
			this.SecDataGridView.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.DisableResizing;
			this.SecDataGridView.RowTemplate.DefaultCellStyle.SelectionBackColor = System.Drawing.Color.LemonChiffon;
			this.SecDataGridView.RowTemplate.DefaultCellStyle.SelectionForeColor = System.Drawing.Color.Black;
			this.SecDataGridView.RowTemplate.Height = 18;
			this.SecDataGridView.RowTemplate.Resizable = System.Windows.Forms.DataGridViewTriState.False;
			this.SecDataGridView.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
			this.SecDataGridView.ShowEditingIcon = false;
			this.SecDataGridView.Size = new System.Drawing.Size(820, 273);
			this.SecDataGridView.TabIndex = 2;
			this.SecDataGridView.CellFormatting += new System.Windows.Forms.DataGridViewCellFormattingEventHandler(this.SecDataGridView_CellFormatting);
			this.SecDataGridView.CellPainting += new System.Windows.Forms.DataGridViewCellPaintingEventHandler(this.SecDataGridView_CellPainting);
			this.SecDataGridView.CellToolTipTextNeeded += new System.Windows.Forms.DataGridViewCellToolTipTextNeededEventHandler(this.SecDataGridView_CellToolTipTextNeeded);
			this.SecDataGridView.ColumnStateChanged += new System.Windows.Forms.DataGridViewColumnStateChangedEventHandler(this.SecDataGridView_ColumnStateChanged);
			this.SecDataGridView.Paint += new System.Windows.Forms.PaintEventHandler(this.SecDataGridView_Paint);
			this.SecDataGridView.MouseDown += new System.Windows.Forms.MouseEventHandler(this.SecDataGridView_MouseDown);
			// 
			// SecTabControl
			// 
			this.SecTabControl.AllowDrop = true;
			this.SecTabControl.ContextMenuStrip = this.TabManagerMenuStrip;
			this.SecTabControl.Controls.Add(this.sec_tab_0);
			this.SecTabControl.Dock = System.Windows.Forms.DockStyle.Top;
			this.SecTabControl.ImageList = this.TabImageList;
			this.SecTabControl.Location = new System.Drawing.Point(0, 0);
			this.SecTabControl.Margin = new System.Windows.Forms.Padding(0);
			this.SecTabControl.Name = "SecTabControl";
			this.SecTabControl.SelectedIndex = 0;
			this.SecTabControl.Size = new System.Drawing.Size(820, 21);
			this.SecTabControl.TabIndex = 1;
			this.SecTabControl.SelectedIndexChanged += new System.EventHandler(this.SecTabControl_SelectedIndexChanged);
			this.SecTabControl.DragDrop += new System.Windows.Forms.DragEventHandler(this.SecTabControl_DragDrop);
			// 
			// TabManagerMenuStrip
			// 
			this.TabManagerMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.TabManager_AddMenuItem,
            this.TabManager_RenameMenuItem,
            this.toolStripSeparator18,
            this.TabManager_RemoveMenuItem});
			this.TabManagerMenuStrip.Name = "TabManagerMenuStrip";
			this.TabManagerMenuStrip.Size = new System.Drawing.Size(162, 76);
			this.TabManagerMenuStrip.Opening += new System.ComponentModel.CancelEventHandler(this.TabManagerMenuStrip_Opening);
			// 
			// TabManager_AddMenuItem
			// 
			this.TabManager_AddMenuItem.Image = global::IxriLia.Properties.Resources.fa_folder_plus_16;
			this.TabManager_AddMenuItem.Name = "TabManager_AddMenuItem";
			this.TabManager_AddMenuItem.Size = new System.Drawing.Size(161, 22);
			this.TabManager_AddMenuItem.Text = "Добавить";
			this.TabManager_AddMenuItem.Click += new System.EventHandler(this.TabManager_AddMenuItem_Click);
			// 
			// TabManager_RenameMenuItem
			// 
			this.TabManager_RenameMenuItem.Image = global::IxriLia.Properties.Resources.fa_edit_16;
			this.TabManager_RenameMenuItem.Name = "TabManager_RenameMenuItem";
			this.TabManager_RenameMenuItem.Size = new System.Drawing.Size(161, 22);
			this.TabManager_RenameMenuItem.Text = "Переименовать";
			this.TabManager_RenameMenuItem.Click += new System.EventHandler(this.TabManager_RenameMenuItem_Click);
			// 
			// toolStripSeparator18
			// 
			this.toolStripSeparator18.Name = "toolStripSeparator18";
			this.toolStripSeparator18.Size = new System.Drawing.Size(158, 6);
			// 
			// TabManager_RemoveMenuItem
			// 
			this.TabManager_RemoveMenuItem.Image = global::IxriLia.Properties.Resources.fa_folder_times_16;
			this.TabManager_RemoveMenuItem.Name = "TabManager_RemoveMenuItem";
			this.TabManager_RemoveMenuItem.Size = new System.Drawing.Size(161, 22);
			this.TabManager_RemoveMenuItem.Text = "Удалить";
			this.TabManager_RemoveMenuItem.Click += new System.EventHandler(this.TabManager_RemoveMenuItem_Click);
			// 
			// sec_tab_0
			// 
			this.sec_tab_0.Location = new System.Drawing.Point(4, 23);
			this.sec_tab_0.Name = "sec_tab_0";
			this.sec_tab_0.Padding = new System.Windows.Forms.Padding(3);
			this.sec_tab_0.Size = new System.Drawing.Size(812, 0);
			this.sec_tab_0.TabIndex = 0;
			this.sec_tab_0.Text = "Новая вкладка";
			this.sec_tab_0.UseVisualStyleBackColor = true;
			// 
			// TabImageList
			// 
			this.TabImageList.ColorDepth = System.Windows.Forms.ColorDepth.Depth8Bit;
			this.TabImageList.ImageSize = new System.Drawing.Size(16, 16);
			this.TabImageList.TransparentColor = System.Drawing.Color.Transparent;
			// 
			// SaveFileDialog
			// 
			this.SaveFileDialog.DefaultExt = "bcfg";
			this.SaveFileDialog.Filter = "Файл конфигурации|*.bcfg";
			this.SaveFileDialog.Title = "Выберите файл для сохраниния настроек текущего инструмента";
			// 
			// OpenFileDialog
			// 
			this.OpenFileDialog.Filter = "Файл конфигурации|*.bcfg";
			this.OpenFileDialog.Title = "Выберите файл с настройками";
			// 
			// SystemLogTabControl
			// 
			this.SystemLogTabControl.Controls.Add(this.LogAll_TabPage);
			this.SystemLogTabControl.Controls.Add(this.LogBySec_TabPage);
			this.SystemLogTabControl.Dock = System.Windows.Forms.DockStyle.Fill;
			this.SystemLogTabControl.Location = new System.Drawing.Point(0, 0);
			this.SystemLogTabControl.Name = "SystemLogTabControl";
			this.SystemLogTabControl.SelectedIndex = 0;
			this.SystemLogTabControl.Size = new System.Drawing.Size(820, 55);
			this.SystemLogTabControl.TabIndex = 11;
			// 
			// LogAll_TabPage
			// 
			this.LogAll_TabPage.Controls.Add(this.MainLogDGV);
			this.LogAll_TabPage.Location = new System.Drawing.Point(4, 22);
			this.LogAll_TabPage.Name = "LogAll_TabPage";
			this.LogAll_TabPage.Padding = new System.Windows.Forms.Padding(0, 1, 1, 0);
			this.LogAll_TabPage.Size = new System.Drawing.Size(812, 29);
			this.LogAll_TabPage.TabIndex = 0;
			this.LogAll_TabPage.Text = "Общие";
			this.LogAll_TabPage.UseVisualStyleBackColor = true;
			// 
			// MainLogDGV
			// 
			this.MainLogDGV.AllowUserToAddRows = false;
			this.MainLogDGV.AllowUserToDeleteRows = false;
			this.MainLogDGV.AllowUserToOrderColumns = true;
			this.MainLogDGV.AllowUserToResizeRows = false;
			this.MainLogDGV.AutoGenerateColumns = false;
			this.MainLogDGV.BackgroundColor = System.Drawing.SystemColors.Window;
			this.MainLogDGV.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.None;
			dataGridViewCellStyle51.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
			dataGridViewCellStyle51.BackColor = System.Drawing.SystemColors.Control;
			dataGridViewCellStyle51.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			dataGridViewCellStyle51.ForeColor = System.Drawing.SystemColors.WindowText;
			dataGridViewCellStyle51.SelectionBackColor = System.Drawing.SystemColors.Highlight;
			dataGridViewCellStyle51.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
			dataGridViewCellStyle51.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
			this.MainLogDGV.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle51;
			this.MainLogDGV.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			this.MainLogDGV.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.dataGridViewTextBoxColumn6,
            this.dataGridViewTextBoxColumn7,
            this.dataGridViewTextBoxColumn8,
            this.dataGridViewTextBoxColumn9,
            this.dataGridViewTextBoxColumn10,
            this.dataGridViewTextBoxColumn11,
            this.IconDataGridViewImageColumn2,
            this.dataGridViewTextBoxColumn12});
			this.MainLogDGV.DataSource = this.MainLogBindingSource;
			dataGridViewCellStyle52.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
			dataGridViewCellStyle52.BackColor = System.Drawing.SystemColors.Window;
			dataGridViewCellStyle52.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			dataGridViewCellStyle52.ForeColor = System.Drawing.SystemColors.ControlText;
			dataGridViewCellStyle52.SelectionBackColor = System.Drawing.Color.LemonChiffon;
			dataGridViewCellStyle52.SelectionForeColor = System.Drawing.SystemColors.ControlText;
			dataGridViewCellStyle52.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
			this.MainLogDGV.DefaultCellStyle = dataGridViewCellStyle52;
			this.MainLogDGV.Dock = System.Windows.Forms.DockStyle.Fill;
			this.MainLogDGV.GridColor = System.Drawing.Color.LightGray;
			this.MainLogDGV.Location = new System.Drawing.Point(0, 1);
			this.MainLogDGV.MultiSelect = false;
			this.MainLogDGV.Name = "MainLogDGV";
			this.MainLogDGV.ReadOnly = true;
			this.MainLogDGV.RowHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.None;
			this.MainLogDGV.RowHeadersVisible = false;
			this.MainLogDGV.RowTemplate.Height = 20; // Mono draws no text in a row lower than the font needs
			this.MainLogDGV.RowTemplate.Resizable = System.Windows.Forms.DataGridViewTriState.False;
			this.MainLogDGV.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
			this.MainLogDGV.ShowCellErrors = false;
			this.MainLogDGV.ShowCellToolTips = false;
			this.MainLogDGV.ShowEditingIcon = false;
			this.MainLogDGV.ShowRowErrors = false;
			this.MainLogDGV.Size = new System.Drawing.Size(811, 28);
			this.MainLogDGV.TabIndex = 3;
			this.MainLogDGV.CellPainting += new System.Windows.Forms.DataGridViewCellPaintingEventHandler(this.MainLogDGV_CellPainting);
			this.MainLogDGV.Paint += new System.Windows.Forms.PaintEventHandler(this.MainLogDGV_Paint);
			this.MainLogDGV.MouseDown += new System.Windows.Forms.MouseEventHandler(this.MainLogDGV_MouseDown);
			// 
			// dataGridViewTextBoxColumn6
			// 
			this.dataGridViewTextBoxColumn6.DataPropertyName = "LocalTime";
			dataGridViewCellStyle1118.Format = "T";
			this.dataGridViewTextBoxColumn6.DefaultCellStyle = dataGridViewCellStyle1118;
			this.dataGridViewTextBoxColumn6.HeaderText = "Время";
			this.dataGridViewTextBoxColumn6.Name = "dataGridViewTextBoxColumn6";
			this.dataGridViewTextBoxColumn6.ReadOnly = true;
			this.dataGridViewTextBoxColumn6.Visible = false;
			this.dataGridViewTextBoxColumn6.Width = 55;
			// 
			// dataGridViewTextBoxColumn7
			// 
			this.dataGridViewTextBoxColumn7.DataPropertyName = "ServerTime";
			dataGridViewCellStyle1119.Format = "T";
			this.dataGridViewTextBoxColumn7.DefaultCellStyle = dataGridViewCellStyle1119;
			this.dataGridViewTextBoxColumn7.HeaderText = "Время сервера";
			this.dataGridViewTextBoxColumn7.Name = "dataGridViewTextBoxColumn7";
			this.dataGridViewTextBoxColumn7.ReadOnly = true;
			this.dataGridViewTextBoxColumn7.Width = 55;
			// 
			// dataGridViewTextBoxColumn8
			// 
			this.dataGridViewTextBoxColumn8.DataPropertyName = "ModeText";
			this.dataGridViewTextBoxColumn8.HeaderText = "Режим";
			this.dataGridViewTextBoxColumn8.Name = "dataGridViewTextBoxColumn8";
			this.dataGridViewTextBoxColumn8.ReadOnly = true;
			this.dataGridViewTextBoxColumn8.Visible = false;
			this.dataGridViewTextBoxColumn8.Width = 25;
			// 
			// dataGridViewTextBoxColumn9
			// 
			this.dataGridViewTextBoxColumn9.DataPropertyName = "SecCode";
			this.dataGridViewTextBoxColumn9.HeaderText = "Инструмент";
			this.dataGridViewTextBoxColumn9.Name = "dataGridViewTextBoxColumn9";
			this.dataGridViewTextBoxColumn9.ReadOnly = true;
			this.dataGridViewTextBoxColumn9.Visible = false;
			this.dataGridViewTextBoxColumn9.Width = 70;
			// 
			// dataGridViewTextBoxColumn10
			// 
			this.dataGridViewTextBoxColumn10.DataPropertyName = "StrategyName";
			this.dataGridViewTextBoxColumn10.HeaderText = "Стратегия";
			this.dataGridViewTextBoxColumn10.Name = "dataGridViewTextBoxColumn10";
			this.dataGridViewTextBoxColumn10.ReadOnly = true;
			this.dataGridViewTextBoxColumn10.Visible = false;
			this.dataGridViewTextBoxColumn10.Width = 70;
			// 
			// dataGridViewTextBoxColumn11
			// 
			this.dataGridViewTextBoxColumn11.DataPropertyName = "ModuleName";
			this.dataGridViewTextBoxColumn11.HeaderText = "Модуль";
			this.dataGridViewTextBoxColumn11.Name = "dataGridViewTextBoxColumn11";
			this.dataGridViewTextBoxColumn11.ReadOnly = true;
			this.dataGridViewTextBoxColumn11.Width = 70;
			// 
			// IconDataGridViewImageColumn2
			// 
			this.IconDataGridViewImageColumn2.DataPropertyName = "Icon";
			this.IconDataGridViewImageColumn2.HeaderText = "Иконка";
			this.IconDataGridViewImageColumn2.MinimumWidth = 20;
			this.IconDataGridViewImageColumn2.Name = "IconDataGridViewImageColumn2";
			this.IconDataGridViewImageColumn2.ReadOnly = true;
			this.IconDataGridViewImageColumn2.Width = 20;
			// 
			// dataGridViewTextBoxColumn12
			// 
			this.dataGridViewTextBoxColumn12.DataPropertyName = "Message";
			this.dataGridViewTextBoxColumn12.HeaderText = "Сообщение";
			this.dataGridViewTextBoxColumn12.Name = "dataGridViewTextBoxColumn12";
			this.dataGridViewTextBoxColumn12.ReadOnly = true;
			this.dataGridViewTextBoxColumn12.Width = 645;
			// 
			// MainLogBindingSource
			// 
			this.MainLogBindingSource.DataSource = typeof(IxriLia.Components.Log.LogRow);
			// 
			// LogBySec_TabPage
			// 
			this.LogBySec_TabPage.Controls.Add(this.SecLogDGV);
			this.LogBySec_TabPage.Location = new System.Drawing.Point(4, 22);
			this.LogBySec_TabPage.Name = "LogBySec_TabPage";
			this.LogBySec_TabPage.Padding = new System.Windows.Forms.Padding(0, 1, 1, 0);
			this.LogBySec_TabPage.Size = new System.Drawing.Size(812, 29);
			this.LogBySec_TabPage.TabIndex = 1;
			this.LogBySec_TabPage.Text = "Инструмент";
			this.LogBySec_TabPage.UseVisualStyleBackColor = true;
			// 
			// SecLogDGV
			// 
			this.SecLogDGV.AllowUserToAddRows = false;
			this.SecLogDGV.AllowUserToDeleteRows = false;
			this.SecLogDGV.AllowUserToOrderColumns = true;
			this.SecLogDGV.AllowUserToResizeRows = false;
			this.SecLogDGV.AutoGenerateColumns = false;
			this.SecLogDGV.BackgroundColor = System.Drawing.SystemColors.Window;
			this.SecLogDGV.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.None;
			dataGridViewCellStyle56.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
			dataGridViewCellStyle56.BackColor = System.Drawing.SystemColors.Control;
			dataGridViewCellStyle56.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			dataGridViewCellStyle56.ForeColor = System.Drawing.SystemColors.WindowText;
			dataGridViewCellStyle56.SelectionBackColor = System.Drawing.SystemColors.Highlight;
			dataGridViewCellStyle56.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
			dataGridViewCellStyle56.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
			this.SecLogDGV.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle56;
			this.SecLogDGV.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			this.SecLogDGV.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.localTimeDataGridViewTextBoxColumn,
            this.serverTimeDataGridViewTextBoxColumn,
            this.modeTextDataGridViewTextBoxColumn,
            this.secCodeDataGridViewTextBoxColumn1,
            this.strategyNameDataGridViewTextBoxColumn,
            this.moduleNameDataGridViewTextBoxColumn,
            this.IconDataGridViewImageColumn,
            this.messageDataGridViewTextBoxColumn});
			this.SecLogDGV.DataSource = this.SecLogBindingSource;
			dataGridViewCellStyle57.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
			dataGridViewCellStyle57.BackColor = System.Drawing.SystemColors.Window;
			dataGridViewCellStyle57.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			dataGridViewCellStyle57.ForeColor = System.Drawing.SystemColors.ControlText;
			dataGridViewCellStyle57.SelectionBackColor = System.Drawing.Color.LemonChiffon;
			dataGridViewCellStyle57.SelectionForeColor = System.Drawing.SystemColors.ControlText;
			dataGridViewCellStyle57.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
			this.SecLogDGV.DefaultCellStyle = dataGridViewCellStyle57;
			this.SecLogDGV.Dock = System.Windows.Forms.DockStyle.Fill;
			this.SecLogDGV.GridColor = System.Drawing.Color.LightGray;
			this.SecLogDGV.Location = new System.Drawing.Point(0, 1);
			this.SecLogDGV.MultiSelect = false;
			this.SecLogDGV.Name = "SecLogDGV";
			this.SecLogDGV.ReadOnly = true;
			this.SecLogDGV.RowHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.None;
			this.SecLogDGV.RowHeadersVisible = false;
			this.SecLogDGV.RowTemplate.Height = 20; // Mono draws no text in a row lower than the font needs
			this.SecLogDGV.RowTemplate.Resizable = System.Windows.Forms.DataGridViewTriState.False;
			this.SecLogDGV.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
			this.SecLogDGV.ShowCellErrors = false;
			this.SecLogDGV.ShowCellToolTips = false;
			this.SecLogDGV.ShowEditingIcon = false;
			this.SecLogDGV.ShowRowErrors = false;
			this.SecLogDGV.Size = new System.Drawing.Size(811, 28);
			this.SecLogDGV.TabIndex = 2;
			this.SecLogDGV.CellPainting += new System.Windows.Forms.DataGridViewCellPaintingEventHandler(this.SecLogDGV_CellPainting);
			this.SecLogDGV.Paint += new System.Windows.Forms.PaintEventHandler(this.SecLogDGV_Paint);
			this.SecLogDGV.MouseDown += new System.Windows.Forms.MouseEventHandler(this.SecLogDGV_MouseDown);
			// 
			// localTimeDataGridViewTextBoxColumn
			// 
			this.localTimeDataGridViewTextBoxColumn.DataPropertyName = "LocalTime";
			dataGridViewCellStyle1120.Format = "T";
			this.localTimeDataGridViewTextBoxColumn.DefaultCellStyle = dataGridViewCellStyle1120;
			this.localTimeDataGridViewTextBoxColumn.HeaderText = "Время";
			this.localTimeDataGridViewTextBoxColumn.Name = "localTimeDataGridViewTextBoxColumn";
			this.localTimeDataGridViewTextBoxColumn.ReadOnly = true;
			this.localTimeDataGridViewTextBoxColumn.Visible = false;
			this.localTimeDataGridViewTextBoxColumn.Width = 55;
			// 
			// serverTimeDataGridViewTextBoxColumn
			// 
			this.serverTimeDataGridViewTextBoxColumn.DataPropertyName = "ServerTime";
			dataGridViewCellStyle1121.Format = "T";
			this.serverTimeDataGridViewTextBoxColumn.DefaultCellStyle = dataGridViewCellStyle1121;
			this.serverTimeDataGridViewTextBoxColumn.HeaderText = "Время сервера";
			this.serverTimeDataGridViewTextBoxColumn.Name = "serverTimeDataGridViewTextBoxColumn";
			this.serverTimeDataGridViewTextBoxColumn.ReadOnly = true;
			this.serverTimeDataGridViewTextBoxColumn.Width = 55;
			// 
			// modeTextDataGridViewTextBoxColumn
			// 
			this.modeTextDataGridViewTextBoxColumn.DataPropertyName = "ModeText";
			this.modeTextDataGridViewTextBoxColumn.HeaderText = "Режим";
			this.modeTextDataGridViewTextBoxColumn.Name = "modeTextDataGridViewTextBoxColumn";
			this.modeTextDataGridViewTextBoxColumn.ReadOnly = true;
			this.modeTextDataGridViewTextBoxColumn.Width = 25;
			// 
			// secCodeDataGridViewTextBoxColumn1
			// 
			this.secCodeDataGridViewTextBoxColumn1.DataPropertyName = "SecCode";
			this.secCodeDataGridViewTextBoxColumn1.HeaderText = "Инструмент";
			this.secCodeDataGridViewTextBoxColumn1.Name = "secCodeDataGridViewTextBoxColumn1";
			this.secCodeDataGridViewTextBoxColumn1.ReadOnly = true;
			this.secCodeDataGridViewTextBoxColumn1.Width = 70;
			// 
			// strategyNameDataGridViewTextBoxColumn
			// 
			this.strategyNameDataGridViewTextBoxColumn.DataPropertyName = "StrategyName";
			this.strategyNameDataGridViewTextBoxColumn.HeaderText = "Стратегия";
			this.strategyNameDataGridViewTextBoxColumn.Name = "strategyNameDataGridViewTextBoxColumn";
			this.strategyNameDataGridViewTextBoxColumn.ReadOnly = true;
			this.strategyNameDataGridViewTextBoxColumn.Width = 70;
			// 
			// moduleNameDataGridViewTextBoxColumn
			// 
			this.moduleNameDataGridViewTextBoxColumn.DataPropertyName = "ModuleName";
			this.moduleNameDataGridViewTextBoxColumn.HeaderText = "Модуль";
			this.moduleNameDataGridViewTextBoxColumn.Name = "moduleNameDataGridViewTextBoxColumn";
			this.moduleNameDataGridViewTextBoxColumn.ReadOnly = true;
			this.moduleNameDataGridViewTextBoxColumn.Width = 70;
			// 
			// IconDataGridViewImageColumn
			// 
			this.IconDataGridViewImageColumn.DataPropertyName = "Icon";
			this.IconDataGridViewImageColumn.HeaderText = "Иконка";
			this.IconDataGridViewImageColumn.MinimumWidth = 20;
			this.IconDataGridViewImageColumn.Name = "IconDataGridViewImageColumn";
			this.IconDataGridViewImageColumn.ReadOnly = true;
			this.IconDataGridViewImageColumn.Width = 20;
			// 
			// messageDataGridViewTextBoxColumn
			// 
			this.messageDataGridViewTextBoxColumn.DataPropertyName = "Message";
			this.messageDataGridViewTextBoxColumn.HeaderText = "Сообщение";
			this.messageDataGridViewTextBoxColumn.Name = "messageDataGridViewTextBoxColumn";
			this.messageDataGridViewTextBoxColumn.ReadOnly = true;
			this.messageDataGridViewTextBoxColumn.Width = 480;
			// 
			// SecLogBindingSource
			// 
			this.SecLogBindingSource.DataSource = typeof(IxriLia.Components.Log.LogRow);
			// 
			// NotifyIcon
			// 
			this.NotifyIcon.ContextMenuStrip = this.SysTrayMenuStrip;
			this.NotifyIcon.Icon = ((System.Drawing.Icon)(resources.GetObject("NotifyIcon.Icon")));
			this.NotifyIcon.Text = "Info";
			this.NotifyIcon.MouseClick += new System.Windows.Forms.MouseEventHandler(this.NotifyIcon_MouseClick);
			// 
			// SysTrayMenuStrip
			// 
			this.SysTrayMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.OpenMenuItem,
            this.toolStripSeparator9,
            this.ExitMenuItem});
			this.SysTrayMenuStrip.Name = "SysTrayMenuStrip";
			this.SysTrayMenuStrip.Size = new System.Drawing.Size(122, 54);
			// 
			// OpenMenuItem
			// 
			this.OpenMenuItem.Name = "OpenMenuItem";
			this.OpenMenuItem.Size = new System.Drawing.Size(121, 22);
			this.OpenMenuItem.Text = "Открыть";
			this.OpenMenuItem.Click += new System.EventHandler(this.OpenMenuItem_Click);
			// 
			// toolStripSeparator9
			// 
			this.toolStripSeparator9.Name = "toolStripSeparator9";
			this.toolStripSeparator9.Size = new System.Drawing.Size(118, 6);
			// 
			// ExitMenuItem
			// 
			this.ExitMenuItem.Image = global::IxriLia.Properties.Resources.button_turn_off_16;
			this.ExitMenuItem.Name = "ExitMenuItem";
			this.ExitMenuItem.Size = new System.Drawing.Size(121, 22);
			this.ExitMenuItem.Text = "Выход";
			this.ExitMenuItem.Click += new System.EventHandler(this.ExitMenuItem_Click);
			// 
			// dataGridViewImageColumn1
			// 
			this.dataGridViewImageColumn1.DataPropertyName = "StatusImg";
			this.dataGridViewImageColumn1.FillWeight = 8.589803F;
			this.dataGridViewImageColumn1.HeaderText = "";
			this.dataGridViewImageColumn1.MinimumWidth = 20;
			this.dataGridViewImageColumn1.Name = "dataGridViewImageColumn1";
			this.dataGridViewImageColumn1.Resizable = System.Windows.Forms.DataGridViewTriState.False;
			this.dataGridViewImageColumn1.Width = 28;
			// 
			// dataGridViewImageColumn2
			// 
			this.dataGridViewImageColumn2.DataPropertyName = "SignalImg";
			this.dataGridViewImageColumn2.FillWeight = 1F;
			this.dataGridViewImageColumn2.HeaderText = "Сигнал";
			this.dataGridViewImageColumn2.MinimumWidth = 20;
			this.dataGridViewImageColumn2.Name = "dataGridViewImageColumn2";
			this.dataGridViewImageColumn2.Resizable = System.Windows.Forms.DataGridViewTriState.True;
			this.dataGridViewImageColumn2.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
			this.dataGridViewImageColumn2.Width = 29;
			// 
			// DGVContextMenu
			// 
			this.DGVContextMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.SecEnableMenuItem,
            this.toolStripSeparator19,
            this.SecGroupMenuItem,
            this.SecMarkerMenuItem,
            this.toolStripSeparator0,
            this.DomOpenMenuItem,
            this.toolStripSeparator1,
            this.BuyMenuItem,
            this.SellMenuItem,
            this.ReverseMenuItem,
            this.CloseAllMenuItem,
            this.toolStripSeparator2,
            this.KillAllMenuItem,
            this.KillOrderMenuItem,
            this.AlgoOrdersToolStripMenuItem,
            this.KillStopMenuItem,
            this.toolStripSeparator10,
            this.ModifyStopMenuItem,
            this.EditAlgoOrderMenuItem,
            this.toolStripSeparator3,
            this.SecImortMenuItem,
            this.SecExportMenuItem,
            this.toolStripSeparator12,
            this.SecCopyMenuItem,
            this.toolStripSeparator8,
            this.SecDeleteMenuItem});
			this.DGVContextMenu.Name = "SecManagementMenuStrip";
			this.DGVContextMenu.Size = new System.Drawing.Size(197, 448);
			// 
			// SecEnableMenuItem
			// 
			this.SecEnableMenuItem.Image = global::IxriLia.Properties.Resources.button_turn_on_16;
			this.SecEnableMenuItem.Name = "SecEnableMenuItem";
			this.SecEnableMenuItem.Size = new System.Drawing.Size(196, 22);
			this.SecEnableMenuItem.Text = "Включить";
			this.SecEnableMenuItem.Click += new System.EventHandler(this.SecEnableMenuItem_Click);
			// 
			// toolStripSeparator19
			// 
			this.toolStripSeparator19.Name = "toolStripSeparator19";
			this.toolStripSeparator19.Size = new System.Drawing.Size(193, 6);
			// 
			// SecGroupMenuItem
			// 
			this.SecGroupMenuItem.Image = global::IxriLia.Properties.Resources.fa_folder_16;
			this.SecGroupMenuItem.Name = "SecGroupMenuItem";
			this.SecGroupMenuItem.Size = new System.Drawing.Size(196, 22);
			this.SecGroupMenuItem.Text = "Вкладка";
			// 
			// SecMarkerMenuItem
			// 
			this.SecMarkerMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.MarkerNone_MenuItem,
            this.toolStripSeparator20,
            this.MarkerRed_MenuItem,
            this.MarkerBlue_MenuItem,
            this.MarkerGreen_MenuItem,
            this.MarkerYellow_MenuItem,
            this.MarkerPurple_MenuItem,
            this.MarkerCyan_MenuItem,
            this.MarkerPink_MenuItem});
			this.SecMarkerMenuItem.Image = global::IxriLia.Properties.Resources.tab_bookmark_empty;
			this.SecMarkerMenuItem.Name = "SecMarkerMenuItem";
			this.SecMarkerMenuItem.Size = new System.Drawing.Size(196, 22);
			this.SecMarkerMenuItem.Text = "Маркер";
			// 
			// MarkerNone_MenuItem
			// 
			this.MarkerNone_MenuItem.Name = "MarkerNone_MenuItem";
			this.MarkerNone_MenuItem.Size = new System.Drawing.Size(147, 22);
			this.MarkerNone_MenuItem.Tag = "None";
			this.MarkerNone_MenuItem.Text = "Нет";
			this.MarkerNone_MenuItem.Click += new System.EventHandler(this.SecMarkerMenuItem_Click);
			// 
			// toolStripSeparator20
			// 
			this.toolStripSeparator20.Name = "toolStripSeparator20";
			this.toolStripSeparator20.Size = new System.Drawing.Size(144, 6);
			// 
			// MarkerRed_MenuItem
			// 
			this.MarkerRed_MenuItem.Image = global::IxriLia.Properties.Resources.tab_bookmark_red;
			this.MarkerRed_MenuItem.Name = "MarkerRed_MenuItem";
			this.MarkerRed_MenuItem.Size = new System.Drawing.Size(147, 22);
			this.MarkerRed_MenuItem.Tag = "Red";
			this.MarkerRed_MenuItem.Text = "Красный";
			this.MarkerRed_MenuItem.Click += new System.EventHandler(this.SecMarkerMenuItem_Click);
			// 
			// MarkerBlue_MenuItem
			// 
			this.MarkerBlue_MenuItem.Image = global::IxriLia.Properties.Resources.tab_bookmark_blue;
			this.MarkerBlue_MenuItem.Name = "MarkerBlue_MenuItem";
			this.MarkerBlue_MenuItem.Size = new System.Drawing.Size(147, 22);
			this.MarkerBlue_MenuItem.Tag = "Blue";
			this.MarkerBlue_MenuItem.Text = "Синий";
			this.MarkerBlue_MenuItem.Click += new System.EventHandler(this.SecMarkerMenuItem_Click);
			// 
			// MarkerGreen_MenuItem
			// 
			this.MarkerGreen_MenuItem.Image = global::IxriLia.Properties.Resources.tab_bookmark_green;
			this.MarkerGreen_MenuItem.Name = "MarkerGreen_MenuItem";
			this.MarkerGreen_MenuItem.Size = new System.Drawing.Size(147, 22);
			this.MarkerGreen_MenuItem.Tag = "Green";
			this.MarkerGreen_MenuItem.Text = "Зеленый";
			this.MarkerGreen_MenuItem.Click += new System.EventHandler(this.SecMarkerMenuItem_Click);
			// 
			// MarkerYellow_MenuItem
			// 
			this.MarkerYellow_MenuItem.Image = global::IxriLia.Properties.Resources.tab_bookmark_yellow;
			this.MarkerYellow_MenuItem.Name = "MarkerYellow_MenuItem";
			this.MarkerYellow_MenuItem.Size = new System.Drawing.Size(147, 22);
			this.MarkerYellow_MenuItem.Tag = "Yellow";
			this.MarkerYellow_MenuItem.Text = "Желтый";
			this.MarkerYellow_MenuItem.Click += new System.EventHandler(this.SecMarkerMenuItem_Click);
			// 
			// MarkerPurple_MenuItem
			// 
			this.MarkerPurple_MenuItem.Image = global::IxriLia.Properties.Resources.tab_bookmark_purple;
			this.MarkerPurple_MenuItem.Name = "MarkerPurple_MenuItem";
			this.MarkerPurple_MenuItem.Size = new System.Drawing.Size(147, 22);
			this.MarkerPurple_MenuItem.Tag = "Purple";
			this.MarkerPurple_MenuItem.Text = "Фиолетовый ";
			this.MarkerPurple_MenuItem.Click += new System.EventHandler(this.SecMarkerMenuItem_Click);
			// 
			// MarkerCyan_MenuItem
			// 
			this.MarkerCyan_MenuItem.Image = global::IxriLia.Properties.Resources.tab_bookmark_cyan;
			this.MarkerCyan_MenuItem.Name = "MarkerCyan_MenuItem";
			this.MarkerCyan_MenuItem.Size = new System.Drawing.Size(147, 22);
			this.MarkerCyan_MenuItem.Tag = "Cyan";
			this.MarkerCyan_MenuItem.Text = "Голубой";
			this.MarkerCyan_MenuItem.Click += new System.EventHandler(this.SecMarkerMenuItem_Click);
			// 
			// MarkerPink_MenuItem
			// 
			this.MarkerPink_MenuItem.Image = global::IxriLia.Properties.Resources.tab_bookmark_pink;
			this.MarkerPink_MenuItem.Name = "MarkerPink_MenuItem";
			this.MarkerPink_MenuItem.Size = new System.Drawing.Size(147, 22);
			this.MarkerPink_MenuItem.Tag = "Pink";
			this.MarkerPink_MenuItem.Text = "Розовый";
			this.MarkerPink_MenuItem.Click += new System.EventHandler(this.SecMarkerMenuItem_Click);
			// 
			// toolStripSeparator0
			// 
			this.toolStripSeparator0.Name = "toolStripSeparator0";
			this.toolStripSeparator0.Size = new System.Drawing.Size(193, 6);
			// 
			// DomOpenMenuItem
			// 
			this.DomOpenMenuItem.Image = global::IxriLia.Properties.Resources.dom_icon;
			this.DomOpenMenuItem.Name = "DomOpenMenuItem";
			this.DomOpenMenuItem.Size = new System.Drawing.Size(196, 22);
			this.DomOpenMenuItem.Text = "Стакан котировок";
			this.DomOpenMenuItem.Click += new System.EventHandler(this.DomOpenMenuItem_Click);
			// 
			// toolStripSeparator1
			// 
			this.toolStripSeparator1.Name = "toolStripSeparator1";
			this.toolStripSeparator1.Size = new System.Drawing.Size(193, 6);
			// 
			// BuyMenuItem
			// 
			this.BuyMenuItem.Image = global::IxriLia.Properties.Resources.buy_16;
			this.BuyMenuItem.Name = "BuyMenuItem";
			this.BuyMenuItem.Size = new System.Drawing.Size(196, 22);
			this.BuyMenuItem.Text = "Купить";
			// 
			// SellMenuItem
			// 
			this.SellMenuItem.Image = global::IxriLia.Properties.Resources.sell_16;
			this.SellMenuItem.Name = "SellMenuItem";
			this.SellMenuItem.Size = new System.Drawing.Size(196, 22);
			this.SellMenuItem.Text = "Продать";
			// 
			// ReverseMenuItem
			// 
			this.ReverseMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ReverseCurrentMenuItem,
            this.ReverseSetVolMenuItem});
			this.ReverseMenuItem.Image = global::IxriLia.Properties.Resources.reverse_green_red_16;
			this.ReverseMenuItem.Name = "ReverseMenuItem";
			this.ReverseMenuItem.Size = new System.Drawing.Size(196, 22);
			this.ReverseMenuItem.Text = "Реверс";
			// 
			// ReverseCurrentMenuItem
			// 
			this.ReverseCurrentMenuItem.Name = "ReverseCurrentMenuItem";
			this.ReverseCurrentMenuItem.Size = new System.Drawing.Size(162, 22);
			this.ReverseCurrentMenuItem.Text = "Текущий объём";
			this.ReverseCurrentMenuItem.Click += new System.EventHandler(this.ReverseCurrentMenuItem_Click);
			// 
			// ReverseSetVolMenuItem
			// 
			this.ReverseSetVolMenuItem.Name = "ReverseSetVolMenuItem";
			this.ReverseSetVolMenuItem.Size = new System.Drawing.Size(162, 22);
			this.ReverseSetVolMenuItem.Text = "Заданный";
			this.ReverseSetVolMenuItem.Click += new System.EventHandler(this.ReverseSetVolMenuItem_Click);
			// 
			// CloseAllMenuItem
			// 
			this.CloseAllMenuItem.Image = global::IxriLia.Properties.Resources.close_all_red_16;
			this.CloseAllMenuItem.Name = "CloseAllMenuItem";
			this.CloseAllMenuItem.Size = new System.Drawing.Size(196, 22);
			this.CloseAllMenuItem.Text = "Закрыть всё";
			this.CloseAllMenuItem.Click += new System.EventHandler(this.CloseAllMenuItem_Click);
			// 
			// toolStripSeparator2
			// 
			this.toolStripSeparator2.Name = "toolStripSeparator2";
			this.toolStripSeparator2.Size = new System.Drawing.Size(193, 6);
			// 
			// KillAllMenuItem
			// 
			this.KillAllMenuItem.Image = global::IxriLia.Properties.Resources.kill_all_16;
			this.KillAllMenuItem.Name = "KillAllMenuItem";
			this.KillAllMenuItem.Size = new System.Drawing.Size(196, 22);
			this.KillAllMenuItem.Text = "Снять всё";
			this.KillAllMenuItem.Click += new System.EventHandler(this.KillAllMenuItem_Click);
			// 
			// KillOrderMenuItem
			// 
			this.KillOrderMenuItem.Image = global::IxriLia.Properties.Resources.kill_all_orders_16;
			this.KillOrderMenuItem.Name = "KillOrderMenuItem";
			this.KillOrderMenuItem.Size = new System.Drawing.Size(196, 22);
			this.KillOrderMenuItem.Text = "Снять заявки";
			// 
			// AlgoOrdersToolStripMenuItem
			// 
			this.AlgoOrdersToolStripMenuItem.Image = global::IxriLia.Properties.Resources.kill_algo_orders_16;
			this.AlgoOrdersToolStripMenuItem.Name = "AlgoOrdersToolStripMenuItem";
			this.AlgoOrdersToolStripMenuItem.Size = new System.Drawing.Size(196, 22);
			this.AlgoOrdersToolStripMenuItem.Text = "Снять алго-заявки";
			this.AlgoOrdersToolStripMenuItem.Click += new System.EventHandler(this.KillAlgoMenuItem_Click);
			// 
			// KillStopMenuItem
			// 
			this.KillStopMenuItem.Image = global::IxriLia.Properties.Resources.kill_stop_16;
			this.KillStopMenuItem.Name = "KillStopMenuItem";
			this.KillStopMenuItem.Size = new System.Drawing.Size(196, 22);
			this.KillStopMenuItem.Text = "Снять стоп-заявки";
			this.KillStopMenuItem.Click += new System.EventHandler(this.KillStopOrders_Click);
			// 
			// toolStripSeparator10
			// 
			this.toolStripSeparator10.Name = "toolStripSeparator10";
			this.toolStripSeparator10.Size = new System.Drawing.Size(193, 6);
			// 
			// ModifyStopMenuItem
			// 
			this.ModifyStopMenuItem.Image = global::IxriLia.Properties.Resources.edit_stop_order_16;
			this.ModifyStopMenuItem.Name = "ModifyStopMenuItem";
			this.ModifyStopMenuItem.Size = new System.Drawing.Size(196, 22);
			this.ModifyStopMenuItem.Text = "Заменить стоп-заявку";
			// 
			// EditAlgoOrderMenuItem
			// 
			this.EditAlgoOrderMenuItem.Image = global::IxriLia.Properties.Resources.edit_algo_orders_16;
			this.EditAlgoOrderMenuItem.Name = "EditAlgoOrderMenuItem";
			this.EditAlgoOrderMenuItem.Size = new System.Drawing.Size(196, 22);
			this.EditAlgoOrderMenuItem.Text = "Изменить алго-заявку";
			// 
			// toolStripSeparator3
			// 
			this.toolStripSeparator3.Name = "toolStripSeparator3";
			this.toolStripSeparator3.Size = new System.Drawing.Size(193, 6);
			// 
			// SecImortMenuItem
			// 
			this.SecImortMenuItem.Image = global::IxriLia.Properties.Resources.import;
			this.SecImortMenuItem.Name = "SecImortMenuItem";
			this.SecImortMenuItem.Size = new System.Drawing.Size(196, 22);
			this.SecImortMenuItem.Text = "Импорт инструмента";
			this.SecImortMenuItem.Click += new System.EventHandler(this.SecImortMenuItem_Click);
			// 
			// SecExportMenuItem
			// 
			this.SecExportMenuItem.Image = global::IxriLia.Properties.Resources.export;
			this.SecExportMenuItem.Name = "SecExportMenuItem";
			this.SecExportMenuItem.Size = new System.Drawing.Size(196, 22);
			this.SecExportMenuItem.Text = "Экспорт инструмента";
			this.SecExportMenuItem.Click += new System.EventHandler(this.SecExportMenuItem_Click);
			// 
			// toolStripSeparator12
			// 
			this.toolStripSeparator12.Name = "toolStripSeparator12";
			this.toolStripSeparator12.Size = new System.Drawing.Size(193, 6);
			// 
			// SecCopyMenuItem
			// 
			this.SecCopyMenuItem.Image = global::IxriLia.Properties.Resources.copy_16;
			this.SecCopyMenuItem.Name = "SecCopyMenuItem";
			this.SecCopyMenuItem.Size = new System.Drawing.Size(196, 22);
			this.SecCopyMenuItem.Text = "Создать копию";
			this.SecCopyMenuItem.Click += new System.EventHandler(this.SecCopyMenuItem_Click);
			// 
			// toolStripSeparator8
			// 
			this.toolStripSeparator8.Name = "toolStripSeparator8";
			this.toolStripSeparator8.Size = new System.Drawing.Size(193, 6);
			// 
			// SecDeleteMenuItem
			// 
			this.SecDeleteMenuItem.Image = global::IxriLia.Properties.Resources.button_close_16;
			this.SecDeleteMenuItem.Name = "SecDeleteMenuItem";
			this.SecDeleteMenuItem.Size = new System.Drawing.Size(196, 22);
			this.SecDeleteMenuItem.Text = "Удалить";
			this.SecDeleteMenuItem.Click += new System.EventHandler(this.SecDeleteMenuItem_Click);
			// 
			// dataGridViewImageColumn3
			// 
			this.dataGridViewImageColumn3.DataPropertyName = "StatusImg";
			this.dataGridViewImageColumn3.FillWeight = 8.589803F;
			this.dataGridViewImageColumn3.HeaderText = "Состояние";
			this.dataGridViewImageColumn3.MinimumWidth = 20;
			this.dataGridViewImageColumn3.Name = "dataGridViewImageColumn3";
			this.dataGridViewImageColumn3.Resizable = System.Windows.Forms.DataGridViewTriState.False;
			this.dataGridViewImageColumn3.Width = 20;
			// 
			// dataGridViewImageColumn4
			// 
			this.dataGridViewImageColumn4.DataPropertyName = "SignalImg";
			this.dataGridViewImageColumn4.FillWeight = 1F;
			this.dataGridViewImageColumn4.HeaderText = "Сигнал";
			this.dataGridViewImageColumn4.MinimumWidth = 20;
			this.dataGridViewImageColumn4.Name = "dataGridViewImageColumn4";
			this.dataGridViewImageColumn4.Resizable = System.Windows.Forms.DataGridViewTriState.True;
			this.dataGridViewImageColumn4.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
			this.dataGridViewImageColumn4.Width = 20;
			// 
			// dataGridViewImageColumn5
			// 
			this.dataGridViewImageColumn5.DataPropertyName = "StatusImg";
			this.dataGridViewImageColumn5.FillWeight = 8.589803F;
			this.dataGridViewImageColumn5.HeaderText = "Состояние";
			this.dataGridViewImageColumn5.MinimumWidth = 20;
			this.dataGridViewImageColumn5.Name = "dataGridViewImageColumn5";
			this.dataGridViewImageColumn5.Resizable = System.Windows.Forms.DataGridViewTriState.False;
			this.dataGridViewImageColumn5.Width = 20;
			// 
			// dataGridViewImageColumn6
			// 
			this.dataGridViewImageColumn6.DataPropertyName = "SignalImg";
			this.dataGridViewImageColumn6.FillWeight = 1F;
			this.dataGridViewImageColumn6.HeaderText = "Сигнал";
			this.dataGridViewImageColumn6.MinimumWidth = 20;
			this.dataGridViewImageColumn6.Name = "dataGridViewImageColumn6";
			this.dataGridViewImageColumn6.Resizable = System.Windows.Forms.DataGridViewTriState.True;
			this.dataGridViewImageColumn6.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
			this.dataGridViewImageColumn6.Width = 20;
			// 
			// dataGridViewImageColumn7
			// 
			this.dataGridViewImageColumn7.DataPropertyName = "DGStatusImg";
			this.dataGridViewImageColumn7.FillWeight = 8.589803F;
			this.dataGridViewImageColumn7.HeaderText = "Состояние";
			this.dataGridViewImageColumn7.MinimumWidth = 20;
			this.dataGridViewImageColumn7.Name = "dataGridViewImageColumn7";
			this.dataGridViewImageColumn7.Resizable = System.Windows.Forms.DataGridViewTriState.True;
			this.dataGridViewImageColumn7.Width = 20;
			// 
			// dataGridViewImageColumn8
			// 
			this.dataGridViewImageColumn8.DataPropertyName = "DGSignalImg";
			this.dataGridViewImageColumn8.FillWeight = 1F;
			this.dataGridViewImageColumn8.HeaderText = "Сигнал";
			this.dataGridViewImageColumn8.MinimumWidth = 20;
			this.dataGridViewImageColumn8.Name = "dataGridViewImageColumn8";
			this.dataGridViewImageColumn8.Resizable = System.Windows.Forms.DataGridViewTriState.True;
			this.dataGridViewImageColumn8.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
			this.dataGridViewImageColumn8.Width = 20;
			// 
			// dataGridViewImageColumn9
			// 
			this.dataGridViewImageColumn9.DataPropertyName = "DGStatusImg";
			this.dataGridViewImageColumn9.FillWeight = 8.589803F;
			this.dataGridViewImageColumn9.HeaderText = "Состояние";
			this.dataGridViewImageColumn9.MinimumWidth = 20;
			this.dataGridViewImageColumn9.Name = "dataGridViewImageColumn9";
			this.dataGridViewImageColumn9.Resizable = System.Windows.Forms.DataGridViewTriState.True;
			this.dataGridViewImageColumn9.Width = 20;
			// 
			// dataGridViewImageColumn10
			// 
			this.dataGridViewImageColumn10.DataPropertyName = "DGSignalImg";
			this.dataGridViewImageColumn10.FillWeight = 1F;
			this.dataGridViewImageColumn10.HeaderText = "Сигнал";
			this.dataGridViewImageColumn10.MinimumWidth = 20;
			this.dataGridViewImageColumn10.Name = "dataGridViewImageColumn10";
			this.dataGridViewImageColumn10.Resizable = System.Windows.Forms.DataGridViewTriState.True;
			this.dataGridViewImageColumn10.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
			this.dataGridViewImageColumn10.Width = 20;
			// 
			// DGVMainLogContextMenuStrip
			// 
			this.DGVMainLogContextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.MainFilterStripMenuItem,
            this.toolStripSeparator16,
            this.MainLogExportStripMenuItem,
            this.MainLogClipboardStripMenuItem});
			this.DGVMainLogContextMenuStrip.Name = "DGVContextMenuStrip";
			this.DGVMainLogContextMenuStrip.Size = new System.Drawing.Size(232, 76);
			// 
			// MainFilterStripMenuItem
			// 
			this.MainFilterStripMenuItem.Image = global::IxriLia.Properties.Resources.funnel_pencil;
			this.MainFilterStripMenuItem.Name = "MainFilterStripMenuItem";
			this.MainFilterStripMenuItem.Size = new System.Drawing.Size(231, 22);
			this.MainFilterStripMenuItem.Text = "Фильтр сообщений";
			// 
			// toolStripSeparator16
			// 
			this.toolStripSeparator16.Name = "toolStripSeparator16";
			this.toolStripSeparator16.Size = new System.Drawing.Size(228, 6);
			// 
			// MainLogExportStripMenuItem
			// 
			this.MainLogExportStripMenuItem.Image = global::IxriLia.Properties.Resources.document_excel_csv;
			this.MainLogExportStripMenuItem.Name = "MainLogExportStripMenuItem";
			this.MainLogExportStripMenuItem.Size = new System.Drawing.Size(231, 22);
			this.MainLogExportStripMenuItem.Text = "Экспорт таблицы";
			this.MainLogExportStripMenuItem.Click += new System.EventHandler(this.MainLogExportStripMenuItem_Click);
			// 
			// MainLogClipboardStripMenuItem
			// 
			this.MainLogClipboardStripMenuItem.Image = global::IxriLia.Properties.Resources.clipboard_sign;
			this.MainLogClipboardStripMenuItem.Name = "MainLogClipboardStripMenuItem";
			this.MainLogClipboardStripMenuItem.Size = new System.Drawing.Size(231, 22);
			this.MainLogClipboardStripMenuItem.Text = "Копировать в буфер обмена";
			this.MainLogClipboardStripMenuItem.Click += new System.EventHandler(this.MainLogClipboardStripMenuItem_Click);
			// 
			// DGVSecLogContextMenuStrip
			// 
			this.DGVSecLogContextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.SecFilterStripMenuItem,
            this.toolStripSeparator17,
            this.SecLogExportStripMenuItem,
            this.SecLogClipboardStripMenuItem});
			this.DGVSecLogContextMenuStrip.Name = "DGVContextMenuStrip";
			this.DGVSecLogContextMenuStrip.Size = new System.Drawing.Size(232, 76);
			// 
			// SecFilterStripMenuItem
			// 
			this.SecFilterStripMenuItem.Image = global::IxriLia.Properties.Resources.funnel_pencil;
			this.SecFilterStripMenuItem.Name = "SecFilterStripMenuItem";
			this.SecFilterStripMenuItem.Size = new System.Drawing.Size(231, 22);
			this.SecFilterStripMenuItem.Text = "Фильтр сообщений";
			// 
			// toolStripSeparator17
			// 
			this.toolStripSeparator17.Name = "toolStripSeparator17";
			this.toolStripSeparator17.Size = new System.Drawing.Size(228, 6);
			// 
			// SecLogExportStripMenuItem
			// 
			this.SecLogExportStripMenuItem.Image = global::IxriLia.Properties.Resources.document_excel_csv;
			this.SecLogExportStripMenuItem.Name = "SecLogExportStripMenuItem";
			this.SecLogExportStripMenuItem.Size = new System.Drawing.Size(231, 22);
			this.SecLogExportStripMenuItem.Text = "Экспорт таблицы";
			this.SecLogExportStripMenuItem.Click += new System.EventHandler(this.SecLogExportStripMenuItem_Click);
			// 
			// SecLogClipboardStripMenuItem
			// 
			this.SecLogClipboardStripMenuItem.Image = global::IxriLia.Properties.Resources.clipboard_sign;
			this.SecLogClipboardStripMenuItem.Name = "SecLogClipboardStripMenuItem";
			this.SecLogClipboardStripMenuItem.Size = new System.Drawing.Size(231, 22);
			this.SecLogClipboardStripMenuItem.Text = "Копировать в буфер обмена";
			this.SecLogClipboardStripMenuItem.Click += new System.EventHandler(this.SecLogClipboardStripMenuItem_Click);
			// 
			// dataGridViewImageColumn11
			// 
			this.dataGridViewImageColumn11.DataPropertyName = "Icon";
			this.dataGridViewImageColumn11.HeaderText = "Иконка";
			this.dataGridViewImageColumn11.MinimumWidth = 20;
			this.dataGridViewImageColumn11.Name = "dataGridViewImageColumn11";
			this.dataGridViewImageColumn11.Width = 20;
			// 
			// dataGridViewImageColumn12
			// 
			this.dataGridViewImageColumn12.DataPropertyName = "Data_DGStatusImg";
			this.dataGridViewImageColumn12.FillWeight = 8.589803F;
			this.dataGridViewImageColumn12.HeaderText = "Состояние";
			this.dataGridViewImageColumn12.MinimumWidth = 20;
			this.dataGridViewImageColumn12.Name = "dataGridViewImageColumn12";
			this.dataGridViewImageColumn12.Resizable = System.Windows.Forms.DataGridViewTriState.True;
			this.dataGridViewImageColumn12.Width = 20;
			// 
			// dataGridViewImageColumn13
			// 
			this.dataGridViewImageColumn13.DataPropertyName = "Data_DGSignalImg";
			this.dataGridViewImageColumn13.FillWeight = 1F;
			this.dataGridViewImageColumn13.HeaderText = "Сигнал";
			this.dataGridViewImageColumn13.MinimumWidth = 20;
			this.dataGridViewImageColumn13.Name = "dataGridViewImageColumn13";
			this.dataGridViewImageColumn13.Resizable = System.Windows.Forms.DataGridViewTriState.True;
			this.dataGridViewImageColumn13.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
			this.dataGridViewImageColumn13.Width = 20;
			// 
			// LogExportSaveFileDialog
			// 
			this.LogExportSaveFileDialog.DefaultExt = "csv";
			this.LogExportSaveFileDialog.Filter = "CSV|*.csv";
			this.LogExportSaveFileDialog.Title = "Экпорт таблицы";
			// 
			// dataGridViewImageColumn14
			// 
			this.dataGridViewImageColumn14.DataPropertyName = "Data_DGStatusImg";
			this.dataGridViewImageColumn14.FillWeight = 8.589803F;
			this.dataGridViewImageColumn14.HeaderText = "Состояние";
			this.dataGridViewImageColumn14.MinimumWidth = 20;
			this.dataGridViewImageColumn14.Name = "dataGridViewImageColumn14";
			this.dataGridViewImageColumn14.Resizable = System.Windows.Forms.DataGridViewTriState.True;
			this.dataGridViewImageColumn14.Width = 20;
			// 
			// dataGridViewImageColumn15
			// 
			this.dataGridViewImageColumn15.DataPropertyName = "Data_DGSignalImg";
			this.dataGridViewImageColumn15.FillWeight = 1F;
			this.dataGridViewImageColumn15.HeaderText = "Сигнал";
			this.dataGridViewImageColumn15.MinimumWidth = 20;
			this.dataGridViewImageColumn15.Name = "dataGridViewImageColumn15";
			this.dataGridViewImageColumn15.Resizable = System.Windows.Forms.DataGridViewTriState.True;
			this.dataGridViewImageColumn15.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
			this.dataGridViewImageColumn15.Width = 20;
			// 
			// dataGridViewImageColumn16
			// 
			this.dataGridViewImageColumn16.DataPropertyName = "Data_DGStatusImg";
			this.dataGridViewImageColumn16.FillWeight = 8.589803F;
			this.dataGridViewImageColumn16.HeaderText = "Состояние";
			this.dataGridViewImageColumn16.MinimumWidth = 20;
			this.dataGridViewImageColumn16.Name = "dataGridViewImageColumn16";
			this.dataGridViewImageColumn16.Resizable = System.Windows.Forms.DataGridViewTriState.True;
			this.dataGridViewImageColumn16.Width = 20;
			// 
			// dataGridViewImageColumn17
			// 
			this.dataGridViewImageColumn17.DataPropertyName = "Data_DGSignalImg";
			this.dataGridViewImageColumn17.FillWeight = 1F;
			this.dataGridViewImageColumn17.HeaderText = "Сигнал";
			this.dataGridViewImageColumn17.MinimumWidth = 20;
			this.dataGridViewImageColumn17.Name = "dataGridViewImageColumn17";
			this.dataGridViewImageColumn17.Resizable = System.Windows.Forms.DataGridViewTriState.True;
			this.dataGridViewImageColumn17.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
			this.dataGridViewImageColumn17.Width = 20;
			// 
			// dataGridViewImageColumn18
			// 
			this.dataGridViewImageColumn18.DataPropertyName = "Data_DGStatusImg";
			this.dataGridViewImageColumn18.FillWeight = 8.589803F;
			this.dataGridViewImageColumn18.HeaderText = "Состояние";
			this.dataGridViewImageColumn18.MinimumWidth = 20;
			this.dataGridViewImageColumn18.Name = "dataGridViewImageColumn18";
			this.dataGridViewImageColumn18.Resizable = System.Windows.Forms.DataGridViewTriState.True;
			this.dataGridViewImageColumn18.Width = 20;
			// 
			// dataGridViewImageColumn19
			// 
			this.dataGridViewImageColumn19.DataPropertyName = "Data_DGSignalImg";
			this.dataGridViewImageColumn19.FillWeight = 1F;
			this.dataGridViewImageColumn19.HeaderText = "Сигнал";
			this.dataGridViewImageColumn19.MinimumWidth = 20;
			this.dataGridViewImageColumn19.Name = "dataGridViewImageColumn19";
			this.dataGridViewImageColumn19.Resizable = System.Windows.Forms.DataGridViewTriState.True;
			this.dataGridViewImageColumn19.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
			this.dataGridViewImageColumn19.Width = 20;
			// 
			// DGStatusImgColumn
			// 
			this.DGStatusImgColumn.DataPropertyName = "Data_DGStatusImg";
			this.DGStatusImgColumn.FillWeight = 8.589803F;
			this.DGStatusImgColumn.HeaderText = "Состояние";
			this.DGStatusImgColumn.MinimumWidth = 20;
			this.DGStatusImgColumn.Name = "DGStatusImgColumn";
			this.DGStatusImgColumn.ReadOnly = true;
			this.DGStatusImgColumn.Resizable = System.Windows.Forms.DataGridViewTriState.True;
			this.DGStatusImgColumn.Width = 20;
			// 
			// DGClientCodeColumn
			// 
			this.DGClientCodeColumn.DataPropertyName = "ClientCode";
			this.DGClientCodeColumn.FillWeight = 95F;
			this.DGClientCodeColumn.HeaderText = "Код клиента";
			this.DGClientCodeColumn.Name = "DGClientCodeColumn";
			this.DGClientCodeColumn.ReadOnly = true;
			this.DGClientCodeColumn.Visible = false;
			this.DGClientCodeColumn.Width = 95;
			// 
			// DGAccountColumn
			// 
			this.DGAccountColumn.DataPropertyName = "Account";
			this.DGAccountColumn.FillWeight = 107F;
			this.DGAccountColumn.HeaderText = "Торговый счет";
			this.DGAccountColumn.Name = "DGAccountColumn";
			this.DGAccountColumn.ReadOnly = true;
			this.DGAccountColumn.Visible = false;
			this.DGAccountColumn.Width = 107;
			// 
			// DGSecCodeColumn
			// 
			this.DGSecCodeColumn.DataPropertyName = "SecCode";
			dataGridViewCellStyle60.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
			this.DGSecCodeColumn.DefaultCellStyle = dataGridViewCellStyle60;
			this.DGSecCodeColumn.FillWeight = 80F;
			this.DGSecCodeColumn.HeaderText = "Код инструмента";
			this.DGSecCodeColumn.MinimumWidth = 10;
			this.DGSecCodeColumn.Name = "DGSecCodeColumn";
			this.DGSecCodeColumn.ReadOnly = true;
			this.DGSecCodeColumn.Visible = false;
			this.DGSecCodeColumn.Width = 80;
			// 
			// DGSecNameColumn
			// 
			this.DGSecNameColumn.DataPropertyName = "Data_DGSecName";
			dataGridViewCellStyle61.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
			this.DGSecNameColumn.DefaultCellStyle = dataGridViewCellStyle61;
			this.DGSecNameColumn.FillWeight = 80F;
			this.DGSecNameColumn.HeaderText = "Инструмент";
			this.DGSecNameColumn.MinimumWidth = 10;
			this.DGSecNameColumn.Name = "DGSecNameColumn";
			this.DGSecNameColumn.ReadOnly = true;
			this.DGSecNameColumn.Width = 80;
			// 
			// DGStrategyNameColumn
			// 
			this.DGStrategyNameColumn.DataPropertyName = "DGStrategyName";
			this.DGStrategyNameColumn.FillWeight = 85F;
			this.DGStrategyNameColumn.HeaderText = "Стратегия";
			this.DGStrategyNameColumn.MinimumWidth = 10;
			this.DGStrategyNameColumn.Name = "DGStrategyNameColumn";
			this.DGStrategyNameColumn.ReadOnly = true;
			this.DGStrategyNameColumn.Width = 85;
			// 
			// DGTradeModeColumn
			// 
			this.DGTradeModeColumn.DataPropertyName = "DGTradeMode";
			this.DGTradeModeColumn.FillWeight = 67F;
			this.DGTradeModeColumn.HeaderText = "Режим";
			this.DGTradeModeColumn.Name = "DGTradeModeColumn";
			this.DGTradeModeColumn.ReadOnly = true;
			this.DGTradeModeColumn.Visible = false;
			this.DGTradeModeColumn.Width = 67;
			// 
			// DGSignalImgColumn
			// 
			this.DGSignalImgColumn.DataPropertyName = "Data_DGSignalImg";
			this.DGSignalImgColumn.FillWeight = 1F;
			this.DGSignalImgColumn.HeaderText = "Сигнал";
			this.DGSignalImgColumn.MinimumWidth = 20;
			this.DGSignalImgColumn.Name = "DGSignalImgColumn";
			this.DGSignalImgColumn.ReadOnly = true;
			this.DGSignalImgColumn.Resizable = System.Windows.Forms.DataGridViewTriState.True;
			this.DGSignalImgColumn.Width = 20;
			// 
			// DGTimeFrameColumn
			// 
			this.DGTimeFrameColumn.DataPropertyName = "Data_DGTimeFrame";
			dataGridViewCellStyle62.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
			this.DGTimeFrameColumn.DefaultCellStyle = dataGridViewCellStyle62;
			this.DGTimeFrameColumn.FillWeight = 26F;
			this.DGTimeFrameColumn.HeaderText = "Интервал";
			this.DGTimeFrameColumn.Name = "DGTimeFrameColumn";
			this.DGTimeFrameColumn.ReadOnly = true;
			this.DGTimeFrameColumn.Width = 32;
			// 
			// DGLotsColumn
			// 
			this.DGLotsColumn.DataPropertyName = "Data_DGLots";
			dataGridViewCellStyle64.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
			this.DGLotsColumn.DefaultCellStyle = dataGridViewCellStyle64;
			this.DGLotsColumn.FillWeight = 42F;
			this.DGLotsColumn.HeaderText = "Лоты";
			this.DGLotsColumn.MinimumWidth = 14;
			this.DGLotsColumn.Name = "DGLotsColumn";
			this.DGLotsColumn.ReadOnly = true;
			this.DGLotsColumn.Width = 42;
			// 
			// DGMaxBuyColumn
			// 
			this.DGMaxBuyColumn.DataPropertyName = "Data_DGMaxBuy";
			dataGridViewCellStyle65.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
			this.DGMaxBuyColumn.DefaultCellStyle = dataGridViewCellStyle65;
			this.DGMaxBuyColumn.HeaderText = "Покупка";
			this.DGMaxBuyColumn.Name = "DGMaxBuyColumn";
			this.DGMaxBuyColumn.ReadOnly = true;
			this.DGMaxBuyColumn.Visible = false;
			this.DGMaxBuyColumn.Width = 39;
			// 
			// DGMaxSellColumn
			// 
			this.DGMaxSellColumn.DataPropertyName = "Data_DGMaxSell";
			dataGridViewCellStyle66.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
			this.DGMaxSellColumn.DefaultCellStyle = dataGridViewCellStyle66;
			this.DGMaxSellColumn.HeaderText = "Продажа";
			this.DGMaxSellColumn.Name = "DGMaxSellColumn";
			this.DGMaxSellColumn.ReadOnly = true;
			this.DGMaxSellColumn.Visible = false;
			this.DGMaxSellColumn.Width = 39;
			// 
			// DGLastPriceColumn
			// 
			this.DGLastPriceColumn.DataPropertyName = "Data_DGLastPrice";
			dataGridViewCellStyle67.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
			this.DGLastPriceColumn.DefaultCellStyle = dataGridViewCellStyle67;
			this.DGLastPriceColumn.HeaderText = "Цена";
			this.DGLastPriceColumn.MinimumWidth = 15;
			this.DGLastPriceColumn.Name = "DGLastPriceColumn";
			this.DGLastPriceColumn.ReadOnly = true;
			this.DGLastPriceColumn.Width = 60;
			// 
			// DGCurrencyIDColumn
			// 
			this.DGCurrencyIDColumn.DataPropertyName = "Data_DGCurrencyID";
			dataGridViewCellStyle68.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
			this.DGCurrencyIDColumn.DefaultCellStyle = dataGridViewCellStyle68;
			this.DGCurrencyIDColumn.HeaderText = "Валюта цены";
			this.DGCurrencyIDColumn.Name = "DGCurrencyIDColumn";
			this.DGCurrencyIDColumn.ReadOnly = true;
			this.DGCurrencyIDColumn.Visible = false;
			this.DGCurrencyIDColumn.Width = 40;
			// 
			// DGPriceMinColumn
			// 
			this.DGPriceMinColumn.DataPropertyName = "Data_DGPriceMin";
			dataGridViewCellStyle69.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
			this.DGPriceMinColumn.DefaultCellStyle = dataGridViewCellStyle69;
			this.DGPriceMinColumn.HeaderText = "Мин.возм.цена";
			this.DGPriceMinColumn.Name = "DGPriceMinColumn";
			this.DGPriceMinColumn.ReadOnly = true;
			this.DGPriceMinColumn.Visible = false;
			this.DGPriceMinColumn.Width = 60;
			// 
			// DGPriceMaxColumn
			// 
			this.DGPriceMaxColumn.DataPropertyName = "Data_DGPriceMax";
			dataGridViewCellStyle70.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
			this.DGPriceMaxColumn.DefaultCellStyle = dataGridViewCellStyle70;
			this.DGPriceMaxColumn.HeaderText = "Макс.возм.цена";
			this.DGPriceMaxColumn.Name = "DGPriceMaxColumn";
			this.DGPriceMaxColumn.ReadOnly = true;
			this.DGPriceMaxColumn.Visible = false;
			this.DGPriceMaxColumn.Width = 60;
			// 
			// DGChangeColumn
			// 
			this.DGChangeColumn.DataPropertyName = "Data_DGChange";
			dataGridViewCellStyle71.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
			this.DGChangeColumn.DefaultCellStyle = dataGridViewCellStyle71;
			this.DGChangeColumn.HeaderText = "Изменение";
			this.DGChangeColumn.Name = "DGChangeColumn";
			this.DGChangeColumn.ReadOnly = true;
			this.DGChangeColumn.Visible = false;
			this.DGChangeColumn.Width = 60;
			// 
			// DGLastChangeColumn
			// 
			this.DGLastChangeColumn.DataPropertyName = "Data_DGLastChange";
			dataGridViewCellStyle72.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
			dataGridViewCellStyle72.Format = "0.00\\%";
			dataGridViewCellStyle72.NullValue = null;
			this.DGLastChangeColumn.DefaultCellStyle = dataGridViewCellStyle72;
			this.DGLastChangeColumn.HeaderText = "Изм. в %";
			this.DGLastChangeColumn.Name = "DGLastChangeColumn";
			this.DGLastChangeColumn.ReadOnly = true;
			this.DGLastChangeColumn.Width = 50;
			// 
			// DGLotSizeColumn
			// 
			this.DGLotSizeColumn.DataPropertyName = "Data_DGLotSize";
			dataGridViewCellStyle73.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
			dataGridViewCellStyle73.Format = "#;;\"\"";
			this.DGLotSizeColumn.DefaultCellStyle = dataGridViewCellStyle73;
			this.DGLotSizeColumn.HeaderText = "Размер лота";
			this.DGLotSizeColumn.Name = "DGLotSizeColumn";
			this.DGLotSizeColumn.ReadOnly = true;
			this.DGLotSizeColumn.Visible = false;
			this.DGLotSizeColumn.Width = 40;
			// 
			// DGLastLotPriceColumn
			// 
			this.DGLastLotPriceColumn.DataPropertyName = "Data_DGLastLotPrice";
			dataGridViewCellStyle74.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
			this.DGLastLotPriceColumn.DefaultCellStyle = dataGridViewCellStyle74;
			this.DGLastLotPriceColumn.HeaderText = "Стоимость лота";
			this.DGLastLotPriceColumn.Name = "DGLastLotPriceColumn";
			this.DGLastLotPriceColumn.ReadOnly = true;
			this.DGLastLotPriceColumn.Visible = false;
			this.DGLastLotPriceColumn.Width = 60;
			// 
			// DGEveningSessionAllowedColumn
			// 
			this.DGEveningSessionAllowedColumn.DataPropertyName = "Data_DGEveningSessionAllowed";
			dataGridViewCellStyle75.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
			this.DGEveningSessionAllowedColumn.DefaultCellStyle = dataGridViewCellStyle75;
			this.DGEveningSessionAllowedColumn.HeaderText = "Доп. сессия";
			this.DGEveningSessionAllowedColumn.Name = "DGEveningSessionAllowedColumn";
			this.DGEveningSessionAllowedColumn.ReadOnly = true;
			this.DGEveningSessionAllowedColumn.Visible = false;
			this.DGEveningSessionAllowedColumn.Width = 30;
			// 
			// DGOrdersColumn
			// 
			this.DGOrdersColumn.DataPropertyName = "Data_DGOrders";
			dataGridViewCellStyle76.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
			this.DGOrdersColumn.DefaultCellStyle = dataGridViewCellStyle76;
			this.DGOrdersColumn.HeaderText = "Заявки";
			this.DGOrdersColumn.Name = "DGOrdersColumn";
			this.DGOrdersColumn.ReadOnly = true;
			this.DGOrdersColumn.Width = 70;
			// 
			// DGAlgoOrdersColumn
			// 
			this.DGAlgoOrdersColumn.DataPropertyName = "Data_DGAlgoOrders";
			dataGridViewCellStyle77.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
			this.DGAlgoOrdersColumn.DefaultCellStyle = dataGridViewCellStyle77;
			this.DGAlgoOrdersColumn.HeaderText = "Алго-заявки";
			this.DGAlgoOrdersColumn.Name = "DGAlgoOrdersColumn";
			this.DGAlgoOrdersColumn.ReadOnly = true;
			this.DGAlgoOrdersColumn.Visible = false;
			this.DGAlgoOrdersColumn.Width = 80;
			// 
			// DGStopOrdersColumn
			// 
			this.DGStopOrdersColumn.DataPropertyName = "Data_DGStopOrders";
			dataGridViewCellStyle78.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
			this.DGStopOrdersColumn.DefaultCellStyle = dataGridViewCellStyle78;
			this.DGStopOrdersColumn.HeaderText = "Стоп-лимит";
			this.DGStopOrdersColumn.Name = "DGStopOrdersColumn";
			this.DGStopOrdersColumn.ReadOnly = true;
			this.DGStopOrdersColumn.Width = 80;
			// 
			// DGTakeOrdersColumn
			// 
			this.DGTakeOrdersColumn.DataPropertyName = "Data_DGTakeOrders";
			dataGridViewCellStyle79.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
			this.DGTakeOrdersColumn.DefaultCellStyle = dataGridViewCellStyle79;
			this.DGTakeOrdersColumn.FillWeight = 80F;
			this.DGTakeOrdersColumn.HeaderText = "Тейк-профит";
			this.DGTakeOrdersColumn.Name = "DGTakeOrdersColumn";
			this.DGTakeOrdersColumn.ReadOnly = true;
			this.DGTakeOrdersColumn.Width = 80;
			// 
			// DGYieldColumn
			// 
			this.DGYieldColumn.DataPropertyName = "Data_DGYield";
			dataGridViewCellStyle80.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
			dataGridViewCellStyle80.Format = "0.00\\%";
			this.DGYieldColumn.DefaultCellStyle = dataGridViewCellStyle80;
			this.DGYieldColumn.HeaderText = "Доходность";
			this.DGYieldColumn.Name = "DGYieldColumn";
			this.DGYieldColumn.ReadOnly = true;
			this.DGYieldColumn.Visible = false;
			this.DGYieldColumn.Width = 70;
			// 
			// DGCouponValueColumn
			// 
			this.DGCouponValueColumn.DataPropertyName = "Data_DGCouponValue";
			dataGridViewCellStyle81.Alignment = System.Windows.Forms.DataGridViewContentAlignment.BottomRight;
			this.DGCouponValueColumn.DefaultCellStyle = dataGridViewCellStyle81;
			this.DGCouponValueColumn.HeaderText = "Размер купона";
			this.DGCouponValueColumn.Name = "DGCouponValueColumn";
			this.DGCouponValueColumn.ReadOnly = true;
			this.DGCouponValueColumn.Visible = false;
			this.DGCouponValueColumn.Width = 70;
			// 
			// DGCouponPeriodColumn
			// 
			this.DGCouponPeriodColumn.DataPropertyName = "Data_DGCouponPeriod";
			dataGridViewCellStyle82.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
			this.DGCouponPeriodColumn.DefaultCellStyle = dataGridViewCellStyle82;
			this.DGCouponPeriodColumn.HeaderText = "Длит. купона";
			this.DGCouponPeriodColumn.Name = "DGCouponPeriodColumn";
			this.DGCouponPeriodColumn.ReadOnly = true;
			this.DGCouponPeriodColumn.Visible = false;
			this.DGCouponPeriodColumn.Width = 70;
			// 
			// DGAccruedInterestColumn
			// 
			this.DGAccruedInterestColumn.DataPropertyName = "Data_DGAccruedInterest";
			dataGridViewCellStyle83.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
			this.DGAccruedInterestColumn.DefaultCellStyle = dataGridViewCellStyle83;
			this.DGAccruedInterestColumn.HeaderText = "НКД";
			this.DGAccruedInterestColumn.Name = "DGAccruedInterestColumn";
			this.DGAccruedInterestColumn.ReadOnly = true;
			this.DGAccruedInterestColumn.Visible = false;
			this.DGAccruedInterestColumn.Width = 70;
			// 
			// DGMatDateColumn
			// 
			this.DGMatDateColumn.DataPropertyName = "Data_DGMatDate";
			dataGridViewCellStyle4388.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
			this.DGMatDateColumn.DefaultCellStyle = dataGridViewCellStyle4388;
			this.DGMatDateColumn.HeaderText = "Дата погашения";
			this.DGMatDateColumn.Name = "DGMatDateColumn";
			this.DGMatDateColumn.ReadOnly = true;
			this.DGMatDateColumn.Visible = false;
			this.DGMatDateColumn.Width = 65;
			// 
			// DGNextCouponDateColumn
			// 
			this.DGNextCouponDateColumn.DataPropertyName = "Data_DGNextCouponDate";
			dataGridViewCellStyle4467.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
			this.DGNextCouponDateColumn.DefaultCellStyle = dataGridViewCellStyle4467;
			this.DGNextCouponDateColumn.HeaderText = "Дата выпл. купона";
			this.DGNextCouponDateColumn.Name = "DGNextCouponDateColumn";
			this.DGNextCouponDateColumn.ReadOnly = true;
			this.DGNextCouponDateColumn.Visible = false;
			this.DGNextCouponDateColumn.Width = 65;
			// 
			// DGDurationColumn
			// 
			this.DGDurationColumn.DataPropertyName = "Data_DGDuration";
			dataGridViewCellStyle1122.Alignment = System.Windows.Forms.DataGridViewContentAlignment.BottomRight;
			this.DGDurationColumn.DefaultCellStyle = dataGridViewCellStyle1122;
			this.DGDurationColumn.HeaderText = "Дюрация";
			this.DGDurationColumn.Name = "DGDurationColumn";
			this.DGDurationColumn.ReadOnly = true;
			this.DGDurationColumn.Visible = false;
			this.DGDurationColumn.Width = 70;
			// 
			// DGNominalPriceColumn
			// 
			this.DGNominalPriceColumn.DataPropertyName = "Data_DGNominalPrice";
			dataGridViewCellStyle1123.Alignment = System.Windows.Forms.DataGridViewContentAlignment.BottomRight;
			this.DGNominalPriceColumn.DefaultCellStyle = dataGridViewCellStyle1123;
			this.DGNominalPriceColumn.HeaderText = "Номинал";
			this.DGNominalPriceColumn.Name = "DGNominalPriceColumn";
			this.DGNominalPriceColumn.ReadOnly = true;
			this.DGNominalPriceColumn.Visible = false;
			this.DGNominalPriceColumn.Width = 70;
			// 
			// DGBuyDepoColumn
			// 
			this.DGBuyDepoColumn.DataPropertyName = "Data_DGBuyDepo";
			dataGridViewCellStyle1124.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
			this.DGBuyDepoColumn.DefaultCellStyle = dataGridViewCellStyle1124;
			this.DGBuyDepoColumn.HeaderText = "ГО покупателя";
			this.DGBuyDepoColumn.Name = "DGBuyDepoColumn";
			this.DGBuyDepoColumn.ReadOnly = true;
			this.DGBuyDepoColumn.Visible = false;
			this.DGBuyDepoColumn.Width = 60;
			// 
			// DGSellDepoColumn
			// 
			this.DGSellDepoColumn.DataPropertyName = "Data_DGSellDepo";
			dataGridViewCellStyle1125.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
			this.DGSellDepoColumn.DefaultCellStyle = dataGridViewCellStyle1125;
			this.DGSellDepoColumn.HeaderText = "ГО продавца";
			this.DGSellDepoColumn.Name = "DGSellDepoColumn";
			this.DGSellDepoColumn.ReadOnly = true;
			this.DGSellDepoColumn.Visible = false;
			this.DGSellDepoColumn.Width = 60;
			// 
			// DGStepPriceColumn
			// 
			this.DGStepPriceColumn.DataPropertyName = "Data_DGStepPrice";
			dataGridViewCellStyle1126.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
			this.DGStepPriceColumn.DefaultCellStyle = dataGridViewCellStyle1126;
			this.DGStepPriceColumn.HeaderText = "Ст. шага цены";
			this.DGStepPriceColumn.Name = "DGStepPriceColumn";
			this.DGStepPriceColumn.ReadOnly = true;
			this.DGStepPriceColumn.Visible = false;
			this.DGStepPriceColumn.Width = 60;
			// 
			// DGExpirationDateColumn
			// 
			this.DGExpirationDateColumn.DataPropertyName = "Data_DGExpirationDate";
			dataGridViewCellStyle1127.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
			this.DGExpirationDateColumn.DefaultCellStyle = dataGridViewCellStyle1127;
			this.DGExpirationDateColumn.HeaderText = "Дата экспирации";
			this.DGExpirationDateColumn.Name = "DGExpirationDateColumn";
			this.DGExpirationDateColumn.ReadOnly = true;
			this.DGExpirationDateColumn.Visible = false;
			this.DGExpirationDateColumn.Width = 65;
			// 
			// DGNumContractsColumn
			// 
			this.DGNumContractsColumn.DataPropertyName = "Data_DGNumContracts";
			dataGridViewCellStyle1128.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
			this.DGNumContractsColumn.DefaultCellStyle = dataGridViewCellStyle1128;
			this.DGNumContractsColumn.HeaderText = "Открытый интерес";
			this.DGNumContractsColumn.Name = "DGNumContractsColumn";
			this.DGNumContractsColumn.ReadOnly = true;
			this.DGNumContractsColumn.Visible = false;
			this.DGNumContractsColumn.Width = 70;
			// 
			// DGPosPriceColumn
			// 
			this.DGPosPriceColumn.DataPropertyName = "Data_DGPosPrice";
			dataGridViewCellStyle1129.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
			this.DGPosPriceColumn.DefaultCellStyle = dataGridViewCellStyle1129;
			this.DGPosPriceColumn.HeaderText = "Цена позиции";
			this.DGPosPriceColumn.Name = "DGPosPriceColumn";
			this.DGPosPriceColumn.ReadOnly = true;
			this.DGPosPriceColumn.Width = 60;
			// 
			// DGResultPosPriceColumn
			// 
			this.DGResultPosPriceColumn.DataPropertyName = "Data_DGResultPosPrice";
			dataGridViewCellStyle1130.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
			this.DGResultPosPriceColumn.DefaultCellStyle = dataGridViewCellStyle1130;
			this.DGResultPosPriceColumn.HeaderText = "Цена по результату";
			this.DGResultPosPriceColumn.Name = "DGResultPosPriceColumn";
			this.DGResultPosPriceColumn.ReadOnly = true;
			this.DGResultPosPriceColumn.Visible = false;
			this.DGResultPosPriceColumn.Width = 60;
			// 
			// DGSecFinancialResultsColumn
			// 
			this.DGSecFinancialResultsColumn.DataPropertyName = "Data_DGSecFinancialResults";
			dataGridViewCellStyle1131.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
			dataGridViewCellStyle1131.Format = "F2";
			this.DGSecFinancialResultsColumn.DefaultCellStyle = dataGridViewCellStyle1131;
			this.DGSecFinancialResultsColumn.HeaderText = "Результат";
			this.DGSecFinancialResultsColumn.Name = "DGSecFinancialResultsColumn";
			this.DGSecFinancialResultsColumn.ReadOnly = true;
			this.DGSecFinancialResultsColumn.Width = 60;
			// 
			// DGFinResultOfPositionColumn
			// 
			this.DGFinResultOfPositionColumn.DataPropertyName = "Data_DGFinResultOfPosition";
			dataGridViewCellStyle1132.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
			dataGridViewCellStyle1132.Format = "F2";
			this.DGFinResultOfPositionColumn.DefaultCellStyle = dataGridViewCellStyle1132;
			this.DGFinResultOfPositionColumn.HeaderText = "Рез. трейда, руб";
			this.DGFinResultOfPositionColumn.Name = "DGFinResultOfPositionColumn";
			this.DGFinResultOfPositionColumn.ReadOnly = true;
			this.DGFinResultOfPositionColumn.Width = 60;
			// 
			// DGFinResultOfPositionInTicksColumn
			// 
			this.DGFinResultOfPositionInTicksColumn.DataPropertyName = "Data_DGFinResultOfPositionInTicks";
			dataGridViewCellStyle1133.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
			dataGridViewCellStyle1133.Format = "F2";
			this.DGFinResultOfPositionInTicksColumn.DefaultCellStyle = dataGridViewCellStyle1133;
			this.DGFinResultOfPositionInTicksColumn.HeaderText = "Рез. трейда, пп";
			this.DGFinResultOfPositionInTicksColumn.Name = "DGFinResultOfPositionInTicksColumn";
			this.DGFinResultOfPositionInTicksColumn.ReadOnly = true;
			this.DGFinResultOfPositionInTicksColumn.Visible = false;
			this.DGFinResultOfPositionInTicksColumn.Width = 60;
			// 
			// DGFinResultOfPositionInPercentsColumn
			// 
			this.DGFinResultOfPositionInPercentsColumn.DataPropertyName = "Data_DGFinResultOfPositionInPercents";
			dataGridViewCellStyle1134.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
			dataGridViewCellStyle1134.Format = "0.00\\%";
			this.DGFinResultOfPositionInPercentsColumn.DefaultCellStyle = dataGridViewCellStyle1134;
			this.DGFinResultOfPositionInPercentsColumn.HeaderText = "Рез. трейда, %";
			this.DGFinResultOfPositionInPercentsColumn.Name = "DGFinResultOfPositionInPercentsColumn";
			this.DGFinResultOfPositionInPercentsColumn.ReadOnly = true;
			this.DGFinResultOfPositionInPercentsColumn.Visible = false;
			this.DGFinResultOfPositionInPercentsColumn.Width = 50;
			// 
			// DGPositionValuationColumn
			// 
			this.DGPositionValuationColumn.DataPropertyName = "Data_DGPositionValuation";
			dataGridViewCellStyle1135.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
			dataGridViewCellStyle1135.Format = "F2";
			this.DGPositionValuationColumn.DefaultCellStyle = dataGridViewCellStyle1135;
			this.DGPositionValuationColumn.HeaderText = "Оценка";
			this.DGPositionValuationColumn.Name = "DGPositionValuationColumn";
			this.DGPositionValuationColumn.ReadOnly = true;
			this.DGPositionValuationColumn.Visible = false;
			this.DGPositionValuationColumn.Width = 70;
			// 
			// MainForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(824, 492);
			this.Controls.Add(this.MainPanel);
			this.Controls.Add(this.StatusStrip);
			this.ForeColor = System.Drawing.SystemColors.ControlText;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimumSize = new System.Drawing.Size(600, 139);
			this.Name = "MainForm";
			this.Text = "IxriLia";
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MainForm_FormClosing);
			this.Load += new System.EventHandler(this.MainForm_Load);
			this.Shown += new System.EventHandler(this.MainForm_Shown);
			this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.MainForm_KeyDown);
			this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.MainForm_KeyUp);
			this.StatusStrip.ResumeLayout(false);
			this.StatusStrip.PerformLayout();
			this.ServiceMenuStrip.ResumeLayout(false);
			this.ViewMenuStrip.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.ErrorProvider)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.SettingsBindingSource)).EndInit();
			this.ControlPanel.ResumeLayout(false);
			this.ControlFloatingPanel.ResumeLayout(false);
			this.TradePanel.ResumeLayout(false);
			this.TradeFloatingPanel.ResumeLayout(false);
			this.groupBox1.ResumeLayout(false);
			this.LimitOptions.ResumeLayout(false);
			this.LimitOptions.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.QuantityLimit)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.PriceLimit)).EndInit();
			this.groupClose.ResumeLayout(false);
			this.KillsOptions.ResumeLayout(false);
			this.MarketOptions.ResumeLayout(false);
			this.MainPanel.ResumeLayout(false);
			this.SecAndLogSplitContainer.Panel1.ResumeLayout(false);
			this.SecAndLogSplitContainer.Panel2.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.SecAndLogSplitContainer)).EndInit();
			this.SecAndLogSplitContainer.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.SecDataGridView)).EndInit();
			this.SecTabControl.ResumeLayout(false);
			this.TabManagerMenuStrip.ResumeLayout(false);
			this.SystemLogTabControl.ResumeLayout(false);
			this.LogAll_TabPage.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.MainLogDGV)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.MainLogBindingSource)).EndInit();
			this.LogBySec_TabPage.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.SecLogDGV)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.SecLogBindingSource)).EndInit();
			this.SysTrayMenuStrip.ResumeLayout(false);
			this.DGVContextMenu.ResumeLayout(false);
			this.DGVMainLogContextMenuStrip.ResumeLayout(false);
			this.DGVSecLogContextMenuStrip.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		#endregion
	}
}
