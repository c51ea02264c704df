/*
 * Serializable settings for a condition on two indicator lines, kept as two parallel groups:
 * indicator, custom ID, index, curve, candle, modifier and modifier value. The parameterless
 * constructor resets both groups to None and zeros. Each custom ID reads as 0 unless its indicator
 * is CustomIndicator, and the matching Specified flag then tells the XML serializer to leave that
 * element out.
 */
using System;
using System.ComponentModel;
using System.Xml.Serialization;
using StrategyInterface;

namespace CysaNix.Config
{
	[Serializable]
	public class CrossParams
	{
		private int _CustomIndicator1ID;
		private int _CustomIndicator2ID;

		public IndicatorType Indicator1 { get; set; }

		public int CustomIndicator1ID
		{
			// The getter masks the stored ID rather than clearing it, so setting Indicator1 back
			// to CustomIndicator brings the old ID back.
			get { return this.Indicator1 != IndicatorType.CustomIndicator ? 0 : this._CustomIndicator1ID; }
			set { this._CustomIndicator1ID = value; }
		}

		/// <summary>
		/// XmlSerializer treats a bool named after a member plus Specified as that member's write
		/// flag, and XmlIgnore keeps the flag itself out of the XML. For example, Indicator1 RSI
		/// with 5 stored gives ID 0, flag false and no element.
		/// </summary>
		[XmlIgnore]
		public bool CustomIndicator1IDSpecified
		{
			get { return this.CustomIndicator1ID != 0; }
		}

		public int Indicator1Index { get; set; }

		public int Curve1Index { get; set; }

		public int Candle1Index { get; set; }

		/// <summary>
		/// With DefaultValue, XmlSerializer skips the element when the value equals None, and
		/// likewise skips the decimal below when it is 0.
		/// </summary>
		[DefaultValue(IndicatorModifier.None)]
		public IndicatorModifier Indicator1Modifier { get; set; }

		[DefaultValue(0)]
		public decimal Indicator1ModifierValue { get; set; }

		public IndicatorType Indicator2 { get; set; }

		public int CustomIndicator2ID
		{
			get { return this.Indicator2 != IndicatorType.CustomIndicator ? 0 : this._CustomIndicator2ID; }
			set { this._CustomIndicator2ID = value; }
		}

		/// <summary>
		/// Same write flag as for the first indicator: it is false whenever Indicator2 is not
		/// CustomIndicator or its stored ID is 0.
		/// </summary>
		[XmlIgnore]
		public bool CustomIndicator2IDSpecified
		{
			get { return this.CustomIndicator2ID != 0; }
		}

		public int Indicator2Index { get; set; }

		public int Curve2Index { get; set; }

		public int Candle2Index { get; set; }

		[DefaultValue(IndicatorModifier.None)]
		public IndicatorModifier Indicator2Modifier { get; set; }

		[DefaultValue(0)]
		public decimal Indicator2ModifierValue { get; set; }

		public CrossParams()
		{
			this.Indicator1 = IndicatorType.None;
			this.Indicator2 = IndicatorType.None;
			this.Indicator1Index = 0;
			this.Indicator2Index = 0;
			this.Curve1Index = 0;
			this.Curve2Index = 0;
			this.Candle1Index = 0;
			this.Candle2Index = 0;
			this.Indicator1Modifier = IndicatorModifier.None;
			this.Indicator2Modifier = IndicatorModifier.None;
			this.Indicator1ModifierValue = 0;
			this.Indicator2ModifierValue = 0;
		}

		/// <summary>
		/// Both indicators are assigned before the IDs, but order does not matter here because the
		/// ID setters store the raw value and only the getters check the indicator.
		/// </summary>
		public CrossParams( IndicatorType Indicator1, int CustomIndicator1ID, int Indicator1Index, int Curve1Index, int Candle1Index, IndicatorModifier Indicator1Modifier, decimal Indicator1ModifierValue, IndicatorType Indicator2, int CustomIndicator2ID, int Indicator2Index, int Curve2Index, int Candle2Index, IndicatorModifier Indicator2Modifier, decimal Indicator2ModifierValue )
		{
			this.Indicator1 = Indicator1;
			this.Indicator2 = Indicator2;
			this.CustomIndicator1ID = CustomIndicator1ID;
			this.CustomIndicator2ID = CustomIndicator2ID;
			this.Indicator1Index = Indicator1Index;
			this.Indicator2Index = Indicator2Index;
			this.Curve1Index = Curve1Index;
			this.Curve2Index = Curve2Index;
			this.Candle1Index = Candle1Index;
			this.Candle2Index = Candle2Index;
			this.Indicator1Modifier = Indicator1Modifier;
			this.Indicator2Modifier = Indicator2Modifier;
			this.Indicator1ModifierValue = Indicator1ModifierValue;
			this.Indicator2ModifierValue = Indicator2ModifierValue;
		}
	}
}
