namespace IxriLia.Dialogs
{
    partial class StopOrdersForm
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            DGVColumnSelector.Dispose();
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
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
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle15 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle16 = new System.Windows.Forms.DataGridViewCellStyle();
            this.StopOrdersDGV = new System.Windows.Forms.DataGridView();
            this.orderDateTimeDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.tIMEDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.transIdDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.orderNumDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.stopOrderTypeDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.secCodeDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.classCodeDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.clientCodeDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.accountDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.operationDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.stateDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.MinMaxCalculation = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.quantityDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.balanceDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.priceDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.StopPriceDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.TakePriceDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.linkedOrderDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.coOrderNumDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.coOrderPriceDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.offsetDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.spreadDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.expiryDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.iStopOrderBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.SaveFileDialog = new System.Windows.Forms.SaveFileDialog();
            this.DGVContextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.FilterStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.FilterMenuShowActive = new System.Windows.Forms.ToolStripMenuItem();
            this.FilterMenuShowExecuted = new System.Windows.Forms.ToolStripMenuItem();
            this.FilterMenuShowCanceled = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.KillOrderMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.ExportStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.ClipboardStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.ModifyStopMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            ((System.ComponentModel.ISupportInitialize)(this.StopOrdersDGV)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.iStopOrderBindingSource)).BeginInit();
            this.DGVContextMenuStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // StopOrdersDGV
            // 
            this.StopOrdersDGV.AllowUserToAddRows = false;
            this.StopOrdersDGV.AllowUserToDeleteRows = false;
            this.StopOrdersDGV.AllowUserToOrderColumns = true;
            this.StopOrdersDGV.AllowUserToResizeRows = false;
            dataGridViewCellStyle1.BackColor = System.Drawing.Color.WhiteSmoke;
            this.StopOrdersDGV.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle1;
            this.StopOrdersDGV.AutoGenerateColumns = false;
            this.StopOrdersDGV.BackgroundColor = System.Drawing.SystemColors.Window;
            this.StopOrdersDGV.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.StopOrdersDGV.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.None;
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.StopOrdersDGV.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle2;
            this.StopOrdersDGV.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.StopOrdersDGV.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.orderDateTimeDataGridViewTextBoxColumn,
            this.tIMEDataGridViewTextBoxColumn,
            this.transIdDataGridViewTextBoxColumn,
            this.orderNumDataGridViewTextBoxColumn,
            this.stopOrderTypeDataGridViewTextBoxColumn,
            this.secCodeDataGridViewTextBoxColumn,
            this.classCodeDataGridViewTextBoxColumn,
            this.clientCodeDataGridViewTextBoxColumn,
            this.accountDataGridViewTextBoxColumn,
            this.operationDataGridViewTextBoxColumn,
            this.stateDataGridViewTextBoxColumn,
            this.MinMaxCalculation,
            this.quantityDataGridViewTextBoxColumn,
            this.balanceDataGridViewTextBoxColumn,
            this.priceDataGridViewTextBoxColumn,
            this.StopPriceDataGridViewTextBoxColumn,
            this.TakePriceDataGridViewTextBoxColumn,
            this.linkedOrderDataGridViewTextBoxColumn,
            this.coOrderNumDataGridViewTextBoxColumn,
            this.coOrderPriceDataGridViewTextBoxColumn,
            this.offsetDataGridViewTextBoxColumn,
            this.spreadDataGridViewTextBoxColumn,
            this.expiryDataGridViewTextBoxColumn});
            this.StopOrdersDGV.DataSource = this.iStopOrderBindingSource;
            this.StopOrdersDGV.Dock = System.Windows.Forms.DockStyle.Fill;
            this.StopOrdersDGV.GridColor = System.Drawing.Color.LightGray;
            this.StopOrdersDGV.Location = new System.Drawing.Point(2, 2);
            this.StopOrdersDGV.Margin = new System.Windows.Forms.Padding(0);
            this.StopOrdersDGV.MultiSelect = false;
            this.StopOrdersDGV.Name = "StopOrdersDGV";
            this.StopOrdersDGV.ReadOnly = true;
            this.StopOrdersDGV.RowHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
            this.StopOrdersDGV.RowHeadersVisible = false;
            this.StopOrdersDGV.RowTemplate.Height = 18;
            this.StopOrdersDGV.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.StopOrdersDGV.ShowEditingIcon = false;
            this.StopOrdersDGV.Size = new System.Drawing.Size(540, 158);
            this.StopOrdersDGV.TabIndex = 2;
            this.StopOrdersDGV.CellFormatting += new System.Windows.Forms.DataGridViewCellFormattingEventHandler(this.StopOrdersDGV_CellFormatting);
            this.StopOrdersDGV.MouseDown += new System.Windows.Forms.MouseEventHandler(this.StopOrdersDGV_MouseDown);
            // 
            // orderDateTimeDataGridViewTextBoxColumn
            // 
            this.orderDateTimeDataGridViewTextBoxColumn.DataPropertyName = "OrderDateTime";
            dataGridViewCellStyle3.Format = "d";
            this.orderDateTimeDataGridViewTextBoxColumn.DefaultCellStyle = dataGridViewCellStyle3;
            this.orderDateTimeDataGridViewTextBoxColumn.HeaderText = "Дата";
            this.orderDateTimeDataGridViewTextBoxColumn.Name = "orderDateTimeDataGridViewTextBoxColumn";
            this.orderDateTimeDataGridViewTextBoxColumn.ReadOnly = true;
            this.orderDateTimeDataGridViewTextBoxColumn.Width = 70;
            // 
            // tIMEDataGridViewTextBoxColumn
            // 
            this.tIMEDataGridViewTextBoxColumn.DataPropertyName = "OrderDateTime";
            dataGridViewCellStyle4.Format = "T";
            this.tIMEDataGridViewTextBoxColumn.DefaultCellStyle = dataGridViewCellStyle4;
            this.tIMEDataGridViewTextBoxColumn.HeaderText = "Время";
            this.tIMEDataGridViewTextBoxColumn.Name = "tIMEDataGridViewTextBoxColumn";
            this.tIMEDataGridViewTextBoxColumn.ReadOnly = true;
            this.tIMEDataGridViewTextBoxColumn.Width = 60;
            // 
            // transIdDataGridViewTextBoxColumn
            // 
            this.transIdDataGridViewTextBoxColumn.DataPropertyName = "TransId";
            dataGridViewCellStyle5.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            this.transIdDataGridViewTextBoxColumn.DefaultCellStyle = dataGridViewCellStyle5;
            this.transIdDataGridViewTextBoxColumn.HeaderText = "ID транзакции";
            this.transIdDataGridViewTextBoxColumn.Name = "transIdDataGridViewTextBoxColumn";
            this.transIdDataGridViewTextBoxColumn.ReadOnly = true;
            this.transIdDataGridViewTextBoxColumn.Visible = false;
            this.transIdDataGridViewTextBoxColumn.Width = 70;
            // 
            // orderNumDataGridViewTextBoxColumn
            // 
            this.orderNumDataGridViewTextBoxColumn.DataPropertyName = "OrderNum";
            dataGridViewCellStyle6.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            this.orderNumDataGridViewTextBoxColumn.DefaultCellStyle = dataGridViewCellStyle6;
            this.orderNumDataGridViewTextBoxColumn.HeaderText = "Номер";
            this.orderNumDataGridViewTextBoxColumn.Name = "orderNumDataGridViewTextBoxColumn";
            this.orderNumDataGridViewTextBoxColumn.ReadOnly = true;
            this.orderNumDataGridViewTextBoxColumn.Width = 80;
            // 
            // stopOrderTypeDataGridViewTextBoxColumn
            // 
            this.stopOrderTypeDataGridViewTextBoxColumn.DataPropertyName = "StopOrderType";
            this.stopOrderTypeDataGridViewTextBoxColumn.HeaderText = "Тип стоп-заявки";
            this.stopOrderTypeDataGridViewTextBoxColumn.Name = "stopOrderTypeDataGridViewTextBoxColumn";
            this.stopOrderTypeDataGridViewTextBoxColumn.ReadOnly = true;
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
            // classCodeDataGridViewTextBoxColumn
            // 
            this.classCodeDataGridViewTextBoxColumn.DataPropertyName = "ClassCode";
            this.classCodeDataGridViewTextBoxColumn.HeaderText = "Код класса";
            this.classCodeDataGridViewTextBoxColumn.Name = "classCodeDataGridViewTextBoxColumn";
            this.classCodeDataGridViewTextBoxColumn.ReadOnly = true;
            this.classCodeDataGridViewTextBoxColumn.Visible = false;
            this.classCodeDataGridViewTextBoxColumn.Width = 70;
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
            // operationDataGridViewTextBoxColumn
            // 
            this.operationDataGridViewTextBoxColumn.DataPropertyName = "Operation";
            this.operationDataGridViewTextBoxColumn.HeaderText = "Операция";
            this.operationDataGridViewTextBoxColumn.Name = "operationDataGridViewTextBoxColumn";
            this.operationDataGridViewTextBoxColumn.ReadOnly = true;
            this.operationDataGridViewTextBoxColumn.Width = 65;
            // 
            // stateDataGridViewTextBoxColumn
            // 
            this.stateDataGridViewTextBoxColumn.DataPropertyName = "State";
            this.stateDataGridViewTextBoxColumn.HeaderText = "Состояние";
            this.stateDataGridViewTextBoxColumn.Name = "stateDataGridViewTextBoxColumn";
            this.stateDataGridViewTextBoxColumn.ReadOnly = true;
            this.stateDataGridViewTextBoxColumn.Width = 70;
            // 
            // MinMaxCalculation
            // 
            this.MinMaxCalculation.DataPropertyName = "MinMaxCalculation";
            this.MinMaxCalculation.HeaderText = "Результат";
            this.MinMaxCalculation.Name = "MinMaxCalculation";
            this.MinMaxCalculation.ReadOnly = true;
            this.MinMaxCalculation.Width = 70;
            // 
            // quantityDataGridViewTextBoxColumn
            // 
            this.quantityDataGridViewTextBoxColumn.DataPropertyName = "Quantity";
            dataGridViewCellStyle7.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            this.quantityDataGridViewTextBoxColumn.DefaultCellStyle = dataGridViewCellStyle7;
            this.quantityDataGridViewTextBoxColumn.HeaderText = "Кол-во";
            this.quantityDataGridViewTextBoxColumn.Name = "quantityDataGridViewTextBoxColumn";
            this.quantityDataGridViewTextBoxColumn.ReadOnly = true;
            this.quantityDataGridViewTextBoxColumn.Width = 50;
            // 
            // balanceDataGridViewTextBoxColumn
            // 
            this.balanceDataGridViewTextBoxColumn.DataPropertyName = "Balance";
            dataGridViewCellStyle8.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            this.balanceDataGridViewTextBoxColumn.DefaultCellStyle = dataGridViewCellStyle8;
            this.balanceDataGridViewTextBoxColumn.HeaderText = "Акт. кол-во";
            this.balanceDataGridViewTextBoxColumn.Name = "balanceDataGridViewTextBoxColumn";
            this.balanceDataGridViewTextBoxColumn.ReadOnly = true;
            this.balanceDataGridViewTextBoxColumn.Visible = false;
            this.balanceDataGridViewTextBoxColumn.Width = 50;
            // 
            // priceDataGridViewTextBoxColumn
            // 
            this.priceDataGridViewTextBoxColumn.DataPropertyName = "Price";
            dataGridViewCellStyle9.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            this.priceDataGridViewTextBoxColumn.DefaultCellStyle = dataGridViewCellStyle9;
            this.priceDataGridViewTextBoxColumn.HeaderText = "Цена";
            this.priceDataGridViewTextBoxColumn.Name = "priceDataGridViewTextBoxColumn";
            this.priceDataGridViewTextBoxColumn.ReadOnly = true;
            this.priceDataGridViewTextBoxColumn.Width = 70;
            // 
            // StopPriceDataGridViewTextBoxColumn
            // 
            this.StopPriceDataGridViewTextBoxColumn.DataPropertyName = "StopPrice";
            dataGridViewCellStyle10.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            this.StopPriceDataGridViewTextBoxColumn.DefaultCellStyle = dataGridViewCellStyle10;
            this.StopPriceDataGridViewTextBoxColumn.HeaderText = "Стоп-лимит цена ";
            this.StopPriceDataGridViewTextBoxColumn.Name = "StopPriceDataGridViewTextBoxColumn";
            this.StopPriceDataGridViewTextBoxColumn.ReadOnly = true;
            this.StopPriceDataGridViewTextBoxColumn.Width = 70;
            // 
            // TakePriceDataGridViewTextBoxColumn
            // 
            this.TakePriceDataGridViewTextBoxColumn.DataPropertyName = "TakePrice";
            dataGridViewCellStyle11.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            this.TakePriceDataGridViewTextBoxColumn.DefaultCellStyle = dataGridViewCellStyle11;
            this.TakePriceDataGridViewTextBoxColumn.HeaderText = "Тэйк-цена ";
            this.TakePriceDataGridViewTextBoxColumn.Name = "TakePriceDataGridViewTextBoxColumn";
            this.TakePriceDataGridViewTextBoxColumn.ReadOnly = true;
            this.TakePriceDataGridViewTextBoxColumn.Width = 70;
            // 
            // linkedOrderDataGridViewTextBoxColumn
            // 
            this.linkedOrderDataGridViewTextBoxColumn.DataPropertyName = "LinkedOrder";
            dataGridViewCellStyle12.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            this.linkedOrderDataGridViewTextBoxColumn.DefaultCellStyle = dataGridViewCellStyle12;
            this.linkedOrderDataGridViewTextBoxColumn.HeaderText = "Номер заявки";
            this.linkedOrderDataGridViewTextBoxColumn.Name = "linkedOrderDataGridViewTextBoxColumn";
            this.linkedOrderDataGridViewTextBoxColumn.ReadOnly = true;
            this.linkedOrderDataGridViewTextBoxColumn.Visible = false;
            this.linkedOrderDataGridViewTextBoxColumn.Width = 80;
            // 
            // coOrderNumDataGridViewTextBoxColumn
            // 
            this.coOrderNumDataGridViewTextBoxColumn.DataPropertyName = "CoOrderNum";
            dataGridViewCellStyle13.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            this.coOrderNumDataGridViewTextBoxColumn.DefaultCellStyle = dataGridViewCellStyle13;
            this.coOrderNumDataGridViewTextBoxColumn.HeaderText = "Связ. заявка";
            this.coOrderNumDataGridViewTextBoxColumn.Name = "coOrderNumDataGridViewTextBoxColumn";
            this.coOrderNumDataGridViewTextBoxColumn.ReadOnly = true;
            this.coOrderNumDataGridViewTextBoxColumn.Visible = false;
            this.coOrderNumDataGridViewTextBoxColumn.Width = 80;
            // 
            // coOrderPriceDataGridViewTextBoxColumn
            // 
            this.coOrderPriceDataGridViewTextBoxColumn.DataPropertyName = "CoOrderPrice";
            dataGridViewCellStyle14.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            this.coOrderPriceDataGridViewTextBoxColumn.DefaultCellStyle = dataGridViewCellStyle14;
            this.coOrderPriceDataGridViewTextBoxColumn.HeaderText = "Цена связ. заявки";
            this.coOrderPriceDataGridViewTextBoxColumn.Name = "coOrderPriceDataGridViewTextBoxColumn";
            this.coOrderPriceDataGridViewTextBoxColumn.ReadOnly = true;
            this.coOrderPriceDataGridViewTextBoxColumn.Visible = false;
            this.coOrderPriceDataGridViewTextBoxColumn.Width = 70;
            // 
            // offsetDataGridViewTextBoxColumn
            // 
            this.offsetDataGridViewTextBoxColumn.DataPropertyName = "Offset";
            dataGridViewCellStyle15.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            this.offsetDataGridViewTextBoxColumn.DefaultCellStyle = dataGridViewCellStyle15;
            this.offsetDataGridViewTextBoxColumn.HeaderText = "Отступ от min/max";
            this.offsetDataGridViewTextBoxColumn.Name = "offsetDataGridViewTextBoxColumn";
            this.offsetDataGridViewTextBoxColumn.ReadOnly = true;
            this.offsetDataGridViewTextBoxColumn.Width = 60;
            // 
            // spreadDataGridViewTextBoxColumn
            // 
            this.spreadDataGridViewTextBoxColumn.DataPropertyName = "Spread";
            dataGridViewCellStyle16.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            this.spreadDataGridViewTextBoxColumn.DefaultCellStyle = dataGridViewCellStyle16;
            this.spreadDataGridViewTextBoxColumn.HeaderText = "Защитный спред";
            this.spreadDataGridViewTextBoxColumn.Name = "spreadDataGridViewTextBoxColumn";
            this.spreadDataGridViewTextBoxColumn.ReadOnly = true;
            this.spreadDataGridViewTextBoxColumn.Width = 60;
            // 
            // expiryDataGridViewTextBoxColumn
            // 
            this.expiryDataGridViewTextBoxColumn.DataPropertyName = "Expiry";
            this.expiryDataGridViewTextBoxColumn.HeaderText = "Истекает";
            this.expiryDataGridViewTextBoxColumn.Name = "expiryDataGridViewTextBoxColumn";
            this.expiryDataGridViewTextBoxColumn.ReadOnly = true;
            this.expiryDataGridViewTextBoxColumn.Visible = false;
            this.expiryDataGridViewTextBoxColumn.Width = 70;
            // 
            // iStopOrderBindingSource
            // 
            this.iStopOrderBindingSource.DataSource = typeof(StrategyInterface.IStopOrder);
            // 
            // SaveFileDialog
            // 
            this.SaveFileDialog.DefaultExt = "csv";
            this.SaveFileDialog.Filter = "CSV|*.csv";
            this.SaveFileDialog.Title = "Экпорт таблицы";
            // 
            // DGVContextMenuStrip
            // 
            this.DGVContextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.FilterStripMenuItem,
            this.toolStripSeparator1,
            this.ModifyStopMenuItem,
            this.KillOrderMenu,
            this.toolStripSeparator2,
            this.ExportStripMenuItem,
            this.ClipboardStripMenuItem});
            this.DGVContextMenuStrip.Name = "DGVContextMenuStrip";
            this.DGVContextMenuStrip.Size = new System.Drawing.Size(232, 148);
            // 
            // FilterStripMenuItem
            // 
            this.FilterStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.FilterMenuShowActive,
            this.FilterMenuShowExecuted,
            this.FilterMenuShowCanceled});
            this.FilterStripMenuItem.Image = global::IxriLia.Properties.Resources.funnel_pencil;
            this.FilterStripMenuItem.Name = "FilterStripMenuItem";
            this.FilterStripMenuItem.Size = new System.Drawing.Size(231, 22);
            this.FilterStripMenuItem.Text = "Отображать";
            this.FilterStripMenuItem.DropDownOpening += new System.EventHandler(this.FilterStripMenuItem_DropDownOpening);
            // 
            // FilterMenuShowActive
            // 
            this.FilterMenuShowActive.Checked = true;
            this.FilterMenuShowActive.CheckState = System.Windows.Forms.CheckState.Checked;
            this.FilterMenuShowActive.Name = "FilterMenuShowActive";
            this.FilterMenuShowActive.Size = new System.Drawing.Size(152, 22);
            this.FilterMenuShowActive.Text = "Активные";
            this.FilterMenuShowActive.Click += new System.EventHandler(this.FilterMenuShowActive_Click);
            // 
            // FilterMenuShowExecuted
            // 
            this.FilterMenuShowExecuted.Checked = true;
            this.FilterMenuShowExecuted.CheckState = System.Windows.Forms.CheckState.Checked;
            this.FilterMenuShowExecuted.Name = "FilterMenuShowExecuted";
            this.FilterMenuShowExecuted.Size = new System.Drawing.Size(152, 22);
            this.FilterMenuShowExecuted.Text = "Исполненные";
            this.FilterMenuShowExecuted.Click += new System.EventHandler(this.FilterMenuShowExecuted_Click);
            // 
            // FilterMenuShowCanceled
            // 
            this.FilterMenuShowCanceled.Checked = true;
            this.FilterMenuShowCanceled.CheckState = System.Windows.Forms.CheckState.Checked;
            this.FilterMenuShowCanceled.Name = "FilterMenuShowCanceled";
            this.FilterMenuShowCanceled.Size = new System.Drawing.Size(152, 22);
            this.FilterMenuShowCanceled.Text = "Снятые";
            this.FilterMenuShowCanceled.Click += new System.EventHandler(this.FilterMenuShowCanceled_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(228, 6);
            // 
            // KillOrderMenu
            // 
            this.KillOrderMenu.Enabled = false;
            this.KillOrderMenu.Image = global::IxriLia.Properties.Resources.close_all_red_16;
            this.KillOrderMenu.Name = "KillOrderMenu";
            this.KillOrderMenu.Size = new System.Drawing.Size(231, 22);
            this.KillOrderMenu.Text = "Снять заявку";
            this.KillOrderMenu.Click += new System.EventHandler(this.KillOrderMenu_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(228, 6);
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
            // ModifyStopMenuItem
            // 
            this.ModifyStopMenuItem.Enabled = false;
            this.ModifyStopMenuItem.Image = global::IxriLia.Properties.Resources.edit_stop_order_16;
            this.ModifyStopMenuItem.Name = "ModifyStopMenuItem";
            this.ModifyStopMenuItem.Size = new System.Drawing.Size(231, 22);
            this.ModifyStopMenuItem.Text = "Заменить стоп-заявку";
            this.ModifyStopMenuItem.Click += new System.EventHandler(this.ModifyStopMenuItem_Click);
            // 
            // StopOrdersForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(544, 162);
            this.Controls.Add(this.StopOrdersDGV);
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "StopOrdersForm";
            this.Padding = new System.Windows.Forms.Padding(2);
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Text = "Таблица стоп-заявок";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.StopOrdersForm_FormClosing);
            this.Load += new System.EventHandler(this.StopOrdersForm_Load);
            ((System.ComponentModel.ISupportInitialize)(this.StopOrdersDGV)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.iStopOrderBindingSource)).EndInit();
            this.DGVContextMenuStrip.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.DataGridView StopOrdersDGV;
        private System.Windows.Forms.SaveFileDialog SaveFileDialog;
        private System.Windows.Forms.ContextMenuStrip DGVContextMenuStrip;
        private System.Windows.Forms.ToolStripMenuItem FilterStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem FilterMenuShowActive;
        private System.Windows.Forms.ToolStripMenuItem FilterMenuShowExecuted;
        private System.Windows.Forms.ToolStripMenuItem FilterMenuShowCanceled;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripMenuItem KillOrderMenu;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripMenuItem ExportStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem ClipboardStripMenuItem;
        private System.Windows.Forms.BindingSource iStopOrderBindingSource;
        private System.Windows.Forms.DataGridViewTextBoxColumn orderDateTimeDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn tIMEDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn transIdDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn orderNumDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn stopOrderTypeDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn secCodeDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn classCodeDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn clientCodeDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn accountDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn operationDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn stateDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn MinMaxCalculation;
        private System.Windows.Forms.DataGridViewTextBoxColumn quantityDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn balanceDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn priceDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn StopPriceDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn TakePriceDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn linkedOrderDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn coOrderNumDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn coOrderPriceDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn offsetDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn spreadDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn expiryDataGridViewTextBoxColumn;
        private System.Windows.Forms.ToolStripMenuItem ModifyStopMenuItem;
    }
}
