namespace IxriLia.Dialogs
{
	public partial class TradingLogForm : System.Windows.Forms.Form
	{
		private void InitializeComponentPart2()
        { 
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle11 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle12 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle13 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle14 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle15 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle16 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle17 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle18 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle19 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle20 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle21 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle22 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle23 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle24 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle25 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle26 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle27 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle28 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle29 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle30 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle31 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle32 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle33 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle34 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle35 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle36 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle37 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle38 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle39 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle40 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle41 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle42 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle43 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle44 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle45 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle46 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle5 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle6 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle7 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle8 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle9 = new System.Windows.Forms.DataGridViewCellStyle();

            // 
			// AccountsDataGridView
			// 
			dataGridViewCellStyle11.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
			dataGridViewCellStyle11.BackColor = System.Drawing.SystemColors.Window;
			dataGridViewCellStyle11.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			dataGridViewCellStyle11.ForeColor = System.Drawing.SystemColors.ControlText;
			dataGridViewCellStyle11.SelectionBackColor = System.Drawing.SystemColors.Window;
			dataGridViewCellStyle11.SelectionForeColor = System.Drawing.SystemColors.ControlText;
			dataGridViewCellStyle11.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
			this.AccountsDataGridView.DefaultCellStyle = dataGridViewCellStyle11;
			this.AccountsDataGridView.Dock = System.Windows.Forms.DockStyle.Fill;
			this.AccountsDataGridView.Location = new System.Drawing.Point(3, 40);
			this.AccountsDataGridView.MultiSelect = false;
			this.AccountsDataGridView.Name = "AccountsDataGridView";
			this.AccountsDataGridView.RowHeadersVisible = false;
			this.AccountsDataGridView.RowTemplate.Height = 17;
			this.AccountsDataGridView.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
			this.AccountsDataGridView.Size = new System.Drawing.Size(213, 77);
			this.AccountsDataGridView.TabIndex = 2;
			this.AccountsDataGridView.TabStop = false;
			this.AccountsDataGridView.MouseUp += new System.Windows.Forms.MouseEventHandler(this.AccountsDataGridView_MouseUp);
			// 
			// showDataGridViewCheckBoxColumn1
			// 
			this.showDataGridViewCheckBoxColumn1.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
			this.showDataGridViewCheckBoxColumn1.DataPropertyName = "Show";
			this.showDataGridViewCheckBoxColumn1.HeaderText = "Show";
			this.showDataGridViewCheckBoxColumn1.Name = "showDataGridViewCheckBoxColumn1";
			this.showDataGridViewCheckBoxColumn1.Width = 22;
			// 
			// accountDataGridViewTextBoxColumn
			// 
			this.accountDataGridViewTextBoxColumn.DataPropertyName = "Account";
			this.accountDataGridViewTextBoxColumn.HeaderText = "Account";
			this.accountDataGridViewTextBoxColumn.Name = "accountDataGridViewTextBoxColumn";
			this.accountDataGridViewTextBoxColumn.ReadOnly = true;
			// 
			// clientCodeDataGridViewTextBoxColumn
			// 
			this.clientCodeDataGridViewTextBoxColumn.DataPropertyName = "ClientCode";
			this.clientCodeDataGridViewTextBoxColumn.HeaderText = "ClientCode";
			this.clientCodeDataGridViewTextBoxColumn.Name = "clientCodeDataGridViewTextBoxColumn";
			this.clientCodeDataGridViewTextBoxColumn.ReadOnly = true;
			// 
			// AccountFilterBS
			// 
			this.AccountFilterBS.AllowNew = true;
			this.AccountFilterBS.DataSource = typeof(IxriLia.Dialogs.TradingLogForm.AccountFilterRow);
			// 
			// AllAccountsPanel
			// 
			this.AllAccountsPanel.Controls.Add(this.AllAccountsCheckBox);
			this.AllAccountsPanel.Dock = System.Windows.Forms.DockStyle.Top;
			this.AllAccountsPanel.Location = new System.Drawing.Point(3, 16);
			this.AllAccountsPanel.Name = "AllAccountsPanel";
			this.AllAccountsPanel.Size = new System.Drawing.Size(213, 24);
			this.AllAccountsPanel.TabIndex = 11;
			// 
			// AllAccountsCheckBox
			// 
			this.AllAccountsCheckBox.AutoSize = true;
			this.AllAccountsCheckBox.DataBindings.Add(new System.Windows.Forms.Binding("Checked", this.TradeFilterBS, "AllAccounts", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
			this.AllAccountsCheckBox.Location = new System.Drawing.Point(5, 4);
			this.AllAccountsCheckBox.Name = "AllAccountsCheckBox";
			this.AllAccountsCheckBox.Size = new System.Drawing.Size(45, 17);
			this.AllAccountsCheckBox.TabIndex = 1;
			this.AllAccountsCheckBox.Text = "Все";
			this.AllAccountsCheckBox.UseVisualStyleBackColor = true;
			// 
			// UpdateGroupBox
			// 
			this.UpdateGroupBox.Controls.Add(this.ImportProgressBar);
			this.UpdateGroupBox.Controls.Add(this.ImportButton);
			this.UpdateGroupBox.Controls.Add(this.ExportButton);
			this.UpdateGroupBox.Controls.Add(this.UpadateButton);
			this.UpdateGroupBox.Dock = System.Windows.Forms.DockStyle.Top;
			this.UpdateGroupBox.Location = new System.Drawing.Point(3, 167);
			this.UpdateGroupBox.Name = "UpdateGroupBox";
			this.UpdateGroupBox.Padding = new System.Windows.Forms.Padding(5, 3, 6, 4);
			this.UpdateGroupBox.Size = new System.Drawing.Size(219, 56);
			this.UpdateGroupBox.TabIndex = 3;
			this.UpdateGroupBox.TabStop = false;
			this.UpdateGroupBox.Text = "Данные";
			// 
			// ImportProgressBar
			// 
			this.ImportProgressBar.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.ImportProgressBar.Location = new System.Drawing.Point(5, 40);
			this.ImportProgressBar.Name = "ImportProgressBar";
			this.ImportProgressBar.Size = new System.Drawing.Size(208, 12);
			this.ImportProgressBar.TabIndex = 0;
			// 
			// ImportButton
			// 
			this.ImportButton.Location = new System.Drawing.Point(75, 15);
			this.ImportButton.Name = "ImportButton";
			this.ImportButton.Size = new System.Drawing.Size(67, 23);
			this.ImportButton.TabIndex = 2;
			this.ImportButton.Text = "Импорт";
			this.ImportButton.UseVisualStyleBackColor = true;
			this.ImportButton.Click += new System.EventHandler(this.ImportButton_Click);
			// 
			// ExportButton
			// 
			this.ExportButton.Location = new System.Drawing.Point(4, 15);
			this.ExportButton.Name = "ExportButton";
			this.ExportButton.Size = new System.Drawing.Size(67, 23);
			this.ExportButton.TabIndex = 1;
			this.ExportButton.Text = "Экспорт";
			this.ExportButton.UseVisualStyleBackColor = true;
			this.ExportButton.Click += new System.EventHandler(this.ExportButton_Click);
			// 
			// TradeModeGroupBox
			// 
			this.TradeModeGroupBox.Controls.Add(this.IsEmulatorRadioButton);
			this.TradeModeGroupBox.Controls.Add(this.IsRealRadioButton);
			this.TradeModeGroupBox.Dock = System.Windows.Forms.DockStyle.Top;
			this.TradeModeGroupBox.Location = new System.Drawing.Point(3, 123);
			this.TradeModeGroupBox.Name = "TradeModeGroupBox";
			this.TradeModeGroupBox.Size = new System.Drawing.Size(219, 44);
			this.TradeModeGroupBox.TabIndex = 2;
			this.TradeModeGroupBox.TabStop = false;
			this.TradeModeGroupBox.Text = "Режим";
			// 
			// IsEmulatorRadioButton
			// 
			this.IsEmulatorRadioButton.AutoSize = true;
			this.IsEmulatorRadioButton.Location = new System.Drawing.Point(126, 18);
			this.IsEmulatorRadioButton.Name = "IsEmulatorRadioButton";
			this.IsEmulatorRadioButton.Size = new System.Drawing.Size(76, 17);
			this.IsEmulatorRadioButton.TabIndex = 2;
			this.IsEmulatorRadioButton.TabStop = true;
			this.IsEmulatorRadioButton.Text = "Имитация";
			this.IsEmulatorRadioButton.UseVisualStyleBackColor = true;
			// 
			// IsRealRadioButton
			// 
			this.IsRealRadioButton.AutoSize = true;
			this.IsRealRadioButton.DataBindings.Add(new System.Windows.Forms.Binding("Checked", this.TradeFilterBS, "IsReal", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
			this.IsRealRadioButton.Location = new System.Drawing.Point(7, 19);
			this.IsRealRadioButton.Name = "IsRealRadioButton";
			this.IsRealRadioButton.Size = new System.Drawing.Size(107, 17);
			this.IsRealRadioButton.TabIndex = 1;
			this.IsRealRadioButton.TabStop = true;
			this.IsRealRadioButton.Text = "Реальные торги";
			this.IsRealRadioButton.UseVisualStyleBackColor = true;
			// 
			// TurnPanel
			// 
			this.TurnPanel.Controls.Add(this.TurnButton);
			this.TurnPanel.Dock = System.Windows.Forms.DockStyle.Left;
			this.TurnPanel.Location = new System.Drawing.Point(225, 0);
			this.TurnPanel.Name = "TurnPanel";
			this.TurnPanel.Padding = new System.Windows.Forms.Padding(0, 3, 0, 0);
			this.TurnPanel.Size = new System.Drawing.Size(20, 562);
			this.TurnPanel.TabIndex = 7;
			// 
			// TurnButton
			// 
			this.TurnButton.DataBindings.Add(new System.Windows.Forms.Binding("Image", this.TradeFilterBS, "TurnImage", true, System.Windows.Forms.DataSourceUpdateMode.Never));
			this.TurnButton.Dock = System.Windows.Forms.DockStyle.Top;
			this.TurnButton.Location = new System.Drawing.Point(0, 3);
			this.TurnButton.Name = "TurnButton";
			this.TurnButton.Size = new System.Drawing.Size(20, 23);
			this.TurnButton.TabIndex = 0;
			this.TurnButton.UseVisualStyleBackColor = true;
			this.TurnButton.Click += new System.EventHandler(this.TurnButton_Click);
			// 
			// DataPanel
			// 
			this.DataPanel.Controls.Add(this.TradingLogTabControl);
			this.DataPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.DataPanel.Location = new System.Drawing.Point(245, 0);
			this.DataPanel.Name = "DataPanel";
			this.DataPanel.Padding = new System.Windows.Forms.Padding(1, 2, 2, 2);
			this.DataPanel.Size = new System.Drawing.Size(759, 562);
			this.DataPanel.TabIndex = 8;
			// 
			// TradingLogTabControl
			// 
			this.TradingLogTabControl.Controls.Add(this.tabPage1);
			this.TradingLogTabControl.Controls.Add(this.tabPage5);
			this.TradingLogTabControl.Controls.Add(this.tabPage8);
			this.TradingLogTabControl.Controls.Add(this.tabPage2);
			this.TradingLogTabControl.Controls.Add(this.tabPage3);
			this.TradingLogTabControl.Controls.Add(this.tabPage4);
			this.TradingLogTabControl.Controls.Add(this.tabPage7);
			this.TradingLogTabControl.Controls.Add(this.tabPage6);
			this.TradingLogTabControl.Controls.Add(this.tabPage9);
			this.TradingLogTabControl.Dock = System.Windows.Forms.DockStyle.Fill;
			this.TradingLogTabControl.Location = new System.Drawing.Point(1, 2);
			this.TradingLogTabControl.Name = "TradingLogTabControl";
			this.TradingLogTabControl.SelectedIndex = 0;
			this.TradingLogTabControl.Size = new System.Drawing.Size(756, 558);
			this.TradingLogTabControl.TabIndex = 6;
			// 
			// tabPage1
			// 
			this.tabPage1.Controls.Add(this.panel1);
			this.tabPage1.Controls.Add(this.LoadingPanel);
			this.tabPage1.Controls.Add(this.flowLayoutPanel3);
			this.tabPage1.Location = new System.Drawing.Point(4, 22);
			this.tabPage1.Name = "tabPage1";
			this.tabPage1.Size = new System.Drawing.Size(748, 532);
			this.tabPage1.TabIndex = 0;
			this.tabPage1.Text = "Сделки";
			this.tabPage1.UseVisualStyleBackColor = true;
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this.TradesDGV);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panel1.Location = new System.Drawing.Point(0, 25);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(748, 507);
			this.panel1.TabIndex = 11;
			// 
			// TradesDGV
			// 
			this.TradesDGV.AllowUserToAddRows = false;
			this.TradesDGV.AllowUserToDeleteRows = false;
			this.TradesDGV.AllowUserToOrderColumns = true;
			this.TradesDGV.AllowUserToResizeRows = false;
			dataGridViewCellStyle12.BackColor = System.Drawing.Color.WhiteSmoke;
			this.TradesDGV.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle12;
			this.TradesDGV.AutoGenerateColumns = false;
			this.TradesDGV.BackgroundColor = System.Drawing.SystemColors.Window;
			this.TradesDGV.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.TradesDGV.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.None;
			dataGridViewCellStyle13.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
			dataGridViewCellStyle13.BackColor = System.Drawing.SystemColors.Control;
			dataGridViewCellStyle13.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			dataGridViewCellStyle13.ForeColor = System.Drawing.SystemColors.WindowText;
			dataGridViewCellStyle13.SelectionBackColor = System.Drawing.SystemColors.Highlight;
			dataGridViewCellStyle13.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
			dataGridViewCellStyle13.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
			this.TradesDGV.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle13;
			this.TradesDGV.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			this.TradesDGV.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.aCCOUNTDataGridViewTextBoxColumn2,
            this.cLIENTCODEDataGridViewTextBoxColumn2,
            this.cLASSCODEDataGridViewTextBoxColumn1,
            this.sECCODEDataGridViewTextBoxColumn2,
            this.dATETIMEDataGridViewTextBoxColumn,
            this.operationDataGridViewTextBoxColumn1,
            this.nUMBERDataGridViewTextBoxColumn,
            this.oRDERNUMBERDataGridViewTextBoxColumn,
            this.pRICEDataGridViewTextBoxColumn,
            this.qUANTITYDataGridViewTextBoxColumn1,
            this.vOLUMEDataGridViewTextBoxColumn,
            this.eXCHANGECOMMISSIONDataGridViewTextBoxColumn,
            this.ClearingCommission,
            this.tRADINGSYSTEMCOMMISSIONDataGridViewTextBoxColumn,
            this.BrokerCommission,
            this.tSCOMMISSIONDataGridViewTextBoxColumn,
            this.Trade_Operation_Quantity,
            this.useFormatDataGridViewTextBoxColumn});
			this.TradesDGV.DataSource = this.dbTradeBS;
			this.TradesDGV.Dock = System.Windows.Forms.DockStyle.Fill;
			this.TradesDGV.GridColor = System.Drawing.Color.LightGray;
			this.TradesDGV.Location = new System.Drawing.Point(0, 0);
			this.TradesDGV.Margin = new System.Windows.Forms.Padding(0);
			this.TradesDGV.Name = "TradesDGV";
			this.TradesDGV.ReadOnly = true;
			this.TradesDGV.RowHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
			this.TradesDGV.RowHeadersVisible = false;
			this.TradesDGV.RowTemplate.DefaultCellStyle.SelectionBackColor = System.Drawing.Color.LemonChiffon;
			this.TradesDGV.RowTemplate.DefaultCellStyle.SelectionForeColor = System.Drawing.Color.Black;
			this.TradesDGV.RowTemplate.Height = 18;
			this.TradesDGV.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
			this.TradesDGV.ShowEditingIcon = false;
			this.TradesDGV.Size = new System.Drawing.Size(748, 507);
			this.TradesDGV.TabIndex = 1;
			this.TradesDGV.CellFormatting += new System.Windows.Forms.DataGridViewCellFormattingEventHandler(this.TradesDGV_CellFormatting);
			this.TradesDGV.MouseDown += new System.Windows.Forms.MouseEventHandler(this.TradesDGV_MouseDown);
			// 
			// aCCOUNTDataGridViewTextBoxColumn2
			// 
			this.aCCOUNTDataGridViewTextBoxColumn2.DataPropertyName = "Account";
			this.aCCOUNTDataGridViewTextBoxColumn2.HeaderText = "Счет";
			this.aCCOUNTDataGridViewTextBoxColumn2.Name = "aCCOUNTDataGridViewTextBoxColumn2";
			this.aCCOUNTDataGridViewTextBoxColumn2.ReadOnly = true;
			// 
			// cLIENTCODEDataGridViewTextBoxColumn2
			// 
			this.cLIENTCODEDataGridViewTextBoxColumn2.DataPropertyName = "ClientCode";
			this.cLIENTCODEDataGridViewTextBoxColumn2.HeaderText = "Клиент";
			this.cLIENTCODEDataGridViewTextBoxColumn2.Name = "cLIENTCODEDataGridViewTextBoxColumn2";
			this.cLIENTCODEDataGridViewTextBoxColumn2.ReadOnly = true;
			// 
			// cLASSCODEDataGridViewTextBoxColumn1
			// 
			this.cLASSCODEDataGridViewTextBoxColumn1.DataPropertyName = "ClassCode";
			this.cLASSCODEDataGridViewTextBoxColumn1.HeaderText = "Код класса";
			this.cLASSCODEDataGridViewTextBoxColumn1.Name = "cLASSCODEDataGridViewTextBoxColumn1";
			this.cLASSCODEDataGridViewTextBoxColumn1.ReadOnly = true;
			this.cLASSCODEDataGridViewTextBoxColumn1.Visible = false;
			// 
			// sECCODEDataGridViewTextBoxColumn2
			// 
			this.sECCODEDataGridViewTextBoxColumn2.DataPropertyName = "SecCode";
			this.sECCODEDataGridViewTextBoxColumn2.HeaderText = "Код бумаги";
			this.sECCODEDataGridViewTextBoxColumn2.Name = "sECCODEDataGridViewTextBoxColumn2";
			this.sECCODEDataGridViewTextBoxColumn2.ReadOnly = true;
			// 
			// dATETIMEDataGridViewTextBoxColumn
			// 
			this.dATETIMEDataGridViewTextBoxColumn.DataPropertyName = "DateTime";
			dataGridViewCellStyle14.Format = "G";
			dataGridViewCellStyle14.NullValue = null;
			this.dATETIMEDataGridViewTextBoxColumn.DefaultCellStyle = dataGridViewCellStyle14;
			this.dATETIMEDataGridViewTextBoxColumn.HeaderText = "Дата и время";
			this.dATETIMEDataGridViewTextBoxColumn.Name = "dATETIMEDataGridViewTextBoxColumn";
			this.dATETIMEDataGridViewTextBoxColumn.ReadOnly = true;
			this.dATETIMEDataGridViewTextBoxColumn.Width = 110;
			// 
			// operationDataGridViewTextBoxColumn1
			// 
			this.operationDataGridViewTextBoxColumn1.DataPropertyName = "Operation_Format";
			dataGridViewCellStyle15.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
			this.operationDataGridViewTextBoxColumn1.DefaultCellStyle = dataGridViewCellStyle15;
			this.operationDataGridViewTextBoxColumn1.HeaderText = "Операция";
			this.operationDataGridViewTextBoxColumn1.Name = "operationDataGridViewTextBoxColumn1";
			this.operationDataGridViewTextBoxColumn1.ReadOnly = true;
			this.operationDataGridViewTextBoxColumn1.Width = 65;
			// 
			// nUMBERDataGridViewTextBoxColumn
			// 
			this.nUMBERDataGridViewTextBoxColumn.DataPropertyName = "TradeNum";
			dataGridViewCellStyle16.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
			this.nUMBERDataGridViewTextBoxColumn.DefaultCellStyle = dataGridViewCellStyle16;
			this.nUMBERDataGridViewTextBoxColumn.HeaderText = "Номер";
			this.nUMBERDataGridViewTextBoxColumn.Name = "nUMBERDataGridViewTextBoxColumn";
			this.nUMBERDataGridViewTextBoxColumn.ReadOnly = true;
			// 
			// oRDERNUMBERDataGridViewTextBoxColumn
			// 
			this.oRDERNUMBERDataGridViewTextBoxColumn.DataPropertyName = "OrderNum";
			dataGridViewCellStyle17.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
			this.oRDERNUMBERDataGridViewTextBoxColumn.DefaultCellStyle = dataGridViewCellStyle17;
			this.oRDERNUMBERDataGridViewTextBoxColumn.HeaderText = "Заявка";
			this.oRDERNUMBERDataGridViewTextBoxColumn.Name = "oRDERNUMBERDataGridViewTextBoxColumn";
			this.oRDERNUMBERDataGridViewTextBoxColumn.ReadOnly = true;
			this.oRDERNUMBERDataGridViewTextBoxColumn.Visible = false;
			// 
			// pRICEDataGridViewTextBoxColumn
			// 
			this.pRICEDataGridViewTextBoxColumn.DataPropertyName = "Price";
			dataGridViewCellStyle18.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
			this.pRICEDataGridViewTextBoxColumn.DefaultCellStyle = dataGridViewCellStyle18;
			this.pRICEDataGridViewTextBoxColumn.HeaderText = "Цена";
			this.pRICEDataGridViewTextBoxColumn.Name = "pRICEDataGridViewTextBoxColumn";
			this.pRICEDataGridViewTextBoxColumn.ReadOnly = true;
			// 
			// qUANTITYDataGridViewTextBoxColumn1
			// 
			this.qUANTITYDataGridViewTextBoxColumn1.DataPropertyName = "Quantity";
			dataGridViewCellStyle19.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
			this.qUANTITYDataGridViewTextBoxColumn1.DefaultCellStyle = dataGridViewCellStyle19;
			this.qUANTITYDataGridViewTextBoxColumn1.FillWeight = 50F;
			this.qUANTITYDataGridViewTextBoxColumn1.HeaderText = "Кол-во";
			this.qUANTITYDataGridViewTextBoxColumn1.Name = "qUANTITYDataGridViewTextBoxColumn1";
			this.qUANTITYDataGridViewTextBoxColumn1.ReadOnly = true;
			this.qUANTITYDataGridViewTextBoxColumn1.Width = 50;
			// 
			// vOLUMEDataGridViewTextBoxColumn
			// 
			this.vOLUMEDataGridViewTextBoxColumn.DataPropertyName = "Value";
			dataGridViewCellStyle20.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
			dataGridViewCellStyle20.Format = "F2";
			this.vOLUMEDataGridViewTextBoxColumn.DefaultCellStyle = dataGridViewCellStyle20;
			this.vOLUMEDataGridViewTextBoxColumn.FillWeight = 70F;
			this.vOLUMEDataGridViewTextBoxColumn.HeaderText = "Объем";
			this.vOLUMEDataGridViewTextBoxColumn.Name = "vOLUMEDataGridViewTextBoxColumn";
			this.vOLUMEDataGridViewTextBoxColumn.ReadOnly = true;
			// 
			// eXCHANGECOMMISSIONDataGridViewTextBoxColumn
			// 
			this.eXCHANGECOMMISSIONDataGridViewTextBoxColumn.DataPropertyName = "ExchangeCommission";
			dataGridViewCellStyle21.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
			dataGridViewCellStyle21.Format = "F2";
			this.eXCHANGECOMMISSIONDataGridViewTextBoxColumn.DefaultCellStyle = dataGridViewCellStyle21;
			this.eXCHANGECOMMISSIONDataGridViewTextBoxColumn.HeaderText = "ФБ комиссия";
			this.eXCHANGECOMMISSIONDataGridViewTextBoxColumn.Name = "eXCHANGECOMMISSIONDataGridViewTextBoxColumn";
			this.eXCHANGECOMMISSIONDataGridViewTextBoxColumn.ReadOnly = true;
			this.eXCHANGECOMMISSIONDataGridViewTextBoxColumn.Visible = false;
			// 
			// ClearingCommission
			// 
			this.ClearingCommission.DataPropertyName = "ClearingCommission";
			dataGridViewCellStyle22.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
			dataGridViewCellStyle22.Format = "F2";
			this.ClearingCommission.DefaultCellStyle = dataGridViewCellStyle22;
			this.ClearingCommission.HeaderText = "Клиринговая комиссия";
			this.ClearingCommission.Name = "ClearingCommission";
			this.ClearingCommission.ReadOnly = true;
			this.ClearingCommission.Visible = false;
			// 
			// tRADINGSYSTEMCOMMISSIONDataGridViewTextBoxColumn
			// 
			this.tRADINGSYSTEMCOMMISSIONDataGridViewTextBoxColumn.DataPropertyName = "TechCenterCommission";
			dataGridViewCellStyle23.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
			dataGridViewCellStyle23.Format = "F2";
			this.tRADINGSYSTEMCOMMISSIONDataGridViewTextBoxColumn.DefaultCellStyle = dataGridViewCellStyle23;
			this.tRADINGSYSTEMCOMMISSIONDataGridViewTextBoxColumn.HeaderText = "ТЦ комиссия";
			this.tRADINGSYSTEMCOMMISSIONDataGridViewTextBoxColumn.Name = "tRADINGSYSTEMCOMMISSIONDataGridViewTextBoxColumn";
			this.tRADINGSYSTEMCOMMISSIONDataGridViewTextBoxColumn.ReadOnly = true;
			this.tRADINGSYSTEMCOMMISSIONDataGridViewTextBoxColumn.Visible = false;
			// 
			// BrokerCommission
			// 
			this.BrokerCommission.DataPropertyName = "BrokerCommission";
			dataGridViewCellStyle24.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
			dataGridViewCellStyle24.Format = "F2";
			this.BrokerCommission.DefaultCellStyle = dataGridViewCellStyle24;
			this.BrokerCommission.HeaderText = "Комиссия брокера";
			this.BrokerCommission.Name = "BrokerCommission";
			this.BrokerCommission.ReadOnly = true;
			this.BrokerCommission.Visible = false;
			// 
			// tSCOMMISSIONDataGridViewTextBoxColumn
			// 
			this.tSCOMMISSIONDataGridViewTextBoxColumn.DataPropertyName = "TSCommission";
			dataGridViewCellStyle25.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
			dataGridViewCellStyle25.Format = "F2";
			this.tSCOMMISSIONDataGridViewTextBoxColumn.DefaultCellStyle = dataGridViewCellStyle25;
			this.tSCOMMISSIONDataGridViewTextBoxColumn.HeaderText = "Комиссия ТС";
			this.tSCOMMISSIONDataGridViewTextBoxColumn.Name = "tSCOMMISSIONDataGridViewTextBoxColumn";
			this.tSCOMMISSIONDataGridViewTextBoxColumn.ReadOnly = true;
			this.tSCOMMISSIONDataGridViewTextBoxColumn.Visible = false;
			// 
			// Trade_Operation_Quantity
			// 
			this.Trade_Operation_Quantity.DataPropertyName = "Trade_Operation_Quantity";
			dataGridViewCellStyle26.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
			this.Trade_Operation_Quantity.DefaultCellStyle = dataGridViewCellStyle26;
			this.Trade_Operation_Quantity.HeaderText = "Позиция";
			this.Trade_Operation_Quantity.Name = "Trade_Operation_Quantity";
			this.Trade_Operation_Quantity.ReadOnly = true;
			this.Trade_Operation_Quantity.Width = 50;
			// 
			// useFormatDataGridViewTextBoxColumn
			// 
			this.useFormatDataGridViewTextBoxColumn.DataPropertyName = "Use_Format";
			dataGridViewCellStyle27.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
			this.useFormatDataGridViewTextBoxColumn.DefaultCellStyle = dataGridViewCellStyle27;
			this.useFormatDataGridViewTextBoxColumn.HeaderText = "Расчет";
			this.useFormatDataGridViewTextBoxColumn.Name = "useFormatDataGridViewTextBoxColumn";
			this.useFormatDataGridViewTextBoxColumn.ReadOnly = true;
			this.useFormatDataGridViewTextBoxColumn.Width = 50;
			// 
			// dbTradeBS
			// 
			this.dbTradeBS.DataSource = typeof(IxriLia.Dialogs.TradingLogForm.dbTrade);
			// 
			// LoadingPanel
			// 
			this.LoadingPanel.Anchor = System.Windows.Forms.AnchorStyles.None;
			this.LoadingPanel.BackColor = System.Drawing.Color.White;
			this.LoadingPanel.Controls.Add(this.LoadingLabel);
			this.LoadingPanel.Controls.Add(this.LoadingPictureBox);
			this.LoadingPanel.Location = new System.Drawing.Point(18, 45);
			this.LoadingPanel.Name = "LoadingPanel";
			this.LoadingPanel.Size = new System.Drawing.Size(66, 85);
			this.LoadingPanel.TabIndex = 9;
			this.LoadingPanel.Visible = false;
			this.LoadingPanel.VisibleChanged += new System.EventHandler(this.LoadingPanel_VisibleChanged);
			// 
			// LoadingLabel
			// 
			this.LoadingLabel.AutoSize = true;
			this.LoadingLabel.BackColor = System.Drawing.Color.Transparent;
			this.LoadingLabel.Location = new System.Drawing.Point(3, 66);
			this.LoadingLabel.Name = "LoadingLabel";
			this.LoadingLabel.Size = new System.Drawing.Size(60, 13);
			this.LoadingLabel.TabIndex = 9;
			this.LoadingLabel.Text = "Загрузка..";
			// 
			// LoadingPictureBox
			// 
			this.LoadingPictureBox.Image = global::IxriLia.Properties.Resources.loading_60x60;
			this.LoadingPictureBox.Location = new System.Drawing.Point(3, 3);
			this.LoadingPictureBox.Name = "LoadingPictureBox";
			this.LoadingPictureBox.Size = new System.Drawing.Size(60, 60);
			this.LoadingPictureBox.TabIndex = 8;
			this.LoadingPictureBox.TabStop = false;
			// 
			// flowLayoutPanel3
			// 
			this.flowLayoutPanel3.AutoSize = true;
			this.flowLayoutPanel3.BackColor = System.Drawing.SystemColors.Control;
			this.flowLayoutPanel3.Controls.Add(this.toolStrip3);
			this.flowLayoutPanel3.Dock = System.Windows.Forms.DockStyle.Top;
			this.flowLayoutPanel3.Location = new System.Drawing.Point(0, 0);
			this.flowLayoutPanel3.Name = "flowLayoutPanel3";
			this.flowLayoutPanel3.Size = new System.Drawing.Size(748, 25);
			this.flowLayoutPanel3.TabIndex = 10;
			// 
			// toolStrip3
			// 
			this.toolStrip3.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripLabel3,
            this.TradesPageSizeComboBox,
            this.toolStripSeparator14,
            this.TradesStartPageToolStripButton,
            this.TradesPreviosPageToolStripButton,
            this.TradesPageNavigatorToolStripLabel,
            this.TradesNextPageToolStripButton,
            this.TradesEndPageToolStripButton});
			this.toolStrip3.Location = new System.Drawing.Point(0, 0);
			this.toolStrip3.Name = "toolStrip3";
			this.toolStrip3.Size = new System.Drawing.Size(236, 25);
			this.toolStrip3.TabIndex = 2;
			this.toolStrip3.Text = "toolStrip3";
			// 
			// toolStripLabel3
			// 
			this.toolStripLabel3.Name = "toolStripLabel3";
			this.toolStripLabel3.Size = new System.Drawing.Size(50, 22);
			this.toolStripLabel3.Text = "Cтроки:";
			// 
			// TradesPageSizeComboBox
			// 
			this.TradesPageSizeComboBox.AutoSize = false;
			this.TradesPageSizeComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.TradesPageSizeComboBox.FlatStyle = System.Windows.Forms.FlatStyle.Standard;
			this.TradesPageSizeComboBox.Items.AddRange(new object[] {
            "10",
            "20",
            "25",
            "30",
            "40",
            "50",
            "60",
            "70",
            "80",
            "90",
            "100",
            "500",
            "1000"});
			this.TradesPageSizeComboBox.Name = "TradesPageSizeComboBox";
			this.TradesPageSizeComboBox.Size = new System.Drawing.Size(50, 23);
			this.TradesPageSizeComboBox.SelectedIndexChanged += new System.EventHandler(this.TradesPageSizeComboBox_SelectedIndexChanged);
			// 
			// toolStripSeparator14
			// 
			this.toolStripSeparator14.Name = "toolStripSeparator14";
			this.toolStripSeparator14.Size = new System.Drawing.Size(6, 25);
			// 
			// TradesStartPageToolStripButton
			// 
			this.TradesStartPageToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.TradesStartPageToolStripButton.Image = global::IxriLia.Properties.Resources.br_start_16;
			this.TradesStartPageToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.TradesStartPageToolStripButton.Name = "TradesStartPageToolStripButton";
			this.TradesStartPageToolStripButton.Size = new System.Drawing.Size(23, 22);
			this.TradesStartPageToolStripButton.Text = "Первая страница";
			this.TradesStartPageToolStripButton.Click += new System.EventHandler(this.TradesStartPageToolStripButton_Click);
			// 
			// TradesPreviosPageToolStripButton
			// 
			this.TradesPreviosPageToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.TradesPreviosPageToolStripButton.Image = global::IxriLia.Properties.Resources.br_left_16;
			this.TradesPreviosPageToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.TradesPreviosPageToolStripButton.Name = "TradesPreviosPageToolStripButton";
			this.TradesPreviosPageToolStripButton.Size = new System.Drawing.Size(23, 22);
			this.TradesPreviosPageToolStripButton.Text = "Предыдущая страница";
			this.TradesPreviosPageToolStripButton.Click += new System.EventHandler(this.TradesPreviosPageToolStripButton_Click);
			// 
			// TradesPageNavigatorToolStripLabel
			// 
			this.TradesPageNavigatorToolStripLabel.Name = "TradesPageNavigatorToolStripLabel";
			this.TradesPageNavigatorToolStripLabel.Size = new System.Drawing.Size(24, 22);
			this.TradesPageNavigatorToolStripLabel.Text = "0/1";
			// 
			// TradesNextPageToolStripButton
			// 
			this.TradesNextPageToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.TradesNextPageToolStripButton.Image = global::IxriLia.Properties.Resources.br_right_16;
			this.TradesNextPageToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.TradesNextPageToolStripButton.Name = "TradesNextPageToolStripButton";
			this.TradesNextPageToolStripButton.Size = new System.Drawing.Size(23, 22);
			this.TradesNextPageToolStripButton.Text = "Следующая страница";
			this.TradesNextPageToolStripButton.Click += new System.EventHandler(this.TradesNextPageToolStripButton_Click);
			// 
			// TradesEndPageToolStripButton
			// 
			this.TradesEndPageToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.TradesEndPageToolStripButton.Image = global::IxriLia.Properties.Resources.br_end_16;
			this.TradesEndPageToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.TradesEndPageToolStripButton.Name = "TradesEndPageToolStripButton";
			this.TradesEndPageToolStripButton.Size = new System.Drawing.Size(23, 22);
			this.TradesEndPageToolStripButton.Text = "Последняя страница";
			this.TradesEndPageToolStripButton.Click += new System.EventHandler(this.TradesEndPageToolStripButton_Click);
			// 
			// tabPage5
			// 
			this.tabPage5.Controls.Add(this.splitContainer4);
			this.tabPage5.Location = new System.Drawing.Point(4, 22);
			this.tabPage5.Name = "tabPage5";
			this.tabPage5.Size = new System.Drawing.Size(748, 532);
			this.tabPage5.TabIndex = 4;
			this.tabPage5.Text = "Позиции";
			this.tabPage5.UseVisualStyleBackColor = true;
			// 
			// splitContainer4
			// 
			this.splitContainer4.Dock = System.Windows.Forms.DockStyle.Fill;
			this.splitContainer4.FixedPanel = System.Windows.Forms.FixedPanel.Panel2;
			this.splitContainer4.Location = new System.Drawing.Point(0, 0);
			this.splitContainer4.Name = "splitContainer4";
			this.splitContainer4.Orientation = System.Windows.Forms.Orientation.Horizontal;
			// 
			// splitContainer4.Panel1
			// 
			this.splitContainer4.Panel1.Controls.Add(this.OpenPositionsDGV);
			// 
			// splitContainer4.Panel2
			// 
			this.splitContainer4.Panel2.Controls.Add(this.OpenPositionsTradesDGV);
			this.splitContainer4.Size = new System.Drawing.Size(748, 532);
			this.splitContainer4.SplitterDistance = 372;
			this.splitContainer4.TabIndex = 4;
			// 
			// OpenPositionsDGV
			// 
			this.OpenPositionsDGV.AllowUserToAddRows = false;
			this.OpenPositionsDGV.AllowUserToDeleteRows = false;
			this.OpenPositionsDGV.AllowUserToOrderColumns = true;
			this.OpenPositionsDGV.AllowUserToResizeRows = false;
			dataGridViewCellStyle28.BackColor = System.Drawing.Color.WhiteSmoke;
			this.OpenPositionsDGV.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle28;
			this.OpenPositionsDGV.AutoGenerateColumns = false;
			this.OpenPositionsDGV.BackgroundColor = System.Drawing.SystemColors.Window;
			this.OpenPositionsDGV.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.OpenPositionsDGV.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.None;
			dataGridViewCellStyle29.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
			dataGridViewCellStyle29.BackColor = System.Drawing.SystemColors.Control;
			dataGridViewCellStyle29.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			dataGridViewCellStyle29.ForeColor = System.Drawing.SystemColors.WindowText;
			dataGridViewCellStyle29.SelectionBackColor = System.Drawing.SystemColors.Highlight;
			dataGridViewCellStyle29.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
			dataGridViewCellStyle29.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
			this.OpenPositionsDGV.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle29;
			this.OpenPositionsDGV.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			this.OpenPositionsDGV.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.accountDataGridViewTextBoxColumn5,
            this.clientCodeDataGridViewTextBoxColumn5,
            this.classCodeDataGridViewTextBoxColumn2,
            this.secCodeDataGridViewTextBoxColumn6,
            this.openDateDataGridViewTextBoxColumn,
            this.operationDataGridViewTextBoxColumn2,
            this.quantityDataGridViewTextBoxColumn2,
            this.openPriceFormatDataGridViewTextBoxColumn,
            this.volumeDataGridViewTextBoxColumn1,
            this.sUMCOMMISSIONDataGridViewTextBoxColumn4,
            this.tSCOMMISSIONDataGridViewTextBoxColumn4,
            this.cLEARINGCOMMISSIONDataGridViewTextBoxColumn4,
            this.eXCHANGECOMMISSIONDataGridViewTextBoxColumn4,
            this.tRADINGSYSTEMCOMMISSIONDataGridViewTextBoxColumn4,
            this.bROKERCOMMISSIONDataGridViewTextBoxColumn3});
			this.OpenPositionsDGV.DataSource = this.OpenPositionsBS;
			this.OpenPositionsDGV.Dock = System.Windows.Forms.DockStyle.Fill;
			this.OpenPositionsDGV.GridColor = System.Drawing.Color.LightGray;
			this.OpenPositionsDGV.Location = new System.Drawing.Point(0, 0);
			this.OpenPositionsDGV.Margin = new System.Windows.Forms.Padding(0);
			this.OpenPositionsDGV.MultiSelect = false;
			this.OpenPositionsDGV.Name = "OpenPositionsDGV";
			this.OpenPositionsDGV.ReadOnly = true;
			this.OpenPositionsDGV.RowHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
			this.OpenPositionsDGV.RowHeadersVisible = false;
			this.OpenPositionsDGV.RowTemplate.DefaultCellStyle.SelectionBackColor = System.Drawing.Color.LemonChiffon;
			this.OpenPositionsDGV.RowTemplate.DefaultCellStyle.SelectionForeColor = System.Drawing.Color.Black;
			this.OpenPositionsDGV.RowTemplate.Height = 18;
			this.OpenPositionsDGV.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
			this.OpenPositionsDGV.ShowEditingIcon = false;
			this.OpenPositionsDGV.Size = new System.Drawing.Size(748, 372);
			this.OpenPositionsDGV.TabIndex = 3;
			this.OpenPositionsDGV.CellFormatting += new System.Windows.Forms.DataGridViewCellFormattingEventHandler(this.OpenPositionsDGV_CellFormatting);
			this.OpenPositionsDGV.MouseDown += new System.Windows.Forms.MouseEventHandler(this.OpenPositionsDGV_MouseDown);
			// 
			// accountDataGridViewTextBoxColumn5
			// 
			this.accountDataGridViewTextBoxColumn5.DataPropertyName = "Account";
			this.accountDataGridViewTextBoxColumn5.HeaderText = "Счет";
			this.accountDataGridViewTextBoxColumn5.Name = "accountDataGridViewTextBoxColumn5";
			this.accountDataGridViewTextBoxColumn5.ReadOnly = true;
			// 
			// clientCodeDataGridViewTextBoxColumn5
			// 
			this.clientCodeDataGridViewTextBoxColumn5.DataPropertyName = "ClientCode";
			this.clientCodeDataGridViewTextBoxColumn5.HeaderText = "Клиент";
			this.clientCodeDataGridViewTextBoxColumn5.Name = "clientCodeDataGridViewTextBoxColumn5";
			this.clientCodeDataGridViewTextBoxColumn5.ReadOnly = true;
			// 
			// classCodeDataGridViewTextBoxColumn2
			// 
			this.classCodeDataGridViewTextBoxColumn2.DataPropertyName = "ClassCode";
			this.classCodeDataGridViewTextBoxColumn2.HeaderText = "Код класса";
			this.classCodeDataGridViewTextBoxColumn2.Name = "classCodeDataGridViewTextBoxColumn2";
			this.classCodeDataGridViewTextBoxColumn2.ReadOnly = true;
			this.classCodeDataGridViewTextBoxColumn2.Visible = false;
			// 
			// secCodeDataGridViewTextBoxColumn6
			// 
			this.secCodeDataGridViewTextBoxColumn6.DataPropertyName = "SecCode";
			this.secCodeDataGridViewTextBoxColumn6.HeaderText = "Код бумаги";
			this.secCodeDataGridViewTextBoxColumn6.Name = "secCodeDataGridViewTextBoxColumn6";
			this.secCodeDataGridViewTextBoxColumn6.ReadOnly = true;
			// 
			// openDateDataGridViewTextBoxColumn
			// 
			this.openDateDataGridViewTextBoxColumn.DataPropertyName = "OpenDate";
			dataGridViewCellStyle30.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
			dataGridViewCellStyle30.Format = "G";
			this.openDateDataGridViewTextBoxColumn.DefaultCellStyle = dataGridViewCellStyle30;
			this.openDateDataGridViewTextBoxColumn.HeaderText = "Дата открытия";
			this.openDateDataGridViewTextBoxColumn.Name = "openDateDataGridViewTextBoxColumn";
			this.openDateDataGridViewTextBoxColumn.ReadOnly = true;
			this.openDateDataGridViewTextBoxColumn.Width = 115;
			// 
			// operationDataGridViewTextBoxColumn2
			// 
			this.operationDataGridViewTextBoxColumn2.DataPropertyName = "Operation";
			dataGridViewCellStyle31.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
			this.operationDataGridViewTextBoxColumn2.DefaultCellStyle = dataGridViewCellStyle31;
			this.operationDataGridViewTextBoxColumn2.HeaderText = "Операция";
			this.operationDataGridViewTextBoxColumn2.Name = "operationDataGridViewTextBoxColumn2";
			this.operationDataGridViewTextBoxColumn2.ReadOnly = true;
			this.operationDataGridViewTextBoxColumn2.Width = 65;
			// 
			// quantityDataGridViewTextBoxColumn2
			// 
			this.quantityDataGridViewTextBoxColumn2.DataPropertyName = "Quantity";
			dataGridViewCellStyle32.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
			dataGridViewCellStyle32.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this.quantityDataGridViewTextBoxColumn2.DefaultCellStyle = dataGridViewCellStyle32;
			this.quantityDataGridViewTextBoxColumn2.HeaderText = "Лоты";
			this.quantityDataGridViewTextBoxColumn2.Name = "quantityDataGridViewTextBoxColumn2";
			this.quantityDataGridViewTextBoxColumn2.ReadOnly = true;
			this.quantityDataGridViewTextBoxColumn2.Width = 50;
			// 
			// openPriceFormatDataGridViewTextBoxColumn
			// 
			this.openPriceFormatDataGridViewTextBoxColumn.DataPropertyName = "OpenPrice_Format";
			dataGridViewCellStyle33.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
			this.openPriceFormatDataGridViewTextBoxColumn.DefaultCellStyle = dataGridViewCellStyle33;
			this.openPriceFormatDataGridViewTextBoxColumn.HeaderText = "Цена";
			this.openPriceFormatDataGridViewTextBoxColumn.Name = "openPriceFormatDataGridViewTextBoxColumn";
			this.openPriceFormatDataGridViewTextBoxColumn.ReadOnly = true;
			this.openPriceFormatDataGridViewTextBoxColumn.Width = 70;
			// 
			// volumeDataGridViewTextBoxColumn1
			// 
			this.volumeDataGridViewTextBoxColumn1.DataPropertyName = "Volume";
			dataGridViewCellStyle34.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
			dataGridViewCellStyle34.Format = "F2";
			this.volumeDataGridViewTextBoxColumn1.DefaultCellStyle = dataGridViewCellStyle34;
			this.volumeDataGridViewTextBoxColumn1.HeaderText = "Объем";
			this.volumeDataGridViewTextBoxColumn1.Name = "volumeDataGridViewTextBoxColumn1";
			this.volumeDataGridViewTextBoxColumn1.ReadOnly = true;
			this.volumeDataGridViewTextBoxColumn1.Width = 70;
			// 
			// sUMCOMMISSIONDataGridViewTextBoxColumn4
			// 
			this.sUMCOMMISSIONDataGridViewTextBoxColumn4.DataPropertyName = "SUM_COMMISSION";
			dataGridViewCellStyle35.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
			dataGridViewCellStyle35.Format = "F2";
			this.sUMCOMMISSIONDataGridViewTextBoxColumn4.DefaultCellStyle = dataGridViewCellStyle35;
			this.sUMCOMMISSIONDataGridViewTextBoxColumn4.HeaderText = "Суммарная комиссия";
			this.sUMCOMMISSIONDataGridViewTextBoxColumn4.Name = "sUMCOMMISSIONDataGridViewTextBoxColumn4";
			this.sUMCOMMISSIONDataGridViewTextBoxColumn4.ReadOnly = true;
			this.sUMCOMMISSIONDataGridViewTextBoxColumn4.Width = 70;
			// 
			// tSCOMMISSIONDataGridViewTextBoxColumn4
			// 
			this.tSCOMMISSIONDataGridViewTextBoxColumn4.DataPropertyName = "TSCOMMISSION";
			dataGridViewCellStyle36.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
			dataGridViewCellStyle36.Format = "F2";
			this.tSCOMMISSIONDataGridViewTextBoxColumn4.DefaultCellStyle = dataGridViewCellStyle36;
			this.tSCOMMISSIONDataGridViewTextBoxColumn4.HeaderText = "Комиссия ТС";
			this.tSCOMMISSIONDataGridViewTextBoxColumn4.Name = "tSCOMMISSIONDataGridViewTextBoxColumn4";
			this.tSCOMMISSIONDataGridViewTextBoxColumn4.ReadOnly = true;
			this.tSCOMMISSIONDataGridViewTextBoxColumn4.Visible = false;
			this.tSCOMMISSIONDataGridViewTextBoxColumn4.Width = 70;
			// 
			// cLEARINGCOMMISSIONDataGridViewTextBoxColumn4
			// 
			this.cLEARINGCOMMISSIONDataGridViewTextBoxColumn4.DataPropertyName = "CLEARINGCOMMISSION";
			dataGridViewCellStyle37.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
			dataGridViewCellStyle37.Format = "F2";
			this.cLEARINGCOMMISSIONDataGridViewTextBoxColumn4.DefaultCellStyle = dataGridViewCellStyle37;
			this.cLEARINGCOMMISSIONDataGridViewTextBoxColumn4.HeaderText = "Клиринговая комиссия";
			this.cLEARINGCOMMISSIONDataGridViewTextBoxColumn4.Name = "cLEARINGCOMMISSIONDataGridViewTextBoxColumn4";
			this.cLEARINGCOMMISSIONDataGridViewTextBoxColumn4.ReadOnly = true;
			this.cLEARINGCOMMISSIONDataGridViewTextBoxColumn4.Visible = false;
			this.cLEARINGCOMMISSIONDataGridViewTextBoxColumn4.Width = 70;
			// 
			// eXCHANGECOMMISSIONDataGridViewTextBoxColumn4
			// 
			this.eXCHANGECOMMISSIONDataGridViewTextBoxColumn4.DataPropertyName = "EXCHANGECOMMISSION";
			dataGridViewCellStyle38.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
			dataGridViewCellStyle38.Format = "F2";
			this.eXCHANGECOMMISSIONDataGridViewTextBoxColumn4.DefaultCellStyle = dataGridViewCellStyle38;
			this.eXCHANGECOMMISSIONDataGridViewTextBoxColumn4.HeaderText = "ФБ комиссия";
			this.eXCHANGECOMMISSIONDataGridViewTextBoxColumn4.Name = "eXCHANGECOMMISSIONDataGridViewTextBoxColumn4";
			this.eXCHANGECOMMISSIONDataGridViewTextBoxColumn4.ReadOnly = true;
			this.eXCHANGECOMMISSIONDataGridViewTextBoxColumn4.Visible = false;
			this.eXCHANGECOMMISSIONDataGridViewTextBoxColumn4.Width = 70;
			// 
			// tRADINGSYSTEMCOMMISSIONDataGridViewTextBoxColumn4
			// 
			this.tRADINGSYSTEMCOMMISSIONDataGridViewTextBoxColumn4.DataPropertyName = "TRADINGSYSTEMCOMMISSION";
			dataGridViewCellStyle39.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
			dataGridViewCellStyle39.Format = "F2";
			this.tRADINGSYSTEMCOMMISSIONDataGridViewTextBoxColumn4.DefaultCellStyle = dataGridViewCellStyle39;
			this.tRADINGSYSTEMCOMMISSIONDataGridViewTextBoxColumn4.HeaderText = "ТЦ комиссия";
			this.tRADINGSYSTEMCOMMISSIONDataGridViewTextBoxColumn4.Name = "tRADINGSYSTEMCOMMISSIONDataGridViewTextBoxColumn4";
			this.tRADINGSYSTEMCOMMISSIONDataGridViewTextBoxColumn4.ReadOnly = true;
			this.tRADINGSYSTEMCOMMISSIONDataGridViewTextBoxColumn4.Visible = false;
			this.tRADINGSYSTEMCOMMISSIONDataGridViewTextBoxColumn4.Width = 70;
			// 
			// bROKERCOMMISSIONDataGridViewTextBoxColumn3
			// 
			this.bROKERCOMMISSIONDataGridViewTextBoxColumn3.DataPropertyName = "BROKER_COMMISSION";
			dataGridViewCellStyle40.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
			dataGridViewCellStyle40.Format = "F2";
			this.bROKERCOMMISSIONDataGridViewTextBoxColumn3.DefaultCellStyle = dataGridViewCellStyle40;
			this.bROKERCOMMISSIONDataGridViewTextBoxColumn3.HeaderText = "Комиссия брокера";
			this.bROKERCOMMISSIONDataGridViewTextBoxColumn3.Name = "bROKERCOMMISSIONDataGridViewTextBoxColumn3";
			this.bROKERCOMMISSIONDataGridViewTextBoxColumn3.ReadOnly = true;
			this.bROKERCOMMISSIONDataGridViewTextBoxColumn3.Visible = false;
			this.bROKERCOMMISSIONDataGridViewTextBoxColumn3.Width = 70;
			// 
			// OpenPositionsBS
			// 
			this.OpenPositionsBS.DataSource = typeof(IxriLia.Dialogs.TradingLogForm.OpenPositions);
			// 
			// OpenPositionsTradesDGV
			// 
			this.OpenPositionsTradesDGV.AllowUserToAddRows = false;
			this.OpenPositionsTradesDGV.AllowUserToDeleteRows = false;
			this.OpenPositionsTradesDGV.AllowUserToOrderColumns = true;
			this.OpenPositionsTradesDGV.AllowUserToResizeRows = false;
			dataGridViewCellStyle41.BackColor = System.Drawing.Color.WhiteSmoke;
			this.OpenPositionsTradesDGV.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle41;
			this.OpenPositionsTradesDGV.AutoGenerateColumns = false;
			this.OpenPositionsTradesDGV.BackgroundColor = System.Drawing.SystemColors.Window;
			this.OpenPositionsTradesDGV.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.OpenPositionsTradesDGV.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.None;
			dataGridViewCellStyle42.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
			dataGridViewCellStyle42.BackColor = System.Drawing.SystemColors.Control;
			dataGridViewCellStyle42.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			dataGridViewCellStyle42.ForeColor = System.Drawing.SystemColors.WindowText;
			dataGridViewCellStyle42.SelectionBackColor = System.Drawing.SystemColors.Highlight;
			dataGridViewCellStyle42.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
			dataGridViewCellStyle42.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
			this.OpenPositionsTradesDGV.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle42;
			this.OpenPositionsTradesDGV.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			this.OpenPositionsTradesDGV.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.dataGridViewTextBoxColumn1,
            this.dataGridViewTextBoxColumn18,
            this.dataGridViewTextBoxColumn38,
            this.dataGridViewTextBoxColumn39,
            this.dataGridViewTextBoxColumn40,
            this.dataGridViewTextBoxColumn41,
            this.dataGridViewTextBoxColumn42,
            this.dataGridViewTextBoxColumn43,
            this.dataGridViewTextBoxColumn44,
            this.dataGridViewTextBoxColumn45,
            this.dataGridViewTextBoxColumn46,
            this.dataGridViewTextBoxColumn47,
            this.dataGridViewTextBoxColumn48,
            this.dataGridViewTextBoxColumn49,
            this.dataGridViewTextBoxColumn50,
            this.dataGridViewTextBoxColumn2});
			this.OpenPositionsTradesDGV.DataSource = this.dbTradeBS2;
			this.OpenPositionsTradesDGV.Dock = System.Windows.Forms.DockStyle.Fill;
			this.OpenPositionsTradesDGV.GridColor = System.Drawing.Color.LightGray;
			this.OpenPositionsTradesDGV.Location = new System.Drawing.Point(0, 0);
			this.OpenPositionsTradesDGV.Margin = new System.Windows.Forms.Padding(0);
			this.OpenPositionsTradesDGV.MultiSelect = false;
			this.OpenPositionsTradesDGV.Name = "OpenPositionsTradesDGV";
			this.OpenPositionsTradesDGV.ReadOnly = true;
			this.OpenPositionsTradesDGV.RowHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
			this.OpenPositionsTradesDGV.RowHeadersVisible = false;
			this.OpenPositionsTradesDGV.RowTemplate.DefaultCellStyle.SelectionBackColor = System.Drawing.Color.LemonChiffon;
			this.OpenPositionsTradesDGV.RowTemplate.DefaultCellStyle.SelectionForeColor = System.Drawing.Color.Black;
			this.OpenPositionsTradesDGV.RowTemplate.Height = 18;
			this.OpenPositionsTradesDGV.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
			this.OpenPositionsTradesDGV.ShowEditingIcon = false;
			this.OpenPositionsTradesDGV.Size = new System.Drawing.Size(748, 156);
			this.OpenPositionsTradesDGV.TabIndex = 2;
			this.OpenPositionsTradesDGV.CellFormatting += new System.Windows.Forms.DataGridViewCellFormattingEventHandler(this.TOTradesDGV_CellFormatting);
			this.OpenPositionsTradesDGV.MouseDown += new System.Windows.Forms.MouseEventHandler(this.OpenPositionsTradesDGV_MouseDown);
			// 
			// dataGridViewTextBoxColumn1
			// 
			this.dataGridViewTextBoxColumn1.DataPropertyName = "Account";
			this.dataGridViewTextBoxColumn1.HeaderText = "Счет";
			this.dataGridViewTextBoxColumn1.Name = "dataGridViewTextBoxColumn1";
			this.dataGridViewTextBoxColumn1.ReadOnly = true;
			// 
			// dataGridViewTextBoxColumn18
			// 
			this.dataGridViewTextBoxColumn18.DataPropertyName = "ClientCode";
			this.dataGridViewTextBoxColumn18.HeaderText = "Клиент";
			this.dataGridViewTextBoxColumn18.Name = "dataGridViewTextBoxColumn18";
			this.dataGridViewTextBoxColumn18.ReadOnly = true;
			// 
			// dataGridViewTextBoxColumn38
			// 
			this.dataGridViewTextBoxColumn38.DataPropertyName = "ClassCode";
			this.dataGridViewTextBoxColumn38.HeaderText = "Код класса";
			this.dataGridViewTextBoxColumn38.Name = "dataGridViewTextBoxColumn38";
			this.dataGridViewTextBoxColumn38.ReadOnly = true;
			this.dataGridViewTextBoxColumn38.Visible = false;
			// 
			// dataGridViewTextBoxColumn39
			// 
			this.dataGridViewTextBoxColumn39.DataPropertyName = "SecCode";
			this.dataGridViewTextBoxColumn39.HeaderText = "Код бумаги";
			this.dataGridViewTextBoxColumn39.Name = "dataGridViewTextBoxColumn39";
			this.dataGridViewTextBoxColumn39.ReadOnly = true;
			// 
			// dataGridViewTextBoxColumn40
			// 
			this.dataGridViewTextBoxColumn40.DataPropertyName = "DateTime";
			dataGridViewCellStyle43.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
			dataGridViewCellStyle43.Format = "G";
			this.dataGridViewTextBoxColumn40.DefaultCellStyle = dataGridViewCellStyle43;
			this.dataGridViewTextBoxColumn40.HeaderText = "Дата и время";
			this.dataGridViewTextBoxColumn40.Name = "dataGridViewTextBoxColumn40";
			this.dataGridViewTextBoxColumn40.ReadOnly = true;
			this.dataGridViewTextBoxColumn40.Width = 115;
			// 
			// dataGridViewTextBoxColumn41
			// 
			this.dataGridViewTextBoxColumn41.DataPropertyName = "Operation";
			dataGridViewCellStyle44.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
			this.dataGridViewTextBoxColumn41.DefaultCellStyle = dataGridViewCellStyle44;
			this.dataGridViewTextBoxColumn41.HeaderText = "Операция";
			this.dataGridViewTextBoxColumn41.Name = "dataGridViewTextBoxColumn41";
			this.dataGridViewTextBoxColumn41.ReadOnly = true;
			this.dataGridViewTextBoxColumn41.Width = 65;
			// 
			// dataGridViewTextBoxColumn42
			// 
			this.dataGridViewTextBoxColumn42.DataPropertyName = "TradeNum";
			dataGridViewCellStyle45.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
			this.dataGridViewTextBoxColumn42.DefaultCellStyle = dataGridViewCellStyle45;
			this.dataGridViewTextBoxColumn42.HeaderText = "Номер";
			this.dataGridViewTextBoxColumn42.Name = "dataGridViewTextBoxColumn42";
			this.dataGridViewTextBoxColumn42.ReadOnly = true;
			// 
			// dataGridViewTextBoxColumn43
			// 
			this.dataGridViewTextBoxColumn43.DataPropertyName = "OrderNum";
			dataGridViewCellStyle46.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
			this.dataGridViewTextBoxColumn43.DefaultCellStyle = dataGridViewCellStyle46;
			this.dataGridViewTextBoxColumn43.HeaderText = "Заявка";
			this.dataGridViewTextBoxColumn43.Name = "dataGridViewTextBoxColumn43";
			this.dataGridViewTextBoxColumn43.ReadOnly = true;
			this.dataGridViewTextBoxColumn43.Visible = false;
			// 
			// dataGridViewTextBoxColumn44
			// 
			this.dataGridViewTextBoxColumn44.DataPropertyName = "Price";
			dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
			this.dataGridViewTextBoxColumn44.DefaultCellStyle = dataGridViewCellStyle1;
			this.dataGridViewTextBoxColumn44.HeaderText = "Цена";
			this.dataGridViewTextBoxColumn44.Name = "dataGridViewTextBoxColumn44";
			this.dataGridViewTextBoxColumn44.ReadOnly = true;
			this.dataGridViewTextBoxColumn44.Width = 70;
			// 
			// dataGridViewTextBoxColumn45
			// 
			this.dataGridViewTextBoxColumn45.DataPropertyName = "Quantity";
			dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
			this.dataGridViewTextBoxColumn45.DefaultCellStyle = dataGridViewCellStyle2;
			this.dataGridViewTextBoxColumn45.HeaderText = "Кол-во";
			this.dataGridViewTextBoxColumn45.Name = "dataGridViewTextBoxColumn45";
			this.dataGridViewTextBoxColumn45.ReadOnly = true;
			this.dataGridViewTextBoxColumn45.Width = 50;
			// 
			// dataGridViewTextBoxColumn46
			// 
			this.dataGridViewTextBoxColumn46.DataPropertyName = "Value";
			dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
			this.dataGridViewTextBoxColumn46.DefaultCellStyle = dataGridViewCellStyle3;
			this.dataGridViewTextBoxColumn46.HeaderText = "Объем";
			this.dataGridViewTextBoxColumn46.Name = "dataGridViewTextBoxColumn46";
			this.dataGridViewTextBoxColumn46.ReadOnly = true;
			this.dataGridViewTextBoxColumn46.Width = 70;
			// 
			// dataGridViewTextBoxColumn47
			// 
			this.dataGridViewTextBoxColumn47.DataPropertyName = "TSCommission";
			dataGridViewCellStyle4.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
			dataGridViewCellStyle4.Format = "F2";
			this.dataGridViewTextBoxColumn47.DefaultCellStyle = dataGridViewCellStyle4;
			this.dataGridViewTextBoxColumn47.HeaderText = "Комиссия ТС";
			this.dataGridViewTextBoxColumn47.Name = "dataGridViewTextBoxColumn47";
			this.dataGridViewTextBoxColumn47.ReadOnly = true;
			this.dataGridViewTextBoxColumn47.Visible = false;
			this.dataGridViewTextBoxColumn47.Width = 70;
			// 
			// dataGridViewTextBoxColumn48
			// 
			this.dataGridViewTextBoxColumn48.DataPropertyName = "ClearingCommission";
			dataGridViewCellStyle5.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
			dataGridViewCellStyle5.Format = "F2";
			this.dataGridViewTextBoxColumn48.DefaultCellStyle = dataGridViewCellStyle5;
			this.dataGridViewTextBoxColumn48.HeaderText = "Клиринговая комиссия";
			this.dataGridViewTextBoxColumn48.Name = "dataGridViewTextBoxColumn48";
			this.dataGridViewTextBoxColumn48.ReadOnly = true;
			this.dataGridViewTextBoxColumn48.Visible = false;
			this.dataGridViewTextBoxColumn48.Width = 70;
			// 
			// dataGridViewTextBoxColumn49
			// 
			this.dataGridViewTextBoxColumn49.DataPropertyName = "ExchangeCommission";
			dataGridViewCellStyle6.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
			dataGridViewCellStyle6.Format = "F2";
			this.dataGridViewTextBoxColumn49.DefaultCellStyle = dataGridViewCellStyle6;
			this.dataGridViewTextBoxColumn49.HeaderText = "ФБ комиссия";
			this.dataGridViewTextBoxColumn49.Name = "dataGridViewTextBoxColumn49";
			this.dataGridViewTextBoxColumn49.ReadOnly = true;
			this.dataGridViewTextBoxColumn49.Visible = false;
			this.dataGridViewTextBoxColumn49.Width = 70;
			// 
			// dataGridViewTextBoxColumn50
			// 
			this.dataGridViewTextBoxColumn50.DataPropertyName = "TechCenterCommission";
			dataGridViewCellStyle7.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
			dataGridViewCellStyle7.Format = "F2";
			this.dataGridViewTextBoxColumn50.DefaultCellStyle = dataGridViewCellStyle7;
			this.dataGridViewTextBoxColumn50.HeaderText = "ТЦ комиссия";
			this.dataGridViewTextBoxColumn50.Name = "dataGridViewTextBoxColumn50";
			this.dataGridViewTextBoxColumn50.ReadOnly = true;
			this.dataGridViewTextBoxColumn50.Visible = false;
			this.dataGridViewTextBoxColumn50.Width = 70;
			// 
			// dataGridViewTextBoxColumn2
			// 
			this.dataGridViewTextBoxColumn2.DataPropertyName = "BrokerCommission";
			dataGridViewCellStyle8.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
			dataGridViewCellStyle8.Format = "F2";
			this.dataGridViewTextBoxColumn2.DefaultCellStyle = dataGridViewCellStyle8;
			this.dataGridViewTextBoxColumn2.HeaderText = "Комиссия брокера";
			this.dataGridViewTextBoxColumn2.Name = "dataGridViewTextBoxColumn2";
			this.dataGridViewTextBoxColumn2.ReadOnly = true;
			this.dataGridViewTextBoxColumn2.Visible = false;
			this.dataGridViewTextBoxColumn2.Width = 70;
			// 
			// dbTradeBS2
			// 
			this.dbTradeBS2.DataSource = typeof(IxriLia.Dialogs.TradingLogForm.dbTrade);
			// 
			// tabPage8
			// 
			this.tabPage8.Controls.Add(this.CommissionDGV);
			this.tabPage8.Location = new System.Drawing.Point(4, 22);
			this.tabPage8.Name = "tabPage8";
			this.tabPage8.Size = new System.Drawing.Size(748, 532);
			this.tabPage8.TabIndex = 7;
			this.tabPage8.Text = "Комиссии";
			this.tabPage8.UseVisualStyleBackColor = true;
			// 
			// CommissionDGV
			// 
			this.CommissionDGV.AllowUserToAddRows = false;
			this.CommissionDGV.AllowUserToDeleteRows = false;
			this.CommissionDGV.AllowUserToResizeRows = false;
			dataGridViewCellStyle9.BackColor = System.Drawing.Color.WhiteSmoke;
			this.CommissionDGV.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle9;
			this.CommissionDGV.AutoGenerateColumns = false;
			this.CommissionDGV.BackgroundColor = System.Drawing.SystemColors.Window;
			this.CommissionDGV.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.CommissionDGV.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.None;
        }
	}
}
