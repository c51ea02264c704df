/*
 * Turns live market data, settings and the position's trade history into trading numbers: order
 * sizes, order, stop and take prices, risk-limited lot counts, average and effective position
 * prices, financial results and the time left to a close window. Calculations read the active
 * settings through SM and read quotes, instrument parameters, positions, trades and limits through
 * Data. Position-based methods start from GetPositionAndTrades, rebuild the trades that make up
 * the open position with GetTradesListOfPosition, and derive prices and value multipliers from
 * that list. Stop and take prices share PriceTypeConvert for offsets and GetStopPricePositionBase
 * for a base price. The risk checks combine CalculatePrice, the stop logic and the risk settings
 * to cap or reject an order's lots.
 */
using IxriLia.Connector;
using System;
using System.Collections.Generic;
using System.Linq;

using StrategyInterface;
using System.Data;
using static IxriLia.Connector.ConnectorHelper;
using System.Runtime.ConstrainedExecution;

namespace IxriLia.Modules
{
    /// <summary>
    /// Keeps no cached results: each call re-reads settings and market data, so two calls in a row
    /// can return different numbers if quotes or the position change in between.
    /// </summary>
    public class ModuleHelper : IModuleHelper
    {
        /// <summary>
        /// Supplies both the current settings (Settings) and SM.Original; the IsSettingsLvl2 flag
        /// of the quantity methods picks SM.Original instead of the current settings.
        /// </summary>
        private SettingsManager SM;

        private IModuleDataHelper Data { get; }
        /// <summary>
        /// Evaluated on every access rather than stored, so when SM switches to another settings
        /// object this helper sees it without being rebuilt.
        /// </summary>
        private ISettingsExtended Settings => SM.Settings;

        public ModuleHelper(SettingsManager SM, IModuleDataHelper Data)
        {
            this.SM = SM;
            this.Data = Data;

        }

        /// <summary>
        /// Requests three values of the named indicator and infers the bar length from their time
        /// stamps. Three values give two gaps, and because the smaller gap wins, one wider gap
        /// (such as one spanning a session break) does not distort the result. The error text is
        /// not inspected, and fewer than two returned values yield 0.
        /// </summary>
        public int GetTimeFrame(string IndID)
        {
            string error = string.Empty;
            IIndicatorValueEx[] iValues = Data.getIndicatorValues(IndID, 3, out error);
            return GetTimeFrame(iValues);
        }

        /// <summary>
        /// Returns the smallest gap in whole minutes between neighbouring time stamps, e.g. 10:00,
        /// 10:05, 10:15 gives min(5, 10) = 5. Fewer than two stamps, or a smallest gap above one
        /// week, gives 0.
        /// </summary>
        private int GetTimeFrame(DateTime[] BarTime)
        {
            if (BarTime.Length < 2)
                return 0;

            // The first element has no predecessor, so it yields a placeholder 0 that Skip(1)
            // drops before Min; without the skip every result would be 0. Math.Abs makes ascending
            // and descending time order give the same answer.
            double tf = BarTime.Select((val, i) =>
            {
                if (i < 1)
                    return 0;
                else
                    return Math.Abs((BarTime[i - 1] - val).TotalMinutes);
            }).Skip(1).Min();

            // 7 * 24 * 60 = 10080 minutes is one week; a larger gap is treated as unknown and
            // reported as 0. Convert.ToInt32 rounds to the nearest integer, with halves going to
            // the even neighbour, so 2.5 minutes becomes 2.
            return tf > (7 * 24 * 60) ? 0 : Convert.ToInt32(tf);
        }

        /// <summary>
        /// Both overloads only project the time stamps and share the gap logic above, so indicator
        /// values and candles give the same result for the same times.
        /// </summary>
        public int GetTimeFrame(IIndicatorValueEx[] Values) => GetTimeFrame(Values.Select(a => a.DateTime).ToArray());
        public int GetTimeFrame(ICandleInfo[] Candles) => GetTimeFrame(Candles.Select(a => a.DateTime).ToArray());

        /// <summary>
        /// Sizes an order from the current settings; the broker maximum cap is applied when
        /// OpenOrderCheckMaxLots is set.
        /// </summary>
        public int CalculateQuantity(Operation operation)
        {
            return CalculateQuantity(operation, false);
        }
        /// <summary>
        /// Picks the long or short configured size by side and hands it to the core calculation
        /// together with OpenOrderCheckMaxLots. A positive MaxQuantity replaces the broker lookup
        /// with a fixed upper bound.
        /// </summary>
        public int CalculateQuantity(Operation operation, bool IsSettingsLvl2, int MaxQuantity = 0)
        {
            ISettingsExtended Obj = IsSettingsLvl2 ? SM.Original : Settings;
            decimal quantity = (operation == Operation.Buy) ? Obj.QuantityLong : Obj.QuantityShort;
            return CalculateQuantity(operation, IsSettingsLvl2, quantity, Obj.OpenOrderCheckMaxLots, MaxQuantity);
        }
        /// <summary>
        /// Uses the larger of the base size and the increase size for the side, e.g. QuantityLong 5
        /// and QuantityIncreaseLong 3 gives 5. The broker cap is switched off here, so the result
        /// can exceed what getMaxBuySell would allow.
        /// </summary>
        public int CalculateIncreaseQuantity(Operation operation, bool IsSettingsLvl2)
        {
            ISettingsExtended Obj = IsSettingsLvl2 ? SM.Original : Settings;
            decimal quantity = (operation == Operation.Buy) ? Math.Max(Obj.QuantityLong, Obj.QuantityIncreaseLong) : Math.Max(Obj.QuantityShort, Obj.QuantityIncreaseShort);
            return CalculateQuantity(operation, IsSettingsLvl2, quantity, false, 0);
        }
        /// <summary>
        /// Converts Size into whole lots according to QuantityType and the exchange, then
        /// optionally caps it. Types other than Contracts and Money, exchanges not handled below in
        /// Money mode, and missing prices or margins all leave the result at 0.
        /// </summary>
        private int CalculateQuantity(Operation operation, bool IsSettingsLvl2, decimal Size, bool CheckMaxLots = true, int MaxQuantity = 0)
        {
            ISettingsExtended Obj = IsSettingsLvl2 ? SM.Original : Settings;
            int quantity = 0;

            // Security info is required before any branch, so a missing instrument gives 0 even in
            // Contracts mode, where it would not otherwise be used.
            ISecurityInfo SInfo = Data.getSecurityInfo();
            if (SInfo == null)
                return 0;

            switch (Obj.QuantityType)
            {
                case (uint)StrategyInterface.QuantityType.Contracts:
                    // The cast truncates, so a configured size of 2.7 contracts becomes 2.
                    quantity = (int)Size;
                    break;

                case (uint)StrategyInterface.QuantityType.Money:
                    // For SPBXM in Money mode the amount is divided by the per-contract margin for
                    // the side, e.g. 50000 / 12000 = 4.17, floored to 4. An operation that is
                    // neither Buy nor Sell leaves 0.
                    if (Obj.Exchange == ExchangeType.SPBXM)
                    {
                        if (operation == Operation.Buy)
                        {
                            decimal initPrice = Data.getParam<decimal>(SecurityParams.InitialMargin);
                            if (initPrice > 0)
                                quantity = (int)Math.Floor(Size / initPrice);
                        }
                        else if (operation == Operation.Sell)
                        {
                            decimal initPrice = Data.getParam<decimal>(SecurityParams.InitialMarginSell);
                            if (initPrice > 0)
                                quantity = (int)Math.Floor((Size / initPrice));
                        }
                    }
                    else if (Obj.Exchange == ExchangeType.Mfd || Obj.Exchange == ExchangeType.MICEX ||
                        Obj.Exchange == ExchangeType.SPBBondEquity)
                    {
                        decimal price = Data.getParam<decimal>(SecurityParams.Last);
                        if (price > 0)
                        {
                            decimal lotPrice = 0;
                            // Classes in MICEX_BOND_CODES are quoted as a percent of nominal, so
                            // the lot price is LotSize * nominal/100 * price plus accrued
                            // interest. For example, LotSize 1, nominal 1000, price 98 and accrued
                            // 15 give 995, and 100000 / 995 = 100.5, floored to 100.
                            if (ConnectorHelper.MICEX_BOND_CODES.Contains(Obj.ClassCode))
                            {
                                decimal bondPrice = Data.getParam<decimal>(SecurityParams.NominalPrice);
                                decimal bondNKD = Data.getParam<decimal>(SecurityParams.AccruedInterest);
                                lotPrice = SInfo.LotSize * (bondPrice / 100) * price + bondNKD;
                            }
                            else
                            {
                                // Plain securities: LotSize 10 at price 250 gives a lot price of
                                // 2500, so 100000 buys 40 lots.
                                lotPrice = SInfo.LotSize * price;
                            }

                            if (lotPrice > 0)
                                quantity = (int)Math.Floor(Size / lotPrice);
                        }
                    }
                    break;
            }
            // Here == binds tighter than &, so this reads (CheckMaxLots & (MaxQuantity == 0)) &&
            // Real mode. Only in real trading with no explicit bound is the broker's maximum for
            // the side fetched and used as a ceiling.
            if (CheckMaxLots & MaxQuantity == 0 && Obj.Mode == TradeMode.Real)
            {
                if (operation == Operation.Buy)
                {
                    // The quantity can only be lowered here, never raised to the broker maximum.
                    IBuySell BuySell = Data.getMaxBuySell(0, Operation.Buy, true);
                    int qty = BuySell.Quantity;
                    if (quantity > qty)
                        quantity = qty;
                }
                else
                {
                    IBuySell BuySell = Data.getMaxBuySell(0, Operation.Sell, true);
                    int qty = BuySell.Quantity;
                    if (quantity > qty)
                        quantity = qty;
                }
            }
            else if (CheckMaxLots & MaxQuantity > 0 && Obj.Mode == TradeMode.Real && quantity > MaxQuantity)
                quantity = MaxQuantity;
            return quantity;
        }

        /// <summary>
        /// Computes an order price for the side and for opening or closing. Bid, offer, last price,
        /// instrument info and two candles must all be available; otherwise Error gets a message
        /// and 0 is returned. The chosen price type picks a base price, slippage moves it against
        /// the trader, SPBXM limits clamp it, and it is finally rounded to the price step.
        /// </summary>
        public decimal CalculatePrice(Operation Operation, bool IsClose, string PriceIdentificator, out string Error)
        {
            Error = string.Empty;
            decimal price = 0;

            // These checks run in order and stop at the first failure, so Error always describes
            // one problem; the price type is not consulted, so even types that use only candles
            // need valid bid and offer.
            ISecurityInfo SInfo = Data.getSecurityInfo();
            if (SInfo == null)
            {
                Error = $"Расчет цены заявки. Не удалось получить информацию по инструменту {Settings.SecCode}/{Settings.ClassCode}.";
                return 0;
            }
            IPriceInfo pInfo = Data.getPrices();
            if (pInfo == null)
            {
                Error = "Расчет цены заявки. Не удалось получить информацию по ценам.";
                return 0;
            }
            if (pInfo.LastPrice <= 0)
            {
                Error = $"Расчет цены заявки. Не удалось получить цену последней сделки ({pInfo.LastPrice}).";
                return 0;
            }
            if (pInfo.Offer <= 0)
            {
                Error = $"Расчет цены заявки. Не удалось получить цену лучшего предложения ({pInfo.Offer}).";
                return 0;
            }
            if (pInfo.Bid <= 0)
            {
                Error = $"Расчет цены заявки. Не удалось получить цену лучшего спроса ({pInfo.Bid}).";
                return 0;
            }

            string error;
            // Candle element 0 supplies the Open for price type 1, and element 1 supplies Close,
            // High and Low for types 2 to 4, so at least two candles are needed.
            ICandleInfo[] PriceCandles = Data.getPriceCandles(PriceIdentificator, 2, out error);
            if (PriceCandles == null || PriceCandles.Length < 2)
            {
                Error = "Расчет цены заявки. Число доступных баров меньше минимального числа неохобдимого для работы (2)";
                return 0;
            }

            // Slippage type 0 is taken as price units, any other type as a percent of the last
            // price, e.g. 0.5 at last price 200 gives 1.0.
            decimal OpenOrderSlippage = Settings.OpenOrderSlippageType == 0 ? Settings.OpenOrderSlippage : (Settings.OpenOrderSlippage * pInfo.LastPrice / 100);
            decimal CloseOrderSlippage = Settings.CloseOrderSlippageType == 0 ? Settings.CloseOrderSlippage : (Settings.CloseOrderSlippage * pInfo.LastPrice / 100);

            // A slippage at least as large as the last price is dropped rather than applied, since
            // subtracting it would push a sell price to zero or below.
            if (Math.Abs(OpenOrderSlippage) >= pInfo.LastPrice)
                OpenOrderSlippage = 0;
            if (Math.Abs(CloseOrderSlippage) >= pInfo.LastPrice)
                CloseOrderSlippage = 0;


            // Close-sell price types: 0 bid, 1 open, 2 close, 3 typical price (H+L+C)/3, 4 High
            // minus Koef times the bar range, 5 last. For example, High 110, Low 100 and Koef 0.3
            // give 110 - 3 = 107. An unknown type leaves 0, which skips slippage and ends as 0.
            if (Operation == Operation.Sell & IsClose)
            {
                switch (Settings.CloseOrderPriceType)
                {
                    case 0:
                        price = pInfo.Bid;
                        break;
                    case 1:
                        price = PriceCandles[0].Open;
                        break;
                    case 2:
                        price = PriceCandles[1].Close;
                        break;
                    case 3:
                        price = (PriceCandles[1].High + PriceCandles[1].Low + PriceCandles[1].Close) / 3;
                        break;
                    case 4:
                        price = PriceCandles[1].High - Settings.CloseOrderPriceKoef * Math.Abs(PriceCandles[1].High - PriceCandles[1].Low);
                        break;
                    case 5:
                        price = pInfo.LastPrice;
                        break;
                }
                // Sell prices are lowered by slippage and buy prices raised, so the limit sits
                // further into the opposite side of the book and is more likely to fill.
                if (price > 0) price -= CloseOrderSlippage;
            }
            // Close-buy mirrors the sell case: the offer replaces the bid, and type 4 measures
            // from the Low upwards, e.g. 100 + 0.3 * 10 = 103.
            if (Operation == Operation.Buy & IsClose)
            {
                switch (Settings.CloseOrderPriceType)
                {
                    case 0:
                        price = pInfo.Offer;
                        break;
                    case 1:
                        price = PriceCandles[0].Open;
                        break;
                    case 2:
                        price = PriceCandles[1].Close;
                        break;
                    case 3:
                        price = (PriceCandles[1].High + PriceCandles[1].Low + PriceCandles[1].Close) / 3;
                        break;
                    case 4:
                        price = PriceCandles[1].Low + Settings.CloseOrderPriceKoef * Math.Abs(PriceCandles[1].High - PriceCandles[1].Low);
                        break;
                    case 5:
                        price = pInfo.LastPrice;
                        break;
                }
                if (price > 0) price += CloseOrderSlippage;
            }

            // Opening orders use the OpenOrder price type, coefficient and slippage instead of the
            // CloseOrder ones; the price table matches the close case for the same side.
            if (Operation == Operation.Buy && !IsClose)
            {
                switch (Settings.OpenOrderPriceType)
                {
                    case 0:
                        price = pInfo.Offer;
                        break;
                    case 1:
                        price = PriceCandles[0].Open;
                        break;
                    case 2:
                        price = PriceCandles[1].Close;
                        break;
                    case 3:
                        price = (PriceCandles[1].High + PriceCandles[1].Low + PriceCandles[1].Close) / 3;
                        break;
                    case 4:
                        price = PriceCandles[1].Low + Settings.OpenOrderPriceKoef * Math.Abs(PriceCandles[1].High - PriceCandles[1].Low);
                        break;
                    case 5:
                        price = pInfo.LastPrice;
                        break;
                }
                if (price > 0) price += OpenOrderSlippage;
            }

            // The four side/close branches are mutually exclusive; an Operation that is neither
            // Buy nor Sell matches none and ends with price 0.
            if (Operation == Operation.Sell && !IsClose)
            {
                switch (Settings.OpenOrderPriceType)
                {
                    case 0:
                        price = pInfo.Bid;
                        break;
                    case 1:
                        price = PriceCandles[0].Open;
                        break;
                    case 2:
                        price = PriceCandles[1].Close;
                        break;
                    case 3:
                        price = (PriceCandles[1].High + PriceCandles[1].Low + PriceCandles[1].Close) / 3;
                        break;
                    case 4:
                        price = PriceCandles[1].High - Settings.OpenOrderPriceKoef * Math.Abs(PriceCandles[1].High - PriceCandles[1].Low);
                        break;
                    case 5:
                        price = pInfo.LastPrice;
                        break;
                }
                if (price > 0)
                    price -= OpenOrderSlippage;
            }

            // On SPBXM the price is clamped into the exchange's PriceMin..PriceMax band; a limit
            // of 0 is treated as unknown and skipped.
            if (Settings.Exchange == ExchangeType.SPBXM)
            {
                if (price < pInfo.PriceMin && pInfo.PriceMin > 0)
                    price = pInfo.PriceMin;
                else if (pInfo.PriceMax < price && pInfo.PriceMax > 0)
                    price = pInfo.PriceMax;
            }

            // Math.Round uses round-half-to-even, so with step 0.5 a price of 101.25 gives 202.5
            // steps, rounds to 202, and returns 101.0. A zero step returns 0 even when a price was
            // found.
            price = SInfo.StepPrice != 0 ? Math.Round(price / SInfo.StepPrice) * SInfo.StepPrice : 0;
            return price;
        }

        /// <summary>
        /// Builds an aggressive limit price 2% beyond the best quote, floored to the step: bid 100
        /// with step 0.1 gives 98.0 for a sell, and offer 100 gives 102.0 for a buy. SPBXM prices
        /// are then kept inside the exchange band. Missing data or a zero step returns 0.
        /// </summary>
        public decimal CalculateMarketPrice(Operation type)
        {
            decimal price = 0;
            ISecurityInfo SInfo = Data.getSecurityInfo();
            IPriceInfo PInfo = Data.getPrices();
            if (SInfo != null && SInfo.StepPrice != 0 && PInfo != null)
            {
                if (type == Operation.Sell)
                    price = Math.Floor(0.98M * PInfo.Bid / SInfo.StepPrice) * SInfo.StepPrice;
                else
                    price = Math.Floor(1.02M * PInfo.Offer / SInfo.StepPrice) * SInfo.StepPrice;

                if (Settings.Exchange == ExchangeType.SPBXM && price > 0)
                {
                    if (type == Operation.Sell)
                    {
                        if (PInfo.PriceMin > 0 && price < PInfo.PriceMin)
                            price = PInfo.PriceMin;
                    }
                    else
                    {
                        if (PInfo.PriceMax > 0 && price > PInfo.PriceMax)
                            price = PInfo.PriceMax;
                    }
                }
            }
            return price;
        }

        private decimal GetExchangeKoef()
        {
            decimal Koef = 1;

            if (Settings.Exchange == ExchangeType.UX)
                return Koef;

            if (Settings.Exchange == ExchangeType.SPBXM)
            {
                decimal StepPriceCurrent = Data.getParam<decimal>(SecurityParams.StepPriceCurrent);
                decimal PriceStep = Data.getParam<decimal>(SecurityParams.StepPrice);
                if (PriceStep > 0 && StepPriceCurrent > 0)
                    return StepPriceCurrent / PriceStep;
            }
            else
            {
                decimal LotSize = Data.getParam<decimal>(SecurityParams.LotSize);
                if (LotSize > 0)
                    return LotSize;
            }
            return Koef;
        }

        /// <summary>
        /// Returns the money value of one unit of price movement per lot, used to turn price times
        /// quantity into money. For example, UX and unlisted exchanges fall back to 1, and plain
        /// MICEX/Mfd/SPBBondEquity securities use LotSize.
        /// </summary>
        private decimal GetExchangeKoef_Ex(Tuple<IPositionInfo, List<ITrade>> PInfo)
        {
            decimal Koef = 1;

            ISecurityInfo SInfo = Data.getSecurityInfo();
            if (SInfo == null)
                return Koef;

            if (Settings.Exchange == ExchangeType.SPBXM)
            {
                decimal AverageStepCost = GetAverageStepCost(PInfo);
                if (SInfo.StepPrice > 0 && AverageStepCost > 0)
                {
                    // A flat position has no trades to average, so the multiplier comes from the
                    // average step cost divided by the price step.
                    if (PInfo.Item1.Quantity == 0)
                        return AverageStepCost / SInfo.StepPrice;

                    // For an open position the multiplier is total Value/Price over the position's
                    // trades divided by their total quantity, e.g. value 15000 at price 100 for 10
                    // lots gives 150 / 10 = 15. A trade with a non-positive price makes this step
                    // fall back to 1.
                    List<ITrade> array = GetTradesListOfPosition(PInfo);
                    if (array.Count > 0)
                    {
                        bool checkPrices = array.All(t => t.Price > 0);
                        if (checkPrices)
                            return array.Sum(a => a.Value / a.Price) / array.Sum(a => a.Quantity);
                    }
                }
            }
            else if (Settings.Exchange == ExchangeType.MICEX || Settings.Exchange == ExchangeType.Mfd || Settings.Exchange == ExchangeType.SPBBondEquity)
            {
                // MICEX bond classes with PriceUnit 1 are priced in percent of face value, so one
                // point of price is worth FaceValue/100, e.g. 1000 / 100 = 10.
                if (Settings.Exchange == ExchangeType.MICEX && MICEX_BOND_CODES.Contains(Settings.ClassCode) && SInfo.PriceUnit == 1 && SInfo.FaceValue != 0)
                    return SInfo.FaceValue / 100;
                if (SInfo.LotSize > 0)
                    return SInfo.LotSize;
            }
            return Koef;
        }

        /// <summary>
        /// Rebuilds the trades that make up the current position. Walking from the newest trade
        /// backwards, each trade is undone against the position until the running quantity reaches
        /// or crosses zero. The crossing trade is cut to the part that still belongs to the
        /// position. Any quantity the trades cannot explain is covered by one synthetic trade
        /// priced from the depo limit, money limit or settle price. UX and a flat position return
        /// an empty list.
        /// </summary>
        private List<ITrade> GetTradesListOfPosition(Tuple<IPositionInfo, List<ITrade>> PInfo)
        {
            List<ITrade> array = new List<ITrade>();

            if (Settings.Exchange == ExchangeType.UX)
                return array;

            IPositionInfo pInfo = PInfo.Item1;

            int qty = pInfo.Quantity;
            if (qty == 0)
                return array;

            // Newest first, with TradeNum breaking ties between equal time stamps, so the walk
            // removes the latest fills first.
            ITrade[] tradesArray = PInfo.Item2.OrderByDescending(a => a.DateTime).ThenByDescending(a => a.TradeNum).ToArray();
            foreach (ITrade trade in tradesArray)
            {
                int qty0 = qty;
                // Undoing a buy lowers the remaining quantity and undoing a sell raises it, so for
                // a long position qty counts down towards zero.
                qty += trade.Quantity * ((trade.Operation == Operation.Buy) ? -1 : 1);
                // Detects reaching or passing zero. For example, with position +10 and newest
                // trades Buy 4 then Buy 8: after the first, qty is 6; the second takes it to -2,
                // so only 8 - 2 = 6 lots of that trade belong to the position.
                if ((qty <= 0 && qty0 >= 0) || (qty >= 0 && qty0 <= 0))
                {//получена последняя сделка открывающая позицию - расчет ее долевой стоимости или количества лотов
                    int quantity = trade.Quantity - Math.Abs(qty);
                    // The value and every commission are scaled by the kept share, 6 / 8 = 0.75 in
                    // the example; the value is rounded to two decimals and account fields come
                    // from the current settings.
                    decimal kq = quantity / (decimal)trade.Quantity;
                    vTrade newtrade = new vTrade(trade.TradeNum, trade.OrderNum, trade.TransID, trade.Price, trade.Operation, quantity,
                        trade.DateTime, Math.Round(trade.Value * kq, 2), Settings.Account, Settings.ClientCode, Settings.ClassCode, Settings.SecCode,
                        trade.ClearingCommission * kq, trade.ExchangeCommission * kq, trade.TechCenterCommission * kq, trade.BrokerCommission * kq, trade.FirmId);
                    array.Add(newtrade);
                    qty = 0;
                    break;
                }
                array.Add(trade);
            }

            // A non-zero remainder means the available trades do not explain the whole position,
            // such as lots carried in from earlier sessions.
            if (qty != 0)
            {
                ISecurityInfo SInfo = Data.getSecurityInfo();
                if (SInfo == null)
                    return new List<ITrade>();

                // The value multiplier for the synthetic trade follows the same exchange rules as
                // GetExchangeKoef_Ex, except that a MICEX bond class without a usable face value
                // keeps 1.
                decimal koef = 1;
                if (Settings.Exchange == ExchangeType.SPBXM)
                {
                    decimal averageStepCost = GetAverageStepCost(PInfo);
                    if (SInfo.StepPrice > 0 && averageStepCost > 0)
                        koef = averageStepCost / SInfo.StepPrice;
                }
                else if (Settings.Exchange == ExchangeType.MICEX || Settings.Exchange == ExchangeType.Mfd || Settings.Exchange == ExchangeType.SPBBondEquity)
                {
                    if (Settings.Exchange == ExchangeType.MICEX && MICEX_BOND_CODES.Contains(Settings.ClassCode))
                    {
                        if (SInfo.PriceUnit == 1 && SInfo.FaceValue != 0)
                            koef = SInfo.FaceValue / 100;
                    }
                    else if (SInfo.LotSize > 0)
                        koef = SInfo.LotSize;
                }

                // SPBXM reads TradingStatus and the others read Status. Any value other than 1
                // discards the collected trades and returns a single synthetic trade for the whole
                // position, or an empty list when no price is found.
                int status = Settings.Exchange == ExchangeType.SPBXM ? Data.getParam<int>(SecurityParams.TradingStatus) : Data.getParam<int>(SecurityParams.Status);
                if (status != 1)
                {
                    decimal positionPrice = 0;
                    if (Settings.Exchange == ExchangeType.MICEX || Settings.Exchange == ExchangeType.Mfd)
                    {
                        IDepoLimit depo = Data.getDepo(Settings.ClientCode, Settings.Account, pInfo.FirmId, Settings.LimitKind, Settings.SecCode);
                        if (depo != null)
                            positionPrice = depo.AwgPositionPrice;
                    }
                    else if (Settings.Exchange == ExchangeType.SPBBondEquity)
                    {
                        IMoneyLimit money = Data.getMoneyLimit();
                        if (money != null)
                            positionPrice = money.WAPositionPrice;
                    }

                    // The settlement price is used when the limits give no average price.
                    if (positionPrice == 0)
                    {
                        decimal settlePrice = Data.getParam<decimal>(SecurityParams.SettlePrice);
                        if (settlePrice > 0)
                            positionPrice = settlePrice;
                    }

                    array = new List<ITrade>();
                    if (positionPrice > 0)
                    {
                        int positionQty = Math.Abs(pInfo.Quantity);
                        decimal positionValue = positionPrice * positionQty * koef;
                        // Synthetic trades carry numbers 1/1/1, a time one day before now, and the
                        // position's side and absolute size. Exchange and broker commissions come
                        // from the user open rates, which are 0 when user commissions are off.
                        vTrade positionTrade = new vTrade(1, 1, 1, positionPrice, pInfo.Quantity > 0 ? Operation.Buy : Operation.Sell, positionQty,
                            DateTime.Now.AddDays(-1), positionValue, Settings.Account, Settings.ClientCode, Settings.ClassCode, Settings.SecCode,
                            0, CalculateUserExchangeCommission(positionQty, positionValue, false), 0, CalculateUserBrokerCommission(positionQty, positionValue, false), pInfo.FirmId);
                        array.Add(positionTrade);
                    }
                    return array;
                }

                // The depo limit is read with Settings.LimitKind when no trades exist at all, and
                // with kind 1 for MICEX/Mfd when trades exist but fall short; SPBBondEquity uses
                // the money limit only in the first case.
                decimal averagePrice = 0;
                if (tradesArray.Length == 0)
                {
                    if (Settings.Exchange == ExchangeType.MICEX || Settings.Exchange == ExchangeType.Mfd)
                    {
                        IDepoLimit depo = Data.getDepo(Settings.ClientCode, Settings.Account, pInfo.FirmId, Settings.LimitKind, Settings.SecCode);
                        if (depo != null)
                            averagePrice = depo.AwgPositionPrice;
                    }
                    else if (Settings.Exchange == ExchangeType.SPBBondEquity)
                    {
                        IMoneyLimit money = Data.getMoneyLimit();
                        if (money != null)
                            averagePrice = money.WAPositionPrice;
                    }
                }
                else if (Settings.Exchange == ExchangeType.MICEX || Settings.Exchange == ExchangeType.Mfd)
                {
                    IDepoLimit depo = Data.getDepo(Settings.ClientCode, Settings.Account, pInfo.FirmId, 1, Settings.SecCode);
                    if (depo != null)
                        averagePrice = depo.AwgPositionPrice;
                }

                if (averagePrice == 0)
                {
                    decimal settlePrice = Data.getParam<decimal>(SecurityParams.SettlePrice);
                    if (settlePrice > 0)
                        averagePrice = settlePrice;
                }

                // Without any price the list comes back empty, and callers such as
                // GetAveragePositionPrice and GetEffectivePricePosition then return 0.
                if (averagePrice == 0)
                    return new List<ITrade>();

                // Appends the remainder as one trade valued at averagePrice * lots * koef, e.g. 4
                // lots at 250 with koef 10 gives 10000.
                int restQty = Math.Abs(qty);
                decimal restValue = averagePrice * restQty * koef;
                vTrade restTrade = new vTrade(1, 1, 1, averagePrice, pInfo.Quantity > 0 ? Operation.Buy : Operation.Sell, restQty,
                    DateTime.Now.AddDays(-1), restValue, Settings.Account, Settings.ClientCode, Settings.ClassCode, Settings.SecCode,
                    0, CalculateUserExchangeCommission(restQty, restValue, false), 0, CalculateUserBrokerCommission(restQty, restValue, false), pInfo.FirmId);
                array.Add(restTrade);
            }

            return array;
        }

        /// <summary>
        /// Computes the break-even price of the current position from fresh position and trade
        /// data.
        /// </summary>
        public decimal GetAveragePositionPrice()
        {
            return GetAveragePositionPrice(null);
        }
        /// <summary>
        /// Nets the money of the position's trades (sells positive, buys negative), subtracts
        /// commissions already paid plus an estimated closing commission, and divides by quantity
        /// times the value multiplier. A flat position or a non-positive multiplier gives 0, and
        /// the result is rounded to the instrument scale plus two digits.
        /// </summary>
        private decimal GetAveragePositionPrice(Tuple<IPositionInfo, List<ITrade>> PInfo = null)
        {
            decimal price = 0, volume = 0, commissions = 0;

            bool isUserCommission = Settings.USR_UseUserCommission;
            if (PInfo == null)
                PInfo = GetPositionAndTrades();
            int qty = PInfo.Item1.Quantity;
            if (qty == 0)
                return 0;

            List<ITrade> array = GetTradesListOfPosition(PInfo);
            if (array.Count > 0)
            {
                foreach (ITrade trade in array)
                {
                    // For example, a long of 10 built from one buy of value 1000 gives volume
                    // -1000.
                    volume += trade.Value * ((trade.Operation == Operation.Sell) ? 1 : -1);
                    if (isUserCommission)
                    {
                        decimal Rate = 0;
                        // Trades in the position's direction use the open rates, trades against it
                        // the close rates; for a short the roles of Buy and Sell swap.
                        if (qty > 0)
                        {
                            Rate = trade.Operation == Operation.Buy ? Settings.USR_ExchangeCommissionOpen + Settings.USR_BrokerCommissionOpen : Settings.USR_ExchangeCommissionClose + Settings.USR_BrokerCommissionClose;
                        }
                        else
                        {
                            Rate = trade.Operation == Operation.Sell ? Settings.USR_ExchangeCommissionOpen + Settings.USR_BrokerCommissionOpen : Settings.USR_ExchangeCommissionClose + Settings.USR_BrokerCommissionClose;
                        }
                        // Commission type 0 is a percent of trade value, type 1 is a fixed amount
                        // per lot; other types add nothing.
                        switch (Settings.USR_CommissionType)
                        {
                            case 0:
                                commissions += trade.Value * Rate / 100;
                                break;
                            case 1:
                                commissions += trade.Quantity * Rate;
                                break;
                        }
                    }
                    else
                    {
                        // Without user commissions the trade's own TSCommission is used; for
                        // synthetic and split trades this excludes the broker commission.
                        commissions += trade.TSCommission;
                    }
                }
                decimal kq2 = GetExchangeKoef_Ex(PInfo);
                if (kq2 <= 0)
                    return 0;

                // Adds the commission expected when closing the remaining lots: type 0 as a
                // percent of last price * lots * multiplier, type 1 per lot. With type 0 and no
                // last price, nothing is added.
                if (Settings.USR_UseUserCommission)
                {
                    switch (Settings.USR_CommissionType)
                    {
                        case 0:
                            decimal LastPrice = Data.getParam<decimal>(SecurityParams.Last);
                            if (LastPrice > 0)
                                commissions += LastPrice * Math.Abs(qty) * kq2 * (Settings.USR_ExchangeCommissionClose + Settings.USR_BrokerCommissionClose) / 100;
                            break;
                        case 1:
                            commissions += Math.Abs(qty) * (Settings.USR_ExchangeCommissionClose + Settings.USR_BrokerCommissionClose);
                            break;
                    }
                }

                // Long example: volume -1000, commissions 5, qty 10, multiplier 1 gives |-1005 /
                // 10| = 100.5, a break-even above the buy price. Short example: volume +1000 with
                // commissions 5 and qty -10 gives |995 / -10| = 99.5.
                price = Math.Abs((volume - commissions) / (qty * kq2));
                price = RoundToScalePrice(price, 2);
            }

            return price;
        }

        /// <summary>
        /// Computes the volume-weighted entry price of the current position from fresh position and
        /// trade data.
        /// </summary>
        public decimal GetEffectivePricePosition()
        {
            return GetEffectivePricePosition(null);
        }
        /// <summary>
        /// Averages only the entry prices of trades in the position's direction; opposite trades
        /// shrink the running size so later entries weigh more. Commissions are ignored. A flat
        /// position or an empty trade list gives 0.
        /// </summary>
        private decimal GetEffectivePricePosition(Tuple<IPositionInfo, List<ITrade>> PInfo = null)
        {
            decimal EffectivePricePosition = 0;

            if (PInfo == null)
                PInfo = GetPositionAndTrades();

            IPositionInfo pInfo = PInfo.Item1;
            if (pInfo.Quantity == 0)
                return 0;

            List<ITrade> trades = GetTradesListOfPosition(PInfo);
            if (trades.Count == 0)
                return 0;

            int q = 0;
            Operation operation = pInfo.Quantity > 0 ? Operation.Buy : Operation.Sell;
            // Trades are replayed by TradeNum, so synthetic trades numbered 1 come first. Example:
            // Buy 10 at 100 gives 100; Sell 4 leaves q = 6; Buy 6 at 110 gives (100*6 + 110*6) /
            // 12 = 105.
            foreach (ITrade trade in trades.OrderBy(a => a.TradeNum))
            {
                if (trade.Operation == operation)
                {
                    EffectivePricePosition = (EffectivePricePosition * Math.Abs(q) + trade.Price * trade.Quantity) / (Math.Abs(q) + trade.Quantity);
                    q += trade.Quantity;
                }
                else
                    q -= trade.Quantity;
            }

            EffectivePricePosition = RoundToScalePrice(EffectivePricePosition, 2);

            return EffectivePricePosition;
        }

        /// <summary>
        /// Returns the volume-weighted price of the most recent order in the position's direction.
        /// Trades are grouped by OrderNum, the group with the latest trade time wins, e.g. fills of
        /// 3 at 100 and 1 at 104 give 101. No matching trades gives 0.
        /// </summary>
        public decimal GetPricePositionByLastOrder()
        {
            decimal EffectivePricePosition = 0;

            Tuple<IPositionInfo, List<ITrade>> PInfo = GetPositionAndTrades();
            IPositionInfo pInfo = PInfo.Item1;
            if (pInfo.Quantity == 0)
                return 0;

            List<ITrade> trades = GetTradesListOfPosition(PInfo);
            if (trades.Count == 0)
                return 0;

            Operation operation = pInfo.Quantity > 0 ? Operation.Buy : Operation.Sell;

            ITrade[] tradesLastOrder = trades.Where(t => t.Operation == operation).GroupBy(t => t.OrderNum).OrderByDescending(g => g.Max(t => t.DateTime)).FirstOrDefault()?.ToArray();
            if (tradesLastOrder == null || tradesLastOrder.Length == 0)
                return 0;

            EffectivePricePosition = tradesLastOrder.Sum(t => (t.Price * t.Quantity)) / tradesLastOrder.Sum(t => t.Quantity);

            EffectivePricePosition = RoundToScalePrice(EffectivePricePosition, 2);

            return EffectivePricePosition;
        }

        /// <summary>
        /// Marks the position to market as last price (or settle price when last is 0) times signed
        /// quantity times the value multiplier, rounded to two decimals. For example, -5 lots at
        /// 200 with multiplier 10 gives -10000, and a flat position gives 0.
        /// </summary>
        public decimal PositionValuation()
        {
            Tuple<IPositionInfo, List<ITrade>> PInfo = GetPositionAndTrades();
            IPositionInfo pInfo = PInfo.Item1;

            if (pInfo.Quantity != 0)
            {
                decimal price = Data.getParam<decimal>(SecurityParams.Last);
                if (price == 0)
                    price = Data.getParam<decimal>(SecurityParams.SettlePrice);

                return Math.Round(price * pInfo.Quantity * GetExchangeKoef_Ex(PInfo), 2);
            }

            return 0;
        }

        /// <summary>
        /// Pairs the position with its trades. When the position reports a LastTradeNum, trades
        /// numbered above it are left out so the trade list and the reported quantity describe the
        /// same moment.
        /// </summary>
        private Tuple<IPositionInfo, List<ITrade>> GetPositionAndTrades()
        {
            IPositionInfo P = Data.getPosition();
            ITrade[] T = Data.getTrades();

            List<ITrade> L = P.LastTradeNum != 0 ? T.Where(t => t.TradeNum <= P.LastTradeNum).ToList() : T.ToList();
            return new Tuple<IPositionInfo, List<ITrade>>(P, L);
        }

        /// <summary>
        /// Estimates the money value of one price step per contract. S1 sums Value/Price over the
        /// trades and S2 sums their quantities. With trades and a flat position the result is S1/S2
        /// * step, e.g. value 400 at price 100 for 2 contracts with step 1 gives 4 / 2 = 2. With no
        /// trades it is the current step cost.
        /// </summary>
        private decimal GetAverageStepCost(Tuple<IPositionInfo, List<ITrade>> PInfo)
        {
            List<ITrade> Trades = PInfo.Item2;
            int Quantity = PInfo.Item1.Quantity;

            decimal S1 = Trades.Sum(a => a.Value / a.Price);
            decimal S2 = Trades.Sum(a => a.Quantity);
            ISecurityInfo SInfo = Data.getSecurityInfo();
            if (SInfo == null)
                return 0;

            decimal stepPrice = SInfo.StepPrice;
            decimal StepCostCurrent = Data.getParam<decimal>(SecurityParams.StepPriceCurrent);
            
            decimal price;
            // With an open position, the historical step cost of the trades and the current step
            // cost for the held lots are blended, each weighted by its contract count.
            if (S2 > 0)
            {
                if (Quantity == 0)
                    price = S1 / S2 * stepPrice;
                else
                    price = (S1 * stepPrice + Math.Abs(Quantity) * StepCostCurrent) / (S2 + Math.Abs(Quantity));
            }
            else
            {
                price = StepCostCurrent;
            }

            return price;
        }

        /// <summary>
        /// Computes the stop price from the stop-loss settings rather than the risk settings.
        /// </summary>
        public decimal CalculateStopPrice(ISecurityInfo SInfo, Operation Operation, decimal LastPrice)
        {
            return CalculateStopPrice( SInfo,  Operation,  LastPrice, false);
        }
        /// <summary>
        /// Operation is the side of the stop order: a Sell stop must end at or below LastPrice and
        /// a Buy stop at or above it, otherwise 0 is returned. IDs 1 to 8 read indicator lines, 9
        /// to 12 scan recent candles, and 13 takes the exchange price limits. ID 0 offsets the
        /// position base price by DeltaStop. The result is floored to the price step, and a
        /// non-positive LastPrice gives 0.
        /// </summary>
        private decimal CalculateStopPrice(ISecurityInfo SInfo, Operation Operation, decimal LastPrice, bool isRiskCalculate)
        {
            decimal SL = 0;

            if (LastPrice <= 0)
            {
                return 0;
            }

            uint IndicatorID, IndentUnits;
            string IndicatorName;
            decimal IndicatorKoef, Indent;
            // The risk variant reads the RiskIndicator settings; otherwise the stop-loss
            // indicator, ATR coefficient, indent and StopType are used. Nothing else in the method
            // differs.
            if (isRiskCalculate == true)
            {
                IndicatorID = Settings.RiskIndicatorID;
                IndicatorName = Settings.RiskIndicatorName;
                IndicatorKoef = Settings.RiskIndicatorKoef;
                Indent = Settings.RiskIndicatorOffset;
                IndentUnits = Settings.RiskIndicatorOffsetUnits;
            }
            else
            {
                IndicatorID = Settings.StopLossIndicatorID;
                IndicatorName = Settings.StopIndicator;
                IndicatorKoef = Settings.ATR_Coefficient;
                Indent = Settings.StopIndicator_Indent;
                IndentUnits = Settings.StopType;
            }
            if (IndicatorID > 0)
            {
                if (1 <= IndicatorID && IndicatorID <= 8)
                {
                    string Error;
                    // Only the newest value of the configured indicator is requested; an empty
                    // answer gives 0.
                    IIndicatorValueEx[] iValues = Data.getIndicatorValues(IndicatorName, 1, out Error);
                    if (iValues.Count() == 0)
                        return 0;

                    bool isErr = false;
                    // Each ID expects a fixed number of indicator lines; any other count leaves SL
                    // at 0, which skips the indent and returns 0.
                    switch (IndicatorID)
                    {
                        case 1:
                            if (iValues[0].Values.Length == 1)
                                SL = iValues[0][0];
                            else
                                isErr = true;
                            break;

                        case 2:
                            if (iValues[0].Values.Length == 1)
                                SL = iValues[0][0];
                            else
                                isErr = true;
                            break;

                        case 3:
                            if (iValues[0].Values.Length == 5)
                                SL = iValues[0][0];
                            else
                                isErr = true;
                            break;

                        case 4:
                            if (iValues[0].Values.Length == 5)
                                SL = iValues[0][1];
                            else
                                isErr = true;
                            break;

                        case 5:
                            if (iValues[0].Values.Length == 3)
                                SL = Operation == Operation.Sell ? iValues[0][2] : iValues[0][0];
                            else
                                isErr = true;
                            break;

                        case 6:
                            // ID 6 offsets the last price by a multiple of the indicator value,
                            // e.g. last 100, coefficient 2 and value 1.5 give a Buy stop of 103
                            // and a Sell stop of 97.
                            if (iValues[0].Values.Length == 1)
                                SL = Operation == Operation.Buy ? LastPrice + IndicatorKoef * iValues[0][0] : LastPrice - IndicatorKoef * iValues[0][0];
                            else
                                isErr = true;
                            break;

                        case 7:
                            if (iValues[0].Values.Length == 3)
                                SL = Operation == Operation.Sell ? iValues[0][2] : iValues[0][1];
                            else
                                isErr = true;
                            break;

                        case 8:
                            if (iValues[0].Values.Length == 3)
                                SL = Operation == Operation.Sell ? iValues[0][2] : iValues[0][1];
                            else
                                isErr = true;
                            break;
                    }
                }
                else if (9 <= IndicatorID && IndicatorID <= 12)
                {
                    string Error;
                    // For candle-based IDs the coefficient sets how many candles are scanned,
                    // truncated by the cast, so 5.9 scans 5 candles.
                    ICandleInfo[] iValues = Data.getPriceCandles(IndicatorName, (int)IndicatorKoef, out Error);
                    if (iValues.Count() == 0)
                        return 0;

                    // The minimum starts from a large sentinel and the maximum from 0, so the
                    // first candle always replaces both.
                    decimal min = 999999999, max = 0;
                    switch (IndicatorID)
                    {
                        case 9:
                            foreach (ICandleInfo i in iValues)
                            {
                                min = Math.Min(min, i.Low);
                                max = Math.Max(max, i.High);
                            }
                            break;
                        case 10:
                            foreach (ICandleInfo i in iValues)
                            {
                                min = Math.Min(min, Math.Min(i.Open, i.Close));
                                max = Math.Max(max, Math.Max(i.Open, i.Close));
                            }
                            break;
                        case 11:
                            foreach (ICandleInfo i in iValues)
                            {
                                min = Math.Min(min, (i.Low + i.High) / 2);
                                max = Math.Max(max, (i.Low + i.High) / 2);
                            }
                            break;
                        case 12:
                            foreach (ICandleInfo i in iValues)
                            {
                                min = Math.Min(min, (i.Low + i.High + i.Close) / 3);
                                max = Math.Max(max, (i.Low + i.High + i.Close) / 3);
                            }
                            break;
                    }
                    // A Sell stop sits at the lowest value of the range and a Buy stop at the
                    // highest; the four IDs differ only in which candle price is scanned
                    // (extremes, bodies, midpoints or typical prices).
                    SL = Operation == Operation.Sell ? min : max;
                }
                else if (IndicatorID == 13)
                {
                    SL = Operation == Operation.Sell ? Data.getParam<decimal>(SecurityParams.PriceMin) : Data.getParam<decimal>(SecurityParams.PriceMax);
                }

                // The indent pushes the stop further away from price: down for a Sell, up for a
                // Buy. For example, low 95 and an indent of 0.5 give a Sell stop of 94.5, which is
                // kept only if it is not above LastPrice.
                if (SL != 0)
                {
                    decimal CountIndent = PriceTypeConvert(SInfo, LastPrice, Indent, IndentUnits);
                    
                    SL += CountIndent * (Operation == Operation.Sell ? -1 : 1);

                    if (Operation == Operation.Buy)
                    {
                        if (SL < LastPrice)
                            SL = 0;
                    }
                    else
                    {
                        if (SL > LastPrice)
                            SL = 0;
                    }
                }
            }
            else
            {
                // Without an indicator the stop is offset from the position base price by
                // DeltaStop, e.g. base 100, DeltaStop 2 in percent units and last price 100 give
                // 98 for a Sell stop. No side check is done on this path.
                decimal SB = GetStopPricePositionBase();
                decimal CountIndent = PriceTypeConvert(SInfo, LastPrice, Settings.DeltaStop, Settings.StopType);
                SL = SB + CountIndent * (Operation == Operation.Buy ? 1 : -1);
            }

            // Flooring moves both Sell and Buy stops down to the step grid, e.g. 98.37 with step
            // 0.05 becomes 98.35.
            if (SL > 0 && SInfo.StepPrice > 0)
                SL = Math.Floor(SL / SInfo.StepPrice) * SInfo.StepPrice;


            return SL;
        }

        /// <summary>
        /// Turns a stop trigger into the limit price of the stop order: a sell limit below the
        /// trigger, a buy limit above it. Units 0 take StopSpread as price, units 1 as percent, and
        /// other units use a fixed 2%, e.g. stop 100 with 0.5% gives 99.5 for a sell. Missing info
        /// or a zero step returns the stop price unchanged.
        /// </summary>
        public decimal CalculateSOPrice(ISecurityInfo SInfo, Operation operation, decimal stopPrice)
        {
            decimal price = stopPrice;

            if (SInfo != null && SInfo.StepPrice != 0)
            {
                if (operation == Operation.Sell)
                {
                    if (Settings.StopSpreadUnits == 0)
                        price = stopPrice - Settings.StopSpread;
                    else if (Settings.StopSpreadUnits == 1)
                        price = (1 - Settings.StopSpread / 100) * stopPrice;
                    else
                        price = 0.98M * stopPrice;

                    // Sell limits are floored and buy limits rounded half-to-even to the step, so
                    // for a sell the step can only widen the spread.
                    price = Math.Floor(price / SInfo.StepPrice) * SInfo.StepPrice;
                }
                else if (operation == Operation.Buy)
                {
                    if (Settings.StopSpreadUnits == 0)
                        price = stopPrice + Settings.StopSpread;
                    else if (Settings.StopSpreadUnits == 1)
                        price = (1 + Settings.StopSpread / 100) * stopPrice;
                    else
                        price = 1.02M * stopPrice;

                    price = Math.Round(price / SInfo.StepPrice) * SInfo.StepPrice;
                }

                // On SPBXM the limit is pulled back to the exchange band only when the trigger
                // itself lies inside the band; a trigger outside it keeps the computed price.
                if (Settings.Exchange == ExchangeType.SPBXM)
                {
                    if (operation == Operation.Buy)
                    {
                        decimal highLimit = Data.getParam<decimal>(Settings.ClassCode, Settings.SecCode, SecurityParams.PriceMax);
                        if (highLimit > 0 && price > highLimit && stopPrice < highLimit)
                            price = highLimit;
                    }
                    else
                    {
                        decimal lowLimit = Data.getParam<decimal>(Settings.ClassCode, Settings.SecCode, SecurityParams.PriceMin);
                        if (lowLimit > 0 && price < lowLimit && stopPrice > lowLimit)
                            price = lowLimit;
                    }
                }
            }

            return price;
        }

        /// <summary>
        /// Computes the take-profit price, with Operation as the side of the closing order: a Sell
        /// take must end at or above lastPrice and a Buy take at or below it, otherwise 0.
        /// Indicator IDs follow the stop logic with the opposite lines and extremes. Without an
        /// indicator the take is offset from the position base price. The result is floored to the
        /// step.
        /// </summary>
        public decimal CalculateTakePrice(ISecurityInfo SInfo, Operation operation, decimal lastPrice)
        {
            decimal TA = 0;

            if (lastPrice <= 0)
            {
                return 0;
            }

            if (Settings.TakeProfitIndicatorID > 0)
            {
                if (1 <= Settings.TakeProfitIndicatorID && Settings.TakeProfitIndicatorID <= 8)
                {
                    string Error;
                    IIndicatorValueEx[] iValues = Data.getIndicatorValues(Settings.TakeIndicator, 1, out Error);
                    if (iValues.Count() == 0)
                        return 0;

                    bool isErr = false;
                    switch (Settings.TakeProfitIndicatorID)
                    {
                        case 1:
                            if (iValues[0].Values.Length == 1)
                                TA = iValues[0][0];
                            else
                                isErr = true;
                            break;

                        case 2:
                            if (iValues[0].Values.Length == 1)
                                TA = iValues[0][0];
                            else
                                isErr = true;
                            break;

                        case 3:
                            if (iValues[0].Values.Length == 5)
                                TA = iValues[0][0];
                            else
                                isErr = true;
                            break;

                        case 4:
                            if (iValues[0].Values.Length == 5)
                                TA = iValues[0][1];
                            else
                                isErr = true;
                            break;

                        case 5:
                            if (iValues[0].Values.Length == 3)
                                TA = operation == Operation.Sell ? iValues[0][0] : iValues[0][2];
                            else
                                isErr = true;
                            break;

                        case 6:
                            // ID 6 moves away from price in the profit direction, e.g. last 100,
                            // coefficient 3 and value 1.5 give a Buy take of 95.5 and a Sell take
                            // of 104.5.
                            if (iValues[0].Values.Length == 1)
                                TA = operation == Operation.Buy ? lastPrice - Settings.ATR_TakeCoefficient * iValues[0][0] : lastPrice + Settings.ATR_TakeCoefficient * iValues[0][0];
                            else
                                isErr = true;
                            break;

                        case 7:
                            if (iValues[0].Values.Length == 3)
                                TA = operation == Operation.Sell ? iValues[0][1] : iValues[0][2];
                            else
                                isErr = true;
                            break;

                        case 8:
                            if (iValues[0].Values.Length == 3)
                                TA = operation == Operation.Sell ? iValues[0][1] : iValues[0][2];
                            else
                                isErr = true;
                            break;
                    }
                }
                else if (9 <= Settings.TakeProfitIndicatorID && Settings.TakeProfitIndicatorID <= 12)
                {
                    string Error;
                    // The candle count for IDs 9 to 12 comes from ATR_TakeCoefficient, truncated
                    // by the cast.
                    ICandleInfo[] iValues = Data.getPriceCandles(Settings.TakeIndicator, (int)Settings.ATR_TakeCoefficient, out Error);
                    if (iValues.Count() == 0)
                        return 0;

                    decimal min = 999999999, max = 0;
                    switch (Settings.TakeProfitIndicatorID)
                    {
                        case 9:
                            foreach (ICandleInfo i in iValues)
                            {
                                min = Math.Min(min, i.Low);
                                max = Math.Max(max, i.High);
                            }
                            break;
                        case 10:
                            foreach (ICandleInfo i in iValues)
                            {
                                min = Math.Min(min, Math.Min(i.Open, i.Close));
                                max = Math.Max(max, Math.Max(i.Open, i.Close));
                            }
                            break;
                        case 11:
                            foreach (ICandleInfo i in iValues)
                            {
                                min = Math.Min(min, (i.Low + i.High) / 2);
                                max = Math.Max(max, (i.Low + i.High) / 2);
                            }
                            break;
                        case 12:
                            foreach (ICandleInfo i in iValues)
                            {
                                min = Math.Min(min, (i.Low + i.High + i.Close) / 3);
                                max = Math.Max(max, (i.Low + i.High + i.Close) / 3);
                            }
                            break;
                    }
                    // A Sell take sits at the range high and a Buy take at the range low, the
                    // reverse of the stop.
                    TA = operation == Operation.Sell ? max : min;
                }
                else if (Settings.TakeProfitIndicatorID == 13)
                {
                    TA = operation == Operation.Buy ? Data.getParam<decimal>(SecurityParams.PriceMin) : Data.getParam<decimal>(SecurityParams.PriceMax);
                }

                if (TA != 0)
                {
                    // The indent units are read from StopType and the indent moves the take
                    // further in the profit direction: up for a Sell, down for a Buy.
                    decimal CountIndent = PriceTypeConvert(SInfo, lastPrice, Settings.TakeIndicator_Indent, Settings.StopType);

                    TA += CountIndent * (operation == Operation.Sell ? 1 : -1);

                    if (operation == Operation.Buy)
                    {
                        if (TA > lastPrice)
                            TA = 0;
                    }
                    else
                    {
                        if (TA < lastPrice)
                            TA = 0;
                    }
                }
            }
            else
            {
                decimal SB = GetStopPricePositionBase();
                // Units 0 and 1 offset the base by TakeStop in price or percent, e.g. base 100
                // with 5% gives a Sell take of 105.
                if (Settings.TakeStopUnits == 0 || Settings.TakeStopUnits == 1)
                {
                    decimal CountIndent = PriceTypeConvert(SInfo, lastPrice, Settings.TakeStop, Settings.TakeStopUnits);
                    TA = SB + CountIndent * (operation == Operation.Sell ? 1 : -1);
                }
                else if (Settings.TakeStopUnits == 2)
                {
                    // Units 2 size the take as a multiple of the stop distance: base 100, stop 95
                    // and TakeStop 2 give 100 + 5 * 2 = 110 for a Sell. Without a positive stop
                    // the take stays 0.
                    decimal SL = CalculateStopPrice(SInfo, operation, lastPrice);
                    if (SL > 0)
                    {
                        decimal CountIndent = Math.Abs(SL - SB) * Settings.TakeStop;
                        TA = SB + CountIndent * (operation == Operation.Sell ? 1 : -1);
                    }
                }
            }

            if (TA > 0 && SInfo.StepPrice > 0)
                TA = Math.Floor(TA / SInfo.StepPrice) * SInfo.StepPrice;

            return TA;
        }

        /// <summary>
        /// Converts an offset to price units. Units 0 floor the given price to the step, units 1
        /// take that percent of lastPrice and floor it, e.g. 2% of 250 with step 0.1 gives 5.0; any
        /// other unit returns the value as given. A non-positive lastPrice, missing info or a
        /// non-positive step gives 0.
        /// </summary>
        public decimal PriceTypeConvert(ISecurityInfo SInfo, decimal lastPrice, decimal price, uint units)
        {
            decimal countStep = 0;

            if (lastPrice <= 0 || SInfo == null || SInfo.StepPrice <= 0)
                return 0;

            if (units == 0)
            {
                countStep = Math.Floor(price / SInfo.StepPrice) * SInfo.StepPrice;
            }
            else if (units == 1)
            {
                countStep = Math.Floor((lastPrice / 100 * price) / SInfo.StepPrice) * SInfo.StepPrice;
            }
            else
            {
                countStep = price;
            }

            return countStep;
        }

        /// <summary>
        /// StopPriceBase 0 uses the effective position price; 1 uses the last order's price and
        /// falls back to the effective price when that is 0; any other value gives 0. A non-zero
        /// result is rounded to the price step.
        /// </summary>
        public decimal GetStopPricePositionBase()
        {
            decimal SB = 0;

            if (Settings.StopPriceBase == 0)
            {
                SB = GetEffectivePricePosition();
            }
            else if (Settings.StopPriceBase == 1)
            {
                SB = GetPricePositionByLastOrder();
                if (SB == 0)
                    SB = GetEffectivePricePosition();
            }

            return SB != 0 ? RoundToStepPrice(SB) : 0;
        }

        /// <summary>
        /// Estimates where an opening order would trade. The order price is used when given,
        /// otherwise the open price from CalculatePrice. In Tester mode an order that crosses the
        /// last price fills at last. Otherwise a buy fills at the lower of price and offer and a
        /// sell at the higher of price and bid, e.g. a buy at 105 with offer 102 gives 102. A
        /// missing quote gives 0 and an info message.
        /// </summary>
        private decimal CalculateRiskTrade(int qty, Operation operation, decimal orderPrice, string priceIdentificator, out string info)
        {
            info = string.Empty;
            decimal tradePrice = 0;

            decimal price = orderPrice > 0 ? orderPrice : CalculatePrice(operation, false, priceIdentificator, out string error);

            if (Settings.Mode == TradeMode.Tester)
            {
                decimal LastPrice = Data.getParam<decimal>(SecurityParams.Last);
                if ((operation == Operation.Buy && price >= LastPrice) || (operation == Operation.Sell && price <= LastPrice))
                    return LastPrice;
                return price;
            }

            if (operation == Operation.Buy)
            {
                decimal offerPrice = Data.getParam<decimal>(SecurityParams.Offer);
                if (offerPrice <= 0)
                {
                    info = "Расчет плановой цены позиции. Не удалось получить цену лучшего предложения (" + offerPrice.ToString() + ").";
                    return 0;
                }
                tradePrice = price >= offerPrice ? offerPrice : price;
            }
            else
            {
                decimal bidPrice = Data.getParam<decimal>(SecurityParams.Bid);
                if (bidPrice <= 0)
                {
                    info = "Расчет плановой цены позиции. Не удалось получить цену лучшего спроса (" + bidPrice.ToString() + ").";
                    return 0;
                }
                tradePrice = price <= bidPrice ? bidPrice : price;
            }

            if (tradePrice <= 0)
            {
                info = "Расчет плановой цены позиции. Рассчитана некорректная цена позиции (" + tradePrice.ToString() + "). Проверьте параметры риска позиции";
            }


            return tradePrice;
        }

        /// <summary>
        /// Returns the risk stop price for a planned position: a Buy position gets a Sell stop
        /// below the last price from the risk settings, and vice versa. A missing last price or a
        /// non-positive stop gives 0 with an info message.
        /// </summary>
        private decimal CalculateRiskPrice(int qty, Operation operation, out string info)
        {
            info = string.Empty;
            decimal RP;

            decimal LastPrice = Data.getParam<decimal>(SecurityParams.Last);
            if (LastPrice <= 0)
            {
                info = "Расчет риск цены. Не удалось получить цену посл. сделки по инструменту";
                return 0;
            }

            ISecurityInfo SInfo = Data.getSecurityInfo();

            RP = operation == Operation.Buy ? CalculateStopPrice(SInfo, Operation.Sell, LastPrice, true) : CalculateStopPrice(SInfo, Operation.Buy, LastPrice, true);

            if (RP <= 0)
            {
                info = "Расчет риск цены. Рассчитана некорректная риск цена (" + RP.ToString() + "). Проверьте параметры риска позиции";
                return 0;
            }

            return RP;
        }

        /// <summary>
        /// Checks that the distance between trade and risk price lies within the configured range.
        /// Units 0 use the bounds as prices; units 1 use percent of the trade price floored to the
        /// step. For example, trade 200 with bounds 1% and 5% gives 2..10, so a risk price of 195
        /// (distance 5) passes. Other units, or invalid prices, fail.
        /// </summary>
        private bool IsRiskInRange(decimal tradePrice, decimal riskPrice, out string info)
        {
            info = string.Empty;
            if (tradePrice <= 0 || riskPrice <= 0)
            {
                info = "Расчет диапазона риска. Некорректные входные параметры: цена позиции (" + tradePrice.ToString() + ") и риск цена (" + riskPrice.ToString() + ")";
                return false;
            }

            decimal min, max;
            if (Settings.RiskRangeUnits == 0)
            {
                min = Settings.RiskRangeMin;
                max = Settings.RiskRangeMax;
            }
            else if (Settings.RiskRangeUnits == 1)
            {
                var SInfo = Data.getSecurityInfo();
                if (SInfo == null || SInfo.StepPrice <= 0)
                {
                    info = "Расчет диапазона риска. Не удалось получить торговые параметры инструмента)";
                    return false;
                }
                min = Math.Floor(tradePrice * Settings.RiskRangeMin / 100 / SInfo.StepPrice) * SInfo.StepPrice;
                max = Math.Floor(tradePrice * Settings.RiskRangeMax / 100 / SInfo.StepPrice) * SInfo.StepPrice;
            }
            else
            {
                info = "Расчет диапазона риска. Неизвестный тип единиц расчета границ диапазона)";
                return false;
            }

            decimal delta = Math.Abs(tradePrice - riskPrice);
            if (delta < min || delta > max)
            {
                info = "Расчет диапазона риска. Риск позиции (" + delta.ToString() + ") вне диапазона риска позиции от " + min.ToString() + " до " + max.ToString() + ".";
                return false;
            }

            return true;
        }

        /// <summary>
        /// Caps lots so that a move from trade price to risk price loses at most the allowed money.
        /// Equal prices leave qty unchanged, and non-positive prices give 0. Only SPBXM, MICEX and
        /// Mfd set a limit here, and the result is never above qty.
        /// </summary>
        public int CalculateRiskQuantity(int qty, Operation operation, decimal tradePrice, decimal riskPrice, out string info)
        {
            info = string.Empty;

            if (tradePrice == riskPrice)
            {
                info = $"Ограничение позиции по риску. Плановая цена позиции ({tradePrice}) равна риск цене ({riskPrice}). Лоты заявки без изменений";
                return qty;
            }

            int MaxQty = 0;

            if (tradePrice <= 0 || riskPrice <= 0)
            {
                info = $"Ограничение позиции по риску. Некорректные входные параметры: цена позиции ({tradePrice}) и риск цена ({riskPrice})";
                return MaxQty;
            }

            // The base is either the configured equity or the value of the configured order size
            // at the trade price.
            decimal BaseEquity = Settings.RiskPosByMts ? CalculateOpenValue(operation, tradePrice) : Settings.RiskPosBaseEquity;

            // Both limit and risk are percents, hence the division by 10000: equity 1000000, limit
            // 50 and risk 2 give 10000.
            decimal MaxSum = BaseEquity * Settings.RiskPosLimit * Settings.RiskPosTradeValue / 10000;

            decimal delta = Math.Abs(tradePrice - riskPrice);

            if (Settings.Exchange == ExchangeType.SPBXM)
            {
                decimal PriceStep = Data.getParam<decimal>(SecurityParams.StepPrice);
                decimal StepPriceCurrent = Data.getParam<decimal>(SecurityParams.StepPriceCurrent);
                if (PriceStep <= 0 || StepPriceCurrent <= 0)
                {
                    info = $"Ограничение позиции по риску. Некорректные торговые параметры инструмента: шаг цены ({PriceStep}) и стоимость шага цены ({StepPriceCurrent})";
                    return MaxQty;
                }
                // Converts the money limit into price points via step cost: 10000 * step 10 / cost
                // 7.5 / distance 500 = 26.67, floored to 26 lots.
                MaxQty = (int)Math.Floor((MaxSum * PriceStep / StepPriceCurrent) / delta);
            }
            else if (Settings.Exchange == ExchangeType.MICEX || Settings.Exchange == ExchangeType.Mfd)
            {
                decimal LotSize = Data.getParam<decimal>(SecurityParams.LotSize);
                if (LotSize <= 0)
                {
                    info = $"Ограничение позиции по риску. Некорректные торговые параметры инструмента: размер лота ({LotSize})";
                    return MaxQty;
                }
                // Per lot the loss is LotSize * distance: 10000 / 10 / 5 = 200 lots.
                MaxQty = (int)Math.Floor(MaxSum / LotSize / delta);
            }

            if (MaxQty < qty)
            {
                info = "Ограничение позиции по риску [плановые лоты:" + qty.ToString() + ", расчетные лоты:" + MaxQty.ToString() + ", базовый капитал:" + BaseEquity.ToString() + ", лимит:" + Settings.RiskPosLimit.ToString() +
                    "%, риск:" + Settings.RiskPosTradeValue.ToString() + "%, плановая цена позиции:" + tradePrice.ToString() + ", плановая риск цена:" + riskPrice.ToString() + ", рыночная цена:" + Data.getParam<decimal>(SecurityParams.Last).ToString() + "]";
                return MaxQty;
            }

            return qty;
        }

        /// <summary>
        /// Money needed for the configured order size. In Contracts mode SPBXM uses margin per
        /// contract and the other listed exchanges use lots * LotSize * orderPrice, e.g. 3 * 10 *
        /// 250 = 7500. In Money mode the configured amount itself is returned; other cases give 0.
        /// </summary>
        private decimal CalculateOpenValue(Operation operation, decimal orderPrice)
        {
            decimal value = 0;
            if (Settings.QuantityType == (uint)StrategyInterface.QuantityType.Contracts)
            {
                if (Settings.Exchange == ExchangeType.SPBXM)
                {
                    if (operation == Operation.Buy)
                    {
                        decimal initPrice = Data.getParam<decimal>(SecurityParams.InitialMargin);
                        if (initPrice > 0)
                            value = Settings.QuantityLong * initPrice;
                    }
                    else if (operation == Operation.Sell)
                    {
                        decimal initPrice = Data.getParam<decimal>(SecurityParams.InitialMarginSell);
                        if (initPrice > 0)
                            value = Settings.QuantityShort * initPrice;
                    }
                }
                else if (Settings.Exchange == ExchangeType.Mfd || Settings.Exchange == ExchangeType.MICEX || Settings.Exchange == ExchangeType.SPBBondEquity)
                    value = (operation == Operation.Buy ? Settings.QuantityLong : Settings.QuantityShort) * Data.getParam<decimal>(SecurityParams.LotSize) * orderPrice;
            }
            else if (Settings.QuantityType == (uint)StrategyInterface.QuantityType.Money)
            {
                value = operation == Operation.Buy ? Settings.QuantityLong : Settings.QuantityShort;
            }
            return value;
        }

        /// <summary>
        /// Applies the user-side risk rules (RiskPosUser and RiskRangeUser) on SPBXM, MICEX and
        /// Mfd; other exchanges or disabled flags return qty unchanged. A trade price better than
        /// the risk price also keeps qty, while a failed range check gives 0.
        /// </summary>
        public int CorrectQty2Risk(int qty, Operation operation, decimal price, out string info)
        {
            info = string.Empty;
            if (Settings.Exchange == ExchangeType.SPBXM || Settings.Exchange == ExchangeType.MICEX || Settings.Exchange == ExchangeType.Mfd)
                if (Settings.RiskPosUser || Settings.RiskRangeUser)
                {
                    IPositionInfo pos = Data.getPosition();
                    // An order against an opposite position at least as large only reduces or
                    // closes it, e.g. a Buy of 3 against a position of -5, so no risk limit
                    // applies.
                    if (Math.Abs(pos.Quantity) >= qty)
                    {
                        if ((operation == Operation.Buy && pos.Quantity < 0) || (operation == Operation.Sell && pos.Quantity > 0))
                            return qty;
                    }

                    // info is overwritten by each later step, so it carries the message of the
                    // last step that ran.
                    decimal TradePrice = CalculateRiskTrade(qty, operation, price, "", out info);

                    decimal RiskPrice = CalculateRiskPrice(qty, operation, out info);

                    if ((operation == Operation.Buy && TradePrice < RiskPrice) || (operation == Operation.Sell && RiskPrice < TradePrice))
                    {
                        info = "Ограничение позиции по риску. Плановая цена позиции (" + TradePrice.ToString() + ") лучше риск цены (" + RiskPrice.ToString() + "). Лоты заявки без изменений";
                        return qty;
                    }

                    if (Settings.RiskRangeUser && !IsRiskInRange(TradePrice, RiskPrice, out info))
                    {
                        info = info + " Заявка создана не будет";
                        return 0;
                    }
                    if (Settings.RiskPosUser)
                    {
                        qty = CalculateRiskQuantity(qty, operation, TradePrice, RiskPrice, out info);
                        return qty;
                    }
                }

            return qty;
        }
        /// <summary>
        /// Strategy-side variant: there is no closing-order shortcut and the price comes from
        /// CalculatePrice for the given identifier. A trade price on the wrong side of the risk
        /// price rejects the order with 0 instead of keeping qty.
        /// </summary>
        public int CorrectQty2Risk(int qty, Operation operation, string priceIdentificator, out string info)
        {
            info = string.Empty;
            if (Settings.Exchange == ExchangeType.SPBXM || Settings.Exchange == ExchangeType.MICEX || Settings.Exchange == ExchangeType.Mfd)
            {
                if (Settings.RiskPosStrategy || Settings.RiskRangeStrategy)
                {
                    decimal TradePrice = CalculateRiskTrade(qty, operation, 0, priceIdentificator, out info);

                    decimal RiskPrice = CalculateRiskPrice(qty, operation, out info);

                    if ((operation == Operation.Buy && TradePrice < RiskPrice) || (operation == Operation.Sell && RiskPrice < TradePrice))
                    {
                        info = "Ограничение позиции по риску. Плановая цена позиции (" + TradePrice.ToString() + ") должна быть хуже риск цены (" + RiskPrice.ToString() + "). Проверьте параметры риска позиции";
                        return 0;
                    }

                    if (Settings.RiskRangeStrategy && !IsRiskInRange(TradePrice, RiskPrice, out info))
                    {
                        info = info + " Заявка создана не будет";
                        return 0;
                    }
                    if (Settings.RiskPosStrategy)
                    {
                        qty = CalculateRiskQuantity(qty, operation, TradePrice, RiskPrice, out info);
                        return qty;
                    }
                }
            }
            return qty;
        }

        /// <summary>
        /// Day result of the instrument in money: buys count as paid money and sells as received,
        /// both net of commission, and the open position is added back at the last price (settle
        /// price when last is 0). Missing info, a non-positive step or no price gives 0.
        /// </summary>
        public decimal GetSecurityFinancialResult()
        {
            decimal FinRes = 0;
            ISecurityInfo SInfo = Data.getSecurityInfo();
            if (SInfo == null)
                return 0;

            decimal Last = Data.getParam<decimal>(SecurityParams.Last);
            if (Last == 0)
                Last = Data.getParam<decimal>(SecurityParams.SettlePrice);


            if (SInfo.StepPrice <= 0 || Last <= 0)
                return 0;
            Tuple<IPositionInfo, List<ITrade>> PInfo = GetPositionAndTrades();
            IPositionInfo pInfo = PInfo.Item1;

            // The emulator counts every trade of the position; other modes only trades dated on
            // the server's current day.
            ITrade[] trades = Settings.Mode == TradeMode.Emulator ? PInfo.Item2.ToArray() : PInfo.Item2.Where(a => a.DateTime.Date == Data.ServerDateTime.Date).ToArray();

            decimal ExKoef = GetExchangeKoef_Ex(PInfo);

            if (Settings.Mode == TradeMode.Real || Settings.Mode == TradeMode.Tester)
            {
                // Lots held but not explained by today's trades are treated as bought at the entry
                // price. Example: position +10, today Buy 4 for 420, entry price 100, last 110,
                // multiplier 1: -600 - 420 + 1100 = 80, i.e. 60 on the old lots and 20 on the new.
                int untradedQty = pInfo.Quantity - trades.Sum(a => a.Operation == Operation.Buy ? a.Quantity : -a.Quantity);
                if (untradedQty != 0)
                {
                    decimal EP = 0;
                    // The entry price is tried from the depo limit, then the effective position
                    // price, then the settle price; when none is positive the whole result is 0.
                    if (Settings.Exchange == ExchangeType.Mfd || Settings.Exchange == ExchangeType.MICEX)
                    {
                        IDepoLimit depo = Data.getDepo(Settings.ClientCode, Settings.Account, pInfo.FirmId, 1, Settings.SecCode);
                        if (depo != null)
                        {
                            EP = depo.AwgPositionPrice;
                        }
                    }

                    if (EP <= 0)
                        EP = GetEffectivePricePosition();

                    if (EP <= 0)
                        EP = Data.getParam<decimal>(SecurityParams.SettlePrice);

                    if (EP <= 0)
                        return 0;

                    FinRes += (-untradedQty) * EP * ExKoef  - (Settings.USR_UseUserCommission ? CalculateUserTradeCommission(untradedQty, EP * untradedQty * ExKoef, false) : 0);
                }
            }

            if (Settings.Exchange == ExchangeType.Mfd || Settings.Exchange == ExchangeType.MICEX || Settings.Exchange == ExchangeType.SPBBondEquity)
            {
                FinRes += trades.Where(a => a.Operation == Operation.Buy).Sum(a => -1M * a.Value - GetTradeComission(a));
                FinRes += trades.Where(a => a.Operation == Operation.Sell).Sum(a => a.Value - GetTradeComission(a));
            }
            else if (Settings.Exchange == ExchangeType.SPBXM)
            {
                // SPBXM trades are valued as quantity * price * multiplier instead of their Value
                // field.
                FinRes += trades.Where(a => a.Operation == Operation.Buy).Sum(a => (-1 * a.Quantity) * a.Price * ExKoef - GetTradeComission(a));
                FinRes += trades.Where(a => a.Operation == Operation.Sell).Sum(a => a.Quantity * a.Price * ExKoef - GetTradeComission(a));
            }

            if (pInfo.Quantity != 0)
            {
                // Marks the open lots at the last price and, with user commissions, subtracts the
                // estimated close commission.
                FinRes += pInfo.Quantity * Last * ExKoef - (Settings.USR_UseUserCommission ? CalculateUserTradeCommission(pInfo.Quantity, Last * pInfo.Quantity * ExKoef, true) : 0);
            }

            
            return FinRes;
        }

        /// <summary>
        /// Tester result over all stored trades: cash flow of every trade net of commission plus
        /// the open position at the last price. SPBXM values points via price / step * step cost.
        /// Missing info, prices or step cost gives 0.
        /// </summary>
        public decimal GetTesterAllTimeSecurityFinancialResult()
        {
            decimal FinRes = 0;

            ISecurityInfo SInfo = Data.getSecurityInfo();
            if (SInfo == null)
                return 0;

            decimal Last = Data.getParam<decimal>(SecurityParams.Last);
            ITrade[] trades = Data.getTrades(true);

            decimal StepCost = 0;
            if (Settings.Exchange == ExchangeType.SPBXM)
            {
                StepCost = Data.getParam<decimal>(SecurityParams.StepPriceCurrent);
            }

            if (SInfo.StepPrice <= 0 || Last <= 0 || (Settings.Exchange == ExchangeType.SPBXM && StepCost == 0))
                return 0;

            IPositionInfo pInfo = Data.getPosition();

            if (Settings.Exchange == ExchangeType.Mfd || Settings.Exchange == ExchangeType.MICEX || Settings.Exchange == ExchangeType.SPBBondEquity)
            {
                FinRes += trades.Where(a => a.Operation == Operation.Buy).Sum(a => -1M * a.Value - GetTradeComission(a));
                FinRes += trades.Where(a => a.Operation == Operation.Sell).Sum(a => a.Value - GetTradeComission(a));
            }
            else if (Settings.Exchange == ExchangeType.SPBXM)
            {
                FinRes += trades.Where(a => a.Operation == Operation.Buy).Sum(a => (-1 * a.Quantity) * a.Price / SInfo.StepPrice * StepCost - GetTradeComission(a));
                FinRes += trades.Where(a => a.Operation == Operation.Sell).Sum(a => a.Quantity * a.Price / SInfo.StepPrice * StepCost - GetTradeComission(a));
            }

            if (pInfo.Quantity != 0)
            {
                if (Settings.Exchange == ExchangeType.Mfd || Settings.Exchange == ExchangeType.MICEX || Settings.Exchange == ExchangeType.SPBBondEquity)
                {
                    FinRes += pInfo.Quantity * SInfo.LotSize * Last;
                }
                else if (Settings.Exchange == ExchangeType.SPBXM)
                {
                    FinRes += pInfo.Quantity * Last / SInfo.StepPrice * StepCost;
                }
            }

            return FinRes;
        }

        /// <summary>
        /// In real mode reads profit and a rate change from the portfolio, or from the futures
        /// limit on SPBXM; other modes use GetSecurityFinancialResult and leave VarMargin at 0.
        /// </summary>
        public IAccountFinancialResult GetAccountFinancialResult()
        {
            decimal VarMargin = 0, ProfitLoss = 0;
            if (Settings.Mode == TradeMode.Real)
            {
                ITradeAccountInfo aInfo = Data.getAccountInfo();
                if (aInfo != null)
                {
                    if (Settings.Exchange == ExchangeType.MICEX || Settings.Exchange == ExchangeType.Mfd || Settings.Exchange == ExchangeType.SPBBondEquity)
                    {
                        IPortfolioInfoEx pInfo = Data.getPortfolioInfo(aInfo.FirmId, Settings.ClientCode, Settings.LimitKind);
                        if (pInfo != null)
                        {
                            ProfitLoss = pInfo.ProfitLoss;
                            VarMargin = pInfo.RateChange;
                        }
                    }
                    else if (Settings.Exchange == ExchangeType.SPBXM)
                    {
                        IFuturesLimit fInfo = Data.getFuturesLimit(aInfo.FirmId, Settings.Account, 0, "SUR");
                        if (fInfo != null)
                        {
                            if (fInfo.CbpLimit > 0)
                            {
                                ProfitLoss = fInfo.Accruedint + fInfo.VarMargin + fInfo.TSComission + fInfo.OptionsPremium;
                                // Percent change of the limit: profit 5000 on a limit of 100000
                                // gives 105000 / 100000 * 100 - 100 = 5. A limit of 0 or less
                                // leaves both values at 0.
                                VarMargin = Math.Round(((ProfitLoss + fInfo.CbpLimit) / fInfo.CbpLimit * 100) - 100, 6);
                            }
                        }
                    }
                }
            }
            else
            {
                ProfitLoss = GetSecurityFinancialResult();
            }


            return new AccountFinancialResults(Settings.Account, Settings.ClientCode, ProfitLoss, VarMargin);
        }

        /// <summary>
        /// Returns money profit against the break-even price, profit per unit against the effective
        /// price, and that profit in percent. Example: long 10, average 100, effective 99, last
        /// 105, multiplier 1 gives 50, 6 and 6.06. Any missing price leaves all three at 0.
        /// </summary>
        public IPositionFinancialResult GetPositionFinancialResult()
        {
            decimal profitLoss = 0, profit = 0, variation = 0;

            Tuple<IPositionInfo, List<ITrade>> PInfo = GetPositionAndTrades();
            IPositionInfo pInfo = PInfo.Item1;
            if (pInfo.Quantity == 0)
                return new PositionFinancialResults(Settings.Account, Settings.ClientCode, Settings.ClassCode, Settings.SecCode, 0, 0, 0);

            decimal EP = GetEffectivePricePosition(PInfo);
            decimal AP = GetAveragePositionPrice(PInfo);
            decimal LastPrice = Data.getParam<decimal>(SecurityParams.Last);

            if (LastPrice == 0)
                LastPrice = Data.getParam<decimal>(SecurityParams.SettlePrice);

            if (LastPrice > 0 && EP > 0 && AP > 0)
            {
                profitLoss = (LastPrice - AP) * Math.Abs(pInfo.Quantity) * GetExchangeKoef_Ex(PInfo) * (pInfo.Quantity > 0 ? 1 : -1);

                profit = pInfo.Quantity > 0 ? LastPrice - EP : EP - LastPrice;

                variation = pInfo.Quantity > 0 ? (LastPrice - EP) / EP * 100 : (EP - LastPrice) / EP * 100;
            }

            return new PositionFinancialResults(Settings.Account, Settings.ClientCode, Settings.ClassCode, Settings.SecCode, Math.Round(profitLoss, 2), Math.Round(variation, 2), profit);
        }

        /// <summary>
        /// With user commissions, a trade whose TSCommission is positive gets the open rates and
        /// one without gets the close rates; type 0 is a percent of value, type 1 per lot.
        /// Otherwise the trade's own TSCommission is returned.
        /// </summary>
        private decimal GetTradeComission(ITrade trd)
        {
            decimal value = 0;
            if (Settings.USR_UseUserCommission)
            {
                decimal Rate = trd.TSCommission > 0 ? Settings.USR_ExchangeCommissionOpen + Settings.USR_BrokerCommissionOpen : Settings.USR_ExchangeCommissionClose + Settings.USR_BrokerCommissionClose;
                switch (Settings.USR_CommissionType)
                {
                    case 0:
                        value = trd.Value * Rate / 100;
                        break;
                    case 1:
                        value = trd.Quantity * Rate;
                        break;
                }
            }
            else
            { 
                value = trd.TSCommission;
            }
            return value;
        }

        /// <summary>
        /// Returns 0 when user commissions are off. Type 0 takes a percent of the absolute volume,
        /// type 1 an amount per absolute lot, e.g. 0.05% of 20000 gives 10.
        /// </summary>
        private decimal CalculateUserExchangeCommission(int Quantity, decimal Volume, bool IsClose)
        {
            if (!Settings.USR_UseUserCommission)
                return 0;

            decimal Commission = 0;
            decimal Value = IsClose ? Settings.USR_ExchangeCommissionClose : Settings.USR_ExchangeCommissionOpen;
            switch (Settings.USR_CommissionType)
            {
                case 0:
                    Commission = Math.Abs(Volume) * Value / 100;
                    break;
                case 1:
                    Commission = Math.Abs(Quantity) * Value;
                    break;
            }

            return Commission;
        }

        private decimal CalculateUserBrokerCommission(int Quantity, decimal Volume, bool IsClose)
        {
            if (!Settings.USR_UseUserCommission)
                return 0;

            decimal Commission = 0;
            decimal Value = IsClose ? Settings.USR_BrokerCommissionClose : Settings.USR_BrokerCommissionOpen;
            switch (Settings.USR_CommissionType)
            {
                case 0:
                    Commission = Math.Abs(Volume) * Value / 100;
                    break;
                case 1:
                    Commission = Math.Abs(Quantity) * Value;
                    break;
            }

            return Commission;
        }

        /// <summary>
        /// Sum of the user exchange and broker commissions, so both are 0 when user commissions are
        /// off.
        /// </summary>
        private decimal CalculateUserTradeCommission(int Quantity, decimal Volume, bool IsClose)
        {
            return CalculateUserExchangeCommission(Quantity, Volume, IsClose) + CalculateUserBrokerCommission(Quantity, Volume, IsClose);
        }

        /// <summary>
        /// Returns 0 inside the close window, -1 when no timer is enabled, and otherwise the
        /// seconds until the window starts, capped at 86400. Only the first enabled timer, in order
        /// 1, 2, 3, is checked. Example: time 18:45 with period 300 gives a window of 18:40 to
        /// 18:45; at 18:00 the result is 2400, and at 19:00 it is 86400 - 1200 = 85200, which is
        /// 18:40 the next day.
        /// </summary>
        public int CloseTimerIsReached()
        {
            TimeSpan currentTime = Data.ServerTime;
            int ms = 86400;
            if (Settings.CloseTimer1Enabled)
            {
                TimeSpan timeStart = Settings.CloseTimer1Value.Subtract(new TimeSpan(0, 0, Settings.CloseTimer1Period));
                TimeSpan timeEnd = Settings.CloseTimer1Value;
                if (currentTime >= timeStart && currentTime <= timeEnd)
                    return 0;
                else if (currentTime < timeStart)
                    ms = Math.Min(ms, Convert.ToInt32((timeStart - currentTime).TotalSeconds));
                else if (currentTime > timeEnd)
                    ms = Math.Min(ms, 24 * 60 * 60 - Convert.ToInt32((currentTime - timeStart).TotalSeconds));
            }
            else if (Settings.CloseTimer2Enabled)
            {
                TimeSpan timeStart = Settings.CloseTimer2Value.Subtract(new TimeSpan(0, 0, Settings.CloseTimer2Period));
                TimeSpan timeEnd = Settings.CloseTimer2Value;
                if (currentTime >= timeStart && currentTime <= timeEnd)
                    return 0;
                else if (currentTime < timeStart)
                    ms = Math.Min(ms, Convert.ToInt32((timeStart - currentTime).TotalSeconds));
                else if (currentTime > timeEnd)
                    ms = Math.Min(ms, 24 * 60 * 60 - Convert.ToInt32((currentTime - timeStart).TotalSeconds));
            }
            else if (Settings.CloseTimer3Enabled)
            {
                TimeSpan timeStart = Settings.CloseTimer3Value.Subtract(new TimeSpan(0, 0, Settings.CloseTimer3Period));
                TimeSpan timeEnd = Settings.CloseTimer3Value;
                if (currentTime >= timeStart && currentTime <= timeEnd)
                    return 0;
                else if (currentTime < timeStart)
                    ms = Math.Min(ms, Convert.ToInt32((timeStart - currentTime).TotalSeconds));
                else if (currentTime > timeEnd)
                    ms = Math.Min(ms, 24 * 60 * 60 - Convert.ToInt32((currentTime - timeStart).TotalSeconds));
            }
            else
                ms = -1;

            return ms;
        }

        /// <summary>
        /// Parses with any number style in the current UI culture, so the decimal separator follows
        /// that culture; an empty or unparsable string gives 0.
        /// </summary>
        public decimal toDecimal(string str)
        {
            if (str == string.Empty)
                return 0;

            decimal v = 0;
            decimal.TryParse(str, System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.CurrentUICulture, out v);
            return v;
        }
        /// <summary>
        /// Parses with the current culture's integer rules; an empty or unparsable string, or one
        /// out of int range, gives 0.
        /// </summary>
        public int toInt(string str)
        {
            if (str == string.Empty)
                return 0;

            int v = 0;
            int.TryParse(str, out v);
            return v;
        }

        /// <summary>
        /// Dividing by one with 28 decimal places removes trailing zeros from the decimal's scale
        /// without changing its value, e.g. 1.500 becomes 1.5.
        /// </summary>
        public decimal Normalize(decimal value)
        {
            return value / 1.0000000000000000000000000000M;
        }

        /// <summary>
        /// Floors to the price step, e.g. 101.27 with step 0.05 gives 101.25; missing info or a
        /// non-positive step returns the value unchanged.
        /// </summary>
        public decimal FloorToStepPrice(decimal value)
        {
            ISecurityInfo SInfo = Data.getSecurityInfo();
            if (SInfo == null || SInfo.StepPrice <= 0)
                return value;

            return Math.Floor(value / SInfo.StepPrice) * SInfo.StepPrice;
        }
        /// <summary>
        /// Rounds half-to-even to the price step, e.g. 101.25 with step 0.5 gives 101.0, and 101.75
        /// gives 102.0.
        /// </summary>
        public decimal RoundToStepPrice(decimal value)
        {
            ISecurityInfo SInfo = Data.getSecurityInfo();
            if (SInfo == null || SInfo.StepPrice <= 0)
                return value;

            return Math.Round(value / SInfo.StepPrice) * SInfo.StepPrice;
        }

        /// <summary>
        /// Rounds to the instrument's decimal places plus precision, e.g. scale 2 with precision 2
        /// keeps four decimals.
        /// </summary>
        public decimal RoundToScalePrice(decimal value, int precision = 0)
        {
            ISecurityInfo SInfo = Data.getSecurityInfo();
            if (SInfo == null)
                return value;

            return Math.Round(value, SInfo.Scale + precision);
        }

        /// <summary>
        /// Formats with the instrument's decimal places, or with the culture's default number of
        /// digits when the scale is 0 or unknown.
        /// </summary>
        public string PriceToString(decimal value)
        {
            ISecurityInfo SInfo = Data.getSecurityInfo();
            if (SInfo == null || SInfo.Scale <= 0)
                return value.ToString("F");

            return value.ToString("F" + SInfo.Scale);
        }


        /// <summary>
        /// Immutable quote level: side, price and quantity, set once in the constructor.
        /// </summary>
        public class QuotesData : IPriceQuantity
        {
            public QuotesSide Side { get; }
            public decimal Price { get; }
            public int Quantity { get; }

            public QuotesData(QuotesSide Side, decimal Price, int Quantity)
            {
                this.Side = Side;
                this.Price = Price;
                this.Quantity = Quantity;
            }
        }

        /// <summary>
        /// Immutable trade record used for the split and synthetic trades built in
        /// GetTradesListOfPosition.
        /// </summary>
        public class vTrade : ITrade
        {
            public long TradeNum { get; }
            public long OrderNum { get; }
            public long TransID { get; }
            public decimal Price { get; }
            public Operation Operation { get; }
            public int Quantity { get; }
            public DateTime DateTime { get; }
            public decimal Value { get; }
            public string ClientCode { get; }
            public string Account { get; }
            public string SecCode { get; }
            public string ClassCode { get; }
            public decimal ClearingCommission { get; }
            public decimal ExchangeCommission { get; }
            public decimal TechCenterCommission { get; }
            public decimal BrokerCommission { get; }
            public decimal TSCommission { get; }
            public string FirmId { get; }

            public vTrade(long TradeNum, long OrderNum, long TransID, decimal Price, Operation Operation, int Quantity, DateTime DateTime, decimal Value, string Account,
                string ClientCode, string ClassCode, string SecCode,
                decimal ClearingCommission, decimal ExchangeCommission, decimal TechCenterCommission, decimal BrokerCommission, string FirmId)
            {
                this.TradeNum = TradeNum;
                this.OrderNum = OrderNum;
                this.TransID = TransID;
                this.Price = Price;
                this.Operation = Operation;
                this.Quantity = Quantity;
                this.DateTime = DateTime;
                this.Value = Value;
                this.ClientCode = ClientCode;
                this.Account = Account;
                this.SecCode = SecCode;
                this.ClassCode = ClassCode;
                this.ClearingCommission = ClearingCommission;
                this.ExchangeCommission = ExchangeCommission;
                this.TechCenterCommission = TechCenterCommission;
                this.BrokerCommission = BrokerCommission;
                // TSCommission is derived as clearing plus exchange plus tech-center commission;
                // the broker commission is kept separately and is not included.
                this.TSCommission = ClearingCommission + ExchangeCommission + TechCenterCommission;
                this.FirmId = FirmId;
            }
        }

        /// <summary>
        /// Side of a quote level; Bid is 0 and Offer is 1.
        /// </summary>
        public enum QuotesSide : int
        {
            Bid = 0,
            Offer = 1,
        }
    }
}
