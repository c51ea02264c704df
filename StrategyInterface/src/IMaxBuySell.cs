/*
 * Adds nothing to IBuySell; it is a distinct type with the same Quantity.
 */
namespace StrategyInterface
{
    public interface IMaxBuySell : IBuySell
    {

    }
}
