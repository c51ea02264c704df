/*
 * Edits one trade record whose fields are bound to the form's controls through
 * dbTradeBindingSource, so the save handler reads values from Trade rather than from the controls.
 * The parameterless constructor opens the dialog in add mode with a blank trade, and the
 * two-argument constructor takes an existing trade and an edit flag. Binding to the trade starts
 * in the Load handler. On save, required fields are checked, the Trades table is searched for
 * another trade with the same number, account, client code, security code and emulator flag, and
 * then a row is inserted or updated by Id.
 */
using IxriLia.Components;
using IxriLia.Connector;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Windows.Forms;

using static IxriLia.Dialogs.TradingLogForm;

namespace IxriLia.Dialogs
{
    public partial class TradingLogAddTrade : Form
    {
        /// <summary>
        /// The object the bound controls write into; SaveButton_Click reads and validates this, not
        /// the controls.
        /// </summary>
        private dbTrade Trade;
        /// <summary>
        /// When true, saving issues an UPDATE by Trade.Id and the duplicate check skips that row;
        /// when false, it inserts a new row.
        /// </summary>
        private bool Edit;

        /// <summary>
        /// The blank trade's date is today's midnight, and the date check in SaveButton_Click
        /// rejects that exact value, so the user must pick a real date.
        /// </summary>
        public TradingLogAddTrade() : this(new dbTrade(0, 0, 0, String.Empty, String.Empty, String.Empty, String.Empty, 
            0, 1, DateTime.Now.Date, StrategyInterface.Operation.Buy, 0, 0, 0, 0, 0, 0, true, false), false)
        {
        }

        public TradingLogAddTrade(dbTrade Trade, bool Edit)
        {
            // Controls[1] of a NumericUpDown is its inner text box. Capping it at 10 characters
            // limits typing, and this must follow InitializeComponent, which creates the controls.
            InitializeComponent();
            ((TextBox)Quantity_NUD.Controls[1]).MaxLength = 10;
            ((TextBox)Value_NUD.Controls[1]).MaxLength = 10;
            ((TextBox)BrokerCommission_NUD.Controls[1]).MaxLength = 10;
            ((TextBox)ExchangeCommission_NUD.Controls[1]).MaxLength = 10;
            ((TextBox)ClearingCommission_NUD.Controls[1]).MaxLength = 10;
            ((TextBox)TechCenterCommission_NUD.Controls[1]).MaxLength = 10;
            this.Trade = Trade;
            this.Edit = Edit;

            // SelectedIndex is bound straight to the int properties, so the list index is the
            // stored value (Operation: 0 for the first item, 1 for the second). OnPropertyChanged
            // pushes each selection change into Trade immediately.
            EmulatorCB.DataBindings.Add("SelectedIndex", dbTradeBindingSource, nameof(dbTrade.Emulator_int), false, DataSourceUpdateMode.OnPropertyChanged);
            OperationCB.DataBindings.Add("SelectedIndex", dbTradeBindingSource, nameof(dbTrade.Operation_int), false, DataSourceUpdateMode.OnPropertyChanged);

            // In edit mode the emulator mode is locked.
            if (Edit)
            {
                this.Text = "Редактирование сделки";
                EmulatorCB.Enabled = false;
            }            
        }

        /// <summary>
        /// Doubles single quotes so text can sit inside an SQL string literal, e.g. O'Neil becomes
        /// O''Neil. Numeric fields are formatted directly without it.
        /// </summary>
        private static String Quote(String value)
        {
            return value.Replace("'", "''");
        }

        private void TradingLogAddTrade_Load(object sender, EventArgs e)
        {
            dbTradeBindingSource.DataSource = Trade;
        }

        private void SaveButton_Click(object sender, EventArgs e)
        {
            // Messages accumulate so every missing field is reported in one box.
            String Error = String.Empty;

            if (Trade.SecCode.Length == 0)
            {
                Error += "Не указан код бумаги; \n";
            }

            if (Trade.ClassCode.Length == 0)
            {
                Error += "Не указан код класса; \n";
            }

            if (Trade.Account.Length == 0)
            {
                Error += "Не заполнено поле \"Счет\"; \n";
            }

            if (Trade.ClientCode.Length == 0)
            {
                Error += "Не заполнено поле \"Код клиента\"; \n";
            }

            if (Trade.TradeNum == 0)
            {
                Error += "Не указан номер сделки; \n";
            }

            // Fails both for the untouched default date (today at 00:00:00) and for any time later
            // than the connector's server time.
            if (Trade.DateTime == DateTime.Now.Date || Trade.DateTime > ConnectorHelper.Connector.ServerDateTime)
            {
                Error += "Неверно указна дата сделки; \n";
            }

            if (Trade.Price == 0)
            {
                Error += "Не указана цена; \n";
            }

            if (Trade.Value == 0)
            {
                Error += "Не указан объем; \n";
            }

            // Any error keeps the dialog open with nothing written.
            if (Error != String.Empty)
            {
                MessageBox.Show(this, Error, "Ошибка при сохранении сделки", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }            

            if (!Edit)
            {
                // A non-null scalar means a matching row exists, so the insert is refused.
                if (SQLiteDB.db.ExecuteScalar($@"SELECT id FROM Trades WHERE 
                                number = {Trade.TradeNum} AND account = '{Quote(Trade.Account)}' AND clientcode = '{Quote(Trade.ClientCode)}' AND seccode = '{Quote(Trade.SecCode)}' AND emulator = {Trade.Emulator_int} LIMIT 1") != null)
                {
                    MessageBox.Show(this, "База данных уже содержит сделку с указанным номером.", "Ошибка при сохранении сделки", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }

                var d = new Dictionary<String, String>();

                d.Add("account", Trade.Account);
                d.Add("clientcode", Trade.ClientCode);
                d.Add("classcode", Trade.ClassCode);
                d.Add("seccode", Trade.SecCode);
                // Dates use the sortable "s" pattern, and decimals use the invariant culture so
                // the separator is a dot regardless of the user's locale.
                d.Add("date_time", Trade.DateTime.ToString("s"));
                d.Add("number", Trade.TradeNum.ToString());
                d.Add("order_number", Trade.OrderNum.ToString());
                d.Add("price", Trade.Price.ToString(CultureInfo.InvariantCulture));
                d.Add("type", Trade.Operation_int.ToString());
                d.Add("quantity", Trade.Quantity.ToString());
                d.Add("volume", Trade.Value.ToString(CultureInfo.InvariantCulture));
                d.Add("clearing_commission", Trade.ClearingCommission.ToString(CultureInfo.InvariantCulture));
                d.Add("exchange_commission", Trade.ExchangeCommission.ToString(CultureInfo.InvariantCulture));
                d.Add("trading_system_commission", Trade.TechCenterCommission.ToString(CultureInfo.InvariantCulture));
                d.Add("broker_comission", Trade.BrokerCommission.ToString(CultureInfo.InvariantCulture));
                d.Add("emulator", Trade.Emulator_int.ToString());

                SQLiteDB.db.Insert("Trades", d);
                // Closing with OK tells the caller the row was written.
                DialogResult = DialogResult.OK;
                Close();
            }
            else
            {
                String sql;
                
                // The condition id <> Trade.Id keeps the edited row from matching itself, so
                // saving without changing the number passes.
                if (SQLiteDB.db.ExecuteScalar($@"SELECT id FROM Trades WHERE number = {Trade.TradeNum} AND account = '{Quote(Trade.Account)}' AND clientcode = '{Quote(Trade.ClientCode)}' 
                                AND seccode = '{Quote(Trade.SecCode)}' AND emulator = {Trade.Emulator_int} AND id <> {Trade.Id} LIMIT 1") != null)
                {
                    MessageBox.Show(this, "База данных уже содержит сделку с указанным номером.", "Ошибка при сохранении сделки", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }

                var d = new List<String>();

                d.Add($"account = '{Quote(Trade.Account)}'");
                d.Add($"clientcode = '{Quote(Trade.ClientCode)}'");
                d.Add($"classcode = '{Quote(Trade.ClassCode)}'");
                d.Add($"seccode = '{Quote(Trade.SecCode)}'");
                d.Add($"date_time = '{Trade.DateTime.ToString("s")}'");
                d.Add($"number = {Trade.TradeNum.ToString()}");
                d.Add($"order_number = {Trade.OrderNum.ToString()}");
                d.Add($"price = {Trade.Price.ToString(CultureInfo.InvariantCulture)}");
                d.Add($"type = {Trade.Operation_int.ToString()}");
                d.Add($"quantity = {Trade.Quantity.ToString()}");
                d.Add($"volume = {Trade.Value.ToString(CultureInfo.InvariantCulture)}");
                d.Add($"clearing_commission = {Trade.ClearingCommission.ToString(CultureInfo.InvariantCulture)}");
                d.Add($"exchange_commission = {Trade.ExchangeCommission.ToString(CultureInfo.InvariantCulture)}");
                d.Add($"trading_system_commission = {Trade.TechCenterCommission.ToString(CultureInfo.InvariantCulture)}");
                d.Add($"broker_comission = {Trade.BrokerCommission.ToString(CultureInfo.InvariantCulture)}");
                d.Add($"emulator = {Trade.Emulator_int.ToString()}");

                // The result looks like "UPDATE Trades SET account = 'A1', clientcode = 'C1', ...
                // WHERE id=5;". Text values are quoted with Quote, and numbers are left bare.
                sql = $"UPDATE Trades SET {String.Join(", ", d)} WHERE id={Trade.Id};";

                SQLiteDB.db.ExecuteNonQuery(sql);
                DialogResult = DialogResult.OK;
                Close();
            }           
        }
    }
}
