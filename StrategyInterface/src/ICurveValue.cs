/*
 * Value of one indicator curve, with DoesExist flagging whether the value is present.
 */
namespace StrategyInterface
{
    public interface ICurveValue
    {
        decimal Value { get; }
        bool DoesExist { get; }
    }
}
