namespace IxriLia.Dialogs
{
    partial class OrdersForm
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.OrdersDGV = new System.Windows.Forms.DataGridView();
            this.datetimeDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.orderNumDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.transIDDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.secCodeDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.classCodeDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.clientCodeDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.accountDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.operationDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.stateDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.priceDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.quantityDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.balanceDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.iOrderBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.DGVContextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.KillOrderMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.ExportStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.ClipboardStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.SaveFileDialog = new System.Windows.Forms.SaveFileDialog();
            ((System.ComponentModel.ISupportInitialize)(this.OrdersDGV)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.iOrderBindingSource)).BeginInit();
            this.DGVContextMenuStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // OrdersDGV
            // 
            this.OrdersDGV.AllowUserToAddRows = false;
            this.OrdersDGV.AllowUserToDeleteRows = false;
            this.OrdersDGV.AllowUserToOrderColumns = true;
            this.OrdersDGV.AllowUserToResizeRows = false;
            this.OrdersDGV.AutoGenerateColumns = false;
            this.OrdersDGV.BackgroundColor = System.Drawing.SystemColors.Window;
            this.OrdersDGV.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.OrdersDGV.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.datetimeDataGridViewTextBoxColumn,
            this.orderNumDataGridViewTextBoxColumn,
            this.transIDDataGridViewTextBoxColumn,
            this.secCodeDataGridViewTextBoxColumn,
            this.classCodeDataGridViewTextBoxColumn,
            this.clientCodeDataGridViewTextBoxColumn,
            this.accountDataGridViewTextBoxColumn,
            this.operationDataGridViewTextBoxColumn,
            this.stateDataGridViewTextBoxColumn,
            this.priceDataGridViewTextBoxColumn,
            this.quantityDataGridViewTextBoxColumn,
            this.balanceDataGridViewTextBoxColumn});
            this.OrdersDGV.DataSource = this.iOrderBindingSource;
            this.OrdersDGV.Dock = System.Windows.Forms.DockStyle.Fill;
            this.OrdersDGV.GridColor = System.Drawing.Color.LightGray;
            this.OrdersDGV.Location = new System.Drawing.Point(2, 2);
            this.OrdersDGV.MultiSelect = false;
            this.OrdersDGV.Name = "OrdersDGV";
            this.OrdersDGV.ReadOnly = true;
            this.OrdersDGV.RowHeadersVisible = false;
            this.OrdersDGV.RowTemplate.Height = 18;
            this.OrdersDGV.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.OrdersDGV.Size = new System.Drawing.Size(780, 257);
            this.OrdersDGV.TabIndex = 0;
            this.OrdersDGV.MouseDown += new System.Windows.Forms.MouseEventHandler(this.OrdersDGV_MouseDown);
            // 
            // datetimeDataGridViewTextBoxColumn
            // 
            this.datetimeDataGridViewTextBoxColumn.DataPropertyName = "Datetime";
            this.datetimeDataGridViewTextBoxColumn.HeaderText = "Время";
            this.datetimeDataGridViewTextBoxColumn.Name = "datetimeDataGridViewTextBoxColumn";
            this.datetimeDataGridViewTextBoxColumn.ReadOnly = true;
            // 
            // orderNumDataGridViewTextBoxColumn
            // 
            this.orderNumDataGridViewTextBoxColumn.DataPropertyName = "OrderNum";
            this.orderNumDataGridViewTextBoxColumn.HeaderText = "Номер";
            this.orderNumDataGridViewTextBoxColumn.Name = "orderNumDataGridViewTextBoxColumn";
            this.orderNumDataGridViewTextBoxColumn.ReadOnly = true;
            // 
            // transIDDataGridViewTextBoxColumn
            // 
            this.transIDDataGridViewTextBoxColumn.DataPropertyName = "TransID";
            this.transIDDataGridViewTextBoxColumn.HeaderText = "ID транзакции";
            this.transIDDataGridViewTextBoxColumn.Name = "transIDDataGridViewTextBoxColumn";
            this.transIDDataGridViewTextBoxColumn.ReadOnly = true;
            // 
            // secCodeDataGridViewTextBoxColumn
            // 
            this.secCodeDataGridViewTextBoxColumn.DataPropertyName = "SecCode";
            this.secCodeDataGridViewTextBoxColumn.HeaderText = "Код";
            this.secCodeDataGridViewTextBoxColumn.Name = "secCodeDataGridViewTextBoxColumn";
            this.secCodeDataGridViewTextBoxColumn.ReadOnly = true;
            // 
            // classCodeDataGridViewTextBoxColumn
            // 
            this.classCodeDataGridViewTextBoxColumn.DataPropertyName = "ClassCode";
            this.classCodeDataGridViewTextBoxColumn.HeaderText = "Класс";
            this.classCodeDataGridViewTextBoxColumn.Name = "classCodeDataGridViewTextBoxColumn";
            this.classCodeDataGridViewTextBoxColumn.ReadOnly = true;
            // 
            // clientCodeDataGridViewTextBoxColumn
            // 
            this.clientCodeDataGridViewTextBoxColumn.DataPropertyName = "ClientCode";
            this.clientCodeDataGridViewTextBoxColumn.HeaderText = "Клиент";
            this.clientCodeDataGridViewTextBoxColumn.Name = "clientCodeDataGridViewTextBoxColumn";
            this.clientCodeDataGridViewTextBoxColumn.ReadOnly = true;
            // 
            // accountDataGridViewTextBoxColumn
            // 
            this.accountDataGridViewTextBoxColumn.DataPropertyName = "Account";
            this.accountDataGridViewTextBoxColumn.HeaderText = "Счет";
            this.accountDataGridViewTextBoxColumn.Name = "accountDataGridViewTextBoxColumn";
            this.accountDataGridViewTextBoxColumn.ReadOnly = true;
            // 
            // operationDataGridViewTextBoxColumn
            // 
            this.operationDataGridViewTextBoxColumn.DataPropertyName = "Operation";
            this.operationDataGridViewTextBoxColumn.HeaderText = "Операция";
            this.operationDataGridViewTextBoxColumn.Name = "operationDataGridViewTextBoxColumn";
            this.operationDataGridViewTextBoxColumn.ReadOnly = true;
            // 
            // stateDataGridViewTextBoxColumn
            // 
            this.stateDataGridViewTextBoxColumn.DataPropertyName = "State";
            this.stateDataGridViewTextBoxColumn.HeaderText = "Состояние";
            this.stateDataGridViewTextBoxColumn.Name = "stateDataGridViewTextBoxColumn";
            this.stateDataGridViewTextBoxColumn.ReadOnly = true;
            // 
            // priceDataGridViewTextBoxColumn
            // 
            this.priceDataGridViewTextBoxColumn.DataPropertyName = "Price";
            this.priceDataGridViewTextBoxColumn.HeaderText = "Цена";
            this.priceDataGridViewTextBoxColumn.Name = "priceDataGridViewTextBoxColumn";
            this.priceDataGridViewTextBoxColumn.ReadOnly = true;
            // 
            // quantityDataGridViewTextBoxColumn
            // 
            this.quantityDataGridViewTextBoxColumn.DataPropertyName = "Quantity";
            this.quantityDataGridViewTextBoxColumn.HeaderText = "Кол-во";
            this.quantityDataGridViewTextBoxColumn.Name = "quantityDataGridViewTextBoxColumn";
            this.quantityDataGridViewTextBoxColumn.ReadOnly = true;
            // 
            // balanceDataGridViewTextBoxColumn
            // 
            this.balanceDataGridViewTextBoxColumn.DataPropertyName = "Balance";
            this.balanceDataGridViewTextBoxColumn.HeaderText = "Остаток";
            this.balanceDataGridViewTextBoxColumn.Name = "balanceDataGridViewTextBoxColumn";
            this.balanceDataGridViewTextBoxColumn.ReadOnly = true;
            // 
            // iOrderBindingSource
            // 
            this.iOrderBindingSource.DataSource = typeof(StrategyInterface.IOrder);
            // 
            // DGVContextMenuStrip
            // 
            this.DGVContextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.KillOrderMenu,
            this.toolStripSeparator1,
            this.ExportStripMenuItem,
            this.ClipboardStripMenuItem});
            this.DGVContextMenuStrip.Name = "DGVContextMenuStrip";
            this.DGVContextMenuStrip.Size = new System.Drawing.Size(232, 76);
            // 
            // KillOrderMenu
            // 
            this.KillOrderMenu.Image = global::IxriLia.Properties.Resources.kill_all_orders_16;
            this.KillOrderMenu.Name = "KillOrderMenu";
            this.KillOrderMenu.Size = new System.Drawing.Size(231, 22);
            this.KillOrderMenu.Text = "Снять заявку";
            this.KillOrderMenu.Click += new System.EventHandler(this.KillOrderMenu_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(228, 6);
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
            this.SaveFileDialog.Filter = "CSV (*.csv)|*.csv";
            // 
            // OrdersForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(784, 261);
            this.Controls.Add(this.OrdersDGV);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
            this.KeyPreview = true;
            this.Name = "OrdersForm";
            this.Padding = new System.Windows.Forms.Padding(2);
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Text = "Таблица заявок";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.OrdersForm_FormClosing);
            this.Load += new System.EventHandler(this.OrdersForm_Load);
            ((System.ComponentModel.ISupportInitialize)(this.OrdersDGV)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.iOrderBindingSource)).EndInit();
            this.DGVContextMenuStrip.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.DataGridView OrdersDGV;
        private System.Windows.Forms.DataGridViewTextBoxColumn datetimeDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn orderNumDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn transIDDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn secCodeDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn classCodeDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn clientCodeDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn accountDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn operationDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn stateDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn priceDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn quantityDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn balanceDataGridViewTextBoxColumn;
        private System.Windows.Forms.BindingSource iOrderBindingSource;
        private System.Windows.Forms.ContextMenuStrip DGVContextMenuStrip;
        private System.Windows.Forms.ToolStripMenuItem KillOrderMenu;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripMenuItem ExportStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem ClipboardStripMenuItem;
        private System.Windows.Forms.SaveFileDialog SaveFileDialog;
    }
}
