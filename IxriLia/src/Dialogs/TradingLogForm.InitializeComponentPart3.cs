using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.Drawing;
using System.Windows.Forms;
using System.Resources;
using System.IO.Compression;

namespace IxriLia.Dialogs
{
    public partial class TradingLogForm : System.Windows.Forms.Form
    {
        /// <summary>
        /// Each DataPropertyName must match a property of the bound TradingLogForm type.
        /// </summary>
        private void InitializeComponentPart3()
        {       
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle5 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle23 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle24 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle25 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle26 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle18 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle19 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle15 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle16 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle17 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle28 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle29 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle30 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle31 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle21 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle32 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle33 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle20 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle34 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle35 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle36 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle37 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle38 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle39 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle40 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle41 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle42 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle6 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle7 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle8 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle9 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle10 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle11 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle12 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle13 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle22 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle14 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle27 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle43 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle44 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle45 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle46 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle47 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle48 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle49 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle50 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle51 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle52 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle53 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle54 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle55 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle56 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle57 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle58 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle59 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle60 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle61 = new System.Windows.Forms.DataGridViewCellStyle();
            dataGridViewCellStyle5.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle5.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle5.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            dataGridViewCellStyle5.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle5.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle5.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle5.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.CommissionDGV.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle5;
            this.CommissionDGV.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.CommissionDGV.Columns.AddRange(new DataGridViewColumn[]{
                this.tSUseDataGridViewCheckBoxColumn,
                this.accountDataGridViewTextBoxColumn6,
                this.clientcodeDataGridViewTextBoxColumn6,
                this.secCodeDataGridViewTextBoxColumn7,
                this.IsPercent,
                this.brockerOpenDataGridViewTextBoxColumn,
                this.brockerCloseDataGridViewTextBoxColumn,
                this.tSOpenDataGridViewTextBoxColumn,
                this.tSCloseDataGridViewTextBoxColumn});

            this.CommissionDGV.DataSource = this.dbСommissionsBS;
            this.CommissionDGV.Dock = System.Windows.Forms.DockStyle.Fill;
            this.CommissionDGV.GridColor = System.Drawing.Color.LightGray;
            this.CommissionDGV.Location = new System.Drawing.Point(0, 0);
            this.CommissionDGV.Margin = new System.Windows.Forms.Padding(0);
            this.CommissionDGV.MultiSelect = false;
            this.CommissionDGV.Name = "CommissionDGV";
            this.CommissionDGV.RowHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
            this.CommissionDGV.RowHeadersVisible = false;
            this.CommissionDGV.RowTemplate.DefaultCellStyle.SelectionBackColor = System.Drawing.Color.LemonChiffon;
            this.CommissionDGV.RowTemplate.DefaultCellStyle.SelectionForeColor = System.Drawing.Color.Black;
            this.CommissionDGV.RowTemplate.Height = 18;
            this.CommissionDGV.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.CommissionDGV.ShowEditingIcon = false;
            this.CommissionDGV.Size = new System.Drawing.Size(748, 532);
            this.CommissionDGV.TabIndex = 4;
            this.CommissionDGV.CellValidating += new System.Windows.Forms.DataGridViewCellValidatingEventHandler(this.CommissionDGV_CellValidating);
            this.CommissionDGV.MouseDown += new System.Windows.Forms.MouseEventHandler(this.CommissionDGV_MouseDown);
            // 
            // tSUseDataGridViewCheckBoxColumn
            // 
            this.tSUseDataGridViewCheckBoxColumn.DataPropertyName = "TS_Use";
            this.tSUseDataGridViewCheckBoxColumn.HeaderText = "Замена";
            this.tSUseDataGridViewCheckBoxColumn.Name = "tSUseDataGridViewCheckBoxColumn";
            this.tSUseDataGridViewCheckBoxColumn.Width = 55;
            // 
            // accountDataGridViewTextBoxColumn6
            // 
            this.accountDataGridViewTextBoxColumn6.DataPropertyName = "Account";
            this.accountDataGridViewTextBoxColumn6.HeaderText = "Счет";
            this.accountDataGridViewTextBoxColumn6.Name = "accountDataGridViewTextBoxColumn6";
            this.accountDataGridViewTextBoxColumn6.ReadOnly = true;
            // 
            // clientcodeDataGridViewTextBoxColumn6
            // 
            this.clientcodeDataGridViewTextBoxColumn6.DataPropertyName = "ClientCode";
            this.clientcodeDataGridViewTextBoxColumn6.HeaderText = "Клиент";
            this.clientcodeDataGridViewTextBoxColumn6.Name = "clientcodeDataGridViewTextBoxColumn6";
            this.clientcodeDataGridViewTextBoxColumn6.ReadOnly = true;
            // 
            // secCodeDataGridViewTextBoxColumn7
            // 
            this.secCodeDataGridViewTextBoxColumn7.DataPropertyName = "SecCode";
            this.secCodeDataGridViewTextBoxColumn7.HeaderText = "Код бумаги";
            this.secCodeDataGridViewTextBoxColumn7.Name = "secCodeDataGridViewTextBoxColumn7";
            this.secCodeDataGridViewTextBoxColumn7.ReadOnly = true;
            this.secCodeDataGridViewTextBoxColumn7.Width = 80;
            // 
            // IsPercent
            // 
            this.IsPercent.DataPropertyName = "IsPercent";
            this.IsPercent.HeaderText = "В %";
            this.IsPercent.Name = "IsPercent";
            this.IsPercent.Width = 35;
            // 
            // brockerOpenDataGridViewTextBoxColumn
            // 
            this.brockerOpenDataGridViewTextBoxColumn.DataPropertyName = "Brocker_Open";
            dataGridViewCellStyle23.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            this.brockerOpenDataGridViewTextBoxColumn.DefaultCellStyle = dataGridViewCellStyle23;
            this.brockerOpenDataGridViewTextBoxColumn.HeaderText = "Брокер - открытие";
            this.brockerOpenDataGridViewTextBoxColumn.Name = "brockerOpenDataGridViewTextBoxColumn";
            this.brockerOpenDataGridViewTextBoxColumn.Width = 85;
            // 
            // brockerCloseDataGridViewTextBoxColumn
            // 
            this.brockerCloseDataGridViewTextBoxColumn.DataPropertyName = "Brocker_Close";
            dataGridViewCellStyle24.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            this.brockerCloseDataGridViewTextBoxColumn.DefaultCellStyle = dataGridViewCellStyle24;
            this.brockerCloseDataGridViewTextBoxColumn.HeaderText = "Брокер - закрытие";
            this.brockerCloseDataGridViewTextBoxColumn.Name = "brockerCloseDataGridViewTextBoxColumn";
            this.brockerCloseDataGridViewTextBoxColumn.Width = 85;
            // 
            // tSOpenDataGridViewTextBoxColumn
            // 
            this.tSOpenDataGridViewTextBoxColumn.DataPropertyName = "TS_Open";
            dataGridViewCellStyle25.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            this.tSOpenDataGridViewTextBoxColumn.DefaultCellStyle = dataGridViewCellStyle25;
            this.tSOpenDataGridViewTextBoxColumn.HeaderText = "Биржа - открытие";
            this.tSOpenDataGridViewTextBoxColumn.Name = "tSOpenDataGridViewTextBoxColumn";
            this.tSOpenDataGridViewTextBoxColumn.Width = 85;
            // 
            // tSCloseDataGridViewTextBoxColumn
            // 
            this.tSCloseDataGridViewTextBoxColumn.DataPropertyName = "TS_Close";
            dataGridViewCellStyle26.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            this.tSCloseDataGridViewTextBoxColumn.DefaultCellStyle = dataGridViewCellStyle26;
            this.tSCloseDataGridViewTextBoxColumn.HeaderText = "Биржа - закрытие";
            this.tSCloseDataGridViewTextBoxColumn.Name = "tSCloseDataGridViewTextBoxColumn";
            this.tSCloseDataGridViewTextBoxColumn.Width = 85;
            // 
            // dbСommissionsBS
            // 
            this.dbСommissionsBS.DataSource = typeof(TradingLogForm.dbСommissions);
            // 
            // tabPage2
            // 
            this.tabPage2.Controls.Add(this.splitContainer1);
            this.tabPage2.Location = new System.Drawing.Point(4, 22);
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.Size = new System.Drawing.Size(748, 532);
            this.tabPage2.TabIndex = 1;
            this.tabPage2.Text = "Трейды";
            this.tabPage2.UseVisualStyleBackColor = true;
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.FixedPanel = System.Windows.Forms.FixedPanel.Panel2;
            this.splitContainer1.Location = new System.Drawing.Point(0, 0);
            this.splitContainer1.Name = "splitContainer1";
            this.splitContainer1.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.TradeOperationDGV);
            this.splitContainer1.Panel1.Controls.Add(this.flowLayoutPanel4);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.TOTradesDGV);
            this.splitContainer1.Size = new System.Drawing.Size(748, 532);
            this.splitContainer1.SplitterDistance = 350;
            this.splitContainer1.TabIndex = 3;
            // 
            // TradeOperationDGV
            // 
            this.TradeOperationDGV.AllowUserToAddRows = false;
            this.TradeOperationDGV.AllowUserToDeleteRows = false;
            this.TradeOperationDGV.AllowUserToOrderColumns = true;
            this.TradeOperationDGV.AllowUserToResizeRows = false;
            dataGridViewCellStyle18.BackColor = System.Drawing.Color.WhiteSmoke;
            this.TradeOperationDGV.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle18;
            this.TradeOperationDGV.AutoGenerateColumns = false;
            this.TradeOperationDGV.BackgroundColor = System.Drawing.SystemColors.Window;
            this.TradeOperationDGV.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.TradeOperationDGV.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.None;
            dataGridViewCellStyle19.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle19.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle19.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            dataGridViewCellStyle19.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle19.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle19.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle19.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.TradeOperationDGV.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle19;
            this.TradeOperationDGV.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.TradeOperationDGV.Columns.AddRange(new DataGridViewColumn[] { 
                this.aCCOUNTDataGridViewTextBoxColumn1, 
                this.cLIENTCODEDataGridViewTextBoxColumn1,
                this.cLASSCODEDataGridViewTextBoxColumn,
                this.sECCODEDataGridViewTextBoxColumn1, 
                this.oPERATIONDataGridViewTextBoxColumn,
                this.TRADES_COUNT,
                this.qUANTITYDataGridViewTextBoxColumn,
                this.OPEN_PRICE_FORMAT,
                this.CLOSE_PRICE_FORMAT,
                this.oPENDATETIMEDataGridViewTextBoxColumn,
                this.cLOSEDATETIMEDataGridViewTextBoxColumn,
                this.TRADE_TIME,
                this.oPENVOLUMEDataGridViewTextBoxColumn,
                this.cLOSEVOLUMEDataGridViewTextBoxColumn,
                this.SUM_VOLUME,
                this.sUMCOMMISSIONDataGridViewTextBoxColumn,
                this.sUMTSCOMMISSIONDataGridViewTextBoxColumn,
                this.sUMCLEARINGCOMMISSIONDataGridViewTextBoxColumn,
                this.sUMEXCHANGECOMMISSIONDataGridViewTextBoxColumn,
                this.sUMTRADINGSYSTEMCOMMISSIONDataGridViewTextBoxColumn,
                this.BROKER_COMMISSION,
                this.PROFIT,
                this.yIELDDataGridViewTextBoxColumn,
                this.YIELD_IN_POINTS_FORMAT});

            this.TradeOperationDGV.DataSource = this.TradeOperationBS;
            this.TradeOperationDGV.Dock = System.Windows.Forms.DockStyle.Fill;
            this.TradeOperationDGV.GridColor = System.Drawing.Color.LightGray;
            this.TradeOperationDGV.Location = new System.Drawing.Point(0, 25);
            this.TradeOperationDGV.Margin = new System.Windows.Forms.Padding(0);
            this.TradeOperationDGV.MultiSelect = false;
            this.TradeOperationDGV.Name = "TradeOperationDGV";
            this.TradeOperationDGV.ReadOnly = true;
            this.TradeOperationDGV.RowHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
            this.TradeOperationDGV.RowHeadersVisible = false;
            this.TradeOperationDGV.RowTemplate.DefaultCellStyle.SelectionBackColor = System.Drawing.Color.LemonChiffon;
            this.TradeOperationDGV.RowTemplate.DefaultCellStyle.SelectionForeColor = System.Drawing.Color.Black;
            this.TradeOperationDGV.RowTemplate.Height = 18;
            this.TradeOperationDGV.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.TradeOperationDGV.ShowEditingIcon = false;
            this.TradeOperationDGV.Size = new System.Drawing.Size(748, 325);
            this.TradeOperationDGV.TabIndex = 2;
            this.TradeOperationDGV.CellFormatting += new System.Windows.Forms.DataGridViewCellFormattingEventHandler(this.TradeOperationDGV_CellFormatting);
            this.TradeOperationDGV.MouseDown += new System.Windows.Forms.MouseEventHandler(this.TradeOperationDGV_MouseDown);
            // 
            // aCCOUNTDataGridViewTextBoxColumn1
            // 
            this.aCCOUNTDataGridViewTextBoxColumn1.DataPropertyName = "ACCOUNT";
            this.aCCOUNTDataGridViewTextBoxColumn1.HeaderText = "Счет";
            this.aCCOUNTDataGridViewTextBoxColumn1.Name = "aCCOUNTDataGridViewTextBoxColumn1";
            this.aCCOUNTDataGridViewTextBoxColumn1.ReadOnly = true;
            // 
            // cLIENTCODEDataGridViewTextBoxColumn1
            // 
            this.cLIENTCODEDataGridViewTextBoxColumn1.DataPropertyName = "CLIENTCODE";
            this.cLIENTCODEDataGridViewTextBoxColumn1.HeaderText = "Клиент";
            this.cLIENTCODEDataGridViewTextBoxColumn1.Name = "cLIENTCODEDataGridViewTextBoxColumn1";
            this.cLIENTCODEDataGridViewTextBoxColumn1.ReadOnly = true;
            // 
            // cLASSCODEDataGridViewTextBoxColumn
            // 
            this.cLASSCODEDataGridViewTextBoxColumn.DataPropertyName = "CLASSCODE";
            this.cLASSCODEDataGridViewTextBoxColumn.HeaderText = "Код класса";
            this.cLASSCODEDataGridViewTextBoxColumn.Name = "cLASSCODEDataGridViewTextBoxColumn";
            this.cLASSCODEDataGridViewTextBoxColumn.ReadOnly = true;
            this.cLASSCODEDataGridViewTextBoxColumn.Visible = false;
            // 
            // sECCODEDataGridViewTextBoxColumn1
            // 
            this.sECCODEDataGridViewTextBoxColumn1.DataPropertyName = "SECCODE";
            this.sECCODEDataGridViewTextBoxColumn1.HeaderText = "Код бумаги";
            this.sECCODEDataGridViewTextBoxColumn1.Name = "sECCODEDataGridViewTextBoxColumn1";
            this.sECCODEDataGridViewTextBoxColumn1.ReadOnly = true;
            // 
            // oPERATIONDataGridViewTextBoxColumn
            // 
            this.oPERATIONDataGridViewTextBoxColumn.DataPropertyName = "OPERATION";
            dataGridViewCellStyle15.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.oPERATIONDataGridViewTextBoxColumn.DefaultCellStyle = dataGridViewCellStyle15;
            this.oPERATIONDataGridViewTextBoxColumn.HeaderText = "Операция";
            this.oPERATIONDataGridViewTextBoxColumn.Name = "oPERATIONDataGridViewTextBoxColumn";
            this.oPERATIONDataGridViewTextBoxColumn.ReadOnly = true;
            this.oPERATIONDataGridViewTextBoxColumn.Width = 65;
            // 
            // TRADES_COUNT
            // 
            this.TRADES_COUNT.DataPropertyName = "TRADES_COUNT";
            dataGridViewCellStyle16.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            this.TRADES_COUNT.DefaultCellStyle = dataGridViewCellStyle16;
            this.TRADES_COUNT.HeaderText = "Сделки";
            this.TRADES_COUNT.Name = "TRADES_COUNT";
            this.TRADES_COUNT.ReadOnly = true;
            this.TRADES_COUNT.Visible = false;
            this.TRADES_COUNT.Width = 50;
            // 
            // qUANTITYDataGridViewTextBoxColumn
            // 
            this.qUANTITYDataGridViewTextBoxColumn.DataPropertyName = "QUANTITY";
            dataGridViewCellStyle17.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            this.qUANTITYDataGridViewTextBoxColumn.DefaultCellStyle = dataGridViewCellStyle17;
            this.qUANTITYDataGridViewTextBoxColumn.HeaderText = "Кол-во";
            this.qUANTITYDataGridViewTextBoxColumn.Name = "qUANTITYDataGridViewTextBoxColumn";
            this.qUANTITYDataGridViewTextBoxColumn.ReadOnly = true;
            this.qUANTITYDataGridViewTextBoxColumn.Width = 50;
            // 
            // OPEN_PRICE_FORMAT
            // 
            this.OPEN_PRICE_FORMAT.DataPropertyName = "OPEN_PRICE_FORMAT";
            dataGridViewCellStyle28.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            this.OPEN_PRICE_FORMAT.DefaultCellStyle = dataGridViewCellStyle28;
            this.OPEN_PRICE_FORMAT.HeaderText = "Цена открытия";
            this.OPEN_PRICE_FORMAT.Name = "OPEN_PRICE_FORMAT";
            this.OPEN_PRICE_FORMAT.ReadOnly = true;
            this.OPEN_PRICE_FORMAT.Width = 80;
            // 
            // CLOSE_PRICE_FORMAT
            // 
            this.CLOSE_PRICE_FORMAT.DataPropertyName = "CLOSE_PRICE_FORMAT";
            dataGridViewCellStyle29.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            this.CLOSE_PRICE_FORMAT.DefaultCellStyle = dataGridViewCellStyle29;
            this.CLOSE_PRICE_FORMAT.HeaderText = "Цена закрытия";
            this.CLOSE_PRICE_FORMAT.Name = "CLOSE_PRICE_FORMAT";
            this.CLOSE_PRICE_FORMAT.ReadOnly = true;
            this.CLOSE_PRICE_FORMAT.Width = 80;
            // 
            // oPENDATETIMEDataGridViewTextBoxColumn
            // 
            this.oPENDATETIMEDataGridViewTextBoxColumn.DataPropertyName = "OPEN_DATETIME";
            dataGridViewCellStyle30.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle30.Format = "G";
            this.oPENDATETIMEDataGridViewTextBoxColumn.DefaultCellStyle = dataGridViewCellStyle30;
            this.oPENDATETIMEDataGridViewTextBoxColumn.HeaderText = "Время открытия";
            this.oPENDATETIMEDataGridViewTextBoxColumn.Name = "oPENDATETIMEDataGridViewTextBoxColumn";
            this.oPENDATETIMEDataGridViewTextBoxColumn.ReadOnly = true;
            this.oPENDATETIMEDataGridViewTextBoxColumn.Width = 115;
            // 
            // cLOSEDATETIMEDataGridViewTextBoxColumn
            // 
            this.cLOSEDATETIMEDataGridViewTextBoxColumn.DataPropertyName = "CLOSE_DATETIME";
            dataGridViewCellStyle31.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle31.Format = "G";
            this.cLOSEDATETIMEDataGridViewTextBoxColumn.DefaultCellStyle = dataGridViewCellStyle31;
            this.cLOSEDATETIMEDataGridViewTextBoxColumn.HeaderText = "Время закрытия";
            this.cLOSEDATETIMEDataGridViewTextBoxColumn.Name = "cLOSEDATETIMEDataGridViewTextBoxColumn";
            this.cLOSEDATETIMEDataGridViewTextBoxColumn.ReadOnly = true;
            this.cLOSEDATETIMEDataGridViewTextBoxColumn.Width = 115;
            // 
            // TRADE_TIME
            // 
            this.TRADE_TIME.DataPropertyName = "TRADE_TIME";
            dataGridViewCellStyle21.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            this.TRADE_TIME.DefaultCellStyle = dataGridViewCellStyle21;
            this.TRADE_TIME.HeaderText = "Время трейда";
            this.TRADE_TIME.Name = "TRADE_TIME";
            this.TRADE_TIME.ReadOnly = true;
            this.TRADE_TIME.Width = 90;
            // 
            // oPENVOLUMEDataGridViewTextBoxColumn
            // 
            this.oPENVOLUMEDataGridViewTextBoxColumn.DataPropertyName = "OPEN_VOLUME";
            dataGridViewCellStyle32.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle32.Format = "F2";
            this.oPENVOLUMEDataGridViewTextBoxColumn.DefaultCellStyle = dataGridViewCellStyle32;
            this.oPENVOLUMEDataGridViewTextBoxColumn.HeaderText = "Объем открытия";
            this.oPENVOLUMEDataGridViewTextBoxColumn.Name = "oPENVOLUMEDataGridViewTextBoxColumn";
            this.oPENVOLUMEDataGridViewTextBoxColumn.ReadOnly = true;
            this.oPENVOLUMEDataGridViewTextBoxColumn.Visible = false;
            // 
            // cLOSEVOLUMEDataGridViewTextBoxColumn
            // 
            this.cLOSEVOLUMEDataGridViewTextBoxColumn.DataPropertyName = "CLOSE_VOLUME";
            dataGridViewCellStyle33.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle33.Format = "F2";
            this.cLOSEVOLUMEDataGridViewTextBoxColumn.DefaultCellStyle = dataGridViewCellStyle33;
            this.cLOSEVOLUMEDataGridViewTextBoxColumn.HeaderText = "Объем закрытия";
            this.cLOSEVOLUMEDataGridViewTextBoxColumn.Name = "cLOSEVOLUMEDataGridViewTextBoxColumn";
            this.cLOSEVOLUMEDataGridViewTextBoxColumn.ReadOnly = true;
            this.cLOSEVOLUMEDataGridViewTextBoxColumn.Visible = false;
            // 
            // SUM_VOLUME
            // 
            this.SUM_VOLUME.DataPropertyName = "SUM_VOLUME";
            dataGridViewCellStyle20.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle20.Format = "F2";
            this.SUM_VOLUME.DefaultCellStyle = dataGridViewCellStyle20;
            this.SUM_VOLUME.HeaderText = "Оборот";
            this.SUM_VOLUME.Name = "SUM_VOLUME";
            this.SUM_VOLUME.ReadOnly = true;
            this.SUM_VOLUME.Visible = false;
            // 
            // sUMCOMMISSIONDataGridViewTextBoxColumn
            // 
            this.sUMCOMMISSIONDataGridViewTextBoxColumn.DataPropertyName = "SUM_COMMISSION";
            dataGridViewCellStyle34.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle34.Format = "F2";
            this.sUMCOMMISSIONDataGridViewTextBoxColumn.DefaultCellStyle = dataGridViewCellStyle34;
            this.sUMCOMMISSIONDataGridViewTextBoxColumn.HeaderText = "Суммарная комиссия";
            this.sUMCOMMISSIONDataGridViewTextBoxColumn.Name = "sUMCOMMISSIONDataGridViewTextBoxColumn";
            this.sUMCOMMISSIONDataGridViewTextBoxColumn.ReadOnly = true;
            this.sUMCOMMISSIONDataGridViewTextBoxColumn.Width = 70;
            // 
            // sUMTSCOMMISSIONDataGridViewTextBoxColumn
            // 
            this.sUMTSCOMMISSIONDataGridViewTextBoxColumn.DataPropertyName = "SUM_TSCOMMISSION";
            dataGridViewCellStyle35.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle35.Format = "F2";
            this.sUMTSCOMMISSIONDataGridViewTextBoxColumn.DefaultCellStyle = dataGridViewCellStyle35;
            this.sUMTSCOMMISSIONDataGridViewTextBoxColumn.HeaderText = "Комиссия ТС";
            this.sUMTSCOMMISSIONDataGridViewTextBoxColumn.Name = "sUMTSCOMMISSIONDataGridViewTextBoxColumn";
            this.sUMTSCOMMISSIONDataGridViewTextBoxColumn.ReadOnly = true;
            this.sUMTSCOMMISSIONDataGridViewTextBoxColumn.Visible = false;
            this.sUMTSCOMMISSIONDataGridViewTextBoxColumn.Width = 70;
            // 
            // sUMCLEARINGCOMMISSIONDataGridViewTextBoxColumn
            // 
            this.sUMCLEARINGCOMMISSIONDataGridViewTextBoxColumn.DataPropertyName = "SUM_CLEARINGCOMMISSION";
            dataGridViewCellStyle36.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle36.Format = "F2";
            this.sUMCLEARINGCOMMISSIONDataGridViewTextBoxColumn.DefaultCellStyle = dataGridViewCellStyle36;
            this.sUMCLEARINGCOMMISSIONDataGridViewTextBoxColumn.HeaderText = "Клиринговая комиссия";
            this.sUMCLEARINGCOMMISSIONDataGridViewTextBoxColumn.Name = "sUMCLEARINGCOMMISSIONDataGridViewTextBoxColumn";
            this.sUMCLEARINGCOMMISSIONDataGridViewTextBoxColumn.ReadOnly = true;
            this.sUMCLEARINGCOMMISSIONDataGridViewTextBoxColumn.Visible = false;
            this.sUMCLEARINGCOMMISSIONDataGridViewTextBoxColumn.Width = 70;
            // 
            // sUMEXCHANGECOMMISSIONDataGridViewTextBoxColumn
            // 
            this.sUMEXCHANGECOMMISSIONDataGridViewTextBoxColumn.DataPropertyName = "SUM_EXCHANGECOMMISSION";
            dataGridViewCellStyle37.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle37.Format = "F2";
            this.sUMEXCHANGECOMMISSIONDataGridViewTextBoxColumn.DefaultCellStyle = dataGridViewCellStyle37;
            this.sUMEXCHANGECOMMISSIONDataGridViewTextBoxColumn.HeaderText = "ФБ комиссия";
            this.sUMEXCHANGECOMMISSIONDataGridViewTextBoxColumn.Name = "sUMEXCHANGECOMMISSIONDataGridViewTextBoxColumn";
            this.sUMEXCHANGECOMMISSIONDataGridViewTextBoxColumn.ReadOnly = true;
            this.sUMEXCHANGECOMMISSIONDataGridViewTextBoxColumn.Visible = false;
            this.sUMEXCHANGECOMMISSIONDataGridViewTextBoxColumn.Width = 70;
            // 
            // sUMTRADINGSYSTEMCOMMISSIONDataGridViewTextBoxColumn
            // 
            this.sUMTRADINGSYSTEMCOMMISSIONDataGridViewTextBoxColumn.DataPropertyName = "SUM_TRADINGSYSTEMCOMMISSION";
            dataGridViewCellStyle38.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle38.Format = "F2";
            this.sUMTRADINGSYSTEMCOMMISSIONDataGridViewTextBoxColumn.DefaultCellStyle = dataGridViewCellStyle38;
            this.sUMTRADINGSYSTEMCOMMISSIONDataGridViewTextBoxColumn.HeaderText = "ТЦ комиссия";
            this.sUMTRADINGSYSTEMCOMMISSIONDataGridViewTextBoxColumn.Name = "sUMTRADINGSYSTEMCOMMISSIONDataGridViewTextBoxColumn";
            this.sUMTRADINGSYSTEMCOMMISSIONDataGridViewTextBoxColumn.ReadOnly = true;
            this.sUMTRADINGSYSTEMCOMMISSIONDataGridViewTextBoxColumn.Visible = false;
            this.sUMTRADINGSYSTEMCOMMISSIONDataGridViewTextBoxColumn.Width = 70;
            // 
            // BROKER_COMMISSION
            // 
            this.BROKER_COMMISSION.DataPropertyName = "BROKER_COMMISSION";
            dataGridViewCellStyle39.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle39.Format = "F2";
            this.BROKER_COMMISSION.DefaultCellStyle = dataGridViewCellStyle39;
            this.BROKER_COMMISSION.HeaderText = "Комиссия брокера";
            this.BROKER_COMMISSION.Name = "BROKER_COMMISSION";
            this.BROKER_COMMISSION.ReadOnly = true;
            this.BROKER_COMMISSION.Visible = false;
            this.BROKER_COMMISSION.Width = 70;
            // 
            // PROFIT
            // 
            this.PROFIT.DataPropertyName = "PROFIT";
            dataGridViewCellStyle40.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle40.Format = "F2";
            this.PROFIT.DefaultCellStyle = dataGridViewCellStyle40;
            this.PROFIT.HeaderText = "Прибыль";
            this.PROFIT.Name = "PROFIT";
            this.PROFIT.ReadOnly = true;
            this.PROFIT.Width = 70;
            // 
            // yIELDDataGridViewTextBoxColumn
            // 
            this.yIELDDataGridViewTextBoxColumn.DataPropertyName = "YIELD";
            dataGridViewCellStyle41.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle41.Format = "F2";
            this.yIELDDataGridViewTextBoxColumn.DefaultCellStyle = dataGridViewCellStyle41;
            this.yIELDDataGridViewTextBoxColumn.HeaderText = "Доход";
            this.yIELDDataGridViewTextBoxColumn.Name = "yIELDDataGridViewTextBoxColumn";
            this.yIELDDataGridViewTextBoxColumn.ReadOnly = true;
            this.yIELDDataGridViewTextBoxColumn.Visible = false;
            this.yIELDDataGridViewTextBoxColumn.Width = 70;
            // 
            // YIELD_IN_POINTS_FORMAT
            // 
            this.YIELD_IN_POINTS_FORMAT.DataPropertyName = "YIELD_IN_POINTS_FORMAT";
            dataGridViewCellStyle42.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            this.YIELD_IN_POINTS_FORMAT.DefaultCellStyle = dataGridViewCellStyle42;
            this.YIELD_IN_POINTS_FORMAT.HeaderText = "Доход в пунктах";
            this.YIELD_IN_POINTS_FORMAT.Name = "YIELD_IN_POINTS_FORMAT";
            this.YIELD_IN_POINTS_FORMAT.ReadOnly = true;
            this.YIELD_IN_POINTS_FORMAT.Visible = false;
            this.YIELD_IN_POINTS_FORMAT.Width = 70;
            // 
            // TradeOperationBS
            // 
            this.TradeOperationBS.DataSource = typeof(TradingLogForm.TradeOperation);
            // 
            // flowLayoutPanel4
            // 
            this.flowLayoutPanel4.AutoSize = true;
            this.flowLayoutPanel4.BackColor = System.Drawing.SystemColors.Control;
            this.flowLayoutPanel4.Controls.Add(this.toolStrip1);
            this.flowLayoutPanel4.Dock = System.Windows.Forms.DockStyle.Top;
            this.flowLayoutPanel4.Location = new System.Drawing.Point(0, 0);
            this.flowLayoutPanel4.Name = "flowLayoutPanel4";
            this.flowLayoutPanel4.Size = new System.Drawing.Size(748, 25);
            this.flowLayoutPanel4.TabIndex = 3;
            // 
            // toolStrip1
            // 
            this.toolStrip1.Items.AddRange(new ToolStripItem[] {
                this.toolStripLabel5,
                this.TOPageSizeComboBox,
                this.toolStripSeparator15,
                this.TOStartPageToolStripButton,
                this.TOPreviosPageToolStripButton,
                this.TOPageNavigatorToolStripLabel,
                this.TONextPageToolStripButton,
                this.TOEndPageToolStripButton});
            this.toolStrip1.Location = new System.Drawing.Point(0, 0);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(236, 25);
            this.toolStrip1.TabIndex = 3;
            this.toolStrip1.Text = "toolStrip1";
            // 
            // toolStripLabel5
            // 
            this.toolStripLabel5.Name = "toolStripLabel5";
            this.toolStripLabel5.Size = new System.Drawing.Size(50, 22);
            this.toolStripLabel5.Text = "Cтроки:";
            // 
            // TOPageSizeComboBox
            // 
            this.TOPageSizeComboBox.AutoSize = false;
            this.TOPageSizeComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.TOPageSizeComboBox.FlatStyle = System.Windows.Forms.FlatStyle.Standard;
            this.TOPageSizeComboBox.Items.AddRange(new object[] { "10", "15", "20", "25", "30", "40", "50", "60", "70", "80", "90", "100", "500", "1000" });
            this.TOPageSizeComboBox.Name = "TOPageSizeComboBox";
            this.TOPageSizeComboBox.Size = new System.Drawing.Size(50, 23);
            this.TOPageSizeComboBox.SelectedIndexChanged += new System.EventHandler(this.TOPageSizeComboBox_SelectedIndexChanged);
            // 
            // toolStripSeparator15
            // 
            this.toolStripSeparator15.Name = "toolStripSeparator15";
            this.toolStripSeparator15.Size = new System.Drawing.Size(6, 25);
            // 
            // TOStartPageToolStripButton
            // 
            this.TOStartPageToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.TOStartPageToolStripButton.Image = global::IxriLia.Properties.Resources.br_start_16;
            this.TOStartPageToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.TOStartPageToolStripButton.Name = "TOStartPageToolStripButton";
            this.TOStartPageToolStripButton.Size = new System.Drawing.Size(23, 22);
            this.TOStartPageToolStripButton.Text = "Первая страница";
            this.TOStartPageToolStripButton.Click += new System.EventHandler(this.TOStartPageToolStripButton_Click);
            // 
            // TOPreviosPageToolStripButton
            // 
            this.TOPreviosPageToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.TOPreviosPageToolStripButton.Image = global::IxriLia.Properties.Resources.br_left_16;
            this.TOPreviosPageToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.TOPreviosPageToolStripButton.Name = "TOPreviosPageToolStripButton";
            this.TOPreviosPageToolStripButton.Size = new System.Drawing.Size(23, 22);
            this.TOPreviosPageToolStripButton.Text = "Предыдущая страница";
            this.TOPreviosPageToolStripButton.Click += new System.EventHandler(this.TOPreviosPageToolStripButton_Click);
            // 
            // TOPageNavigatorToolStripLabel
            // 
            this.TOPageNavigatorToolStripLabel.Name = "TOPageNavigatorToolStripLabel";
            this.TOPageNavigatorToolStripLabel.Size = new System.Drawing.Size(24, 22);
            this.TOPageNavigatorToolStripLabel.Text = "0/1";
            // 
            // TONextPageToolStripButton
            // 
            this.TONextPageToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.TONextPageToolStripButton.Image = global::IxriLia.Properties.Resources.br_right_16;
            this.TONextPageToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.TONextPageToolStripButton.Name = "TONextPageToolStripButton";
            this.TONextPageToolStripButton.Size = new System.Drawing.Size(23, 22);
            this.TONextPageToolStripButton.Text = "Следующая страница";
            this.TONextPageToolStripButton.Click += new System.EventHandler(this.TONextPageToolStripButton_Click);
            // 
            // TOEndPageToolStripButton
            // 
            this.TOEndPageToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.TOEndPageToolStripButton.Image = global::IxriLia.Properties.Resources.br_end_16;
            this.TOEndPageToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.TOEndPageToolStripButton.Name = "TOEndPageToolStripButton";
            this.TOEndPageToolStripButton.Size = new System.Drawing.Size(23, 22);
            this.TOEndPageToolStripButton.Text = "Последняя страница";
            this.TOEndPageToolStripButton.Click += new System.EventHandler(this.TOEndPageToolStripButton_Click);
            // 
            // TOTradesDGV
            // 
            this.TOTradesDGV.AllowUserToAddRows = false;
            this.TOTradesDGV.AllowUserToDeleteRows = false;
            this.TOTradesDGV.AllowUserToOrderColumns = true;
            this.TOTradesDGV.AllowUserToResizeRows = false;
            dataGridViewCellStyle6.BackColor = System.Drawing.Color.WhiteSmoke;
            this.TOTradesDGV.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle6;
            this.TOTradesDGV.AutoGenerateColumns = false;
            this.TOTradesDGV.BackgroundColor = System.Drawing.SystemColors.Window;
            this.TOTradesDGV.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.TOTradesDGV.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.None;
            dataGridViewCellStyle7.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle7.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle7.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            dataGridViewCellStyle7.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle7.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle7.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle7.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.TOTradesDGV.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle7;
            this.TOTradesDGV.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.TOTradesDGV.Columns.AddRange(new DataGridViewColumn[] { this.dataGridViewTextBoxColumn7, this.dataGridViewTextBoxColumn3, this.dataGridViewTextBoxColumn4, this.dataGridViewTextBoxColumn5, this.dataGridViewTextBoxColumn6, this.dataGridViewTextBoxColumn51, this.dataGridViewTextBoxColumn8, this.dataGridViewTextBoxColumn9, this.dataGridViewTextBoxColumn10, this.dataGridViewTextBoxColumn11, this.dataGridViewTextBoxColumn12, this.dataGridViewTextBoxColumn13, this.dataGridViewTextBoxColumn14, this.dataGridViewTextBoxColumn15, this.dataGridViewTextBoxColumn16, this.dataGridViewTextBoxColumn52 });
            this.TOTradesDGV.DataSource = this.TOTradesBS;
            this.TOTradesDGV.Dock = System.Windows.Forms.DockStyle.Fill;
            this.TOTradesDGV.GridColor = System.Drawing.Color.LightGray;
            this.TOTradesDGV.Location = new System.Drawing.Point(0, 0);
            this.TOTradesDGV.Margin = new System.Windows.Forms.Padding(0);
            this.TOTradesDGV.MultiSelect = false;
            this.TOTradesDGV.Name = "TOTradesDGV";
            this.TOTradesDGV.ReadOnly = true;
            this.TOTradesDGV.RowHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
            this.TOTradesDGV.RowHeadersVisible = false;
            this.TOTradesDGV.RowTemplate.DefaultCellStyle.SelectionBackColor = System.Drawing.Color.LemonChiffon;
            this.TOTradesDGV.RowTemplate.DefaultCellStyle.SelectionForeColor = System.Drawing.Color.Black;
            this.TOTradesDGV.RowTemplate.Height = 18;
            this.TOTradesDGV.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.TOTradesDGV.ShowEditingIcon = false;
            this.TOTradesDGV.Size = new System.Drawing.Size(748, 178);
            this.TOTradesDGV.TabIndex = 2;
            this.TOTradesDGV.CellFormatting += new System.Windows.Forms.DataGridViewCellFormattingEventHandler(this.TOTradesDGV_CellFormatting);
            this.TOTradesDGV.MouseDown += new System.Windows.Forms.MouseEventHandler(this.TOTradesDGV_MouseDown);
            // 
            // dataGridViewTextBoxColumn7
            // 
            this.dataGridViewTextBoxColumn7.DataPropertyName = "Account";
            this.dataGridViewTextBoxColumn7.HeaderText = "Счет";
            this.dataGridViewTextBoxColumn7.Name = "dataGridViewTextBoxColumn7";
            this.dataGridViewTextBoxColumn7.ReadOnly = true;
            this.dataGridViewTextBoxColumn7.Visible = false;
            // 
            // dataGridViewTextBoxColumn3
            // 
            this.dataGridViewTextBoxColumn3.DataPropertyName = "ClientCode";
            this.dataGridViewTextBoxColumn3.HeaderText = "Клиент";
            this.dataGridViewTextBoxColumn3.Name = "dataGridViewTextBoxColumn3";
            this.dataGridViewTextBoxColumn3.ReadOnly = true;
            this.dataGridViewTextBoxColumn3.Visible = false;
            // 
            // dataGridViewTextBoxColumn4
            // 
            this.dataGridViewTextBoxColumn4.DataPropertyName = "ClassCode";
            this.dataGridViewTextBoxColumn4.HeaderText = "Код класса";
            this.dataGridViewTextBoxColumn4.Name = "dataGridViewTextBoxColumn4";
            this.dataGridViewTextBoxColumn4.ReadOnly = true;
            this.dataGridViewTextBoxColumn4.Visible = false;
            // 
            // dataGridViewTextBoxColumn5
            // 
            this.dataGridViewTextBoxColumn5.DataPropertyName = "SecCode";
            this.dataGridViewTextBoxColumn5.HeaderText = "Код бумаги";
            this.dataGridViewTextBoxColumn5.Name = "dataGridViewTextBoxColumn5";
            this.dataGridViewTextBoxColumn5.ReadOnly = true;
            // 
            // dataGridViewTextBoxColumn6
            // 
            this.dataGridViewTextBoxColumn6.DataPropertyName = "DateTime";
            dataGridViewCellStyle8.Format = "G";
            dataGridViewCellStyle8.NullValue = null;
            this.dataGridViewTextBoxColumn6.DefaultCellStyle = dataGridViewCellStyle8;
            this.dataGridViewTextBoxColumn6.HeaderText = "Дата и время";
            this.dataGridViewTextBoxColumn6.Name = "dataGridViewTextBoxColumn6";
            this.dataGridViewTextBoxColumn6.ReadOnly = true;
            this.dataGridViewTextBoxColumn6.Width = 110;
            // 
            // dataGridViewTextBoxColumn51
            // 
            this.dataGridViewTextBoxColumn51.DataPropertyName = "Operation";
            dataGridViewCellStyle9.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.dataGridViewTextBoxColumn51.DefaultCellStyle = dataGridViewCellStyle9;
            this.dataGridViewTextBoxColumn51.HeaderText = "Операция";
            this.dataGridViewTextBoxColumn51.Name = "dataGridViewTextBoxColumn51";
            this.dataGridViewTextBoxColumn51.ReadOnly = true;
            this.dataGridViewTextBoxColumn51.Width = 65;
            // 
            // dataGridViewTextBoxColumn8
            // 
            this.dataGridViewTextBoxColumn8.DataPropertyName = "TradeNum";
            dataGridViewCellStyle10.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            this.dataGridViewTextBoxColumn8.DefaultCellStyle = dataGridViewCellStyle10;
            this.dataGridViewTextBoxColumn8.HeaderText = "Номер";
            this.dataGridViewTextBoxColumn8.Name = "dataGridViewTextBoxColumn8";
            this.dataGridViewTextBoxColumn8.ReadOnly = true;
            // 
            // dataGridViewTextBoxColumn9
            // 
            this.dataGridViewTextBoxColumn9.DataPropertyName = "OrderNum";
            dataGridViewCellStyle11.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            this.dataGridViewTextBoxColumn9.DefaultCellStyle = dataGridViewCellStyle11;
            this.dataGridViewTextBoxColumn9.HeaderText = "Заявка";
            this.dataGridViewTextBoxColumn9.Name = "dataGridViewTextBoxColumn9";
            this.dataGridViewTextBoxColumn9.ReadOnly = true;
            this.dataGridViewTextBoxColumn9.Visible = false;
            // 
            // dataGridViewTextBoxColumn10
            // 
            this.dataGridViewTextBoxColumn10.DataPropertyName = "Price";
            dataGridViewCellStyle12.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            this.dataGridViewTextBoxColumn10.DefaultCellStyle = dataGridViewCellStyle12;
            this.dataGridViewTextBoxColumn10.HeaderText = "Цена";
            this.dataGridViewTextBoxColumn10.Name = "dataGridViewTextBoxColumn10";
            this.dataGridViewTextBoxColumn10.ReadOnly = true;
            this.dataGridViewTextBoxColumn10.Width = 70;
            // 
            // dataGridViewTextBoxColumn11
            // 
            this.dataGridViewTextBoxColumn11.DataPropertyName = "Quantity";
            dataGridViewCellStyle13.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            this.dataGridViewTextBoxColumn11.DefaultCellStyle = dataGridViewCellStyle13;
            this.dataGridViewTextBoxColumn11.HeaderText = "Кол-во";
            this.dataGridViewTextBoxColumn11.Name = "dataGridViewTextBoxColumn11";
            this.dataGridViewTextBoxColumn11.ReadOnly = true;
            this.dataGridViewTextBoxColumn11.Width = 50;
            // 
            // dataGridViewTextBoxColumn12
            // 
            this.dataGridViewTextBoxColumn12.DataPropertyName = "Value";
            dataGridViewCellStyle22.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            this.dataGridViewTextBoxColumn12.DefaultCellStyle = dataGridViewCellStyle22;
            this.dataGridViewTextBoxColumn12.HeaderText = "Объем";
            this.dataGridViewTextBoxColumn12.Name = "dataGridViewTextBoxColumn12";
            this.dataGridViewTextBoxColumn12.ReadOnly = true;
            this.dataGridViewTextBoxColumn12.Width = 70;
            // 
            // dataGridViewTextBoxColumn13
            // 
            this.dataGridViewTextBoxColumn13.DataPropertyName = "TSCommission";
            dataGridViewCellStyle14.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle14.Format = "F2";
            this.dataGridViewTextBoxColumn13.DefaultCellStyle = dataGridViewCellStyle14;
            this.dataGridViewTextBoxColumn13.HeaderText = "Комиссия ТС";
            this.dataGridViewTextBoxColumn13.Name = "dataGridViewTextBoxColumn13";
            this.dataGridViewTextBoxColumn13.ReadOnly = true;
            this.dataGridViewTextBoxColumn13.Visible = false;
            this.dataGridViewTextBoxColumn13.Width = 70;
            // 
            // dataGridViewTextBoxColumn14
            // 
            this.dataGridViewTextBoxColumn14.DataPropertyName = "ClearingCommission";
            dataGridViewCellStyle27.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle27.Format = "F2";
            this.dataGridViewTextBoxColumn14.DefaultCellStyle = dataGridViewCellStyle27;
            this.dataGridViewTextBoxColumn14.HeaderText = "Клиринговая комиссия";
            this.dataGridViewTextBoxColumn14.Name = "dataGridViewTextBoxColumn14";
            this.dataGridViewTextBoxColumn14.ReadOnly = true;
            this.dataGridViewTextBoxColumn14.Visible = false;
            this.dataGridViewTextBoxColumn14.Width = 70;
            // 
            // dataGridViewTextBoxColumn15
            // 
            this.dataGridViewTextBoxColumn15.DataPropertyName = "ExchangeCommission";
            dataGridViewCellStyle43.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle43.Format = "F2";
            this.dataGridViewTextBoxColumn15.DefaultCellStyle = dataGridViewCellStyle43;
            this.dataGridViewTextBoxColumn15.HeaderText = "ФБ комиссия";
            this.dataGridViewTextBoxColumn15.Name = "dataGridViewTextBoxColumn15";
            this.dataGridViewTextBoxColumn15.ReadOnly = true;
            this.dataGridViewTextBoxColumn15.Visible = false;
            this.dataGridViewTextBoxColumn15.Width = 70;
            // 
            // dataGridViewTextBoxColumn16
            // 
            this.dataGridViewTextBoxColumn16.DataPropertyName = "TechCenterCommission";
            dataGridViewCellStyle44.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle44.Format = "F2";
            this.dataGridViewTextBoxColumn16.DefaultCellStyle = dataGridViewCellStyle44;
            this.dataGridViewTextBoxColumn16.HeaderText = "ТЦ комиссия";
            this.dataGridViewTextBoxColumn16.Name = "dataGridViewTextBoxColumn16";
            this.dataGridViewTextBoxColumn16.ReadOnly = true;
            this.dataGridViewTextBoxColumn16.Visible = false;
            this.dataGridViewTextBoxColumn16.Width = 70;
            // 
            // dataGridViewTextBoxColumn52
            // 
            this.dataGridViewTextBoxColumn52.DataPropertyName = "BrokerCommission";
            dataGridViewCellStyle45.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle45.Format = "F2";
            this.dataGridViewTextBoxColumn52.DefaultCellStyle = dataGridViewCellStyle45;
            this.dataGridViewTextBoxColumn52.FillWeight = 80F;
            this.dataGridViewTextBoxColumn52.HeaderText = "Комиссия брокера";
            this.dataGridViewTextBoxColumn52.Name = "dataGridViewTextBoxColumn52";
            this.dataGridViewTextBoxColumn52.ReadOnly = true;
            this.dataGridViewTextBoxColumn52.Visible = false;
            this.dataGridViewTextBoxColumn52.Width = 70;
            // 
            // TOTradesBS
            // 
            this.TOTradesBS.DataSource = typeof(TradingLogForm.dbTrade);
            // 
            // tabPage3
            // 
            this.tabPage3.Controls.Add(this.splitContainer2);
            this.tabPage3.Location = new System.Drawing.Point(4, 22);
            this.tabPage3.Name = "tabPage3";
            this.tabPage3.Size = new System.Drawing.Size(748, 532);
            this.tabPage3.TabIndex = 2;
            this.tabPage3.Text = "Сводная";
            this.tabPage3.UseVisualStyleBackColor = true;
            // 
            // splitContainer2
            // 
            this.splitContainer2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer2.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
            this.splitContainer2.Location = new System.Drawing.Point(0, 0);
            this.splitContainer2.Name = "splitContainer2";
            this.splitContainer2.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainer2.Panel1
            // 
            this.splitContainer2.Panel1.Controls.Add(this.SummaryInformationByAccount);
            // 
            // splitContainer2.Panel2
            // 
            this.splitContainer2.Panel2.Controls.Add(this.SummaryInformationBySecurity);
            this.splitContainer2.Size = new System.Drawing.Size(748, 532);
            this.splitContainer2.SplitterDistance = 110;
            this.splitContainer2.TabIndex = 3;
            // 
            // SummaryInformationByAccount
            // 
            this.SummaryInformationByAccount.AllowUserToAddRows = false;
            this.SummaryInformationByAccount.AllowUserToDeleteRows = false;
            this.SummaryInformationByAccount.AllowUserToOrderColumns = true;
            this.SummaryInformationByAccount.AllowUserToResizeRows = false;
            dataGridViewCellStyle46.BackColor = System.Drawing.Color.WhiteSmoke;
            this.SummaryInformationByAccount.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle46;
            this.SummaryInformationByAccount.AutoGenerateColumns = false;
            this.SummaryInformationByAccount.BackgroundColor = System.Drawing.SystemColors.Window;
            this.SummaryInformationByAccount.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.SummaryInformationByAccount.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.None;
            dataGridViewCellStyle47.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle47.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle47.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            dataGridViewCellStyle47.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle47.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle47.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle47.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.SummaryInformationByAccount.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle47;
            this.SummaryInformationByAccount.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.SummaryInformationByAccount.Columns.AddRange(new DataGridViewColumn[] { this.accountDataGridViewTextBoxColumn3, this.clientCodeDataGridViewTextBoxColumn3, this.yieldDataGridViewTextBoxColumn1, this.profitDataGridViewTextBoxColumn, this.sumCommissionDataGridViewTextBoxColumn1, this.tSCommissionDataGridViewTextBoxColumn1, this.clearingCommissionDataGridViewTextBoxColumn1, this.exchangeCommissionDataGridViewTextBoxColumn1, this.tradingSystemCommissionDataGridViewTextBoxColumn1, this.brokerCommissionDataGridViewTextBoxColumn, this.fullTradesDataGridViewTextBoxColumn, this.profitCountDataGridViewTextBoxColumn, this.lossCountDataGridViewTextBoxColumn, this.profitLossPercentDataGridViewTextBoxColumn, this.avProfitDataGridViewTextBoxColumn, this.avLossDataGridViewTextBoxColumn, this.avProfitAvLossDataGridViewTextBoxColumn, this.tradesDataGridViewTextBoxColumn, this.sumVolumeDataGridViewTextBoxColumn });
            this.SummaryInformationByAccount.DataSource = this.SummaryInfoByAccountBS;
            this.SummaryInformationByAccount.Dock = System.Windows.Forms.DockStyle.Fill;
            this.SummaryInformationByAccount.GridColor = System.Drawing.Color.LightGray;
            this.SummaryInformationByAccount.Location = new System.Drawing.Point(0, 0);
            this.SummaryInformationByAccount.Margin = new System.Windows.Forms.Padding(0);
            this.SummaryInformationByAccount.MultiSelect = false;
            this.SummaryInformationByAccount.Name = "SummaryInformationByAccount";
            this.SummaryInformationByAccount.ReadOnly = true;
            this.SummaryInformationByAccount.RowHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
            this.SummaryInformationByAccount.RowHeadersVisible = false;
            this.SummaryInformationByAccount.RowTemplate.DefaultCellStyle.SelectionBackColor = System.Drawing.Color.LemonChiffon;
            this.SummaryInformationByAccount.RowTemplate.DefaultCellStyle.SelectionForeColor = System.Drawing.Color.Black;
            this.SummaryInformationByAccount.RowTemplate.Height = 18;
            this.SummaryInformationByAccount.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.SummaryInformationByAccount.ShowEditingIcon = false;
            this.SummaryInformationByAccount.Size = new System.Drawing.Size(748, 110);
            this.SummaryInformationByAccount.TabIndex = 3;
            this.SummaryInformationByAccount.CellFormatting += new System.Windows.Forms.DataGridViewCellFormattingEventHandler(this.SummaryInformation_CellFormatting);
            this.SummaryInformationByAccount.MouseDown += new System.Windows.Forms.MouseEventHandler(this.SummaryInformationByAccount_MouseDown);
            // 
            // accountDataGridViewTextBoxColumn3
            // 
            this.accountDataGridViewTextBoxColumn3.DataPropertyName = "Account";
            this.accountDataGridViewTextBoxColumn3.HeaderText = "Счет";
            this.accountDataGridViewTextBoxColumn3.Name = "accountDataGridViewTextBoxColumn3";
            this.accountDataGridViewTextBoxColumn3.ReadOnly = true;
            // 
            // clientCodeDataGridViewTextBoxColumn3
            // 
            this.clientCodeDataGridViewTextBoxColumn3.DataPropertyName = "ClientCode";
            this.clientCodeDataGridViewTextBoxColumn3.HeaderText = "Клиент";
            this.clientCodeDataGridViewTextBoxColumn3.Name = "clientCodeDataGridViewTextBoxColumn3";
            this.clientCodeDataGridViewTextBoxColumn3.ReadOnly = true;
            // 
            // yieldDataGridViewTextBoxColumn1
            // 
            this.yieldDataGridViewTextBoxColumn1.DataPropertyName = "Yield";
            dataGridViewCellStyle48.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle48.Format = "F2";
            this.yieldDataGridViewTextBoxColumn1.DefaultCellStyle = dataGridViewCellStyle48;
            this.yieldDataGridViewTextBoxColumn1.HeaderText = "Доход";
            this.yieldDataGridViewTextBoxColumn1.Name = "yieldDataGridViewTextBoxColumn1";
            this.yieldDataGridViewTextBoxColumn1.ReadOnly = true;
            this.yieldDataGridViewTextBoxColumn1.Visible = false;
            // 
            // profitDataGridViewTextBoxColumn
            // 
            this.profitDataGridViewTextBoxColumn.DataPropertyName = "Profit";
            dataGridViewCellStyle49.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle49.Format = "F2";
            this.profitDataGridViewTextBoxColumn.DefaultCellStyle = dataGridViewCellStyle49;
            this.profitDataGridViewTextBoxColumn.HeaderText = "Прибыль";
            this.profitDataGridViewTextBoxColumn.Name = "profitDataGridViewTextBoxColumn";
            this.profitDataGridViewTextBoxColumn.ReadOnly = true;
            // 
            // sumCommissionDataGridViewTextBoxColumn1
            // 
            this.sumCommissionDataGridViewTextBoxColumn1.DataPropertyName = "SumCommission";
            dataGridViewCellStyle50.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle50.Format = "F2";
            this.sumCommissionDataGridViewTextBoxColumn1.DefaultCellStyle = dataGridViewCellStyle50;
            this.sumCommissionDataGridViewTextBoxColumn1.HeaderText = "Суммарная комиссия";
            this.sumCommissionDataGridViewTextBoxColumn1.Name = "sumCommissionDataGridViewTextBoxColumn1";
            this.sumCommissionDataGridViewTextBoxColumn1.ReadOnly = true;
            this.sumCommissionDataGridViewTextBoxColumn1.Width = 70;
            // 
            // tSCommissionDataGridViewTextBoxColumn1
            // 
            this.tSCommissionDataGridViewTextBoxColumn1.DataPropertyName = "TSCommission";
            dataGridViewCellStyle51.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle51.Format = "F2";
            this.tSCommissionDataGridViewTextBoxColumn1.DefaultCellStyle = dataGridViewCellStyle51;
            this.tSCommissionDataGridViewTextBoxColumn1.HeaderText = "Комиссия ТС";
            this.tSCommissionDataGridViewTextBoxColumn1.Name = "tSCommissionDataGridViewTextBoxColumn1";
            this.tSCommissionDataGridViewTextBoxColumn1.ReadOnly = true;
            this.tSCommissionDataGridViewTextBoxColumn1.Visible = false;
            this.tSCommissionDataGridViewTextBoxColumn1.Width = 70;
            // 
            // clearingCommissionDataGridViewTextBoxColumn1
            // 
            this.clearingCommissionDataGridViewTextBoxColumn1.DataPropertyName = "ClearingCommission";
            dataGridViewCellStyle52.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle52.Format = "F2";
            this.clearingCommissionDataGridViewTextBoxColumn1.DefaultCellStyle = dataGridViewCellStyle52;
            this.clearingCommissionDataGridViewTextBoxColumn1.HeaderText = "Клиринговая комиссия";
            this.clearingCommissionDataGridViewTextBoxColumn1.Name = "clearingCommissionDataGridViewTextBoxColumn1";
            this.clearingCommissionDataGridViewTextBoxColumn1.ReadOnly = true;
            this.clearingCommissionDataGridViewTextBoxColumn1.Visible = false;
            this.clearingCommissionDataGridViewTextBoxColumn1.Width = 70;
            // 
            // exchangeCommissionDataGridViewTextBoxColumn1
            // 
            this.exchangeCommissionDataGridViewTextBoxColumn1.DataPropertyName = "ExchangeCommission";
            dataGridViewCellStyle53.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle53.Format = "F2";
            this.exchangeCommissionDataGridViewTextBoxColumn1.DefaultCellStyle = dataGridViewCellStyle53;
            this.exchangeCommissionDataGridViewTextBoxColumn1.HeaderText = "ФБ комиссия";
            this.exchangeCommissionDataGridViewTextBoxColumn1.Name = "exchangeCommissionDataGridViewTextBoxColumn1";
            this.exchangeCommissionDataGridViewTextBoxColumn1.ReadOnly = true;
            this.exchangeCommissionDataGridViewTextBoxColumn1.Visible = false;
            this.exchangeCommissionDataGridViewTextBoxColumn1.Width = 70;
            // 
            // tradingSystemCommissionDataGridViewTextBoxColumn1
            // 
            this.tradingSystemCommissionDataGridViewTextBoxColumn1.DataPropertyName = "TradingSystemCommission";
            dataGridViewCellStyle54.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle54.Format = "F2";
            this.tradingSystemCommissionDataGridViewTextBoxColumn1.DefaultCellStyle = dataGridViewCellStyle54;
            this.tradingSystemCommissionDataGridViewTextBoxColumn1.HeaderText = "ТЦ комиссия";
            this.tradingSystemCommissionDataGridViewTextBoxColumn1.Name = "tradingSystemCommissionDataGridViewTextBoxColumn1";
            this.tradingSystemCommissionDataGridViewTextBoxColumn1.ReadOnly = true;
            this.tradingSystemCommissionDataGridViewTextBoxColumn1.Visible = false;
            this.tradingSystemCommissionDataGridViewTextBoxColumn1.Width = 70;
            // 
            // brokerCommissionDataGridViewTextBoxColumn
            // 
            this.brokerCommissionDataGridViewTextBoxColumn.DataPropertyName = "BrokerCommission";
            dataGridViewCellStyle55.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle55.Format = "F2";
            this.brokerCommissionDataGridViewTextBoxColumn.DefaultCellStyle = dataGridViewCellStyle55;
            this.brokerCommissionDataGridViewTextBoxColumn.HeaderText = "Комиссия брокера";
            this.brokerCommissionDataGridViewTextBoxColumn.Name = "brokerCommissionDataGridViewTextBoxColumn";
            this.brokerCommissionDataGridViewTextBoxColumn.ReadOnly = true;
            this.brokerCommissionDataGridViewTextBoxColumn.Visible = false;
            this.brokerCommissionDataGridViewTextBoxColumn.Width = 70;
            // 
            // fullTradesDataGridViewTextBoxColumn
            // 
            this.fullTradesDataGridViewTextBoxColumn.DataPropertyName = "FullTrades";
            dataGridViewCellStyle56.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            this.fullTradesDataGridViewTextBoxColumn.DefaultCellStyle = dataGridViewCellStyle56;
            this.fullTradesDataGridViewTextBoxColumn.HeaderText = "Трейды";
            this.fullTradesDataGridViewTextBoxColumn.Name = "fullTradesDataGridViewTextBoxColumn";
            this.fullTradesDataGridViewTextBoxColumn.ReadOnly = true;
            this.fullTradesDataGridViewTextBoxColumn.Width = 60;
            // 
            // profitCountDataGridViewTextBoxColumn
            // 
            this.profitCountDataGridViewTextBoxColumn.DataPropertyName = "ProfitCount";
            dataGridViewCellStyle57.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            this.profitCountDataGridViewTextBoxColumn.DefaultCellStyle = dataGridViewCellStyle57;
            this.profitCountDataGridViewTextBoxColumn.HeaderText = "Прибыльные";
            this.profitCountDataGridViewTextBoxColumn.Name = "profitCountDataGridViewTextBoxColumn";
            this.profitCountDataGridViewTextBoxColumn.ReadOnly = true;
            this.profitCountDataGridViewTextBoxColumn.Width = 60;
            // 
            // lossCountDataGridViewTextBoxColumn
            // 
            this.lossCountDataGridViewTextBoxColumn.DataPropertyName = "LossCount";
            dataGridViewCellStyle58.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            this.lossCountDataGridViewTextBoxColumn.DefaultCellStyle = dataGridViewCellStyle58;
            this.lossCountDataGridViewTextBoxColumn.HeaderText = "Убыточные";
            this.lossCountDataGridViewTextBoxColumn.Name = "lossCountDataGridViewTextBoxColumn";
            this.lossCountDataGridViewTextBoxColumn.ReadOnly = true;
            this.lossCountDataGridViewTextBoxColumn.Width = 60;
            // 
            // profitLossPercentDataGridViewTextBoxColumn
            // 
            this.profitLossPercentDataGridViewTextBoxColumn.DataPropertyName = "ProfitLossPercent";
            dataGridViewCellStyle59.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            this.profitLossPercentDataGridViewTextBoxColumn.DefaultCellStyle = dataGridViewCellStyle59;
            this.profitLossPercentDataGridViewTextBoxColumn.HeaderText = "Прибыльные / Убыточные %";
            this.profitLossPercentDataGridViewTextBoxColumn.Name = "profitLossPercentDataGridViewTextBoxColumn";
            this.profitLossPercentDataGridViewTextBoxColumn.ReadOnly = true;
            this.profitLossPercentDataGridViewTextBoxColumn.Width = 60;
            // 
            // avProfitDataGridViewTextBoxColumn
            // 
            this.avProfitDataGridViewTextBoxColumn.DataPropertyName = "AvProfit";
            dataGridViewCellStyle60.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle60.Format = "F2";
            this.avProfitDataGridViewTextBoxColumn.DefaultCellStyle = dataGridViewCellStyle60;
            this.avProfitDataGridViewTextBoxColumn.HeaderText = "Ср. прибыль";
            this.avProfitDataGridViewTextBoxColumn.Name = "avProfitDataGridViewTextBoxColumn";
            this.avProfitDataGridViewTextBoxColumn.ReadOnly = true;
            this.avProfitDataGridViewTextBoxColumn.Width = 70;
            // 
            // avLossDataGridViewTextBoxColumn
            // 
            this.avLossDataGridViewTextBoxColumn.DataPropertyName = "AvLoss";
            dataGridViewCellStyle61.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle61.Format = "F2";
            this.avLossDataGridViewTextBoxColumn.DefaultCellStyle = dataGridViewCellStyle61;
            this.avLossDataGridViewTextBoxColumn.HeaderText = "Ср. убыток";
            this.avLossDataGridViewTextBoxColumn.Name = "avLossDataGridViewTextBoxColumn";
            this.avLossDataGridViewTextBoxColumn.ReadOnly = true;
        }
    }
}
