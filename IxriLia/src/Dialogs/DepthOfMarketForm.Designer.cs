namespace IxriLia.Dialogs
{
    partial class DepthOfMarketForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }

                DGVColumnSelector.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Code généré par le Concepteur Windows Form

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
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
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle17 = new System.Windows.Forms.DataGridViewCellStyle();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DepthOfMarketForm));
            this.QuantityNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.ToolsFlowLayoutPanel = new System.Windows.Forms.FlowLayoutPanel();
            this.PricePanel = new System.Windows.Forms.Panel();
            this.PriceNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.PriceLabel = new System.Windows.Forms.Label();
            this.QuantityPanel = new System.Windows.Forms.Panel();
            this.QuantityLabel = new System.Windows.Forms.Label();
            this.SpreadPanel = new System.Windows.Forms.Panel();
            this.SpreadLabel = new System.Windows.Forms.Label();
            this.VolumePanel = new System.Windows.Forms.Panel();
            this.VolumeLabel = new System.Windows.Forms.Label();
            this.ResultPositionPanel = new System.Windows.Forms.Panel();
            this.ResultPositionLabel = new System.Windows.Forms.Label();
            this.ResultPositionCurrencyPanel = new System.Windows.Forms.Panel();
            this.ResultPositionCurrencyLabel = new System.Windows.Forms.Label();
            this.AvWeightedPricePanel = new System.Windows.Forms.Panel();
            this.EffectivePositionPriceLabel = new System.Windows.Forms.Label();
            this.AvPositionPricePanel = new System.Windows.Forms.Panel();
            this.AvPositionPriceLabel = new System.Windows.Forms.Label();
            this.BOCoefficientPanel = new System.Windows.Forms.Panel();
            this.BOCoefficientLabel = new System.Windows.Forms.Label();
            this.BuyButton = new System.Windows.Forms.Button();
            this.MarketBuyButton = new System.Windows.Forms.Button();
            this.BuyKillButton = new System.Windows.Forms.Button();
            this.SellButton = new System.Windows.Forms.Button();
            this.MarketSellButton = new System.Windows.Forms.Button();
            this.SellKillButton = new System.Windows.Forms.Button();
            this.KillAllOrdersButton = new System.Windows.Forms.Button();
            this.KillStopButton = new System.Windows.Forms.Button();
            this.KillAllButton = new System.Windows.Forms.Button();
            this.ReverseButton = new System.Windows.Forms.Button();
            this.CloseAllButton = new System.Windows.Forms.Button();
            this.TakeSpreadButton = new System.Windows.Forms.Button();
            this.FrontBuyButton = new System.Windows.Forms.Button();
            this.FrontSellButton = new System.Windows.Forms.Button();
            this.KillAlgoOrdersButton = new System.Windows.Forms.Button();
            this.AddOrderButton = new System.Windows.Forms.Button();
            this.AddStopOrderButton = new System.Windows.Forms.Button();
            this.ConfigButton = new System.Windows.Forms.Button();
            this.DGV_BindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.DOM_DataGridView = new System.Windows.Forms.DataGridView();
            this.tOTALSELLVOLUMEDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.oWNSELLVOLUMEDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.sELLVOLUMEDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.pRICEDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.bUYVOLUMEDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.oWNBUYVOLUMEDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.tOTALBUYVOLUMEDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.TOTAL_VOLUME = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.VOLUME = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.OWN_VOLUME = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.STOP_VOLUME = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ROW_TYPE = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.SpreadTextBox = new IxriLia.Dialogs.Controls.AdvanceTextBox();
            this.VolumeTextBox = new IxriLia.Dialogs.Controls.AdvanceTextBox();
            this.UpdateTimer = new System.Windows.Forms.Timer(this.components);
            this.ResultPositionTextBox = new IxriLia.Dialogs.Controls.AdvanceTextBox();
            this.ResultPositionCurrencyTextBox = new IxriLia.Dialogs.Controls.AdvanceTextBox();
            this.EffectivePositionPriceTextBox = new IxriLia.Dialogs.Controls.AdvanceTextBox();
            this.AvPositionPriceTextBox = new IxriLia.Dialogs.Controls.AdvanceTextBox();
            this.BOCoefficientTextBox = new IxriLia.Dialogs.Controls.AdvanceTextBox();
            ((System.ComponentModel.ISupportInitialize)(this.QuantityNumericUpDown)).BeginInit();
            this.ToolsFlowLayoutPanel.SuspendLayout();
            this.PricePanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.PriceNumericUpDown)).BeginInit();
            this.QuantityPanel.SuspendLayout();
            this.SpreadPanel.SuspendLayout();
            this.VolumePanel.SuspendLayout();
            this.ResultPositionPanel.SuspendLayout();
            this.ResultPositionCurrencyPanel.SuspendLayout();
            this.AvWeightedPricePanel.SuspendLayout();
            this.AvPositionPricePanel.SuspendLayout();
            this.BOCoefficientPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.DGV_BindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.DOM_DataGridView)).BeginInit();
            this.SuspendLayout();
            // 
            // QuantityNumericUpDown
            // 
            this.QuantityNumericUpDown.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.QuantityNumericUpDown.Location = new System.Drawing.Point(16, 5);
            this.QuantityNumericUpDown.Margin = new System.Windows.Forms.Padding(0, 5, 3, 3);
            this.QuantityNumericUpDown.Maximum = new decimal(new int[] {
            10000000,
            0,
            0,
            0});
            this.QuantityNumericUpDown.Name = "QuantityNumericUpDown";
            this.QuantityNumericUpDown.Size = new System.Drawing.Size(57, 21);
            this.QuantityNumericUpDown.TabIndex = 2;
            this.QuantityNumericUpDown.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // ToolsFlowLayoutPanel
            // 
            this.ToolsFlowLayoutPanel.AutoSize = true;
            this.ToolsFlowLayoutPanel.Controls.Add(this.PricePanel);
            this.ToolsFlowLayoutPanel.Controls.Add(this.QuantityPanel);
            this.ToolsFlowLayoutPanel.Controls.Add(this.SpreadPanel);
            this.ToolsFlowLayoutPanel.Controls.Add(this.VolumePanel);
            this.ToolsFlowLayoutPanel.Controls.Add(this.ResultPositionPanel);
            this.ToolsFlowLayoutPanel.Controls.Add(this.ResultPositionCurrencyPanel);
            this.ToolsFlowLayoutPanel.Controls.Add(this.AvWeightedPricePanel);
            this.ToolsFlowLayoutPanel.Controls.Add(this.AvPositionPricePanel);
            this.ToolsFlowLayoutPanel.Controls.Add(this.BOCoefficientPanel);
            this.ToolsFlowLayoutPanel.Controls.Add(this.BuyButton);
            this.ToolsFlowLayoutPanel.Controls.Add(this.MarketBuyButton);
            this.ToolsFlowLayoutPanel.Controls.Add(this.BuyKillButton);
            this.ToolsFlowLayoutPanel.Controls.Add(this.SellButton);
            this.ToolsFlowLayoutPanel.Controls.Add(this.MarketSellButton);
            this.ToolsFlowLayoutPanel.Controls.Add(this.SellKillButton);
            this.ToolsFlowLayoutPanel.Controls.Add(this.KillAllOrdersButton);
            this.ToolsFlowLayoutPanel.Controls.Add(this.KillStopButton);
            this.ToolsFlowLayoutPanel.Controls.Add(this.KillAllButton);
            this.ToolsFlowLayoutPanel.Controls.Add(this.ReverseButton);
            this.ToolsFlowLayoutPanel.Controls.Add(this.CloseAllButton);
            this.ToolsFlowLayoutPanel.Controls.Add(this.TakeSpreadButton);
            this.ToolsFlowLayoutPanel.Controls.Add(this.FrontBuyButton);
            this.ToolsFlowLayoutPanel.Controls.Add(this.FrontSellButton);
            this.ToolsFlowLayoutPanel.Controls.Add(this.KillAlgoOrdersButton);
            this.ToolsFlowLayoutPanel.Controls.Add(this.AddOrderButton);
            this.ToolsFlowLayoutPanel.Controls.Add(this.AddStopOrderButton);
            this.ToolsFlowLayoutPanel.Controls.Add(this.ConfigButton);
            this.ToolsFlowLayoutPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.ToolsFlowLayoutPanel.Location = new System.Drawing.Point(2, 266);
            this.ToolsFlowLayoutPanel.Name = "ToolsFlowLayoutPanel";
            this.ToolsFlowLayoutPanel.Size = new System.Drawing.Size(264, 180);
            this.ToolsFlowLayoutPanel.TabIndex = 2;
            // 
            // PricePanel
            // 
            this.PricePanel.AccessibleName = "Поле «Цена» ";
            this.PricePanel.AutoSize = true;
            this.PricePanel.Controls.Add(this.PriceNumericUpDown);
            this.PricePanel.Controls.Add(this.PriceLabel);
            this.PricePanel.Location = new System.Drawing.Point(0, 0);
            this.PricePanel.Margin = new System.Windows.Forms.Padding(0);
            this.PricePanel.Name = "PricePanel";
            this.PricePanel.Padding = new System.Windows.Forms.Padding(0, 0, 0, 1);
            this.PricePanel.Size = new System.Drawing.Size(104, 30);
            this.PricePanel.TabIndex = 1;
            // 
            // PriceNumericUpDown
            // 
            this.PriceNumericUpDown.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.PriceNumericUpDown.Location = new System.Drawing.Point(16, 5);
            this.PriceNumericUpDown.Margin = new System.Windows.Forms.Padding(0, 5, 3, 3);
            this.PriceNumericUpDown.Maximum = new decimal(new int[] {
            10000000,
            0,
            0,
            0});
            this.PriceNumericUpDown.Name = "PriceNumericUpDown";
            this.PriceNumericUpDown.Size = new System.Drawing.Size(85, 21);
            this.PriceNumericUpDown.TabIndex = 1;
            this.PriceNumericUpDown.ValueChanged += new System.EventHandler(this.PriceNumericUpDown_ValueChanged);
            this.PriceNumericUpDown.EnabledChanged += new System.EventHandler(this.PriceNumericUpDown_EnabledChanged);
            this.PriceNumericUpDown.Enter += new System.EventHandler(this.PriceNumericUpDown_Enter);
            this.PriceNumericUpDown.Leave += new System.EventHandler(this.PriceNumericUpDown_Leave);
            // 
            // PriceLabel
            // 
            this.PriceLabel.AutoSize = true;
            this.PriceLabel.Location = new System.Drawing.Point(2, 10);
            this.PriceLabel.Margin = new System.Windows.Forms.Padding(0, 10, 0, 0);
            this.PriceLabel.Name = "PriceLabel";
            this.PriceLabel.Size = new System.Drawing.Size(14, 13);
            this.PriceLabel.TabIndex = 7;
            this.PriceLabel.Text = "P";
            // 
            // QuantityPanel
            // 
            this.QuantityPanel.AccessibleName = "Поле «Количество»";
            this.QuantityPanel.AutoSize = true;
            this.QuantityPanel.Controls.Add(this.QuantityNumericUpDown);
            this.QuantityPanel.Controls.Add(this.QuantityLabel);
            this.QuantityPanel.Location = new System.Drawing.Point(104, 0);
            this.QuantityPanel.Margin = new System.Windows.Forms.Padding(0);
            this.QuantityPanel.Name = "QuantityPanel";
            this.QuantityPanel.Padding = new System.Windows.Forms.Padding(0, 0, 0, 1);
            this.QuantityPanel.Size = new System.Drawing.Size(76, 30);
            this.QuantityPanel.TabIndex = 2;
            // 
            // QuantityLabel
            // 
            this.QuantityLabel.AutoSize = true;
            this.QuantityLabel.Location = new System.Drawing.Point(2, 10);
            this.QuantityLabel.Margin = new System.Windows.Forms.Padding(0, 10, 0, 0);
            this.QuantityLabel.Name = "QuantityLabel";
            this.QuantityLabel.Size = new System.Drawing.Size(15, 13);
            this.QuantityLabel.TabIndex = 5;
            this.QuantityLabel.Text = "Q";
            // 
            // SpreadPanel
            // 
            this.SpreadPanel.AccessibleName = "Поле «Спрэд»";
            this.SpreadPanel.AutoSize = true;
            this.SpreadPanel.Controls.Add(this.SpreadTextBox);
            this.SpreadPanel.Controls.Add(this.SpreadLabel);
            this.SpreadPanel.Location = new System.Drawing.Point(180, 0);
            this.SpreadPanel.Margin = new System.Windows.Forms.Padding(0);
            this.SpreadPanel.Name = "SpreadPanel";
            this.SpreadPanel.Padding = new System.Windows.Forms.Padding(0, 0, 0, 2);
            this.SpreadPanel.Size = new System.Drawing.Size(76, 30);
            this.SpreadPanel.TabIndex = 3;
            // 
            // SpreadLabel
            // 
            this.SpreadLabel.AutoSize = true;
            this.SpreadLabel.Location = new System.Drawing.Point(2, 10);
            this.SpreadLabel.Margin = new System.Windows.Forms.Padding(0, 10, 0, 0);
            this.SpreadLabel.Name = "SpreadLabel";
            this.SpreadLabel.Size = new System.Drawing.Size(14, 13);
            this.SpreadLabel.TabIndex = 5;
            this.SpreadLabel.Text = "S";
            // 
            // VolumePanel
            // 
            this.VolumePanel.AccessibleName = "Поле «Лоты» ";
            this.VolumePanel.AutoSize = true;
            this.VolumePanel.Controls.Add(this.VolumeTextBox);
            this.VolumePanel.Controls.Add(this.VolumeLabel);
            this.VolumePanel.Location = new System.Drawing.Point(0, 30);
            this.VolumePanel.Margin = new System.Windows.Forms.Padding(0);
            this.VolumePanel.Name = "VolumePanel";
            this.VolumePanel.Padding = new System.Windows.Forms.Padding(0, 0, 0, 2);
            this.VolumePanel.Size = new System.Drawing.Size(76, 30);
            this.VolumePanel.TabIndex = 4;
            // 
            // VolumeLabel
            // 
            this.VolumeLabel.AutoSize = true;
            this.VolumeLabel.Location = new System.Drawing.Point(2, 10);
            this.VolumeLabel.Margin = new System.Windows.Forms.Padding(0, 10, 0, 0);
            this.VolumeLabel.Name = "VolumeLabel";
            this.VolumeLabel.Size = new System.Drawing.Size(13, 13);
            this.VolumeLabel.TabIndex = 5;
            this.VolumeLabel.Text = "L";
            // 
            // ResultPositionPanel
            // 
            this.ResultPositionPanel.AccessibleName = "Поле «Рез. сделки, пп» ";
            this.ResultPositionPanel.AutoSize = true;
            this.ResultPositionPanel.Controls.Add(this.ResultPositionTextBox);
            this.ResultPositionPanel.Controls.Add(this.ResultPositionLabel);
            this.ResultPositionPanel.Location = new System.Drawing.Point(76, 30);
            this.ResultPositionPanel.Margin = new System.Windows.Forms.Padding(0);
            this.ResultPositionPanel.Name = "ResultPositionPanel";
            this.ResultPositionPanel.Padding = new System.Windows.Forms.Padding(0, 0, 0, 2);
            this.ResultPositionPanel.Size = new System.Drawing.Size(82, 30);
            this.ResultPositionPanel.TabIndex = 23;
            // 
            // ResultPositionLabel
            // 
            this.ResultPositionLabel.AutoSize = true;
            this.ResultPositionLabel.Location = new System.Drawing.Point(2, 10);
            this.ResultPositionLabel.Margin = new System.Windows.Forms.Padding(0, 10, 0, 0);
            this.ResultPositionLabel.Name = "ResultPositionLabel";
            this.ResultPositionLabel.Size = new System.Drawing.Size(21, 13);
            this.ResultPositionLabel.TabIndex = 5;
            this.ResultPositionLabel.Text = "Rp";
            // 
            // ResultPositionCurrencyPanel
            // 
            this.ResultPositionCurrencyPanel.AccessibleName = "Поле «Рез. сделки, руб.» ";
            this.ResultPositionCurrencyPanel.AutoSize = true;
            this.ResultPositionCurrencyPanel.Controls.Add(this.ResultPositionCurrencyTextBox);
            this.ResultPositionCurrencyPanel.Controls.Add(this.ResultPositionCurrencyLabel);
            this.ResultPositionCurrencyPanel.Location = new System.Drawing.Point(158, 30);
            this.ResultPositionCurrencyPanel.Margin = new System.Windows.Forms.Padding(0);
            this.ResultPositionCurrencyPanel.Name = "ResultPositionCurrencyPanel";
            this.ResultPositionCurrencyPanel.Padding = new System.Windows.Forms.Padding(0, 0, 0, 2);
            this.ResultPositionCurrencyPanel.Size = new System.Drawing.Size(82, 30);
            this.ResultPositionCurrencyPanel.TabIndex = 24;
            // 
            // ResultPositionCurrencyLabel
            // 
            this.ResultPositionCurrencyLabel.AutoSize = true;
            this.ResultPositionCurrencyLabel.Location = new System.Drawing.Point(2, 10);
            this.ResultPositionCurrencyLabel.Margin = new System.Windows.Forms.Padding(0, 10, 0, 0);
            this.ResultPositionCurrencyLabel.Name = "ResultPositionCurrencyLabel";
            this.ResultPositionCurrencyLabel.Size = new System.Drawing.Size(21, 13);
            this.ResultPositionCurrencyLabel.TabIndex = 5;
            this.ResultPositionCurrencyLabel.Text = "Rc";
            // 
            // AvWeightedPricePanel
            // 
            this.AvWeightedPricePanel.AccessibleName = "Поле «Cр. взвеш. цена» ";
            this.AvWeightedPricePanel.AutoSize = true;
            this.AvWeightedPricePanel.Controls.Add(this.EffectivePositionPriceTextBox);
            this.AvWeightedPricePanel.Controls.Add(this.EffectivePositionPriceLabel);
            this.AvWeightedPricePanel.Location = new System.Drawing.Point(0, 60);
            this.AvWeightedPricePanel.Margin = new System.Windows.Forms.Padding(0);
            this.AvWeightedPricePanel.Name = "AvWeightedPricePanel";
            this.AvWeightedPricePanel.Padding = new System.Windows.Forms.Padding(0, 0, 0, 2);
            this.AvWeightedPricePanel.Size = new System.Drawing.Size(95, 30);
            this.AvWeightedPricePanel.TabIndex = 25;
            // 
            // EffectivePositionPriceLabel
            // 
            this.EffectivePositionPriceLabel.AutoSize = true;
            this.EffectivePositionPriceLabel.Location = new System.Drawing.Point(2, 10);
            this.EffectivePositionPriceLabel.Margin = new System.Windows.Forms.Padding(0, 10, 0, 0);
            this.EffectivePositionPriceLabel.Name = "EffectivePositionPriceLabel";
            this.EffectivePositionPriceLabel.Size = new System.Drawing.Size(20, 13);
            this.EffectivePositionPriceLabel.TabIndex = 5;
            this.EffectivePositionPriceLabel.Text = "Ep";
            // 
            // AvPositionPricePanel
            // 
            this.AvPositionPricePanel.AccessibleName = "Поле «Ср. цена позиции» ";
            this.AvPositionPricePanel.AutoSize = true;
            this.AvPositionPricePanel.Controls.Add(this.AvPositionPriceTextBox);
            this.AvPositionPricePanel.Controls.Add(this.AvPositionPriceLabel);
            this.AvPositionPricePanel.Location = new System.Drawing.Point(95, 60);
            this.AvPositionPricePanel.Margin = new System.Windows.Forms.Padding(0);
            this.AvPositionPricePanel.Name = "AvPositionPricePanel";
            this.AvPositionPricePanel.Padding = new System.Windows.Forms.Padding(0, 0, 0, 2);
            this.AvPositionPricePanel.Size = new System.Drawing.Size(95, 30);
            this.AvPositionPricePanel.TabIndex = 26;
            // 
            // AvPositionPriceLabel
            // 
            this.AvPositionPriceLabel.AutoSize = true;
            this.AvPositionPriceLabel.Location = new System.Drawing.Point(2, 10);
            this.AvPositionPriceLabel.Margin = new System.Windows.Forms.Padding(0, 10, 0, 0);
            this.AvPositionPriceLabel.Name = "AvPositionPriceLabel";
            this.AvPositionPriceLabel.Size = new System.Drawing.Size(20, 13);
            this.AvPositionPriceLabel.TabIndex = 5;
            this.AvPositionPriceLabel.Text = "Ap";
            // 
            // BOCoefficientPanel
            // 
            this.BOCoefficientPanel.AccessibleName = "Поле «Покупки/Продажи» ";
            this.BOCoefficientPanel.AutoSize = true;
            this.BOCoefficientPanel.Controls.Add(this.BOCoefficientTextBox);
            this.BOCoefficientPanel.Controls.Add(this.BOCoefficientLabel);
            this.BOCoefficientPanel.Location = new System.Drawing.Point(0, 90);
            this.BOCoefficientPanel.Margin = new System.Windows.Forms.Padding(0);
            this.BOCoefficientPanel.Name = "BOCoefficientPanel";
            this.BOCoefficientPanel.Padding = new System.Windows.Forms.Padding(0, 0, 0, 2);
            this.BOCoefficientPanel.Size = new System.Drawing.Size(88, 30);
            this.BOCoefficientPanel.TabIndex = 27;
            // 
            // BOCoefficientLabel
            // 
            this.BOCoefficientLabel.AutoSize = true;
            this.BOCoefficientLabel.Location = new System.Drawing.Point(2, 10);
            this.BOCoefficientLabel.Margin = new System.Windows.Forms.Padding(0, 10, 0, 0);
            this.BOCoefficientLabel.Name = "BOCoefficientLabel";
            this.BOCoefficientLabel.Size = new System.Drawing.Size(27, 13);
            this.BOCoefficientLabel.TabIndex = 5;
            this.BOCoefficientLabel.Text = "B/O";
            // 
            // BuyButton
            // 
            this.BuyButton.AccessibleName = "Купить";
            this.BuyButton.Image = global::IxriLia.Properties.Resources.buy_16;
            this.BuyButton.Location = new System.Drawing.Point(90, 92);
            this.BuyButton.Margin = new System.Windows.Forms.Padding(2);
            this.BuyButton.Name = "BuyButton";
            this.BuyButton.Size = new System.Drawing.Size(26, 26);
            this.BuyButton.TabIndex = 5;
            this.BuyButton.Click += new System.EventHandler(this.BuyButton_Click);
            // 
            // MarketBuyButton
            // 
            this.MarketBuyButton.AccessibleName = "Купить по рынку";
            this.MarketBuyButton.Image = global::IxriLia.Properties.Resources.buy_market_16;
            this.MarketBuyButton.Location = new System.Drawing.Point(120, 92);
            this.MarketBuyButton.Margin = new System.Windows.Forms.Padding(2);
            this.MarketBuyButton.Name = "MarketBuyButton";
            this.MarketBuyButton.Size = new System.Drawing.Size(26, 26);
            this.MarketBuyButton.TabIndex = 6;
            this.MarketBuyButton.Click += new System.EventHandler(this.MarketBuyButton_Click);
            // 
            // BuyKillButton
            // 
            this.BuyKillButton.AccessibleName = "Снять зявки на покупку";
            this.BuyKillButton.Image = global::IxriLia.Properties.Resources.buy_close_16;
            this.BuyKillButton.Location = new System.Drawing.Point(150, 92);
            this.BuyKillButton.Margin = new System.Windows.Forms.Padding(2);
            this.BuyKillButton.Name = "BuyKillButton";
            this.BuyKillButton.Size = new System.Drawing.Size(26, 26);
            this.BuyKillButton.TabIndex = 7;
            this.BuyKillButton.Click += new System.EventHandler(this.BuyKillButton_Click);
            // 
            // SellButton
            // 
            this.SellButton.AccessibleName = "Продать";
            this.SellButton.Image = global::IxriLia.Properties.Resources.sell_16;
            this.SellButton.Location = new System.Drawing.Point(180, 92);
            this.SellButton.Margin = new System.Windows.Forms.Padding(2);
            this.SellButton.Name = "SellButton";
            this.SellButton.Size = new System.Drawing.Size(26, 26);
            this.SellButton.TabIndex = 8;
            this.SellButton.Click += new System.EventHandler(this.SellButton_Click);
            // 
            // MarketSellButton
            // 
            this.MarketSellButton.AccessibleName = "Продать по рынку";
            this.MarketSellButton.Image = global::IxriLia.Properties.Resources.sell_market_16;
            this.MarketSellButton.Location = new System.Drawing.Point(210, 92);
            this.MarketSellButton.Margin = new System.Windows.Forms.Padding(2);
            this.MarketSellButton.Name = "MarketSellButton";
            this.MarketSellButton.Size = new System.Drawing.Size(26, 26);
            this.MarketSellButton.TabIndex = 9;
            this.MarketSellButton.Click += new System.EventHandler(this.MarketSellButton_Click);
            // 
            // SellKillButton
            // 
            this.SellKillButton.AccessibleName = "Снять зявки на продажу";
            this.SellKillButton.Image = global::IxriLia.Properties.Resources.sell_close_16;
            this.SellKillButton.Location = new System.Drawing.Point(2, 122);
            this.SellKillButton.Margin = new System.Windows.Forms.Padding(2);
            this.SellKillButton.Name = "SellKillButton";
            this.SellKillButton.Size = new System.Drawing.Size(26, 26);
            this.SellKillButton.TabIndex = 10;
            this.SellKillButton.Click += new System.EventHandler(this.SellKillButton_Click);
            // 
            // KillAllOrdersButton
            // 
            this.KillAllOrdersButton.AccessibleName = "Снять все заявки";
            this.KillAllOrdersButton.Image = global::IxriLia.Properties.Resources.kill_all_orders_16;
            this.KillAllOrdersButton.Location = new System.Drawing.Point(32, 122);
            this.KillAllOrdersButton.Margin = new System.Windows.Forms.Padding(2);
            this.KillAllOrdersButton.Name = "KillAllOrdersButton";
            this.KillAllOrdersButton.Size = new System.Drawing.Size(26, 26);
            this.KillAllOrdersButton.TabIndex = 11;
            this.KillAllOrdersButton.Click += new System.EventHandler(this.KillAllOrdersButton_Click);
            // 
            // KillStopButton
            // 
            this.KillStopButton.AccessibleName = "Снять все стоп-заявки";
            this.KillStopButton.Image = global::IxriLia.Properties.Resources.kill_stop_16;
            this.KillStopButton.Location = new System.Drawing.Point(62, 122);
            this.KillStopButton.Margin = new System.Windows.Forms.Padding(2);
            this.KillStopButton.Name = "KillStopButton";
            this.KillStopButton.Size = new System.Drawing.Size(26, 26);
            this.KillStopButton.TabIndex = 12;
            this.KillStopButton.Click += new System.EventHandler(this.KillStopButton_Click);
            // 
            // KillAllButton
            // 
            this.KillAllButton.AccessibleName = "Снять всё";
            this.KillAllButton.Image = global::IxriLia.Properties.Resources.kill_all_16;
            this.KillAllButton.Location = new System.Drawing.Point(92, 122);
            this.KillAllButton.Margin = new System.Windows.Forms.Padding(2);
            this.KillAllButton.Name = "KillAllButton";
            this.KillAllButton.Size = new System.Drawing.Size(26, 26);
            this.KillAllButton.TabIndex = 13;
            this.KillAllButton.Click += new System.EventHandler(this.KillAllButton_Click);
            // 
            // ReverseButton
            // 
            this.ReverseButton.AccessibleName = "Реверс";
            this.ReverseButton.Image = global::IxriLia.Properties.Resources.reverse_green_red_16;
            this.ReverseButton.Location = new System.Drawing.Point(122, 122);
            this.ReverseButton.Margin = new System.Windows.Forms.Padding(2);
            this.ReverseButton.Name = "ReverseButton";
            this.ReverseButton.Size = new System.Drawing.Size(26, 26);
            this.ReverseButton.TabIndex = 14;
            this.ReverseButton.Click += new System.EventHandler(this.ReverseButton_Click);
            // 
            // CloseAllButton
            // 
            this.CloseAllButton.AccessibleName = "Закрыть все";
            this.CloseAllButton.Image = global::IxriLia.Properties.Resources.close_all_red_16;
            this.CloseAllButton.Location = new System.Drawing.Point(152, 122);
            this.CloseAllButton.Margin = new System.Windows.Forms.Padding(2);
            this.CloseAllButton.Name = "CloseAllButton";
            this.CloseAllButton.Size = new System.Drawing.Size(26, 26);
            this.CloseAllButton.TabIndex = 15;
            this.CloseAllButton.Click += new System.EventHandler(this.CloseAllButton_Click);
            // 
            // TakeSpreadButton
            // 
            this.TakeSpreadButton.AccessibleName = "TakeSpread";
            this.TakeSpreadButton.Image = global::IxriLia.Properties.Resources.take_spread_16;
            this.TakeSpreadButton.Location = new System.Drawing.Point(182, 122);
            this.TakeSpreadButton.Margin = new System.Windows.Forms.Padding(2);
            this.TakeSpreadButton.Name = "TakeSpreadButton";
            this.TakeSpreadButton.Size = new System.Drawing.Size(26, 26);
            this.TakeSpreadButton.TabIndex = 16;
            this.TakeSpreadButton.Click += new System.EventHandler(this.TakeSpreadButton_Click);
            // 
            // FrontBuyButton
            // 
            this.FrontBuyButton.AccessibleName = "FrontRun Buy";
            this.FrontBuyButton.Image = global::IxriLia.Properties.Resources.front_buy;
            this.FrontBuyButton.Location = new System.Drawing.Point(212, 122);
            this.FrontBuyButton.Margin = new System.Windows.Forms.Padding(2);
            this.FrontBuyButton.Name = "FrontBuyButton";
            this.FrontBuyButton.Size = new System.Drawing.Size(26, 26);
            this.FrontBuyButton.TabIndex = 17;
            this.FrontBuyButton.Click += new System.EventHandler(this.FrontBuyButton_Click);
            // 
            // FrontSellButton
            // 
            this.FrontSellButton.AccessibleName = "FrontRun Sell";
            this.FrontSellButton.Image = global::IxriLia.Properties.Resources.front_sell;
            this.FrontSellButton.Location = new System.Drawing.Point(2, 152);
            this.FrontSellButton.Margin = new System.Windows.Forms.Padding(2);
            this.FrontSellButton.Name = "FrontSellButton";
            this.FrontSellButton.Size = new System.Drawing.Size(26, 26);
            this.FrontSellButton.TabIndex = 18;
            this.FrontSellButton.Click += new System.EventHandler(this.FrontSellButton_Click);
            // 
            // KillAlgoOrdersButton
            // 
            this.KillAlgoOrdersButton.AccessibleName = "Снять алго-заявки";
            this.KillAlgoOrdersButton.Image = global::IxriLia.Properties.Resources.kill_algo_orders_16;
            this.KillAlgoOrdersButton.Location = new System.Drawing.Point(32, 152);
            this.KillAlgoOrdersButton.Margin = new System.Windows.Forms.Padding(2);
            this.KillAlgoOrdersButton.Name = "KillAlgoOrdersButton";
            this.KillAlgoOrdersButton.Size = new System.Drawing.Size(26, 26);
            this.KillAlgoOrdersButton.TabIndex = 19;
            this.KillAlgoOrdersButton.Click += new System.EventHandler(this.KillAlgoOrdersButton_Click);
            // 
            // AddOrderButton
            // 
            this.AddOrderButton.AccessibleName = "Новая заявка";
            this.AddOrderButton.Image = global::IxriLia.Properties.Resources.add_order_16;
            this.AddOrderButton.Location = new System.Drawing.Point(62, 152);
            this.AddOrderButton.Margin = new System.Windows.Forms.Padding(2);
            this.AddOrderButton.Name = "AddOrderButton";
            this.AddOrderButton.Size = new System.Drawing.Size(26, 26);
            this.AddOrderButton.TabIndex = 20;
            this.AddOrderButton.Click += new System.EventHandler(this.AddOrderButton_Click);
            // 
            // AddStopOrderButton
            // 
            this.AddStopOrderButton.AccessibleName = "Новая стоп-заявка";
            this.AddStopOrderButton.Image = global::IxriLia.Properties.Resources.add_stop_order_16;
            this.AddStopOrderButton.Location = new System.Drawing.Point(92, 152);
            this.AddStopOrderButton.Margin = new System.Windows.Forms.Padding(2);
            this.AddStopOrderButton.Name = "AddStopOrderButton";
            this.AddStopOrderButton.Size = new System.Drawing.Size(26, 26);
            this.AddStopOrderButton.TabIndex = 21;
            this.AddStopOrderButton.Click += new System.EventHandler(this.AddStopOrderButton_Click);
            // 
            // ConfigButton
            // 
            this.ConfigButton.AccessibleName = "Параметры";
            this.ConfigButton.Image = global::IxriLia.Properties.Resources.button_settings_16;
            this.ConfigButton.Location = new System.Drawing.Point(122, 152);
            this.ConfigButton.Margin = new System.Windows.Forms.Padding(2);
            this.ConfigButton.Name = "ConfigButton";
            this.ConfigButton.Size = new System.Drawing.Size(26, 26);
            this.ConfigButton.TabIndex = 22;
            this.ConfigButton.Click += new System.EventHandler(this.ConfigButton_Click);
            // 
            // DGV_BindingSource
            // 
            this.DGV_BindingSource.DataSource = typeof(IxriLia.Dialogs.DepthOfMarketForm.DGV_Row);
            // 
            // DOM_DataGridView
            // 
            this.DOM_DataGridView.AllowUserToAddRows = false;
            this.DOM_DataGridView.AllowUserToDeleteRows = false;
            this.DOM_DataGridView.AllowUserToOrderColumns = true;
            this.DOM_DataGridView.AllowUserToResizeRows = false;
            this.DOM_DataGridView.AutoGenerateColumns = false;
            this.DOM_DataGridView.BackgroundColor = System.Drawing.SystemColors.ControlLightLight;
            this.DOM_DataGridView.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.DOM_DataGridView.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.None;
            dataGridViewCellStyle5.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle5.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle5.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            dataGridViewCellStyle5.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle5.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle5.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle5.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.DOM_DataGridView.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle5;
            this.DOM_DataGridView.ColumnHeadersHeight = 18;
            this.DOM_DataGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this.DOM_DataGridView.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.tOTALSELLVOLUMEDataGridViewTextBoxColumn,
            this.oWNSELLVOLUMEDataGridViewTextBoxColumn,
            this.sELLVOLUMEDataGridViewTextBoxColumn,
            this.pRICEDataGridViewTextBoxColumn,
            this.bUYVOLUMEDataGridViewTextBoxColumn,
            this.oWNBUYVOLUMEDataGridViewTextBoxColumn,
            this.tOTALBUYVOLUMEDataGridViewTextBoxColumn,
            this.TOTAL_VOLUME,
            this.VOLUME,
            this.OWN_VOLUME,
            this.STOP_VOLUME,
            this.ROW_TYPE});
            this.DOM_DataGridView.DataBindings.Add(new System.Windows.Forms.Binding("GridColor", global::IxriLia.Properties.Settings.Default, "DOMGridColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.DOM_DataGridView.DataSource = this.DGV_BindingSource;
            dataGridViewCellStyle6.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle6.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle6.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            dataGridViewCellStyle6.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle6.SelectionBackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle6.SelectionForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle6.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.DOM_DataGridView.DefaultCellStyle = dataGridViewCellStyle6;
            this.DOM_DataGridView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.DOM_DataGridView.GridColor = global::IxriLia.Properties.Settings.Default.DOMGridColor;
            this.DOM_DataGridView.Location = new System.Drawing.Point(2, 2);
            this.DOM_DataGridView.MultiSelect = false;
            this.DOM_DataGridView.Name = "DOM_DataGridView";
            this.DOM_DataGridView.ReadOnly = true;
            this.DOM_DataGridView.RowHeadersVisible = false;
            this.DOM_DataGridView.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            this.DOM_DataGridView.RowTemplate.Height = 15;
            this.DOM_DataGridView.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.CellSelect;
            this.DOM_DataGridView.ShowCellErrors = false;
            this.DOM_DataGridView.ShowCellToolTips = false;
            this.DOM_DataGridView.ShowEditingIcon = false;
            this.DOM_DataGridView.ShowRowErrors = false;
            this.DOM_DataGridView.Size = new System.Drawing.Size(264, 264);
            this.DOM_DataGridView.TabIndex = 0;
            this.DOM_DataGridView.TabStop = false;
            this.DOM_DataGridView.CellFormatting += new System.Windows.Forms.DataGridViewCellFormattingEventHandler(this.DOM_DataGridView_CellFormatting);
            this.DOM_DataGridView.CellMouseDown += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.DOM_DataGridView_CellMouseDown);
            this.DOM_DataGridView.ColumnHeaderMouseDoubleClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.DOM_DataGridView_ColumnHeaderMouseDoubleClick);
            this.DOM_DataGridView.RowPostPaint += new System.Windows.Forms.DataGridViewRowPostPaintEventHandler(this.DOM_DataGridView_RowPostPaint);
            // 
            // tOTALSELLVOLUMEDataGridViewTextBoxColumn
            // 
            this.tOTALSELLVOLUMEDataGridViewTextBoxColumn.DataPropertyName = "TOTAL_SELL_VOLUME";
            dataGridViewCellStyle7.Format = "#";
            this.tOTALSELLVOLUMEDataGridViewTextBoxColumn.DefaultCellStyle = dataGridViewCellStyle7;
            this.tOTALSELLVOLUMEDataGridViewTextBoxColumn.HeaderText = "Сумма лучшей продажи";
            this.tOTALSELLVOLUMEDataGridViewTextBoxColumn.Name = "tOTALSELLVOLUMEDataGridViewTextBoxColumn";
            this.tOTALSELLVOLUMEDataGridViewTextBoxColumn.ReadOnly = true;
            this.tOTALSELLVOLUMEDataGridViewTextBoxColumn.Visible = false;
            this.tOTALSELLVOLUMEDataGridViewTextBoxColumn.Width = 40;
            // 
            // oWNSELLVOLUMEDataGridViewTextBoxColumn
            // 
            this.oWNSELLVOLUMEDataGridViewTextBoxColumn.DataPropertyName = "OWN_SELL_VOLUME";
            dataGridViewCellStyle8.Format = "#";
            this.oWNSELLVOLUMEDataGridViewTextBoxColumn.DefaultCellStyle = dataGridViewCellStyle8;
            this.oWNSELLVOLUMEDataGridViewTextBoxColumn.HeaderText = "Своя продажа";
            this.oWNSELLVOLUMEDataGridViewTextBoxColumn.Name = "oWNSELLVOLUMEDataGridViewTextBoxColumn";
            this.oWNSELLVOLUMEDataGridViewTextBoxColumn.ReadOnly = true;
            this.oWNSELLVOLUMEDataGridViewTextBoxColumn.Visible = false;
            this.oWNSELLVOLUMEDataGridViewTextBoxColumn.Width = 40;
            // 
            // sELLVOLUMEDataGridViewTextBoxColumn
            // 
            this.sELLVOLUMEDataGridViewTextBoxColumn.DataPropertyName = "SELL_VOLUME";
            dataGridViewCellStyle9.Format = "#";
            this.sELLVOLUMEDataGridViewTextBoxColumn.DefaultCellStyle = dataGridViewCellStyle9;
            this.sELLVOLUMEDataGridViewTextBoxColumn.HeaderText = "Продажа";
            this.sELLVOLUMEDataGridViewTextBoxColumn.Name = "sELLVOLUMEDataGridViewTextBoxColumn";
            this.sELLVOLUMEDataGridViewTextBoxColumn.ReadOnly = true;
            this.sELLVOLUMEDataGridViewTextBoxColumn.Visible = false;
            this.sELLVOLUMEDataGridViewTextBoxColumn.Width = 40;
            // 
            // pRICEDataGridViewTextBoxColumn
            // 
            this.pRICEDataGridViewTextBoxColumn.DataPropertyName = "PRICE";
            dataGridViewCellStyle10.Format = "0.00; ; ";
            this.pRICEDataGridViewTextBoxColumn.DefaultCellStyle = dataGridViewCellStyle10;
            this.pRICEDataGridViewTextBoxColumn.HeaderText = "Цена";
            this.pRICEDataGridViewTextBoxColumn.Name = "pRICEDataGridViewTextBoxColumn";
            this.pRICEDataGridViewTextBoxColumn.ReadOnly = true;
            this.pRICEDataGridViewTextBoxColumn.Width = 50;
            // 
            // bUYVOLUMEDataGridViewTextBoxColumn
            // 
            this.bUYVOLUMEDataGridViewTextBoxColumn.DataPropertyName = "BUY_VOLUME";
            dataGridViewCellStyle11.Format = "#";
            this.bUYVOLUMEDataGridViewTextBoxColumn.DefaultCellStyle = dataGridViewCellStyle11;
            this.bUYVOLUMEDataGridViewTextBoxColumn.HeaderText = "Покупка";
            this.bUYVOLUMEDataGridViewTextBoxColumn.Name = "bUYVOLUMEDataGridViewTextBoxColumn";
            this.bUYVOLUMEDataGridViewTextBoxColumn.ReadOnly = true;
            this.bUYVOLUMEDataGridViewTextBoxColumn.Visible = false;
            this.bUYVOLUMEDataGridViewTextBoxColumn.Width = 40;
            // 
            // oWNBUYVOLUMEDataGridViewTextBoxColumn
            // 
            this.oWNBUYVOLUMEDataGridViewTextBoxColumn.DataPropertyName = "OWN_BUY_VOLUME";
            dataGridViewCellStyle12.Format = "#";
            this.oWNBUYVOLUMEDataGridViewTextBoxColumn.DefaultCellStyle = dataGridViewCellStyle12;
            this.oWNBUYVOLUMEDataGridViewTextBoxColumn.HeaderText = "Своя покупка";
            this.oWNBUYVOLUMEDataGridViewTextBoxColumn.Name = "oWNBUYVOLUMEDataGridViewTextBoxColumn";
            this.oWNBUYVOLUMEDataGridViewTextBoxColumn.ReadOnly = true;
            this.oWNBUYVOLUMEDataGridViewTextBoxColumn.Visible = false;
            this.oWNBUYVOLUMEDataGridViewTextBoxColumn.Width = 40;
            // 
            // tOTALBUYVOLUMEDataGridViewTextBoxColumn
            // 
            this.tOTALBUYVOLUMEDataGridViewTextBoxColumn.DataPropertyName = "TOTAL_BUY_VOLUME";
            dataGridViewCellStyle13.Format = "#";
            this.tOTALBUYVOLUMEDataGridViewTextBoxColumn.DefaultCellStyle = dataGridViewCellStyle13;
            this.tOTALBUYVOLUMEDataGridViewTextBoxColumn.HeaderText = "Сумма лучшей покупки";
            this.tOTALBUYVOLUMEDataGridViewTextBoxColumn.Name = "tOTALBUYVOLUMEDataGridViewTextBoxColumn";
            this.tOTALBUYVOLUMEDataGridViewTextBoxColumn.ReadOnly = true;
            this.tOTALBUYVOLUMEDataGridViewTextBoxColumn.Visible = false;
            this.tOTALBUYVOLUMEDataGridViewTextBoxColumn.Width = 40;
            // 
            // TOTAL_VOLUME
            // 
            this.TOTAL_VOLUME.DataPropertyName = "TOTAL_VOLUME";
            dataGridViewCellStyle14.Format = "#";
            this.TOTAL_VOLUME.DefaultCellStyle = dataGridViewCellStyle14;
            this.TOTAL_VOLUME.HeaderText = "Сумма лучших";
            this.TOTAL_VOLUME.Name = "TOTAL_VOLUME";
            this.TOTAL_VOLUME.ReadOnly = true;
            this.TOTAL_VOLUME.Width = 50;
            // 
            // VOLUME
            // 
            this.VOLUME.DataPropertyName = "VOLUME";
            dataGridViewCellStyle15.Format = "#";
            this.VOLUME.DefaultCellStyle = dataGridViewCellStyle15;
            this.VOLUME.HeaderText = "Объем";
            this.VOLUME.Name = "VOLUME";
            this.VOLUME.ReadOnly = true;
            this.VOLUME.Width = 50;
            // 
            // OWN_VOLUME
            // 
            this.OWN_VOLUME.DataPropertyName = "OWN_VOLUME";
            dataGridViewCellStyle16.Format = "#";
            this.OWN_VOLUME.DefaultCellStyle = dataGridViewCellStyle16;
            this.OWN_VOLUME.HeaderText = "Свой";
            this.OWN_VOLUME.Name = "OWN_VOLUME";
            this.OWN_VOLUME.ReadOnly = true;
            this.OWN_VOLUME.Width = 50;
            // 
            // STOP_VOLUME
            // 
            this.STOP_VOLUME.DataPropertyName = "STOP_VOLUME";
            dataGridViewCellStyle17.Format = "#;#; ";
            this.STOP_VOLUME.DefaultCellStyle = dataGridViewCellStyle17;
            this.STOP_VOLUME.HeaderText = "Стоп-заявки";
            this.STOP_VOLUME.Name = "STOP_VOLUME";
            this.STOP_VOLUME.ReadOnly = true;
            this.STOP_VOLUME.Width = 50;
            // 
            // ROW_TYPE
            // 
            this.ROW_TYPE.DataPropertyName = "ROW_TYPE";
            this.ROW_TYPE.HeaderText = "ROW_TYPE";
            this.ROW_TYPE.Name = "ROW_TYPE";
            this.ROW_TYPE.ReadOnly = true;
            // 
            // SpreadTextBox
            // 
            this.SpreadTextBox.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.SpreadTextBox.Enabled = false;
            this.SpreadTextBox.HideSelection = false;
            this.SpreadTextBox.Location = new System.Drawing.Point(16, 5);
            this.SpreadTextBox.Name = "SpreadTextBox";
            this.SpreadTextBox.ReadOnly = true;
            this.SpreadTextBox.Size = new System.Drawing.Size(57, 20);
            this.SpreadTextBox.TabIndex = 16;
            this.SpreadTextBox.TabStop = false;
            this.SpreadTextBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // VolumeTextBox
            // 
            this.VolumeTextBox.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.VolumeTextBox.Enabled = false;
            this.VolumeTextBox.Location = new System.Drawing.Point(16, 5);
            this.VolumeTextBox.Name = "VolumeTextBox";
            this.VolumeTextBox.ReadOnly = true;
            this.VolumeTextBox.Size = new System.Drawing.Size(57, 20);
            this.VolumeTextBox.TabIndex = 16;
            this.VolumeTextBox.TabStop = false;
            this.VolumeTextBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.VolumeTextBox.TextChanged += new System.EventHandler(this.VolumeTextBox_TextChanged);
            // 
            // UpdateTimer
            // 
            this.UpdateTimer.Enabled = true;
            this.UpdateTimer.Interval = 250;
            this.UpdateTimer.Tick += new System.EventHandler(this.UpdateTimer_Tick);
            // 
            // ResultPositionTextBox
            // 
            this.ResultPositionTextBox.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.ResultPositionTextBox.Enabled = false;
            this.ResultPositionTextBox.Location = new System.Drawing.Point(22, 5);
            this.ResultPositionTextBox.Name = "ResultPositionTextBox";
            this.ResultPositionTextBox.ReadOnly = true;
            this.ResultPositionTextBox.Size = new System.Drawing.Size(57, 20);
            this.ResultPositionTextBox.TabIndex = 16;
            this.ResultPositionTextBox.TabStop = false;
            this.ResultPositionTextBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.ResultPositionTextBox.TextChanged += new System.EventHandler(this.ResultPositionTextBox_TextChanged);
            // 
            // ResultPositionCurrencyTextBox
            // 
            this.ResultPositionCurrencyTextBox.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.ResultPositionCurrencyTextBox.Enabled = false;
            this.ResultPositionCurrencyTextBox.Location = new System.Drawing.Point(22, 5);
            this.ResultPositionCurrencyTextBox.Name = "ResultPositionCurrencyTextBox";
            this.ResultPositionCurrencyTextBox.ReadOnly = true;
            this.ResultPositionCurrencyTextBox.Size = new System.Drawing.Size(57, 20);
            this.ResultPositionCurrencyTextBox.TabIndex = 16;
            this.ResultPositionCurrencyTextBox.TabStop = false;
            this.ResultPositionCurrencyTextBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.ResultPositionCurrencyTextBox.TextChanged += new System.EventHandler(this.ResultPositionCurrencyTextBox_TextChanged);
            // 
            // EffectivePositionPriceTextBox
            // 
            this.EffectivePositionPriceTextBox.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.EffectivePositionPriceTextBox.Enabled = false;
            this.EffectivePositionPriceTextBox.Location = new System.Drawing.Point(22, 5);
            this.EffectivePositionPriceTextBox.Name = "EffectivePositionPriceTextBox";
            this.EffectivePositionPriceTextBox.ReadOnly = true;
            this.EffectivePositionPriceTextBox.Size = new System.Drawing.Size(70, 20);
            this.EffectivePositionPriceTextBox.TabIndex = 16;
            this.EffectivePositionPriceTextBox.TabStop = false;
            this.EffectivePositionPriceTextBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // AvPositionPriceTextBox
            // 
            this.AvPositionPriceTextBox.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.AvPositionPriceTextBox.Enabled = false;
            this.AvPositionPriceTextBox.Location = new System.Drawing.Point(22, 5);
            this.AvPositionPriceTextBox.Name = "AvPositionPriceTextBox";
            this.AvPositionPriceTextBox.ReadOnly = true;
            this.AvPositionPriceTextBox.Size = new System.Drawing.Size(70, 20);
            this.AvPositionPriceTextBox.TabIndex = 16;
            this.AvPositionPriceTextBox.TabStop = false;
            this.AvPositionPriceTextBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // BOCoefficientTextBox
            // 
            this.BOCoefficientTextBox.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.BOCoefficientTextBox.Enabled = false;
            this.BOCoefficientTextBox.Location = new System.Drawing.Point(28, 5);
            this.BOCoefficientTextBox.Name = "BOCoefficientTextBox";
            this.BOCoefficientTextBox.ReadOnly = true;
            this.BOCoefficientTextBox.Size = new System.Drawing.Size(57, 20);
            this.BOCoefficientTextBox.TabIndex = 16;
            this.BOCoefficientTextBox.TabStop = false;
            this.BOCoefficientTextBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // DepthOfMarketForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(268, 448);
            this.Controls.Add(this.DOM_DataGridView);
            this.Controls.Add(this.ToolsFlowLayoutPanel);
            this.DoubleBuffered = true;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.Name = "DepthOfMarketForm";
            this.Padding = new System.Windows.Forms.Padding(2);
            this.Text = "Таблица котировок";
            this.Deactivate += new System.EventHandler(this.DepthOfMarketForm_Deactivate);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.DepthOfMarketForm_FormClosing);
            this.Load += new System.EventHandler(this.DepthOfMarketForm_Load);
            this.VisibleChanged += new System.EventHandler(this.DepthOfMarketForm_VisibleChanged);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.DepthOfMarketForm_KeyDown);
            this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.DepthOfMarketForm_KeyUp);
            ((System.ComponentModel.ISupportInitialize)(this.QuantityNumericUpDown)).EndInit();
            this.ToolsFlowLayoutPanel.ResumeLayout(false);
            this.ToolsFlowLayoutPanel.PerformLayout();
            this.PricePanel.ResumeLayout(false);
            this.PricePanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.PriceNumericUpDown)).EndInit();
            this.QuantityPanel.ResumeLayout(false);
            this.QuantityPanel.PerformLayout();
            this.SpreadPanel.ResumeLayout(false);
            this.SpreadPanel.PerformLayout();
            this.VolumePanel.ResumeLayout(false);
            this.VolumePanel.PerformLayout();
            this.ResultPositionPanel.ResumeLayout(false);
            this.ResultPositionPanel.PerformLayout();
            this.ResultPositionCurrencyPanel.ResumeLayout(false);
            this.ResultPositionCurrencyPanel.PerformLayout();
            this.AvWeightedPricePanel.ResumeLayout(false);
            this.AvWeightedPricePanel.PerformLayout();
            this.AvPositionPricePanel.ResumeLayout(false);
            this.AvPositionPricePanel.PerformLayout();
            this.BOCoefficientPanel.ResumeLayout(false);
            this.BOCoefficientPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.DGV_BindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.DOM_DataGridView)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
