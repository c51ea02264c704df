/*
 * Holds the chart data for each indicator and the run settings for the strategy tester.
 * IndicatorData gets an indicator's name, curve names and price flag from one of two sources.
 * Built-in types come from the shared indicator list, and custom indicators come from their
 * strategy's config. It then adds axis bounds, strip lines or curve colors for a few types.
 * Computed values and offsets are attached later through SetValues and SetRightShift.
 * TesterDataConfig holds the date filters, the history source and the exchange settings, with
 * defaults set in its constructor.
 */
using CysaNix;
using IxriLia.Strategy;
using StrategyInterface;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using StrategyInterface;

namespace IxriLia.StrategyTester
{
    public class IndicatorData
    {
        public string IndicatorName { get; }
        public string ControlName { get; }
        public string Id { get; }
        public IndicatorType Itype { get; }
        public int CustomIndicatorID { get; }
        public bool IsPriceIndicator { get; }
        public string[] NamesCurves { get; }
        public int Shift { get; private set; }
        public int RightShift { get; private set; }
        public Dictionary<int, Color> CurvesColors { get; }
        public Dictionary<string, string> AreaParams { get; }
        /// <summary>
        /// Shown on the tester chart; the price series is drawn from the bars themselves.
        /// </summary>
        public bool Show => Itype != IndicatorType.Price;

        /// <summary>
        /// Starts as an empty array, not null, so code that reads Values before SetValues is called
        /// can still enumerate it.
        /// </summary>
        public IIndicatorValueEx[] Values { get; private set; } = new IIndicatorValueEx[0];

        public IndicatorData(string ControlName, string Id, IndicatorType Itype, int CustomIndicatorID, int CustomStrategyID)
        {
            this.ControlName = ControlName;
            this.Id = Id;
            this.Itype = Itype;
            this.CustomIndicatorID = CustomIndicatorID;

            CurvesColors = new Dictionary<int, Color>();

            IConditionOfindicator IC = null;
            if (Itype != IndicatorType.CustomIndicator)
            {
                // SingleOrDefault returns null when no list entry has this type, and throws if
                // more than one entry does.
                IC = CustomStrategyHelper.IndicatorsList.SingleOrDefault((IConditionOfindicator a) => a.IndType == Itype);
                this.IndicatorName = Itype.ToString();
            }
            else
            {
                // For a custom indicator, Single throws unless exactly one entry in the config's
                // Indicators has the given ID.
                CustomStrategyConfig CStrategy = CustomStrategyHelper.GetConfigByID(CustomStrategyID);
                IC = CStrategy.GetCustomIndicatorConditions(CustomIndicatorID);
                this.IndicatorName = CStrategy.Indicators.Single(a => a.ID == CustomIndicatorID).Name;
            }

            if (IC != null)
            {
                this.IsPriceIndicator = IC.IsPriceIndicator;
                this.NamesCurves = IC.NamesCurves.ToArray();
            }
            else
            {
                // With no condition entry, the indicator counts as a price indicator with one
                // curve named after its type, so NamesCurves has length one.
                this.IsPriceIndicator = true;
                this.NamesCurves = new string[] { Itype.ToString() };
            }

            AreaParams = new Dictionary<string, string>();

            // Axis bounds and strip lines are stored as strings, and StripLine holds two levels
            // separated by a semicolon, such as "80;20" for Stochastic. MACD and BollingerBands
            // instead map curve indices to colors, and every other type gets neither.
            switch (Itype)
            {
                case IndicatorType.Stochastic:
                    AreaParams.Add("AxisY_Minimum", "0");
                    AreaParams.Add("AxisY_Maximum", "100");
                    AreaParams.Add("StripLine", "80;20");
                    break;
                case IndicatorType.ChaikinOscillator:
                    AreaParams.Add("AxisY_Minimum", "0");
                    AreaParams.Add("AxisY_Maximum", "100");
                    AreaParams.Add("StripLine", "70;30");
                    break;
                case IndicatorType.Range:
                    AreaParams.Add("AxisY_Minimum", "-100");
                    AreaParams.Add("AxisY_Maximum", "0");
                    AreaParams.Add("StripLine", "-20;-80");
                    break;
                case IndicatorType.MACD:
                    CurvesColors.Add(0, Color.Green);
                    CurvesColors.Add(1, Color.Red);
                    break;
                case IndicatorType.BollingerBands:
                    CurvesColors.Add(0, Color.Magenta);
                    CurvesColors.Add(1, Color.Red);
                    CurvesColors.Add(2, Color.Cyan);
                    CurvesColors.Add(3, Color.Lime);
                    CurvesColors.Add(4, Color.Brown);
                    break;
            }
        }

        public void SetValues(IIndicatorValueEx[] Values, int Shift)
        {
            // The caller's array is stored as given, and Shift is set in the same call, so the two
            // always change together.
            this.Values = Values;
            this.Shift = Shift;
        }

        public void SetRightShift(int RightShift)
        {
            this.RightShift = RightShift;
        }
    }

    public class TesterDataConfig
    {
        public bool BeginDateFilter { get; set; }
        public DateTime BeginDate { get; set; } 
        public bool EndDateFilter { get; set; }
        public DateTime EndDate { get; set; }

        public bool SkipPreAuctionTrading { get; set; }

        /// <summary>
        /// True only when LoadHistoryFrom is 1, so the constructor's default of 0 means history is
        /// not loaded from a file.
        /// </summary>
        public bool LoadHistoryFromFile { get { return LoadHistoryFrom == 1; } }

        public int LoadHistoryFrom { get; set; }

        public string HistoryFilePath { get; set; }

        public Settings_item Settings { get; set; }
        public bool isMICEX
        {
            get
            {
                // Returns true when Settings is set and the exchange is either MICEX or UNKNOWN,
                // and false when Settings is null.
                if (Settings == null || 
                    (Settings.Exchange != ExchangeType.MICEX && Settings.Exchange != ExchangeType.MICEX && Settings.Exchange != ExchangeType.UNKNOWN))
                    return false;
                return true;
            }
        }
        public bool isFORTS
        {
            get
            {
                // Returns true only when Settings is set and the exchange is FORTS.
                if (Settings == null ||
                    Settings.Exchange != ExchangeType.FORTS)
                    return false;
                return true;
            }
        }

        public TesterDataConfig ()
        {
            // The default range runs from one year before today at 10:00 to today at 23:50, and
            // both date filters start disabled.
            BeginDate = DateTime.Today.AddYears(-1).Date.AddHours(10);
            EndDate = DateTime.Now.Date.Add(new TimeSpan(23, 50, 0));
            SkipPreAuctionTrading = true;
            LoadHistoryFrom = 0;
            HistoryFilePath = String.Empty;
            BeginDateFilter = false;
            EndDateFilter = false;
        }
    }
}
