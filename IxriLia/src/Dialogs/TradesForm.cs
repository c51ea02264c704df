/*
 * Shows, in a grid, the trades of whichever settings item is current in a binding source supplied
 * by the caller, and reloads the grid when that selection changes, when the connector reports a
 * matching trade or finishes adding, or when the item's status or trade mode changes. Every reload
 * goes through DataGridViewRefresh, which posts its work to the UI thread through the hidden
 * Invoke overloads. A user close only hides the window. Any other close unhooks the item events,
 * saves size, anchor and column layout, and raises FormIsClosing so that later posted updates are
 * dropped.
 */
using System;
using System.Linq;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using IxriLia.Properties;
using IxriLia.Connector;
using IxriLia.Dialogs.Components;
using IxriLia.Dialogs.Helpers;
using StrategyInterface;

namespace IxriLia.Dialogs
{
	/// <summary>
	/// Window listing the recent trades for the item currently selected in the supplied binding
	/// source.
	/// </summary>
	public class TradesForm : Form
	{
		/// <summary>
		/// Caller-owned source whose Current is read as the selected Settings_item on every reload;
		/// its position and data-source events trigger reloads.
		/// </summary>
		private System.Windows.Forms.BindingSource BSource;
		private Anchor2Form AnchorForm;
		private DataGridViewColumnSelector DGVColumnSelector;
		/// <summary>
		/// Set only at the end of a non-user close and never reset; both Invoke overloads return
		/// early once it is true.
		/// </summary>
		private bool FormIsClosing = false;

		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.DataGridView DealsDGV;
		private System.Windows.Forms.ContextMenuStrip DGVContextMenuStrip;
		private System.Windows.Forms.ToolStripMenuItem ExportStripMenuItem;
		private System.Windows.Forms.SaveFileDialog SaveFileDialog;
		private System.Windows.Forms.ToolStripMenuItem ClipboardStripMenuItem;
		/// <summary>
		/// The grid's data source: it holds a list of up to 1000 trades for the selected item, or
		/// null when nothing is selected.
		/// </summary>
		private System.Windows.Forms.BindingSource iTradeBindingSource;
		private System.Windows.Forms.DataGridViewTextBoxColumn dATEDataGridViewTextBoxColumn;
		private System.Windows.Forms.DataGridViewTextBoxColumn timeDataGridViewTextBoxColumn;
		private System.Windows.Forms.DataGridViewTextBoxColumn transIdDataGridViewTextBoxColumn;
		private System.Windows.Forms.DataGridViewTextBoxColumn tradeNumDataGridViewTextBoxColumn;
		private System.Windows.Forms.DataGridViewTextBoxColumn orderNumDataGridViewTextBoxColumn;
		private System.Windows.Forms.DataGridViewTextBoxColumn priceDataGridViewTextBoxColumn;
		private System.Windows.Forms.DataGridViewTextBoxColumn operationDataGridViewTextBoxColumn;
		private System.Windows.Forms.DataGridViewTextBoxColumn quantityDataGridViewTextBoxColumn;
		private System.Windows.Forms.DataGridViewTextBoxColumn valueDataGridViewTextBoxColumn;
		private System.Windows.Forms.DataGridViewTextBoxColumn clientCodeDataGridViewTextBoxColumn;
		private System.Windows.Forms.DataGridViewTextBoxColumn accountDataGridViewTextBoxColumn;
		private System.Windows.Forms.DataGridViewTextBoxColumn classCodeDataGridViewTextBoxColumn;
		private System.Windows.Forms.DataGridViewTextBoxColumn secCodeDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn TSComission;
        private System.Windows.Forms.DataGridViewTextBoxColumn ClearingCommission;
        private System.Windows.Forms.DataGridViewTextBoxColumn ExchangeCommission;
        private System.Windows.Forms.DataGridViewTextBoxColumn TechCenterCommission;
        private System.Windows.Forms.DataGridViewTextBoxColumn BrokerCommission;

		/// <summary>
		/// The window shows without taking focus.
		/// </summary>
		protected override Boolean ShowWithoutActivation { get { return true; } }
		
		/// <summary>
		/// The grid must exist before the column selector is built and its saved state applied, so
		/// those steps follow InitializeComponent. StatusChanged and TradeModeChanged are reached
		/// through the type name, so they are static events shared by all instances until this form
		/// removes its handlers.
		/// </summary>
		public TradesForm(System.Windows.Forms.BindingSource BS)
		{
			BSource = BS;

			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			FormHelper.SetDoubleBuffered(DealsDGV);
			DGVColumnSelector = new DataGridViewColumnSelector(DealsDGV);
			// The column layout saved when the form last closed is restored right after the
			// columns are created.
			DGVColumnSelector.RestoreColumnState(Settings.Default.WinDealsColumnsState);
			
			BSource.PositionChanged += (o, e) =>
			{
				DataGridViewRefresh();
			};
			
			BSource.DataSourceChanged += (o, e) =>
			{
				DataGridViewRefresh();
			};

			ConnectorHelper.Connector.OnTrade += Connector_OnTrade;
			ConnectorHelper.Connector.CompleteAdding += () =>
			{
				DataGridViewRefresh();
			};

			Settings_item.StatusChanged += Settings_item_StatusChanged;
			Settings_item.TradeModeChanged += Settings_item_TradeModeChanged;
		}
		
		/// <summary>
		/// Anchor2Form is built from Owner here, not in the constructor, so the owner must be set
		/// before the form loads; it starts from the anchor position saved on the last close.
		/// </summary>
		void DealsForm_Load(object sender, System.EventArgs e)
		{
			AnchorForm = new Anchor2Form(this.Owner, this, Settings.Default.WinDealsAnchor);
			DataGridViewRefresh();
		}
		
		void DealsForm_FormClosing(object sender, FormClosingEventArgs e)
		{
			// Closing by the user only hides the window, so the form, its subscriptions and its
			// state stay alive for reuse; any other close reason tears it down and saves its
			// layout.
			if (e.CloseReason == CloseReason.UserClosing) 
			{
				e.Cancel = true;
                this.Visible = false;
			} 
			else
			{
				Settings_item.StatusChanged -= Settings_item_StatusChanged;
				Settings_item.TradeModeChanged -= Settings_item_TradeModeChanged;

                Settings.Default.WinDealsHeight = this.Height;
                Settings.Default.WinDealsWidth = this.Width;
				if (AnchorForm != null) { 
					Settings.Default.WinDealsAnchor = AnchorForm.GetAnchorPosition();
				}	
				// This is the value RestoreColumnState reads in the constructor, so hidden and
				// reordered columns survive a restart.
				Settings.Default.WinDealsColumnsState = DGVColumnSelector.GetColumnState();
                Settings.Default.Save();
					
				// Set last so that later connector callbacks stop posting work to a form being
				// destroyed.
				FormIsClosing = true;
			}
		}

		/// <summary>
		/// Hides Form.Invoke so that every UI update is posted asynchronously through
		/// TryBeginInvoke and is dropped once the form has started its final close, so events from
		/// the connector can arrive on any thread.
		/// </summary>
		public new void Invoke(Delegate method) {
			if(FormIsClosing) return;
            this.TryBeginInvoke(method, Array.Empty<object>());
        }
		/// <summary>
		/// Same drop-or-post rule as the parameterless overload, with arguments passed through to
		/// the delegate.
		/// </summary>
		public new void Invoke(Delegate method, params object[] args) {
			if(FormIsClosing) return;
            this.TryBeginInvoke(method, args);
        }
		
		/// <summary>
		/// The whole reload runs inside the posted delegate, so BSource.Current is read at the
		/// moment the UI thread executes it, not when the refresh was requested.
		/// </summary>
		void DataGridViewRefresh()
		{
			// Runs on the UI thread because it is raised from connector events, binding source
			// events and the load handler alike.
			Invoke(() => {
						
				Settings_item current_item = (Settings_item)BSource.Current;
					
				if (current_item != null)
				{
					// A Scale of 2 sets the price format to "F2", so 101.5 shows as 101.50; a
					// Scale of 0 clears the format. When no security info is found, the column
					// keeps the format set for the previous item.
					ISecurityInfo si = ConnectorHelper.Connector.getSecurityInfo(current_item.ClassCode, current_item.SecCode);
					if (si != null)
						this.priceDataGridViewTextBoxColumn.DefaultCellStyle.Format = si.Scale > 0 ? string.Format("F{0}", si.Scale) : "";
					
					ITrade[] trades = ConnectorHelper.Connector.getTrades(current_item);
					// Only the newest 1000 trades are shown: with 1500 trades, the first 500 are
					// skipped and elements 500..1499 kept.
					if (trades.Length > 1000) trades = trades.Skip(trades.Length - 1000).Take(1000).ToArray();
                    // ToList copies the trimmed array into a new list, so the grid never shares
                    // the array returned by the connector.
                    iTradeBindingSource.DataSource = trades.ToList();
                    // Moving to the last row keeps the newest trade in view after each reload.
                    iTradeBindingSource.MoveLast();
				}
				else
				{
					iTradeBindingSource.DataSource = null;
				}
			});
		}
		
		/// <summary>
		/// Raised by the connector; the match test itself is posted to the UI thread.
		/// DataGridViewRefresh then posts a second time, so the reload runs one message later.
		/// </summary>
		void Connector_OnTrade(ITrade trd)
		{
			Invoke(() => {
						
				Settings_item current_item = (Settings_item)BSource.Current;
					
				if (current_item != null)
				{
					// Only trades matching this item's account, class and security trigger a
					// reload, and only in the All or Current modes.
					if (current_item.Mode == TradeMode.Real || current_item.Mode == TradeMode.Emulator)
					{
						// A trade counts only when all three of account, class code and security
						// code equal those of the selected item.
						if (current_item.Account == trd.Account && current_item.ClassCode == trd.ClassCode && current_item.SecCode  == trd.SecCode)
						{
							DataGridViewRefresh();
						}
					}
				}
			});
		}
		
		/// <summary>
		/// Unlike the trade handler, this check runs on the thread that raised the event, and only
		/// the reload is posted.
		/// </summary>
		void Settings_item_StatusChanged(object sender, StatusChangedEventArgs e)
		{
			Settings_item current_item = (Settings_item)BSource.Current;
					
			// A status change reloads only the selected item, and not while it is stopped.
			if ((current_item != null) && (current_item.id == e.Id) && (current_item.Mode != TradeMode.Fake))
			{
				DataGridViewRefresh();
			}
		}
		
		void Settings_item_TradeModeChanged(object sender, TradeModeChangedEventArgs e)
		{
			Settings_item current_item = (Settings_item)BSource.Current;
					
			// Here the new mode from the event is checked, not the item's stored mode, so a switch
			// into Stop does not reload.
			if ((current_item != null) && (current_item.id == e.Id) && (e.Mode != TradeMode.Fake))
			{
				DataGridViewRefresh();
			}
		}
		
		/// <summary>
		/// The row bounds check also rejects the header row, whose index is -1.
		/// </summary>
		void DealsDGV_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
		{
			var dg = sender as DataGridView;

			// Skips header cells and row indexes outside the grid.
			if (e.RowIndex < 0 || e.RowIndex > dg.Rows.Count - 1) return;

			// Operation values are shown as Russian words; any other operation value keeps its
			// default text.
			if (e.Value is StrategyInterface.Operation)
				switch ((StrategyInterface.Operation)e.Value) 
				{
				case StrategyInterface.Operation.Buy: 
					e.Value = "Покупка";
					break;
				case StrategyInterface.Operation.Sell: 
					e.Value = "Продажа";
					break;
				} 
		}
		
		/// <summary>
		/// The point is given relative to the grid, so the menu opens where the mouse was pressed.
		/// </summary>
		void DealsDGV_MouseDown(object sender, MouseEventArgs e) 
		{
			DealsDGV.HitTest(e.X, e.Y);
			
			// The context menu opens anywhere except on column headers, which leaves header clicks
			// to the grid.
			if(e.Button == MouseButtons.Right && DealsDGV.HitTest(e.X, e.Y).Type != DataGridViewHitTestType.ColumnHeader) {
				DGVContextMenuStrip.Show(DealsDGV, new System.Drawing.Point(e.X, e.Y));
			}
		}
		
		/// <summary>
		/// In the custom pattern "yyyy.MM.dd" the dots are literal, so the date part does not
		/// follow the culture's date separator.
		/// </summary>
		void ExportStripMenuItem_Click(object sender, System.EventArgs e)
		{
			Settings_item current_item = (Settings_item)BSource.Current;
			// The default file name is the current date plus the security code when an item is
			// selected, for example "2024.01.31_ABC".
			SaveFileDialog.FileName = DateTime.Now.ToString("yyyy.MM.dd") + (current_item != null ? "_" + current_item.SecCode : "");
			DataGridViewHelper.ExportToCSV(DealsDGV, SaveFileDialog);
		}
		
		/// <summary>
		/// Copying is left entirely to DataGridViewHelper with the grid as its only input.
		/// </summary>
		void ClipboardStripMenuItem_Click(object sender, System.EventArgs e)
		{
			DataGridViewHelper.CopyToClipboard(DealsDGV);
		}

		/// <summary>
		/// The components container holds the inner binding source and the context menu, which are
		/// created with it in InitializeComponent.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if(disposing && (components != null)) components.Dispose();
			// The column selector is disposed whatever the disposing flag.
			DGVColumnSelector.Dispose();
			base.Dispose(disposing);
		}
		
		/// <summary>
		/// With AutoGenerateColumns off, the grid shows only the 18 columns listed here. Nine of
		/// them start hidden, and the column selector may later change that. The date and time
		/// columns both bind to DateTime, using the formats "d" and "T" respectively. The inner
		/// binding source starts out typed as ITrade so the columns can bind before any list is
		/// assigned.
		/// </summary>
		void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle5 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle6 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle7 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle8 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle9 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle10 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle11 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle12 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle13 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle14 = new System.Windows.Forms.DataGridViewCellStyle();
            this.DealsDGV = new System.Windows.Forms.DataGridView();
            this.iTradeBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.DGVContextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.ExportStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.ClipboardStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.SaveFileDialog = new System.Windows.Forms.SaveFileDialog();
            this.dATEDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.timeDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.transIdDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.tradeNumDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.orderNumDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.priceDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.operationDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.quantityDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.valueDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.clientCodeDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.accountDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.classCodeDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.secCodeDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.TSComission = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ClearingCommission = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ExchangeCommission = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.TechCenterCommission = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.BrokerCommission = new System.Windows.Forms.DataGridViewTextBoxColumn();
            ((System.ComponentModel.ISupportInitialize)(this.DealsDGV)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.iTradeBindingSource)).BeginInit();
            this.DGVContextMenuStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // DealsDGV
            // 
            this.DealsDGV.AllowUserToAddRows = false;
            this.DealsDGV.AllowUserToDeleteRows = false;
            this.DealsDGV.AllowUserToOrderColumns = true;
            this.DealsDGV.AllowUserToResizeRows = false;
            dataGridViewCellStyle1.BackColor = System.Drawing.Color.WhiteSmoke;
            this.DealsDGV.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle1;
            this.DealsDGV.AutoGenerateColumns = false;
            this.DealsDGV.BackgroundColor = System.Drawing.SystemColors.Window;
            this.DealsDGV.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.DealsDGV.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.None;
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.DealsDGV.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle2;
            this.DealsDGV.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.DealsDGV.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.dATEDataGridViewTextBoxColumn,
            this.timeDataGridViewTextBoxColumn,
            this.transIdDataGridViewTextBoxColumn,
            this.tradeNumDataGridViewTextBoxColumn,
            this.orderNumDataGridViewTextBoxColumn,
            this.priceDataGridViewTextBoxColumn,
            this.operationDataGridViewTextBoxColumn,
            this.quantityDataGridViewTextBoxColumn,
            this.valueDataGridViewTextBoxColumn,
            this.clientCodeDataGridViewTextBoxColumn,
            this.accountDataGridViewTextBoxColumn,
            this.classCodeDataGridViewTextBoxColumn,
            this.secCodeDataGridViewTextBoxColumn,
            this.TSComission,
            this.ClearingCommission,
            this.ExchangeCommission,
            this.TechCenterCommission,
            this.BrokerCommission});
            this.DealsDGV.DataSource = this.iTradeBindingSource;
            this.DealsDGV.Dock = System.Windows.Forms.DockStyle.Fill;
            this.DealsDGV.GridColor = System.Drawing.Color.LightGray;
            this.DealsDGV.Location = new System.Drawing.Point(2, 2);
            this.DealsDGV.Margin = new System.Windows.Forms.Padding(0);
            this.DealsDGV.MultiSelect = false;
            this.DealsDGV.Name = "DealsDGV";
            this.DealsDGV.ReadOnly = true;
            this.DealsDGV.RowHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
            this.DealsDGV.RowHeadersVisible = false;
            this.DealsDGV.RowTemplate.DefaultCellStyle.SelectionBackColor = System.Drawing.Color.LemonChiffon;
            this.DealsDGV.RowTemplate.DefaultCellStyle.SelectionForeColor = System.Drawing.Color.Black;
            this.DealsDGV.RowTemplate.Height = 18;
            this.DealsDGV.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.DealsDGV.ShowEditingIcon = false;
            this.DealsDGV.Size = new System.Drawing.Size(540, 158);
            this.DealsDGV.TabIndex = 0;
            this.DealsDGV.CellFormatting += new System.Windows.Forms.DataGridViewCellFormattingEventHandler(this.DealsDGV_CellFormatting);
            this.DealsDGV.MouseDown += new System.Windows.Forms.MouseEventHandler(this.DealsDGV_MouseDown);
            // 
            // iTradeBindingSource
            // 
            this.iTradeBindingSource.DataSource = typeof(StrategyInterface.ITrade);
            // 
            // DGVContextMenuStrip
            // 
            this.DGVContextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ExportStripMenuItem,
            this.ClipboardStripMenuItem});
            this.DGVContextMenuStrip.Name = "DGVContextMenuStrip";
            this.DGVContextMenuStrip.Size = new System.Drawing.Size(232, 48);
            // 
            // ExportStripMenuItem
            // 
            this.ExportStripMenuItem.Image = global::IxriLia.Properties.Resources.document_excel_csv;
            this.ExportStripMenuItem.Name = "ExportStripMenuItem";
            this.ExportStripMenuItem.Size = new System.Drawing.Size(231, 22);
            this.ExportStripMenuItem.Text = "Экспорт таблицы";
            this.ExportStripMenuItem.Click += new System.EventHandler(this.ExportStripMenuItem_Click);
            // 
            // ClipboardStripMenuItem
            // 
            this.ClipboardStripMenuItem.Image = global::IxriLia.Properties.Resources.clipboard_sign;
            this.ClipboardStripMenuItem.Name = "ClipboardStripMenuItem";
            this.ClipboardStripMenuItem.Size = new System.Drawing.Size(231, 22);
            this.ClipboardStripMenuItem.Text = "Копировать в буфер обмена";
            this.ClipboardStripMenuItem.Click += new System.EventHandler(this.ClipboardStripMenuItem_Click);
            // 
            // SaveFileDialog
            // 
            this.SaveFileDialog.DefaultExt = "csv";
            this.SaveFileDialog.Filter = "CSV|*.csv";
            this.SaveFileDialog.Title = "Экпорт таблицы";
            // 
            // dATEDataGridViewTextBoxColumn
            // 
            this.dATEDataGridViewTextBoxColumn.DataPropertyName = "DateTime";
            dataGridViewCellStyle3.Format = "d";
            this.dATEDataGridViewTextBoxColumn.DefaultCellStyle = dataGridViewCellStyle3;
            this.dATEDataGridViewTextBoxColumn.HeaderText = "Дата";
            this.dATEDataGridViewTextBoxColumn.Name = "dATEDataGridViewTextBoxColumn";
            this.dATEDataGridViewTextBoxColumn.ReadOnly = true;
            this.dATEDataGridViewTextBoxColumn.Width = 70;
            // 
            // timeDataGridViewTextBoxColumn
            // 
            this.timeDataGridViewTextBoxColumn.DataPropertyName = "DateTime";
            dataGridViewCellStyle4.Format = "T";
            this.timeDataGridViewTextBoxColumn.DefaultCellStyle = dataGridViewCellStyle4;
            this.timeDataGridViewTextBoxColumn.HeaderText = "Время";
            this.timeDataGridViewTextBoxColumn.Name = "timeDataGridViewTextBoxColumn";
            this.timeDataGridViewTextBoxColumn.ReadOnly = true;
            this.timeDataGridViewTextBoxColumn.Width = 60;
            // 
            // transIdDataGridViewTextBoxColumn
            // 
            this.transIdDataGridViewTextBoxColumn.DataPropertyName = "TransID";
            this.transIdDataGridViewTextBoxColumn.HeaderText = "ID транзакции";
            this.transIdDataGridViewTextBoxColumn.Name = "transIdDataGridViewTextBoxColumn";
            this.transIdDataGridViewTextBoxColumn.ReadOnly = true;
            this.transIdDataGridViewTextBoxColumn.Visible = false;
            this.transIdDataGridViewTextBoxColumn.Width = 60;
            // 
            // tradeNumDataGridViewTextBoxColumn
            // 
            this.tradeNumDataGridViewTextBoxColumn.DataPropertyName = "TradeNum";
            dataGridViewCellStyle5.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            this.tradeNumDataGridViewTextBoxColumn.DefaultCellStyle = dataGridViewCellStyle5;
            this.tradeNumDataGridViewTextBoxColumn.HeaderText = "Номер";
            this.tradeNumDataGridViewTextBoxColumn.Name = "tradeNumDataGridViewTextBoxColumn";
            this.tradeNumDataGridViewTextBoxColumn.ReadOnly = true;
            this.tradeNumDataGridViewTextBoxColumn.Width = 80;
            // 
            // orderNumDataGridViewTextBoxColumn
            // 
            this.orderNumDataGridViewTextBoxColumn.DataPropertyName = "OrderNum";
            dataGridViewCellStyle6.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            this.orderNumDataGridViewTextBoxColumn.DefaultCellStyle = dataGridViewCellStyle6;
            this.orderNumDataGridViewTextBoxColumn.HeaderText = "Заявка";
            this.orderNumDataGridViewTextBoxColumn.Name = "orderNumDataGridViewTextBoxColumn";
            this.orderNumDataGridViewTextBoxColumn.ReadOnly = true;
            this.orderNumDataGridViewTextBoxColumn.Width = 80;
            // 
            // priceDataGridViewTextBoxColumn
            // 
            this.priceDataGridViewTextBoxColumn.DataPropertyName = "Price";
            dataGridViewCellStyle7.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            this.priceDataGridViewTextBoxColumn.DefaultCellStyle = dataGridViewCellStyle7;
            this.priceDataGridViewTextBoxColumn.HeaderText = "Цена";
            this.priceDataGridViewTextBoxColumn.Name = "priceDataGridViewTextBoxColumn";
            this.priceDataGridViewTextBoxColumn.ReadOnly = true;
            this.priceDataGridViewTextBoxColumn.Width = 70;
            // 
            // operationDataGridViewTextBoxColumn
            // 
            this.operationDataGridViewTextBoxColumn.DataPropertyName = "Operation";
            this.operationDataGridViewTextBoxColumn.HeaderText = "Операция";
            this.operationDataGridViewTextBoxColumn.Name = "operationDataGridViewTextBoxColumn";
            this.operationDataGridViewTextBoxColumn.ReadOnly = true;
            this.operationDataGridViewTextBoxColumn.Width = 65;
            // 
            // quantityDataGridViewTextBoxColumn
            // 
            this.quantityDataGridViewTextBoxColumn.DataPropertyName = "Quantity";
            dataGridViewCellStyle8.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            this.quantityDataGridViewTextBoxColumn.DefaultCellStyle = dataGridViewCellStyle8;
            this.quantityDataGridViewTextBoxColumn.HeaderText = "Кол-во";
            this.quantityDataGridViewTextBoxColumn.Name = "quantityDataGridViewTextBoxColumn";
            this.quantityDataGridViewTextBoxColumn.ReadOnly = true;
            this.quantityDataGridViewTextBoxColumn.Width = 50;
            // 
            // valueDataGridViewTextBoxColumn
            // 
            this.valueDataGridViewTextBoxColumn.DataPropertyName = "Value";
            dataGridViewCellStyle9.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            this.valueDataGridViewTextBoxColumn.DefaultCellStyle = dataGridViewCellStyle9;
            this.valueDataGridViewTextBoxColumn.HeaderText = "Объем";
            this.valueDataGridViewTextBoxColumn.Name = "valueDataGridViewTextBoxColumn";
            this.valueDataGridViewTextBoxColumn.ReadOnly = true;
            this.valueDataGridViewTextBoxColumn.Width = 60;
            // 
            // clientCodeDataGridViewTextBoxColumn
            // 
            this.clientCodeDataGridViewTextBoxColumn.DataPropertyName = "ClientCode";
            this.clientCodeDataGridViewTextBoxColumn.HeaderText = "Клиент";
            this.clientCodeDataGridViewTextBoxColumn.Name = "clientCodeDataGridViewTextBoxColumn";
            this.clientCodeDataGridViewTextBoxColumn.ReadOnly = true;
            this.clientCodeDataGridViewTextBoxColumn.Visible = false;
            this.clientCodeDataGridViewTextBoxColumn.Width = 70;
            // 
            // accountDataGridViewTextBoxColumn
            // 
            this.accountDataGridViewTextBoxColumn.DataPropertyName = "Account";
            this.accountDataGridViewTextBoxColumn.HeaderText = "Счет";
            this.accountDataGridViewTextBoxColumn.Name = "accountDataGridViewTextBoxColumn";
            this.accountDataGridViewTextBoxColumn.ReadOnly = true;
            this.accountDataGridViewTextBoxColumn.Visible = false;
            this.accountDataGridViewTextBoxColumn.Width = 90;
            // 
            // classCodeDataGridViewTextBoxColumn
            // 
            this.classCodeDataGridViewTextBoxColumn.DataPropertyName = "ClassCode";
            this.classCodeDataGridViewTextBoxColumn.HeaderText = "Код класса";
            this.classCodeDataGridViewTextBoxColumn.Name = "classCodeDataGridViewTextBoxColumn";
            this.classCodeDataGridViewTextBoxColumn.ReadOnly = true;
            this.classCodeDataGridViewTextBoxColumn.Visible = false;
            this.classCodeDataGridViewTextBoxColumn.Width = 70;
            // 
            // secCodeDataGridViewTextBoxColumn
            // 
            this.secCodeDataGridViewTextBoxColumn.DataPropertyName = "SecCode";
            this.secCodeDataGridViewTextBoxColumn.HeaderText = "Код бумаги";
            this.secCodeDataGridViewTextBoxColumn.Name = "secCodeDataGridViewTextBoxColumn";
            this.secCodeDataGridViewTextBoxColumn.ReadOnly = true;
            this.secCodeDataGridViewTextBoxColumn.Visible = false;
            this.secCodeDataGridViewTextBoxColumn.Width = 70;
            // 
            // TSComission
            // 
            this.TSComission.DataPropertyName = "TSCommission";
            dataGridViewCellStyle10.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle10.Format = "F2";
            this.TSComission.DefaultCellStyle = dataGridViewCellStyle10;
            this.TSComission.HeaderText = "Комиссия ТС";
            this.TSComission.Name = "TSComission";
            this.TSComission.ReadOnly = true;
            this.TSComission.Visible = false;
            this.TSComission.Width = 80;
            // 
            // ClearingCommission
            // 
            this.ClearingCommission.DataPropertyName = "ClearingCommission";
            dataGridViewCellStyle11.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle11.Format = "F2";
            this.ClearingCommission.DefaultCellStyle = dataGridViewCellStyle11;
            this.ClearingCommission.HeaderText = "Клиринговая комиссия";
            this.ClearingCommission.Name = "ClearingCommission";
            this.ClearingCommission.ReadOnly = true;
            this.ClearingCommission.Visible = false;
            this.ClearingCommission.Width = 80;
            // 
            // ExchangeCommission
            // 
            this.ExchangeCommission.DataPropertyName = "ExchangeCommission";
            dataGridViewCellStyle12.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle12.Format = "F2";
            this.ExchangeCommission.DefaultCellStyle = dataGridViewCellStyle12;
            this.ExchangeCommission.HeaderText = "ФБ комиссия";
            this.ExchangeCommission.Name = "ExchangeCommission";
            this.ExchangeCommission.ReadOnly = true;
            this.ExchangeCommission.Visible = false;
            this.ExchangeCommission.Width = 80;
            // 
            // TechCenterCommission
            // 
            this.TechCenterCommission.DataPropertyName = "TechCenterCommission";
            dataGridViewCellStyle13.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle13.Format = "F2";
            this.TechCenterCommission.DefaultCellStyle = dataGridViewCellStyle13;
            this.TechCenterCommission.HeaderText = "ТЦ комиссия";
            this.TechCenterCommission.Name = "TechCenterCommission";
            this.TechCenterCommission.ReadOnly = true;
            this.TechCenterCommission.Visible = false;
            this.TechCenterCommission.Width = 80;
            // 
            // BrokerCommission
            // 
            this.BrokerCommission.DataPropertyName = "BrokerCommission";
            dataGridViewCellStyle14.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle14.Format = "F2";
            this.BrokerCommission.DefaultCellStyle = dataGridViewCellStyle14;
            this.BrokerCommission.HeaderText = "Комиссия брокера";
            this.BrokerCommission.Name = "BrokerCommission";
            this.BrokerCommission.ReadOnly = true;
            this.BrokerCommission.Width = 80;
            // 
            // TradesForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(544, 162);
            this.Controls.Add(this.DealsDGV);
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "TradesForm";
            this.Padding = new System.Windows.Forms.Padding(2);
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Text = "Таблица сделок";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.DealsForm_FormClosing);
            this.Load += new System.EventHandler(this.DealsForm_Load);
            ((System.ComponentModel.ISupportInitialize)(this.DealsDGV)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.iTradeBindingSource)).EndInit();
            this.DGVContextMenuStrip.ResumeLayout(false);
            this.ResumeLayout(false);

		}
	}
}
