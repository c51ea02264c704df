/*
 * Account, client and instrument codes of a security, plus an integer LimitKind.
 */
namespace StrategyInterface
{
    public interface ISecInfo
    {
        string Account { get; }
        string ClientCode { get; }
        string ClassCode { get; }
        string SecCode { get; }
        int LimitKind { get; }
    }
}
