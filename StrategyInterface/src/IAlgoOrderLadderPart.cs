/*
 * Part of a ladder order, with a decimal Level on top of price and quantity.
 */
namespace StrategyInterface
{
    public interface IAlgoOrderLadderPart : IAlgoOrderPart
    {
        decimal Level { get; }
    }
}
