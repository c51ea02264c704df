/*
 * Rebuilds the trading-log tables in a task: it loads the trades and commission settings from
 * TFilter, splits each trade into closing and opening parts, and pairs those parts into completed
 * operations per account, client code, security and emulator flag. The completed operations are
 * then rolled up into per-security, per-account and per-close-date summaries. Next it queries the
 * Trades table for every non-zero net position and rebuilds each one backwards from the current
 * balance. Each call cancels the token of the run still in progress and starts over with a fresh
 * token; the continuation hands the finished DataResult, or null for a cancelled run, to
 * TablesUpdateCallBack, and logs a faulted run. Quantities are signed throughout: in LINQ a Buy
 * adds and any other operation subtracts, and in SQL type 0 adds and type 1 subtracts.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using IxriLia.Components;
using IxriLia.Connector;
using StrategyInterface;
using System.Text.RegularExpressions;
using System.Data.SQLite;

namespace IxriLia.Dialogs
{
    /// <summary>
    /// история торговой системы
    /// </summary>
    public partial class TradingLogForm : Form
    {
        #region Обновление таблиц в главном окне
        /// <summary>
		/// обновление информации в закладках
		/// </summary>
		private void TablesUpdateAsync()
        {
            // TablesUpdateTask holds the continuation returned by ContinueWith at the end, not the
            // computation itself. On the first call it is null and nothing is cancelled.
            if (TablesUpdateTask != null)
            {
                if (!TablesUpdateTask.IsCompleted)
                {
                    // A continuation task reports WaitingForActivation while its antecedent is
                    // still working, so that is the status usually seen here during a computation.
                    // Running and WaitingToRun cover the continuation itself being scheduled or
                    // executing.
                    if ((TablesUpdateTask.Status == TaskStatus.Running) || (TablesUpdateTask.Status == TaskStatus.WaitingToRun) || (TablesUpdateTask.Status == TaskStatus.WaitingForActivation))
                    {
                        if (TablesUpdateCancellation != null)
                        {
                            // Cancel only sets the old token. The old computation keeps going
                            // until its next IsCancellationRequested check, then returns null, and
                            // its continuation still calls TablesUpdateCallBack with that null.
                            TablesUpdateCancellation.Cancel();
                        }
                    }
                }
            }
            // A new source is made on every call, so the field always points at the source of the
            // most recent run, which is the one the next call cancels.
            TablesUpdateCancellation = new CancellationTokenSource();
            // The token is copied into a local so that the lambda keeps this run's token after the
            // next call replaces the field.
            CancellationToken cToken = TablesUpdateCancellation.Token;
            // The tabs stay disabled and the loading panel stays visible until
            // TablesUpdateCallBack runs, or until a run that failed restores them below. A
            // cancelled run reaches the callback with a null result and leaves them to the run
            // that replaced it.
            TradingLogTabControl.Enabled = false;
            
            ShowLoadingPanel();

            // Because cToken is passed to StartNew, a token cancelled before the body starts makes
            // the task end as Canceled without running. The continuation then passes null instead
            // of reading Result.
            TablesUpdateTask = Task<DataResult>.Factory.StartNew(() =>
            {
                // Filled stage by stage. The body returns either this whole object at the very end
                // or null, never a half-filled one.
                DataResult result = new DataResult();

                // The trades from TFilter feed every closed-operation stage. The open-position
                // stage at the end reads the Trades table directly and uses the commission list
                // only for its settings.
                List<dbTrade> tradesList = TFilter.GetTrades();
                List<dbСommissions> comissList = TFilter.GetCommission();
                result.Trades = tradesList;
                result.Commissions = comissList;
                // Cancellation is polled only between stages and once per group, so a cancelled
                // run still finishes the step it is in.
                if (cToken.IsCancellationRequested) //алгоритм был отменен
                    return null;

                //создаем общую таблицу по операциям
                var tr_group = from trade in tradesList
                               group trade by new { trade.Account, trade.ClientCode, trade.SecCode, trade.Emulator } into Group
                               orderby Group.Key.Account, Group.Key.ClientCode, Group.Key.SecCode
                               select new
                               {
                                   // Max_Decimals counts the digits after the separator in each
                                   // price's shortest text. ToString uses the current culture, so
                                   // both ',' and '.' are accepted. Example: 101.25 gives
                                   // "101.25", and the characters after the separator are "25", so
                                   // the count is 2. For 100 there is no separator, SkipWhile
                                   // consumes everything, and the count is 0.
                                   Account = Group.Key.Account,
                                   ClientCode = Group.Key.ClientCode,
                                   SecCode = Group.Key.SecCode,
                                   Emulator = Group.Key.Emulator,
                                   Max_Decimals = Group.Max(a => a.Price.ToString("0.#############################").SkipWhile(c => ((c != ',') && (c != '.'))).Skip(1).Count())
                               };

                // Gathers the fully closed operations of all groups. It is sorted by close time
                // only after every group has been processed.
                List<TradeOperation> TradeOperationList = new List<TradeOperation>(); //все закрытые операции

                foreach (var Group in tr_group)
                {
                    // Checked once per group, before that group's trades are selected and its SQL
                    // query runs.
                    if (cToken.IsCancellationRequested) //алгоритм был отменен
                        return null;
                    // The group's trades in time order, with ties broken by Id. The position walk
                    // below depends on this order, because each trade's role is decided from the
                    // balance left by the trades before it.
                    List <dbTrade> tr_array = tradesList.Where(csm => (csm.Account == Group.Account) && (csm.ClientCode == Group.ClientCode)
                                                                            && (csm.SecCode == Group.SecCode) && (csm.Emulator == Group.Emulator))
                                                                                .OrderBy(d => d.DateTime).ThenBy(n => n.Id).ToList();
                    // Every group was built from at least one of these trades with the same four
                    // keys, so this list is not empty and the block runs for each group.
                    if (tr_array.Count != 0)
                    {
                        // SingleOrDefault throws if two commission rows share account, client code
                        // and security code. With no row the trades' own commissions are used, as
                        // with a row whose TS_Use is off.
                        dbСommissions Commission = comissList.SingleOrDefault(csn => (csn.Account == Group.Account) && (csn.ClientCode == Group.ClientCode)
                                                                        && (csn.SecCode == Group.SecCode))
                                                   ?? new dbСommissions(0, Group.Account, Group.ClientCode, Group.SecCode, string.Empty, false, 0, 0, 0, 0, false);

                        //=============================================================================================================================================================
                        //определение количество лотов до первой сделки периода на остатке

                        DateTime minDateTime = tr_array.Min(a => a.DateTime);
                        // Nets every calculation-enabled trade of this account, client code,
                        // security and emulator flag dated before the group's first trade, so the
                        // walk starts from the position already held. Single quotes are doubled to
                        // keep the values inside the SQL literals. The "s" format yields
                        // yyyy-MM-ddTHH:mm:ss text, which SQLite datetime() parses. The query's
                        // only conditions are the ones written here, so TFilter's selection does
                        // not limit it.
                        string query = $@"
                SELECT sum(q) AS quantity FROM 
                    (SELECT account, clientcode, seccode, emulator, CASE WHEN type = 0 THEN quantity WHEN type = 1 THEN -quantity END AS q 
                        FROM Trades WHERE use_calculation = 1 AND account = '{Group.Account?.Replace("'", "''")}' AND clientcode = '{Group.ClientCode?.Replace("'", "''")}' AND seccode = '{Group.SecCode?.Replace("'", "''")}' 
                           AND emulator = {(Group.Emulator ? 1 : 0)} AND datetime(date_time) < datetime('{minDateTime.ToString("s")}')) 
                        GROUP BY account, clientcode, seccode, emulator";
                        DataTable dt = SQLiteDB.db.GetDataTable(query);
                        int RunningSum = 0;
                        // With no earlier trades the inner select is empty and no row comes back;
                        // a NULL sum is also skipped. In both cases RunningSum stays 0.
                        if ((dt.Rows.Count == 1) && dt.Columns.Contains("quantity") && (dt.Rows[0]["quantity"] != DBNull.Value))
                        {
                            RunningSum = Convert.ToInt32(dt.Rows[0]["quantity"]);
                        }
                        //=============================================================================================================================================================

                        long prevId = 0;
                        // Walks the trades forward, keeping RunningSum as the net position after
                        // each trade and prevId as the Id of the trade that opened the current
                        // position. Each trade is split into a closing part and an opening part,
                        // each tagged with an operation id. prevId starts at 0, so while a
                        // position carried over from before the first trade is still open, its
                        // parts are tagged 0 and the > 0 filters below drop them.
                        foreach (dbTrade tr in tr_array)
                        {
                            // previous_zero is the balance before this trade, and RunningSum
                            // becomes the balance after it.
                            int previous_zero = RunningSum;
                            RunningSum = RunningSum + (tr.Operation == Operation.Buy ? tr.Quantity : -tr.Quantity);
                            // dbTrade is a class, since its properties are set through the foreach
                            // variable, so these values are written onto the same objects held in
                            // result.Trades.
                            tr.Trade_Operation_Quantity = RunningSum; //изменение количества в деле
                            // Taken when the position reaches, crosses or starts from zero, that
                            // is, when the old and new balances are not both strictly positive or
                            // both strictly negative. Example: from a balance of 3, sell 5 gives
                            // previous_zero 3 and RunningSum -2. From 0, buy 4 gives previous_zero
                            // 0 and RunningSum 4.
                            if (((RunningSum <= 0) && (previous_zero >= 0)) || ((RunningSum >= 0) && (previous_zero <= 0))) //стремление к 0 позиции
                            {
                                // operation_quantity is the part that closes the old position and
                                // close_quantity the part that opens the new one. For sell 5 from
                                // 3: 5 - 2 = 3 closed and 2 opened short. For buy 4 from 0: 4 - 4
                                // = 0 closed and 4 opened.
                                int operation_quantity = tr.Quantity - Math.Abs(RunningSum);
                                int close_quantity = Math.Abs(RunningSum);

                                // The closing part is tagged with the previous opener. When
                                // nothing is closed the tag is 0, so the trade stays out of
                                // CloseGroup.
                                tr.Trade_Operation_Close_Id = operation_quantity > 0 ? prevId : 0; //закрывающие операции
                                tr.Trade_Operation_Close_Quantity = operation_quantity;

                                // A trade that leaves a non-zero balance opens a new operation
                                // named after its own Id. A trade that lands exactly on zero opens
                                // nothing.
                                tr.Trade_Operation_Open_Id = close_quantity > 0 ? tr.Id : 0; //открывающие операции
                                tr.Trade_Operation_Open_Quantity = close_quantity;

                                // prevId moves to this trade even when it opened nothing. The next
                                // trade then starts from zero, so it takes this branch again with
                                // nothing to close, and the stale id is never used.
                                prevId = tr.Id;
                            }
                            else
                            {
                                // The same side as the current position: a buy on a long or a sell
                                // on a short adds to it, and anything else reduces it. Both are
                                // tagged with prevId. Example: long 3, buy 2 gives an opening part
                                // of 2; long 5, sell 1 gives a closing part of 1.
                                bool openPosition = ((previous_zero > 0) && (tr.Operation == Operation.Buy)) 
                                               || ((previous_zero < 0) && (tr.Operation == Operation.Sell));

                                tr.Trade_Operation_Close_Id = openPosition ? 0 : prevId;
                                tr.Trade_Operation_Close_Quantity = openPosition ? 0 : tr.Quantity;

                                // Only one side is non-zero here, unlike the first branch, where a
                                // single trade can carry both parts.
                                tr.Trade_Operation_Open_Id = openPosition ? prevId : 0;
                                tr.Trade_Operation_Open_Quantity = openPosition ? tr.Quantity : 0;
                            }
                        }

                        //расчет по открывающим операциям
                        var OpenGroup = from trade in tr_array.Where(t => (t.Trade_Operation_Open_Id > 0))
                                        select new
                                        {
                                            // Each opening part carries the trade's value and
                                            // commissions pro-rated by opening quantity over trade
                                            // quantity. Example: a value of 1000 for 10 lots with
                                            // 4 opening gives 1000 / 10 * 4 = 400.
                                            Trade_Operation_Id = trade.Trade_Operation_Open_Id,
                                            Trade_Operation_Quantity = trade.Trade_Operation_Open_Quantity,
                                            ACCOUNT = trade.Account,
                                            CLIENTCODE = trade.ClientCode,
                                            CLASSCODE = trade.ClassCode,
                                            SECCODE = trade.SecCode,
                                            Price = trade.Price,
                                            DateTime = trade.DateTime,
                                            Operation = trade.Operation,
                                            VOLUME = trade.Value / trade.Quantity * trade.Trade_Operation_Open_Quantity,
                                            TSCOMMISSION = trade.TSCommission / trade.Quantity * trade.Trade_Operation_Open_Quantity,
                                            CLEARINGCOMMISSION = trade.ClearingCommission / trade.Quantity * trade.Trade_Operation_Open_Quantity,
                                            EXCHANGECOMMISSION = trade.ExchangeCommission / trade.Quantity * trade.Trade_Operation_Open_Quantity,
                                            TRADINGSYSTEMCOMMISSION = trade.TechCenterCommission / trade.Quantity * trade.Trade_Operation_Open_Quantity,
                                            BROKER_COMMISSION = trade.BrokerCommission / trade.Quantity * trade.Trade_Operation_Open_Quantity,
                                        } into tr_open
                                        group tr_open by tr_open.Trade_Operation_Id into grp
                                        select new
                                        {
                                            // Gives one row per operation id. Open_Price is the
                                            // quantity-weighted price: 2 at 100 and 3 at 105 give
                                            // (200 + 315) / 5 = 103. Open_DateTime is the first
                                            // fill, and Open_Yield counts fills. With
                                            // Commission.TS_Use set, TS and broker commissions are
                                            // recomputed, either as a percent of volume (10000 /
                                            // 100 * 0.05 = 5) or as a rate per lot (2 * 3 = 6),
                                            // and clearing, exchange and trading-system are zero.
                                            // Otherwise the pro-rated trade commissions are
                                            // summed.
                                            Trade_Operation_Id = grp.Key,
                                            ACCOUNT = grp.First().ACCOUNT,
                                            CLIENTCODE = grp.First().CLIENTCODE,
                                            CLASSCODE = grp.First().CLASSCODE,
                                            SECCODE = grp.First().SECCODE,
                                            Is_Long = (grp.First().Operation == Operation.Buy),
                                            Open_Quantity = grp.Sum(x => x.Trade_Operation_Quantity),
                                            Open_DateTime = grp.First().DateTime,
                                            Open_Price = grp.Sum(x => (x.Price * x.Trade_Operation_Quantity)) / grp.Sum(x => x.Trade_Operation_Quantity),
                                            Open_Volume = grp.Sum(x => x.VOLUME),
                                            Open_Yield = grp.Count(),
                                            Avarage_Day_Volume = (IxriLia.Connector.ConnectorHelper.GetExchange(grp.First().CLASSCODE) == ExchangeType.MICEX) ?
                                                                 (grp.Average(a => (a.VOLUME / a.Price / a.Trade_Operation_Quantity)))
                                                                 :
                                                                 decimal.Zero,
                                            Open_TSCOMMISSION = (Commission.TS_Use ?
                                                                (Commission.IsPercent ? (grp.Sum(x => x.VOLUME) / 100 * Commission.TS_Open) : (Commission.TS_Open * grp.Sum(x => x.Trade_Operation_Quantity)))
                                                                : grp.Sum(x => x.TSCOMMISSION)),
                                            Open_CLEARINGCOMMISSION = Commission.TS_Use ? decimal.Zero : grp.Sum(x => x.CLEARINGCOMMISSION),
                                            Open_EXCHANGECOMMISSION = Commission.TS_Use ? decimal.Zero : grp.Sum(x => x.EXCHANGECOMMISSION),
                                            Open_TRADINGSYSTEMCOMMISSION = Commission.TS_Use ? decimal.Zero : grp.Sum(x => x.TRADINGSYSTEMCOMMISSION),
                                            Open_BrockerCommission = Commission.TS_Use ? (Commission.IsPercent ? (grp.Sum(x => x.VOLUME) / 100 * Commission.Brocker_Open) : (Commission.Brocker_Open * grp.Sum(x => x.Trade_Operation_Quantity))) : (grp.Sum(x => x.BROKER_COMMISSION))
                                        };

                        //расчет по закрывающим операциям
                        var CloseGroup = from trade in tr_array.Where(t => (t.Trade_Operation_Close_Id > 0))
                                         select new
                                         {
                                             // Closing parts use the same pro-rating with the
                                             // closing quantity, and they are grouped by the id of
                                             // the operation they close.
                                             CLASSCODE = trade.ClassCode,
                                             Trade_Operation_Id = trade.Trade_Operation_Close_Id,
                                             Trade_Operation_Quantity = trade.Trade_Operation_Close_Quantity,
                                             Price = trade.Price,
                                             DateTime = trade.DateTime,
                                             VOLUME = trade.Value / trade.Quantity * trade.Trade_Operation_Close_Quantity,
                                             TSCOMMISSION = trade.TSCommission / trade.Quantity * trade.Trade_Operation_Close_Quantity,
                                             CLEARINGCOMMISSION = trade.ClearingCommission / trade.Quantity * trade.Trade_Operation_Close_Quantity,
                                             EXCHANGECOMMISSION = trade.ExchangeCommission / trade.Quantity * trade.Trade_Operation_Close_Quantity,
                                             TRADINGSYSTEMCOMMISSION = trade.TechCenterCommission / trade.Quantity * trade.Trade_Operation_Close_Quantity,
                                             BROKER_COMMISSION = trade.BrokerCommission / trade.Quantity * trade.Trade_Operation_Close_Quantity
                                         } into tr_close
                                         group tr_close by tr_close.Trade_Operation_Id into grp
                                         select new
                                         {
                                             // Close_DateTime is the last fill, which is the
                                             // latest because tr_array is in time order. For a
                                             // MICEX class code, Avarage_Day_Volume here and in
                                             // OpenGroup is the mean over fills of volume / price
                                             // / quantity, and otherwise it is zero. The join
                                             // below has no DefaultIfEmpty, so it acts as an inner
                                             // join, and it keeps rows only where Open_Quantity
                                             // equals Close_Quantity. Operations still open or
                                             // only partly closed produce no TradeOperation. The
                                             // ID is the opening trade's Id.
                                             Trade_Operation_Id = grp.Key,
                                             Close_Quantity = grp.Sum(x => x.Trade_Operation_Quantity),
                                             Close_DateTime = grp.Last().DateTime,
                                             Close_Price = grp.Sum(x => (x.Price * x.Trade_Operation_Quantity)) / grp.Sum(x => x.Trade_Operation_Quantity),
                                             Cloze_Volume = grp.Sum(x => x.VOLUME),
                                             Cloze_Yield = grp.Count(),
                                             Avarage_Day_Volume = (IxriLia.Connector.ConnectorHelper.GetExchange(grp.First().CLASSCODE) == ExchangeType.MICEX) ?
                                                                  (grp.Average(a => (a.VOLUME / a.Price / a.Trade_Operation_Quantity)))
                                                                  :
                                                                  decimal.Zero,
                                             Close_TSCOMMISSION = Commission.TS_Use ?
                                                        (Commission.IsPercent ? (grp.Sum(x => x.VOLUME) / 100 * Commission.TS_Close)
                                                        :(Commission.TS_Close * grp.Sum(x => x.Trade_Operation_Quantity)))
                                                        : grp.Sum(x => x.TSCOMMISSION),
                                             Close_CLEARINGCOMMISSION = Commission.TS_Use ? decimal.Zero : grp.Sum(x => x.CLEARINGCOMMISSION),
                                             Close_EXCHANGECOMMISSION = Commission.TS_Use ? decimal.Zero : grp.Sum(x => x.EXCHANGECOMMISSION),
                                             Close_TRADINGSYSTEMCOMMISSION = Commission.TS_Use ? decimal.Zero : grp.Sum(x => x.TRADINGSYSTEMCOMMISSION),
                                             Close_BrockerCommission = Commission.TS_Use ? (Commission.IsPercent ? (grp.Sum(x => x.VOLUME) / 100 * Commission.Brocker_Close) : (Commission.Brocker_Close * grp.Sum(x => x.Trade_Operation_Quantity))) : (grp.Sum(x => x.BROKER_COMMISSION))
                                         };

                        //сводная по всем операциям
                        var allTradeInfo = from opTrade in OpenGroup
                                           join clTrade in CloseGroup on opTrade.Trade_Operation_Id equals clTrade.Trade_Operation_Id into left_dt
                                           from clTrade in left_dt
                                           where opTrade.Open_Quantity == clTrade.Close_Quantity
                                           select new TradeOperation(opTrade.ACCOUNT, opTrade.CLIENTCODE, opTrade.CLASSCODE, opTrade.SECCODE, opTrade.Is_Long,
                                               opTrade.Open_Quantity, opTrade.Open_DateTime, opTrade.Open_Price, clTrade.Close_DateTime, clTrade.Close_Price,
                                               Group.Max_Decimals, opTrade.Open_Yield + clTrade.Cloze_Yield, opTrade.Open_Volume + clTrade.Cloze_Volume,
                                               opTrade.Avarage_Day_Volume, clTrade.Avarage_Day_Volume,
                                               opTrade.Open_TSCOMMISSION + clTrade.Close_TSCOMMISSION,
                                               opTrade.Open_CLEARINGCOMMISSION + clTrade.Close_CLEARINGCOMMISSION,
                                               opTrade.Open_EXCHANGECOMMISSION + clTrade.Close_EXCHANGECOMMISSION,
                                               opTrade.Open_TRADINGSYSTEMCOMMISSION + clTrade.Close_TRADINGSYSTEMCOMMISSION,
                                               opTrade.Open_BrockerCommission + clTrade.Close_BrockerCommission) { ID = opTrade.Trade_Operation_Id };

                        //формируем массив операций по закрытию
                        TradeOperationList.AddRange(allTradeInfo);
                    }

                }
                //сортировка массива закрытых операций по дате:
                result.TradeOperationList = TradeOperationList.OrderBy(a => a.CLOSE_DATETIME).ToList();

                //группировка по счетам и классам 
                var result_group = from tTrade in result.TradeOperationList
                                   group tTrade by new { tTrade.ACCOUNT, tTrade.CLIENTCODE, tTrade.SECCODE } into SecGroup
                                   orderby SecGroup.Key.ACCOUNT, SecGroup.Key.CLIENTCODE, SecGroup.Key.SECCODE
                                   select new SummaryInformation(SecGroup.Key.ACCOUNT, SecGroup.Key.CLIENTCODE, SecGroup.Key.SECCODE,
                                    SecGroup.Sum(x => x.YIELD), SecGroup.Sum(x => x.PROFIT), SecGroup.Sum(x => x.SUM_COMMISSION), SecGroup.Sum(x => x.SUM_TSCOMMISSION),
                                    SecGroup.Sum(x => x.SUM_CLEARINGCOMMISSION), SecGroup.Sum(x => x.SUM_EXCHANGECOMMISSION), SecGroup.Sum(x => x.SUM_TRADINGSYSTEMCOMMISSION), SecGroup.Sum(x => x.BROKER_COMMISSION),
                                    SecGroup.Count(), SecGroup.Sum(x => x.TRADES_COUNT), SecGroup.Sum(x => x.SUM_VOLUME),
                                    (SecGroup.Count(a => a.PROFIT > 0) > 0) ? SecGroup.Where(a => a.PROFIT > 0).Average(x => x.PROFIT) : decimal.Zero,
                                    (SecGroup.Count(a => a.PROFIT < 0) > 0) ? SecGroup.Where(a => a.PROFIT < 0).Average(x => x.PROFIT) : decimal.Zero,
                                    SecGroup.Count(a => a.PROFIT > 0), SecGroup.Count(a => a.PROFIT < 0));

                // ToList runs the deferred query here. The key is account, client code and
                // security only, without the emulator flag that separated the groups above.
                // AvProfit and AvLoss average only winning or losing operations and fall back to
                // 0, because Average throws on an empty sequence. An operation with PROFIT exactly
                // 0 counts as neither.
                result.SummaryBySec = result_group.ToList();

                // Checked after each summary stage, so a cancelled run skips the rest.
                if (cToken.IsCancellationRequested)
                    return null;

                // Account rows are built from the per-security rows, not from the operations. Sums
                // add up directly, but AvProfit and AvLoss are plain means of the per-security
                // averages, including the zeros of securities that had no winner or no loser.
                var result_acc_group = from tTrade in result.SummaryBySec
                                       group tTrade by new { tTrade.Account, tTrade.ClientCode } into AccGroup
                                       orderby AccGroup.Key.Account, AccGroup.Key.ClientCode
                                       select new SummaryInformation(AccGroup.Key.Account, AccGroup.Key.ClientCode, string.Empty, 
                                       AccGroup.Sum(x => x.Yield), AccGroup.Sum(x => x.Profit), AccGroup.Sum(x => x.SumCommission), 
                                       AccGroup.Sum(x => x.TSCommission), AccGroup.Sum(x => x.ClearingCommission), AccGroup.Sum(x => x.ExchangeCommission),
                                       AccGroup.Sum(x => x.TradingSystemCommission), AccGroup.Sum(x => x.BrokerCommission),
                                       AccGroup.Sum(x => x.FullTrades), AccGroup.Sum(x => x.Trades), AccGroup.Sum(x => x.SumVolume),
                                       AccGroup.Average(x => x.AvProfit), AccGroup.Average(x => x.AvLoss), AccGroup.Sum(x => x.ProfitCount), AccGroup.Sum(x => x.LossCount));

                result.SummaryByAccount = result_acc_group.ToList();

                if (cToken.IsCancellationRequested)
                    return null;

                // Calendar rows group closed operations by the date part of their close time and
                // add long and short counts plus the day's best and worst PROFIT. Account, client
                // code and security are left empty.
                var result_calendar = from tTrade in result.TradeOperationList
                                      group tTrade by tTrade.CLOSE_DATETIME.Date into DateGroup
                                      orderby DateGroup.Key
                                      select new HistoryInformation(string.Empty, string.Empty, string.Empty, DateGroup.Key.Date,
                                      DateGroup.Sum(x => x.YIELD), DateGroup.Sum(x => x.PROFIT), DateGroup.Sum(x => x.SUM_COMMISSION), DateGroup.Sum(x => x.SUM_TSCOMMISSION),
                                    DateGroup.Sum(x => x.SUM_CLEARINGCOMMISSION), DateGroup.Sum(x => x.SUM_EXCHANGECOMMISSION), DateGroup.Sum(x => x.SUM_TRADINGSYSTEMCOMMISSION),
                                    DateGroup.Sum(x => x.BROKER_COMMISSION), DateGroup.Count(),
                                      DateGroup.Sum(x => x.TRADES_COUNT), DateGroup.Sum(x => x.SUM_VOLUME),
                                      (DateGroup.Count(a => a.PROFIT > 0) > 0) ? DateGroup.Where(a => a.PROFIT > 0).Average(x => x.PROFIT) : decimal.Zero,
                                      (DateGroup.Count(a => a.PROFIT < 0) > 0) ? DateGroup.Where(a => a.PROFIT < 0).Average(x => x.PROFIT) : decimal.Zero,
                                      DateGroup.Count(a => a.PROFIT > 0), DateGroup.Count(a => a.PROFIT < 0),
                                      DateGroup.Count(a => a.IS_LONG), DateGroup.Count(a => !a.IS_LONG),
                                      DateGroup.Max(a => a.PROFIT), DateGroup.Min(a => a.PROFIT));

                result.HistoryInfo = result_calendar.ToList();

                if (cToken.IsCancellationRequested)
                    return null;

                OpenPositions opP = null; //открытая позиция

                //запрос для поиска действующих позиций 
                string openQuery = $"SELECT * FROM \r\n" +
                                "                                (SELECT account, clientcode, classcode, seccode, \r\n" +
                                "                                        sum(CASE WHEN type = 0 THEN quantity WHEN type = 1 THEN -quantity END) AS quantity \r\n" +
                                $"                                    FROM Trades WHERE use_calculation = 1 AND emulator = {(TFilter.IsReal ? "0" : "1")} \r\n" +
                                "                                    GROUP BY account, clientcode, classcode, seccode\r\n" +
                                "                                ) \r\n" +
                                "                                WHERE quantity !=0";
                // The open-position query nets calculation-enabled trades per account, client
                // code, class code and security for the side chosen by TFilter.IsReal, and keeps
                // non-zero balances. Those are its only conditions, so each balance comes from the
                // whole table.
                DataTable opResult = SQLiteDB.db.GetDataTable(openQuery);
                // The quantity cell is unboxed as long and converted to int. The projection is
                // deferred and runs in the foreach below.
                var tradesOpenPosition = opResult.Rows.Cast<DataRow>().
                    Select(row => new
                    {
                        account = (string)row["account"],
                        clientcode = (string)row["clientcode"],
                        classcode = (string)row["classcode"],
                        seccode = (string)row["seccode"],
                        quantity = Convert.ToInt32((long)row["quantity"])
                    });

                List<OpenPositions> openPositions = new List<OpenPositions>();

                // For each non-zero balance, the trades of the current position are reloaded and
                // split as in the forward walk, but backwards from today's balance.
                foreach (var opPosQuery in tradesOpenPosition)
                {
                    if (cToken.IsCancellationRequested)
                        return null;

                    // Unlike the closed-operation lookup, this one also matches class code and
                    // builds no default row, so a position without a matching commission row is
                    // not added to openPositions. More than one match makes SingleOrDefault throw
                    // and the run fault.
                    dbСommissions Commission = comissList.SingleOrDefault(csr => (csr.Account == opPosQuery.account)
                                                                    && (csr.ClientCode == opPosQuery.clientcode) && (csr.ClassCode == opPosQuery.classcode) && (csr.SecCode == opPosQuery.seccode));
                    if (Commission != null)
                    {
                        // A null value stays null here and is interpolated as an empty literal.
                        string safeAccount = opPosQuery.account?.Replace("'", "''");
                        string safeClientCode = opPosQuery.clientcode?.Replace("'", "''");
                        string safeSecCode = opPosQuery.seccode?.Replace("'", "''");
                        // The self-join gives each trade its running sum in (seconds since epoch *
                        // 1000000 + id) order. A row is flagged zero when the balance after it and
                        // the balance before it have opposite signs or one of them is zero. The
                        // latest flagged row marks where the current position began. The outer
                        // query takes that trade and every later one, by time and then id, so a
                        // fill earlier in the same second stays out. Because AND
                        // binds tighter than OR, "OR Trades.id = zt.id" adds that row without the
                        // other filters.
                        string query = $@"
                        SELECT * FROM Trades, 
                            (SELECT * FROM 
                                (SELECT f1.id, f1.date_time,  f1.id AS FileId, SUM(f2.q) AS RunningSum, CASE WHEN SUM(f2.q)* (SUM(f2.q) - f1.q) <= 0 THEN 1 ELSE 0 END AS zero FROM 
                                    (SELECT id, date_time, CASE WHEN type = 0 THEN quantity WHEN type = 1 THEN -quantity END AS q, strftime('%s', date_time) * 1000000 + id AS uid
                                              FROM Trades t1 WHERE (use_calculation = 1 AND account = '{safeAccount}' AND clientcode = '{safeClientCode}' AND seccode = '{safeSecCode}' AND emulator = {(TFilter.IsReal ? "0" : "1")} )) f1 
                                                INNER JOIN
                                    (SELECT   id, date_time, CASE WHEN type = 0 THEN quantity WHEN type = 1 THEN -quantity END AS q, strftime('%s', date_time) * 1000000 + id AS uid
                                              FROM Trades t2 WHERE (use_calculation = 1 AND account = '{safeAccount}' AND clientcode = '{safeClientCode}' AND seccode = '{safeSecCode}' AND emulator = {(TFilter.IsReal ? "0" : "1")} )) f2 
                                                ON f1.uid >= f2.uid 
                                    GROUP BY FileId 
                                    ORDER BY f1.date_time DESC, f1.id DESC
                                ) 
                                WHERE zero = 1 LIMIT 1
                            ) AS zt WHERE use_calculation = 1 AND account = '{safeAccount}' AND clientcode = '{safeClientCode}' AND seccode = '{safeSecCode}' AND emulator = {(TFilter.IsReal ? "0" : "1")} AND (Trades.date_time > zt.date_time OR Trades.date_time = zt.date_time AND Trades.id >= zt.id) OR Trades.id = zt.id
                        ";
                        // Example: buy 5 (id 10), then sell 2 (id 11), leaves 3. For id 10 the sum
                        // after is 5 and before is 0, so 5 * 0 = 0 and zero = 1. For id 11 it is 3
                        // * 5 = 15, so zero = 0. The latest flagged row is id 10, and the result
                        // holds ids 10 and 11.
                        DataTable result2 = IxriLia.Components.SQLiteDB.db.GetDataTable(query);

                        // Cells are unboxed to the exact types in the casts. The list is ordered
                        // newest first because the walk below runs backwards from the current
                        // balance.
                        List<dbTrade> tr_array = (from row in result2.Rows.Cast<DataRow>()
                                                  select new dbTrade(
                                                       number: (long)row["number"],
                                                       order_number: (long)row["order_number"],
                                                       order_id: 0,

                                                       account: (string)row["account"],
                                                       clientcode: (string)row["clientcode"],
                                                       classcode: (string)row["classcode"],
                                                       seccode: (string)row["seccode"],
                                                       
                                                       price: (decimal)row["price"],
                                                       quantity: (int)row["quantity"],
                                                       dateTime: (DateTime)row["date_time"],
                                                       operation: (Operation)(int)row["type"],
                                                       volume: (decimal)row["volume"],
                                                       clearingcommission: (decimal)row["clearing_commission"],
                                                       exchangecommission: (decimal)row["exchange_commission"],
                                                       trcommission: (decimal)row["trading_system_commission"],
                                                       brockercommission: (decimal)row["broker_comission"],
                                                       id: (long)row["id"],
                                                       usingcalculation: ((int)row["use_calculation"] == 1) ? true : false,
                                                       emulator: ((int)row["emulator"] == 1) ? true : false)
                                                  ).OrderByDescending(d => d.DateTime).ThenByDescending(a => a.Id).ToList();


                        // quantity_balance starts as the present net position and, after each
                        // trade, becomes the balance before that trade.
                        int quantity_balance = opPosQuery.quantity;//Запомнить первоначальное количество в открытой позиции
                        // Last() is the oldest trade, the one whose zero flag started the
                        // position. The parts of this walk that the groupings keep are tagged with
                        // its Id.
                        long prevId = tr_array.Last().Id; //Идентификатор открывающей операции
                        foreach (dbTrade tr in tr_array)
                        {
                            // Undoes the trade, so left_quantity is the balance before it. In the
                            // example, sell 2 from 3 gives 3 - (-2) = 5.
                            int left_quantity = quantity_balance - ((tr.Operation == Operation.Buy) ? tr.Quantity : -tr.Quantity);
                            // As in the forward walk, Trade_Operation_Quantity holds the balance
                            // after the trade.
                            tr.Trade_Operation_Quantity = quantity_balance; //изменение количества в деле
                            // The same zero test as the forward walk, with quantity_balance as the
                            // balance after and left_quantity as the balance before. In the
                            // example, buy 5 (id 10) has quantity_balance 5 and left_quantity 0,
                            // so it closes 5 - 5 = 0 and opens 5 under id 10.
                            if (((quantity_balance <= 0) && (left_quantity >= 0)) || ((quantity_balance >= 0) && (left_quantity <= 0))) //стремление к 0 позиции
                            {
                                int operation_quantity = tr.Quantity - Math.Abs(quantity_balance);
                                int close_quantity = Math.Abs(quantity_balance);

                                // The closing part of the trade that started the position belongs
                                // to an earlier operation. It is tagged -1, so the > 0 filter
                                // below leaves it out.
                                tr.Trade_Operation_Close_Id = operation_quantity > 0 ? -1 : 0; //закрывающие операции
                                tr.Trade_Operation_Close_Quantity = operation_quantity;

                                // The opening part is tagged with the oldest trade's Id.
                                tr.Trade_Operation_Open_Id = close_quantity > 0 ? prevId : 0; //открывающие операции
                                tr.Trade_Operation_Open_Quantity = close_quantity;
                            }
                            else
                            {
                                // A buy made while the position before it was long, or a sell made
                                // while it was short, adds to the position; otherwise the trade
                                // reduces it. In the example, sell 2 with left_quantity 5 is
                                // neither, so its 2 lots become a closing part on id 10.
                                bool openPosition = ((left_quantity > 0) && (tr.Operation == Operation.Buy))
                                                    || ((left_quantity < 0) && (tr.Operation == Operation.Sell));

                                tr.Trade_Operation_Close_Id = openPosition ? 0 : prevId;
                                tr.Trade_Operation_Close_Quantity = openPosition ? 0 : tr.Quantity;

                                tr.Trade_Operation_Open_Id = openPosition ? prevId : 0;
                                tr.Trade_Operation_Open_Quantity = openPosition ? tr.Quantity : 0;
                            }

                            // Steps back one trade for the next, older one.
                            quantity_balance = left_quantity;
                        }

                        // Oldest first again, so First() below is the trade that started the
                        // position, and OpenPositions receives the list in time order.
                        tr_array.Reverse(); //разворачиваем массив сделок обратно

                        // The same decimal count as Max_Decimals, taken over this position's
                        // trades only.
                        int quantum = tr_array.Max(a => a.Price.ToString("0.#############################").SkipWhile(c => ((c != ',') && (c != '.'))).Skip(1).Count());

                        // The open time and the side come from the oldest trade.
                        DateTime openDateTime = tr_array.First().DateTime;
                        bool openLong = (tr_array.First().Operation == Operation.Buy);
                        //расчет по открывающим операциям
                        var OpenGroup = (from trade in tr_array.Where(t => (t.Trade_Operation_Open_Id > 0))
                                         select new
                                         {
                                             // The opening parts this filter keeps all carry the
                                             // oldest trade's Id, so the grouping yields one row
                                             // and FirstOrDefault takes it. Open_Price is the
                                             // weighted price of the opening parts only.
                                             Trade_Operation_Id = trade.Trade_Operation_Open_Id,
                                             Trade_Operation_Quantity = trade.Trade_Operation_Open_Quantity,
                                             Price = trade.Price,
                                             DateTime = trade.DateTime,
                                             Operation = trade.Operation,
                                             VOLUME = trade.Value / trade.Quantity * trade.Trade_Operation_Open_Quantity,
                                             TSCOMMISSION = trade.TSCommission / trade.Quantity * trade.Trade_Operation_Open_Quantity,
                                             CLEARINGCOMMISSION = trade.ClearingCommission / trade.Quantity * trade.Trade_Operation_Open_Quantity,
                                             EXCHANGECOMMISSION = trade.ExchangeCommission / trade.Quantity * trade.Trade_Operation_Open_Quantity,
                                             TRADINGSYSTEMCOMMISSION = trade.TechCenterCommission / trade.Quantity * trade.Trade_Operation_Open_Quantity,
                                             BROKER_COMMISSION = trade.BrokerCommission / trade.Quantity * trade.Trade_Operation_Open_Quantity,
                                         } into tr_open
                                         group tr_open by tr_open.Trade_Operation_Id into grp
                                         select new
                                         {
                                             // Commission rules are the same as for closed
                                             // operations, with TS_Open and Brocker_Open.
                                             Trade_Operation_Id = grp.Key,
                                             Open_Quantity = grp.Sum(x => x.Trade_Operation_Quantity),
                                             Open_DateTime = grp.First().DateTime,
                                             Open_Price = grp.Sum(x => (x.Price * x.Trade_Operation_Quantity)) / grp.Sum(x => x.Trade_Operation_Quantity),
                                             Open_Volume = grp.Sum(x => x.VOLUME),
                                             Open_Yield = grp.Count(),
                                             Open_TSCOMMISSION = Commission.TS_Use ? (Commission.IsPercent ? (grp.Sum(x => x.VOLUME) / 100 * Commission.TS_Open) : (Commission.TS_Open * grp.Sum(x => x.Trade_Operation_Quantity))) : grp.Sum(x => x.TSCOMMISSION),
                                             Open_CLEARINGCOMMISSION = Commission.TS_Use ? decimal.Zero : grp.Sum(x => x.CLEARINGCOMMISSION),
                                             Open_EXCHANGECOMMISSION = Commission.TS_Use ? decimal.Zero : grp.Sum(x => x.EXCHANGECOMMISSION),
                                             Open_TRADINGSYSTEMCOMMISSION = Commission.TS_Use ? decimal.Zero : grp.Sum(x => x.TRADINGSYSTEMCOMMISSION),
                                             Open_BrockerCommission = Commission.TS_Use ? (Commission.IsPercent ? (grp.Sum(x => x.VOLUME) / 100 * Commission.Brocker_Open) : (Commission.Brocker_Open * grp.Sum(x => x.Trade_Operation_Quantity))) : (grp.Sum(x => x.BROKER_COMMISSION))
                                         }).FirstOrDefault();

                        //расчет по закрывающим операциям
                        var CloseGroup = (from trade in tr_array.Where(t => (t.Trade_Operation_Close_Id > 0))
                                          select new
                                          {
                                              // The closing parts kept also share that Id, so
                                              // there is at most one row. With no reducing trade
                                              // the query is empty and CloseGroup is null, which
                                              // the constructor call below replaces with zeros.
                                              Trade_Operation_Id = trade.Trade_Operation_Close_Id,
                                              Trade_Operation_Quantity = trade.Trade_Operation_Close_Quantity,
                                              VOLUME = trade.Value / trade.Quantity * trade.Trade_Operation_Close_Quantity,
                                              TSCOMMISSION = trade.TSCommission / trade.Quantity * trade.Trade_Operation_Close_Quantity,
                                              CLEARINGCOMMISSION = trade.ClearingCommission / trade.Quantity * trade.Trade_Operation_Close_Quantity,
                                              EXCHANGECOMMISSION = trade.ExchangeCommission / trade.Quantity * trade.Trade_Operation_Close_Quantity,
                                              TRADINGSYSTEMCOMMISSION = trade.TechCenterCommission / trade.Quantity * trade.Trade_Operation_Close_Quantity,
                                              BROKER_COMMISSION = trade.BrokerCommission / trade.Quantity * trade.Trade_Operation_Close_Quantity
                                          } into tr_close
                                          group tr_close by tr_close.Trade_Operation_Id into grp
                                          select new
                                          {
                                              // Volume is the value already closed, and it is
                                              // subtracted from the opening volume below.
                                              Trade_Operation_Id = grp.Key,
                                              Volume = grp.Sum(x => x.VOLUME),
                                              Yield = grp.Count(),
                                              Close_TSCOMMISSION = Commission.TS_Use ? (Commission.IsPercent ? (grp.Sum(x => x.VOLUME) / 100 * Commission.TS_Close) : (Commission.TS_Close * grp.Sum(x => x.Trade_Operation_Quantity))) : grp.Sum(x => x.TSCOMMISSION),
                                              Close_CLEARINGCOMMISSION = Commission.TS_Use ? decimal.Zero : grp.Sum(x => x.CLEARINGCOMMISSION),
                                              Close_EXCHANGECOMMISSION = Commission.TS_Use ? decimal.Zero : grp.Sum(x => x.EXCHANGECOMMISSION),
                                              Close_TRADINGSYSTEMCOMMISSION = Commission.TS_Use ? decimal.Zero : grp.Sum(x => x.TRADINGSYSTEMCOMMISSION),
                                              Close_BrockerCommission = Commission.TS_Use ? (Commission.IsPercent ? (grp.Sum(x => x.VOLUME) / 100 * Commission.Brocker_Close) : (Commission.Brocker_Close * grp.Sum(x => x.Trade_Operation_Quantity))) : (grp.Sum(x => x.BROKER_COMMISSION))
                                          }).FirstOrDefault();

                        //сводная по всем операциям (для открывающих позиций будет только одна строка)
                        opP = new OpenPositions(tr_array, opPosQuery.account, opPosQuery.clientcode, opPosQuery.classcode, opPosQuery.seccode, opPosQuery.quantity, OpenGroup.Open_Price, openDateTime,
                                                    OpenGroup.Open_Volume - ((CloseGroup != null) ? CloseGroup.Volume : decimal.Zero), openLong, quantum,
                                                    OpenGroup.Open_TSCOMMISSION + ((CloseGroup != null) ? CloseGroup.Close_TSCOMMISSION : decimal.Zero),
                                                    OpenGroup.Open_CLEARINGCOMMISSION + ((CloseGroup != null) ? CloseGroup.Close_CLEARINGCOMMISSION : decimal.Zero),
                                                    OpenGroup.Open_EXCHANGECOMMISSION + ((CloseGroup != null) ? CloseGroup.Close_EXCHANGECOMMISSION : decimal.Zero),
                                                    OpenGroup.Open_TRADINGSYSTEMCOMMISSION + ((CloseGroup != null) ? CloseGroup.Close_TRADINGSYSTEMCOMMISSION : decimal.Zero),
                                                    OpenGroup.Open_BrockerCommission + ((CloseGroup != null) ? CloseGroup.Close_BrockerCommission : decimal.Zero));
                        // In the example the entry holds 3 lots, the buy's price as the open
                        // price, and as volume the buy's value less the sell's value.
                        openPositions.Add(opP);
                    }

                }
                result.OpenPositionsList = openPositions;

                // A last check, so a run cancelled during the open-position stage still hands null
                // to the callback.
                if (cToken.IsCancellationRequested) //алгоритм был отменен
                    return null;
                else
                    return result;
            }, cToken).ContinueWith(a =>
            {
                // The continuation runs for every outcome: faulted, cancelled before starting, or
                // completed with a result or with null.
                if (a.IsFaulted)
                {
                    // Only the first inner exception of the AggregateException is logged.
                    IxriLia.Components.Log.LogHelper.ErrorException(a.Exception.InnerException.Message, a.Exception.InnerException);
                    // Invoke runs the control updates on the form's thread, undoing the disable
                    // and the loading panel from the start of the method.
                    Invoke(new Action(() => { TradingLogTabControl.Enabled = true; HideLoadingPanel(); }));
                }
                else
                    TablesUpdateCallBack(a.IsCanceled ? null : a.Result);
            });
        }
        #endregion
    }
}
