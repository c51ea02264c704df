/*
 * Loads bar and indicator history for a strategy test, either from a semicolon-separated history
 * file or from the connector, and wraps the result in a TesterData object that can also serve
 * paged tables of bars with indicator columns. LoadDataAsync first turns the strategy settings
 * into a list of IndicatorData with one entry per Id. It then loads, filters and aligns the data
 * on a background task and hands the finished TesterData to the callback from a continuation. The
 * indicator objects are shared: the task changes them through SetValues and SetRightShift before
 * the TesterData that holds them is built. The constructor fills in the date range, time frame and
 * price step, and estimates the step from the bars when the connector has no security info.
 * getFrames, HasPage and getPageCount all page over Candles with the same arithmetic.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Connector;
using StrategyInterface;
using System.Globalization;
using System.Windows.Forms;
using System.Threading.Tasks;
using System.Threading;
using static IxriLia.Connector.ConnectorHelper;

namespace IxriLia.StrategyTester
{
    /// <summary>
    /// Every exit of LoadDataAsync, failures included, builds its result through the constructor
    /// below, and the candle array and indicator list are stored as passed in.
    /// </summary>
    public class TesterData
    {
        private TesterDataConfig Config;

        /// <summary>
        /// Messages collected while loading. A result built on a failure path carries them with an
        /// empty bar array and an empty indicator list.
        /// </summary>
        public string[] Errors { get; }
        public string SecCode { get; }

        public DateTime BeginDate { get; }
        public DateTime EndDate { get; }
        /// <summary>
        /// Minimum price increment. It is the security's own value when the connector knows the
        /// instrument, otherwise the smallest gap between distinct prices in the first 100 bars.
        /// </summary>
        public decimal StepPrice { get; private set; }
        /// <summary>
        /// Number of decimal places getFrames uses when it formats prices through the "F" + Scale
        /// format string.
        /// </summary>
        public int Scale { get; private set; }
        public ICandleInfo[] Candles { get; }
        public List<IndicatorData> Indicators { get; }
        public int TimeFrame { get; }
        public string StrategyName { get; }
        /// <summary>
        /// The settings object from the config, shared as is and not copied.
        /// </summary>
        public Settings_item Settings { get; }

        /// <summary>
        /// Failure paths pass an empty bar array. BeginDate and EndDate then fall back to the
        /// configured range instead of the first and last bar times.
        /// </summary>
        public TesterData(TesterDataConfig Config, ICandleInfo[] Candles, List<IndicatorData> Indicators, string[] Errors)
        {
            this.Config = Config;
            this.Settings = Config.Settings;
            this.SecCode = Config.Settings.SecCode;
            this.Candles = Candles;
            this.Indicators = Indicators;
            this.BeginDate = Candles.Length == 0 ? Config.BeginDate : Candles.First().DateTime;
            this.EndDate = Candles.Length == 0 ? Config.EndDate : Candles.Last().DateTime;
            this.Errors = Errors;
            // The time frame is estimated from at most the first ten bars, so with no bars
            // GetTimeFrame receives an empty sample.
            this.TimeFrame = Components.TradeHelper.GetTimeFrame(Candles.Take(10).ToArray());
            this.StrategyName = Config.Settings.DGStrategyName;

            // A null answer from the shared connector, meaning the instrument is unknown to it,
            // sends step and scale to the estimate from bars.
            ISecurityInfo security = Connector.ConnectorHelper.Connector.getSecurityInfo(Config.Settings.ClassCode, Config.Settings.SecCode);
            if (security != null)
            {
                this.StepPrice = security.StepPrice;
                this.Scale = security.Scale;
            }
            else
            {
                // Only the first 100 bars are sampled, which bounds the distinct-price sort on
                // long histories.
                var values = CalculateStepPrice(Candles.Take(100).ToArray());
                this.StepPrice = values.Item1;
                this.Scale = values.Item2;
            }
        }
        /// <summary>
        /// Estimates the price step as the smallest difference between neighbouring distinct prices
        /// across Open, High, Low and Close. Example: prices 10.25, 10.5 and 10.75 sort to gaps of
        /// 0.25 and 0.25, so the step is 0.25. With no bars the step is 1 and the scale 0. With a
        /// single distinct price the loop never runs and the step stays decimal.MaxValue.
        /// </summary>
        private static Tuple<decimal, int> CalculateStepPrice(ICandleInfo[] Candles)
        {
            decimal min = 1;
            int scale = 0;
            if (Candles.Length > 0)
            {
                List<decimal> prices = new List<decimal>();
                prices.AddRange(Candles.Select(a => a.Open));
                prices.AddRange(Candles.Select(a => a.High));
                prices.AddRange(Candles.Select(a => a.Low));
                prices.AddRange(Candles.Select(a => a.Close));
                // Distinct removes equal prices, so no neighbouring gap can be zero.
                prices = prices.Distinct().ToList();
                prices.Sort();
                decimal curentmin = decimal.MaxValue;
                for (int i = 1; i < prices.Count; i++)
                {
                    curentmin = Math.Min(curentmin, prices[i] - prices[i - 1]);
                }
                min = curentmin;
                // The fourth int from decimal.GetBits holds the scale in bits 16 to 23; shifting
                // right by 16 and masking with 0x1F reads it. Only the four smallest distinct
                // prices are checked, and the stored scale counts trailing zeros: 10.50 reports 2
                // while 10.5 reports 1. The largest of these wins.
                scale = Enumerable.Max(prices.Take(4).Select(p => decimal.GetBits(p)[3] >> 16 & 0x001F));
            }
            // The step is passed through Normalize on every path, including the default of 1 used
            // when there are no bars.
            min = Normalize(min);
            return new Tuple<decimal, int>(min, scale);
        }

        /// <summary>
        /// Checks that the 1-based pageNumber lies within ceil(count / pageSize). Example: 25 bars
        /// with pageSize 10 give 3 pages, so pages 1 to 3 return true and 0 or 4 return false. With
        /// no bars there are no pages, so every page number returns false.
        /// </summary>
        public bool HasPage(int pageNumber, int pageSize)
        {
            int recordsCount = this.Candles == null ? 0 : this.Candles.Count();
            int pageCount = recordsCount <= 0 ? 0 : (int)Math.Ceiling((double)recordsCount / pageSize);
            return (pageNumber > 0 && !(pageNumber > pageCount));
        }
        /// <summary>
        /// Same check as the overload above, but it counts only the bars that pass filter, so the
        /// page count can be smaller than for all bars.
        /// </summary>
        public bool HasPage(int pageNumber, int pageSize, Func<ICandleInfo, bool> filter)
        {
            int recordsCount = this.Candles == null ? 0 : this.Candles.Where(filter).Count();
            int pageCount = recordsCount <= 0 ? 0 : (int)Math.Ceiling((double)recordsCount / pageSize);
            return (pageNumber > 0 && !(pageNumber > pageCount));
        }
        /// <summary>
        /// Rounds up so a partial last page counts: 21 bars with pageSize 10 give 3 pages.
        /// </summary>
        public int getPageCount(int pageSize)
        {
            int recordsCount = this.Candles == null ? 0 : this.Candles.Count();
            return recordsCount <= 0 ? 0 : (int)Math.Ceiling((double)recordsCount / pageSize);
        }
        /// <summary>
        /// Counts only the bars that pass the filter, and the filter runs over every bar on each
        /// call.
        /// </summary>
        public int getPageCount(int pageSize, Func<ICandleInfo, bool> filter)
        {
            int recordsCount = this.Candles == null ? 0 : this.Candles.Where(filter).Count();
            return recordsCount <= 0 ? 0 : (int)Math.Ceiling((double)recordsCount / pageSize);
        }

        /// <summary>
        /// Builds one page of bars as a DataTable of strings. The columns are date, security code,
        /// formatted OHLC, volume, then one column per non-price indicator named by its Id.
        /// Indicator values are paged by the same index as the bars, so row i pairs bar i with the
        /// indicator's value i. That pairing holds because loading aligned the indicators to the
        /// bars.
        /// </summary>
        public DataTable getFrames(int pageNumber, int pageSize)
        {
            // Working on a copy means removing the price indicator leaves the shared Indicators
            // list unchanged.
            List<IndicatorData> indicators = this.Indicators.ToList();
            // The price indicator repeats the OHLCV columns, so it gets no column of its own; only
            // the first Price indicator found is removed.
            IndicatorData price = indicators.FirstOrDefault(a => a.Itype == IndicatorType.Price);
            if (price != null) indicators.Remove(price);
            int recordsCount = this.Candles == null ? 0 : this.Candles.Count();
            List<ICandleInfo> priceValues = new List<ICandleInfo>();
            // Keyed by indicator Id, which also becomes the column name. LoadDataAsync keeps one
            // indicator per Id, so the Add below does not meet a duplicate key.
            Dictionary<string, IIndicatorValueEx[]> indicatorValues = new Dictionary<string, IIndicatorValueEx[]>();
            if (recordsCount > 0)
            {
                // Page N skips (N - 1) * pageSize items: with pageSize 50, page 3 holds bars 100
                // to 149. The page 1 branch is the same as Skip(0). A page past the end yields no
                // rows, but the columns are still created.
                priceValues.AddRange(pageNumber == 1 ? this.Candles.Skip(0).Take(pageSize).ToList() : this.Candles.Skip((pageNumber - 1) * pageSize).Take(pageSize).ToList());
                foreach (IndicatorData data in indicators)
                {
                    List<IIndicatorValueEx> values = new List<IIndicatorValueEx>();
                    // Indicator values are cut with the same offsets as the bars, so an indicator
                    // with fewer values gives short arrays near the end.
                    values.AddRange(pageNumber == 1 ? data.Values.Skip(0).Take(pageSize).ToList() : data.Values.Skip((pageNumber - 1) * pageSize).Take(pageSize).ToList());
                    indicatorValues.Add(data.Id, values.ToArray());
                }
            }
            // The column set is fixed per call: seven price columns plus one per indicator that
            // has values on this page.
            DataTable dt = new DataTable();
            dt.Columns.Add("Дата");
            dt.Columns.Add("Код");
            dt.Columns.Add("Open");
            dt.Columns.Add("High");
            dt.Columns.Add("Low");
            dt.Columns.Add("Close");
            dt.Columns.Add("Volume");
            foreach (var d in indicatorValues)
            {
                dt.Columns.Add(d.Key);
            }
            for (int i = 0; i < priceValues.Count; i++)
            {
                var newarr = new List<string>();
                // Date and Volume use the current culture's default formatting, while the prices
                // use the fixed decimals taken from Scale.
                newarr.Add(priceValues[i].DateTime.ToString());
                newarr.Add(SecCode);
                // Fixed-point format with Scale decimals: with Scale 2, the price 101.5 is shown
                // as 101.50.
                newarr.Add(priceValues[i].Open.ToString("F" + Scale));
                newarr.Add(priceValues[i].High.ToString("F" + Scale));
                newarr.Add(priceValues[i].Low.ToString("F" + Scale));
                newarr.Add(priceValues[i].Close.ToString("F" + Scale));
                newarr.Add(priceValues[i].Volume.ToString());
                foreach (var kv in indicatorValues)
                {
                    // A multi-curve indicator is shown as one cell, with its curve values joined
                    // by "; ". If an indicator has fewer values on this page than there are bars,
                    // the missing cells stay empty.
                    newarr.Add(i < kv.Value.Length ? string.Join("; ", kv.Value[i].Values.Select(a => a.Value).ToArray()) : string.Empty);
                }
                dt.Rows.Add(newarr.ToArray());
            }
            return dt;
        }

        /// <summary>
        /// Builds the indicator list from the settings on the calling thread, then loads and
        /// post-processes the data on a background task started with cToken. A non-empty filePath
        /// selects the history file; an empty one selects the connector. When the task ends without
        /// cancellation, progress gets 100 and callback gets the TesterData. After cancellation
        /// progress gets 0 and callback is not called.
        /// </summary>
        public static void LoadDataAsync(TesterDataConfig Config, Action<TesterData> callback, CancellationToken cToken, Action<int> progress, string filePath)
        {
            string SecCode = Config.Settings.SecCode;
            List<IndicatorData> Indicators = new List<IndicatorData>();
            //  Преобразуем конфигурацию стратегии в данные индикаторов для инициализации тестирования
            //---------------------------------------------------------------------
            if (Config.Settings.StrategyControls != null && Config.Settings.StrategyConfig != null)
            {
                // Only controls of type S_GraphID_TextBox refer to chart indicators.
                // CustomIndicator is kept only for custom strategies and becomes Nothing
                // otherwise. For custom strategies the number comes from the control name's first
                // '_' part, with "CustomIndicator" removed, and is parsed as an int. A name
                // without a number there makes Convert.ToInt32 throw.
                foreach (var data in Config.Settings.StrategyControls.Where(a => a.Value is StrategyInterface.S_GraphID_TextBox).Select(a => new
                {
                    ControlName = a.Key,
                    Itype = ((StrategyInterface.S_GraphID_TextBox)a.Value).Itype == StrategyInterface.IndicatorType.CustomIndicator && !Config.Settings.IsCustomStrategy
                        ? StrategyInterface.IndicatorType.None
                        : ((StrategyInterface.S_GraphID_TextBox)a.Value).Itype,
                    CustomIndicatorID = ((StrategyInterface.S_GraphID_TextBox)a.Value).Itype == StrategyInterface.IndicatorType.CustomIndicator && Config.Settings.IsCustomStrategy
                        ? Convert.ToInt32(a.Key.Split('_')[0].Replace("CustomIndicator", ""))
                        : 0
                }).ToArray())
                {
                    // The control's value is cast to string and becomes the indicator Id. The
                    // control name is passed as the first argument, together with the resolved
                    // type and custom number.
                    string id = (string)Config.Settings.getControlValue(data.ControlName);
                    Indicators.Add(new IndicatorData(data.ControlName, id, data.Itype, data.CustomIndicatorID, Config.Settings.CustomStrategyConfigId));
                }
            }
            // UseStops is cast to UseStopsType and compared with each listed mode that uses a
            // stop; any other mode adds no stop indicator.
            if ((UseStopsType)Config.Settings.UseStops == UseStopsType.Stop || (UseStopsType)Config.Settings.UseStops == UseStopsType.StopProtection || (UseStopsType)Config.Settings.UseStops == UseStopsType.StopTrailIndicator || (UseStopsType)Config.Settings.UseStops == UseStopsType.TakeStopProtect || (UseStopsType)Config.Settings.UseStops == UseStopsType.TakeStopTrail || (UseStopsType)Config.Settings.UseStops == UseStopsType.TakeStopTrailProtect)
            {

                // The stop indicator is added only when UseStopIndicator is set, StopIndicator is
                // not empty, and no strategy control already supplies an indicator with that Id.
                if (Config.Settings.UseStopIndicator && Config.Settings.StopIndicator != string.Empty && !Indicators.Any(a => a.Id == Config.Settings.StopIndicator))
                {
                    IndicatorType itype = IndicatorType.None;
                    // StopLossIndicatorID picks the type: 3 and 4 both give ChandelierExit, 9 to
                    // 12 all give Price, and any value outside 1 to 12 leaves None.
                    switch (Config.Settings.StopLossIndicatorID)
                    {
                        case 1:
                            itype = IndicatorType.Fractals;
                            break;
                        case 2:
                            itype = IndicatorType.ATR;
                            break;
                        case 3:
                            itype = IndicatorType.ChandelierExit;
                            break;
                        case 4:
                            itype = IndicatorType.ChandelierExit;
                            break;
                        case 5:
                            itype = IndicatorType.Envelopes;
                            break;
                        case 6:
                            itype = IndicatorType.Ichimoku;
                            break;
                        case 7:
                            itype = IndicatorType.ParabolicSAR;
                            break;
                        case 8:
                            itype = IndicatorType.PriceChannel;
                            break;
                        case 9:
                            itype = IndicatorType.Price;
                            break;
                        case 10:
                            itype = IndicatorType.Price;
                            break;
                        case 11:
                            itype = IndicatorType.Price;
                            break;
                        case 12:
                            itype = IndicatorType.Price;
                            break;
                    }
                    // Added under the fixed name "StopIndicator" with custom indicator number 0.
                    Indicators.Add(new IndicatorData("StopIndicator", Config.Settings.StopIndicator, itype, 0, Config.Settings.CustomStrategyConfigId));
                }
            }
            // The take indicator has its own mode list. StopTrailIndicator and the three TakeStop
            // modes appear in both lists, so they can add both a stop and a take indicator.
            if ((UseStopsType)Config.Settings.UseStops == UseStopsType.TakeProfit || (UseStopsType)Config.Settings.UseStops == UseStopsType.StopTrailIndicator || (UseStopsType)Config.Settings.UseStops == UseStopsType.TakeStopProtect || (UseStopsType)Config.Settings.UseStops == UseStopsType.TakeStopTrail || (UseStopsType)Config.Settings.UseStops == UseStopsType.TakeStopTrailProtect)
            {
                // The same three conditions as for the stop indicator, with the Id also checked
                // against a stop indicator just added.
                if (Config.Settings.UseTakeIndicator && Config.Settings.TakeIndicator != string.Empty && !Indicators.Any(a => a.Id == Config.Settings.TakeIndicator))
                {
                    IndicatorType itype = IndicatorType.None;
                    // TakeProfitIndicatorID uses the same number-to-type mapping as the stop
                    // switch above.
                    switch (Config.Settings.TakeProfitIndicatorID)
                    {
                        case 1:
                            itype = IndicatorType.Fractals;
                            break;
                        case 2:
                            itype = IndicatorType.ATR;
                            break;
                        case 3:
                            itype = IndicatorType.ChandelierExit;
                            break;
                        case 4:
                            itype = IndicatorType.ChandelierExit;
                            break;
                        case 5:
                            itype = IndicatorType.Envelopes;
                            break;
                        case 6:
                            itype = IndicatorType.Ichimoku;
                            break;
                        case 7:
                            itype = IndicatorType.ParabolicSAR;
                            break;
                        case 8:
                            itype = IndicatorType.PriceChannel;
                            break;
                        case 9:
                            itype = IndicatorType.Price;
                            break;
                        case 10:
                            itype = IndicatorType.Price;
                            break;
                        case 11:
                            itype = IndicatorType.Price;
                            break;
                        case 12:
                            itype = IndicatorType.Price;
                            break;
                    }
                    // Added under the fixed name "TakeIndicator" with custom indicator number 0.
                    Indicators.Add(new IndicatorData("TakeIndicator", Config.Settings.TakeIndicator, itype, 0, Config.Settings.CustomStrategyConfigId));
                }
            }
            // Keeps the first indicator for each Id, in list order. The Id-keyed dictionaries
            // built later, and the one in getFrames, depend on the Ids being unique.
            Indicators = Indicators.GroupBy(a => a.Id).Select(g => g.First()).ToList();
            // The rest runs on a thread pool task. Every return inside the lambda, including the
            // error returns, goes through the continuation below. Null is returned only after a
            // cancellation check, and in that case the continuation does not read the result.
            Task<TesterData>.Factory.StartNew(() =>
            {
                //  Свеча - массив объектов типа ICandleInfo
                List<ICandleInfo> Candles = new List<ICandleInfo>();
                List<string> errors = new List<string>();
                // Progress starts at 0 before any loading.
                progress?.Invoke(0);
                //  Проверяем чтобы были доступны данные по свечам (в индикаторе объекта Price)
                if (Indicators.Count == 0 || !Indicators.Any(a => a.Itype == IndicatorType.Price))
                {
                    errors.Add("Тестирование данной стратегии не поддерживается.");
                    // Without a Price indicator there are no bars to test on, so an empty result
                    // with this message is returned at once.
                    return new TesterData(Config, new ICandleInfo[] { }, new List<IndicatorData>(), errors.ToArray());
                }
                int timeframe;
                //  Если указан путь к файлу, то загружаем из файла
                //---------------------------------------------------------------------
                if (filePath != string.Empty)
                {
                    //  Загружаем из файла
                    //---------------------------------------------------------------------
                    try
                    {
                        // A path that does not exist produces no bars and no error here; the
                        // empty-range message further down reports it.
                        if (System.IO.File.Exists(filePath))
                        {
                            // One value list per indicator Id. File columns whose header equals an
                            // Id fill these lists.
                            Dictionary<string, List<IIndicatorValueEx>> indicatorVals = new Dictionary<string, List<IIndicatorValueEx>>();
                            foreach (var i in Indicators)
                            {
                                indicatorVals.Add(i.Id, new List<IIndicatorValueEx>());
                            }

                            var priceIndicator = Indicators.FirstOrDefault(a => a.Itype == IndicatorType.Price);
                            // The first Price indicator takes its values from each row's OHLCV
                            // fields rather than from a column of its own.
                            string PriceIndicatorID = priceIndicator != null ? priceIndicator.Id : string.Empty;
                            using (System.IO.StreamReader stream = new System.IO.StreamReader(filePath))
                            {
                                string line = stream.ReadLine();
                                // The first line is the header: angle brackets are stripped and
                                // names are split on ';', so <DATE> becomes DATE. Field positions
                                // are looked up in this list with IndexOf.
                                List<string> Columns = line.Replace("<", "").Replace(">", "").Split(Char.Parse(";")).ToList();
                                while ((line = stream.ReadLine()) != null)
                                {
                                    // Cancellation is checked once per data row, and returning
                                    // null ends the task.
                                    if (cToken.IsCancellationRequested)
                                    {
                                        return null;
                                    }
                                    string[] rows = line.Split(Char.Parse(";"));
                                    // Rows whose field count differs from the header's are skipped
                                    // without an error.
                                    if (Columns.Count == rows.Length)
                                    {
                                        string TICKER = string.Empty;
                                        decimal O = default(decimal), H = default(decimal), L = default(decimal), C = default(decimal), V = default(decimal);
                                        string DATE = rows.ElementAtOrDefault(Columns.IndexOf("DATE"));
                                        string TIME = rows.ElementAtOrDefault(Columns.IndexOf("TIME"));
                                        // DATE must be yyyyMMdd and TIME HHmmss. A five-digit time
                                        // gets a leading zero, so 93000 becomes 093000 and parses
                                        // as 09:30:00. If the DATE or TIME column is missing, the
                                        // value read is null, and the resulting exception goes to
                                        // the catch below.
                                        DateTime datetime = DateTime.ParseExact($"{DATE} {((TIME.Length == 5) ? "0" : "")}{TIME}", "yyyyMMdd HHmmss", System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.AllowWhiteSpaces);
                                        foreach (var c in Columns)
                                        {
                                            // Each header name is handled once per row. Names
                                            // other than the fixed fields feed the indicator list
                                            // with the same Id, if there is one.
                                            switch (c)
                                            {
                                                case "TICKER":
                                                    TICKER = rows.ElementAtOrDefault(Columns.IndexOf("TICKER"));
                                                    break;
                                                case "PER":
                                                    string per = rows.ElementAtOrDefault(Columns.IndexOf("PER"));
                                                    if (per == "D") break;
                                                    var ptf = toInt(per);
                                                    break;
                                                case "OPEN":
                                                    // Numbers are parsed by toDecimal with '.' as the
                                                    // decimal separator, and an empty field becomes 0.
                                                    O = toDecimal(rows.ElementAtOrDefault(Columns.IndexOf("OPEN")));
                                                    break;
                                                case "HIGH":
                                                    H = toDecimal(rows.ElementAtOrDefault(Columns.IndexOf("HIGH")));
                                                    break;
                                                case "LOW":
                                                    L = toDecimal(rows.ElementAtOrDefault(Columns.IndexOf("LOW")));
                                                    break;
                                                case "CLOSE":
                                                    C = toDecimal(rows.ElementAtOrDefault(Columns.IndexOf("CLOSE")));
                                                    break;
                                                case "VOL":
                                                    V = toDecimal(rows.ElementAtOrDefault(Columns.IndexOf("VOL")));
                                                    break;
                                                case "DATE":
                                                    break;
                                                case "TIME":
                                                    break;
                                                default:
                                                    if (indicatorVals.ContainsKey(c))
                                                    {
                                                        // An indicator cell can hold several curves
                                                        // separated by ','. For example, "1.5,2.5" becomes
                                                        // two curve values, 1.5 and 2.5, both flagged true.
                                                        indicatorVals[c].Add(new Connector.DataStructures.IndicatorValue(datetime, rows.ElementAtOrDefault(Columns.IndexOf(c)).Split(',').Select(a => (ICurveValue)new Connector.DataStructures.CurveValue(toDecimal(a), true)).ToArray()));
                                                    }
                                                    break;
                                            }
                                        }
                                        // The first row whose ticker does not match ends the whole
                                        // load with an error. On FORTS a ticker equal to the first
                                        // two characters of SecCode is also accepted, so ticker AB
                                        // matches SecCode ABCD.
                                        if (TICKER != SecCode)
                                        {
                                            if (Config.Settings.Exchange != ExchangeType.FORTS || SecCode.Length <= 0 || TICKER != SecCode.Substring(0, 2))
                                            {
                                                errors.Add("Код бумаги в файле истории не соответствует выбранному инструменту.");
                                                return new TesterData(Config, new ICandleInfo[] { }, new List<IndicatorData>(), errors.ToArray());
                                            }
                                        }
                                        if (PriceIndicatorID != string.Empty)
                                        {
                                            // The price indicator stores the row's values as five
                                            // curves in the order Open, High, Low, Close, Volume,
                                            // normalized like the bar itself.
                                            indicatorVals[PriceIndicatorID].Add(new Connector.DataStructures.IndicatorValue(datetime,
                                                new ICurveValue[] {
                                                    new Connector.DataStructures.CurveValue(Normalize(O), true),
                                                    new Connector.DataStructures.CurveValue(Normalize(H), true),
                                                    new Connector.DataStructures.CurveValue(Normalize(L), true),
                                                    new Connector.DataStructures.CurveValue(Normalize(C), true),
                                                    new Connector.DataStructures.CurveValue(Normalize(V), true)
                                                }));
                                        }
                                        // Bars keep the file's row order, and later steps such as
                                        // keeping the last 500 bars count from the end of that
                                        // order.
                                        Candles.Add(new Connector.DataStructures.CandleInfo(datetime, Normalize(O), Normalize(H), Normalize(L), Normalize(C), Normalize(V)));
                                    }
                                }
                            }
                            // Every indicator gets its collected values with shift 0, including
                            // those with no matching column. An indicator left with no values adds
                            // its own error, but loading goes on.
                            foreach (var ind in Indicators)
                            {
                                ind.SetValues(indicatorVals[ind.Id].ToArray(), 0);
                                if (ind.Values.Length == 0)
                                {
                                    errors.Add($"В файле отсутствуют данные по индикатору {ind.Id}.");
                                }
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        // Any exception while reading or parsing, such as a bad date or number,
                        // ends with a general message and an empty result. The exception details
                        // go only to the log.
                        errors.Add("Ошибка при открытии файла истории.");
                        IxriLia.Components.Log.LogHelper.WarnException(ex.Message, ex);
                        return new TesterData(Config, new ICandleInfo[] { }, new List<IndicatorData>(), errors.ToArray());
                    }
                    //---------------------------------------------------------------------
                }
                //  Загружаем из торговой системы
                //---------------------------------------------------------------------
                else
                {
                    // Without a begin filter the request starts one year before today. Without an
                    // end filter it runs to the start of tomorrow, so today's bars are included.
                    DateTime beginDate = Config.BeginDateFilter == false ? DateTime.Now.Date.AddYears(-1) : Config.BeginDate;
                    DateTime endDate = Config.EndDateFilter == false ? DateTime.Now.Date.AddDays(1) : Config.EndDate;
                    var indicatorCount = 0;
                    // Only the first Price indicator whose shift loads without error supplies the
                    // bars and the base shift; later Price indicators only receive values.
                    bool PriceValuesWasLoaded = false;
                    int candles_shift = 0;
                    foreach (var i in Indicators)
                    {
                        indicatorCount++;
                        if (cToken.IsCancellationRequested)
                        {
                            return null;
                        }
                        string error = string.Empty;
                        if (i.Itype == IndicatorType.Price)
                        {
                            //  Сдвиг дочерних индикаторов прайса
                            //-------------------------------------------------------------
                            int shift = Connector.ConnectorHelper.Connector.getIndicatorShift(i.Id, out error);
                            // If the shift query reports an error, no price data is requested and
                            // the error is collected below.
                            if (error == string.Empty)
                            {
                                //  Загружаем данные
                                //-----------------------------------------------------
                                ICandleInfo[] candles = Connector.ConnectorHelper.Connector.getPriceCandles(i.Id, beginDate, endDate, out error);
                                // The first successful price load becomes the test bars, and
                                // candles_shift keeps its shift for the right-shift step after the
                                // loop.
                                if (PriceValuesWasLoaded == false)
                                {
                                    PriceValuesWasLoaded = true;
                                    candles_shift = shift;
                                    Candles = candles.ToList();
                                }
                                // The price indicator stores each candle as five curves, Open,
                                // High, Low, Close and Volume, together with its own shift.
                                i.SetValues(candles.Select(a => new Connector.DataStructures.IndicatorValue(a.DateTime, new ICurveValue[] { new Connector.DataStructures.CurveValue(a.Open, true), new Connector.DataStructures.CurveValue(a.High, true), new Connector.DataStructures.CurveValue(a.Low, true), new Connector.DataStructures.CurveValue(a.Close, true), new Connector.DataStructures.CurveValue(a.Volume, true) })).ToArray(), shift);
                                //-----------------------------------------------------
                            }
                        }
                        else if (i.Itype == IndicatorType.BidOffer)
                        {
                            // Bid/offer data is read through getPriceCandles. Each candle's High
                            // and Low become the indicator's two curves, with no shift.
                            var prices = Connector.ConnectorHelper.Connector.getPriceCandles(i.Id, beginDate, endDate, out error);
                            i.SetValues(prices.Select(a => new Connector.DataStructures.IndicatorValue(a.DateTime, new ICurveValue[] { new Connector.DataStructures.CurveValue(a.High != decimal.Zero ? a.High : decimal.Zero, true), new Connector.DataStructures.CurveValue(a.Low != decimal.Zero ? a.Low : decimal.Zero, true) })).ToArray(), 0);
                        }
                        else
                        {
                            //  Сдвиг дочерних индикаторов
                            //-------------------------------------------------------------
                            int shift = Connector.ConnectorHelper.Connector.getIndicatorShift(i.Id, out error);
                            // Values are requested only once the shift is known, and the shift is
                            // stored with them.
                            if (error == string.Empty)
                            {
                                i.SetValues(Connector.ConnectorHelper.Connector.getIndicatorValues(i.Id, beginDate, endDate, out error).ToArray(), shift);
                            }
                        }
                        // An error from any step for this indicator is collected, and the loop
                        // moves on to the next indicator.
                        if (error != string.Empty)
                        {
                            errors.Add(error);
                        }
                        // Progress is the share of indicators handled so far, rounded down: with 3
                        // indicators it reports 33, 66 and 100.
                        int percent = Convert.ToInt32(Math.Floor(indicatorCount / (double)Indicators.Count * 100));
                        progress?.Invoke(percent);
                    }
                    // Each indicator's right shift becomes its Shift minus candles_shift: a Shift
                    // of 5 against a base of 2 gives 3. When no price indicator loaded,
                    // candles_shift stays 0 and the right shift equals the Shift.
                    Indicators.ForEach(a => a.SetRightShift(a.Shift - candles_shift));
                }
                //  Фрейм
                timeframe = Components.TradeHelper.GetTimeFrame(Candles.Take(20).ToArray());
                //  Торги до предторгового периода
                if (Config.SkipPreAuctionTrading)
                {
                    // Bars from 18:45 inclusive up to 19:00 exclusive are the ones removed further
                    // down.
                    TimeSpan ev_clearing_b = new TimeSpan(18, 45, 0);
                    TimeSpan ev_clearing_e = new TimeSpan(19, 0, 0);
                    int[] EV_Frames = new int[] { 1, 2, 3, 4, 5, 6, 10, 15, 20, 30, 60, 120 };
                    int[] EV_Frames_Day = new int[] { 1, 2, 3, 4, 5, 6, 15 };
                    // For time frames in EV_Frames, bars before 07:00 are dropped when any bar
                    // starts in hour 7; otherwise bars before 10:00 are dropped. Time frames
                    // outside the list keep every hour.
                    if (EV_Frames.Contains(timeframe))
                    {
                        if (Candles.Any(a => a.DateTime.Hour == 7))
                        {
                            Candles = Candles.Where(a => a.DateTime.Hour >= 7).ToList();
                        }
                        else if (EV_Frames.Contains(timeframe))
                        {
                            Candles = Candles.Where(a => a.DateTime.Hour >= 10).ToList();
                        }
                    }
                    // The 18:45 to 19:00 window is cut only for exchanges other than MICEX, and
                    // only for time frames in EV_Frames_Day.
                    if (Config.Settings.Exchange != ExchangeType.MICEX)
                    {
                        if (EV_Frames_Day.Contains(timeframe))
                        {
                            Candles = Candles.Where(a => a.DateTime.TimeOfDay < ev_clearing_b || a.DateTime.TimeOfDay >= ev_clearing_e).ToList();
                        }
                    }
                }
                //  Окончательная обработка данных
                //---------------------------------------------------------------------
                if (Candles.Count > 0)
                {
                    //  Убираем данные не входящие в заданный диапазон
                    //-------------------------------------------------------------
                    if (Config.BeginDateFilter == true)
                    {
                        // The date filters apply to both sources. For file data this is the only
                        // place where the configured range is enforced.
                        Candles = Candles.Where(a => a.DateTime >= Config.BeginDate).ToList();
                    }
                    if (Config.EndDateFilter == true)
                    {
                        Candles = Candles.Where(a => a.DateTime <= Config.EndDate).ToList();
                    }
                    if (filePath != string.Empty)
                    {
                        // File indicators are cut to the times of the remaining bars, so both
                        // count from the same rows before the 500-bar trim.
                        AlignFileIndicators(Indicators, Candles);
                    }
                    // Only the last 500 bars are kept. File indicators are cut to their own last
                    // 500 values, which match the bars after the alignment above.
                    if (Candles.Count > 500)
                    {
                        // Keeps the newest 500 bars: with 1200 bars, the first 700 are skipped.
                        Candles = Candles.Skip(Candles.Count - 500).ToList();
                        if (filePath != string.Empty)
                        {
                            foreach (var ind in Indicators)
                            {
                                if (ind.Values.Length > 500)
                                {
                                    // Only file indicators are trimmed here; connector indicators
                                    // are rebuilt bar by bar further down.
                                    ind.SetValues(ind.Values.Skip(ind.Values.Length - 500).ToArray(), 0);
                                }
                            }
                        }
                    }
                    //  Удаляем свечи, с пустыми данными. Оставляем только такие с данными по Open, High, Low, Close цене. Volume чтобы был, но может равняться нулю.
                    Candles = Candles.Where(a => a.Open > decimal.Zero && a.Open <= int.MaxValue && a.Close > decimal.Zero && a.Close <= int.MaxValue && a.High > decimal.Zero && a.High <= int.MaxValue && a.Low > decimal.Zero && a.Low <= int.MaxValue && a.Volume >= decimal.Zero && a.Volume < long.MaxValue).ToList();
                    // The filter just above drops bars whose prices are not positive or exceed
                    // int.MaxValue, or whose volume is negative or too large. If no bars remain,
                    // the result is empty with an error. The filter runs after the 500-bar trim,
                    // so the final count can fall below 500.
                    if (Candles.Count == 0)
                    {
                        errors.Add("В заданном интервале не содержится ни одного бара.");
                        return new TesterData(Config, new ICandleInfo[] { }, new List<IndicatorData>(), errors.ToArray());
                    }
                    if (filePath != string.Empty)
                    {
                        // File indicators are aligned a second time because the validity filter
                        // may have removed bars.
                        AlignFileIndicators(Indicators, Candles);
                    }
                    //-------------------------------------------------------------

                    //  Если данные грузились из кластера, то сдвигаем данные дочерних индикаторов
                    //-------------------------------------------------------------
                    if (filePath == string.Empty)
                    {
                        // Connector indicators are rebuilt to hold exactly one value per bar, at
                        // the same index as in Candles.
                        foreach (var i in Indicators)
                        {
                            // Values that share a time collapse to the first one.
                            var dict = i.Values.GroupBy(x => x.DateTime).ToDictionary(v => v.Key, v => v.First());
                            IIndicatorValueEx[] indvals = new IIndicatorValueEx[Candles.Count];
                            // Placeholder values have as many curves as the first value's Length,
                            // or one curve when the indicator has no values. Each curve is 0 and
                            // flagged false.
                            int valuesLenght = i.Values.Length != 0 ? i.Values[0].Length : 1;
                            ICurveValue[] emptyValues = new ICurveValue[valuesLenght];
                            for (int j = 0; j < valuesLenght; j++)
                            {
                                emptyValues[j] = new Connector.DataStructures.CurveValue(0, false);
                            }
                            // The indicator's own time frame, estimated from its first three
                            // values, decides whether exact time matching is used.
                            var ttf = Components.TradeHelper.GetTimeFrame(i.Values.Take(3).ToArray());
                            for (int j = 0; j < Candles.Count; j++)
                            {
                                if (cToken.IsCancellationRequested)
                                {
                                    return null;
                                }
                                IIndicatorValueEx v = null;
                                //  Попытка найти данные по дате свечи
                                if (timeframe == ttf && dict.ContainsKey(Candles[j].DateTime))
                                {
                                    v = dict[Candles[j].DateTime];
                                }
                                //  Попытка найти данные по предыдущей свече
                                else
                                {
                                    var lv = dict.LastOrDefault(k => k.Key <= Candles[j].DateTime);
                                    // A default pair means nothing was found at or before the bar,
                                    // so the bar gets the placeholder curves.
                                    v = lv.Equals(default(KeyValuePair<System.DateTime, IIndicatorValueEx>)) ? null : lv.Value;
                                }
                                indvals[j] = new Connector.DataStructures.IndicatorValue(Candles[j].DateTime, v != null ? v.Values : emptyValues);
                            }
                            // The rebuilt values keep the indicator's current shift.
                            i.SetValues(indvals.ToArray(), i.Shift);
                        }
                    }
                    //-------------------------------------------------------------
                }
                else
                {
                    // When neither source produced any bars, the same message is added, but the
                    // collected indicators are still returned.
                    errors.Add("В заданном интервале не содержится ни одного бара.");
                }
                // Success path: the bars and the shared indicator objects go into the result,
                // along with any errors that did not stop the load.
                return new TesterData(Config, Candles.ToArray(), Indicators, errors.ToArray());
                //---------------------------------------------------------------------
            }, cToken).ContinueWith(a =>
            {
                // A.Result is read only when cancellation was not requested. If the task faulted,
                // the callback gets an empty result carrying the exception message.
                if (!cToken.IsCancellationRequested)
                {
                    progress?.Invoke(100);
                    // A faulted task, for example from an unhandled exception in a connector call,
                    // reaches the callback as an empty result. Its only error is the message of
                    // the base exception.
                    callback(a.IsFaulted ? new TesterData(Config, new ICandleInfo[] { }, new List<IndicatorData>(), new string[] { a.Exception.GetBaseException().Message }) : a.Result);
                }
                else
                {
                    // After cancellation progress is reset to 0, and the callback is not called.
                    progress?.Invoke(0);
                }
            });
        }
        /// <summary>
        /// Keeps only the indicator values whose time equals some bar's time, looked up in a set of
        /// bar times, and stores them with shift 0.
        /// </summary>
        private static void AlignFileIndicators(List<IndicatorData> indicators, List<ICandleInfo> candles)
        {
            HashSet<DateTime> dates = new HashSet<DateTime>(candles.Select(c => c.DateTime));
            foreach (var ind in indicators)
            {
                ind.SetValues(ind.Values.Where(v => dates.Contains(v.DateTime)).ToArray(), 0);
            }
        }
        /// <summary>
        /// Parses with '.' as the decimal separator whatever the current culture. An empty string
        /// gives 0, and text that is not a number throws.
        /// </summary>
        public static decimal toDecimal(string str)
        {
            if (str == string.Empty) return decimal.Zero;
            NumberFormatInfo format = new NumberFormatInfo() { NumberDecimalSeparator = "." };
            return Convert.ToDecimal(str, format);
        }
        /// <summary>
        /// Returns 0 for an empty string and for any text that TryParse rejects.
        /// </summary>
        public static int toInt(string str)
        {
            if (str == string.Empty) return 0;
            int res = 0;
            Int32.TryParse(str, out res);
            return res;
        }
        /// <summary>
        /// Divides by one written with 28 decimal places. The value stays numerically the same, but
        /// the stored scale of the result comes from decimal division rather than from the input.
        /// </summary>
        public static decimal Normalize(decimal value)
        {
            //  почему-то приходит значение с бесконечным количеством цифр после запятой. например 927.21000000000000000000167089 или 921.93999999999999999999166354
            return value / 1.0000000000000000000000000000M;
        }
    }
}
