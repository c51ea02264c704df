namespace IxriLia.Dialogs
{
	partial class TradingLogChartConfig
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
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.EndIntervalType_ComboBox = new System.Windows.Forms.ComboBox();
			this.EndIntervalType_Label = new System.Windows.Forms.Label();
			this.HistoryProvider_ComboBox = new System.Windows.Forms.ComboBox();
			this.HistoryProviderLabel = new System.Windows.Forms.Label();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.AntiAliasing_ComboBox = new System.Windows.Forms.ComboBox();
			this.label2 = new System.Windows.Forms.Label();
			this.LineThreshold_NumericUpDown = new System.Windows.Forms.NumericUpDown();
			this.LineThreshold_Label = new System.Windows.Forms.Label();
			this.FramesLimit_NumericUpDown = new System.Windows.Forms.NumericUpDown();
			this.FramesLimit_Label = new System.Windows.Forms.Label();
			this.groupBox3 = new System.Windows.Forms.GroupBox();
			this.YValues_ComboBox = new System.Windows.Forms.ComboBox();
			this.label1 = new System.Windows.Forms.Label();
			this.tabControl1 = new System.Windows.Forms.TabControl();
			this.TabPage_main = new System.Windows.Forms.TabPage();
			this.TabPage_colors = new System.Windows.Forms.TabPage();
			this.groupBox4 = new System.Windows.Forms.GroupBox();
			this.ShortPositionColor_ColorSelector = new System.Windows.Forms.Button();
			this.ShortPositionColor_TB = new System.Windows.Forms.TextBox();
			this.LongPositionColor_ColorSelector = new System.Windows.Forms.Button();
			this.LongPositionColor_TB = new System.Windows.Forms.TextBox();
			this.BackSecondaryColor_ColorSelector = new System.Windows.Forms.Button();
			this.BackSecondaryColor_TB = new System.Windows.Forms.TextBox();
			this.BorderColor_ColorSelector = new System.Windows.Forms.Button();
			this.BorderColor_TB = new System.Windows.Forms.TextBox();
			this.label12 = new System.Windows.Forms.Label();
			this.BackColorArea_ColorSelector = new System.Windows.Forms.Button();
			this.BackColorArea_TB = new System.Windows.Forms.TextBox();
			this.label7 = new System.Windows.Forms.Label();
			this.VolumeColor_ColorSelector = new System.Windows.Forms.Button();
			this.VolumeColor_TB = new System.Windows.Forms.TextBox();
			this.label11 = new System.Windows.Forms.Label();
			this.PriceDownColor_ColorSelector = new System.Windows.Forms.Button();
			this.PriceDownColor_TB = new System.Windows.Forms.TextBox();
			this.PriceUpColor_ColorSelector = new System.Windows.Forms.Button();
			this.PriceUpColor_TB = new System.Windows.Forms.TextBox();
			this.PriceColor_ColorSelector = new System.Windows.Forms.Button();
			this.PriceColor_TB = new System.Windows.Forms.TextBox();
			this.GridColor_TB = new System.Windows.Forms.TextBox();
			this.TextColor_TB = new System.Windows.Forms.TextBox();
			this.BackColor_TB = new System.Windows.Forms.TextBox();
			this.GridColor_ColorSelector = new System.Windows.Forms.Button();
			this.TextColor_ColorSelector = new System.Windows.Forms.Button();
			this.BackColor_ColorSelector = new System.Windows.Forms.Button();
			this.label10 = new System.Windows.Forms.Label();
			this.label9 = new System.Windows.Forms.Label();
			this.label8 = new System.Windows.Forms.Label();
			this.label6 = new System.Windows.Forms.Label();
			this.label5 = new System.Windows.Forms.Label();
			this.label4 = new System.Windows.Forms.Label();
			this.ColorTheme_ComboBox = new System.Windows.Forms.ComboBox();
			this.label3 = new System.Windows.Forms.Label();
			this.TabPage_history = new System.Windows.Forms.TabPage();
			this.HistoryDGV = new System.Windows.Forms.DataGridView();
			this.secCodeDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.startDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.endDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.countDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.HistoryContextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.DeleteHistoryTolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.HistoryDBInfoBS = new System.Windows.Forms.BindingSource(this.components);
			this.panel1 = new System.Windows.Forms.Panel();
			this.ExportGroupBox = new System.Windows.Forms.GroupBox();
			this.label14 = new System.Windows.Forms.Label();
			this.ExportButton = new System.Windows.Forms.Button();
			this.groupBox5 = new System.Windows.Forms.GroupBox();
			this.label13 = new System.Windows.Forms.Label();
			this.OpenFileButton = new System.Windows.Forms.Button();
			this.panel2 = new System.Windows.Forms.Panel();
			this.DBSizeLabel = new System.Windows.Forms.Label();
			this.label15 = new System.Windows.Forms.Label();
			this.Cancel_Button = new System.Windows.Forms.Button();
			this.SaveButton = new System.Windows.Forms.Button();
			this.OpenHistoryFileDialog = new System.Windows.Forms.OpenFileDialog();
			this.label16 = new System.Windows.Forms.Label();
			this.HistoryDepthNumericUpDown = new System.Windows.Forms.NumericUpDown();
			this.Color_Dialog = new IxriLia.Dialogs.Controls.ColorDialogExtension();
			this.groupBox1.SuspendLayout();
			this.groupBox2.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.LineThreshold_NumericUpDown)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.FramesLimit_NumericUpDown)).BeginInit();
			this.groupBox3.SuspendLayout();
			this.tabControl1.SuspendLayout();
			this.TabPage_main.SuspendLayout();
			this.TabPage_colors.SuspendLayout();
			this.groupBox4.SuspendLayout();
			this.TabPage_history.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.HistoryDGV)).BeginInit();
			this.HistoryContextMenuStrip.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.HistoryDBInfoBS)).BeginInit();
			this.panel1.SuspendLayout();
			this.ExportGroupBox.SuspendLayout();
			this.groupBox5.SuspendLayout();
			this.panel2.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.HistoryDepthNumericUpDown)).BeginInit();
			this.SuspendLayout();
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.HistoryDepthNumericUpDown);
			this.groupBox1.Controls.Add(this.label16);
			this.groupBox1.Controls.Add(this.EndIntervalType_ComboBox);
			this.groupBox1.Controls.Add(this.EndIntervalType_Label);
			this.groupBox1.Controls.Add(this.HistoryProvider_ComboBox);
			this.groupBox1.Controls.Add(this.HistoryProviderLabel);
			this.groupBox1.Dock = System.Windows.Forms.DockStyle.Top;
			this.groupBox1.Location = new System.Drawing.Point(3, 3);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(344, 93);
			this.groupBox1.TabIndex = 0;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "Загрузка истории котировок";
			// 
			// EndIntervalType_ComboBox
			// 
			this.EndIntervalType_ComboBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.EndIntervalType_ComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.EndIntervalType_ComboBox.FormattingEnabled = true;
			this.EndIntervalType_ComboBox.Items.AddRange(new object[] {
			"Настоящее время",
			"Последняя сделка"});
			this.EndIntervalType_ComboBox.Location = new System.Drawing.Point(209, 41);
			this.EndIntervalType_ComboBox.Name = "EndIntervalType_ComboBox";
			this.EndIntervalType_ComboBox.Size = new System.Drawing.Size(128, 21);
			this.EndIntervalType_ComboBox.TabIndex = 3;
			// 
			// EndIntervalType_Label
			// 
			this.EndIntervalType_Label.AutoSize = true;
			this.EndIntervalType_Label.Location = new System.Drawing.Point(6, 44);
			this.EndIntervalType_Label.Name = "EndIntervalType_Label";
			this.EndIntervalType_Label.Size = new System.Drawing.Size(97, 13);
			this.EndIntervalType_Label.TabIndex = 2;
			this.EndIntervalType_Label.Text = "Конец интервала:";
			// 
			// HistoryProvider_ComboBox
			// 
			this.HistoryProvider_ComboBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.HistoryProvider_ComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.HistoryProvider_ComboBox.FormattingEnabled = true;
			this.HistoryProvider_ComboBox.Location = new System.Drawing.Point(176, 17);
			this.HistoryProvider_ComboBox.Name = "HistoryProvider_ComboBox";
			this.HistoryProvider_ComboBox.Size = new System.Drawing.Size(161, 21);
			this.HistoryProvider_ComboBox.TabIndex = 1;
			// 
			// HistoryProviderLabel
			// 
			this.HistoryProviderLabel.AutoSize = true;
			this.HistoryProviderLabel.Location = new System.Drawing.Point(6, 20);
			this.HistoryProviderLabel.Name = "HistoryProviderLabel";
			this.HistoryProviderLabel.Size = new System.Drawing.Size(147, 13);
			this.HistoryProviderLabel.TabIndex = 0;
			this.HistoryProviderLabel.Text = "Сервер истории котировок:";
			// 
			// groupBox2
			// 
			this.groupBox2.Controls.Add(this.AntiAliasing_ComboBox);
			this.groupBox2.Controls.Add(this.label2);
			this.groupBox2.Controls.Add(this.LineThreshold_NumericUpDown);
			this.groupBox2.Controls.Add(this.LineThreshold_Label);
			this.groupBox2.Controls.Add(this.FramesLimit_NumericUpDown);
			this.groupBox2.Controls.Add(this.FramesLimit_Label);
			this.groupBox2.Dock = System.Windows.Forms.DockStyle.Top;
			this.groupBox2.Location = new System.Drawing.Point(3, 96);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Size = new System.Drawing.Size(344, 98);
			this.groupBox2.TabIndex = 8;
			this.groupBox2.TabStop = false;
			this.groupBox2.Text = "Производительность";
			// 
			// AntiAliasing_ComboBox
			// 
			this.AntiAliasing_ComboBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.AntiAliasing_ComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.AntiAliasing_ComboBox.FormattingEnabled = true;
			this.AntiAliasing_ComboBox.Items.AddRange(new object[] {
			"Нет",
			"Текст",
			"Графики",
			"Всё"});
			this.AntiAliasing_ComboBox.Location = new System.Drawing.Point(253, 67);
			this.AntiAliasing_ComboBox.Name = "AntiAliasing_ComboBox";
			this.AntiAliasing_ComboBox.Size = new System.Drawing.Size(83, 21);
			this.AntiAliasing_ComboBox.TabIndex = 3;
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(6, 70);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(67, 13);
			this.label2.TabIndex = 2;
			this.label2.Text = "Anti Aliasing:";
			// 
			// LineThreshold_NumericUpDown
			// 
			this.LineThreshold_NumericUpDown.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.LineThreshold_NumericUpDown.Location = new System.Drawing.Point(270, 43);
			this.LineThreshold_NumericUpDown.Maximum = new decimal(new int[] {
			2000,
			0,
			0,
			0});
			this.LineThreshold_NumericUpDown.Minimum = new decimal(new int[] {
			10,
			0,
			0,
			0});
			this.LineThreshold_NumericUpDown.Name = "LineThreshold_NumericUpDown";
			this.LineThreshold_NumericUpDown.Size = new System.Drawing.Size(66, 20);
			this.LineThreshold_NumericUpDown.TabIndex = 3;
			this.LineThreshold_NumericUpDown.Value = new decimal(new int[] {
			100,
			0,
			0,
			0});
			// 
			// LineThreshold_Label
			// 
			this.LineThreshold_Label.AutoSize = true;
			this.LineThreshold_Label.Location = new System.Drawing.Point(6, 45);
			this.LineThreshold_Label.Name = "LineThreshold_Label";
			this.LineThreshold_Label.Size = new System.Drawing.Size(206, 13);
			this.LineThreshold_Label.TabIndex = 2;
			this.LineThreshold_Label.Text = "Порог бары/линии (по умолчанию 300):";
			// 
			// FramesLimit_NumericUpDown
			// 
			this.FramesLimit_NumericUpDown.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.FramesLimit_NumericUpDown.Increment = new decimal(new int[] {
			100,
			0,
			0,
			0});
			this.FramesLimit_NumericUpDown.Location = new System.Drawing.Point(270, 18);
			this.FramesLimit_NumericUpDown.Maximum = new decimal(new int[] {
			100000,
			0,
			0,
			0});
			this.FramesLimit_NumericUpDown.Minimum = new decimal(new int[] {
			100,
			0,
			0,
			0});
			this.FramesLimit_NumericUpDown.Name = "FramesLimit_NumericUpDown";
			this.FramesLimit_NumericUpDown.Size = new System.Drawing.Size(66, 20);
			this.FramesLimit_NumericUpDown.TabIndex = 1;
			this.FramesLimit_NumericUpDown.Value = new decimal(new int[] {
			100,
			0,
			0,
			0});
			// 
			// FramesLimit_Label
			// 
			this.FramesLimit_Label.AutoSize = true;
			this.FramesLimit_Label.Location = new System.Drawing.Point(6, 20);
			this.FramesLimit_Label.Name = "FramesLimit_Label";
			this.FramesLimit_Label.Size = new System.Drawing.Size(198, 13);
			this.FramesLimit_Label.TabIndex = 0;
			this.FramesLimit_Label.Text = "Лимит количества баров на графике:";
			// 
			// groupBox3
			// 
			this.groupBox3.Controls.Add(this.YValues_ComboBox);
			this.groupBox3.Controls.Add(this.label1);
			this.groupBox3.Dock = System.Windows.Forms.DockStyle.Top;
			this.groupBox3.Location = new System.Drawing.Point(3, 194);
			this.groupBox3.Name = "groupBox3";
			this.groupBox3.Size = new System.Drawing.Size(344, 48);
			this.groupBox3.TabIndex = 9;
			this.groupBox3.TabStop = false;
			this.groupBox3.Text = "Параметры оси";
			// 
			// YValues_ComboBox
			// 
			this.YValues_ComboBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.YValues_ComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.YValues_ComboBox.FormattingEnabled = true;
			this.YValues_ComboBox.Items.AddRange(new object[] {
			"Слева",
			"Справа",
			"Слева и справа"});
			this.YValues_ComboBox.Location = new System.Drawing.Point(233, 17);
			this.YValues_ComboBox.Name = "YValues_ComboBox";
			this.YValues_ComboBox.Size = new System.Drawing.Size(103, 21);
			this.YValues_ComboBox.TabIndex = 1;
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(6, 20);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(164, 13);
			this.label1.TabIndex = 0;
			this.label1.Text = "Подписи на вертикальной оси:";
			// 
			// tabControl1
			// 
			this.tabControl1.Controls.Add(this.TabPage_main);
			this.tabControl1.Controls.Add(this.TabPage_colors);
			this.tabControl1.Controls.Add(this.TabPage_history);
			this.tabControl1.Dock = System.Windows.Forms.DockStyle.Top;
			this.tabControl1.Location = new System.Drawing.Point(3, 3);
			this.tabControl1.Name = "tabControl1";
			this.tabControl1.SelectedIndex = 0;
			this.tabControl1.Size = new System.Drawing.Size(358, 314);
			this.tabControl1.TabIndex = 10;
			// 
			// TabPage_main
			// 
			this.TabPage_main.Controls.Add(this.groupBox3);
			this.TabPage_main.Controls.Add(this.groupBox2);
			this.TabPage_main.Controls.Add(this.groupBox1);
			this.TabPage_main.Location = new System.Drawing.Point(4, 22);
			this.TabPage_main.Name = "TabPage_main";
			this.TabPage_main.Padding = new System.Windows.Forms.Padding(3);
			this.TabPage_main.Size = new System.Drawing.Size(350, 288);
			this.TabPage_main.TabIndex = 0;
			this.TabPage_main.Text = "Общие";
			this.TabPage_main.UseVisualStyleBackColor = true;
			// 
			// TabPage_colors
			// 
			this.TabPage_colors.Controls.Add(this.groupBox4);
			this.TabPage_colors.Location = new System.Drawing.Point(4, 22);
			this.TabPage_colors.Name = "TabPage_colors";
			this.TabPage_colors.Padding = new System.Windows.Forms.Padding(3);
			this.TabPage_colors.Size = new System.Drawing.Size(350, 288);
			this.TabPage_colors.TabIndex = 1;
			this.TabPage_colors.Text = "Цвета";
			this.TabPage_colors.UseVisualStyleBackColor = true;
			// 
			// groupBox4
			// 
			this.groupBox4.Controls.Add(this.ShortPositionColor_ColorSelector);
			this.groupBox4.Controls.Add(this.ShortPositionColor_TB);
			this.groupBox4.Controls.Add(this.LongPositionColor_ColorSelector);
			this.groupBox4.Controls.Add(this.LongPositionColor_TB);
			this.groupBox4.Controls.Add(this.BackSecondaryColor_ColorSelector);
			this.groupBox4.Controls.Add(this.BackSecondaryColor_TB);
			this.groupBox4.Controls.Add(this.BorderColor_ColorSelector);
			this.groupBox4.Controls.Add(this.BorderColor_TB);
			this.groupBox4.Controls.Add(this.label12);
			this.groupBox4.Controls.Add(this.BackColorArea_ColorSelector);
			this.groupBox4.Controls.Add(this.BackColorArea_TB);
			this.groupBox4.Controls.Add(this.label7);
			this.groupBox4.Controls.Add(this.VolumeColor_ColorSelector);
			this.groupBox4.Controls.Add(this.VolumeColor_TB);
			this.groupBox4.Controls.Add(this.label11);
			this.groupBox4.Controls.Add(this.PriceDownColor_ColorSelector);
			this.groupBox4.Controls.Add(this.PriceDownColor_TB);
			this.groupBox4.Controls.Add(this.PriceUpColor_ColorSelector);
			this.groupBox4.Controls.Add(this.PriceUpColor_TB);
			this.groupBox4.Controls.Add(this.PriceColor_ColorSelector);
			this.groupBox4.Controls.Add(this.PriceColor_TB);
			this.groupBox4.Controls.Add(this.GridColor_TB);
			this.groupBox4.Controls.Add(this.TextColor_TB);
			this.groupBox4.Controls.Add(this.BackColor_TB);
			this.groupBox4.Controls.Add(this.GridColor_ColorSelector);
			this.groupBox4.Controls.Add(this.TextColor_ColorSelector);
			this.groupBox4.Controls.Add(this.BackColor_ColorSelector);
			this.groupBox4.Controls.Add(this.label10);
			this.groupBox4.Controls.Add(this.label9);
			this.groupBox4.Controls.Add(this.label8);
			this.groupBox4.Controls.Add(this.label6);
			this.groupBox4.Controls.Add(this.label5);
			this.groupBox4.Controls.Add(this.label4);
			this.groupBox4.Controls.Add(this.ColorTheme_ComboBox);
			this.groupBox4.Controls.Add(this.label3);
			this.groupBox4.Dock = System.Windows.Forms.DockStyle.Top;
			this.groupBox4.Location = new System.Drawing.Point(3, 3);
			this.groupBox4.Name = "groupBox4";
			this.groupBox4.Size = new System.Drawing.Size(344, 279);
			this.groupBox4.TabIndex = 0;
			this.groupBox4.TabStop = false;
			// 
			// ShortPositionColor_ColorSelector
			// 
			this.ShortPositionColor_ColorSelector.Image = global::IxriLia.Properties.Resources.color_swatch_16;
			this.ShortPositionColor_ColorSelector.Location = new System.Drawing.Point(311, 243);
			this.ShortPositionColor_ColorSelector.Name = "ShortPositionColor_ColorSelector";
			this.ShortPositionColor_ColorSelector.Size = new System.Drawing.Size(26, 26);
			this.ShortPositionColor_ColorSelector.TabIndex = 37;
			this.ShortPositionColor_ColorSelector.UseVisualStyleBackColor = true;
			this.ShortPositionColor_ColorSelector.Click += new System.EventHandler(this.ColorSelectorButton_Click);
			// 
			// ShortPositionColor_TB
			// 
			this.ShortPositionColor_TB.BackColor = System.Drawing.Color.White;
			this.ShortPositionColor_TB.Location = new System.Drawing.Point(246, 247);
			this.ShortPositionColor_TB.Name = "ShortPositionColor_TB";
			this.ShortPositionColor_TB.ReadOnly = true;
			this.ShortPositionColor_TB.Size = new System.Drawing.Size(60, 20);
			this.ShortPositionColor_TB.TabIndex = 36;
			this.ShortPositionColor_TB.TabStop = false;
			// 
			// LongPositionColor_ColorSelector
			// 
			this.LongPositionColor_ColorSelector.Image = global::IxriLia.Properties.Resources.color_swatch_16;
			this.LongPositionColor_ColorSelector.Location = new System.Drawing.Point(213, 243);
			this.LongPositionColor_ColorSelector.Name = "LongPositionColor_ColorSelector";
			this.LongPositionColor_ColorSelector.Size = new System.Drawing.Size(26, 26);
			this.LongPositionColor_ColorSelector.TabIndex = 35;
			this.LongPositionColor_ColorSelector.UseVisualStyleBackColor = true;
			this.LongPositionColor_ColorSelector.Click += new System.EventHandler(this.ColorSelectorButton_Click);
			// 
			// LongPositionColor_TB
			// 
			this.LongPositionColor_TB.BackColor = System.Drawing.Color.White;
			this.LongPositionColor_TB.Location = new System.Drawing.Point(147, 247);
			this.LongPositionColor_TB.Name = "LongPositionColor_TB";
			this.LongPositionColor_TB.ReadOnly = true;
			this.LongPositionColor_TB.Size = new System.Drawing.Size(60, 20);
			this.LongPositionColor_TB.TabIndex = 34;
			this.LongPositionColor_TB.TabStop = false;
			// 
			// BackSecondaryColor_ColorSelector
			// 
			this.BackSecondaryColor_ColorSelector.Image = global::IxriLia.Properties.Resources.color_swatch_16;
			this.BackSecondaryColor_ColorSelector.Location = new System.Drawing.Point(311, 35);
			this.BackSecondaryColor_ColorSelector.Name = "BackSecondaryColor_ColorSelector";
			this.BackSecondaryColor_ColorSelector.Size = new System.Drawing.Size(26, 26);
			this.BackSecondaryColor_ColorSelector.TabIndex = 33;
			this.BackSecondaryColor_ColorSelector.UseVisualStyleBackColor = true;
			this.BackSecondaryColor_ColorSelector.Click += new System.EventHandler(this.ColorSelectorButton_Click);
			// 
			// BackSecondaryColor_TB
			// 
			this.BackSecondaryColor_TB.BackColor = System.Drawing.Color.White;
			this.BackSecondaryColor_TB.Location = new System.Drawing.Point(246, 38);
			this.BackSecondaryColor_TB.Name = "BackSecondaryColor_TB";
			this.BackSecondaryColor_TB.ReadOnly = true;
			this.BackSecondaryColor_TB.Size = new System.Drawing.Size(60, 20);
			this.BackSecondaryColor_TB.TabIndex = 32;
			this.BackSecondaryColor_TB.TabStop = false;
			// 
			// BorderColor_ColorSelector
			// 
			this.BorderColor_ColorSelector.Image = global::IxriLia.Properties.Resources.color_swatch_16;
			this.BorderColor_ColorSelector.Location = new System.Drawing.Point(213, 87);
			this.BorderColor_ColorSelector.Name = "BorderColor_ColorSelector";
			this.BorderColor_ColorSelector.Size = new System.Drawing.Size(26, 26);
			this.BorderColor_ColorSelector.TabIndex = 31;
			this.BorderColor_ColorSelector.UseVisualStyleBackColor = true;
			this.BorderColor_ColorSelector.Click += new System.EventHandler(this.ColorSelectorButton_Click);
			// 
			// BorderColor_TB
			// 
			this.BorderColor_TB.BackColor = System.Drawing.Color.White;
			this.BorderColor_TB.Location = new System.Drawing.Point(146, 91);
			this.BorderColor_TB.Name = "BorderColor_TB";
			this.BorderColor_TB.ReadOnly = true;
			this.BorderColor_TB.Size = new System.Drawing.Size(60, 20);
			this.BorderColor_TB.TabIndex = 30;
			this.BorderColor_TB.TabStop = false;
			// 
			// label12
			// 
			this.label12.AutoSize = true;
			this.label12.Location = new System.Drawing.Point(6, 94);
			this.label12.Name = "label12";
			this.label12.Size = new System.Drawing.Size(81, 13);
			this.label12.TabIndex = 29;
			this.label12.Text = "Цвет границы:";
			// 
			// BackColorArea_ColorSelector
			// 
			this.BackColorArea_ColorSelector.Image = global::IxriLia.Properties.Resources.color_swatch_16;
			this.BackColorArea_ColorSelector.Location = new System.Drawing.Point(213, 61);
			this.BackColorArea_ColorSelector.Name = "BackColorArea_ColorSelector";
			this.BackColorArea_ColorSelector.Size = new System.Drawing.Size(26, 26);
			this.BackColorArea_ColorSelector.TabIndex = 28;
			this.BackColorArea_ColorSelector.UseVisualStyleBackColor = true;
			this.BackColorArea_ColorSelector.Click += new System.EventHandler(this.ColorSelectorButton_Click);
			// 
			// BackColorArea_TB
			// 
			this.BackColorArea_TB.BackColor = System.Drawing.Color.White;
			this.BackColorArea_TB.Location = new System.Drawing.Point(147, 65);
			this.BackColorArea_TB.Name = "BackColorArea_TB";
			this.BackColorArea_TB.ReadOnly = true;
			this.BackColorArea_TB.Size = new System.Drawing.Size(60, 20);
			this.BackColorArea_TB.TabIndex = 27;
			this.BackColorArea_TB.TabStop = false;
			// 
			// label7
			// 
			this.label7.AutoSize = true;
			this.label7.Location = new System.Drawing.Point(6, 68);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(123, 13);
			this.label7.TabIndex = 26;
			this.label7.Text = "Фон области графика:";
			// 
			// VolumeColor_ColorSelector
			// 
			this.VolumeColor_ColorSelector.Image = global::IxriLia.Properties.Resources.color_swatch_16;
			this.VolumeColor_ColorSelector.Location = new System.Drawing.Point(213, 217);
			this.VolumeColor_ColorSelector.Name = "VolumeColor_ColorSelector";
			this.VolumeColor_ColorSelector.Size = new System.Drawing.Size(26, 26);
			this.VolumeColor_ColorSelector.TabIndex = 25;
			this.VolumeColor_ColorSelector.UseVisualStyleBackColor = true;
			this.VolumeColor_ColorSelector.Click += new System.EventHandler(this.ColorSelectorButton_Click);
			// 
			// VolumeColor_TB
			// 
			this.VolumeColor_TB.BackColor = System.Drawing.Color.White;
			this.VolumeColor_TB.Location = new System.Drawing.Point(147, 221);
			this.VolumeColor_TB.Name = "VolumeColor_TB";
			this.VolumeColor_TB.ReadOnly = true;
			this.VolumeColor_TB.Size = new System.Drawing.Size(60, 20);
			this.VolumeColor_TB.TabIndex = 24;
			this.VolumeColor_TB.TabStop = false;
			// 
			// label11
			// 
			this.label11.AutoSize = true;
			this.label11.Location = new System.Drawing.Point(6, 224);
			this.label11.Name = "label11";
			this.label11.Size = new System.Drawing.Size(53, 13);
			this.label11.TabIndex = 23;
			this.label11.Text = "Объемы:";
			// 
			// PriceDownColor_ColorSelector
			// 
			this.PriceDownColor_ColorSelector.Image = global::IxriLia.Properties.Resources.color_swatch_16;
			this.PriceDownColor_ColorSelector.Location = new System.Drawing.Point(311, 191);
			this.PriceDownColor_ColorSelector.Name = "PriceDownColor_ColorSelector";
			this.PriceDownColor_ColorSelector.Size = new System.Drawing.Size(26, 26);
			this.PriceDownColor_ColorSelector.TabIndex = 22;
			this.PriceDownColor_ColorSelector.UseVisualStyleBackColor = true;
			this.PriceDownColor_ColorSelector.Click += new System.EventHandler(this.ColorSelectorButton_Click);
			// 
			// PriceDownColor_TB
			// 
			this.PriceDownColor_TB.BackColor = System.Drawing.Color.White;
			this.PriceDownColor_TB.Location = new System.Drawing.Point(246, 195);
			this.PriceDownColor_TB.Name = "PriceDownColor_TB";
			this.PriceDownColor_TB.ReadOnly = true;
			this.PriceDownColor_TB.Size = new System.Drawing.Size(60, 20);
			this.PriceDownColor_TB.TabIndex = 21;
			this.PriceDownColor_TB.TabStop = false;
			// 
			// PriceUpColor_ColorSelector
			// 
			this.PriceUpColor_ColorSelector.Image = global::IxriLia.Properties.Resources.color_swatch_16;
			this.PriceUpColor_ColorSelector.Location = new System.Drawing.Point(213, 191);
			this.PriceUpColor_ColorSelector.Name = "PriceUpColor_ColorSelector";
			this.PriceUpColor_ColorSelector.Size = new System.Drawing.Size(26, 26);
			this.PriceUpColor_ColorSelector.TabIndex = 20;
			this.PriceUpColor_ColorSelector.UseVisualStyleBackColor = true;
			this.PriceUpColor_ColorSelector.Click += new System.EventHandler(this.ColorSelectorButton_Click);
			// 
			// PriceUpColor_TB
			// 
			this.PriceUpColor_TB.BackColor = System.Drawing.Color.White;
			this.PriceUpColor_TB.Location = new System.Drawing.Point(147, 195);
			this.PriceUpColor_TB.Name = "PriceUpColor_TB";
			this.PriceUpColor_TB.ReadOnly = true;
			this.PriceUpColor_TB.Size = new System.Drawing.Size(60, 20);
			this.PriceUpColor_TB.TabIndex = 19;
			this.PriceUpColor_TB.TabStop = false;
			// 
			// PriceColor_ColorSelector
			// 
			this.PriceColor_ColorSelector.Image = global::IxriLia.Properties.Resources.color_swatch_16;
			this.PriceColor_ColorSelector.Location = new System.Drawing.Point(213, 165);
			this.PriceColor_ColorSelector.Name = "PriceColor_ColorSelector";
			this.PriceColor_ColorSelector.Size = new System.Drawing.Size(26, 26);
			this.PriceColor_ColorSelector.TabIndex = 18;
			this.PriceColor_ColorSelector.UseVisualStyleBackColor = true;
			this.PriceColor_ColorSelector.Click += new System.EventHandler(this.ColorSelectorButton_Click);
			// 
			// PriceColor_TB
			// 
			this.PriceColor_TB.BackColor = System.Drawing.Color.White;
			this.PriceColor_TB.Location = new System.Drawing.Point(147, 168);
			this.PriceColor_TB.Name = "PriceColor_TB";
			this.PriceColor_TB.ReadOnly = true;
			this.PriceColor_TB.Size = new System.Drawing.Size(60, 20);
			this.PriceColor_TB.TabIndex = 16;
			this.PriceColor_TB.TabStop = false;
			// 
			// GridColor_TB
			// 
			this.GridColor_TB.BackColor = System.Drawing.Color.White;
			this.GridColor_TB.Location = new System.Drawing.Point(147, 143);
			this.GridColor_TB.Name = "GridColor_TB";
			this.GridColor_TB.ReadOnly = true;
			this.GridColor_TB.Size = new System.Drawing.Size(60, 20);
			this.GridColor_TB.TabIndex = 14;
			this.GridColor_TB.TabStop = false;
			// 
			// TextColor_TB
			// 
			this.TextColor_TB.BackColor = System.Drawing.Color.White;
			this.TextColor_TB.Location = new System.Drawing.Point(147, 117);
			this.TextColor_TB.Name = "TextColor_TB";
			this.TextColor_TB.ReadOnly = true;
			this.TextColor_TB.Size = new System.Drawing.Size(60, 20);
			this.TextColor_TB.TabIndex = 13;
			this.TextColor_TB.TabStop = false;
			// 
			// BackColor_TB
			// 
			this.BackColor_TB.BackColor = System.Drawing.Color.White;
			this.BackColor_TB.Location = new System.Drawing.Point(147, 39);
			this.BackColor_TB.Name = "BackColor_TB";
			this.BackColor_TB.ReadOnly = true;
			this.BackColor_TB.Size = new System.Drawing.Size(60, 20);
			this.BackColor_TB.TabIndex = 12;
			this.BackColor_TB.TabStop = false;
			// 
			// GridColor_ColorSelector
			// 
			this.GridColor_ColorSelector.Image = global::IxriLia.Properties.Resources.color_swatch_16;
			this.GridColor_ColorSelector.Location = new System.Drawing.Point(213, 139);
			this.GridColor_ColorSelector.Name = "GridColor_ColorSelector";
			this.GridColor_ColorSelector.Size = new System.Drawing.Size(26, 26);
			this.GridColor_ColorSelector.TabIndex = 11;
			this.GridColor_ColorSelector.UseVisualStyleBackColor = true;
			this.GridColor_ColorSelector.Click += new System.EventHandler(this.ColorSelectorButton_Click);
			// 
			// TextColor_ColorSelector
			// 
			this.TextColor_ColorSelector.Image = global::IxriLia.Properties.Resources.color_swatch_16;
			this.TextColor_ColorSelector.Location = new System.Drawing.Point(213, 113);
			this.TextColor_ColorSelector.Name = "TextColor_ColorSelector";
			this.TextColor_ColorSelector.Size = new System.Drawing.Size(26, 26);
			this.TextColor_ColorSelector.TabIndex = 10;
			this.TextColor_ColorSelector.UseVisualStyleBackColor = true;
			this.TextColor_ColorSelector.Click += new System.EventHandler(this.ColorSelectorButton_Click);
			// 
			// BackColor_ColorSelector
			// 
			this.BackColor_ColorSelector.Image = global::IxriLia.Properties.Resources.color_swatch_16;
			this.BackColor_ColorSelector.Location = new System.Drawing.Point(213, 35);
			this.BackColor_ColorSelector.Name = "BackColor_ColorSelector";
			this.BackColor_ColorSelector.Size = new System.Drawing.Size(26, 26);
			this.BackColor_ColorSelector.TabIndex = 9;
			this.BackColor_ColorSelector.UseVisualStyleBackColor = true;
			this.BackColor_ColorSelector.Click += new System.EventHandler(this.ColorSelectorButton_Click);
			// 
			// label10
			// 
			this.label10.AutoSize = true;
			this.label10.Location = new System.Drawing.Point(6, 250);
			this.label10.Name = "label10";
			this.label10.Size = new System.Drawing.Size(133, 13);
			this.label10.TabIndex = 8;
			this.label10.Text = "Длинная / Кор. позиция:";
			// 
			// label9
			// 
			this.label9.AutoSize = true;
			this.label9.Location = new System.Drawing.Point(6, 198);
			this.label9.Name = "label9";
			this.label9.Size = new System.Drawing.Size(138, 13);
			this.label9.TabIndex = 7;
			this.label9.Text = "Бычья / Медвежья свеча:";
			// 
			// label8
			// 
			this.label8.AutoSize = true;
			this.label8.Location = new System.Drawing.Point(6, 172);
			this.label8.Name = "label8";
			this.label8.Size = new System.Drawing.Size(77, 13);
			this.label8.TabIndex = 6;
			this.label8.Text = "График цены:";
			// 
			// label6
			// 
			this.label6.AutoSize = true;
			this.label6.Location = new System.Drawing.Point(6, 146);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(40, 13);
			this.label6.TabIndex = 4;
			this.label6.Text = "Сетка:";
			// 
			// label5
			// 
			this.label5.AutoSize = true;
			this.label5.Location = new System.Drawing.Point(6, 120);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(40, 13);
			this.label5.TabIndex = 3;
			this.label5.Text = "Текст:";
			// 
			// label4
			// 
			this.label4.AutoSize = true;
			this.label4.Location = new System.Drawing.Point(6, 42);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(68, 13);
			this.label4.TabIndex = 2;
			this.label4.Text = "Общий фон:";
			// 
			// ColorTheme_ComboBox
			// 
			this.ColorTheme_ComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.ColorTheme_ComboBox.FormattingEnabled = true;
			this.ColorTheme_ComboBox.Items.AddRange(new object[] {
			"Стандартная",
			"Черная на белом фоне",
			"Зеленая на черном фоне",
			"Желтая на черном фоне",
			"Белая на синем фоне",
			"Морская волна"});
			this.ColorTheme_ComboBox.Location = new System.Drawing.Point(145, 11);
			this.ColorTheme_ComboBox.Name = "ColorTheme_ComboBox";
			this.ColorTheme_ComboBox.Size = new System.Drawing.Size(192, 21);
			this.ColorTheme_ComboBox.TabIndex = 1;
			this.ColorTheme_ComboBox.SelectedIndexChanged += new System.EventHandler(this.ColorTheme_ComboBox_SelectedIndexChanged);
			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.label3.Location = new System.Drawing.Point(6, 14);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(93, 13);
			this.label3.TabIndex = 0;
			this.label3.Text = "Цветовая схема:";
			// 
			// TabPage_history
			// 
			this.TabPage_history.Controls.Add(this.HistoryDGV);
			this.TabPage_history.Controls.Add(this.panel1);
			this.TabPage_history.Location = new System.Drawing.Point(4, 22);
			this.TabPage_history.Name = "TabPage_history";
			this.TabPage_history.Padding = new System.Windows.Forms.Padding(2);
			this.TabPage_history.Size = new System.Drawing.Size(350, 288);
			this.TabPage_history.TabIndex = 2;
			this.TabPage_history.Text = "История котировок";
			this.TabPage_history.UseVisualStyleBackColor = true;
			// 
			// HistoryDGV
			// 
			this.HistoryDGV.AllowUserToAddRows = false;
			this.HistoryDGV.AllowUserToDeleteRows = false;
			this.HistoryDGV.AllowUserToOrderColumns = true;
			this.HistoryDGV.AllowUserToResizeRows = false;
			dataGridViewCellStyle1.BackColor = System.Drawing.Color.WhiteSmoke;
			this.HistoryDGV.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle1;
			this.HistoryDGV.AutoGenerateColumns = false;
			this.HistoryDGV.BackgroundColor = System.Drawing.SystemColors.Window;
			this.HistoryDGV.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.HistoryDGV.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.None;
			dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
			dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Control;
			dataGridViewCellStyle2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.WindowText;
			dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
			dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
			dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
			this.HistoryDGV.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle2;
			this.HistoryDGV.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			this.HistoryDGV.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
			this.secCodeDataGridViewTextBoxColumn,
			this.startDataGridViewTextBoxColumn,
			this.endDataGridViewTextBoxColumn,
			this.countDataGridViewTextBoxColumn});
			this.HistoryDGV.ContextMenuStrip = this.HistoryContextMenuStrip;
			this.HistoryDGV.DataSource = this.HistoryDBInfoBS;
			this.HistoryDGV.Dock = System.Windows.Forms.DockStyle.Fill;
			this.HistoryDGV.GridColor = System.Drawing.Color.LightGray;
			this.HistoryDGV.Location = new System.Drawing.Point(2, 2);
			this.HistoryDGV.Margin = new System.Windows.Forms.Padding(0);
			this.HistoryDGV.MultiSelect = false;
			this.HistoryDGV.Name = "HistoryDGV";
			this.HistoryDGV.ReadOnly = true;
			this.HistoryDGV.RowHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
			this.HistoryDGV.RowHeadersVisible = false;
			this.HistoryDGV.RowTemplate.DefaultCellStyle.SelectionBackColor = System.Drawing.Color.LemonChiffon;
			this.HistoryDGV.RowTemplate.DefaultCellStyle.SelectionForeColor = System.Drawing.Color.Black;
			this.HistoryDGV.RowTemplate.Height = 18;
			this.HistoryDGV.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
			this.HistoryDGV.ShowEditingIcon = false;
			this.HistoryDGV.Size = new System.Drawing.Size(346, 174);
			this.HistoryDGV.TabIndex = 2;
			// 
			// secCodeDataGridViewTextBoxColumn
			// 
			this.secCodeDataGridViewTextBoxColumn.DataPropertyName = "SecCode";
			this.secCodeDataGridViewTextBoxColumn.HeaderText = "Инструмент";
			this.secCodeDataGridViewTextBoxColumn.Name = "secCodeDataGridViewTextBoxColumn";
			this.secCodeDataGridViewTextBoxColumn.ReadOnly = true;
			this.secCodeDataGridViewTextBoxColumn.Width = 80;
			// 
			// startDataGridViewTextBoxColumn
			// 
			this.startDataGridViewTextBoxColumn.DataPropertyName = "Start";
			dataGridViewCellStyle3.Format = "dd.MM.yy HH:mm";
			this.startDataGridViewTextBoxColumn.DefaultCellStyle = dataGridViewCellStyle3;
			this.startDataGridViewTextBoxColumn.HeaderText = "Начало";
			this.startDataGridViewTextBoxColumn.Name = "startDataGridViewTextBoxColumn";
			this.startDataGridViewTextBoxColumn.ReadOnly = true;
			this.startDataGridViewTextBoxColumn.Width = 83;
			// 
			// endDataGridViewTextBoxColumn
			// 
			this.endDataGridViewTextBoxColumn.DataPropertyName = "End";
			dataGridViewCellStyle4.Format = "dd.MM.yy HH:mm";
			this.endDataGridViewTextBoxColumn.DefaultCellStyle = dataGridViewCellStyle4;
			this.endDataGridViewTextBoxColumn.HeaderText = "Конец";
			this.endDataGridViewTextBoxColumn.Name = "endDataGridViewTextBoxColumn";
			this.endDataGridViewTextBoxColumn.ReadOnly = true;
			this.endDataGridViewTextBoxColumn.Width = 83;
			// 
			// countDataGridViewTextBoxColumn
			// 
			this.countDataGridViewTextBoxColumn.DataPropertyName = "Count";
			this.countDataGridViewTextBoxColumn.HeaderText = "Свечи";
			this.countDataGridViewTextBoxColumn.Name = "countDataGridViewTextBoxColumn";
			this.countDataGridViewTextBoxColumn.ReadOnly = true;
			this.countDataGridViewTextBoxColumn.Width = 80;
			// 
			// HistoryContextMenuStrip
			// 
			this.HistoryContextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.DeleteHistoryTolStripMenuItem});
			this.HistoryContextMenuStrip.Name = "HistoryContextMenuStrip";
			this.HistoryContextMenuStrip.Size = new System.Drawing.Size(119, 26);
			// 
			// DeleteHistoryTolStripMenuItem
			// 
			this.DeleteHistoryTolStripMenuItem.Image = global::IxriLia.Properties.Resources.close_all_red_16;
			this.DeleteHistoryTolStripMenuItem.Name = "DeleteHistoryTolStripMenuItem";
			this.DeleteHistoryTolStripMenuItem.Size = new System.Drawing.Size(118, 22);
			this.DeleteHistoryTolStripMenuItem.Text = "Удалить";
			this.DeleteHistoryTolStripMenuItem.Click += new System.EventHandler(this.DeleteHistoryTolStripMenuItem_Click);
			// 
			// HistoryDBInfoBS
			// 
			this.HistoryDBInfoBS.AllowNew = true;
			this.HistoryDBInfoBS.DataSource = typeof(IxriLia.Components.QuotesHistory.HistoryDBInfo);
			// 
			// panel1
			// 
			this.panel1.AutoSize = true;
			this.panel1.Controls.Add(this.ExportGroupBox);
			this.panel1.Controls.Add(this.groupBox5);
			this.panel1.Controls.Add(this.panel2);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.panel1.Location = new System.Drawing.Point(2, 176);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(346, 110);
			this.panel1.TabIndex = 3;
			// 
			// ExportGroupBox
			// 
			this.ExportGroupBox.Controls.Add(this.label14);
			this.ExportGroupBox.Controls.Add(this.ExportButton);
			this.ExportGroupBox.Dock = System.Windows.Forms.DockStyle.Top;
			this.ExportGroupBox.Location = new System.Drawing.Point(0, 65);
			this.ExportGroupBox.Name = "ExportGroupBox";
			this.ExportGroupBox.Size = new System.Drawing.Size(346, 45);
			this.ExportGroupBox.TabIndex = 9;
			this.ExportGroupBox.TabStop = false;
			this.ExportGroupBox.Visible = false;
			// 
			// label14
			// 
			this.label14.AutoSize = true;
			this.label14.Location = new System.Drawing.Point(6, 18);
			this.label14.Name = "label14";
			this.label14.Size = new System.Drawing.Size(152, 13);
			this.label14.TabIndex = 6;
			this.label14.Text = "Экспорт истории котировок:";
			// 
			// ExportButton
			// 
			this.ExportButton.Location = new System.Drawing.Point(255, 11);
			this.ExportButton.Name = "ExportButton";
			this.ExportButton.Size = new System.Drawing.Size(85, 27);
			this.ExportButton.TabIndex = 0;
			this.ExportButton.Text = "Экспорт";
			this.ExportButton.UseVisualStyleBackColor = true;
			// 
			// groupBox5
			// 
			this.groupBox5.Controls.Add(this.label13);
			this.groupBox5.Controls.Add(this.OpenFileButton);
			this.groupBox5.Dock = System.Windows.Forms.DockStyle.Top;
			this.groupBox5.Location = new System.Drawing.Point(0, 20);
			this.groupBox5.Name = "groupBox5";
			this.groupBox5.Size = new System.Drawing.Size(346, 45);
			this.groupBox5.TabIndex = 8;
			this.groupBox5.TabStop = false;
			// 
			// label13
			// 
			this.label13.AutoSize = true;
			this.label13.Location = new System.Drawing.Point(6, 18);
			this.label13.Name = "label13";
			this.label13.Size = new System.Drawing.Size(199, 13);
			this.label13.TabIndex = 6;
			this.label13.Text = "Импорт истории котировок из файла:";
			// 
			// OpenFileButton
			// 
			this.OpenFileButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.OpenFileButton.Location = new System.Drawing.Point(255, 11);
			this.OpenFileButton.Name = "OpenFileButton";
			this.OpenFileButton.Size = new System.Drawing.Size(85, 27);
			this.OpenFileButton.TabIndex = 7;
			this.OpenFileButton.Text = "Обзор...";
			this.OpenFileButton.UseVisualStyleBackColor = true;
			this.OpenFileButton.Click += new System.EventHandler(this.OpenFileButton_Click);
			// 
			// panel2
			// 
			this.panel2.Controls.Add(this.DBSizeLabel);
			this.panel2.Controls.Add(this.label15);
			this.panel2.Dock = System.Windows.Forms.DockStyle.Top;
			this.panel2.Location = new System.Drawing.Point(0, 0);
			this.panel2.Name = "panel2";
			this.panel2.Size = new System.Drawing.Size(346, 20);
			this.panel2.TabIndex = 10;
			// 
			// DBSizeLabel
			// 
			this.DBSizeLabel.AutoSize = true;
			this.DBSizeLabel.Location = new System.Drawing.Point(167, 5);
			this.DBSizeLabel.Name = "DBSizeLabel";
			this.DBSizeLabel.Size = new System.Drawing.Size(70, 13);
			this.DBSizeLabel.TabIndex = 7;
			this.DBSizeLabel.Text = "{db_size МБ}";
			// 
			// label15
			// 
			this.label15.AutoSize = true;
			this.label15.Location = new System.Drawing.Point(3, 5);
			this.label15.Name = "label15";
			this.label15.Size = new System.Drawing.Size(165, 13);
			this.label15.TabIndex = 6;
			this.label15.Text = "Текущий размер базы данных:";
			// 
			// Cancel_Button
			// 
			this.Cancel_Button.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.Cancel_Button.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.Cancel_Button.Location = new System.Drawing.Point(186, 323);
			this.Cancel_Button.Name = "Cancel_Button";
			this.Cancel_Button.Size = new System.Drawing.Size(84, 27);
			this.Cancel_Button.TabIndex = 12;
			this.Cancel_Button.Text = "Отмена";
			this.Cancel_Button.UseVisualStyleBackColor = true;
			this.Cancel_Button.Click += new System.EventHandler(this.Cancel_Button_Click);
			// 
			// SaveButton
			// 
			this.SaveButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.SaveButton.Location = new System.Drawing.Point(96, 323);
			this.SaveButton.Name = "SaveButton";
			this.SaveButton.Size = new System.Drawing.Size(84, 27);
			this.SaveButton.TabIndex = 11;
			this.SaveButton.Text = "Сохранить";
			this.SaveButton.UseVisualStyleBackColor = true;
			this.SaveButton.Click += new System.EventHandler(this.SaveButton_Click);
			// 
			// OpenHistoryFileDialog
			// 
			this.OpenHistoryFileDialog.Filter = "CSV|*.csv|Текстовые документы|*.txt|Все файлы|*.*";
			this.OpenHistoryFileDialog.Title = "Импорт истории котировок";
			// 
			// label16
			// 
			this.label16.AutoSize = true;
			this.label16.Location = new System.Drawing.Point(6, 68);
			this.label16.Name = "label16";
			this.label16.Size = new System.Drawing.Size(274, 13);
			this.label16.TabIndex = 4;
			this.label16.Text = "Максимальная глубина загружаемой истории (мес):";
			// 
			// HistoryDepthNumericUpDown
			// 
			this.HistoryDepthNumericUpDown.Location = new System.Drawing.Point(286, 66);
			this.HistoryDepthNumericUpDown.Maximum = new decimal(new int[] {
			12,
			0,
			0,
			0});
			this.HistoryDepthNumericUpDown.Minimum = new decimal(new int[] {
			1,
			0,
			0,
			0});
			this.HistoryDepthNumericUpDown.Name = "HistoryDepthNumericUpDown";
			this.HistoryDepthNumericUpDown.Size = new System.Drawing.Size(50, 20);
			this.HistoryDepthNumericUpDown.TabIndex = 5;
			this.HistoryDepthNumericUpDown.Value = new decimal(new int[] {
			1,
			0,
			0,
			0});
			// 
			// Color_Dialog
			// 
			this.Color_Dialog.AnyColor = true;
			this.Color_Dialog.Location = new System.Drawing.Point(0, 0);
			this.Color_Dialog.ShowHelp = true;
			this.Color_Dialog.Title = "";
			// 
			// TradingLogChartConfig
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(364, 359);
			this.Controls.Add(this.Cancel_Button);
			this.Controls.Add(this.SaveButton);
			this.Controls.Add(this.tabControl1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "TradingLogChartConfig";
			this.Padding = new System.Windows.Forms.Padding(3);
			this.ShowIcon = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Параметры графика";
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.TradingLogChartConfig_FormClosing);
			this.Load += new System.EventHandler(this.TradingLogChartConfig_Load);
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			this.groupBox2.ResumeLayout(false);
			this.groupBox2.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.LineThreshold_NumericUpDown)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.FramesLimit_NumericUpDown)).EndInit();
			this.groupBox3.ResumeLayout(false);
			this.groupBox3.PerformLayout();
			this.tabControl1.ResumeLayout(false);
			this.TabPage_main.ResumeLayout(false);
			this.TabPage_colors.ResumeLayout(false);
			this.groupBox4.ResumeLayout(false);
			this.groupBox4.PerformLayout();
			this.TabPage_history.ResumeLayout(false);
			this.TabPage_history.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.HistoryDGV)).EndInit();
			this.HistoryContextMenuStrip.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.HistoryDBInfoBS)).EndInit();
			this.panel1.ResumeLayout(false);
			this.ExportGroupBox.ResumeLayout(false);
			this.ExportGroupBox.PerformLayout();
			this.groupBox5.ResumeLayout(false);
			this.groupBox5.PerformLayout();
			this.panel2.ResumeLayout(false);
			this.panel2.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.HistoryDepthNumericUpDown)).EndInit();
			this.ResumeLayout(false);
		}
		
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.ComboBox HistoryProvider_ComboBox;
		private System.Windows.Forms.Label HistoryProviderLabel;
		private System.Windows.Forms.GroupBox groupBox2;
		private System.Windows.Forms.Label FramesLimit_Label;
		private System.Windows.Forms.NumericUpDown FramesLimit_NumericUpDown;
		private System.Windows.Forms.Label LineThreshold_Label;
		private System.Windows.Forms.NumericUpDown LineThreshold_NumericUpDown;
		private System.Windows.Forms.Label EndIntervalType_Label;
		private System.Windows.Forms.ComboBox EndIntervalType_ComboBox;
		private System.Windows.Forms.GroupBox groupBox3;
		private System.Windows.Forms.ComboBox YValues_ComboBox;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.ComboBox AntiAliasing_ComboBox;
		private System.Windows.Forms.TabControl tabControl1;
		private System.Windows.Forms.TabPage TabPage_main;
		private System.Windows.Forms.TabPage TabPage_colors;
		private System.Windows.Forms.Button Cancel_Button;
		private System.Windows.Forms.Button SaveButton;
		private System.Windows.Forms.GroupBox groupBox4;
		private System.Windows.Forms.Label label10;
		private System.Windows.Forms.Label label9;
		private System.Windows.Forms.Label label8;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.ComboBox ColorTheme_ComboBox;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Button BackColor_ColorSelector;
		private System.Windows.Forms.Button GridColor_ColorSelector;
		private System.Windows.Forms.Button TextColor_ColorSelector;
		private System.Windows.Forms.TextBox BackColor_TB;
		private System.Windows.Forms.Button PriceDownColor_ColorSelector;
		private System.Windows.Forms.TextBox PriceDownColor_TB;
		private System.Windows.Forms.Button PriceUpColor_ColorSelector;
		private System.Windows.Forms.TextBox PriceUpColor_TB;
		private System.Windows.Forms.Button PriceColor_ColorSelector;
		private System.Windows.Forms.TextBox PriceColor_TB;
		private System.Windows.Forms.TextBox GridColor_TB;
		private System.Windows.Forms.TextBox TextColor_TB;
		private System.Windows.Forms.Label label11;
		private System.Windows.Forms.Button VolumeColor_ColorSelector;
		private System.Windows.Forms.TextBox VolumeColor_TB;
		private IxriLia.Dialogs.Controls.ColorDialogExtension Color_Dialog;
		private System.Windows.Forms.Button BackColorArea_ColorSelector;
		private System.Windows.Forms.TextBox BackColorArea_TB;
		private System.Windows.Forms.Label label7;
		private System.Windows.Forms.Button BorderColor_ColorSelector;
		private System.Windows.Forms.TextBox BorderColor_TB;
		private System.Windows.Forms.Label label12;
		private System.Windows.Forms.Button BackSecondaryColor_ColorSelector;
		private System.Windows.Forms.TextBox BackSecondaryColor_TB;
		private System.Windows.Forms.Button ShortPositionColor_ColorSelector;
		private System.Windows.Forms.TextBox ShortPositionColor_TB;
		private System.Windows.Forms.Button LongPositionColor_ColorSelector;
		private System.Windows.Forms.TextBox LongPositionColor_TB;
		private System.Windows.Forms.OpenFileDialog OpenHistoryFileDialog;
		private System.Windows.Forms.TabPage TabPage_history;
		private System.Windows.Forms.DataGridView HistoryDGV;
		private System.Windows.Forms.BindingSource HistoryDBInfoBS;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.DataGridViewTextBoxColumn secCodeDataGridViewTextBoxColumn;
		private System.Windows.Forms.DataGridViewTextBoxColumn startDataGridViewTextBoxColumn;
		private System.Windows.Forms.DataGridViewTextBoxColumn endDataGridViewTextBoxColumn;
		private System.Windows.Forms.DataGridViewTextBoxColumn countDataGridViewTextBoxColumn;
		private System.Windows.Forms.Button ExportButton;
		private System.Windows.Forms.Button OpenFileButton;
		private System.Windows.Forms.Label label13;
		private System.Windows.Forms.GroupBox ExportGroupBox;
		private System.Windows.Forms.Label label14;
		private System.Windows.Forms.GroupBox groupBox5;
		private System.Windows.Forms.Panel panel2;
		private System.Windows.Forms.Label label15;
		private System.Windows.Forms.ContextMenuStrip HistoryContextMenuStrip;
		private System.Windows.Forms.ToolStripMenuItem DeleteHistoryTolStripMenuItem;
		private System.Windows.Forms.Label DBSizeLabel;
		private System.Windows.Forms.NumericUpDown HistoryDepthNumericUpDown;
		private System.Windows.Forms.Label label16;
	}
}
