namespace IxriLia.Dialogs
{
    partial class AddOrderForm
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
            this.DirectionGroupBox = new System.Windows.Forms.GroupBox();
            this.SellRadioButton = new System.Windows.Forms.RadioButton();
            this.BuyRadioButton = new System.Windows.Forms.RadioButton();
            this.PriceGroupBox = new System.Windows.Forms.GroupBox();
            this.MarketPriceCheckBox = new System.Windows.Forms.CheckBox();
            this.PriceNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.QuantityGroupBox = new System.Windows.Forms.GroupBox();
            this.CalculateQuantityButton = new System.Windows.Forms.Button();
            this.VolumeTextBox = new System.Windows.Forms.TextBox();
            this.SetMaxButton = new System.Windows.Forms.Button();
            this.QuantityNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.IcebergGroupBox = new System.Windows.Forms.GroupBox();
            this.IcebergDelay_Label = new System.Windows.Forms.Label();
            this.IcebergAveragePriceTextBox = new IxriLia.Dialogs.Controls.AdvanceTextBox();
            this.IcebergPricesScatter_Label = new System.Windows.Forms.Label();
            this.IcebergPricesScatter_NUD = new System.Windows.Forms.NumericUpDown();
            this.IcebergLotsScatter_NUD = new System.Windows.Forms.NumericUpDown();
            this.IcebergLotsScatter_Label = new System.Windows.Forms.Label();
            this.IcebergVisLabel = new System.Windows.Forms.Label();
            this.IcebergDelay_NUD = new System.Windows.Forms.NumericUpDown();
            this.IcebergVisibleQuantityNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.IcebergCheckBox = new System.Windows.Forms.CheckBox();
            this.AddButton = new System.Windows.Forms.Button();
            this.ErrorProvider = new System.Windows.Forms.ErrorProvider(this.components);
            this.BSource = new System.Windows.Forms.BindingSource(this.components);
            this.LadderGroupBox = new System.Windows.Forms.GroupBox();
            this.LadderLotsMultiplierType_CB = new System.Windows.Forms.ComboBox();
            this.LadderInstantlyCreateOrders_CB = new System.Windows.Forms.CheckBox();
            this.LadderDirection_CB = new System.Windows.Forms.ComboBox();
            this.LadderDirection_Label = new System.Windows.Forms.Label();
            this.LadderFirstLevel_Label = new System.Windows.Forms.Label();
            this.LadderOrdersIndent_Label = new System.Windows.Forms.Label();
            this.LadderFirstLevelQuantity_NUD = new System.Windows.Forms.NumericUpDown();
            this.LadderStepValue_NUD = new System.Windows.Forms.NumericUpDown();
            this.LadderOrdersIndent_NUD = new System.Windows.Forms.NumericUpDown();
            this.LadderLotsMultiplier_NUD = new System.Windows.Forms.NumericUpDown();
            this.LadderOrdersIndentUnits_CB = new System.Windows.Forms.ComboBox();
            this.LadderStepUnits_CB = new System.Windows.Forms.ComboBox();
            this.LadderStep_Label = new System.Windows.Forms.Label();
            this.LadderCheckBox = new System.Windows.Forms.CheckBox();
            this.OptionsPanel = new System.Windows.Forms.Panel();
            this.RightPanel = new System.Windows.Forms.Panel();
            this.OrdersDGV = new System.Windows.Forms.DataGridView();
            this.numberDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.levelDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.priceDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.quantityDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.DeleteButtonColumn = new DataGridViewAdvancedButtonColumn();
            this.AlgoOrderPartBSource = new System.Windows.Forms.BindingSource(this.components);
            this.LeftPanel = new System.Windows.Forms.Panel();
            this.AlgoOrdersGroupBox = new System.Windows.Forms.GroupBox();
            this.QuantityPanel = new System.Windows.Forms.Panel();
            this.ButtonsPanel = new System.Windows.Forms.Panel();
            this.AddStopCancelButton = new System.Windows.Forms.Button();
            this.dataGridViewAdvancedButtonColumn1 = new DataGridViewAdvancedButtonColumn();
            this.DirectionGroupBox.SuspendLayout();
            this.PriceGroupBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.PriceNumericUpDown)).BeginInit();
            this.QuantityGroupBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.QuantityNumericUpDown)).BeginInit();
            this.IcebergGroupBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.IcebergPricesScatter_NUD)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.IcebergLotsScatter_NUD)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.IcebergDelay_NUD)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.IcebergVisibleQuantityNumericUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ErrorProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.BSource)).BeginInit();
            this.LadderGroupBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.LadderFirstLevelQuantity_NUD)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.LadderStepValue_NUD)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.LadderOrdersIndent_NUD)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.LadderLotsMultiplier_NUD)).BeginInit();
            this.OptionsPanel.SuspendLayout();
            this.RightPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.OrdersDGV)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.AlgoOrderPartBSource)).BeginInit();
            this.LeftPanel.SuspendLayout();
            this.AlgoOrdersGroupBox.SuspendLayout();
            this.QuantityPanel.SuspendLayout();
            this.ButtonsPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // DirectionGroupBox
            // 
            this.DirectionGroupBox.Controls.Add(this.SellRadioButton);
            this.DirectionGroupBox.Controls.Add(this.BuyRadioButton);
            this.DirectionGroupBox.Dock = System.Windows.Forms.DockStyle.Top;
            this.DirectionGroupBox.Location = new System.Drawing.Point(3, 0);
            this.DirectionGroupBox.Name = "DirectionGroupBox";
            this.DirectionGroupBox.Size = new System.Drawing.Size(314, 40);
            this.DirectionGroupBox.TabIndex = 0;
            this.DirectionGroupBox.TabStop = false;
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
            // PriceGroupBox
            // 
            this.PriceGroupBox.Controls.Add(this.MarketPriceCheckBox);
            this.PriceGroupBox.Controls.Add(this.PriceNumericUpDown);
            this.PriceGroupBox.Dock = System.Windows.Forms.DockStyle.Left;
            this.PriceGroupBox.Location = new System.Drawing.Point(0, 0);
            this.PriceGroupBox.Name = "PriceGroupBox";
            this.PriceGroupBox.Size = new System.Drawing.Size(115, 74);
            this.PriceGroupBox.TabIndex = 1;
            this.PriceGroupBox.TabStop = false;
            this.PriceGroupBox.Text = "Цена";
            // 
            // MarketPriceCheckBox
            // 
            this.MarketPriceCheckBox.AutoSize = true;
            this.MarketPriceCheckBox.Location = new System.Drawing.Point(7, 47);
            this.MarketPriceCheckBox.Name = "MarketPriceCheckBox";
            this.MarketPriceCheckBox.Size = new System.Drawing.Size(76, 17);
            this.MarketPriceCheckBox.TabIndex = 1;
            this.MarketPriceCheckBox.Text = "Рыночная";
            this.MarketPriceCheckBox.UseVisualStyleBackColor = true;
            // 
            // PriceNumericUpDown
            // 
            this.PriceNumericUpDown.Location = new System.Drawing.Point(7, 19);
            this.PriceNumericUpDown.Maximum = new decimal(new int[] { 10000000, 0, 0, 0 });
            this.PriceNumericUpDown.Name = "PriceNumericUpDown";
            this.PriceNumericUpDown.Size = new System.Drawing.Size(98, 20);
            this.PriceNumericUpDown.TabIndex = 0;
            // 
            // QuantityGroupBox
            // 
            this.QuantityGroupBox.Controls.Add(this.CalculateQuantityButton);
            this.QuantityGroupBox.Controls.Add(this.VolumeTextBox);
            this.QuantityGroupBox.Controls.Add(this.SetMaxButton);
            this.QuantityGroupBox.Controls.Add(this.QuantityNumericUpDown);
            this.QuantityGroupBox.Dock = System.Windows.Forms.DockStyle.Right;
            this.QuantityGroupBox.Location = new System.Drawing.Point(122, 0);
            this.QuantityGroupBox.Name = "QuantityGroupBox";
            this.QuantityGroupBox.Size = new System.Drawing.Size(192, 74);
            this.QuantityGroupBox.TabIndex = 2;
            this.QuantityGroupBox.TabStop = false;
            this.QuantityGroupBox.Text = "Количество / Объем";
            // 
            // CalculateQuantityButton
            // 
            this.CalculateQuantityButton.Location = new System.Drawing.Point(92, 43);
            this.CalculateQuantityButton.Name = "CalculateQuantityButton";
            this.CalculateQuantityButton.Size = new System.Drawing.Size(90, 25);
            this.CalculateQuantityButton.TabIndex = 4;
            this.CalculateQuantityButton.Text = "Задать кол-во";
            this.CalculateQuantityButton.UseVisualStyleBackColor = true;
            this.CalculateQuantityButton.Click += new System.EventHandler(this.CalculateQuantityButton_Click);
            // 
            // VolumeTextBox
            // 
            this.VolumeTextBox.Location = new System.Drawing.Point(92, 19);
            this.VolumeTextBox.Name = "VolumeTextBox";
            this.VolumeTextBox.Size = new System.Drawing.Size(90, 20);
            this.VolumeTextBox.TabIndex = 3;
            // 
            // SetMaxButton
            // 
            this.SetMaxButton.Location = new System.Drawing.Point(9, 43);
            this.SetMaxButton.Name = "SetMaxButton";
            this.SetMaxButton.Size = new System.Drawing.Size(75, 25);
            this.SetMaxButton.TabIndex = 2;
            this.SetMaxButton.Text = "Max:100";
            this.SetMaxButton.UseVisualStyleBackColor = true;
            this.SetMaxButton.Click += new System.EventHandler(this.SetMaxButton_Click);
            // 
            // QuantityNumericUpDown
            // 
            this.QuantityNumericUpDown.Location = new System.Drawing.Point(9, 19);
            this.QuantityNumericUpDown.Maximum = new decimal(new int[] { 10000000, 0, 0, 0 });
            this.QuantityNumericUpDown.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.QuantityNumericUpDown.Name = "QuantityNumericUpDown";
            this.QuantityNumericUpDown.Size = new System.Drawing.Size(75, 20);
            this.QuantityNumericUpDown.TabIndex = 1;
            this.QuantityNumericUpDown.Value = new decimal(new int[] { 1, 0, 0, 0 });
            // 
            // IcebergGroupBox
            // 
            this.IcebergGroupBox.Controls.Add(this.IcebergDelay_Label);
            this.IcebergGroupBox.Controls.Add(this.IcebergAveragePriceTextBox);
            this.IcebergGroupBox.Controls.Add(this.IcebergPricesScatter_Label);
            this.IcebergGroupBox.Controls.Add(this.IcebergPricesScatter_NUD);
            this.IcebergGroupBox.Controls.Add(this.IcebergLotsScatter_NUD);
            this.IcebergGroupBox.Controls.Add(this.IcebergLotsScatter_Label);
            this.IcebergGroupBox.Controls.Add(this.IcebergVisLabel);
            this.IcebergGroupBox.Controls.Add(this.IcebergDelay_NUD);
            this.IcebergGroupBox.Controls.Add(this.IcebergVisibleQuantityNumericUpDown);
            this.IcebergGroupBox.Dock = System.Windows.Forms.DockStyle.Top;
            this.IcebergGroupBox.Location = new System.Drawing.Point(3, 156);
            this.IcebergGroupBox.Name = "IcebergGroupBox";
            this.IcebergGroupBox.Size = new System.Drawing.Size(314, 116);
            this.IcebergGroupBox.TabIndex = 3;
            this.IcebergGroupBox.TabStop = false;
            this.IcebergGroupBox.Text = "Айсберг-заявка";
            // 
            // IcebergDelay_Label
            // 
            this.IcebergDelay_Label.AutoSize = true;
            this.IcebergDelay_Label.Location = new System.Drawing.Point(5, 90);
            this.IcebergDelay_Label.Name = "IcebergDelay_Label";
            this.IcebergDelay_Label.Size = new System.Drawing.Size(83, 13);
            this.IcebergDelay_Label.TabIndex = 6;
            this.IcebergDelay_Label.Text = "Интервал, сек:";
            // 
            // IcebergAveragePriceTextBox
            // 
            this.IcebergAveragePriceTextBox.BackColor = System.Drawing.SystemColors.Window;
            this.IcebergAveragePriceTextBox.Enabled = false;
            this.IcebergAveragePriceTextBox.Location = new System.Drawing.Point(214, 64);
            this.IcebergAveragePriceTextBox.Name = "IcebergAveragePriceTextBox";
            this.IcebergAveragePriceTextBox.ReadOnly = true;
            this.IcebergAveragePriceTextBox.Size = new System.Drawing.Size(90, 20);
            this.IcebergAveragePriceTextBox.TabIndex = 5;
            this.IcebergAveragePriceTextBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // IcebergPricesScatter_Label
            // 
            this.IcebergPricesScatter_Label.AutoSize = true;
            this.IcebergPricesScatter_Label.Location = new System.Drawing.Point(5, 66);
            this.IcebergPricesScatter_Label.Name = "IcebergPricesScatter_Label";
            this.IcebergPricesScatter_Label.Size = new System.Drawing.Size(88, 13);
            this.IcebergPricesScatter_Label.TabIndex = 5;
            this.IcebergPricesScatter_Label.Text = "Разброс цен, %:";
            // 
            // IcebergPricesScatter_NUD
            // 
            this.IcebergPricesScatter_NUD.DecimalPlaces = 2;
            this.IcebergPricesScatter_NUD.Increment = new decimal(new int[] { 1, 0, 0, 131072 });
            this.IcebergPricesScatter_NUD.Location = new System.Drawing.Point(131, 64);
            this.IcebergPricesScatter_NUD.Name = "IcebergPricesScatter_NUD";
            this.IcebergPricesScatter_NUD.Size = new System.Drawing.Size(75, 20);
            this.IcebergPricesScatter_NUD.TabIndex = 3;
            // 
            // IcebergLotsScatter_NUD
            // 
            this.IcebergLotsScatter_NUD.DecimalPlaces = 2;
            this.IcebergLotsScatter_NUD.Increment = new decimal(new int[] { 5, 0, 0, 0 });
            this.IcebergLotsScatter_NUD.Location = new System.Drawing.Point(131, 40);
            this.IcebergLotsScatter_NUD.Name = "IcebergLotsScatter_NUD";
            this.IcebergLotsScatter_NUD.Size = new System.Drawing.Size(75, 20);
            this.IcebergLotsScatter_NUD.TabIndex = 2;
            // 
            // IcebergLotsScatter_Label
            // 
            this.IcebergLotsScatter_Label.AutoSize = true;
            this.IcebergLotsScatter_Label.Location = new System.Drawing.Point(5, 42);
            this.IcebergLotsScatter_Label.Name = "IcebergLotsScatter_Label";
            this.IcebergLotsScatter_Label.Size = new System.Drawing.Size(99, 13);
            this.IcebergLotsScatter_Label.TabIndex = 3;
            this.IcebergLotsScatter_Label.Text = "Разброс лотов, %:";
            // 
            // IcebergVisLabel
            // 
            this.IcebergVisLabel.AutoSize = true;
            this.IcebergVisLabel.Location = new System.Drawing.Point(5, 18);
            this.IcebergVisLabel.Name = "IcebergVisLabel";
            this.IcebergVisLabel.Size = new System.Drawing.Size(91, 13);
            this.IcebergVisLabel.TabIndex = 2;
            this.IcebergVisLabel.Text = "Видимое кол-во:";
            // 
            // IcebergDelay_NUD
            // 
            this.IcebergDelay_NUD.Location = new System.Drawing.Point(131, 88);
            this.IcebergDelay_NUD.Maximum = new decimal(new int[] { 86400, 0, 0, 0 });
            this.IcebergDelay_NUD.Name = "IcebergDelay_NUD";
            this.IcebergDelay_NUD.Size = new System.Drawing.Size(75, 20);
            this.IcebergDelay_NUD.TabIndex = 4;
            this.IcebergDelay_NUD.Value = new decimal(new int[] { 1, 0, 0, 0 });
            // 
            // IcebergVisibleQuantityNumericUpDown
            // 
            this.IcebergVisibleQuantityNumericUpDown.Location = new System.Drawing.Point(131, 16);
            this.IcebergVisibleQuantityNumericUpDown.Maximum = new decimal(new int[] { 10000000, 0, 0, 0 });
            this.IcebergVisibleQuantityNumericUpDown.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.IcebergVisibleQuantityNumericUpDown.Name = "IcebergVisibleQuantityNumericUpDown";
            this.IcebergVisibleQuantityNumericUpDown.Size = new System.Drawing.Size(75, 20);
            this.IcebergVisibleQuantityNumericUpDown.TabIndex = 1;
            this.IcebergVisibleQuantityNumericUpDown.Value = new decimal(new int[] { 1, 0, 0, 0 });
            // 
            // IcebergCheckBox
            // 
            this.IcebergCheckBox.AutoSize = true;
            this.IcebergCheckBox.Location = new System.Drawing.Point(7, 17);
            this.IcebergCheckBox.Name = "IcebergCheckBox";
            this.IcebergCheckBox.Size = new System.Drawing.Size(107, 17);
            this.IcebergCheckBox.TabIndex = 1;
            this.IcebergCheckBox.Text = "Айсберг-заявка";
            this.IcebergCheckBox.UseVisualStyleBackColor = true;
            // 
            // AddButton
            // 
            this.AddButton.Location = new System.Drawing.Point(1, 1);
            this.AddButton.Name = "AddButton";
            this.AddButton.Size = new System.Drawing.Size(114, 27);
            this.AddButton.TabIndex = 5;
            this.AddButton.Text = "Создать заявку";
            this.AddButton.UseVisualStyleBackColor = true;
            this.AddButton.Click += new System.EventHandler(this.AddButton_Click);
            // 
            // ErrorProvider
            // 
            this.ErrorProvider.ContainerControl = this;
            this.ErrorProvider.DataSource = this.BSource;
            // 
            // BSource
            // 
            this.BSource.DataSource = typeof(IxriLia.Dialogs.Model.OrderEditorModel);
            // 
            // LadderGroupBox
            // 
            this.LadderGroupBox.Controls.Add(this.LadderLotsMultiplierType_CB);
            this.LadderGroupBox.Controls.Add(this.LadderInstantlyCreateOrders_CB);
            this.LadderGroupBox.Controls.Add(this.LadderDirection_CB);
            this.LadderGroupBox.Controls.Add(this.LadderDirection_Label);
            this.LadderGroupBox.Controls.Add(this.LadderFirstLevel_Label);
            this.LadderGroupBox.Controls.Add(this.LadderOrdersIndent_Label);
            this.LadderGroupBox.Controls.Add(this.LadderFirstLevelQuantity_NUD);
            this.LadderGroupBox.Controls.Add(this.LadderStepValue_NUD);
            this.LadderGroupBox.Controls.Add(this.LadderOrdersIndent_NUD);
            this.LadderGroupBox.Controls.Add(this.LadderLotsMultiplier_NUD);
            this.LadderGroupBox.Controls.Add(this.LadderOrdersIndentUnits_CB);
            this.LadderGroupBox.Controls.Add(this.LadderStepUnits_CB);
            this.LadderGroupBox.Controls.Add(this.LadderStep_Label);
            this.LadderGroupBox.Dock = System.Windows.Forms.DockStyle.Top;
            this.LadderGroupBox.Location = new System.Drawing.Point(3, 272);
            this.LadderGroupBox.Name = "LadderGroupBox";
            this.LadderGroupBox.Size = new System.Drawing.Size(314, 140);
            this.LadderGroupBox.TabIndex = 4;
            this.LadderGroupBox.TabStop = false;
            this.LadderGroupBox.Text = "Лестница заявок";
            // 
            // LadderLotsMultiplierType_CB
            // 
            this.LadderLotsMultiplierType_CB.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.LadderLotsMultiplierType_CB.FormattingEnabled = true;
            this.LadderLotsMultiplierType_CB.Items.AddRange(new object[] {
            "x",
            "+",
            "-"});
            this.LadderLotsMultiplierType_CB.Location = new System.Drawing.Point(214, 63);
            this.LadderLotsMultiplierType_CB.Name = "LadderLotsMultiplierType_CB";
            this.LadderLotsMultiplierType_CB.Size = new System.Drawing.Size(30, 21);
            this.LadderLotsMultiplierType_CB.TabIndex = 4;
            // 
            // LadderInstantlyCreateOrders_CB
            // 
            this.LadderInstantlyCreateOrders_CB.AutoSize = true;
            this.LadderInstantlyCreateOrders_CB.Location = new System.Drawing.Point(8, 41);
            this.LadderInstantlyCreateOrders_CB.Name = "LadderInstantlyCreateOrders_CB";
            this.LadderInstantlyCreateOrders_CB.Size = new System.Drawing.Size(218, 17);
            this.LadderInstantlyCreateOrders_CB.TabIndex = 2;
            this.LadderInstantlyCreateOrders_CB.Text = "Сразу создавать заявки против цены";
            this.LadderInstantlyCreateOrders_CB.UseVisualStyleBackColor = true;
            // 
            // LadderDirection_CB
            // 
            this.LadderDirection_CB.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.LadderDirection_CB.FormattingEnabled = true;
            this.LadderDirection_CB.Items.AddRange(new object[] {
            "За ценой",
            "Против цены"});
            this.LadderDirection_CB.Location = new System.Drawing.Point(100, 15);
            this.LadderDirection_CB.Name = "LadderDirection_CB";
            this.LadderDirection_CB.Size = new System.Drawing.Size(106, 21);
            this.LadderDirection_CB.TabIndex = 1;
            // 
            // LadderDirection_Label
            // 
            this.LadderDirection_Label.AutoSize = true;
            this.LadderDirection_Label.Location = new System.Drawing.Point(5, 18);
            this.LadderDirection_Label.Name = "LadderDirection_Label";
            this.LadderDirection_Label.Size = new System.Drawing.Size(78, 13);
            this.LadderDirection_Label.TabIndex = 9;
            this.LadderDirection_Label.Text = "Направление:";
            // 
            // LadderFirstLevel_Label
            // 
            this.LadderFirstLevel_Label.AutoSize = true;
            this.LadderFirstLevel_Label.Location = new System.Drawing.Point(5, 66);
            this.LadderFirstLevel_Label.Name = "LadderFirstLevel_Label";
            this.LadderFirstLevel_Label.Size = new System.Drawing.Size(115, 13);
            this.LadderFirstLevel_Label.TabIndex = 8;
            this.LadderFirstLevel_Label.Text = "Лоты первой заявки:";
            // 
            // LadderOrdersIndent_Label
            // 
            this.LadderOrdersIndent_Label.AutoSize = true;
            this.LadderOrdersIndent_Label.Location = new System.Drawing.Point(5, 114);
            this.LadderOrdersIndent_Label.Name = "LadderOrdersIndent_Label";
            this.LadderOrdersIndent_Label.Size = new System.Drawing.Size(113, 13);
            this.LadderOrdersIndent_Label.TabIndex = 6;
            this.LadderOrdersIndent_Label.Text = "Отступ цены заявки:";
            // 
            // LadderFirstLevelQuantity_NUD
            // 
            this.LadderFirstLevelQuantity_NUD.Location = new System.Drawing.Point(131, 64);
            this.LadderFirstLevelQuantity_NUD.Maximum = new decimal(new int[] { 10000000, 0, 0, 0 });
            this.LadderFirstLevelQuantity_NUD.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.LadderFirstLevelQuantity_NUD.Name = "LadderFirstLevelQuantity_NUD";
            this.LadderFirstLevelQuantity_NUD.Size = new System.Drawing.Size(75, 20);
            this.LadderFirstLevelQuantity_NUD.TabIndex = 3;
            this.LadderFirstLevelQuantity_NUD.Value = new decimal(new int[] { 1, 0, 0, 0 });
            // 
            // LadderStepValue_NUD
            // 
            this.LadderStepValue_NUD.DecimalPlaces = 2;
            this.LadderStepValue_NUD.Location = new System.Drawing.Point(131, 88);
            this.LadderStepValue_NUD.Name = "LadderStepValue_NUD";
            this.LadderStepValue_NUD.Size = new System.Drawing.Size(75, 20);
            this.LadderStepValue_NUD.TabIndex = 6;
            // 
            // LadderOrdersIndent_NUD
            // 
            this.LadderOrdersIndent_NUD.DecimalPlaces = 2;
            this.LadderOrdersIndent_NUD.Location = new System.Drawing.Point(131, 112);
            this.LadderOrdersIndent_NUD.Name = "LadderOrdersIndent_NUD";
            this.LadderOrdersIndent_NUD.Size = new System.Drawing.Size(75, 20);
            this.LadderOrdersIndent_NUD.TabIndex = 8;
            // 
            // LadderLotsMultiplier_NUD
            // 
            this.LadderLotsMultiplier_NUD.DecimalPlaces = 2;
            this.LadderLotsMultiplier_NUD.Increment = new decimal(new int[] { 1, 0, 0, 131072 });
            this.LadderLotsMultiplier_NUD.Location = new System.Drawing.Point(250, 64);
            this.LadderLotsMultiplier_NUD.Name = "LadderLotsMultiplier_NUD";
            this.LadderLotsMultiplier_NUD.Size = new System.Drawing.Size(54, 20);
            this.LadderLotsMultiplier_NUD.TabIndex = 5;
            // 
            // LadderOrdersIndentUnits_CB
            // 
            this.LadderOrdersIndentUnits_CB.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.LadderOrdersIndentUnits_CB.FormattingEnabled = true;
            this.LadderOrdersIndentUnits_CB.Items.AddRange(new object[] {
            "Пункты",
            "Проценты"});
            this.LadderOrdersIndentUnits_CB.Location = new System.Drawing.Point(214, 111);
            this.LadderOrdersIndentUnits_CB.Name = "LadderOrdersIndentUnits_CB";
            this.LadderOrdersIndentUnits_CB.Size = new System.Drawing.Size(90, 21);
            this.LadderOrdersIndentUnits_CB.TabIndex = 9;
            // 
            // LadderStepUnits_CB
            // 
            this.LadderStepUnits_CB.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.LadderStepUnits_CB.FormattingEnabled = true;
            this.LadderStepUnits_CB.Items.AddRange(new object[] {
            "Пункты",
            "Проценты"});
            this.LadderStepUnits_CB.Location = new System.Drawing.Point(214, 87);
            this.LadderStepUnits_CB.Name = "LadderStepUnits_CB";
            this.LadderStepUnits_CB.Size = new System.Drawing.Size(90, 21);
            this.LadderStepUnits_CB.TabIndex = 7;
            // 
            // LadderStep_Label
            // 
            this.LadderStep_Label.AutoSize = true;
            this.LadderStep_Label.Location = new System.Drawing.Point(5, 90);
            this.LadderStep_Label.Name = "LadderStep_Label";
            this.LadderStep_Label.Size = new System.Drawing.Size(121, 13);
            this.LadderStep_Label.TabIndex = 2;
            this.LadderStep_Label.Text = "Шаг сигнальной цены:";
            // 
            // LadderCheckBox
            // 
            this.LadderCheckBox.AutoSize = true;
            this.LadderCheckBox.Location = new System.Drawing.Point(131, 17);
            this.LadderCheckBox.Name = "LadderCheckBox";
            this.LadderCheckBox.Size = new System.Drawing.Size(114, 17);
            this.LadderCheckBox.TabIndex = 2;
            this.LadderCheckBox.Text = "Лестница заявок";
            this.LadderCheckBox.UseVisualStyleBackColor = true;
            this.LadderCheckBox.CheckStateChanged += new System.EventHandler(this.LadderCheckBox_CheckStateChanged);
            // 
            // OptionsPanel
            // 
            this.OptionsPanel.Controls.Add(this.RightPanel);
            this.OptionsPanel.Controls.Add(this.LeftPanel);
            this.OptionsPanel.Dock = System.Windows.Forms.DockStyle.Top;
            this.OptionsPanel.Location = new System.Drawing.Point(0, 0);
            this.OptionsPanel.Name = "OptionsPanel";
            this.OptionsPanel.Size = new System.Drawing.Size(584, 413);
            this.OptionsPanel.TabIndex = 15;
            // 
            // RightPanel
            // 
            this.RightPanel.Controls.Add(this.OrdersDGV);
            this.RightPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.RightPanel.Location = new System.Drawing.Point(320, 0);
            this.RightPanel.Name = "RightPanel";
            this.RightPanel.Padding = new System.Windows.Forms.Padding(3, 6, 3, 3);
            this.RightPanel.Size = new System.Drawing.Size(264, 413);
            this.RightPanel.TabIndex = 10;
            this.RightPanel.EnabledChanged += new System.EventHandler(this.RightPanel_EnabledChanged);
            // 
            // OrdersDGV
            // 
            this.OrdersDGV.AllowUserToAddRows = false;
            this.OrdersDGV.AllowUserToDeleteRows = false;
            this.OrdersDGV.AllowUserToResizeRows = false;
            dataGridViewCellStyle1.BackColor = System.Drawing.Color.WhiteSmoke;
            this.OrdersDGV.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle1;
            this.OrdersDGV.AutoGenerateColumns = false;
            this.OrdersDGV.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.OrdersDGV.BackgroundColor = System.Drawing.SystemColors.Window;
            this.OrdersDGV.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.OrdersDGV.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.OrdersDGV.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle2;
            this.OrdersDGV.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.OrdersDGV.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.numberDataGridViewTextBoxColumn,
            this.levelDataGridViewTextBoxColumn,
            this.priceDataGridViewTextBoxColumn,
            this.quantityDataGridViewTextBoxColumn,
            this.DeleteButtonColumn});
            this.OrdersDGV.DataSource = this.AlgoOrderPartBSource;
            this.OrdersDGV.Dock = System.Windows.Forms.DockStyle.Fill;
            this.OrdersDGV.EnableHeadersVisualStyles = false;
            this.OrdersDGV.GridColor = System.Drawing.Color.LightGray;
            this.OrdersDGV.Location = new System.Drawing.Point(3, 6);
            this.OrdersDGV.Margin = new System.Windows.Forms.Padding(0);
            this.OrdersDGV.MultiSelect = false;
            this.OrdersDGV.Name = "OrdersDGV";
            this.OrdersDGV.RowHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
            this.OrdersDGV.RowHeadersVisible = false;
            this.OrdersDGV.RowTemplate.DefaultCellStyle.SelectionBackColor = System.Drawing.Color.LemonChiffon;
            this.OrdersDGV.RowTemplate.DefaultCellStyle.SelectionForeColor = System.Drawing.Color.Black;
            this.OrdersDGV.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.OrdersDGV.Size = new System.Drawing.Size(258, 404);
            this.OrdersDGV.TabIndex = 5;
            this.OrdersDGV.CellBeginEdit += new System.Windows.Forms.DataGridViewCellCancelEventHandler(this.OrdersDGV_CellBeginEdit);
            this.OrdersDGV.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.OrdersDGV_CellContentClick);
            this.OrdersDGV.CellEndEdit += new System.Windows.Forms.DataGridViewCellEventHandler(this.OrdersDGV_CellEndEdit);
            this.OrdersDGV.CellFormatting += new System.Windows.Forms.DataGridViewCellFormattingEventHandler(this.OrdersDGV_CellFormatting);
            this.OrdersDGV.CellValidating += new System.Windows.Forms.DataGridViewCellValidatingEventHandler(this.OrdersDGV_CellValidating);
            this.OrdersDGV.DataBindingComplete += new System.Windows.Forms.DataGridViewBindingCompleteEventHandler(this.OrdersDGV_DataBindingComplete);
            // 
            // numberDataGridViewTextBoxColumn
            // 
            this.numberDataGridViewTextBoxColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this.numberDataGridViewTextBoxColumn.DataPropertyName = "Number";
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.numberDataGridViewTextBoxColumn.DefaultCellStyle = dataGridViewCellStyle3;
            this.numberDataGridViewTextBoxColumn.FillWeight = 20F;
            this.numberDataGridViewTextBoxColumn.HeaderText = "#";
            this.numberDataGridViewTextBoxColumn.MinimumWidth = 25;
            this.numberDataGridViewTextBoxColumn.Name = "numberDataGridViewTextBoxColumn";
            this.numberDataGridViewTextBoxColumn.ReadOnly = true;
            this.numberDataGridViewTextBoxColumn.Width = 38;
            // 
            // levelDataGridViewTextBoxColumn
            // 
            this.levelDataGridViewTextBoxColumn.DataPropertyName = "Level";
            dataGridViewCellStyle4.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            this.levelDataGridViewTextBoxColumn.DefaultCellStyle = dataGridViewCellStyle4;
            this.levelDataGridViewTextBoxColumn.FillWeight = 40F;
            this.levelDataGridViewTextBoxColumn.HeaderText = "Ступень";
            this.levelDataGridViewTextBoxColumn.Name = "levelDataGridViewTextBoxColumn";
            this.levelDataGridViewTextBoxColumn.Visible = false;
            // 
            // priceDataGridViewTextBoxColumn
            // 
            this.priceDataGridViewTextBoxColumn.DataPropertyName = "Price";
            dataGridViewCellStyle5.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            this.priceDataGridViewTextBoxColumn.DefaultCellStyle = dataGridViewCellStyle5;
            this.priceDataGridViewTextBoxColumn.FillWeight = 40F;
            this.priceDataGridViewTextBoxColumn.HeaderText = "Цена";
            this.priceDataGridViewTextBoxColumn.Name = "priceDataGridViewTextBoxColumn";
            // 
            // quantityDataGridViewTextBoxColumn
            // 
            this.quantityDataGridViewTextBoxColumn.DataPropertyName = "Quantity";
            dataGridViewCellStyle6.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            this.quantityDataGridViewTextBoxColumn.DefaultCellStyle = dataGridViewCellStyle6;
            this.quantityDataGridViewTextBoxColumn.FillWeight = 30F;
            this.quantityDataGridViewTextBoxColumn.HeaderText = "Лоты";
            this.quantityDataGridViewTextBoxColumn.Name = "quantityDataGridViewTextBoxColumn";
            // 
            // DeleteButtonColumn
            // 
            this.DeleteButtonColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.DeleteButtonColumn.FillWeight = 21.95294F;
            this.DeleteButtonColumn.HeaderText = "";
            this.DeleteButtonColumn.MinimumWidth = 25;
            this.DeleteButtonColumn.Name = "DeleteButtonColumn";
            this.DeleteButtonColumn.ReadOnly = true;
            this.DeleteButtonColumn.Text = "X";
            this.DeleteButtonColumn.ToolTipText = "Удалить";
            this.DeleteButtonColumn.UseColumnTextForButtonValue = true;
            this.DeleteButtonColumn.Width = 25;
            // 
            // AlgoOrderPartBSource
            // 
            this.AlgoOrderPartBSource.DataSource = typeof(IxriLia.Components.AlgoOrders.AlgoOrderPart);
            // 
            // LeftPanel
            // 
            this.LeftPanel.Controls.Add(this.LadderGroupBox);
            this.LeftPanel.Controls.Add(this.IcebergGroupBox);
            this.LeftPanel.Controls.Add(this.AlgoOrdersGroupBox);
            this.LeftPanel.Controls.Add(this.QuantityPanel);
            this.LeftPanel.Controls.Add(this.DirectionGroupBox);
            this.LeftPanel.Dock = System.Windows.Forms.DockStyle.Left;
            this.LeftPanel.Location = new System.Drawing.Point(0, 0);
            this.LeftPanel.Name = "LeftPanel";
            this.LeftPanel.Padding = new System.Windows.Forms.Padding(3, 0, 3, 3);
            this.LeftPanel.Size = new System.Drawing.Size(320, 413);
            this.LeftPanel.TabIndex = 5;
            // 
            // AlgoOrdersGroupBox
            // 
            this.AlgoOrdersGroupBox.Controls.Add(this.IcebergCheckBox);
            this.AlgoOrdersGroupBox.Controls.Add(this.LadderCheckBox);
            this.AlgoOrdersGroupBox.Dock = System.Windows.Forms.DockStyle.Top;
            this.AlgoOrdersGroupBox.Location = new System.Drawing.Point(3, 114);
            this.AlgoOrdersGroupBox.Name = "AlgoOrdersGroupBox";
            this.AlgoOrdersGroupBox.Size = new System.Drawing.Size(314, 42);
            this.AlgoOrdersGroupBox.TabIndex = 6;
            this.AlgoOrdersGroupBox.TabStop = false;
            this.AlgoOrdersGroupBox.Text = "Алго-заявки";
            // 
            // QuantityPanel
            // 
            this.QuantityPanel.Controls.Add(this.QuantityGroupBox);
            this.QuantityPanel.Controls.Add(this.PriceGroupBox);
            this.QuantityPanel.Dock = System.Windows.Forms.DockStyle.Top;
            this.QuantityPanel.Location = new System.Drawing.Point(3, 40);
            this.QuantityPanel.Name = "QuantityPanel";
            this.QuantityPanel.Size = new System.Drawing.Size(314, 74);
            this.QuantityPanel.TabIndex = 5;
            // 
            // ButtonsPanel
            // 
            this.ButtonsPanel.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.ButtonsPanel.Controls.Add(this.AddStopCancelButton);
            this.ButtonsPanel.Controls.Add(this.AddButton);
            this.ButtonsPanel.Location = new System.Drawing.Point(188, 417);
            this.ButtonsPanel.MaximumSize = new System.Drawing.Size(208, 29);
            this.ButtonsPanel.MinimumSize = new System.Drawing.Size(208, 29);
            this.ButtonsPanel.Name = "ButtonsPanel";
            this.ButtonsPanel.Size = new System.Drawing.Size(208, 29);
            this.ButtonsPanel.TabIndex = 16;
            // 
            // AddStopCancelButton
            // 
            this.AddStopCancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.AddStopCancelButton.Location = new System.Drawing.Point(123, 1);
            this.AddStopCancelButton.Name = "AddStopCancelButton";
            this.AddStopCancelButton.Size = new System.Drawing.Size(84, 27);
            this.AddStopCancelButton.TabIndex = 6;
            this.AddStopCancelButton.Text = "Отмена";
            this.AddStopCancelButton.UseVisualStyleBackColor = true;
            // 
            // dataGridViewAdvancedButtonColumn1
            // 
            this.dataGridViewAdvancedButtonColumn1.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            dataGridViewCellStyle7.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle7.Padding = new System.Windows.Forms.Padding(1, 0, 1, 0);
            this.dataGridViewAdvancedButtonColumn1.DefaultCellStyle = dataGridViewCellStyle7;
            this.dataGridViewAdvancedButtonColumn1.FillWeight = 21.95294F;
            this.dataGridViewAdvancedButtonColumn1.HeaderText = "";
            this.dataGridViewAdvancedButtonColumn1.MinimumWidth = 26;
            this.dataGridViewAdvancedButtonColumn1.Name = "dataGridViewAdvancedButtonColumn1";
            this.dataGridViewAdvancedButtonColumn1.Text = " ";
            this.dataGridViewAdvancedButtonColumn1.UseColumnTextForButtonValue = true;
            this.dataGridViewAdvancedButtonColumn1.Width = 26;
            // 
            // AddOrderForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(584, 451);
            this.Controls.Add(this.ButtonsPanel);
            this.Controls.Add(this.OptionsPanel);
            this.DoubleBuffered = true;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AddOrderForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Text = "Новая заявка";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.AddOrderForm_FormClosing);
            this.DirectionGroupBox.ResumeLayout(false);
            this.DirectionGroupBox.PerformLayout();
            this.PriceGroupBox.ResumeLayout(false);
            this.PriceGroupBox.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.PriceNumericUpDown)).EndInit();
            this.QuantityGroupBox.ResumeLayout(false);
            this.QuantityGroupBox.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.QuantityNumericUpDown)).EndInit();
            this.IcebergGroupBox.ResumeLayout(false);
            this.IcebergGroupBox.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.IcebergPricesScatter_NUD)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.IcebergLotsScatter_NUD)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.IcebergDelay_NUD)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.IcebergVisibleQuantityNumericUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ErrorProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.BSource)).EndInit();
            this.LadderGroupBox.ResumeLayout(false);
            this.LadderGroupBox.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.LadderFirstLevelQuantity_NUD)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.LadderStepValue_NUD)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.LadderOrdersIndent_NUD)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.LadderLotsMultiplier_NUD)).EndInit();
            this.OptionsPanel.ResumeLayout(false);
            this.RightPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.OrdersDGV)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.AlgoOrderPartBSource)).EndInit();
            this.LeftPanel.ResumeLayout(false);
            this.AlgoOrdersGroupBox.ResumeLayout(false);
            this.AlgoOrdersGroupBox.PerformLayout();
            this.QuantityPanel.ResumeLayout(false);
            this.ButtonsPanel.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.GroupBox DirectionGroupBox;
        private System.Windows.Forms.RadioButton SellRadioButton;
        private System.Windows.Forms.RadioButton BuyRadioButton;
        private System.Windows.Forms.GroupBox PriceGroupBox;
        private System.Windows.Forms.CheckBox MarketPriceCheckBox;
        private System.Windows.Forms.NumericUpDown PriceNumericUpDown;
        private System.Windows.Forms.GroupBox QuantityGroupBox;
        private System.Windows.Forms.Button CalculateQuantityButton;
        private System.Windows.Forms.TextBox VolumeTextBox;
        private System.Windows.Forms.Button SetMaxButton;
        private System.Windows.Forms.NumericUpDown QuantityNumericUpDown;
        private System.Windows.Forms.GroupBox IcebergGroupBox;
        private System.Windows.Forms.Label IcebergVisLabel;
        private System.Windows.Forms.NumericUpDown IcebergVisibleQuantityNumericUpDown;
        private System.Windows.Forms.CheckBox IcebergCheckBox;
        private System.Windows.Forms.Button AddStopCancelButton;
        private System.Windows.Forms.Button AddButton;
        private System.Windows.Forms.BindingSource BSource;
        private System.Windows.Forms.ErrorProvider ErrorProvider;
        private System.Windows.Forms.GroupBox LadderGroupBox;
        private System.Windows.Forms.NumericUpDown LadderStepValue_NUD;
        private System.Windows.Forms.ComboBox LadderStepUnits_CB;
        private System.Windows.Forms.Label LadderStep_Label;
        private System.Windows.Forms.CheckBox LadderCheckBox;
        private System.Windows.Forms.Panel OptionsPanel;
        private System.Windows.Forms.Panel LeftPanel;
        private System.Windows.Forms.Panel ButtonsPanel;
        private System.Windows.Forms.Panel QuantityPanel;
        private System.Windows.Forms.Panel RightPanel;
        private System.Windows.Forms.DataGridView OrdersDGV;
        private System.Windows.Forms.BindingSource AlgoOrderPartBSource;
        private System.Windows.Forms.NumericUpDown IcebergLotsScatter_NUD;
        private System.Windows.Forms.Label IcebergLotsScatter_Label;
        private System.Windows.Forms.Label IcebergPricesScatter_Label;
        private System.Windows.Forms.NumericUpDown IcebergPricesScatter_NUD;
        private System.Windows.Forms.GroupBox AlgoOrdersGroupBox;
        private IxriLia.Dialogs.Controls.AdvanceTextBox IcebergAveragePriceTextBox;
        private DataGridViewAdvancedButtonColumn dataGridViewAdvancedButtonColumn1;
        private System.Windows.Forms.NumericUpDown LadderLotsMultiplier_NUD;
        private System.Windows.Forms.Label LadderOrdersIndent_Label;
        private System.Windows.Forms.NumericUpDown LadderOrdersIndent_NUD;
        private System.Windows.Forms.ComboBox LadderOrdersIndentUnits_CB;
        private System.Windows.Forms.Label LadderFirstLevel_Label;
        private System.Windows.Forms.NumericUpDown LadderFirstLevelQuantity_NUD;
        private System.Windows.Forms.Label IcebergDelay_Label;
        private System.Windows.Forms.NumericUpDown IcebergDelay_NUD;
        private System.Windows.Forms.Label LadderDirection_Label;
        private System.Windows.Forms.ComboBox LadderDirection_CB;
        private System.Windows.Forms.CheckBox LadderInstantlyCreateOrders_CB;
        private System.Windows.Forms.DataGridViewTextBoxColumn numberDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn levelDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn priceDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn quantityDataGridViewTextBoxColumn;
        private DataGridViewAdvancedButtonColumn DeleteButtonColumn;
        private System.Windows.Forms.ComboBox LadderLotsMultiplierType_CB;
    }
}
