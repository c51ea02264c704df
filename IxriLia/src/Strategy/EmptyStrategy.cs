/*
 * Strategy with no members of its own; its behaviour comes entirely from StrategyBase.
 */
using StrategyInterface;

namespace IxriLia.Strategy
{
    public class EmptyStrategy : StrategyBase, IStrategy 
    {
        public EmptyStrategy()
        {
        }
    }
}
