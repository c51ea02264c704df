/*
 * Trade account info exposing only its FirmId string.
 */
namespace StrategyInterface
{
    public interface ITradeAccountInfo
    {
        string FirmId { get; }
    }
}
