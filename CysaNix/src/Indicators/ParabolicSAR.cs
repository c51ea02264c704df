/*
 * Registers the Parabolic SAR indicator type with the base class, names its single curve and
 * supplies a graph identifier text box defaulting to "SAR". Data checks go to the base overload
 * with true, as in MovingAverage.
 */
namespace CysaNix.Indicators
{
    public partial class ParabolicSAR : ConditionOfindicatorBase, IConditionOfindicator
    {
        public ParabolicSAR()
            : base(StrategyInterface.IndicatorType.ParabolicSAR)
        {
            NamesCurves.Add("Parabolic SAR");
        }

        public override StrategyInterface.S_GraphID_TextBox GetIndGraphID()
        {
            return new StrategyInterface.S_GraphID_TextBox(IndType, "Идентификатор ParabolicSAR:", "SAR");
        }

        public override bool CheckData(ConditionIndParam P, out string Error)
        {
            return base.CheckData(P, out Error, true);
        }
    }
}
