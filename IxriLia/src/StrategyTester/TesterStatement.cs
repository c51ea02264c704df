/*
 * Holds one computed tester variant (its trades, the full trades built from them, the log and the
 * capital curve) and turns them into report figures. The constructor wraps each list in a
 * PagedList of 100 rows and builds the full trades with MakeFullTrades, which groups trades by
 * following the net position. GetStatistic reads the capital points, trades and full trades to
 * fill numbered report rows. FillGroup fills the same block of figures once for winning trades and
 * once for losing ones.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using IxriLia.Components.Log;
using IxriLia.Dialogs.Components;
using StrategyInterface;

namespace IxriLia.StrategyTester
{
    /// <summary>
    /// Результат расчета одного варианта тестирования: сделки, полные сделки, лог и капитал
    /// </summary>
    public class TesterStatement
    {
        private const int DefaultPageSize = 100;

        public StatementType StType { get; }
        public TesterConfig Config { get; }
        public bool IsEmpty { get; }
        public DateTime BeginDate { get; }
        public DateTime EndDate { get; }
        public StatementCapital[] Capital { get; }
        public PagedList<ITrade> Trades { get; }
        public PagedList<FullTrade> FTrades { get; }
        public PagedList<LogRow> Log { get; }

        /// <summary>Название варианта в списках выбора</summary>
        public string Description
        {
            get
            {
                switch (StType)
                {
                    case StatementType.LongAndShort: return "Лонг и шорт";
                    case StatementType.LongOnly: return "Только лонг";
                    case StatementType.ShortOnly: return "Только шорт";
                    // Any value other than the three above, buy-and-hold included, gets this name.
                    default: return "Купил и держи";
                }
            }
        }

        public string TradesPageNavigator => $"{Trades.CurrentPageNumber}/{Trades.TotalPages}";
        public string FTradesPageNavigator => $"{FTrades.CurrentPageNumber}/{FTrades.TotalPages}";
        public string LogPageNavigator => $"{Log.CurrentPageNumber}/{Log.TotalPages}";

        /// <summary>Пустой отчет (вариант не рассчитывался)</summary>
        public TesterStatement(StatementType StType, TesterConfig Config)
            : this(StType, new LogRow[0], new ITrade[0], new StatementCapital[0], Config, DateTime.MinValue, DateTime.MinValue)
        {
            // Set after the chained constructor has run with empty arrays and DateTime.MinValue
            // dates. GetStatistic checks it and returns only blank rows.
            IsEmpty = true;
        }

        public TesterStatement(StatementType StType, LogRow[] Log, ITrade[] Trades, StatementCapital[] Capital, TesterConfig Config, DateTime BeginDate, DateTime EndDate)
        {
            this.StType = StType;
            this.Config = Config;
            this.BeginDate = BeginDate;
            this.EndDate = EndDate;
            this.Capital = Capital;
            this.Trades = new PagedList<ITrade>(Trades.ToList(), DefaultPageSize);
            // Full trades are built from the passed array, not from the paged list.
            this.FTrades = new PagedList<FullTrade>(MakeFullTrades(Trades, Config.StepPrice), DefaultPageSize);
            this.Log = new PagedList<LogRow>(Log.ToList(), DefaultPageSize);
        }

        /// <summary>
        /// Сделки собираются в полные сделки: от открытия позиции до ее закрытия.
        /// Незакрытая в конце позиция в полные сделки не попадает.
        /// </summary>
        public static List<FullTrade> MakeFullTrades(ITrade[] Trades, decimal StepPrice)
        {
            var result = new List<FullTrade>();
            var open = new List<ITrade>();
            var close = new List<ITrade>();
            int pos = 0;
            // Ordering by time and then by trade number fixes the order of trades that share a
            // timestamp.
            foreach (var t in Trades.OrderBy(a => a.DateTime).ThenBy(a => a.TradeNum))
            {
                int qty = t.Operation == Operation.Buy ? t.Quantity : -t.Quantity;
                // A trade from a flat position, or in the direction of the current one, counts as
                // opening; any other trade counts as closing, even one that crosses zero. E.g. buy
                // 2, sell 1, sell 1 gives pos 2, 1, 0 and one full trade with one opening and two
                // closing trades.
                if (pos == 0 || Math.Sign(qty) == Math.Sign(pos))
                    open.Add(t);
                else
                    close.Add(t);
                pos += qty;
                // A full trade is emitted only when the net position is exactly zero again. The
                // count checks keep a zero-quantity trade, which leaves pos at 0 and lands in
                // open, from producing a full trade with no closing side.
                if (pos == 0 && open.Count > 0 && close.Count > 0)
                {
                    result.Add(new FullTrade(open.ToArray(), close.ToArray(), StepPrice));
                    open.Clear();
                    close.Clear();
                }
            }
            return result;
        }

        /// <summary>
        /// Показатели отчета по номерам строк (ключи 0..59, см. TesterForm.CreateReport)
        /// </summary>
        public Dictionary<int, string> GetStatistic()
        {
            var r = new Dictionary<int, string>();
            // All 60 keys exist up front as empty strings, so the report can index any row. Keys
            // this method never fills, such as 0, 19 and 52 to 59, stay blank.
            for (int i = 0; i < 60; i++) r.Add(i, string.Empty);
            if (IsEmpty) return r;

            CultureInfo ci = CultureInfo.CurrentCulture;
            Func<decimal, string> m = v => v.ToString("N2", ci);
            Func<DateTime, string> d = v => v.ToString("g", ci);

            var ft = FTrades.BaseList.ToList();
            decimal start = Config.StartUpCapital;
            // With no capital points the balance counts as unchanged, so profit is 0.
            decimal finish = Capital.Length > 0 ? Capital.Last().Balance : start;
            decimal profit = finish - start;
            decimal commission = Trades.BaseList.Sum(t => t.TSCommission + t.BrokerCommission);
            // Years are counted as 365-day spans between the report dates.
            double years = (EndDate - BeginDate).TotalDays / 365.0;

            r[1] = m(profit);
            r[2] = m(start != 0 ? profit / start * 100 : 0);
            // A simple yearly return, not a compounded one. E.g. start 100000 and finish 110000
            // over 730 days give 10% at r[2] and 10 / 2 = 5% here.
            r[3] = m(start != 0 && years > 0 ? profit / start * 100 / (decimal)years : 0);
            r[4] = m(ft.Sum(a => a.YIELD_IN_POINTS));
            r[5] = m(start);
            r[6] = m(ft.Where(a => a.YIELD + a.SUM_COMMISSION > 0).Sum(a => a.YIELD + a.SUM_COMMISSION));
            r[7] = m(ft.Where(a => a.YIELD + a.SUM_COMMISSION < 0).Sum(a => a.YIELD + a.SUM_COMMISSION));
            r[8] = m(commission);
            r[9] = m(finish);

            if (Capital.Length > 0)
            {
                var max = Capital.OrderByDescending(a => a.Balance).First();
                var min = Capital.OrderBy(a => a.Balance).First();
                r[10] = m(max.Balance); r[11] = d(max.Date);
                r[12] = m(min.Balance); r[13] = d(min.Date);
                // Наибольшее падение капитала от предыдущего максимума
                decimal peak = Capital[0].Balance, dd = 0, ddp = 0; DateTime ddDate = Capital[0].Date;
                foreach (var c in Capital)
                {
                    // The peak starts at the first balance, and ddp is taken against the peak at
                    // the time of the deepest fall. E.g. balances 100, 120, 90, 130, 110 give
                    // falls of 0, 0, 30, 0, 20, so dd is 30, ddp is 30 / 120 = 25% and the date is
                    // that of the 90 point.
                    peak = Math.Max(peak, c.Balance);
                    if (peak - c.Balance > dd)
                    {
                        dd = peak - c.Balance;
                        ddp = peak != 0 ? dd / peak * 100 : 0;
                        ddDate = c.Date;
                    }
                }
                r[14] = m(dd); r[15] = m(ddp); r[16] = dd > 0 ? d(ddDate) : string.Empty;
                // Net profit divided by the largest drawdown, left blank when there was none.
                r[49] = dd > 0 ? m(profit / dd) : string.Empty;
            }

            var win = ft.Where(a => a.YIELD > 0).ToList();
            // A trade with zero yield counts as a loss.
            var loss = ft.Where(a => a.YIELD <= 0).ToList();
            r[17] = ft.Count.ToString();
            r[18] = $"{win.Count}/{loss.Count}";
            FillGroup(r, 20, win, ft);
            FillGroup(r, 33, loss, ft);

            decimal grossWin = win.Sum(a => a.YIELD), grossLoss = Math.Abs(loss.Sum(a => a.YIELD));
            decimal avgWin = win.Count > 0 ? grossWin / win.Count : 0, avgLoss = loss.Count > 0 ? grossLoss / loss.Count : 0;
            r[46] = grossLoss != 0 ? m(grossWin / grossLoss) : string.Empty;
            r[47] = avgLoss != 0 ? m(avgWin / avgLoss) : string.Empty;
            r[48] = ft.Count > 0 ? m((decimal)win.Count / ft.Count * 100) : string.Empty;
            r[50] = avgWin != 0 && win.Count > 0 ? m(win.Max(a => a.YIELD) / avgWin) : string.Empty;
            // Пессимистичная норма прибыли: ((W - √W) * средняя прибыль) / ((L + √L) * средний убыток)
            decimal pw = (decimal)(win.Count - Math.Sqrt(win.Count)) * avgWin, pl = (decimal)(loss.Count + Math.Sqrt(loss.Count)) * avgLoss;
            // E.g. 4 wins averaging 100 and 9 losses averaging 50 give (4 - 2) * 100 = 200 against
            // (9 + 3) * 50 = 600, a ratio of 0.33. With no losses pl is 0 and the row stays blank.
            r[51] = pl != 0 ? m(pw / pl) : string.Empty;
            return r;
        }

        /// <summary>Блок показателей прибыльных (или убыточных) сделок, начиная с ключа k</summary>
        private static void FillGroup(Dictionary<int, string> r, int k, List<FullTrade> g, List<FullTrade> all)
        {
            CultureInfo ci = CultureInfo.CurrentCulture;
            Func<decimal, string> m = v => v.ToString("N2", ci);
            // Yield as a percentage of OPEN_VOLUME, or 0 when the volume is 0.
            Func<FullTrade, decimal> pct = a => a.OPEN_VOLUME != 0 ? a.YIELD / a.OPEN_VOLUME * 100 : 0;
            r[k] = g.Count.ToString();
            r[k + 1] = g.Count(a => a.OPERATION_TYPE == OprationType.Long).ToString();
            r[k + 2] = g.Count(a => a.OPERATION_TYPE == OprationType.Short).ToString();
            // Серия: наибольшее число таких сделок подряд
            int run = 0, best = 0;
            // Finds the longest unbroken run of members of g in the order of all, checking
            // membership with Contains. E.g. win, win, loss, win gives 2 for wins and 1 for
            // losses.
            foreach (var a in all) { run = g.Contains(a) ? run + 1 : 0; best = Math.Max(best, run); }
            r[k + 3] = best.ToString();
            // With an empty group only the count, long, short and run rows are filled; the rest of
            // the block stays blank.
            if (g.Count == 0) return;
            r[k + 4] = m(g.Average(a => a.YIELD)); r[k + 5] = m(g.Average(pct)); r[k + 6] = m(g.Average(a => a.YIELD_IN_POINTS));
            // Ordering by absolute value makes Last the largest move and First the smallest, so
            // for losses this row holds the deepest loss.
            r[k + 7] = m(g.Select(a => a.YIELD).OrderBy(Math.Abs).Last());
            r[k + 8] = m(g.Select(pct).OrderBy(Math.Abs).Last()); r[k + 9] = m(g.Select(a => a.YIELD_IN_POINTS).OrderBy(Math.Abs).Last());
            r[k + 10] = m(g.Select(a => a.YIELD).OrderBy(Math.Abs).First()); r[k + 11] = m(g.Select(pct).OrderBy(Math.Abs).First()); r[k + 12] = m(g.Select(a => a.YIELD_IN_POINTS).OrderBy(Math.Abs).First());
        }
    }
}
