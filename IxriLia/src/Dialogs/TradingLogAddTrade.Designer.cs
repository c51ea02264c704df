namespace IxriLia.Dialogs
{
    partial class TradingLogAddTrade
    {
        /// <summary> 
        /// Требуется переменная конструктора.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Освободить все используемые ресурсы.
        /// </summary>
        /// <param name="disposing">истинно, если управляемый ресурс должен быть удален; иначе ложно.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Код, автоматически созданный конструктором форм Windows

        /// <summary> 
        /// Обязательный метод для поддержки конструктора - не изменяйте 
        /// содержимое данного метода при помощи редактора кода.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.ErrorProvider1 = new System.Windows.Forms.ErrorProvider(this.components);
            this.dbTradeBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.PriceTextBox = new System.Windows.Forms.TextBox();
            this.dateTimePicker2 = new System.Windows.Forms.DateTimePicker();
            this.label8 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.OperationCB = new System.Windows.Forms.ComboBox();
            this.label7 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.Quantity_NUD = new System.Windows.Forms.NumericUpDown();
            this.Value_NUD = new System.Windows.Forms.NumericUpDown();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.label9 = new System.Windows.Forms.Label();
            this.label12 = new System.Windows.Forms.Label();
            this.BrokerCommission_NUD = new System.Windows.Forms.NumericUpDown();
            this.label11 = new System.Windows.Forms.Label();
            this.ClearingCommission_NUD = new System.Windows.Forms.NumericUpDown();
            this.label10 = new System.Windows.Forms.Label();
            this.TechCenterCommission_NUD = new System.Windows.Forms.NumericUpDown();
            this.ExchangeCommission_NUD = new System.Windows.Forms.NumericUpDown();
            this.label3 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.ClientCode = new System.Windows.Forms.Label();
            this.ClientCodeBox = new System.Windows.Forms.TextBox();
            this.AccountBox = new System.Windows.Forms.TextBox();
            this.Account = new System.Windows.Forms.Label();
            this.SecCode = new System.Windows.Forms.Label();
            this.SecCodeBox = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.ClassCodeBox = new System.Windows.Forms.ComboBox();
            this.SaveButton = new System.Windows.Forms.Button();
            this.Cancel_Button = new System.Windows.Forms.Button();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.EmulatorCB = new System.Windows.Forms.ComboBox();
            this.label13 = new System.Windows.Forms.Label();
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.OrderNumTextBox = new System.Windows.Forms.TextBox();
            this.NumberTextBox = new System.Windows.Forms.TextBox();
            ((System.ComponentModel.ISupportInitialize)(this.ErrorProvider1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dbTradeBindingSource)).BeginInit();
            this.groupBox2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.Quantity_NUD)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.Value_NUD)).BeginInit();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.BrokerCommission_NUD)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ClearingCommission_NUD)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.TechCenterCommission_NUD)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ExchangeCommission_NUD)).BeginInit();
            this.groupBox3.SuspendLayout();
            this.groupBox4.SuspendLayout();
            this.SuspendLayout();
            // 
            // ErrorProvider1
            // 
            this.ErrorProvider1.ContainerControl = this;
            this.ErrorProvider1.DataSource = this.dbTradeBindingSource;
            // 
            // dbTradeBindingSource
            // 
            this.dbTradeBindingSource.DataSource = typeof(IxriLia.Dialogs.TradingLogForm.dbTrade);
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.PriceTextBox);
            this.groupBox2.Controls.Add(this.dateTimePicker2);
            this.groupBox2.Controls.Add(this.label8);
            this.groupBox2.Controls.Add(this.label1);
            this.groupBox2.Controls.Add(this.OperationCB);
            this.groupBox2.Controls.Add(this.label7);
            this.groupBox2.Controls.Add(this.label5);
            this.groupBox2.Controls.Add(this.label6);
            this.groupBox2.Controls.Add(this.Quantity_NUD);
            this.groupBox2.Controls.Add(this.Value_NUD);
            this.groupBox2.Dock = System.Windows.Forms.DockStyle.Top;
            this.groupBox2.Location = new System.Drawing.Point(3, 130);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(399, 89);
            this.groupBox2.TabIndex = 2;
            this.groupBox2.TabStop = false;
            // 
            // PriceTextBox
            // 
            this.PriceTextBox.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.dbTradeBindingSource, "Price", true));
            this.PriceTextBox.Location = new System.Drawing.Point(112, 60);
            this.PriceTextBox.Name = "PriceTextBox";
            this.PriceTextBox.Size = new System.Drawing.Size(85, 20);
            this.PriceTextBox.TabIndex = 4;
            // 
            // dateTimePicker2
            // 
            this.dateTimePicker2.CustomFormat = "dd.MM.yyyy HH:mm:ss";
            this.dateTimePicker2.DataBindings.Add(new System.Windows.Forms.Binding("Value", this.dbTradeBindingSource, "DateTime", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.dateTimePicker2.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dateTimePicker2.Location = new System.Drawing.Point(112, 14);
            this.dateTimePicker2.Name = "dateTimePicker2";
            this.dateTimePicker2.Size = new System.Drawing.Size(140, 20);
            this.dateTimePicker2.TabIndex = 1;
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(6, 16);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(80, 13);
            this.label8.TabIndex = 46;
            this.label8.Text = "Дата и время:";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(6, 39);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(60, 13);
            this.label1.TabIndex = 36;
            this.label1.Text = "Операция:";
            // 
            // OperationCB
            // 
            this.OperationCB.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.OperationCB.FormattingEnabled = true;
            this.OperationCB.Items.AddRange(new object[] {
            "Покупка",
            "Продажа"});
            this.OperationCB.Location = new System.Drawing.Point(112, 37);
            this.OperationCB.Name = "OperationCB";
            this.OperationCB.Size = new System.Drawing.Size(85, 21);
            this.OperationCB.TabIndex = 2;
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(246, 64);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(45, 13);
            this.label7.TabIndex = 44;
            this.label7.Text = "Объем:";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(246, 40);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(44, 13);
            this.label5.TabIndex = 41;
            this.label5.Text = "Кол-во:";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(6, 63);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(36, 13);
            this.label6.TabIndex = 43;
            this.label6.Text = "Цена:";
            // 
            // Quantity_NUD
            // 
            this.Quantity_NUD.DataBindings.Add(new System.Windows.Forms.Binding("Value", this.dbTradeBindingSource, "Quantity", true));
            this.Quantity_NUD.Location = new System.Drawing.Point(302, 37);
            this.Quantity_NUD.Maximum = new decimal(new int[] {
            1000000000,
            0,
            0,
            0});
            this.Quantity_NUD.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.Quantity_NUD.Name = "Quantity_NUD";
            this.Quantity_NUD.Size = new System.Drawing.Size(85, 20);
            this.Quantity_NUD.TabIndex = 3;
            this.Quantity_NUD.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // Value_NUD
            // 
            this.Value_NUD.DataBindings.Add(new System.Windows.Forms.Binding("Value", this.dbTradeBindingSource, "Value", true));
            this.Value_NUD.DecimalPlaces = 2;
            this.Value_NUD.Location = new System.Drawing.Point(302, 60);
            this.Value_NUD.Maximum = new decimal(new int[] {
            1000000000,
            0,
            0,
            0});
            this.Value_NUD.Name = "Value_NUD";
            this.Value_NUD.Size = new System.Drawing.Size(85, 20);
            this.Value_NUD.TabIndex = 5;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.label9);
            this.groupBox1.Controls.Add(this.label12);
            this.groupBox1.Controls.Add(this.BrokerCommission_NUD);
            this.groupBox1.Controls.Add(this.label11);
            this.groupBox1.Controls.Add(this.ClearingCommission_NUD);
            this.groupBox1.Controls.Add(this.label10);
            this.groupBox1.Controls.Add(this.TechCenterCommission_NUD);
            this.groupBox1.Controls.Add(this.ExchangeCommission_NUD);
            this.groupBox1.Dock = System.Windows.Forms.DockStyle.Top;
            this.groupBox1.Location = new System.Drawing.Point(3, 219);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(399, 66);
            this.groupBox1.TabIndex = 3;
            this.groupBox1.TabStop = false;
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(6, 17);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(106, 13);
            this.label9.TabIndex = 47;
            this.label9.Text = "Комиссия брокера:";
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Location = new System.Drawing.Point(213, 40);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(78, 13);
            this.label12.TabIndex = 50;
            this.label12.Text = "ТЦ комиссия:";
            // 
            // BrokerCommission_NUD
            // 
            this.BrokerCommission_NUD.DataBindings.Add(new System.Windows.Forms.Binding("Value", this.dbTradeBindingSource, "BrokerCommission", true));
            this.BrokerCommission_NUD.DecimalPlaces = 2;
            this.BrokerCommission_NUD.Location = new System.Drawing.Point(112, 15);
            this.BrokerCommission_NUD.Maximum = new decimal(new int[] {
            1000000000,
            0,
            0,
            0});
            this.BrokerCommission_NUD.Name = "BrokerCommission_NUD";
            this.BrokerCommission_NUD.Size = new System.Drawing.Size(85, 20);
            this.BrokerCommission_NUD.TabIndex = 1;
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Location = new System.Drawing.Point(213, 17);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(81, 13);
            this.label11.TabIndex = 49;
            this.label11.Text = "ФБ комиссия:";
            // 
            // ClearingCommission_NUD
            // 
            this.ClearingCommission_NUD.DataBindings.Add(new System.Windows.Forms.Binding("Value", this.dbTradeBindingSource, "ClearingCommission", true));
            this.ClearingCommission_NUD.DecimalPlaces = 2;
            this.ClearingCommission_NUD.Location = new System.Drawing.Point(112, 38);
            this.ClearingCommission_NUD.Maximum = new decimal(new int[] {
            1000000000,
            0,
            0,
            0});
            this.ClearingCommission_NUD.Name = "ClearingCommission_NUD";
            this.ClearingCommission_NUD.Size = new System.Drawing.Size(85, 20);
            this.ClearingCommission_NUD.TabIndex = 3;
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(6, 40);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(91, 13);
            this.label10.TabIndex = 48;
            this.label10.Text = "Клир. комиссия:";
            // 
            // TechCenterCommission_NUD
            // 
            this.TechCenterCommission_NUD.DataBindings.Add(new System.Windows.Forms.Binding("Value", this.dbTradeBindingSource, "TechCenterCommission", true));
            this.TechCenterCommission_NUD.DecimalPlaces = 2;
            this.TechCenterCommission_NUD.Location = new System.Drawing.Point(302, 38);
            this.TechCenterCommission_NUD.Maximum = new decimal(new int[] {
            1000000000,
            0,
            0,
            0});
            this.TechCenterCommission_NUD.Name = "TechCenterCommission_NUD";
            this.TechCenterCommission_NUD.Size = new System.Drawing.Size(85, 20);
            this.TechCenterCommission_NUD.TabIndex = 4;
            // 
            // ExchangeCommission_NUD
            // 
            this.ExchangeCommission_NUD.DataBindings.Add(new System.Windows.Forms.Binding("Value", this.dbTradeBindingSource, "ExchangeCommission", true));
            this.ExchangeCommission_NUD.DecimalPlaces = 2;
            this.ExchangeCommission_NUD.Location = new System.Drawing.Point(302, 15);
            this.ExchangeCommission_NUD.Maximum = new decimal(new int[] {
            1000000000,
            0,
            0,
            0});
            this.ExchangeCommission_NUD.Name = "ExchangeCommission_NUD";
            this.ExchangeCommission_NUD.Size = new System.Drawing.Size(85, 20);
            this.ExchangeCommission_NUD.TabIndex = 2;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(206, 16);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(47, 13);
            this.label3.TabIndex = 40;
            this.label3.Text = "Заявка:";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(6, 16);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(44, 13);
            this.label2.TabIndex = 39;
            this.label2.Text = "Номер:";
            // 
            // ClientCode
            // 
            this.ClientCode.AutoSize = true;
            this.ClientCode.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.ClientCode.Location = new System.Drawing.Point(6, 40);
            this.ClientCode.Margin = new System.Windows.Forms.Padding(0, 0, 3, 0);
            this.ClientCode.Name = "ClientCode";
            this.ClientCode.Size = new System.Drawing.Size(73, 13);
            this.ClientCode.TabIndex = 32;
            this.ClientCode.Text = "Код клиента:";
            // 
            // ClientCodeBox
            // 
            this.ClientCodeBox.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.dbTradeBindingSource, "ClientCode", true));
            this.ClientCodeBox.Location = new System.Drawing.Point(82, 37);
            this.ClientCodeBox.Name = "ClientCodeBox";
            this.ClientCodeBox.Size = new System.Drawing.Size(112, 20);
            this.ClientCodeBox.TabIndex = 3;
            // 
            // AccountBox
            // 
            this.AccountBox.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.dbTradeBindingSource, "Account", true));
            this.AccountBox.Location = new System.Drawing.Point(276, 37);
            this.AccountBox.Name = "AccountBox";
            this.AccountBox.Size = new System.Drawing.Size(111, 20);
            this.AccountBox.TabIndex = 4;
            // 
            // Account
            // 
            this.Account.AutoSize = true;
            this.Account.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.Account.Location = new System.Drawing.Point(204, 40);
            this.Account.Margin = new System.Windows.Forms.Padding(0, 0, 3, 0);
            this.Account.Name = "Account";
            this.Account.Size = new System.Drawing.Size(33, 13);
            this.Account.TabIndex = 33;
            this.Account.Text = "Cчет:";
            // 
            // SecCode
            // 
            this.SecCode.AutoSize = true;
            this.SecCode.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.SecCode.Location = new System.Drawing.Point(6, 17);
            this.SecCode.Margin = new System.Windows.Forms.Padding(0, 0, 3, 0);
            this.SecCode.Name = "SecCode";
            this.SecCode.Size = new System.Drawing.Size(68, 13);
            this.SecCode.TabIndex = 29;
            this.SecCode.Text = "Код бумаги:";
            // 
            // SecCodeBox
            // 
            this.SecCodeBox.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.dbTradeBindingSource, "SecCode", true));
            this.SecCodeBox.Location = new System.Drawing.Point(82, 14);
            this.SecCodeBox.Name = "SecCodeBox";
            this.SecCodeBox.Size = new System.Drawing.Size(85, 20);
            this.SecCodeBox.TabIndex = 1;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(204, 17);
            this.label4.Margin = new System.Windows.Forms.Padding(0, 0, 3, 0);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(68, 13);
            this.label4.TabIndex = 31;
            this.label4.Text = "Код класса:";
            // 
            // ClassCodeBox
            // 
            this.ClassCodeBox.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.dbTradeBindingSource, "ClassCode", true));
            this.ClassCodeBox.FormattingEnabled = true;
            this.ClassCodeBox.Items.AddRange(new object[] {
            "TQBR",
            "TQOB",
            "SPBFUT",
            "SPBOPT",
            "TQIF",
            "TQTF",
            "SPBXM",
            "QJSIM"});
            this.ClassCodeBox.Location = new System.Drawing.Point(276, 14);
            this.ClassCodeBox.Name = "ClassCodeBox";
            this.ClassCodeBox.Size = new System.Drawing.Size(85, 21);
            this.ClassCodeBox.TabIndex = 2;
            // 
            // SaveButton
            // 
            this.SaveButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.SaveButton.Location = new System.Drawing.Point(116, 290);
            this.SaveButton.Name = "SaveButton";
            this.SaveButton.Size = new System.Drawing.Size(84, 27);
            this.SaveButton.TabIndex = 4;
            this.SaveButton.Text = "Сохранить";
            this.SaveButton.UseVisualStyleBackColor = true;
            this.SaveButton.Click += new System.EventHandler(this.SaveButton_Click);
            // 
            // Cancel_Button
            // 
            this.Cancel_Button.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.Cancel_Button.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.Cancel_Button.Location = new System.Drawing.Point(206, 290);
            this.Cancel_Button.Name = "Cancel_Button";
            this.Cancel_Button.Size = new System.Drawing.Size(84, 27);
            this.Cancel_Button.TabIndex = 5;
            this.Cancel_Button.Text = "Отмена";
            this.Cancel_Button.UseVisualStyleBackColor = true;
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.EmulatorCB);
            this.groupBox3.Controls.Add(this.label13);
            this.groupBox3.Controls.Add(this.SecCode);
            this.groupBox3.Controls.Add(this.ClassCodeBox);
            this.groupBox3.Controls.Add(this.label4);
            this.groupBox3.Controls.Add(this.SecCodeBox);
            this.groupBox3.Controls.Add(this.Account);
            this.groupBox3.Controls.Add(this.AccountBox);
            this.groupBox3.Controls.Add(this.ClientCodeBox);
            this.groupBox3.Controls.Add(this.ClientCode);
            this.groupBox3.Dock = System.Windows.Forms.DockStyle.Top;
            this.groupBox3.Location = new System.Drawing.Point(3, 3);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(399, 88);
            this.groupBox3.TabIndex = 0;
            this.groupBox3.TabStop = false;
            // 
            // EmulatorCB
            // 
            this.EmulatorCB.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.EmulatorCB.Items.AddRange(new object[] {
            "Реальные торги",
            "Имитация"});
            this.EmulatorCB.Location = new System.Drawing.Point(82, 60);
            this.EmulatorCB.Name = "EmulatorCB";
            this.EmulatorCB.Size = new System.Drawing.Size(112, 21);
            this.EmulatorCB.TabIndex = 5;
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.Location = new System.Drawing.Point(6, 63);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(45, 13);
            this.label13.TabIndex = 50;
            this.label13.Text = "Режим:";
            // 
            // groupBox4
            // 
            this.groupBox4.Controls.Add(this.OrderNumTextBox);
            this.groupBox4.Controls.Add(this.NumberTextBox);
            this.groupBox4.Controls.Add(this.label2);
            this.groupBox4.Controls.Add(this.label3);
            this.groupBox4.Dock = System.Windows.Forms.DockStyle.Top;
            this.groupBox4.Location = new System.Drawing.Point(3, 91);
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.Size = new System.Drawing.Size(399, 39);
            this.groupBox4.TabIndex = 1;
            this.groupBox4.TabStop = false;
            // 
            // OrderNumTextBox
            // 
            this.OrderNumTextBox.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.dbTradeBindingSource, "OrderNum", true));
            this.OrderNumTextBox.Location = new System.Drawing.Point(276, 13);
            this.OrderNumTextBox.Name = "OrderNumTextBox";
            this.OrderNumTextBox.Size = new System.Drawing.Size(111, 20);
            this.OrderNumTextBox.TabIndex = 2;
            // 
            // NumberTextBox
            // 
            this.NumberTextBox.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.dbTradeBindingSource, "TradeNum", true));
            this.NumberTextBox.Location = new System.Drawing.Point(82, 13);
            this.NumberTextBox.Name = "NumberTextBox";
            this.NumberTextBox.Size = new System.Drawing.Size(112, 20);
            this.NumberTextBox.TabIndex = 1;
            // 
            // TradingLogAddTrade
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(405, 324);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox4);
            this.Controls.Add(this.groupBox3);
            this.Controls.Add(this.Cancel_Button);
            this.Controls.Add(this.SaveButton);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "TradingLogAddTrade";
            this.Padding = new System.Windows.Forms.Padding(3);
            this.Text = "Добавление сделки";
            this.Load += new System.EventHandler(this.TradingLogAddTrade_Load);
            ((System.ComponentModel.ISupportInitialize)(this.ErrorProvider1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dbTradeBindingSource)).EndInit();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.Quantity_NUD)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.Value_NUD)).EndInit();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.BrokerCommission_NUD)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ClearingCommission_NUD)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.TechCenterCommission_NUD)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ExchangeCommission_NUD)).EndInit();
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.groupBox4.ResumeLayout(false);
            this.groupBox4.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.ErrorProvider ErrorProvider1;
        private System.Windows.Forms.Label SecCode;
        private System.Windows.Forms.TextBox SecCodeBox;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.ComboBox ClassCodeBox;
        private System.Windows.Forms.Label ClientCode;
        private System.Windows.Forms.TextBox ClientCodeBox;
        private System.Windows.Forms.TextBox AccountBox;
        private System.Windows.Forms.Label Account;
        private System.Windows.Forms.ComboBox OperationCB;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.NumericUpDown Quantity_NUD;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.NumericUpDown Value_NUD;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.NumericUpDown ExchangeCommission_NUD;
        private System.Windows.Forms.NumericUpDown TechCenterCommission_NUD;
        private System.Windows.Forms.NumericUpDown ClearingCommission_NUD;
        private System.Windows.Forms.NumericUpDown BrokerCommission_NUD;
        private System.Windows.Forms.Button Cancel_Button;
        private System.Windows.Forms.Button SaveButton;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.GroupBox groupBox4;
        private System.Windows.Forms.DateTimePicker dateTimePicker2;
        private System.Windows.Forms.ComboBox EmulatorCB;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.BindingSource dbTradeBindingSource;
        private System.Windows.Forms.TextBox PriceTextBox;
        private System.Windows.Forms.TextBox OrderNumTextBox;
        private System.Windows.Forms.TextBox NumberTextBox;
    }
}
