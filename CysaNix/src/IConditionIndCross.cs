using StrategyInterface;

namespace CysaNix
{
	/// <summary>
	/// Condition interface for condition which checked by crossing of two indicators
	/// </summary>
	public interface IConditionIndCross : ICondition
	{
		string TreeNodeName { get; }

		// параметры индикаторов для проверки условия
		IndicatorType Indicator1 { get; }

		int CustomIndicator1ID { get; }

		IndicatorType Indicator2 { get; }

		int CustomIndicator2ID { get; }



		// **** остальные параметры заполняться НЕ ДОЛЖНЫ
		int Curve1Index { get; }

		int Curve2Index { get; }

		int Candle1Index { get; }

		int Candle2Index { get; }
	}
}
