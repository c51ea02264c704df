namespace StrategyInterface
{
    /// <summary>
    /// Read-only text field; its text is set through IDataHelper by the strategy.
    /// </summary>
    public class S_InfoBox : S_Control
    {
    }
}
