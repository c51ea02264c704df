using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Threading;
using System.Xml.Serialization;

namespace IxriLia.Components.Charting
{
    /// <summary>
    /// Общая часть индикаторов графика сделок. Хранится в настройках журнала (XML), поэтому
    /// все наследники перечислены в XmlInclude.
    /// </summary>
    [Serializable]
    [XmlInclude(typeof(AccumulationDistribution_Indicator)), XmlInclude(typeof(AverageTrueRange_Indicator)), XmlInclude(typeof(BollingerBands_Indicator))]
    [XmlInclude(typeof(ChaikinOscillator_Indicator)), XmlInclude(typeof(CommodityChannelIndex_Indicator)), XmlInclude(typeof(DetrendedPriceOscillator_Indicator))]
    [XmlInclude(typeof(EaseOfMovement_Indicator)), XmlInclude(typeof(Envelopes_Indicator)), XmlInclude(typeof(MACD_Indicator))]
    [XmlInclude(typeof(Performance_Indicator)), XmlInclude(typeof(RateOfChange_Indicator)), XmlInclude(typeof(MassIndex_Indicator))]
    [XmlInclude(typeof(MoneyFlow_Indicator)), XmlInclude(typeof(MovingAverage_Indicator)), XmlInclude(typeof(NegativeVolumeIndex_Indicator))]
    [XmlInclude(typeof(OnBalanceVolume_Indicator)), XmlInclude(typeof(PositiveVolumeIndex_Indicator)), XmlInclude(typeof(PriceVolumeTrend_Indicator))]
    [XmlInclude(typeof(RelativeStrengthIndex_Indicator)), XmlInclude(typeof(StandardDeviation_Indicator)), XmlInclude(typeof(Stochastic_Indicator))]
    [XmlInclude(typeof(TripleExponentialMovingAverage_Indicator))]
    public abstract class ChartIndicator
    {
        private static int lastId;
        private static readonly Random random = new Random();

        /// <summary>
        /// Уникален в пределах запуска программы; входит в имена серий и областей ("IND_{id}_…")
        /// </summary>
        [XmlIgnore]
        public int id { get; } = Interlocked.Increment(ref lastId);

        /// <summary>
        /// Индикатор рисуется в своей области под графиком цены
        /// </summary>
        [XmlIgnore]
        public bool isSeparateArea { get; protected set; }

        [XmlIgnore]
        public string Description { get; protected set; }

        /// <summary>
        /// Область графика, в которой рисуются серии индикатора
        /// </summary>
        [XmlIgnore]
        public string AreaName => isSeparateArea ? string.Format("Indicator_ChartArea_{0}", id) : "ChartArea1";

        /// <summary>
        /// Параметры отдельной области: AxisY_Minimum, AxisY_Maximum, StripLine ("верх;низ")
        /// </summary>
        [XmlIgnore]
        public Dictionary<string, string> AreaParams { get; protected set; } = new Dictionary<string, string>();

        /// <summary>
        /// Инструмент, на графике которого показан индикатор
        /// </summary>
        public string SecCode { get; set; }

        public bool isEnabled { get; set; } = true;

        /// <summary>
        /// Индикатор относится к другому инструменту, чем показанный на графике
        /// </summary>
        [XmlIgnore]
        public bool isFilteredOut { get; set; }

        protected Color GetRandomColor()
        {
            lock (random)
                return Color.FromArgb(random.Next(256), random.Next(256), random.Next(256));
        }

        /// <summary>
        /// По одному экземпляру каждого индикатора (для меню)
        /// </summary>
        public static List<IChartIndicator> GetIndicators()
        {
            return typeof(ChartIndicator).Assembly.GetTypes()
                .Where(t => !t.IsAbstract && typeof(ChartIndicator).IsAssignableFrom(t) && typeof(IChartIndicator).IsAssignableFrom(t))
                .Select(CreateIndicatorInstance)
                .OrderBy(i => i.Name)
                .ToList();
        }

        public static IChartIndicator CreateIndicatorInstance(Type type)
        {
            return Activator.CreateInstance(type) as IChartIndicator;
        }
    }
}
