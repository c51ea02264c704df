namespace StrategyInterface
{
    /// <summary>
    /// Status of a transaction reply.
    /// </summary>
    public enum TransactionStatus
    {
        SentToQUIK,
        Success,
        ErrorConnection
    }
}
