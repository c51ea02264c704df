namespace CysaNix
{
    /// <summary>
    /// Condition interface for condition which checked with horizontal graphic levels
    /// </summary>
    public interface IConditionIndCrossLevel : ICondition
    {
        string TreeNodeName { get; }

		// параметры индикаторов для проверки условия
		StrategyInterface.IndicatorType Indicator { get; }

		int CustomIndicatorID { get; }

		int CurveIndex { get; }

        int CandleIndex { get; }
    }
}
