namespace IxriLia.Dialogs
{
    public partial class TradingLogForm
    {
        private void InitializeComponentPart4()
        {
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle91 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle92 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle93 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle94 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle95 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle96 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle97 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle98 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle99 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle100 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle101 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle102 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle103 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle104 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle105 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle106 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle107 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle108 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle109 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle110 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle111 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle112 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle113 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle114 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle115 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle116 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle117 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle118 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle119 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle120 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle121 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle122 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle123 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle124 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle125 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle126 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle127 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle128 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle129 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle130 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle131 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle132 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle133 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle134 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle135 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle136 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle137 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle138 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle139 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle140 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle141 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle142 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle143 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle144 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle145 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle146 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle147 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle148 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle149 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle150 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle151 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle152 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle153 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle154 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle155 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle156 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle157 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle158 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle159 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle160 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle161 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle162 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle163 = new System.Windows.Forms.DataGridViewCellStyle();
            avLossDataGridViewTextBoxColumn.Width = 70;
            // 
            // avProfitAvLossDataGridViewTextBoxColumn
            // 
            this.avProfitAvLossDataGridViewTextBoxColumn.DataPropertyName = "AvProfitAvLoss";
            dataGridViewCellStyle91.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle91.Format = "F2";
            this.avProfitAvLossDataGridViewTextBoxColumn.DefaultCellStyle = dataGridViewCellStyle91;
            this.avProfitAvLossDataGridViewTextBoxColumn.HeaderText = "Ср. прибыль / Ср. убыток";
            this.avProfitAvLossDataGridViewTextBoxColumn.Name = "avProfitAvLossDataGridViewTextBoxColumn";
            this.avProfitAvLossDataGridViewTextBoxColumn.ReadOnly = true;
            this.avProfitAvLossDataGridViewTextBoxColumn.Width = 70;
            // 
            // tradesDataGridViewTextBoxColumn
            // 
            this.tradesDataGridViewTextBoxColumn.DataPropertyName = "Trades";
            dataGridViewCellStyle92.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            this.tradesDataGridViewTextBoxColumn.DefaultCellStyle = dataGridViewCellStyle92;
            this.tradesDataGridViewTextBoxColumn.HeaderText = "Сделки";
            this.tradesDataGridViewTextBoxColumn.Name = "tradesDataGridViewTextBoxColumn";
            this.tradesDataGridViewTextBoxColumn.ReadOnly = true;
            this.tradesDataGridViewTextBoxColumn.Visible = false;
            this.tradesDataGridViewTextBoxColumn.Width = 50;
            // 
            // sumVolumeDataGridViewTextBoxColumn
            // 
            this.sumVolumeDataGridViewTextBoxColumn.DataPropertyName = "SumVolume";
            dataGridViewCellStyle93.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle93.Format = "F2";
            this.sumVolumeDataGridViewTextBoxColumn.DefaultCellStyle = dataGridViewCellStyle93;
            this.sumVolumeDataGridViewTextBoxColumn.HeaderText = "Оборот";
            this.sumVolumeDataGridViewTextBoxColumn.Name = "sumVolumeDataGridViewTextBoxColumn";
            this.sumVolumeDataGridViewTextBoxColumn.ReadOnly = true;
            // 
            //SummaryInfoByAccountBS
            // 
            this.SummaryInfoByAccountBS.DataSource = typeof(IxriLia.Dialogs.TradingLogForm.SummaryInformation);
            // 
            // SummaryInformationBySecurity
            // 
            this.SummaryInformationBySecurity.AllowUserToAddRows = false;
            this.SummaryInformationBySecurity.AllowUserToDeleteRows = false;
            this.SummaryInformationBySecurity.AllowUserToOrderColumns = true;
            this.SummaryInformationBySecurity.AllowUserToResizeRows = false;
            dataGridViewCellStyle94.BackColor = System.Drawing.Color.WhiteSmoke;
            this.SummaryInformationBySecurity.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle94;
            this.SummaryInformationBySecurity.AutoGenerateColumns = false;
            this.SummaryInformationBySecurity.BackgroundColor = System.Drawing.SystemColors.Window;
            this.SummaryInformationBySecurity.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.SummaryInformationBySecurity.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.None;
            dataGridViewCellStyle95.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle95.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle95.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            dataGridViewCellStyle95.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle95.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle95.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle95.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.SummaryInformationBySecurity.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle95;
            this.SummaryInformationBySecurity.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.SummaryInformationBySecurity.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.accountDataGridViewTextBoxColumn4,
            this.clientCodeDataGridViewTextBoxColumn4,
            this.secCodeDataGridViewTextBoxColumn3,
            this.yieldDataGridViewTextBoxColumn2,
            this.profitDataGridViewTextBoxColumn1,
            this.sumCommissionDataGridViewTextBoxColumn2,
            this.tSCommissionDataGridViewTextBoxColumn2,
            this.clearingCommissionDataGridViewTextBoxColumn2,
            this.exchangeCommissionDataGridViewTextBoxColumn2,
            this.tradingSystemCommissionDataGridViewTextBoxColumn2,
            this.brokerCommissionDataGridViewTextBoxColumn1,
            this.fullTradesDataGridViewTextBoxColumn1,
            this.profitCountDataGridViewTextBoxColumn1,
            this.lossCountDataGridViewTextBoxColumn1,
            this.profitLossPercentDataGridViewTextBoxColumn1,
            this.avProfitDataGridViewTextBoxColumn1,
            this.avLossDataGridViewTextBoxColumn1,
            this.avProfitAvLossDataGridViewTextBoxColumn1,
            this.tradesDataGridViewTextBoxColumn1,
            this.sumVolumeDataGridViewTextBoxColumn1});
            this.SummaryInformationBySecurity.DataSource = this.SummaryInfoBySecurityBS;
            this.SummaryInformationBySecurity.Dock = System.Windows.Forms.DockStyle.Fill;
            this.SummaryInformationBySecurity.GridColor = System.Drawing.Color.LightGray;
            this.SummaryInformationBySecurity.Location = new System.Drawing.Point(0, 0);
            this.SummaryInformationBySecurity.Margin = new System.Windows.Forms.Padding(0);
            this.SummaryInformationBySecurity.MultiSelect = false;
            this.SummaryInformationBySecurity.Name = "SummaryInformationBySecurity";
            this.SummaryInformationBySecurity.ReadOnly = true;
            this.SummaryInformationBySecurity.RowHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
            this.SummaryInformationBySecurity.RowHeadersVisible = false;
            this.SummaryInformationBySecurity.RowTemplate.DefaultCellStyle.SelectionBackColor = System.Drawing.Color.LemonChiffon;
            this.SummaryInformationBySecurity.RowTemplate.DefaultCellStyle.SelectionForeColor = System.Drawing.Color.Black;
            this.SummaryInformationBySecurity.RowTemplate.Height = 18;
            this.SummaryInformationBySecurity.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.SummaryInformationBySecurity.ShowEditingIcon = false;
            this.SummaryInformationBySecurity.Size = new System.Drawing.Size(748, 418);
            this.SummaryInformationBySecurity.TabIndex = 2;
            this.SummaryInformationBySecurity.CellFormatting += new System.Windows.Forms.DataGridViewCellFormattingEventHandler(this.SummaryInformation_CellFormatting);
            this.SummaryInformationBySecurity.MouseDown += new System.Windows.Forms.MouseEventHandler(this.SummaryInformationBySecurity_MouseDown);
            // 
            // accountDataGridViewTextBoxColumn4
            // 
            this.accountDataGridViewTextBoxColumn4.DataPropertyName = "Account";
            this.accountDataGridViewTextBoxColumn4.HeaderText = "Счет";
            this.accountDataGridViewTextBoxColumn4.Name = "accountDataGridViewTextBoxColumn4";
            this.accountDataGridViewTextBoxColumn4.ReadOnly = true;
            // 
            // clientCodeDataGridViewTextBoxColumn4
            // 
            this.clientCodeDataGridViewTextBoxColumn4.DataPropertyName = "ClientCode";
            this.clientCodeDataGridViewTextBoxColumn4.HeaderText = "Клиент";
            this.clientCodeDataGridViewTextBoxColumn4.Name = "clientCodeDataGridViewTextBoxColumn4";
            this.clientCodeDataGridViewTextBoxColumn4.ReadOnly = true;
            // 
            // secCodeDataGridViewTextBoxColumn3
            // 
            this.secCodeDataGridViewTextBoxColumn3.DataPropertyName = "SecCode";
            this.secCodeDataGridViewTextBoxColumn3.HeaderText = "Код бумаги";
            this.secCodeDataGridViewTextBoxColumn3.Name = "secCodeDataGridViewTextBoxColumn3";
            this.secCodeDataGridViewTextBoxColumn3.ReadOnly = true;
            // 
            // yieldDataGridViewTextBoxColumn2
            // 
            this.yieldDataGridViewTextBoxColumn2.DataPropertyName = "Yield";
            dataGridViewCellStyle96.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle96.Format = "F2";
            this.yieldDataGridViewTextBoxColumn2.DefaultCellStyle = dataGridViewCellStyle96;
            this.yieldDataGridViewTextBoxColumn2.HeaderText = "Доход";
            this.yieldDataGridViewTextBoxColumn2.Name = "yieldDataGridViewTextBoxColumn2";
            this.yieldDataGridViewTextBoxColumn2.ReadOnly = true;
            this.yieldDataGridViewTextBoxColumn2.Visible = false;
            // 
            // profitDataGridViewTextBoxColumn1
            // 
            this.profitDataGridViewTextBoxColumn1.DataPropertyName = "Profit";
            dataGridViewCellStyle97.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle97.Format = "F2";
            this.profitDataGridViewTextBoxColumn1.DefaultCellStyle = dataGridViewCellStyle97;
            this.profitDataGridViewTextBoxColumn1.HeaderText = "Прибыль";
            this.profitDataGridViewTextBoxColumn1.Name = "profitDataGridViewTextBoxColumn1";
            this.profitDataGridViewTextBoxColumn1.ReadOnly = true;
            // 
            // sumCommissionDataGridViewTextBoxColumn2
            // 
            this.sumCommissionDataGridViewTextBoxColumn2.DataPropertyName = "SumCommission";
            dataGridViewCellStyle98.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle98.Format = "F2";
            this.sumCommissionDataGridViewTextBoxColumn2.DefaultCellStyle = dataGridViewCellStyle98;
            this.sumCommissionDataGridViewTextBoxColumn2.HeaderText = "Суммарная комиссия";
            this.sumCommissionDataGridViewTextBoxColumn2.Name = "sumCommissionDataGridViewTextBoxColumn2";
            this.sumCommissionDataGridViewTextBoxColumn2.ReadOnly = true;
            this.sumCommissionDataGridViewTextBoxColumn2.Width = 70;
            // 
            // tSCommissionDataGridViewTextBoxColumn2
            // 
            this.tSCommissionDataGridViewTextBoxColumn2.DataPropertyName = "TSCommission";
            dataGridViewCellStyle99.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle99.Format = "F2";
            this.tSCommissionDataGridViewTextBoxColumn2.DefaultCellStyle = dataGridViewCellStyle99;
            this.tSCommissionDataGridViewTextBoxColumn2.HeaderText = "Комиссия ТС";
            this.tSCommissionDataGridViewTextBoxColumn2.Name = "tSCommissionDataGridViewTextBoxColumn2";
            this.tSCommissionDataGridViewTextBoxColumn2.ReadOnly = true;
            this.tSCommissionDataGridViewTextBoxColumn2.Visible = false;
            this.tSCommissionDataGridViewTextBoxColumn2.Width = 70;
            // 
            // clearingCommissionDataGridViewTextBoxColumn2
            // 
            this.clearingCommissionDataGridViewTextBoxColumn2.DataPropertyName = "ClearingCommission";
            dataGridViewCellStyle100.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle100.Format = "F2";
            this.clearingCommissionDataGridViewTextBoxColumn2.DefaultCellStyle = dataGridViewCellStyle100;
            this.clearingCommissionDataGridViewTextBoxColumn2.HeaderText = "Клиринговая комиссия";
            this.clearingCommissionDataGridViewTextBoxColumn2.Name = "clearingCommissionDataGridViewTextBoxColumn2";
            this.clearingCommissionDataGridViewTextBoxColumn2.ReadOnly = true;
            this.clearingCommissionDataGridViewTextBoxColumn2.Visible = false;
            this.clearingCommissionDataGridViewTextBoxColumn2.Width = 70;
            // 
            // exchangeCommissionDataGridViewTextBoxColumn2
            // 
            this.exchangeCommissionDataGridViewTextBoxColumn2.DataPropertyName = "ExchangeCommission";
            dataGridViewCellStyle101.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle101.Format = "F2";
            this.exchangeCommissionDataGridViewTextBoxColumn2.DefaultCellStyle = dataGridViewCellStyle101;
            this.exchangeCommissionDataGridViewTextBoxColumn2.HeaderText = "ФБ комиссия";
            this.exchangeCommissionDataGridViewTextBoxColumn2.Name = "exchangeCommissionDataGridViewTextBoxColumn2";
            this.exchangeCommissionDataGridViewTextBoxColumn2.ReadOnly = true;
            this.exchangeCommissionDataGridViewTextBoxColumn2.Visible = false;
            this.exchangeCommissionDataGridViewTextBoxColumn2.Width = 70;
            // 
            // tradingSystemCommissionDataGridViewTextBoxColumn2
            // 
            this.tradingSystemCommissionDataGridViewTextBoxColumn2.DataPropertyName = "TradingSystemCommission";
            dataGridViewCellStyle102.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle102.Format = "F2";
            this.tradingSystemCommissionDataGridViewTextBoxColumn2.DefaultCellStyle = dataGridViewCellStyle102;
            this.tradingSystemCommissionDataGridViewTextBoxColumn2.HeaderText = "ТЦ комиссия";
            this.tradingSystemCommissionDataGridViewTextBoxColumn2.Name = "tradingSystemCommissionDataGridViewTextBoxColumn2";
            this.tradingSystemCommissionDataGridViewTextBoxColumn2.ReadOnly = true;
            this.tradingSystemCommissionDataGridViewTextBoxColumn2.Visible = false;
            this.tradingSystemCommissionDataGridViewTextBoxColumn2.Width = 70;
            // 
            // brokerCommissionDataGridViewTextBoxColumn1
            // 
            this.brokerCommissionDataGridViewTextBoxColumn1.DataPropertyName = "BrokerCommission";
            dataGridViewCellStyle103.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle103.Format = "F2";
            this.brokerCommissionDataGridViewTextBoxColumn1.DefaultCellStyle = dataGridViewCellStyle103;
            this.brokerCommissionDataGridViewTextBoxColumn1.HeaderText = "Комиссия брокера";
            this.brokerCommissionDataGridViewTextBoxColumn1.Name = "brokerCommissionDataGridViewTextBoxColumn1";
            this.brokerCommissionDataGridViewTextBoxColumn1.ReadOnly = true;
            this.brokerCommissionDataGridViewTextBoxColumn1.Visible = false;
            this.brokerCommissionDataGridViewTextBoxColumn1.Width = 70;
            // 
            // fullTradesDataGridViewTextBoxColumn1
            // 
            this.fullTradesDataGridViewTextBoxColumn1.DataPropertyName = "FullTrades";
            dataGridViewCellStyle104.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            this.fullTradesDataGridViewTextBoxColumn1.DefaultCellStyle = dataGridViewCellStyle104;
            this.fullTradesDataGridViewTextBoxColumn1.HeaderText = "Трейды";
            this.fullTradesDataGridViewTextBoxColumn1.Name = "fullTradesDataGridViewTextBoxColumn1";
            this.fullTradesDataGridViewTextBoxColumn1.ReadOnly = true;
            this.fullTradesDataGridViewTextBoxColumn1.Width = 60;
            // 
            // profitCountDataGridViewTextBoxColumn1
            // 
            this.profitCountDataGridViewTextBoxColumn1.DataPropertyName = "ProfitCount";
            dataGridViewCellStyle105.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            this.profitCountDataGridViewTextBoxColumn1.DefaultCellStyle = dataGridViewCellStyle105;
            this.profitCountDataGridViewTextBoxColumn1.HeaderText = "Прибыльные";
            this.profitCountDataGridViewTextBoxColumn1.Name = "profitCountDataGridViewTextBoxColumn1";
            this.profitCountDataGridViewTextBoxColumn1.ReadOnly = true;
            this.profitCountDataGridViewTextBoxColumn1.Width = 60;
            // 
            // lossCountDataGridViewTextBoxColumn1
            // 
            this.lossCountDataGridViewTextBoxColumn1.DataPropertyName = "LossCount";
            dataGridViewCellStyle106.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            this.lossCountDataGridViewTextBoxColumn1.DefaultCellStyle = dataGridViewCellStyle106;
            this.lossCountDataGridViewTextBoxColumn1.HeaderText = "Убыточные";
            this.lossCountDataGridViewTextBoxColumn1.Name = "lossCountDataGridViewTextBoxColumn1";
            this.lossCountDataGridViewTextBoxColumn1.ReadOnly = true;
            this.lossCountDataGridViewTextBoxColumn1.Width = 60;
            // 
            // profitLossPercentDataGridViewTextBoxColumn1
            // 
            this.profitLossPercentDataGridViewTextBoxColumn1.DataPropertyName = "ProfitLossPercent";
            dataGridViewCellStyle107.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            this.profitLossPercentDataGridViewTextBoxColumn1.DefaultCellStyle = dataGridViewCellStyle107;
            this.profitLossPercentDataGridViewTextBoxColumn1.HeaderText = "Прибыльные / Убыточные %";
            this.profitLossPercentDataGridViewTextBoxColumn1.Name = "profitLossPercentDataGridViewTextBoxColumn1";
            this.profitLossPercentDataGridViewTextBoxColumn1.ReadOnly = true;
            this.profitLossPercentDataGridViewTextBoxColumn1.Width = 60;
            // 
            // avProfitDataGridViewTextBoxColumn1
            // 
            this.avProfitDataGridViewTextBoxColumn1.DataPropertyName = "AvProfit";
            dataGridViewCellStyle108.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle108.Format = "F2";
            this.avProfitDataGridViewTextBoxColumn1.DefaultCellStyle = dataGridViewCellStyle108;
            this.avProfitDataGridViewTextBoxColumn1.HeaderText = "Ср. прибыль";
            this.avProfitDataGridViewTextBoxColumn1.Name = "avProfitDataGridViewTextBoxColumn1";
            this.avProfitDataGridViewTextBoxColumn1.ReadOnly = true;
            this.avProfitDataGridViewTextBoxColumn1.Width = 70;
            // 
            // avLossDataGridViewTextBoxColumn1
            // 
            this.avLossDataGridViewTextBoxColumn1.DataPropertyName = "AvLoss";
            dataGridViewCellStyle109.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle109.Format = "F2";
            this.avLossDataGridViewTextBoxColumn1.DefaultCellStyle = dataGridViewCellStyle109;
            this.avLossDataGridViewTextBoxColumn1.HeaderText = "Ср. убыток";
            this.avLossDataGridViewTextBoxColumn1.Name = "avLossDataGridViewTextBoxColumn1";
            this.avLossDataGridViewTextBoxColumn1.ReadOnly = true;
            this.avLossDataGridViewTextBoxColumn1.Width = 70;
            // 
            // avProfitAvLossDataGridViewTextBoxColumn1
            // 
            this.avProfitAvLossDataGridViewTextBoxColumn1.DataPropertyName = "AvProfitAvLoss";
            dataGridViewCellStyle110.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle110.Format = "F2";
            this.avProfitAvLossDataGridViewTextBoxColumn1.DefaultCellStyle = dataGridViewCellStyle110;
            this.avProfitAvLossDataGridViewTextBoxColumn1.HeaderText = "Ср. прибыль / Ср. убыток";
            this.avProfitAvLossDataGridViewTextBoxColumn1.Name = "avProfitAvLossDataGridViewTextBoxColumn1";
            this.avProfitAvLossDataGridViewTextBoxColumn1.ReadOnly = true;
            this.avProfitAvLossDataGridViewTextBoxColumn1.Width = 70;
            // 
            // tradesDataGridViewTextBoxColumn1
            // 
            this.tradesDataGridViewTextBoxColumn1.DataPropertyName = "Trades";
            dataGridViewCellStyle111.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            this.tradesDataGridViewTextBoxColumn1.DefaultCellStyle = dataGridViewCellStyle111;
            this.tradesDataGridViewTextBoxColumn1.HeaderText = "Сделки";
            this.tradesDataGridViewTextBoxColumn1.Name = "tradesDataGridViewTextBoxColumn1";
            this.tradesDataGridViewTextBoxColumn1.ReadOnly = true;
            this.tradesDataGridViewTextBoxColumn1.Width = 70;
            // 
            // sumVolumeDataGridViewTextBoxColumn1
            // 
            this.sumVolumeDataGridViewTextBoxColumn1.DataPropertyName = "SumVolume";
            dataGridViewCellStyle112.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle112.Format = "F2";
            this.sumVolumeDataGridViewTextBoxColumn1.DefaultCellStyle = dataGridViewCellStyle112;
            this.sumVolumeDataGridViewTextBoxColumn1.HeaderText = "Оборот";
            this.sumVolumeDataGridViewTextBoxColumn1.Name = "sumVolumeDataGridViewTextBoxColumn1";
            this.sumVolumeDataGridViewTextBoxColumn1.ReadOnly = true;
            // 
            //SummaryInfoBySecurityBS
            // 
            this.SummaryInfoBySecurityBS.DataSource = typeof(IxriLia.Dialogs.TradingLogForm.SummaryInformation);
            // 
            // tabPage4
            // 
            this.tabPage4.Controls.Add(this.splitContainer3);
            this.tabPage4.Location = new System.Drawing.Point(4, 22);
            this.tabPage4.Name = "tabPage4";
            this.tabPage4.Size = new System.Drawing.Size(748, 532);
            this.tabPage4.TabIndex = 3;
            this.tabPage4.Text = "История";
            this.tabPage4.UseVisualStyleBackColor = true;
            // 
            // splitContainer3
            // 
            this.splitContainer3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer3.FixedPanel = System.Windows.Forms.FixedPanel.Panel2;
            this.splitContainer3.Location = new System.Drawing.Point(0, 0);
            this.splitContainer3.Name = "splitContainer3";
            this.splitContainer3.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainer3.Panel1
            // 
            this.splitContainer3.Panel1.Controls.Add(this.HistoryInfoDGV);
            // 
            // splitContainer3.Panel2
            // 
            this.splitContainer3.Panel2.Controls.Add(this.HistoryInfoByDateDGV);
            this.splitContainer3.Size = new System.Drawing.Size(748, 532);
            this.splitContainer3.SplitterDistance = 379;
            this.splitContainer3.TabIndex = 4;
            // 
            // HistoryInfoDGV
            // 
            this.HistoryInfoDGV.AllowUserToAddRows = false;
            this.HistoryInfoDGV.AllowUserToDeleteRows = false;
            this.HistoryInfoDGV.AllowUserToOrderColumns = true;
            this.HistoryInfoDGV.AllowUserToResizeRows = false;
            dataGridViewCellStyle113.BackColor = System.Drawing.Color.WhiteSmoke;
            this.HistoryInfoDGV.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle113;
            this.HistoryInfoDGV.AutoGenerateColumns = false;
            this.HistoryInfoDGV.BackgroundColor = System.Drawing.SystemColors.Window;
            this.HistoryInfoDGV.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.HistoryInfoDGV.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.None;
            dataGridViewCellStyle114.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle114.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle114.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            dataGridViewCellStyle114.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle114.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle114.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle114.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.HistoryInfoDGV.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle114;
            this.HistoryInfoDGV.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.HistoryInfoDGV.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.dateDataGridViewTextBoxColumn,
            this.yieldDataGridViewTextBoxColumn3,
            this.profitDataGridViewTextBoxColumn2,
            this.fullTradesDataGridViewTextBoxColumn2,
            this.longCountDataGridViewTextBoxColumn,
            this.shortCountDataGridViewTextBoxColumn,
            this.profitCountDataGridViewTextBoxColumn2,
            this.lossCountDataGridViewTextBoxColumn2,
            this.profitLossPercentDataGridViewTextBoxColumn2,
            this.avProfitDataGridViewTextBoxColumn2,
            this.avLossDataGridViewTextBoxColumn2,
            this.avProfitAvLossDataGridViewTextBoxColumn2,
            this.maxProfitDataGridViewTextBoxColumn,
            this.minProfitDataGridViewTextBoxColumn,
            this.tradesDataGridViewTextBoxColumn2,
            this.sumVolumeDataGridViewTextBoxColumn2,
            this.sumCommissionDataGridViewTextBoxColumn3,
            this.tSCommissionDataGridViewTextBoxColumn3,
            this.clearingCommissionDataGridViewTextBoxColumn3,
            this.exchangeCommissionDataGridViewTextBoxColumn3,
            this.tradingSystemCommissionDataGridViewTextBoxColumn3,
            this.brokerCommissionDataGridViewTextBoxColumn2});
            this.HistoryInfoDGV.DataSource = this.HistoryInfoBS;
            this.HistoryInfoDGV.Dock = System.Windows.Forms.DockStyle.Fill;
            this.HistoryInfoDGV.GridColor = System.Drawing.Color.LightGray;
            this.HistoryInfoDGV.Location = new System.Drawing.Point(0, 0);
            this.HistoryInfoDGV.Margin = new System.Windows.Forms.Padding(0);
            this.HistoryInfoDGV.MultiSelect = false;
            this.HistoryInfoDGV.Name = "HistoryInfoDGV";
            this.HistoryInfoDGV.ReadOnly = true;
            this.HistoryInfoDGV.RowHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
            this.HistoryInfoDGV.RowHeadersVisible = false;
            this.HistoryInfoDGV.RowTemplate.DefaultCellStyle.SelectionBackColor = System.Drawing.Color.LemonChiffon;
            this.HistoryInfoDGV.RowTemplate.DefaultCellStyle.SelectionForeColor = System.Drawing.Color.Black;
            this.HistoryInfoDGV.RowTemplate.Height = 18;
            this.HistoryInfoDGV.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.HistoryInfoDGV.ShowEditingIcon = false;
            this.HistoryInfoDGV.Size = new System.Drawing.Size(748, 379);
            this.HistoryInfoDGV.TabIndex = 3;
            this.HistoryInfoDGV.CellFormatting += new System.Windows.Forms.DataGridViewCellFormattingEventHandler(this.HistoryInformation_CellFormatting);
            this.HistoryInfoDGV.MouseDown += new System.Windows.Forms.MouseEventHandler(this.HistoryInfoDGV_MouseDown);
            // 
            // dateDataGridViewTextBoxColumn
            // 
            this.dateDataGridViewTextBoxColumn.DataPropertyName = "Date";
            dataGridViewCellStyle115.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle115.Format = "d";
            dataGridViewCellStyle115.NullValue = null;
            this.dateDataGridViewTextBoxColumn.DefaultCellStyle = dataGridViewCellStyle115;
            this.dateDataGridViewTextBoxColumn.HeaderText = "Дата";
            this.dateDataGridViewTextBoxColumn.Name = "dateDataGridViewTextBoxColumn";
            this.dateDataGridViewTextBoxColumn.ReadOnly = true;
            this.dateDataGridViewTextBoxColumn.Width = 70;
            // 
            // yieldDataGridViewTextBoxColumn3
            // 
            this.yieldDataGridViewTextBoxColumn3.DataPropertyName = "Yield";
            dataGridViewCellStyle116.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle116.Format = "F2";
            this.yieldDataGridViewTextBoxColumn3.DefaultCellStyle = dataGridViewCellStyle116;
            this.yieldDataGridViewTextBoxColumn3.HeaderText = "Доход";
            this.yieldDataGridViewTextBoxColumn3.Name = "yieldDataGridViewTextBoxColumn3";
            this.yieldDataGridViewTextBoxColumn3.ReadOnly = true;
            this.yieldDataGridViewTextBoxColumn3.Visible = false;
            this.yieldDataGridViewTextBoxColumn3.Width = 80;
            // 
            // profitDataGridViewTextBoxColumn2
            // 
            this.profitDataGridViewTextBoxColumn2.DataPropertyName = "Profit";
            dataGridViewCellStyle117.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle117.Format = "F2";
            this.profitDataGridViewTextBoxColumn2.DefaultCellStyle = dataGridViewCellStyle117;
            this.profitDataGridViewTextBoxColumn2.HeaderText = "Прибыль";
            this.profitDataGridViewTextBoxColumn2.Name = "profitDataGridViewTextBoxColumn2";
            this.profitDataGridViewTextBoxColumn2.ReadOnly = true;
            this.profitDataGridViewTextBoxColumn2.Width = 70;
            // 
            // fullTradesDataGridViewTextBoxColumn2
            // 
            this.fullTradesDataGridViewTextBoxColumn2.DataPropertyName = "FullTrades";
            dataGridViewCellStyle118.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            this.fullTradesDataGridViewTextBoxColumn2.DefaultCellStyle = dataGridViewCellStyle118;
            this.fullTradesDataGridViewTextBoxColumn2.HeaderText = "Трейды";
            this.fullTradesDataGridViewTextBoxColumn2.Name = "fullTradesDataGridViewTextBoxColumn2";
            this.fullTradesDataGridViewTextBoxColumn2.ReadOnly = true;
            this.fullTradesDataGridViewTextBoxColumn2.Width = 50;
            // 
            // longCountDataGridViewTextBoxColumn
            // 
            this.longCountDataGridViewTextBoxColumn.DataPropertyName = "LongCount";
            dataGridViewCellStyle119.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            this.longCountDataGridViewTextBoxColumn.DefaultCellStyle = dataGridViewCellStyle119;
            this.longCountDataGridViewTextBoxColumn.HeaderText = "Лонг";
            this.longCountDataGridViewTextBoxColumn.Name = "longCountDataGridViewTextBoxColumn";
            this.longCountDataGridViewTextBoxColumn.ReadOnly = true;
            this.longCountDataGridViewTextBoxColumn.Width = 50;
            // 
            // shortCountDataGridViewTextBoxColumn
            // 
            this.shortCountDataGridViewTextBoxColumn.DataPropertyName = "ShortCount";
            dataGridViewCellStyle120.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            this.shortCountDataGridViewTextBoxColumn.DefaultCellStyle = dataGridViewCellStyle120;
            this.shortCountDataGridViewTextBoxColumn.HeaderText = "Шорт";
            this.shortCountDataGridViewTextBoxColumn.Name = "shortCountDataGridViewTextBoxColumn";
            this.shortCountDataGridViewTextBoxColumn.ReadOnly = true;
            this.shortCountDataGridViewTextBoxColumn.Width = 50;
            // 
            // profitCountDataGridViewTextBoxColumn2
            // 
            this.profitCountDataGridViewTextBoxColumn2.DataPropertyName = "ProfitCount";
            dataGridViewCellStyle121.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            this.profitCountDataGridViewTextBoxColumn2.DefaultCellStyle = dataGridViewCellStyle121;
            this.profitCountDataGridViewTextBoxColumn2.HeaderText = "Прибыльные";
            this.profitCountDataGridViewTextBoxColumn2.Name = "profitCountDataGridViewTextBoxColumn2";
            this.profitCountDataGridViewTextBoxColumn2.ReadOnly = true;
            this.profitCountDataGridViewTextBoxColumn2.Width = 50;
            // 
            // lossCountDataGridViewTextBoxColumn2
            // 
            this.lossCountDataGridViewTextBoxColumn2.DataPropertyName = "LossCount";
            dataGridViewCellStyle122.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            this.lossCountDataGridViewTextBoxColumn2.DefaultCellStyle = dataGridViewCellStyle122;
            this.lossCountDataGridViewTextBoxColumn2.HeaderText = "Убыточные";
            this.lossCountDataGridViewTextBoxColumn2.Name = "lossCountDataGridViewTextBoxColumn2";
            this.lossCountDataGridViewTextBoxColumn2.ReadOnly = true;
            this.lossCountDataGridViewTextBoxColumn2.Width = 50;
            // 
            // profitLossPercentDataGridViewTextBoxColumn2
            // 
            this.profitLossPercentDataGridViewTextBoxColumn2.DataPropertyName = "ProfitLossPercent";
            dataGridViewCellStyle123.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            this.profitLossPercentDataGridViewTextBoxColumn2.DefaultCellStyle = dataGridViewCellStyle123;
            this.profitLossPercentDataGridViewTextBoxColumn2.HeaderText = "Прибыльные / Убыточные %";
            this.profitLossPercentDataGridViewTextBoxColumn2.Name = "profitLossPercentDataGridViewTextBoxColumn2";
            this.profitLossPercentDataGridViewTextBoxColumn2.ReadOnly = true;
            this.profitLossPercentDataGridViewTextBoxColumn2.Width = 50;
            // 
            // avProfitDataGridViewTextBoxColumn2
            // 
            this.avProfitDataGridViewTextBoxColumn2.DataPropertyName = "AvProfit";
            dataGridViewCellStyle124.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle124.Format = "F2";
            this.avProfitDataGridViewTextBoxColumn2.DefaultCellStyle = dataGridViewCellStyle124;
            this.avProfitDataGridViewTextBoxColumn2.HeaderText = "Ср. прибыль";
            this.avProfitDataGridViewTextBoxColumn2.Name = "avProfitDataGridViewTextBoxColumn2";
            this.avProfitDataGridViewTextBoxColumn2.ReadOnly = true;
            this.avProfitDataGridViewTextBoxColumn2.Width = 70;
            // 
            // avLossDataGridViewTextBoxColumn2
            // 
            this.avLossDataGridViewTextBoxColumn2.DataPropertyName = "AvLoss";
            dataGridViewCellStyle125.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle125.Format = "F2";
            this.avLossDataGridViewTextBoxColumn2.DefaultCellStyle = dataGridViewCellStyle125;
            this.avLossDataGridViewTextBoxColumn2.HeaderText = "Ср. убыток";
            this.avLossDataGridViewTextBoxColumn2.Name = "avLossDataGridViewTextBoxColumn2";
            this.avLossDataGridViewTextBoxColumn2.ReadOnly = true;
            this.avLossDataGridViewTextBoxColumn2.Width = 70;
            // 
            // avProfitAvLossDataGridViewTextBoxColumn2
            // 
            this.avProfitAvLossDataGridViewTextBoxColumn2.DataPropertyName = "AvProfitAvLoss";
            dataGridViewCellStyle126.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle126.Format = "F2";
            this.avProfitAvLossDataGridViewTextBoxColumn2.DefaultCellStyle = dataGridViewCellStyle126;
            this.avProfitAvLossDataGridViewTextBoxColumn2.HeaderText = "Ср. прибыль / Ср. убыток";
            this.avProfitAvLossDataGridViewTextBoxColumn2.Name = "avProfitAvLossDataGridViewTextBoxColumn2";
            this.avProfitAvLossDataGridViewTextBoxColumn2.ReadOnly = true;
            this.avProfitAvLossDataGridViewTextBoxColumn2.Width = 70;
            // 
            // maxProfitDataGridViewTextBoxColumn
            // 
            this.maxProfitDataGridViewTextBoxColumn.DataPropertyName = "MaxProfit";
            dataGridViewCellStyle127.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle127.Format = "F2";
            this.maxProfitDataGridViewTextBoxColumn.DefaultCellStyle = dataGridViewCellStyle127;
            this.maxProfitDataGridViewTextBoxColumn.HeaderText = "Макс. результат";
            this.maxProfitDataGridViewTextBoxColumn.Name = "maxProfitDataGridViewTextBoxColumn";
            this.maxProfitDataGridViewTextBoxColumn.ReadOnly = true;
            this.maxProfitDataGridViewTextBoxColumn.Width = 70;
            // 
            // minProfitDataGridViewTextBoxColumn
            // 
            this.minProfitDataGridViewTextBoxColumn.DataPropertyName = "MinProfit";
            dataGridViewCellStyle128.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle128.Format = "F2";
            this.minProfitDataGridViewTextBoxColumn.DefaultCellStyle = dataGridViewCellStyle128;
            this.minProfitDataGridViewTextBoxColumn.HeaderText = "Мин. результат";
            this.minProfitDataGridViewTextBoxColumn.Name = "minProfitDataGridViewTextBoxColumn";
            this.minProfitDataGridViewTextBoxColumn.ReadOnly = true;
            this.minProfitDataGridViewTextBoxColumn.Width = 70;
            // 
            // tradesDataGridViewTextBoxColumn2
            // 
            this.tradesDataGridViewTextBoxColumn2.DataPropertyName = "Trades";
            dataGridViewCellStyle129.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            this.tradesDataGridViewTextBoxColumn2.DefaultCellStyle = dataGridViewCellStyle129;
            this.tradesDataGridViewTextBoxColumn2.HeaderText = "Сделки";
            this.tradesDataGridViewTextBoxColumn2.Name = "tradesDataGridViewTextBoxColumn2";
            this.tradesDataGridViewTextBoxColumn2.ReadOnly = true;
            this.tradesDataGridViewTextBoxColumn2.Visible = false;
            this.tradesDataGridViewTextBoxColumn2.Width = 50;
            // 
            // sumVolumeDataGridViewTextBoxColumn2
            // 
            this.sumVolumeDataGridViewTextBoxColumn2.DataPropertyName = "SumVolume";
            dataGridViewCellStyle130.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle130.Format = "F2";
            this.sumVolumeDataGridViewTextBoxColumn2.DefaultCellStyle = dataGridViewCellStyle130;
            this.sumVolumeDataGridViewTextBoxColumn2.HeaderText = "Оборот";
            this.sumVolumeDataGridViewTextBoxColumn2.Name = "sumVolumeDataGridViewTextBoxColumn2";
            this.sumVolumeDataGridViewTextBoxColumn2.ReadOnly = true;
            // 
            // sumCommissionDataGridViewTextBoxColumn3
            // 
            this.sumCommissionDataGridViewTextBoxColumn3.DataPropertyName = "SumCommission";
            dataGridViewCellStyle131.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle131.Format = "F2";
            this.sumCommissionDataGridViewTextBoxColumn3.DefaultCellStyle = dataGridViewCellStyle131;
            this.sumCommissionDataGridViewTextBoxColumn3.HeaderText = "Суммарная комиссия";
            this.sumCommissionDataGridViewTextBoxColumn3.Name = "sumCommissionDataGridViewTextBoxColumn3";
            this.sumCommissionDataGridViewTextBoxColumn3.ReadOnly = true;
            this.sumCommissionDataGridViewTextBoxColumn3.Width = 70;
            // 
            // tSCommissionDataGridViewTextBoxColumn3
            // 
            this.tSCommissionDataGridViewTextBoxColumn3.DataPropertyName = "TSCommission";
            dataGridViewCellStyle132.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle132.Format = "F2";
            this.tSCommissionDataGridViewTextBoxColumn3.DefaultCellStyle = dataGridViewCellStyle132;
            this.tSCommissionDataGridViewTextBoxColumn3.HeaderText = "Комиссия ТС";
            this.tSCommissionDataGridViewTextBoxColumn3.Name = "tSCommissionDataGridViewTextBoxColumn3";
            this.tSCommissionDataGridViewTextBoxColumn3.ReadOnly = true;
            this.tSCommissionDataGridViewTextBoxColumn3.Visible = false;
            this.tSCommissionDataGridViewTextBoxColumn3.Width = 70;
            // 
            // clearingCommissionDataGridViewTextBoxColumn3
            // 
            this.clearingCommissionDataGridViewTextBoxColumn3.DataPropertyName = "ClearingCommission";
            dataGridViewCellStyle133.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle133.Format = "F2";
            this.clearingCommissionDataGridViewTextBoxColumn3.DefaultCellStyle = dataGridViewCellStyle133;
            this.clearingCommissionDataGridViewTextBoxColumn3.HeaderText = "Клиринговая комиссия";
            this.clearingCommissionDataGridViewTextBoxColumn3.Name = "clearingCommissionDataGridViewTextBoxColumn3";
            this.clearingCommissionDataGridViewTextBoxColumn3.ReadOnly = true;
            this.clearingCommissionDataGridViewTextBoxColumn3.Visible = false;
            this.clearingCommissionDataGridViewTextBoxColumn3.Width = 70;
            // 
            // exchangeCommissionDataGridViewTextBoxColumn3
            // 
            this.exchangeCommissionDataGridViewTextBoxColumn3.DataPropertyName = "ExchangeCommission";
            dataGridViewCellStyle134.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle134.Format = "F2";
            this.exchangeCommissionDataGridViewTextBoxColumn3.DefaultCellStyle = dataGridViewCellStyle134;
            this.exchangeCommissionDataGridViewTextBoxColumn3.HeaderText = "ФБ комиссия";
            this.exchangeCommissionDataGridViewTextBoxColumn3.Name = "exchangeCommissionDataGridViewTextBoxColumn3";
            this.exchangeCommissionDataGridViewTextBoxColumn3.ReadOnly = true;
            this.exchangeCommissionDataGridViewTextBoxColumn3.Visible = false;
            this.exchangeCommissionDataGridViewTextBoxColumn3.Width = 70;
            // 
            // tradingSystemCommissionDataGridViewTextBoxColumn3
            // 
            this.tradingSystemCommissionDataGridViewTextBoxColumn3.DataPropertyName = "TradingSystemCommission";
            dataGridViewCellStyle135.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle135.Format = "F2";
            this.tradingSystemCommissionDataGridViewTextBoxColumn3.DefaultCellStyle = dataGridViewCellStyle135;
            this.tradingSystemCommissionDataGridViewTextBoxColumn3.HeaderText = "ТЦ комиссия";
            this.tradingSystemCommissionDataGridViewTextBoxColumn3.Name = "tradingSystemCommissionDataGridViewTextBoxColumn3";
            this.tradingSystemCommissionDataGridViewTextBoxColumn3.ReadOnly = true;
            this.tradingSystemCommissionDataGridViewTextBoxColumn3.Visible = false;
            this.tradingSystemCommissionDataGridViewTextBoxColumn3.Width = 70;
            // 
            // brokerCommissionDataGridViewTextBoxColumn2
            // 
            this.brokerCommissionDataGridViewTextBoxColumn2.DataPropertyName = "BrokerCommission";
            dataGridViewCellStyle136.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle136.Format = "F2";
            this.brokerCommissionDataGridViewTextBoxColumn2.DefaultCellStyle = dataGridViewCellStyle136;
            this.brokerCommissionDataGridViewTextBoxColumn2.HeaderText = "Комиссия брокера";
            this.brokerCommissionDataGridViewTextBoxColumn2.Name = "brokerCommissionDataGridViewTextBoxColumn2";
            this.brokerCommissionDataGridViewTextBoxColumn2.ReadOnly = true;
            this.brokerCommissionDataGridViewTextBoxColumn2.Visible = false;
            this.brokerCommissionDataGridViewTextBoxColumn2.Width = 70;
            // 
            //HistoryInfoBS
            // 
            this.HistoryInfoBS.DataSource = typeof(IxriLia.Dialogs.TradingLogForm.HistoryInformation);
            // 
            // HistoryInfoByDateDGV
            // 
            this.HistoryInfoByDateDGV.AllowUserToAddRows = false;
            this.HistoryInfoByDateDGV.AllowUserToDeleteRows = false;
            this.HistoryInfoByDateDGV.AllowUserToOrderColumns = true;
            this.HistoryInfoByDateDGV.AllowUserToResizeRows = false;
            dataGridViewCellStyle137.BackColor = System.Drawing.Color.WhiteSmoke;
            this.HistoryInfoByDateDGV.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle137;
            this.HistoryInfoByDateDGV.AutoGenerateColumns = false;
            this.HistoryInfoByDateDGV.BackgroundColor = System.Drawing.SystemColors.Window;
            this.HistoryInfoByDateDGV.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.HistoryInfoByDateDGV.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.None;
            dataGridViewCellStyle138.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle138.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle138.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            dataGridViewCellStyle138.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle138.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle138.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle138.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.HistoryInfoByDateDGV.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle138;
            this.HistoryInfoByDateDGV.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.HistoryInfoByDateDGV.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Account,
            this.сlientCodeDataGridViewTextBoxColumn3,
            this.secCodeDataGridViewTextBoxColumn5,
            this.dataGridViewTextBoxColumn17,
            this.secCodeDataGridViewTextBoxColumn4,
            this.dataGridViewTextBoxColumn19,
            this.dataGridViewTextBoxColumn20,
            this.dataGridViewTextBoxColumn21,
            this.dataGridViewTextBoxColumn22,
            this.dataGridViewTextBoxColumn23,
            this.dataGridViewTextBoxColumn24,
            this.dataGridViewTextBoxColumn25,
            this.dataGridViewTextBoxColumn26,
            this.dataGridViewTextBoxColumn27,
            this.dataGridViewTextBoxColumn34,
            this.dataGridViewTextBoxColumn35,
            this.dataGridViewTextBoxColumn37,
            this.dataGridViewTextBoxColumn30,
            this.dataGridViewTextBoxColumn31,
            this.dataGridViewTextBoxColumn36,
            this.dataGridViewTextBoxColumn32,
            this.dataGridViewTextBoxColumn33,
            this.dataGridViewTextBoxColumn28,
            this.dataGridViewTextBoxColumn29});
            this.HistoryInfoByDateDGV.DataSource = this.HistoryInfoByDateBS;
            this.HistoryInfoByDateDGV.Dock = System.Windows.Forms.DockStyle.Fill;
            this.HistoryInfoByDateDGV.GridColor = System.Drawing.Color.LightGray;
            this.HistoryInfoByDateDGV.Location = new System.Drawing.Point(0, 0);
            this.HistoryInfoByDateDGV.Margin = new System.Windows.Forms.Padding(0);
            this.HistoryInfoByDateDGV.MultiSelect = false;
            this.HistoryInfoByDateDGV.Name = "HistoryInfoByDateDGV";
            this.HistoryInfoByDateDGV.ReadOnly = true;
            this.HistoryInfoByDateDGV.RowHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
            this.HistoryInfoByDateDGV.RowHeadersVisible = false;
            this.HistoryInfoByDateDGV.RowTemplate.DefaultCellStyle.SelectionBackColor = System.Drawing.Color.LemonChiffon;
            this.HistoryInfoByDateDGV.RowTemplate.DefaultCellStyle.SelectionForeColor = System.Drawing.Color.Black;
            this.HistoryInfoByDateDGV.RowTemplate.Height = 18;
            this.HistoryInfoByDateDGV.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.HistoryInfoByDateDGV.ShowEditingIcon = false;
            this.HistoryInfoByDateDGV.Size = new System.Drawing.Size(748, 149);
            this.HistoryInfoByDateDGV.TabIndex = 4;
            this.HistoryInfoByDateDGV.CellFormatting += new System.Windows.Forms.DataGridViewCellFormattingEventHandler(this.HistoryInformation_CellFormatting);
            this.HistoryInfoByDateDGV.MouseDown += new System.Windows.Forms.MouseEventHandler(this.HistoryInfoByDateDGV_MouseDown);
            // 
            // Account
            // 
            this.Account.DataPropertyName = "Account";
            this.Account.HeaderText = "Счет";
            this.Account.Name = "Account";
            this.Account.ReadOnly = true;
            // 
            // сlientCodeDataGridViewTextBoxColumn3
            // 
            this.сlientCodeDataGridViewTextBoxColumn3.DataPropertyName = "ClientCode";
            this.сlientCodeDataGridViewTextBoxColumn3.HeaderText = "Клиент";
            this.сlientCodeDataGridViewTextBoxColumn3.Name = "сlientCodeDataGridViewTextBoxColumn3";
            this.сlientCodeDataGridViewTextBoxColumn3.ReadOnly = true;
            // 
            // secCodeDataGridViewTextBoxColumn5
            // 
            this.secCodeDataGridViewTextBoxColumn5.DataPropertyName = "SecCode";
            this.secCodeDataGridViewTextBoxColumn5.HeaderText = "Код бумаги";
            this.secCodeDataGridViewTextBoxColumn5.Name = "secCodeDataGridViewTextBoxColumn5";
            this.secCodeDataGridViewTextBoxColumn5.ReadOnly = true;
            // 
            // dataGridViewTextBoxColumn17
            // 
            this.dataGridViewTextBoxColumn17.DataPropertyName = "Yield";
            dataGridViewCellStyle139.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle139.Format = "F2";
            this.dataGridViewTextBoxColumn17.DefaultCellStyle = dataGridViewCellStyle139;
            this.dataGridViewTextBoxColumn17.HeaderText = "Доход";
            this.dataGridViewTextBoxColumn17.Name = "dataGridViewTextBoxColumn17";
            this.dataGridViewTextBoxColumn17.ReadOnly = true;
            this.dataGridViewTextBoxColumn17.Visible = false;
            this.dataGridViewTextBoxColumn17.Width = 70;
            // 
            // secCodeDataGridViewTextBoxColumn4
            // 
            this.secCodeDataGridViewTextBoxColumn4.DataPropertyName = "Profit";
            dataGridViewCellStyle140.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle140.Format = "F2";
            this.secCodeDataGridViewTextBoxColumn4.DefaultCellStyle = dataGridViewCellStyle140;
            this.secCodeDataGridViewTextBoxColumn4.HeaderText = "Прибыль";
            this.secCodeDataGridViewTextBoxColumn4.Name = "secCodeDataGridViewTextBoxColumn4";
            this.secCodeDataGridViewTextBoxColumn4.ReadOnly = true;
            this.secCodeDataGridViewTextBoxColumn4.Width = 70;
            // 
            // dataGridViewTextBoxColumn19
            // 
            this.dataGridViewTextBoxColumn19.DataPropertyName = "SumCommission";
            dataGridViewCellStyle141.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle141.Format = "F2";
            this.dataGridViewTextBoxColumn19.DefaultCellStyle = dataGridViewCellStyle141;
            this.dataGridViewTextBoxColumn19.HeaderText = "Суммарная комиссия";
            this.dataGridViewTextBoxColumn19.Name = "dataGridViewTextBoxColumn19";
            this.dataGridViewTextBoxColumn19.ReadOnly = true;
            this.dataGridViewTextBoxColumn19.Width = 70;
            // 
            // dataGridViewTextBoxColumn20
            // 
            this.dataGridViewTextBoxColumn20.DataPropertyName = "TSCommission";
            dataGridViewCellStyle142.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle142.Format = "F2";
            this.dataGridViewTextBoxColumn20.DefaultCellStyle = dataGridViewCellStyle142;
            this.dataGridViewTextBoxColumn20.HeaderText = "Комиссия ТС";
            this.dataGridViewTextBoxColumn20.Name = "dataGridViewTextBoxColumn20";
            this.dataGridViewTextBoxColumn20.ReadOnly = true;
            this.dataGridViewTextBoxColumn20.Visible = false;
            this.dataGridViewTextBoxColumn20.Width = 70;
            // 
            // dataGridViewTextBoxColumn21
            // 
            this.dataGridViewTextBoxColumn21.DataPropertyName = "ClearingCommission";
            dataGridViewCellStyle143.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle143.Format = "F2";
            this.dataGridViewTextBoxColumn21.DefaultCellStyle = dataGridViewCellStyle143;
            this.dataGridViewTextBoxColumn21.HeaderText = "Клиринговая комиссия";
            this.dataGridViewTextBoxColumn21.Name = "dataGridViewTextBoxColumn21";
            this.dataGridViewTextBoxColumn21.ReadOnly = true;
            this.dataGridViewTextBoxColumn21.Visible = false;
            this.dataGridViewTextBoxColumn21.Width = 70;
            // 
            // dataGridViewTextBoxColumn22
            // 
            this.dataGridViewTextBoxColumn22.DataPropertyName = "ExchangeCommission";
            dataGridViewCellStyle144.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle144.Format = "F2";
            this.dataGridViewTextBoxColumn22.DefaultCellStyle = dataGridViewCellStyle144;
            this.dataGridViewTextBoxColumn22.HeaderText = "ФБ комиссия";
            this.dataGridViewTextBoxColumn22.Name = "dataGridViewTextBoxColumn22";
            this.dataGridViewTextBoxColumn22.ReadOnly = true;
            this.dataGridViewTextBoxColumn22.Visible = false;
            this.dataGridViewTextBoxColumn22.Width = 70;
            // 
            // dataGridViewTextBoxColumn23
            // 
            this.dataGridViewTextBoxColumn23.DataPropertyName = "TradingSystemCommission";
            dataGridViewCellStyle145.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle145.Format = "F2";
            this.dataGridViewTextBoxColumn23.DefaultCellStyle = dataGridViewCellStyle145;
            this.dataGridViewTextBoxColumn23.HeaderText = "ТЦ комиссия";
            this.dataGridViewTextBoxColumn23.Name = "dataGridViewTextBoxColumn23";
            this.dataGridViewTextBoxColumn23.ReadOnly = true;
            this.dataGridViewTextBoxColumn23.Visible = false;
            this.dataGridViewTextBoxColumn23.Width = 70;
            // 
            // dataGridViewTextBoxColumn24
            // 
            this.dataGridViewTextBoxColumn24.DataPropertyName = "BrokerCommission";
            dataGridViewCellStyle146.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle146.Format = "F2";
            this.dataGridViewTextBoxColumn24.DefaultCellStyle = dataGridViewCellStyle146;
            this.dataGridViewTextBoxColumn24.HeaderText = "Комиссия брокера";
            this.dataGridViewTextBoxColumn24.Name = "dataGridViewTextBoxColumn24";
            this.dataGridViewTextBoxColumn24.ReadOnly = true;
            this.dataGridViewTextBoxColumn24.Visible = false;
            this.dataGridViewTextBoxColumn24.Width = 70;
            // 
            // dataGridViewTextBoxColumn25
            // 
            this.dataGridViewTextBoxColumn25.DataPropertyName = "FullTrades";
            dataGridViewCellStyle147.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            this.dataGridViewTextBoxColumn25.DefaultCellStyle = dataGridViewCellStyle147;
            this.dataGridViewTextBoxColumn25.HeaderText = "Трейды";
            this.dataGridViewTextBoxColumn25.Name = "dataGridViewTextBoxColumn25";
            this.dataGridViewTextBoxColumn25.ReadOnly = true;
            this.dataGridViewTextBoxColumn25.Width = 50;
            // 
            // dataGridViewTextBoxColumn26
            // 
            this.dataGridViewTextBoxColumn26.DataPropertyName = "LongCount";
            dataGridViewCellStyle148.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            this.dataGridViewTextBoxColumn26.DefaultCellStyle = dataGridViewCellStyle148;
            this.dataGridViewTextBoxColumn26.HeaderText = "Лонг";
            this.dataGridViewTextBoxColumn26.Name = "dataGridViewTextBoxColumn26";
            this.dataGridViewTextBoxColumn26.ReadOnly = true;
            this.dataGridViewTextBoxColumn26.Width = 50;
            // 
            // dataGridViewTextBoxColumn27
            // 
            this.dataGridViewTextBoxColumn27.DataPropertyName = "ShortCount";
            dataGridViewCellStyle149.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            this.dataGridViewTextBoxColumn27.DefaultCellStyle = dataGridViewCellStyle149;
            this.dataGridViewTextBoxColumn27.HeaderText = "Шорт";
            this.dataGridViewTextBoxColumn27.Name = "dataGridViewTextBoxColumn27";
            this.dataGridViewTextBoxColumn27.ReadOnly = true;
            this.dataGridViewTextBoxColumn27.Width = 50;
            // 
            // dataGridViewTextBoxColumn34
            // 
            this.dataGridViewTextBoxColumn34.DataPropertyName = "ProfitCount";
            dataGridViewCellStyle150.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            this.dataGridViewTextBoxColumn34.DefaultCellStyle = dataGridViewCellStyle150;
            this.dataGridViewTextBoxColumn34.HeaderText = "Прибыльные";
            this.dataGridViewTextBoxColumn34.Name = "dataGridViewTextBoxColumn34";
            this.dataGridViewTextBoxColumn34.ReadOnly = true;
            this.dataGridViewTextBoxColumn34.Width = 50;
            // 
            // dataGridViewTextBoxColumn35
            // 
            this.dataGridViewTextBoxColumn35.DataPropertyName = "LossCount";
            dataGridViewCellStyle151.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            this.dataGridViewTextBoxColumn35.DefaultCellStyle = dataGridViewCellStyle151;
            this.dataGridViewTextBoxColumn35.HeaderText = "Убыточные";
            this.dataGridViewTextBoxColumn35.Name = "dataGridViewTextBoxColumn35";
            this.dataGridViewTextBoxColumn35.ReadOnly = true;
            this.dataGridViewTextBoxColumn35.Width = 50;
            // 
            // dataGridViewTextBoxColumn37
            // 
            this.dataGridViewTextBoxColumn37.DataPropertyName = "ProfitLossPercent";
            dataGridViewCellStyle152.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            this.dataGridViewTextBoxColumn37.DefaultCellStyle = dataGridViewCellStyle152;
            this.dataGridViewTextBoxColumn37.HeaderText = "Прибыльные / Убыточные %";
            this.dataGridViewTextBoxColumn37.Name = "dataGridViewTextBoxColumn37";
            this.dataGridViewTextBoxColumn37.ReadOnly = true;
            this.dataGridViewTextBoxColumn37.Width = 50;
            // 
            // dataGridViewTextBoxColumn30
            // 
            this.dataGridViewTextBoxColumn30.DataPropertyName = "AvProfit";
            dataGridViewCellStyle153.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle153.Format = "F2";
            this.dataGridViewTextBoxColumn30.DefaultCellStyle = dataGridViewCellStyle153;
            this.dataGridViewTextBoxColumn30.HeaderText = "Ср. прибыль";
            this.dataGridViewTextBoxColumn30.Name = "dataGridViewTextBoxColumn30";
            this.dataGridViewTextBoxColumn30.ReadOnly = true;
            this.dataGridViewTextBoxColumn30.Width = 70;
            // 
            // dataGridViewTextBoxColumn31
            // 
            this.dataGridViewTextBoxColumn31.DataPropertyName = "AvLoss";
            dataGridViewCellStyle154.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle154.Format = "F2";
            this.dataGridViewTextBoxColumn31.DefaultCellStyle = dataGridViewCellStyle154;
            this.dataGridViewTextBoxColumn31.HeaderText = "Ср. убыток";
            this.dataGridViewTextBoxColumn31.Name = "dataGridViewTextBoxColumn31";
            this.dataGridViewTextBoxColumn31.ReadOnly = true;
            this.dataGridViewTextBoxColumn31.Width = 70;
            // 
            // dataGridViewTextBoxColumn36
            // 
            this.dataGridViewTextBoxColumn36.DataPropertyName = "AvProfitAvLoss";
            dataGridViewCellStyle155.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle155.Format = "F2";
            this.dataGridViewTextBoxColumn36.DefaultCellStyle = dataGridViewCellStyle155;
            this.dataGridViewTextBoxColumn36.HeaderText = "Ср. прибыль / Ср. убыток";
            this.dataGridViewTextBoxColumn36.Name = "dataGridViewTextBoxColumn36";
            this.dataGridViewTextBoxColumn36.ReadOnly = true;
            this.dataGridViewTextBoxColumn36.Width = 50;
            // 
            // dataGridViewTextBoxColumn32
            // 
            this.dataGridViewTextBoxColumn32.DataPropertyName = "MaxProfit";
            dataGridViewCellStyle156.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle156.Format = "F2";
            this.dataGridViewTextBoxColumn32.DefaultCellStyle = dataGridViewCellStyle156;
            this.dataGridViewTextBoxColumn32.HeaderText = "Макс. результат";
            this.dataGridViewTextBoxColumn32.Name = "dataGridViewTextBoxColumn32";
            this.dataGridViewTextBoxColumn32.ReadOnly = true;
            this.dataGridViewTextBoxColumn32.Width = 70;
            // 
            // dataGridViewTextBoxColumn33
            // 
            this.dataGridViewTextBoxColumn33.DataPropertyName = "MinProfit";
            dataGridViewCellStyle157.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle157.Format = "F2";
            this.dataGridViewTextBoxColumn33.DefaultCellStyle = dataGridViewCellStyle157;
            this.dataGridViewTextBoxColumn33.HeaderText = "Мин. результат";
            this.dataGridViewTextBoxColumn33.Name = "dataGridViewTextBoxColumn33";
            this.dataGridViewTextBoxColumn33.ReadOnly = true;
            this.dataGridViewTextBoxColumn33.Width = 70;
            // 
            // dataGridViewTextBoxColumn28
            // 
            this.dataGridViewTextBoxColumn28.DataPropertyName = "Trades";
            dataGridViewCellStyle158.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            this.dataGridViewTextBoxColumn28.DefaultCellStyle = dataGridViewCellStyle158;
            this.dataGridViewTextBoxColumn28.HeaderText = "Сделки";
            this.dataGridViewTextBoxColumn28.Name = "dataGridViewTextBoxColumn28";
            this.dataGridViewTextBoxColumn28.ReadOnly = true;
            this.dataGridViewTextBoxColumn28.Visible = false;
            this.dataGridViewTextBoxColumn28.Width = 50;
            // 
            // dataGridViewTextBoxColumn29
            // 
            this.dataGridViewTextBoxColumn29.DataPropertyName = "SumVolume";
            dataGridViewCellStyle159.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle159.Format = "F2";
            this.dataGridViewTextBoxColumn29.DefaultCellStyle = dataGridViewCellStyle159;
            this.dataGridViewTextBoxColumn29.HeaderText = "Оборот";
            this.dataGridViewTextBoxColumn29.Name = "dataGridViewTextBoxColumn29";
            this.dataGridViewTextBoxColumn29.ReadOnly = true;
            // 
            //HistoryInfoByDateBS
            // 
            this.HistoryInfoByDateBS.DataSource = typeof(IxriLia.Dialogs.TradingLogForm.HistoryInformation);
            // 
            // tabPage7
            // 
            this.tabPage7.Controls.Add(this.HistogramChart);
            this.tabPage7.Controls.Add(this.flowLayoutPanel2);
            this.tabPage7.Location = new System.Drawing.Point(4, 22);
            this.tabPage7.Name = "tabPage7";
            this.tabPage7.Size = new System.Drawing.Size(748, 532);
            this.tabPage7.TabIndex = 6;
            this.tabPage7.Text = "Гистограмма";
            this.tabPage7.UseVisualStyleBackColor = true;
            // 
            // HistogramChart
            // 
            this.HistogramChart.AntiAliasing = System.Windows.Forms.DataVisualization.Charting.AntiAliasingStyles.Graphics;
            this.HistogramChart.BackGradientStyle = System.Windows.Forms.DataVisualization.Charting.GradientStyle.TopBottom;
            this.HistogramChart.BackSecondaryColor = System.Drawing.Color.LemonChiffon;
        }
    }
}
