/*
 * Futures limit figures, each a decimal: CbpLimit, VarMargin, Accruedint, OptionsPremium and
 * TSComission.
 */
namespace StrategyInterface
{
    public interface IFuturesLimit
    {
        decimal CbpLimit { get; }
        decimal VarMargin { get; }
        decimal Accruedint { get; }
        decimal OptionsPremium { get; }
        decimal TSComission { get; }
    }
}
