/*
 * Quantity held in an instrument, along with its firm, account, client and instrument codes and
 * the number of the last trade.
 */
namespace StrategyInterface
{
    public interface IPositionInfo
    {
        int Quantity { get; }
        string FirmId { get; }
        string Account { get; }
        string ClientCode { get; }
        string ClassCode { get; }
        string SecCode { get; }
        long LastTradeNum { get; }
    }
}
