namespace IxriLia.Dialogs
{
    partial class AddStopOrderForm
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
            this.label1 = new System.Windows.Forms.Label();
            this.StopType_CB = new System.Windows.Forms.ComboBox();
            this.label3 = new System.Windows.Forms.Label();
            this.Quantity_NUD = new System.Windows.Forms.NumericUpDown();
            this.StopLimitGroupBox = new System.Windows.Forms.GroupBox();
            this.StopPriceInPercent_NUD = new System.Windows.Forms.NumericUpDown();
            this.StopPricePercent_Label = new System.Windows.Forms.Label();
            this.MarketPriceCheckBox = new System.Windows.Forms.CheckBox();
            this.Price_NUD = new System.Windows.Forms.NumericUpDown();
            this.StopPrice_NUD = new System.Windows.Forms.NumericUpDown();
            this.ЦенаLabel = new System.Windows.Forms.Label();
            this.StopPriceLabel = new System.Windows.Forms.Label();
            this.PriceOffset_NUD = new System.Windows.Forms.NumericUpDown();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.PricesBaseValue_Label = new System.Windows.Forms.Label();
            this.PricesBase_Label = new System.Windows.Forms.Label();
            this.StopExpireDays_NUD = new System.Windows.Forms.NumericUpDown();
            this.StopTypeWarning = new System.Windows.Forms.PictureBox();
            this.PricesBase_CB = new System.Windows.Forms.ComboBox();
            this.StopExpire_CB = new System.Windows.Forms.ComboBox();
            this.label2 = new System.Windows.Forms.Label();
            this.TakeProfitGroupBox = new System.Windows.Forms.GroupBox();
            this.TakePriceInPercent_NUD = new System.Windows.Forms.NumericUpDown();
            this.TakePriceInPercent_Label = new System.Windows.Forms.Label();
            this.TakePrice_NUD = new System.Windows.Forms.NumericUpDown();
            this.label5 = new System.Windows.Forms.Label();
            this.SpreadMarketCheckBox = new System.Windows.Forms.CheckBox();
            this.SpreadType_CB = new System.Windows.Forms.ComboBox();
            this.PriceOffsetType_CB = new System.Windows.Forms.ComboBox();
            this.label8 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.Spread_NUD = new System.Windows.Forms.NumericUpDown();
            this.PriceOffsetLabel = new System.Windows.Forms.Label();
            this.AddButton = new System.Windows.Forms.Button();
            this.AddStopCancelButton = new System.Windows.Forms.Button();
            this.LinkedOrderGroupBox = new System.Windows.Forms.GroupBox();
            this.LinkedOrderPriceInPercent_NUD = new System.Windows.Forms.NumericUpDown();
            this.LinkedOrderInPercent_Label = new System.Windows.Forms.Label();
            this.KillStopCheckBox = new System.Windows.Forms.CheckBox();
            this.LinkedOrderPrice_NUD = new System.Windows.Forms.NumericUpDown();
            this.label10 = new System.Windows.Forms.Label();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.SellRadioButton = new System.Windows.Forms.RadioButton();
            this.BuyRadioButton = new System.Windows.Forms.RadioButton();
            this.WarningToolTip = new System.Windows.Forms.ToolTip(this.components);
            this.ErrorProvider = new System.Windows.Forms.ErrorProvider(this.components);
            this.BSource = new System.Windows.Forms.BindingSource(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.Quantity_NUD)).BeginInit();
            this.StopLimitGroupBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.StopPriceInPercent_NUD)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.Price_NUD)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.StopPrice_NUD)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.PriceOffset_NUD)).BeginInit();
            this.groupBox2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.StopExpireDays_NUD)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.StopTypeWarning)).BeginInit();
            this.TakeProfitGroupBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.TakePriceInPercent_NUD)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.TakePrice_NUD)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.Spread_NUD)).BeginInit();
            this.LinkedOrderGroupBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.LinkedOrderPriceInPercent_NUD)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.LinkedOrderPrice_NUD)).BeginInit();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ErrorProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.BSource)).BeginInit();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(4, 16);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(97, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Тип стоп-заявки: ";
            // 
            // StopType_CB
            // 
            this.StopType_CB.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.StopType_CB.FormattingEnabled = true;
            this.StopType_CB.Location = new System.Drawing.Point(122, 13);
            this.StopType_CB.Name = "StopType_CB";
            this.StopType_CB.Size = new System.Drawing.Size(198, 21);
            this.StopType_CB.TabIndex = 1;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(4, 40);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(37, 13);
            this.label3.TabIndex = 4;
            this.label3.Text = "Лоты:";
            // 
            // Quantity_NUD
            // 
            this.Quantity_NUD.Location = new System.Drawing.Point(122, 38);
            this.Quantity_NUD.Maximum = new decimal(new int[] {
            10000000,
            0,
            0,
            0});
            this.Quantity_NUD.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.Quantity_NUD.Name = "Quantity_NUD";
            this.Quantity_NUD.Size = new System.Drawing.Size(61, 20);
            this.Quantity_NUD.TabIndex = 2;
            this.Quantity_NUD.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // StopLimitGroupBox
            // 
            this.StopLimitGroupBox.Controls.Add(this.StopPriceInPercent_NUD);
            this.StopLimitGroupBox.Controls.Add(this.StopPricePercent_Label);
            this.StopLimitGroupBox.Controls.Add(this.MarketPriceCheckBox);
            this.StopLimitGroupBox.Controls.Add(this.Price_NUD);
            this.StopLimitGroupBox.Controls.Add(this.StopPrice_NUD);
            this.StopLimitGroupBox.Controls.Add(this.ЦенаLabel);
            this.StopLimitGroupBox.Controls.Add(this.StopPriceLabel);
            this.StopLimitGroupBox.Dock = System.Windows.Forms.DockStyle.Top;
            this.StopLimitGroupBox.Location = new System.Drawing.Point(4, 153);
            this.StopLimitGroupBox.Name = "StopLimitGroupBox";
            this.StopLimitGroupBox.Size = new System.Drawing.Size(326, 89);
            this.StopLimitGroupBox.TabIndex = 2;
            this.StopLimitGroupBox.TabStop = false;
            this.StopLimitGroupBox.Text = "Стоп-лимит";
            // 
            // StopPriceInPercent_NUD
            // 
            this.StopPriceInPercent_NUD.DecimalPlaces = 2;
            this.StopPriceInPercent_NUD.Increment = new decimal(new int[] {
            1,
            0,
            0,
            131072});
            this.StopPriceInPercent_NUD.Location = new System.Drawing.Point(222, 18);
            this.StopPriceInPercent_NUD.Name = "StopPriceInPercent_NUD";
            this.StopPriceInPercent_NUD.Size = new System.Drawing.Size(60, 20);
            this.StopPriceInPercent_NUD.TabIndex = 2;
            // 
            // StopPricePercent_Label
            // 
            this.StopPricePercent_Label.AutoSize = true;
            this.StopPricePercent_Label.Location = new System.Drawing.Point(286, 20);
            this.StopPricePercent_Label.Name = "StopPricePercent_Label";
            this.StopPricePercent_Label.Size = new System.Drawing.Size(18, 13);
            this.StopPricePercent_Label.TabIndex = 4;
            this.StopPricePercent_Label.Text = "% ";
            // 
            // MarketPriceCheckBox
            // 
            this.MarketPriceCheckBox.AutoSize = true;
            this.MarketPriceCheckBox.Location = new System.Drawing.Point(9, 67);
            this.MarketPriceCheckBox.Name = "MarketPriceCheckBox";
            this.MarketPriceCheckBox.Size = new System.Drawing.Size(119, 17);
            this.MarketPriceCheckBox.TabIndex = 4;
            this.MarketPriceCheckBox.Text = "По рыночной цене";
            this.MarketPriceCheckBox.UseVisualStyleBackColor = true;
            // 
            // Price_NUD
            // 
            this.Price_NUD.Location = new System.Drawing.Point(122, 42);
            this.Price_NUD.Name = "Price_NUD";
            this.Price_NUD.Size = new System.Drawing.Size(91, 20);
            this.Price_NUD.TabIndex = 3;
            // 
            // StopPrice_NUD
            // 
            this.StopPrice_NUD.Location = new System.Drawing.Point(122, 18);
            this.StopPrice_NUD.Name = "StopPrice_NUD";
            this.StopPrice_NUD.Size = new System.Drawing.Size(91, 20);
            this.StopPrice_NUD.TabIndex = 1;
            // 
            // ЦенаLabel
            // 
            this.ЦенаLabel.AutoSize = true;
            this.ЦенаLabel.Location = new System.Drawing.Point(6, 44);
            this.ЦенаLabel.Name = "ЦенаLabel";
            this.ЦенаLabel.Size = new System.Drawing.Size(39, 13);
            this.ЦенаLabel.TabIndex = 0;
            this.ЦенаLabel.Text = "Цена: ";
            // 
            // StopPriceLabel
            // 
            this.StopPriceLabel.AutoSize = true;
            this.StopPriceLabel.Location = new System.Drawing.Point(6, 20);
            this.StopPriceLabel.Name = "StopPriceLabel";
            this.StopPriceLabel.Size = new System.Drawing.Size(64, 13);
            this.StopPriceLabel.TabIndex = 0;
            this.StopPriceLabel.Text = "Стоп-цена: ";
            // 
            // PriceOffset_NUD
            // 
            this.PriceOffset_NUD.Location = new System.Drawing.Point(122, 42);
            this.PriceOffset_NUD.Maximum = new decimal(new int[] {
            1000000,
            0,
            0,
            0});
            this.PriceOffset_NUD.Minimum = new decimal(new int[] {
            1000000,
            0,
            0,
            -2147483648});
            this.PriceOffset_NUD.Name = "PriceOffset_NUD";
            this.PriceOffset_NUD.Size = new System.Drawing.Size(91, 20);
            this.PriceOffset_NUD.TabIndex = 3;
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.PricesBaseValue_Label);
            this.groupBox2.Controls.Add(this.PricesBase_Label);
            this.groupBox2.Controls.Add(this.StopExpireDays_NUD);
            this.groupBox2.Controls.Add(this.StopTypeWarning);
            this.groupBox2.Controls.Add(this.PricesBase_CB);
            this.groupBox2.Controls.Add(this.StopExpire_CB);
            this.groupBox2.Controls.Add(this.label2);
            this.groupBox2.Controls.Add(this.label1);
            this.groupBox2.Controls.Add(this.StopType_CB);
            this.groupBox2.Controls.Add(this.Quantity_NUD);
            this.groupBox2.Controls.Add(this.label3);
            this.groupBox2.Dock = System.Windows.Forms.DockStyle.Top;
            this.groupBox2.Location = new System.Drawing.Point(4, 39);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(326, 114);
            this.groupBox2.TabIndex = 1;
            this.groupBox2.TabStop = false;
            // 
            // PricesBaseValue_Label
            // 
            this.PricesBaseValue_Label.AutoSize = true;
            this.PricesBaseValue_Label.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.PricesBaseValue_Label.Location = new System.Drawing.Point(236, 88);
            this.PricesBaseValue_Label.Name = "PricesBaseValue_Label";
            this.PricesBaseValue_Label.Size = new System.Drawing.Size(32, 13);
            this.PricesBaseValue_Label.TabIndex = 40;
            this.PricesBaseValue_Label.Text = "0.00";
            // 
            // PricesBase_Label
            // 
            this.PricesBase_Label.AutoSize = true;
            this.PricesBase_Label.Location = new System.Drawing.Point(4, 88);
            this.PricesBase_Label.Name = "PricesBase_Label";
            this.PricesBase_Label.Size = new System.Drawing.Size(99, 13);
            this.PricesBase_Label.TabIndex = 39;
            this.PricesBase_Label.Text = "База расчета цен:";
            // 
            // StopExpireDays_NUD
            // 
            this.StopExpireDays_NUD.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.StopExpireDays_NUD.Location = new System.Drawing.Point(222, 61);
            this.StopExpireDays_NUD.Maximum = new decimal(new int[] {
            365,
            0,
            0,
            0});
            this.StopExpireDays_NUD.Name = "StopExpireDays_NUD";
            this.StopExpireDays_NUD.Size = new System.Drawing.Size(60, 20);
            this.StopExpireDays_NUD.TabIndex = 38;
            // 
            // StopTypeWarning
            // 
            this.StopTypeWarning.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.StopTypeWarning.Cursor = System.Windows.Forms.Cursors.Help;
            this.StopTypeWarning.Image = global::IxriLia.Properties.Resources.warning_16;
            this.StopTypeWarning.Location = new System.Drawing.Point(100, 15);
            this.StopTypeWarning.Name = "StopTypeWarning";
            this.StopTypeWarning.Size = new System.Drawing.Size(17, 17);
            this.StopTypeWarning.TabIndex = 35;
            this.StopTypeWarning.TabStop = false;
            // 
            // PricesBase_CB
            // 
            this.PricesBase_CB.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.PricesBase_CB.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.PricesBase_CB.FormattingEnabled = true;
            this.PricesBase_CB.Location = new System.Drawing.Point(122, 85);
            this.PricesBase_CB.Name = "PricesBase_CB";
            this.PricesBase_CB.Size = new System.Drawing.Size(110, 21);
            this.PricesBase_CB.TabIndex = 34;
            // 
            // StopExpire_CB
            // 
            this.StopExpire_CB.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.StopExpire_CB.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.StopExpire_CB.FormattingEnabled = true;
            this.StopExpire_CB.Location = new System.Drawing.Point(122, 61);
            this.StopExpire_CB.Name = "StopExpire_CB";
            this.StopExpire_CB.Size = new System.Drawing.Size(91, 21);
            this.StopExpire_CB.TabIndex = 34;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(4, 64);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(85, 13);
            this.label2.TabIndex = 33;
            this.label2.Text = "Срок действия:";
            // 
            // TakeProfitGroupBox
            // 
            this.TakeProfitGroupBox.Controls.Add(this.TakePriceInPercent_NUD);
            this.TakeProfitGroupBox.Controls.Add(this.TakePriceInPercent_Label);
            this.TakeProfitGroupBox.Controls.Add(this.TakePrice_NUD);
            this.TakeProfitGroupBox.Controls.Add(this.label5);
            this.TakeProfitGroupBox.Controls.Add(this.SpreadMarketCheckBox);
            this.TakeProfitGroupBox.Controls.Add(this.SpreadType_CB);
            this.TakeProfitGroupBox.Controls.Add(this.PriceOffsetType_CB);
            this.TakeProfitGroupBox.Controls.Add(this.label8);
            this.TakeProfitGroupBox.Controls.Add(this.label7);
            this.TakeProfitGroupBox.Controls.Add(this.label6);
            this.TakeProfitGroupBox.Controls.Add(this.Spread_NUD);
            this.TakeProfitGroupBox.Controls.Add(this.PriceOffset_NUD);
            this.TakeProfitGroupBox.Controls.Add(this.PriceOffsetLabel);
            this.TakeProfitGroupBox.Dock = System.Windows.Forms.DockStyle.Top;
            this.TakeProfitGroupBox.Location = new System.Drawing.Point(4, 242);
            this.TakeProfitGroupBox.Name = "TakeProfitGroupBox";
            this.TakeProfitGroupBox.Size = new System.Drawing.Size(326, 113);
            this.TakeProfitGroupBox.TabIndex = 3;
            this.TakeProfitGroupBox.TabStop = false;
            this.TakeProfitGroupBox.Text = "Тейк-профит";
            // 
            // TakePriceInPercent_NUD
            // 
            this.TakePriceInPercent_NUD.DecimalPlaces = 2;
            this.TakePriceInPercent_NUD.Increment = new decimal(new int[] {
            1,
            0,
            0,
            131072});
            this.TakePriceInPercent_NUD.Location = new System.Drawing.Point(222, 18);
            this.TakePriceInPercent_NUD.Name = "TakePriceInPercent_NUD";
            this.TakePriceInPercent_NUD.Size = new System.Drawing.Size(60, 20);
            this.TakePriceInPercent_NUD.TabIndex = 2;
            // 
            // TakePriceInPercent_Label
            // 
            this.TakePriceInPercent_Label.AutoSize = true;
            this.TakePriceInPercent_Label.Location = new System.Drawing.Point(286, 20);
            this.TakePriceInPercent_Label.Name = "TakePriceInPercent_Label";
            this.TakePriceInPercent_Label.Size = new System.Drawing.Size(18, 13);
            this.TakePriceInPercent_Label.TabIndex = 4;
            this.TakePriceInPercent_Label.Text = "% ";
            // 
            // TakePrice_NUD
            // 
            this.TakePrice_NUD.Location = new System.Drawing.Point(122, 18);
            this.TakePrice_NUD.Name = "TakePrice_NUD";
            this.TakePrice_NUD.Size = new System.Drawing.Size(91, 20);
            this.TakePrice_NUD.TabIndex = 1;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(6, 20);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(102, 13);
            this.label5.TabIndex = 6;
            this.label5.Text = "Тейк-профит цена:";
            // 
            // SpreadMarketCheckBox
            // 
            this.SpreadMarketCheckBox.AutoSize = true;
            this.SpreadMarketCheckBox.Location = new System.Drawing.Point(9, 91);
            this.SpreadMarketCheckBox.Name = "SpreadMarketCheckBox";
            this.SpreadMarketCheckBox.Size = new System.Drawing.Size(119, 17);
            this.SpreadMarketCheckBox.TabIndex = 7;
            this.SpreadMarketCheckBox.Text = "По рыночной цене";
            this.SpreadMarketCheckBox.UseVisualStyleBackColor = true;
            // 
            // SpreadType_CB
            // 
            this.SpreadType_CB.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.SpreadType_CB.FormattingEnabled = true;
            this.SpreadType_CB.Items.AddRange(new object[] {
            "Пунктах",
            "Процентах"});
            this.SpreadType_CB.Location = new System.Drawing.Point(238, 65);
            this.SpreadType_CB.Name = "SpreadType_CB";
            this.SpreadType_CB.Size = new System.Drawing.Size(82, 21);
            this.SpreadType_CB.TabIndex = 6;
            // 
            // PriceOffsetType_CB
            // 
            this.PriceOffsetType_CB.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.PriceOffsetType_CB.FormattingEnabled = true;
            this.PriceOffsetType_CB.Items.AddRange(new object[] {
            "Пунктах",
            "Процентах"});
            this.PriceOffsetType_CB.Location = new System.Drawing.Point(238, 41);
            this.PriceOffsetType_CB.Name = "PriceOffsetType_CB";
            this.PriceOffsetType_CB.Size = new System.Drawing.Size(82, 21);
            this.PriceOffsetType_CB.TabIndex = 4;
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(219, 68);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(13, 13);
            this.label8.TabIndex = 2;
            this.label8.Text = "в";
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(219, 44);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(13, 13);
            this.label7.TabIndex = 2;
            this.label7.Text = "в";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(6, 68);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(93, 13);
            this.label6.TabIndex = 1;
            this.label6.Text = "Защитный спрэд";
            // 
            // Spread_NUD
            // 
            this.Spread_NUD.Location = new System.Drawing.Point(122, 66);
            this.Spread_NUD.Maximum = new decimal(new int[] {
            1000000,
            0,
            0,
            0});
            this.Spread_NUD.Minimum = new decimal(new int[] {
            1000000,
            0,
            0,
            -2147483648});
            this.Spread_NUD.Name = "Spread_NUD";
            this.Spread_NUD.Size = new System.Drawing.Size(91, 20);
            this.Spread_NUD.TabIndex = 5;
            // 
            // PriceOffsetLabel
            // 
            this.PriceOffsetLabel.AutoSize = true;
            this.PriceOffsetLabel.Location = new System.Drawing.Point(6, 44);
            this.PriceOffsetLabel.Name = "PriceOffsetLabel";
            this.PriceOffsetLabel.Size = new System.Drawing.Size(103, 13);
            this.PriceOffsetLabel.TabIndex = 0;
            this.PriceOffsetLabel.Text = "Отступ от min (max)";
            // 
            // AddButton
            // 
            this.AddButton.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.AddButton.Location = new System.Drawing.Point(53, 427);
            this.AddButton.Name = "AddButton";
            this.AddButton.Size = new System.Drawing.Size(143, 27);
            this.AddButton.TabIndex = 5;
            this.AddButton.Text = "Создать стоп-заявку";
            this.AddButton.UseVisualStyleBackColor = true;
            this.AddButton.Click += new System.EventHandler(this.AddButton_Click);
            // 
            // AddStopCancelButton
            // 
            this.AddStopCancelButton.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.AddStopCancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.AddStopCancelButton.Location = new System.Drawing.Point(205, 427);
            this.AddStopCancelButton.Name = "AddStopCancelButton";
            this.AddStopCancelButton.Size = new System.Drawing.Size(75, 27);
            this.AddStopCancelButton.TabIndex = 6;
            this.AddStopCancelButton.Text = "Отмена";
            this.AddStopCancelButton.UseVisualStyleBackColor = true;
            // 
            // LinkedOrderGroupBox
            // 
            this.LinkedOrderGroupBox.Controls.Add(this.LinkedOrderPriceInPercent_NUD);
            this.LinkedOrderGroupBox.Controls.Add(this.LinkedOrderInPercent_Label);
            this.LinkedOrderGroupBox.Controls.Add(this.KillStopCheckBox);
            this.LinkedOrderGroupBox.Controls.Add(this.LinkedOrderPrice_NUD);
            this.LinkedOrderGroupBox.Controls.Add(this.label10);
            this.LinkedOrderGroupBox.Dock = System.Windows.Forms.DockStyle.Top;
            this.LinkedOrderGroupBox.Location = new System.Drawing.Point(4, 355);
            this.LinkedOrderGroupBox.Name = "LinkedOrderGroupBox";
            this.LinkedOrderGroupBox.Size = new System.Drawing.Size(326, 66);
            this.LinkedOrderGroupBox.TabIndex = 4;
            this.LinkedOrderGroupBox.TabStop = false;
            this.LinkedOrderGroupBox.Text = "Связанная заявка";
            // 
            // LinkedOrderPriceInPercent_NUD
            // 
            this.LinkedOrderPriceInPercent_NUD.DecimalPlaces = 2;
            this.LinkedOrderPriceInPercent_NUD.Increment = new decimal(new int[] {
            1,
            0,
            0,
            131072});
            this.LinkedOrderPriceInPercent_NUD.Location = new System.Drawing.Point(222, 18);
            this.LinkedOrderPriceInPercent_NUD.Name = "LinkedOrderPriceInPercent_NUD";
            this.LinkedOrderPriceInPercent_NUD.Size = new System.Drawing.Size(60, 20);
            this.LinkedOrderPriceInPercent_NUD.TabIndex = 2;
            // 
            // LinkedOrderInPercent_Label
            // 
            this.LinkedOrderInPercent_Label.AutoSize = true;
            this.LinkedOrderInPercent_Label.Location = new System.Drawing.Point(286, 20);
            this.LinkedOrderInPercent_Label.Name = "LinkedOrderInPercent_Label";
            this.LinkedOrderInPercent_Label.Size = new System.Drawing.Size(18, 13);
            this.LinkedOrderInPercent_Label.TabIndex = 4;
            this.LinkedOrderInPercent_Label.Text = "% ";
            // 
            // KillStopCheckBox
            // 
            this.KillStopCheckBox.AutoSize = true;
            this.KillStopCheckBox.Location = new System.Drawing.Point(9, 43);
            this.KillStopCheckBox.Name = "KillStopCheckBox";
            this.KillStopCheckBox.Size = new System.Drawing.Size(299, 17);
            this.KillStopCheckBox.TabIndex = 3;
            this.KillStopCheckBox.Text = "Снять стоп-заявку при частичном исполнении заявки";
            this.KillStopCheckBox.UseVisualStyleBackColor = true;
            // 
            // LinkedOrderPrice_NUD
            // 
            this.LinkedOrderPrice_NUD.Location = new System.Drawing.Point(122, 18);
            this.LinkedOrderPrice_NUD.Name = "LinkedOrderPrice_NUD";
            this.LinkedOrderPrice_NUD.Size = new System.Drawing.Size(91, 20);
            this.LinkedOrderPrice_NUD.TabIndex = 1;
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(6, 20);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(75, 13);
            this.label10.TabIndex = 0;
            this.label10.Text = "Цена заявки:";
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.SellRadioButton);
            this.groupBox1.Controls.Add(this.BuyRadioButton);
            this.groupBox1.Dock = System.Windows.Forms.DockStyle.Top;
            this.groupBox1.Location = new System.Drawing.Point(4, 0);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(326, 39);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            // 
            // SellRadioButton
            // 
            this.SellRadioButton.AutoSize = true;
            this.SellRadioButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.SellRadioButton.Location = new System.Drawing.Point(176, 14);
            this.SellRadioButton.Name = "SellRadioButton";
            this.SellRadioButton.Size = new System.Drawing.Size(78, 17);
            this.SellRadioButton.TabIndex = 1;
            this.SellRadioButton.Text = "Продажа";
            this.SellRadioButton.UseVisualStyleBackColor = true;
            this.SellRadioButton.CheckedChanged += new System.EventHandler(this.SellRadioButton_CheckedChanged);
            // 
            // BuyRadioButton
            // 
            this.BuyRadioButton.AutoSize = true;
            this.BuyRadioButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.BuyRadioButton.Location = new System.Drawing.Point(65, 14);
            this.BuyRadioButton.Name = "BuyRadioButton";
            this.BuyRadioButton.Size = new System.Drawing.Size(75, 17);
            this.BuyRadioButton.TabIndex = 0;
            this.BuyRadioButton.Text = "Покупка";
            this.BuyRadioButton.UseVisualStyleBackColor = false;
            this.BuyRadioButton.CheckedChanged += new System.EventHandler(this.BuyRadioButton_CheckedChanged);
            // 
            // ErrorProvider
            // 
            this.ErrorProvider.ContainerControl = this;
            this.ErrorProvider.DataSource = this.BSource;
            // 
            // BSource
            // 
            this.BSource.DataSource = typeof(IxriLia.Dialogs.Model.StopOrderEditorModel);
            // 
            // AddStopOrderForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(334, 459);
            this.Controls.Add(this.LinkedOrderGroupBox);
            this.Controls.Add(this.AddStopCancelButton);
            this.Controls.Add(this.AddButton);
            this.Controls.Add(this.TakeProfitGroupBox);
            this.Controls.Add(this.StopLimitGroupBox);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AddStopOrderForm";
            this.Padding = new System.Windows.Forms.Padding(4, 0, 4, 4);
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Text = "Новая стоп-заявка";
            this.Load += new System.EventHandler(this.AddStopOrderForm_Load);
            ((System.ComponentModel.ISupportInitialize)(this.Quantity_NUD)).EndInit();
            this.StopLimitGroupBox.ResumeLayout(false);
            this.StopLimitGroupBox.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.StopPriceInPercent_NUD)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.Price_NUD)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.StopPrice_NUD)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.PriceOffset_NUD)).EndInit();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.StopExpireDays_NUD)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.StopTypeWarning)).EndInit();
            this.TakeProfitGroupBox.ResumeLayout(false);
            this.TakeProfitGroupBox.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.TakePriceInPercent_NUD)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.TakePrice_NUD)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.Spread_NUD)).EndInit();
            this.LinkedOrderGroupBox.ResumeLayout(false);
            this.LinkedOrderGroupBox.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.LinkedOrderPriceInPercent_NUD)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.LinkedOrderPrice_NUD)).EndInit();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ErrorProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.BSource)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ComboBox StopType_CB;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.NumericUpDown Quantity_NUD;
        private System.Windows.Forms.GroupBox StopLimitGroupBox;
        private System.Windows.Forms.NumericUpDown PriceOffset_NUD;
        private System.Windows.Forms.NumericUpDown StopPrice_NUD;
        private System.Windows.Forms.Label StopPriceLabel;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.GroupBox TakeProfitGroupBox;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.NumericUpDown Spread_NUD;
        private System.Windows.Forms.Label PriceOffsetLabel;
        private System.Windows.Forms.ComboBox SpreadType_CB;
        private System.Windows.Forms.ComboBox PriceOffsetType_CB;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.NumericUpDown Price_NUD;
        private System.Windows.Forms.CheckBox MarketPriceCheckBox;
        private System.Windows.Forms.Label ЦенаLabel;
        private System.Windows.Forms.CheckBox SpreadMarketCheckBox;
        private System.Windows.Forms.Button AddButton;
        private System.Windows.Forms.Button AddStopCancelButton;
        private System.Windows.Forms.GroupBox LinkedOrderGroupBox;
        private System.Windows.Forms.CheckBox KillStopCheckBox;
        private System.Windows.Forms.NumericUpDown LinkedOrderPrice_NUD;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.NumericUpDown TakePrice_NUD;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.RadioButton SellRadioButton;
        private System.Windows.Forms.RadioButton BuyRadioButton;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.ComboBox StopExpire_CB;
        private System.Windows.Forms.PictureBox StopTypeWarning;
        private System.Windows.Forms.ToolTip WarningToolTip;
        private System.Windows.Forms.NumericUpDown StopExpireDays_NUD;
        private System.Windows.Forms.BindingSource BSource;
        private System.Windows.Forms.Label StopPricePercent_Label;
        private System.Windows.Forms.NumericUpDown StopPriceInPercent_NUD;
        private System.Windows.Forms.NumericUpDown TakePriceInPercent_NUD;
        private System.Windows.Forms.Label TakePriceInPercent_Label;
        private System.Windows.Forms.NumericUpDown LinkedOrderPriceInPercent_NUD;
        private System.Windows.Forms.Label LinkedOrderInPercent_Label;
        private System.Windows.Forms.Label PricesBase_Label;
        private System.Windows.Forms.ComboBox PricesBase_CB;
        private System.Windows.Forms.Label PricesBaseValue_Label;
        private System.Windows.Forms.ErrorProvider ErrorProvider;
    }
}
