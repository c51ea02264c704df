/*
 * Reports calculation progress for one statement type as a percentage, with both values fixed at
 * construction.
 */
using System.Runtime.CompilerServices;

namespace IxriLia.StrategyTester
{
    public struct CalculationProgress
    {
        public int Percent { get; }

        public StatementType Stype { get; }

        public CalculationProgress(StatementType Stype, int Progress)
        {
            this.Stype = Stype;
            this.Percent = Progress;
        }
    }
}
