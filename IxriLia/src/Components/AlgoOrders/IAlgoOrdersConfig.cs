/*
 * A read-only view of the iceberg and ladder settings, implemented by AlgoOrdersConfig, so holders
 * of this interface cannot change the settings through it.
 */
using StrategyInterface;

namespace IxriLia.Components.AlgoOrders
{
    /// <summary>
    /// Настройки айсберг заявок и лесенки заявок для открытия или закрытия позиции
    /// </summary>
    public interface IAlgoOrdersConfig
    {
        int IcebergVisibleQuantity { get; }
        decimal IcebergLotsScatter { get; }
        decimal IcebergPricesScatter { get; }
        int IcebergDelay { get; }

        int LadderFirstLevelQuantity { get; }
        decimal LadderLotsMultiplier { get; }
        LadderLotsMultiplierType LadderLotsMultiplierType { get; }
        /// <summary>
        /// The step value is read in LadderStepUnits, either percent or price.
        /// </summary>
        decimal LadderStepValue { get; }
        AlgoOrderUnit LadderStepUnits { get; }
        decimal LadderOrdersIndentValue { get; }
        AlgoOrderUnit LadderOrdersIndentUnits { get; }
        LadderDirection LadderDirection { get; }
        bool LadderInstantlyCreateOrders { get; }
    }
}
