using StrategyInterface;

namespace IxriLia.Strategy
{
    /// <summary>
    /// Встроенная стратегия "купил и держи" для сравнения в тестере: сигнал на покупку подается
    /// постоянно, сигналов на закрытие нет.
    /// </summary>
    public class BuyAndHold : StrategyBase
    {
        public override void OnTimer()
        {
            Trade.SetSignal(new StrategySignal(OpenSignal.Buy));
        }
    }
}
