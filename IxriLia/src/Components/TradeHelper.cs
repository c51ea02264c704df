/*
 * Static trading helpers for a strategy that work through the shared ConnectorHelper.Connector:
 * they infer a chart timeframe from bar timestamps, place orders against the level-2 book, and
 * close or reverse a position. The order-placing methods read security info and level-2 quotes,
 * return without action when data is missing, and send orders through the same connector. Closing
 * and reversing cancel algo orders, stop orders and limit orders around a single order priced by
 * the module helper. The remaining members forward to S.ModulesManager.Helper, so they need a
 * non-null S.
 */
using System;
using System.Linq;
using IxriLia.Components.AlgoOrders;
using IxriLia.Connector;
using IxriLia.Components.Log;
using StrategyInterface;

namespace IxriLia.Components
{
    public static class TradeHelper
    {
        /// <summary>
        /// Asks the connector for three values of the indicator and derives the timeframe from
        /// their timestamps; the connector's message is ignored.
        /// </summary>
        public static int GetTimeFrame (string IndID)
        {
            string msg = string.Empty;
            IIndicatorValueEx[] BarTimes = ConnectorHelper.Connector.getIndicatorValues (IndID, 3, out msg);
            return GetTimeFrame (BarTimes);
        }

        private static int GetTimeFrame (DateTime[] BarTime)
        {
            // With fewer than two timestamps there is no interval to measure, so the result is 0.
            if (BarTime.Length < 2)
                return 0;

            // Each element becomes the absolute gap in minutes to its predecessor; index 0 yields
            // a placeholder that Skip(1) drops. The minimum is kept so longer gaps such as session
            // breaks are ignored, e.g. 10:00, 10:05, 10:15 gives gaps 5 and 10 and a result of 5.
            double minimum =
                BarTime.Select ((val, i) =>
                                {
                                    if (i < 1)
                                        return 0d;

                                    return Math.Abs ((BarTime[i-1] - val).TotalMinutes);
                                })
                       .Skip (1).Min ();

            // A smallest gap of more than a week (10080 minutes) is not accepted as a timeframe.
            if (minimum > 7*24*60)
                return 0;

            // Convert.ToInt32 rounds half to even, so a 2.5-minute gap becomes 2.
            return Convert.ToInt32 (minimum);
        }

        /// <param name="Values">Ordered by time</param>
        /// <returns>Time frame interval in min or 0 if data not enough or false in general</returns>
        public static int GetTimeFrame (IIndicatorValueEx[] Values)
        {
            // Because gaps are absolute, ascending or descending order gives the same result.
            return GetTimeFrame (Values.Select (a => a.DateTime).ToArray ());
        }

        /// <param name="Candles">Ordered by time</param>
        /// <returns>Time frame interval in min or 0 if data not enough or false in general</returns>
        public static int GetTimeFrame (ICandleInfo[] Candles)
        {
            return GetTimeFrame (Candles.Select (a => a.DateTime).ToArray ());
        }

        /// <summary>
        /// Quotes inside the spread on both sides: a sell placed indent steps below the best offer
        /// and a buy placed indent steps above the best bid.
        /// </summary>
        public static void TakeSpread (ISettingsExtended S, int Quantity, TransOwner Owner, string Info)
        {
            if (S == null || Quantity <= 0)
                return;

            ISecurityInfo SecurityInfo = ConnectorHelper.Connector.getSecurityInfo (S.ClassCode, S.SecCode);
            IQuoteL2      Lvl2         = ConnectorHelper.Connector.getQuoteLevel2 (S.ClassCode, S.SecCode);
            // Both book sides must be non-empty, and a zero price step would make the indent
            // meaningless.
            if (SecurityInfo == null || SecurityInfo.StepPrice == 0 || Lvl2 == null || Lvl2.Bid.Count () == 0 || Lvl2.Offer.Count () == 0)
                return;

            decimal BestOffer = Lvl2.Offer.Min (a => a.Price);
            decimal BestBid   = Lvl2.Bid.Max (a => a.Price);
            // Example: bid 100, offer 101, step 0.1, indent 2 gives a sell at 100.8 and a buy at
            // 100.2. A spread no wider than twice the indent would make the prices meet or cross.
            decimal PriceSell = BestOffer - S.DOMTakeSpreadIndent*SecurityInfo.StepPrice;
            decimal PriceBuy  = BestBid + S.DOMTakeSpreadIndent*SecurityInfo.StepPrice;
            if (PriceSell > PriceBuy)
            {
                // The sell is sent before the buy, at the same quantity.
                ConnectorHelper.Connector.SendOrder (S, Operation.Sell, PriceSell, Quantity, Owner, Info);
                ConnectorHelper.Connector.SendOrder (S, Operation.Buy, PriceBuy, Quantity, Owner, Info);
            }
            else
            {
                // When the two prices would meet or cross, nothing is sent and a message refusing
                // cross orders is logged.
                LogHelper.Add (EventType.QUIK, S, "Создание кросс-заявок запрещено.", LogIcon.None);
            }
        }

        /// <summary>
        /// Places a sell one indent below the lowest-priced ask whose volume reaches DOMLargeOrder,
        /// putting it ahead of that large order.
        /// </summary>
        public static void FrontSell (ISettingsExtended S, int Quantity, TransOwner Owner, string Info)
        {
            if (S == null || Quantity <= 0)
                return;

            ISecurityInfo SecurityInfo = ConnectorHelper.Connector.getSecurityInfo (S.ClassCode, S.SecCode);
            IQuoteL2      Lvl2         = ConnectorHelper.Connector.getQuoteLevel2 (S.ClassCode, S.SecCode);
            if (SecurityInfo == null || SecurityInfo.StepPrice == 0 || Lvl2 == null || Lvl2.Offer.Count () == 0)
                return;

            // Example: asks at 101 (qty 5) and 102 (qty 500), DOMLargeOrder 100, indent 1, step 1
            // gives a sell at 101. With no ask that large, nothing is sent.
            IPriceQuantity pqAsk = Lvl2.Offer.OrderBy (a => a.Price).FirstOrDefault (a => a.Quantity >= S.DOMLargeOrder);
            if (pqAsk != null)
                ConnectorHelper.Connector.SendOrder (S, Operation.Sell, pqAsk.Price - S.DOMFrontRunIndent*SecurityInfo.StepPrice, Quantity, Owner, Info);
        }

        /// <summary>
        /// Mirror of FrontSell: a buy one indent above the highest bid whose volume reaches
        /// DOMLargeOrder.
        /// </summary>
        public static void FrontBuy (ISettingsExtended S, int Quantity, TransOwner Owner, string Info)
        {
            if (S == null || Quantity <= 0)
                return;

            ISecurityInfo SecurityInfo = ConnectorHelper.Connector.getSecurityInfo (S.ClassCode, S.SecCode);
            IQuoteL2      Lvl2         = ConnectorHelper.Connector.getQuoteLevel2 (S.ClassCode, S.SecCode);
            if (SecurityInfo == null || SecurityInfo.StepPrice == 0 || Lvl2 == null || Lvl2.Bid.Count () == 0)
                return;

            IPriceQuantity pqBid = Lvl2.Bid.OrderByDescending (a => a.Price).FirstOrDefault (a => a.Quantity >= S.DOMLargeOrder);
            if (pqBid != null)
                ConnectorHelper.Connector.SendOrder (S, Operation.Buy, pqBid.Price + S.DOMFrontRunIndent*SecurityInfo.StepPrice, Quantity, Owner, Info);
        }

        public static void ClosePosition (ISettingsExtended S, TransOwner Owner, string Reason)
        {
            if (S == null)
                return;

            // Algo orders, stop orders and limit orders are cancelled before the position is read,
            // so the close order is not joined by resting orders from the same setup.
            AlgoOrdersHelper.KillAllAlgoOrders (Owner, S, Reason);

            foreach (IStopOrder so in ConnectorHelper.Connector.getActiveStopOrders (S))
                ConnectorHelper.Connector.KillStopOrder (so.Account, so.ClassCode, so.SecCode, so.OrderNum, Owner, Reason, "Is_Close");

            foreach (IOrder lo in ConnectorHelper.Connector.getActiveOrders (S))
                ConnectorHelper.Connector.KillOrder (lo.Account, lo.ClassCode, lo.SecCode, lo.OrderNum, Owner, Reason, "Is_Close");

            // The sign of the position sets the direction: long is closed with a sell, short with
            // a buy.
            int pos = ConnectorHelper.Connector.getPosition (S).Quantity;
            if (pos == 0)
                return;

            Operation oper = (pos > 0) ? Operation.Sell : Operation.Buy;

            // For strategy-owned calls, a strategy NEW_ORDER in the same direction among
            // getTransactions(S, 1) stops a second close order from being sent.
            if (Owner == TransOwner.Strategy && ConnectorHelper.Connector.getTransactions (S, 1).Any (t => t.Action == "NEW_ORDER" && t.Owner == TransOwner.Strategy && t.Operation == oper))
                return;

            // The full absolute position is sent at the helper's market price, tagged "Is_Close".
            ConnectorHelper.Connector.SendOrder (S, oper, S.ModulesManager.Helper.CalculateMarketPrice (oper), Math.Abs (pos), Owner, Reason, "Is_Close");
        }

        /// <summary>
        /// Flattens and opens the opposite position with one order of |position| plus the
        /// risk-corrected Quantity.
        /// </summary>
        public static void ReversePosition (ISettingsExtended S, int Quantity, TransOwner Owner, string Reason)
        {
            if (S == null)
                return;

            int pos = ConnectorHelper.Connector.getPosition (S).Quantity;
            if (pos == 0)
                return;

            Operation oper = (pos > 0) ? Operation.Sell : Operation.Buy;
            decimal   prcL = S.ModulesManager.Helper.CalculateMarketPrice (oper);

            string info = string.Empty;

            // The risk check may reduce Quantity; any message it returns is logged, with an error
            // icon when the corrected quantity is zero or less.
            int qty2Risk = CorrectQty2Risk (S, Quantity, oper, prcL, out info);

            if (info != string.Empty)
                LogHelper.Add (info, (qty2Risk > 0) ? LogIcon.None : LogIcon.Error);

            // Example: long 3 with Quantity 5 left at 5 sends a sell of 8, ending short 5; a
            // corrected quantity of 0 only closes.
            int qtySend = Math.Abs (pos) + qty2Risk;

            // Unlike ClosePosition, the duplicate check runs before any cancellation, so a skipped
            // reverse leaves existing orders in place.
            if (Owner == TransOwner.Strategy && ConnectorHelper.Connector.getTransactions (S, 1).Any (t => t.Action == "NEW_ORDER" && t.Owner == TransOwner.Strategy && t.Operation == oper))
                return;

            AlgoOrdersHelper.KillAllAlgoOrders (Owner, S, Reason);

            foreach (IStopOrder so in ConnectorHelper.Connector.getActiveStopOrders (S))
                ConnectorHelper.Connector.KillStopOrder (so.Account, so.ClassCode, so.SecCode, so.OrderNum, Owner, Reason, "Is_Close");

            foreach (IOrder lo in ConnectorHelper.Connector.getActiveOrders (S))
                ConnectorHelper.Connector.KillOrder (lo.Account, lo.ClassCode, lo.SecCode, lo.OrderNum, Owner, Reason, "Is_Close");

            // Reason goes to the cancellations, but the order itself is sent with an empty info
            // string.
            ConnectorHelper.Connector.SendOrder (S, oper, prcL, qtySend, Owner, string.Empty, "Is_Close");
        }

        /// <summary>
        /// Volume-weighted average price of the trades filling order_id. Example: 2 lots at 100.10
        /// and 3 at 100.20 give 500.80 / 5 = 100.16. A single trade returns its own price, and no
        /// trades return 0.
        /// </summary>
        public static decimal GetAverageTransactionPrice (string client_code, string account, long order_id, bool round_price)
        {
            decimal price = default(decimal);
            var     lst   = ConnectorHelper.Connector.getTrades (client_code, account).Where (a =>a.OrderNum == order_id).ToList ();

            if (lst != null && lst.Count > 0)
            {
                if (lst.Count == 1)
                    price = lst[0].Price;
                else
                {
                    int decimalCount;

                    ISecurityInfo info = ConnectorHelper.Connector.getSecurityInfo (lst[0].ClassCode, lst[0].SecCode);
                    // Rounding precision comes from the security's Scale when the connector knows
                    // the security.
                    if (info != null)
                        decimalCount = info.Scale;
                    else
                    {
                        // Otherwise the digits after the separator of each price are counted and
                        // the largest count is used, e.g. 100.125 counts 3.
                        decimalCount = lst.Max (a => a.Price.ToString ("0.#############################").SkipWhile (c => c != ',' && c != '.').Skip (1).Count ());
                    }

                    int     lots  = lst.Sum (a => a.Quantity);
                    decimal sum   = lst.Sum (a => (a.Price*a.Quantity));

                    price = round_price ? Math.Round (sum/lots, decimalCount) : sum/lots;
                }
            }

            return price;
        }

        public static decimal CalculateMarketPrice (ISettingsExtended S, Operation type)
        {
            return S.ModulesManager.Helper.CalculateMarketPrice (type);
        }

        /// <summary>Рассчитывает оптимальное количество лотов.</summary>
        /// <param name="operation">Тип операции.</param>
        /// <param name="MaxQuantity">Максимальное число лотов.</param>
        /// <returns>Оптимальное количество лотов.</returns>
        public static int CalculateQuantity (ISettingsExtended S, Operation operation, bool IsSettingsLvl2 ,
            int MaxQuantity)
        {
            // An explicit 0 returns 0 without calling the helper, while -1 is passed on to the
            // helper as 0.
            if (MaxQuantity == 0)
                return 0;
            if (MaxQuantity == -1)
                MaxQuantity = 0;
            return S.ModulesManager.Helper.CalculateQuantity (operation, IsSettingsLvl2, MaxQuantity);
        }

        public static decimal GetAveragePositionPrice (ISettingsExtended S)
        {
            return S.ModulesManager.Helper.GetAveragePositionPrice ();
        }

        /// <summary>Финансовый результат по инструменту.</summary>
        /// <returns>Финансовый результат по инструменту.</returns>
        public static decimal GetSecurityFinancialResults (ISettingsExtended S)
        {
            return S.ModulesManager.Helper.GetSecurityFinancialResult ();
        }

        public static IAccountFinancialResult GetAccountFinancialResult (ISettingsExtended S)
        {
            return S.ModulesManager.Helper.GetAccountFinancialResult ();
        }

        public static IPositionFinancialResult GetPositionFinancialResult (ISettingsExtended S)
        {
            return S.ModulesManager.Helper.GetPositionFinancialResult ();
        }

        public static decimal GetEffectivePricePosition (ISettingsExtended S)
        {
            return S.ModulesManager.Helper.GetEffectivePricePosition ();
        }

        public static decimal PositionValuation (ISettingsExtended S)
        {
            return S.ModulesManager.Helper.PositionValuation ();
        }

        /// <summary>
        /// This overload passes the price as a number; the one below passes a price identifier
        /// string instead.
        /// </summary>
        public static int CorrectQty2Risk (ISettingsExtended S, int qty, Operation operation, decimal price, out string info)
        {
            return S.ModulesManager.Helper.CorrectQty2Risk (qty, operation, price, out info);
        }

        public static int CorrectQty2Risk (ISettingsExtended S, int qty, Operation operation, string priceIdentificator, out string info)
        {
            return S.ModulesManager.Helper.CorrectQty2Risk (qty, operation, priceIdentificator, out info);
        }
    }
}
