/*
 * Registers the On Balance Volume indicator type with the base class, names its single curve and
 * supplies a graph identifier text box defaulting to "OBV".
 */
namespace CysaNix.Indicators
{
    public partial class OnBalanceVolume : ConditionOfindicatorBase, IConditionOfindicator
    {
        public OnBalanceVolume()
            : base(StrategyInterface.IndicatorType.OnBalanceVolume)
        {
            NamesCurves.Add("On Balance Volume");
        }

        public override StrategyInterface.S_GraphID_TextBox GetIndGraphID()
        {
            return new StrategyInterface.S_GraphID_TextBox(IndType, "Идентификатор On Balance Volume:", "OBV");
        }
    }
}
