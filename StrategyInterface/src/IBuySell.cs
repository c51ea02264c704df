/*
 * Exposes a single integer Quantity, and IMaxBuySell extends it without adding members.
 */
namespace StrategyInterface
{
    public interface IBuySell
    {
        int Quantity { get; }
    }
}
