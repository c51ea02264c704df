/*
 * Level settings from CrossLevelParams plus three counts, NumCandles, NumLevels and NumOfTimes,
 * which start at 0 and are marked DefaultValue(0). Both constructors forward to the base ones
 * unchanged.
 */
using System;
using System.ComponentModel;
using StrategyInterface;

namespace CysaNix.Config
{
	[Serializable]
	public class GridLevelsParams : CrossLevelParams
	{
		[DefaultValue(0)]
		public int NumCandles { get; set; }

		[DefaultValue(0)]
		public int NumLevels { get; set; }

		[DefaultValue(0)]
		public int NumOfTimes { get; set; }

		public GridLevelsParams()
		{
		}

		public GridLevelsParams( IndicatorType Indicator, int CustomIndicatorID, int Index, int CurveIndex, int CandleIndex, int LevelId )
			: base(Indicator, CustomIndicatorID, Index, CurveIndex, CandleIndex, LevelId)
		{
		}
	}
}
