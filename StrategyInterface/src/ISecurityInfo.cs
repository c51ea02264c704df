namespace StrategyInterface
{
    public interface ISecurityInfo
    {
        decimal StepPrice { get; }
        int Scale { get; }
        decimal LotSize { get; }
        decimal FaceValue { get; }
        /// <summary>
        /// 1: the price is in percent of the face value (bonds).
        /// </summary>
        int PriceUnit { get; }
        string Name { get; }
        string ShortName { get; }
    }
}
