/*
 * Wraps a user-defined indicator as an indicator condition. The base receives the indicator ID,
 * the curve count and the price flag, and the name and prefix build the text box for its graph
 * identifier.
 */
using System.Collections.Generic;
using CysaNix;
using StrategyInterface;

namespace IxriLia.Strategy
{
    public class CustomIndicatorConditions : ConditionOfindicatorBase, IConditionOfindicator
    {
        private string Name;
        private string Prefix;

        public CustomIndicatorConditions(int CustomIndicatorID, string Name, string Prefix, bool IsPrice, string[] Curves) 
            : base(CustomIndicatorID, Curves.Length, IsPrice)
        {
            this.Name = Name;
            this.Prefix = Prefix;
            // Curve names are appended after the base constructor has run, in the order given.
            this.NamesCurves.AddRange(Curves);
        }

        public override S_GraphID_TextBox GetIndGraphID()
        {
            return new S_GraphID_TextBox(IndType, $"Идентификатор {Name}:" , Prefix);
        }
    }
}
