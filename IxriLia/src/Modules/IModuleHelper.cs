/*
 * Declares the calculation service that ModulesManager builds once per instrument as ModuleHelper,
 * passes to every module and publishes through its Helper property. Callers depend only on these
 * signatures, so any implementation has to provide timeframes, order sizing, pricing, valuation
 * and parsing.
 */
using StrategyInterface;

namespace IxriLia.Modules
{
    /// <summary>
    /// Расчеты модулей: объемы, цены, стопы и финансовый результат (реализует ModuleHelper)
    /// </summary>
    public interface IModuleHelper
    {
        /// <summary>
        /// The three overloads get a timeframe from an indicator id, from indicator values or from
        /// candles, and each returns an int.
        /// </summary>
        int GetTimeFrame(string IndID);
        int GetTimeFrame(IIndicatorValueEx[] Values);
        int GetTimeFrame(ICandleInfo[] Candles);

        int CalculateQuantity(Operation operation);
        int CalculateQuantity(Operation operation, bool IsSettingsLvl2, int MaxQuantity = 0);
        int CalculateIncreaseQuantity(Operation operation, bool IsSettingsLvl2);
        /// <summary>
        /// Problems come back through the out Error string, next to the decimal result.
        /// </summary>
        decimal CalculatePrice(Operation Operation, bool IsClose, string PriceIdentificator, out string Error);
        decimal CalculateMarketPrice(Operation type);
        decimal CalculateStopPrice(ISecurityInfo SInfo, Operation Operation, decimal LastPrice);
        decimal CalculateSOPrice(ISecurityInfo SInfo, Operation operation, decimal stopPrice);
        decimal CalculateTakePrice(ISecurityInfo SInfo, Operation operation, decimal lastPrice);
        decimal PriceTypeConvert(ISecurityInfo SInfo, decimal lastPrice, decimal price, uint units);
        decimal GetStopPricePositionBase();
        /// <summary>
        /// The two overloads differ only in taking a ready price or a price identifier, and both
        /// explain the returned quantity in info.
        /// </summary>
        int CorrectQty2Risk(int qty, Operation operation, decimal price, out string info);
        int CorrectQty2Risk(int qty, Operation operation, string priceIdentificator, out string info);

        decimal GetAveragePositionPrice();
        decimal GetEffectivePricePosition();
        decimal PositionValuation();
        decimal GetSecurityFinancialResult();
        decimal GetTesterAllTimeSecurityFinancialResult();
        IAccountFinancialResult GetAccountFinancialResult();
        IPositionFinancialResult GetPositionFinancialResult();

        decimal toDecimal(string str);
        int toInt(string str);
        decimal Normalize(decimal value);
    }
}
