/*
 * Describes the BW Market Facilitation Index for conditions: one curve named BW MFI, and graph
 * identifier code MFI.
 */
using StrategyInterface;

namespace CysaNix.Indicators
{
    public class BW_MFI : ConditionOfindicatorBase, IConditionOfindicator
    {
        public BW_MFI()
            : base(IndicatorType.BW_MFI)
        {
            this.NamesCurves.Add("BW MFI");
        }

        public override S_GraphID_TextBox GetIndGraphID()
        {
            return new S_GraphID_TextBox(IndType, "Идентификатор BW Market Facilitaion Index:", "MFI");
        }
    }
}
