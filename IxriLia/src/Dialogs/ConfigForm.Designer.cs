namespace IxriLia.Dialogs
{
    partial class ConfigForm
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
            this.OptionsTabControl = new System.Windows.Forms.TabControl();
            this.GeneralTabPage = new System.Windows.Forms.TabPage();
            this.ProxyTabPage = new System.Windows.Forms.TabPage();
            this.LogTabPage = new System.Windows.Forms.TabPage();
            this.HotKeysTabPage = new System.Windows.Forms.TabPage();
            this.MinimizeToTrayCheckBox = new System.Windows.Forms.CheckBox();
            this.TransactionTimeOutLabel = new System.Windows.Forms.Label();
            this.TransactionTimeOutNumeric = new System.Windows.Forms.NumericUpDown();
            this.OrderReceiveTimeOutLabel = new System.Windows.Forms.Label();
            this.OrderReceiveTimeOutNumeric = new System.Windows.Forms.NumericUpDown();
            this.LinkedOrderReceiveTimeOutLabel = new System.Windows.Forms.Label();
            this.LinkedOrderReceiveTimeOutNumeric = new System.Windows.Forms.NumericUpDown();
            this.TradesReceiveTimeOutLabel = new System.Windows.Forms.Label();
            this.TradesReceiveTimeOutNumeric = new System.Windows.Forms.NumericUpDown();
            this.ProxyUseCheckBox = new System.Windows.Forms.CheckBox();
            this.ProxyHttpLabel = new System.Windows.Forms.Label();
            this.ProxyHttpTextBox = new System.Windows.Forms.TextBox();
            this.ProxyHttpPortLabel = new System.Windows.Forms.Label();
            this.ProxyHttpPortNumeric = new System.Windows.Forms.NumericUpDown();
            this.ProxyUseLoginPasswordCheckBox = new System.Windows.Forms.CheckBox();
            this.ProxyLoginLabel = new System.Windows.Forms.Label();
            this.ProxyLoginTextBox = new System.Windows.Forms.TextBox();
            this.ProxyPasswordLabel = new System.Windows.Forms.Label();
            this.ProxyPasswordTextBox = new System.Windows.Forms.TextBox();
            this.WinLogMaxRowsLabel = new System.Windows.Forms.Label();
            this.WinLogMaxRowsNumeric = new System.Windows.Forms.NumericUpDown();
            this.NotifyExecutedOrderCheckBox = new System.Windows.Forms.CheckBox();
            this.LogSignalCheckBox = new System.Windows.Forms.CheckBox();
            this.LogReasonKillOrderCheckBox = new System.Windows.Forms.CheckBox();
            this.AllowHotkeysCheckBox = new System.Windows.Forms.CheckBox();
            this.HotKeysDGV = new System.Windows.Forms.DataGridView();
            this.NumColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.DescriptionColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ShortcutColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.OkButton = new System.Windows.Forms.Button();
            this.CancelFormButton = new System.Windows.Forms.Button();
            this.OptionsTabControl.SuspendLayout();
            this.GeneralTabPage.SuspendLayout();
            this.ProxyTabPage.SuspendLayout();
            this.LogTabPage.SuspendLayout();
            this.HotKeysTabPage.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.HotKeysDGV)).BeginInit();
            this.SuspendLayout();
            // 
            // OptionsTabControl
            // 
            this.OptionsTabControl.Controls.Add(this.GeneralTabPage);
            this.OptionsTabControl.Controls.Add(this.ProxyTabPage);
            this.OptionsTabControl.Controls.Add(this.LogTabPage);
            this.OptionsTabControl.Controls.Add(this.HotKeysTabPage);
            this.OptionsTabControl.Location = new System.Drawing.Point(8, 8);
            this.OptionsTabControl.Name = "OptionsTabControl";
            this.OptionsTabControl.SelectedIndex = 0;
            this.OptionsTabControl.Size = new System.Drawing.Size(468, 330);
            this.OptionsTabControl.TabIndex = 0;
            // 
            // GeneralTabPage
            // 
            this.GeneralTabPage.Controls.Add(this.MinimizeToTrayCheckBox);
            this.GeneralTabPage.Controls.Add(this.TransactionTimeOutLabel);
            this.GeneralTabPage.Controls.Add(this.TransactionTimeOutNumeric);
            this.GeneralTabPage.Controls.Add(this.OrderReceiveTimeOutLabel);
            this.GeneralTabPage.Controls.Add(this.OrderReceiveTimeOutNumeric);
            this.GeneralTabPage.Controls.Add(this.LinkedOrderReceiveTimeOutLabel);
            this.GeneralTabPage.Controls.Add(this.LinkedOrderReceiveTimeOutNumeric);
            this.GeneralTabPage.Controls.Add(this.TradesReceiveTimeOutLabel);
            this.GeneralTabPage.Controls.Add(this.TradesReceiveTimeOutNumeric);
            this.GeneralTabPage.Name = "GeneralTabPage";
            this.GeneralTabPage.Padding = new System.Windows.Forms.Padding(3);
            this.GeneralTabPage.Size = new System.Drawing.Size(460, 304);
            this.GeneralTabPage.Text = "Общие";
            this.GeneralTabPage.UseVisualStyleBackColor = true;
            // 
            // ProxyTabPage
            // 
            this.ProxyTabPage.Controls.Add(this.ProxyUseCheckBox);
            this.ProxyTabPage.Controls.Add(this.ProxyHttpLabel);
            this.ProxyTabPage.Controls.Add(this.ProxyHttpTextBox);
            this.ProxyTabPage.Controls.Add(this.ProxyHttpPortLabel);
            this.ProxyTabPage.Controls.Add(this.ProxyHttpPortNumeric);
            this.ProxyTabPage.Controls.Add(this.ProxyUseLoginPasswordCheckBox);
            this.ProxyTabPage.Controls.Add(this.ProxyLoginLabel);
            this.ProxyTabPage.Controls.Add(this.ProxyLoginTextBox);
            this.ProxyTabPage.Controls.Add(this.ProxyPasswordLabel);
            this.ProxyTabPage.Controls.Add(this.ProxyPasswordTextBox);
            this.ProxyTabPage.Name = "ProxyTabPage";
            this.ProxyTabPage.Padding = new System.Windows.Forms.Padding(3);
            this.ProxyTabPage.Size = new System.Drawing.Size(460, 304);
            this.ProxyTabPage.Text = "Подключение";
            this.ProxyTabPage.UseVisualStyleBackColor = true;
            // 
            // LogTabPage
            // 
            this.LogTabPage.Controls.Add(this.WinLogMaxRowsLabel);
            this.LogTabPage.Controls.Add(this.WinLogMaxRowsNumeric);
            this.LogTabPage.Controls.Add(this.NotifyExecutedOrderCheckBox);
            this.LogTabPage.Controls.Add(this.LogSignalCheckBox);
            this.LogTabPage.Controls.Add(this.LogReasonKillOrderCheckBox);
            this.LogTabPage.Name = "LogTabPage";
            this.LogTabPage.Padding = new System.Windows.Forms.Padding(3);
            this.LogTabPage.Size = new System.Drawing.Size(460, 304);
            this.LogTabPage.Text = "Журнал";
            this.LogTabPage.UseVisualStyleBackColor = true;
            // 
            // HotKeysTabPage
            // 
            this.HotKeysTabPage.Controls.Add(this.AllowHotkeysCheckBox);
            this.HotKeysTabPage.Controls.Add(this.HotKeysDGV);
            this.HotKeysTabPage.Name = "HotKeysTabPage";
            this.HotKeysTabPage.Padding = new System.Windows.Forms.Padding(3);
            this.HotKeysTabPage.Size = new System.Drawing.Size(460, 304);
            this.HotKeysTabPage.Text = "Горячие клавиши";
            this.HotKeysTabPage.UseVisualStyleBackColor = true;
            // 
            // MinimizeToTrayCheckBox
            // 
            this.MinimizeToTrayCheckBox.AutoSize = true;
            this.MinimizeToTrayCheckBox.Location = new System.Drawing.Point(10, 10);
            this.MinimizeToTrayCheckBox.Name = "MinimizeToTrayCheckBox";
            this.MinimizeToTrayCheckBox.TabIndex = 0;
            this.MinimizeToTrayCheckBox.Text = "Сворачивать в область уведомлений";
            this.MinimizeToTrayCheckBox.UseVisualStyleBackColor = true;
            // 
            // TransactionTimeOutLabel
            // 
            this.TransactionTimeOutLabel.AutoSize = true;
            this.TransactionTimeOutLabel.Location = new System.Drawing.Point(10, 41);
            this.TransactionTimeOutLabel.Name = "TransactionTimeOutLabel";
            this.TransactionTimeOutLabel.Text = "Ожидание ответа на транзакцию, сек";
            // 
            // TransactionTimeOutNumeric
            // 
            this.TransactionTimeOutNumeric.Location = new System.Drawing.Point(250, 38);
            this.TransactionTimeOutNumeric.Maximum = new decimal(new int[] { 600, 0, 0, 0 });
            this.TransactionTimeOutNumeric.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.TransactionTimeOutNumeric.Name = "TransactionTimeOutNumeric";
            this.TransactionTimeOutNumeric.Size = new System.Drawing.Size(100, 20);
            this.TransactionTimeOutNumeric.TabIndex = 1;
            // 
            // OrderReceiveTimeOutLabel
            // 
            this.OrderReceiveTimeOutLabel.AutoSize = true;
            this.OrderReceiveTimeOutLabel.Location = new System.Drawing.Point(10, 69);
            this.OrderReceiveTimeOutLabel.Name = "OrderReceiveTimeOutLabel";
            this.OrderReceiveTimeOutLabel.Text = "Ожидание заявки, сек";
            // 
            // OrderReceiveTimeOutNumeric
            // 
            this.OrderReceiveTimeOutNumeric.Location = new System.Drawing.Point(250, 66);
            this.OrderReceiveTimeOutNumeric.Maximum = new decimal(new int[] { 600, 0, 0, 0 });
            this.OrderReceiveTimeOutNumeric.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.OrderReceiveTimeOutNumeric.Name = "OrderReceiveTimeOutNumeric";
            this.OrderReceiveTimeOutNumeric.Size = new System.Drawing.Size(100, 20);
            this.OrderReceiveTimeOutNumeric.TabIndex = 2;
            // 
            // LinkedOrderReceiveTimeOutLabel
            // 
            this.LinkedOrderReceiveTimeOutLabel.AutoSize = true;
            this.LinkedOrderReceiveTimeOutLabel.Location = new System.Drawing.Point(10, 97);
            this.LinkedOrderReceiveTimeOutLabel.Name = "LinkedOrderReceiveTimeOutLabel";
            this.LinkedOrderReceiveTimeOutLabel.Text = "Ожидание связанной заявки, сек";
            // 
            // LinkedOrderReceiveTimeOutNumeric
            // 
            this.LinkedOrderReceiveTimeOutNumeric.Location = new System.Drawing.Point(250, 94);
            this.LinkedOrderReceiveTimeOutNumeric.Maximum = new decimal(new int[] { 600, 0, 0, 0 });
            this.LinkedOrderReceiveTimeOutNumeric.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.LinkedOrderReceiveTimeOutNumeric.Name = "LinkedOrderReceiveTimeOutNumeric";
            this.LinkedOrderReceiveTimeOutNumeric.Size = new System.Drawing.Size(100, 20);
            this.LinkedOrderReceiveTimeOutNumeric.TabIndex = 3;
            // 
            // TradesReceiveTimeOutLabel
            // 
            this.TradesReceiveTimeOutLabel.AutoSize = true;
            this.TradesReceiveTimeOutLabel.Location = new System.Drawing.Point(10, 125);
            this.TradesReceiveTimeOutLabel.Name = "TradesReceiveTimeOutLabel";
            this.TradesReceiveTimeOutLabel.Text = "Ожидание сделок, сек";
            // 
            // TradesReceiveTimeOutNumeric
            // 
            this.TradesReceiveTimeOutNumeric.Location = new System.Drawing.Point(250, 122);
            this.TradesReceiveTimeOutNumeric.Maximum = new decimal(new int[] { 600, 0, 0, 0 });
            this.TradesReceiveTimeOutNumeric.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.TradesReceiveTimeOutNumeric.Name = "TradesReceiveTimeOutNumeric";
            this.TradesReceiveTimeOutNumeric.Size = new System.Drawing.Size(100, 20);
            this.TradesReceiveTimeOutNumeric.TabIndex = 4;
            // 
            // ProxyUseCheckBox
            // 
            this.ProxyUseCheckBox.AutoSize = true;
            this.ProxyUseCheckBox.Location = new System.Drawing.Point(10, 10);
            this.ProxyUseCheckBox.Name = "ProxyUseCheckBox";
            this.ProxyUseCheckBox.TabIndex = 5;
            this.ProxyUseCheckBox.Text = "Использовать прокси-сервер (HTTP)";
            this.ProxyUseCheckBox.UseVisualStyleBackColor = true;
            // 
            // ProxyHttpLabel
            // 
            this.ProxyHttpLabel.AutoSize = true;
            this.ProxyHttpLabel.Location = new System.Drawing.Point(10, 41);
            this.ProxyHttpLabel.Name = "ProxyHttpLabel";
            this.ProxyHttpLabel.Text = "Адрес";
            // 
            // ProxyHttpTextBox
            // 
            this.ProxyHttpTextBox.Location = new System.Drawing.Point(150, 38);
            this.ProxyHttpTextBox.Name = "ProxyHttpTextBox";
            this.ProxyHttpTextBox.Size = new System.Drawing.Size(200, 20);
            this.ProxyHttpTextBox.TabIndex = 6;
            // 
            // ProxyHttpPortLabel
            // 
            this.ProxyHttpPortLabel.AutoSize = true;
            this.ProxyHttpPortLabel.Location = new System.Drawing.Point(10, 69);
            this.ProxyHttpPortLabel.Name = "ProxyHttpPortLabel";
            this.ProxyHttpPortLabel.Text = "Порт";
            // 
            // ProxyHttpPortNumeric
            // 
            this.ProxyHttpPortNumeric.Location = new System.Drawing.Point(250, 66);
            this.ProxyHttpPortNumeric.Maximum = new decimal(new int[] { 65535, 0, 0, 0 });
            this.ProxyHttpPortNumeric.Minimum = new decimal(new int[] { 0, 0, 0, 0 });
            this.ProxyHttpPortNumeric.Name = "ProxyHttpPortNumeric";
            this.ProxyHttpPortNumeric.Size = new System.Drawing.Size(100, 20);
            this.ProxyHttpPortNumeric.TabIndex = 7;
            // 
            // ProxyUseLoginPasswordCheckBox
            // 
            this.ProxyUseLoginPasswordCheckBox.AutoSize = true;
            this.ProxyUseLoginPasswordCheckBox.Location = new System.Drawing.Point(10, 94);
            this.ProxyUseLoginPasswordCheckBox.Name = "ProxyUseLoginPasswordCheckBox";
            this.ProxyUseLoginPasswordCheckBox.TabIndex = 8;
            this.ProxyUseLoginPasswordCheckBox.Text = "Авторизация на прокси-сервере";
            this.ProxyUseLoginPasswordCheckBox.UseVisualStyleBackColor = true;
            // 
            // ProxyLoginLabel
            // 
            this.ProxyLoginLabel.AutoSize = true;
            this.ProxyLoginLabel.Location = new System.Drawing.Point(10, 125);
            this.ProxyLoginLabel.Name = "ProxyLoginLabel";
            this.ProxyLoginLabel.Text = "Логин";
            // 
            // ProxyLoginTextBox
            // 
            this.ProxyLoginTextBox.Location = new System.Drawing.Point(150, 122);
            this.ProxyLoginTextBox.Name = "ProxyLoginTextBox";
            this.ProxyLoginTextBox.Size = new System.Drawing.Size(200, 20);
            this.ProxyLoginTextBox.TabIndex = 9;
            // 
            // ProxyPasswordLabel
            // 
            this.ProxyPasswordLabel.AutoSize = true;
            this.ProxyPasswordLabel.Location = new System.Drawing.Point(10, 153);
            this.ProxyPasswordLabel.Name = "ProxyPasswordLabel";
            this.ProxyPasswordLabel.Text = "Пароль";
            // 
            // ProxyPasswordTextBox
            // 
            this.ProxyPasswordTextBox.Location = new System.Drawing.Point(150, 150);
            this.ProxyPasswordTextBox.Name = "ProxyPasswordTextBox";
            this.ProxyPasswordTextBox.Size = new System.Drawing.Size(200, 20);
            this.ProxyPasswordTextBox.TabIndex = 10;
            this.ProxyPasswordTextBox.UseSystemPasswordChar = true;
            // 
            // WinLogMaxRowsLabel
            // 
            this.WinLogMaxRowsLabel.AutoSize = true;
            this.WinLogMaxRowsLabel.Location = new System.Drawing.Point(10, 13);
            this.WinLogMaxRowsLabel.Name = "WinLogMaxRowsLabel";
            this.WinLogMaxRowsLabel.Text = "Строк в окне журнала";
            // 
            // WinLogMaxRowsNumeric
            // 
            this.WinLogMaxRowsNumeric.Location = new System.Drawing.Point(250, 10);
            this.WinLogMaxRowsNumeric.Maximum = new decimal(new int[] { 100000, 0, 0, 0 });
            this.WinLogMaxRowsNumeric.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.WinLogMaxRowsNumeric.Name = "WinLogMaxRowsNumeric";
            this.WinLogMaxRowsNumeric.Size = new System.Drawing.Size(100, 20);
            this.WinLogMaxRowsNumeric.TabIndex = 11;
            // 
            // NotifyExecutedOrderCheckBox
            // 
            this.NotifyExecutedOrderCheckBox.AutoSize = true;
            this.NotifyExecutedOrderCheckBox.Location = new System.Drawing.Point(10, 38);
            this.NotifyExecutedOrderCheckBox.Name = "NotifyExecutedOrderCheckBox";
            this.NotifyExecutedOrderCheckBox.TabIndex = 12;
            this.NotifyExecutedOrderCheckBox.Text = "Уведомлять об исполнении заявок";
            this.NotifyExecutedOrderCheckBox.UseVisualStyleBackColor = true;
            // 
            // LogSignalCheckBox
            // 
            this.LogSignalCheckBox.AutoSize = true;
            this.LogSignalCheckBox.Location = new System.Drawing.Point(10, 66);
            this.LogSignalCheckBox.Name = "LogSignalCheckBox";
            this.LogSignalCheckBox.TabIndex = 13;
            this.LogSignalCheckBox.Text = "Записывать сигналы стратегий";
            this.LogSignalCheckBox.UseVisualStyleBackColor = true;
            // 
            // LogReasonKillOrderCheckBox
            // 
            this.LogReasonKillOrderCheckBox.AutoSize = true;
            this.LogReasonKillOrderCheckBox.Location = new System.Drawing.Point(10, 94);
            this.LogReasonKillOrderCheckBox.Name = "LogReasonKillOrderCheckBox";
            this.LogReasonKillOrderCheckBox.TabIndex = 14;
            this.LogReasonKillOrderCheckBox.Text = "Записывать причину снятия заявок";
            this.LogReasonKillOrderCheckBox.UseVisualStyleBackColor = true;
            // 
            // AllowHotkeysCheckBox
            // 
            this.AllowHotkeysCheckBox.AutoSize = true;
            this.AllowHotkeysCheckBox.Location = new System.Drawing.Point(10, 10);
            this.AllowHotkeysCheckBox.Name = "AllowHotkeysCheckBox";
            this.AllowHotkeysCheckBox.TabIndex = 15;
            this.AllowHotkeysCheckBox.Text = "Использовать горячие клавиши";
            this.AllowHotkeysCheckBox.UseVisualStyleBackColor = true;
            // 
            // HotKeysDGV
            // 
            this.HotKeysDGV.AllowUserToAddRows = false;
            this.HotKeysDGV.AllowUserToDeleteRows = false;
            this.HotKeysDGV.AllowUserToResizeRows = false;
            this.HotKeysDGV.AutoGenerateColumns = false;
            this.HotKeysDGV.BackgroundColor = System.Drawing.SystemColors.Window;
            this.HotKeysDGV.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.NumColumn,
            this.DescriptionColumn,
            this.ShortcutColumn});
            this.HotKeysDGV.Location = new System.Drawing.Point(10, 36);
            this.HotKeysDGV.MultiSelect = false;
            this.HotKeysDGV.Name = "HotKeysDGV";
            this.HotKeysDGV.ReadOnly = true;
            this.HotKeysDGV.RowHeadersVisible = false;
            this.HotKeysDGV.RowTemplate.Height = 18;
            this.HotKeysDGV.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.HotKeysDGV.Size = new System.Drawing.Size(440, 260);
            this.HotKeysDGV.TabIndex = 100;
            this.HotKeysDGV.KeyDown += new System.Windows.Forms.KeyEventHandler(this.HotKeysDGV_KeyDown);
            // 
            // NumColumn
            // 
            this.NumColumn.DataPropertyName = "Num";
            this.NumColumn.HeaderText = "№";
            this.NumColumn.Name = "NumColumn";
            this.NumColumn.Width = 30;
            // 
            // DescriptionColumn
            // 
            this.DescriptionColumn.DataPropertyName = "Description";
            this.DescriptionColumn.HeaderText = "Действие";
            this.DescriptionColumn.Name = "DescriptionColumn";
            this.DescriptionColumn.Width = 270;
            // 
            // ShortcutColumn
            // 
            this.ShortcutColumn.DataPropertyName = "Shortcut";
            this.ShortcutColumn.HeaderText = "Клавиши";
            this.ShortcutColumn.Name = "ShortcutColumn";
            this.ShortcutColumn.Width = 120;
            // 
            // OkButton
            // 
            this.OkButton.Location = new System.Drawing.Point(320, 346);
            this.OkButton.Name = "OkButton";
            this.OkButton.Size = new System.Drawing.Size(75, 23);
            this.OkButton.TabIndex = 1;
            this.OkButton.Text = "OK";
            this.OkButton.UseVisualStyleBackColor = true;
            this.OkButton.Click += new System.EventHandler(this.OkButton_Click);
            // 
            // CancelFormButton
            // 
            this.CancelFormButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.CancelFormButton.Location = new System.Drawing.Point(401, 346);
            this.CancelFormButton.Name = "CancelFormButton";
            this.CancelFormButton.Size = new System.Drawing.Size(75, 23);
            this.CancelFormButton.TabIndex = 2;
            this.CancelFormButton.Text = "Отмена";
            this.CancelFormButton.UseVisualStyleBackColor = true;
            // 
            // ConfigForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.CancelFormButton;
            this.ClientSize = new System.Drawing.Size(484, 377);
            this.Controls.Add(this.OptionsTabControl);
            this.Controls.Add(this.OkButton);
            this.Controls.Add(this.CancelFormButton);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ConfigForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Text = "Параметры";
            this.GeneralTabPage.ResumeLayout(false);
            this.GeneralTabPage.PerformLayout();
            this.ProxyTabPage.ResumeLayout(false);
            this.ProxyTabPage.PerformLayout();
            this.LogTabPage.ResumeLayout(false);
            this.LogTabPage.PerformLayout();
            this.HotKeysTabPage.ResumeLayout(false);
            this.HotKeysTabPage.PerformLayout();
            this.OptionsTabControl.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.HotKeysDGV)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        public System.Windows.Forms.TabControl OptionsTabControl;
        private System.Windows.Forms.TabPage GeneralTabPage;
        private System.Windows.Forms.TabPage ProxyTabPage;
        private System.Windows.Forms.TabPage LogTabPage;
        private System.Windows.Forms.TabPage HotKeysTabPage;
        private System.Windows.Forms.CheckBox MinimizeToTrayCheckBox;
        private System.Windows.Forms.Label TransactionTimeOutLabel;
        private System.Windows.Forms.NumericUpDown TransactionTimeOutNumeric;
        private System.Windows.Forms.Label OrderReceiveTimeOutLabel;
        private System.Windows.Forms.NumericUpDown OrderReceiveTimeOutNumeric;
        private System.Windows.Forms.Label LinkedOrderReceiveTimeOutLabel;
        private System.Windows.Forms.NumericUpDown LinkedOrderReceiveTimeOutNumeric;
        private System.Windows.Forms.Label TradesReceiveTimeOutLabel;
        private System.Windows.Forms.NumericUpDown TradesReceiveTimeOutNumeric;
        private System.Windows.Forms.CheckBox ProxyUseCheckBox;
        private System.Windows.Forms.Label ProxyHttpLabel;
        private System.Windows.Forms.TextBox ProxyHttpTextBox;
        private System.Windows.Forms.Label ProxyHttpPortLabel;
        private System.Windows.Forms.NumericUpDown ProxyHttpPortNumeric;
        private System.Windows.Forms.CheckBox ProxyUseLoginPasswordCheckBox;
        private System.Windows.Forms.Label ProxyLoginLabel;
        private System.Windows.Forms.TextBox ProxyLoginTextBox;
        private System.Windows.Forms.Label ProxyPasswordLabel;
        private System.Windows.Forms.TextBox ProxyPasswordTextBox;
        private System.Windows.Forms.Label WinLogMaxRowsLabel;
        private System.Windows.Forms.NumericUpDown WinLogMaxRowsNumeric;
        private System.Windows.Forms.CheckBox NotifyExecutedOrderCheckBox;
        private System.Windows.Forms.CheckBox LogSignalCheckBox;
        private System.Windows.Forms.CheckBox LogReasonKillOrderCheckBox;
        private System.Windows.Forms.CheckBox AllowHotkeysCheckBox;
        private System.Windows.Forms.DataGridView HotKeysDGV;
        private System.Windows.Forms.DataGridViewTextBoxColumn NumColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn DescriptionColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn ShortcutColumn;
        private System.Windows.Forms.Button OkButton;
        private System.Windows.Forms.Button CancelFormButton;
    }
}
