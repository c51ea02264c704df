/*
 * Names one SecurityParams value of the instrument given by class and security code.
 */
namespace StrategyInterface
{
    public interface IParamInfo
    {
        string ClassCode { get; }
        string SecCode { get; }
        SecurityParams ParamName { get; }
    }
}
