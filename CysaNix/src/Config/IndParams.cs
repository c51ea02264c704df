/*
 * Serializable settings for a condition on one indicator line: type, custom ID, index, candle and
 * curve positions. Defaults are Indicator None and zeros, and the custom ID reads as 0 unless
 * Indicator is CustomIndicator.
 */
using System;
using System.ComponentModel;
using StrategyInterface;

namespace CysaNix.Config
{
	[Serializable]
	public class IndParams
	{
		private int _CustomIndicatorID;

		public IndicatorType Indicator { get; set; }

		[DefaultValue(0)]
		public int CustomIndicatorID
		{
			get { return this.Indicator != IndicatorType.CustomIndicator ? 0 : this._CustomIndicatorID; }
			set { this._CustomIndicatorID = value; }
		}

		public int Index { get; set; }

		public int CandleIndex { get; set; }

		public int CurveIndex { get; set; }

		public IndParams()
		{
			this.Indicator = IndicatorType.None;
			this.Index = 0;
			this.CandleIndex = 0;
			this.CurveIndex = 0;
		}

		/// <summary>
		/// This constructor takes CandleIndex before CurveIndex, the reverse of CrossLevelParams,
		/// so positional calls must follow this order.
		/// </summary>
		public IndParams( IndicatorType Indicator, int CustomIndicatorID, int Index, int CandleIndex, int CurveIndex )
		{
			this.Indicator = Indicator;
			this.CustomIndicatorID = CustomIndicatorID;
			this.Index = Index;
			this.CandleIndex = CandleIndex;
			this.CurveIndex = CurveIndex;
		}
	}
}
