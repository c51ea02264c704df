/*
 * Turns connector and algo-order events into log entries and stores executed trades in the SQLite
 * Trades table. The constructor subscribes every handler. Trades reach AddTradeToDB one at a time
 * through OnTrade and in bulk once loading completes through CompleteAdding; the insert skips rows
 * that already exist, so the two paths can overlap without duplicates. The order, stop-order and
 * algo-order handlers look up the owning transaction to pick the event type and a "*" marker. They
 * then format a message with prices at the security's scale and append the transaction's info or
 * kill reason when there is one.
 */
#region
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.Globalization;
using System.Linq;
using IxriLia.Components;
using IxriLia.Components.AlgoOrders;
using IxriLia.Components.Log;
using IxriLia.Connector;
using StrategyInterface;
using System.Threading.Tasks;


#endregion

namespace IxriLia.Components.TradeLog {
    /// <summary>
    /// Keeps no state of its own; all work happens in the connector and algo-order event handlers
    /// wired up by the constructor.
    /// </summary>
    public sealed class TradeLog {

        /// <summary>
        /// Every instance adds its own handlers to the shared connector, so a second instance would
        /// log and insert every event twice.
        /// </summary>
        public TradeLog() {
            ConnectorHelper.Connector.OnTransReply += Connector_OnTransReply;
            ConnectorHelper.Connector.OnTrade += Connector_OnTrade;
            ConnectorHelper.Connector.OnOrder += Connector_OnOrder;
            ConnectorHelper.Connector.CompleteAdding += Connector_CompleteAdding;
            ConnectorHelper.Connector.OnStopOrder += Connector_OnStopOrder;
            ConnectorHelper.Connector.StateChanged += Connector_StateChanged;
            ConnectorHelper.Connector.TerminalConnectionStateChanged += Connector_TerminalConnectionStateChanged;
            AlgoOrdersHelper.OnAlgoOrder += AlgoOrdersHelper_OnAlgoOrder;
        }

        private void Connector_StateChanged(object sender, global::Connector.ConnectorStateChangedEventArgs e) {
            switch (e.NewState) {
                case global::Connector.ConnectorState.Connected:
                    LogHelper.Add(EventType.Connector, "Соединение с терминалом QUIK установлено.", LogIcon.Info);
                    break;
                case global::Connector.ConnectorState.Disconnected:
                    // A Disconnected state logs an error only when the previous state was
                    // Connected, so reaching Disconnected from any other state writes nothing.
                    if (e.OldState == global::Connector.ConnectorState.Connected) LogHelper.Add(EventType.Connector, "Соединение с терминалом QUIK потеряно.", LogIcon.Error);
                    break;
            }
        }

        /// <summary>
        /// Reads IsTerminalConnected when the event fires and uses it for both the message word and
        /// the icon, Info when connected and Error when lost.
        /// </summary>
        private void Connector_TerminalConnectionStateChanged() {
            LogHelper.Add(EventType.Connector, $"Соединение с информационным сервером {(ConnectorHelper.Connector.IsTerminalConnected ? "установлено" : "потеряно")}.", ConnectorHelper.Connector.IsTerminalConnected ? LogIcon.Info : LogIcon.Error);
        }

        /// <summary>
        /// Any account whose name starts with this prefix is treated as an emulator account,
        /// including "EMUACC_&lt;id&gt;" as parsed in AddTradeToDB.
        /// </summary>
        private bool IsEmulator(string Account) => Account.StartsWith("EMUACC");

        /// <summary>
        /// Doubles single quotes so a value can sit inside a quoted SQL literal, and turns null
        /// into an empty string; for example a'b becomes a''b.
        /// </summary>
        private static string SqlEscape(string value) => (value ?? string.Empty).Replace("'", "''");

        // Вызывается при выгрузке сделок
        private void Connector_CompleteAdding() {
            // Добавляем в БД существующие сделки
            Task.Factory.StartNew(() => {
                // Runs on a background task, so the inserts can overlap with trades arriving
                // through Connector_OnTrade; the NOT EXISTS guard in AddTradeToDB stops
                // overlapping inserts from adding the same trade twice.
                foreach (var t in ConnectorHelper.Connector.getTrades(TradeMode.Real)) {
                    // Only real accounts are added in bulk here; emulator trades are stored only
                    // when they arrive through OnTrade.
                    if (IsEmulator(t.Account)) continue;
                    AddTradeToDB(t);
                }
            });
        }

        private void Connector_OnTrade(ITrade trd) {
            AddTradeToDB(trd);
            LogHelper.AddTrade(trd, IsEmulator(trd.Account));
        }

        /// <summary>
        /// Builds one INSERT for the trade and runs it, skipping it when a matching row already
        /// exists. Emulator trades are stored under the security's EMU_Account with emulator = 1,
        /// and are dropped when that security is unknown or has EMU_LogDeals off.
        /// </summary>
        private void AddTradeToDB(ITrade trd) {
            bool isEmulator = IsEmulator(trd.Account);
            string emularotAccount = string.Empty;
            if (isEmulator) {
                // Expects the account in the form "EMUACC_<security id>", so "EMUACC_15" gives 15.
                // A suffix that is not a number makes Convert.ToInt32 throw.
                int ecuritieID = Convert.ToInt32(trd.Account.Replace("EMUACC_", string.Empty));
                var sec = SettingsHelper.ActiveSecurities.SingleOrDefault(a => a.Id == ecuritieID);
                // SingleOrDefault also throws if two active securities share the id.
                if (sec != null && sec.EMU_LogDeals) emularotAccount = sec.EMU_Account;
                else return;
            }
            // Keys are Trades column names in insert order and values are the text to store. The
            // "s" format gives yyyy-MM-ddTHH:mm:ss, and the invariant culture keeps a decimal
            // point in prices, volumes and commissions whatever the system locale.
            var data = new Dictionary<string, string> {
                { "account", isEmulator ? emularotAccount : trd.Account },
                { "clientcode", trd.ClientCode},
                { "classcode", trd.ClassCode},
                { "seccode", trd.SecCode},
                { "date_time", trd.DateTime.ToString("s") },
                { "number", trd.TradeNum.ToString() },
                { "order_number", trd.OrderNum.ToString() },
                { "price", trd.Price.ToString(CultureInfo.InvariantCulture) },
                { "type", ((int) trd.Operation).ToString() },
                { "quantity", trd.Quantity.ToString() },
                { "volume", trd.Value.ToString(CultureInfo.InvariantCulture) },
                { "clearing_commission", trd.ClearingCommission.ToString(CultureInfo.InvariantCulture) },
                { "exchange_commission", trd.ExchangeCommission.ToString(CultureInfo.InvariantCulture) },
                { "trading_system_commission", trd.TechCenterCommission.ToString(CultureInfo.InvariantCulture) },
                { "broker_comission", trd.BrokerCommission.ToString(CultureInfo.InvariantCulture) },
                { "emulator", isEmulator ? "1" : "0" }
            };
            // Dictionary order is the insertion order here, so the column list and the value list
            // built next stay aligned.
            string sKeys = string.Join(",", data.Keys);
            // Every value, numeric ones included, is quoted as a string literal after escaping.
            string sValues = string.Join(",", data.Values.Select(a => string.Format("'{0}'", SqlEscape(a))));
            // The duplicate check matches the trade number, account, client code, security code
            // and emulator flag, but compares only the time of day from date_time through SQLite
            // time(). Two trades that differ only in date therefore count as the same row.
            string sql = string.Format(@"INSERT INTO Trades ({0}) SELECT {1} WHERE NOT EXISTS 
                                        (SELECT 1 FROM Trades WHERE number = {2} AND time(date_time) = time('{3}') AND account = '{4}' 
                                            AND clientcode = '{5}' AND seccode = '{6}' AND emulator = {7} LIMIT 1);",
                sKeys, sValues, trd.TradeNum, trd.DateTime.ToString("s"), SqlEscape(isEmulator ? emularotAccount : trd.Account), SqlEscape(trd.ClientCode), SqlEscape(trd.SecCode), isEmulator ? "1" : "0");
            SQLiteDB.db.ExecuteNonQuery(sql);
        }

        /// <summary>
        /// Only failed replies that carry a message are logged. They are tagged with account and
        /// instrument when all three codes are present, and logged as a plain message otherwise.
        /// </summary>
        private void Connector_OnTransReply(ITransactionReply trans_info) {
            if (trans_info.Status != TransactionStatus.Success && trans_info.ResultMsg != string.Empty) {
                if (trans_info.SecCode != null && trans_info.ClassCode != null && trans_info.Account != null) {
                    string clientCode = trans_info.ClientCode ?? string.Empty;
                    LogHelper.Add(EventType.QUIK, trans_info.Account, clientCode, trans_info.ClassCode, trans_info.SecCode, trans_info.ResultMsg, LogIcon.Info);
                }
                else LogHelper.Add(EventType.QUIK, trans_info.ResultMsg, LogIcon.Info);
            }
        }

        /// <summary>
        /// Logs an order as added, killed or executed. An Active order that is not new leaves msg
        /// empty and writes nothing.
        /// </summary>
        private void Connector_OnOrder(IOrder order, bool is_new) {
            EventType evType = EventType.QUIK;

            TransOwner owner = TransOwner.Default;
            // With a TransID the transaction is fetched directly. Otherwise the NEW_ORDER reply
            // with the same order number is searched for, and more than one match makes
            // SingleOrDefault throw.
            ITransactionReply order_trans = (order.TransID != 0) ? ConnectorHelper.Connector.getTransaction(order.Account, order.TransID) :
                                                                   ConnectorHelper.Connector.getTransactions(order.ClientCode, order.Account, order.ClassCode, order.SecCode).SingleOrDefault(a => a.Action == "NEW_ORDER" && a.OrderNum == order.OrderNum);
            if (order_trans != null) owner = order_trans.Owner;

            // The "*" marker in messages is set only for User and ManualClose owners; Default and
            // owners not listed keep the QUIK event type.
            bool isOrderByRobot = false;
            switch (owner) {
                case TransOwner.Strategy:
                    evType = EventType.Strategy;
                    break;
                case TransOwner.User:
                    evType = EventType.QUIK;
                    isOrderByRobot = true;
                    break;
                case TransOwner.ManualClose:
                    evType = EventType.QUIK;
                    isOrderByRobot = true;
                    break;
                case TransOwner.StopLoss:
                    evType = EventType.StopLoss;
                    break;
                case TransOwner.ScheduleOpen:
                    evType = EventType.QUIK;
                    break;
                case TransOwner.ScheduleClose:
                    evType = EventType.QUIK;
                    break;
                case TransOwner.RiskManagement:
                    evType = EventType.RiskManagement;
                    break;
            }

            // The emulator check runs after the owner switch, so it overrides any owner-based
            // event type.
            if (IsEmulator(order.Account)) evType = EventType.Emulator;

            var sec = ConnectorHelper.Connector.getSecurityInfo(order.ClassCode, order.SecCode);
            // Prices are printed with as many decimals as the security's Scale, defaulting to 2
            // when no security info is found; Scale 4 gives "F4", so 101.25 prints as 101.2500.
            int Scale = sec?.Scale ?? 2;
            string msg = string.Empty;
            switch (order.State) {
                case OrderState.Active:
                    // The trailing period is trimmed before the info is appended, so "...
                    // добавлена." becomes "... добавлена (info).".
                    if (is_new) {
                        msg = $"Заявка{(isOrderByRobot ? "*" : "")} №{order.OrderNum} {order.Operation} {order.Price.ToString("F" + Scale)} ({order.Quantity}) добавлена.";
                        if (order_trans != null && order_trans.Info != string.Empty) {
                            msg = msg.TrimEnd('.');
                            msg = $"{msg} ({order_trans.Info}).";
                        }
                    }
                    break;
                case OrderState.Killed:
                    // Takes the last successful KILL_ORDER for this order number, so the most
                    // recent cancel supplies the reason.
                    var kill_order_trans = ConnectorHelper.Connector.getTransactions(order.ClientCode, order.Account, order.ClassCode, order.SecCode).LastOrDefault(a => a.OrderNum == order.OrderNum && a.Action == "KILL_ORDER" && a.Status == TransactionStatus.Success);
                    msg = $"Заявка{(isOrderByRobot ? "*" : "")} №{order.OrderNum} {order.Operation} {order.Price.ToString("F" + Scale)} ({order.Quantity}) снята.";
                    // Killed orders are logged whether or not they are new; only the reason suffix
                    // depends on the setting.
                    if (Properties.Settings.Default.LogReasonKillOrder && kill_order_trans != null && kill_order_trans.Info != string.Empty) {
                        msg = msg.TrimEnd('.');
                        msg = $"{msg} ({kill_order_trans.Info}).";
                    }
                    break;
                case OrderState.Complete:
                    if (is_new) {
                        var msg_before = $"Заявка{(isOrderByRobot ? "*" : "")} №{order.OrderNum} {order.Operation} {order.Price.ToString("F" + Scale)} ({order.Quantity}) добавлена.";
                        if (order_trans != null && order_trans.Info != string.Empty) {
                            msg_before = msg_before.TrimEnd('.');
                            msg_before = $"{msg_before} ({order_trans.Info}).";
                        }

                        // A new order that arrives already filled is first logged as added, then
                        // as executed.
                        LogHelper.Add(evType, order.Account, order.ClientCode, order.ClassCode, order.SecCode, msg_before);
                    }

                    // The executed message is skipped when the transaction was found by order
                    // number with TransID 0. It is written when there is no transaction at all or
                    // the order carries a TransID.
                    if (order_trans == null || order.TransID != 0) {
                        // The executed price is the average from TradeHelper rather than the
                        // order's limit price, and it is printed without Scale formatting.
                        var avgOrderPrice = TradeHelper.GetAverageTransactionPrice(order.ClientCode, order.Account, order.OrderNum, true);
                        msg = $"Заявка{(isOrderByRobot ? "*" : "")} №{order.OrderNum} {order.Operation} {avgOrderPrice} ({order.Quantity}) исполнена.";
                        // The notification title is the security code plus " (Emulator)" for
                        // emulator accounts, and the body repeats the log message.
                        if (Properties.Settings.Default.NotifyExecutedOrder) MainForm.NotifyMessage($"{ order.SecCode}{(IsEmulator(order.Account) ? " (Emulator)" : string.Empty)}", msg);
                    }
                    break;
            }
            // An empty msg means the state needed no entry, so nothing is written.
            if (msg != string.Empty) LogHelper.Add(evType, order.Account, order.ClientCode, order.ClassCode, order.SecCode, msg);
        }

        private void Connector_OnStopOrder(IStopOrder order, bool is_new) {
            // Existing stop orders arrive as not new with Active state while they are being
            // loaded. They are skipped so old orders are not logged as added.
            if (!is_new && order.State == OrderState.Active) return; // Stop order was start to loading from QUIK

            string msg = string.Empty;
            EventType event_type = EventType.QUIK;

            // The transaction is looked up by TransId alone; when it is missing the event type
            // stays QUIK and no "*" marker is added.
            var order_trans = ConnectorHelper.Connector.getTransaction(order.Account, order.TransId);
            bool isOrderByRobot = (order_trans != null) && (order_trans.Owner == TransOwner.User || order_trans.Owner == TransOwner.ManualClose);

            if (order_trans != null) {
                switch (order_trans.Owner) {
                    case TransOwner.Strategy:
                        event_type = EventType.Strategy;
                        break;
                    case TransOwner.User:
                        event_type = EventType.QUIK;
                        break;
                    case TransOwner.ManualClose:
                        event_type = EventType.QUIK;
                        break;
                    case TransOwner.StopLoss:
                        event_type = EventType.StopLoss;
                        break;
                    case TransOwner.ScheduleOpen:
                        event_type = EventType.QUIK;
                        break;
                    case TransOwner.ScheduleClose:
                        event_type = EventType.QUIK;
                        break;
                    case TransOwner.RiskManagement:
                        event_type = EventType.RiskManagement;
                        break;
                }
            }

            // Complete is shown as "активирована" because a completed stop order has been
            // triggered; any other state leaves the word empty.
            string strState = String.Empty;
            switch (order.State) {
                case OrderState.Active:
                    strState = "добавлена";
                    break;
                case OrderState.Killed:
                    strState = "снята";
                    break;
                case OrderState.Complete:
                    strState = "активирована";
                    break;
            }

            var sec = ConnectorHelper.Connector.getSecurityInfo(order.ClassCode, order.SecCode);
            int Scale = sec?.Scale ?? 2;
            switch (order.StopOrderType) {
                case StopOrderType.StopLimit:
                    msg = $"Стоп-заявка{(isOrderByRobot ? "*" : "")} №:{order.OrderNum} {strState}. ({order.StopOrderType} {order.Operation} {order.Price.ToString("F" + Scale)} ({order.Quantity}) S:{order.StopPrice.ToString("F" + Scale)})";
                    break;
                case StopOrderType.TakeProfit:
                    // Take-profit messages show only the take price, without the order price or
                    // stop price.
                    msg = $"Стоп-заявка{(isOrderByRobot ? "*" : "")} №:{order.OrderNum} {strState}. ({order.StopOrderType} {order.Operation} ({order.Quantity}) T:{order.TakePrice.ToString("F" + Scale)})";
                    break;
                case StopOrderType.WithLinkedLimitOrder:
                    msg = $"Стоп-заявка{(isOrderByRobot ? "*" : "")} №:{order.OrderNum} {strState}. ({order.StopOrderType} {order.Operation} {order.Price.ToString("F" + Scale)} ({order.Quantity}) S:{order.StopPrice.ToString("F" + Scale)} T:{order.TakePrice.ToString("F" + Scale)})";
                    break;
                case StopOrderType.TakeProfitAndStopLimit:
                    msg = $"Стоп-заявка{(isOrderByRobot ? "*" : "")} №:{order.OrderNum} {strState}. ({order.StopOrderType} {order.Operation} {order.Price.ToString("F" + Scale)} ({order.Quantity}) S:{order.StopPrice.ToString("F" + Scale)} T:{order.TakePrice.ToString("F" + Scale)})";
                    break;
            }

            // The message ends with ")", so TrimEnd('.') removes nothing and the reason follows
            // it, e.g. "...S:10.00) (reason).".
            if (order.State == OrderState.Killed && Properties.Settings.Default.LogReasonKillOrder) {
                var kill_order_trans = ConnectorHelper.Connector.getTransactions(order.ClientCode, order.Account, order.ClassCode, order.SecCode)
                                                                .LastOrDefault(a =>
                                                                a.OrderNum == order.OrderNum &&
                                                                a.Status == TransactionStatus.Success &&
                                                                a.Action == "KILL_STOP_ORDER");
                if (kill_order_trans != null && kill_order_trans.Info != string.Empty) {
                    msg = msg.TrimEnd('.');
                    msg = $"{msg} ({kill_order_trans.Info}).";
                }
            }
            else if (order.State == OrderState.Active && order_trans != null && order_trans.Info != string.Empty) {
                // Added stop orders get the placing transaction's info appended in the same way as
                // killed ones get the kill reason.
                msg = msg.TrimEnd('.');
                msg = $"{ msg } ({ order_trans.Info }).";
            }

            if (msg != string.Empty) LogHelper.Add(event_type, order.Account, order.ClientCode, order.ClassCode, order.SecCode, msg);
        }

        /// <summary>
        /// Logs algo-order lifecycle changes under EventType.AlgoOrder, with an icon that matches
        /// the change type.
        /// </summary>
        private void AlgoOrdersHelper_OnAlgoOrder(object sender, AlgoOrderChangedEventArgs e) {
            // Transaction changes are internal steps of the algo order and are never logged; only
            // the four cases below produce text.
            if (e.ChangedType == AlgoOrderChangedType.Transaction) return;

            string msg = string.Empty;
            string strState = string.Empty;
            // As for plain orders, the "*" marker goes only to User and ManualClose owners.
            bool isOrderByRobot = e.Order.Owner == TransOwner.User || e.Order.Owner == TransOwner.ManualClose;
            LogIcon logIcon = LogIcon.None;
            switch (e.ChangedType) {
                case AlgoOrderChangedType.Created:
                    strState = "добавлена";
                    logIcon = LogIcon.AlgoOrder;
                    break;
                case AlgoOrderChangedType.Killed:
                    strState = "снята";
                    logIcon = LogIcon.AlgoOrderCanceled;
                    break;
                case AlgoOrderChangedType.Complete:
                    strState = "исполнена";
                    logIcon = LogIcon.AlgoOrderCompleted;
                    break;
                case AlgoOrderChangedType.Replaced:
                    strState = "изменена";
                    logIcon = LogIcon.AlgoOrderReplaced;
                    break;
            }

            // Only Iceberg and Ladder produce text; other types leave msg empty. Price is printed
            // with its default formatting, not the security scale.
            switch (e.Order.OrderType) {
                case AlgoOrderType.Iceberg:
                    msg = $"Айсберг-заявка{(isOrderByRobot ? "*" : "")} №{e.Order.OrderNum} {e.Order.SecCode} {e.Order.Operation} {e.Order.Price} ({e.Order.Quantity}) {strState}.";
                    break;
                case AlgoOrderType.Ladder:
                    msg = $"Лестница заявок{(isOrderByRobot ? "*" : "")} №{e.Order.OrderNum} {e.Order.SecCode} {e.Order.Operation} {e.Order.Price} ({e.Order.Quantity}) {strState}.";
                    break;
            }

            // The reason is added based on the order's State, not on ChangedType, so any change
            // reported while the order is Killed gets the reason appended.
            if (e.Order.State == OrderState.Killed && e.Order.KillReason != string.Empty) {
                msg = msg.TrimEnd('.');
                msg = $"{msg} ({e.Order.KillReason}).";
            }

            // The icon chosen above goes with the entry; LogIcon.None is still in place only when
            // ChangedType matched no case.
            if (msg != string.Empty) LogHelper.Add(EventType.AlgoOrder, e.Order.Account, e.Order.ClientCode, e.Order.ClassCode, e.Order.SecCode, msg, logIcon);
        }
    }
}
