/*
 * Long or short operation type, and statement options including BuyAndHold.
 */
namespace IxriLia.StrategyTester
{
    public enum OprationType
    {
        Long,
        Short
    }

    public enum StatementType
    {
        LongAndShort,
        LongOnly,
        ShortOnly,
        BuyAndHold
    }
}
