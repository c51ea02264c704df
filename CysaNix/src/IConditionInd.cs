using System;
using StrategyInterface;

namespace CysaNix
{
	/// <summary>
	/// Для простых условий на основе значений одной линии индикатора
	/// </summary>
	public interface IConditionInd : ICondition
	{
		string TreeNodeName { get; }
		
		// параметры индикаторов для проверки условия
		IndicatorType Indicator { get; }

		int CustomIndicatorID { get; }

		
		int CandleIndex { get; }

		// если нет индекса свечи
		bool CandleSelection { get; }

		
		int CurveIndex { get; }

		// если нет индекса линии индикатора
		bool CurveSelection { get; }

		/// <summary>
		/// Number of candles a condition needs; IndCondition_1000 passes CandleIndex + 2 here
		/// through its base.
		/// </summary>
		int Candles { get; }

		// дополнительные поля ввода
		String[] Fields { get; }

		// какие индикаторы исключить для данного условия
		IndicatorType[] ExceptIndicators { get; }
	}
}
