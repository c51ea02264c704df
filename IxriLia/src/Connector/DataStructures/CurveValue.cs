using StrategyInterface;

namespace IxriLia.Connector.DataStructures
{
    /// <summary>
    /// Значение одной линии индикатора в точке
    /// </summary>
    public class CurveValue : ICurveValue
    {
        public decimal Value { get; }
        public bool DoesExist { get; }

        public CurveValue(decimal value, bool exists)
        {
            Value = value;
            DoesExist = exists;
        }
    }
}
