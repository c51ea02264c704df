/*
 * Value type pairing a display name with an indicator type, a custom indicator ID and the IsPrice
 * flag. It has settable properties and a constructor that fills all four.
 */
using StrategyInterface;

namespace IxriLia.Strategy
{
    public struct IndicatorName
    {
        public string Name { get; set; }
        public IndicatorType Indicator { get; set; }
        public int CustomIndicatorID { get; set; }
        public bool IsPrice { get; set; }

        public IndicatorName(string Name, IndicatorType Indicator, int CustomIndicatorID, bool IsPrice)
        {
            this.Name = Name;
            this.Indicator = Indicator;
            this.CustomIndicatorID = CustomIndicatorID;
            this.IsPrice = IsPrice;
        }
    }
}
