/*
 * One chart point of an indicator: Length is the number of lines, and the indexer returns
 * Values[curve].Value without checking DoesExist, so a missing line reads as its stored value.
 */
using System;
using StrategyInterface;

namespace IxriLia.Connector.DataStructures
{
    /// <summary>
    /// Значения всех линий индикатора в одной точке графика
    /// </summary>
    public class IndicatorValue : IIndicatorValueEx
    {
        public DateTime DateTime { get; }
        public ICurveValue[] Values { get; }
        public int Length { get { return Values.Length; } }
        public decimal this[int curve] { get { return Values[curve].Value; } }

        public IndicatorValue(DateTime dateTime, ICurveValue[] values)
        {
            DateTime = dateTime;
            Values = values;
        }
    }
}
