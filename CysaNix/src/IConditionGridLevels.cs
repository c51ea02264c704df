/*
 * Grid-level condition contract with indicator, curve and candle positions. NumCandles, NumLevels
 * and NumOfTimes are bool flags here, unlike the int counts in GridLevelsParams.
 */
using StrategyInterface;

namespace CysaNix
{
	public interface IConditionGridLevels : ICondition
	{
		string TreeNodeName { get; }

		// параметры индикаторов для проверки условия
		IndicatorType Indicator { get; }

		int CustomIndicatorID { get; }

		int CurveIndex { get; }

		int CandleIndex { get; }

		bool CandleSelection { get; }

		bool NumCandles { get; }

		bool NumLevels { get; }

		bool NumOfTimes { get; }
	}
}
