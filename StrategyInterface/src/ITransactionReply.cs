/*
 * Reply to a transaction, identified by TransID, with a status and a result message. OrderNum,
 * Operation and Quantity are nullable, so each may be missing. Tag is an untyped object.
 */
namespace StrategyInterface
{
    public interface ITransactionReply
    {
        long TransID { get; }
        long? OrderNum { get; }
        string Action { get; }
        TransOwner Owner { get; }
        string Info { get; }
        object Tag { get; }
        TransactionStatus Status { get; }
        string ResultMsg { get; }
        Operation? Operation { get; }
        string Account { get; }
        string ClientCode { get; }
        string ClassCode { get; }
        string SecCode { get; }
        int? Quantity { get; }
    }
}
