using Newtonsoft.Json;

namespace QuikLuaConnector.DataStructures
{
    /// <summary>
    /// Параметры портфеля с учетом вида лимита (getPortfolioInfoEx): the same keys as
    /// PortfolioInfo, plus margin keys that nothing reads.
    /// </summary>
    [JsonObject(ItemRequired = Required.Default)]
    public class PortfolioInfoEx : PortfolioInfo
    {
    }
}
