/*
 * Serializable settings for one indicator line and a level ID: indicator type, custom ID, index,
 * curve and candle positions. The parameterless constructor sets Indicator to None and all numbers
 * to 0, and GridLevelsParams extends this class.
 */
using System;
using System.ComponentModel;
using StrategyInterface;

namespace CysaNix.Config
{
	[Serializable]
	public class CrossLevelParams
	{
		private int _CustomIndicatorID;

		public IndicatorType Indicator { get; set; }

		[DefaultValue(0)]
		public int CustomIndicatorID
		{
			// The stored ID is kept but reads as 0 unless Indicator is CustomIndicator. For
			// example, RSI with 7 stored returns 0.
			get { return this.Indicator != IndicatorType.CustomIndicator ? 0 : this._CustomIndicatorID; }
			set { this._CustomIndicatorID = value; }
		}

		public int Index { get; set; }

		public int CurveIndex { get; set; }

		public int CandleIndex { get; set; }

		public int LevelId { get; set; }

		public CrossLevelParams()
		{
			this.Indicator = IndicatorType.None;
			this.Index = 0;
			this.CurveIndex = 0;
			this.CandleIndex = 0;
			this.LevelId = 0;
		}

		public CrossLevelParams( IndicatorType Indicator, int CustomIndicatorID, int Index, int CurveIndex, int CandleIndex, int LevelId )
		{
			this.Indicator = Indicator;
			this.CustomIndicatorID = CustomIndicatorID;
			this.Index = Index;
			this.CurveIndex = CurveIndex;
			this.CandleIndex = CandleIndex;
			this.LevelId = LevelId;
		}
	}
}
