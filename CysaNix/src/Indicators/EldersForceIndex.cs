/*
 * Describes Elder's Force Index for conditions: one curve named Elder's Force Index, and a graph
 * identifier using the code ELFORCE.
 */
using StrategyInterface;

namespace CysaNix.Indicators
{
    public class EldersForceIndex : ConditionOfindicatorBase, IConditionOfindicator
    {
        public EldersForceIndex()
            : base(IndicatorType.EldersForceIndex)
        {
            this.NamesCurves.Add("Elder's Force Index");
        }

        public override S_GraphID_TextBox GetIndGraphID()
        {
            return new S_GraphID_TextBox(IndType, "Идентификатор Elder's Force Index:", "ELFORCE");
        }
    }
}
