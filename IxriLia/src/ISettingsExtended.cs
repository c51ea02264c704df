/*
 * Declares, as read-only properties grouped by topic, the per-instrument parameters for position
 * sizing, opening and closing orders, trading time windows and close timers, stops and takes, risk
 * limits, loss control, order-book offsets and user commission. It also declares identity, mode
 * and strategy references, and two methods that return control values by name.
 */
using System;
using System.Collections.Generic;
using IxriLia.Components.AlgoOrders;
using IxriLia.Modules;
using StrategyInterface;

namespace IxriLia
{
    /// <summary>
    /// An instrument's settings as the program's own parts (modules, trade helpers, emulator) see
    /// them, beyond what a strategy sees through ISettings. Settings_item implements it.
    /// SettingsManager compares the value-type properties declared here by reflection and reports
    /// a change of any of them to the modules as an extended setting, so every trading parameter
    /// the modules read is declared here. Only Status is written through it.
    /// </summary>
    public interface ISettingsExtended : ISettings, ISecInfo
    {
        // Declared again because ISettings and ISecInfo both have them.
        new string Account { get; }
        new string ClientCode { get; }
        new string ClassCode { get; }
        new string SecCode { get; }

        SecurityStatus Status { get; set; }
        TradeMode Mode { get; }
        string StrategyName { get; }
        string StrategyPriceKey { get; }
        int CustomStrategyConfigId { get; }
        ModulesManager ModulesManager { get; }
        bool SaveEmulatorState { get; }

        /// <summary>
        /// Long and short sides are kept apart: QuantityLong and QuantityShort for opening, and
        /// QuantityIncreaseLong and QuantityIncreaseShort for adding. Each is a decimal rather than
        /// a whole lot count.
        /// </summary>
        uint PosType { get; }
        uint QuantityType { get; }
        decimal QuantityLong { get; }
        decimal QuantityShort { get; }
        decimal QuantityIncreaseLong { get; }
        decimal QuantityIncreaseShort { get; }
        bool IncreasePositionBySignal { get; }
        bool ReversPosition { get; }
        bool SignalInversion { get; }
        bool SkipFirstDeal { get; }
        bool CloseByOpenSignal { get; }
        bool OneTradeOnBar { get; }
        bool OneWayDealEnable { get; }
        uint OneWayDealLimit { get; }
        bool TradeBlockingDisable { get; }
        bool TradesOnBarClose { get; }
        uint TradesOnBarCloseType { get; }
        uint BarCloseTime { get; }
        decimal DealStep { get; }

        /// <summary>
        /// Opening and closing orders each have a matching set of price type, coefficient,
        /// slippage, waiting, confirmation and algo settings. The closing set adds the three
        /// minimum-profit members, and only the opening set has OpenOrderCheckMaxLots.
        /// </summary>
        uint OpenOrderPriceType { get; }
        decimal OpenOrderPriceKoef { get; }
        decimal OpenOrderSlippage { get; }
        uint OpenOrderSlippageType { get; }
        uint OpenOrderWaiting { get; }
        bool OpenOrderWaitingEnabled { get; }
        bool OpenOrderСonfirmation { get; }
        decimal OpenOrderСonfirmationTime { get; }
        bool OpenOrderCheckMaxLots { get; }
        bool OpenOrderUseAlgo { get; }
        /// <summary>
        /// The algo type and its configuration are separate members, so both must be read to know
        /// which algorithm is used and with which parameters.
        /// </summary>
        AlgoOrderType OpenOrderAlgoType { get; }
        IAlgoOrdersConfig OpenAlgoOrdersConfig { get; }

        uint CloseOrderPriceType { get; }
        decimal CloseOrderPriceKoef { get; }
        decimal CloseOrderSlippage { get; }
        uint CloseOrderSlippageType { get; }
        uint CloseOrderWaiting { get; }
        bool CloseOrderWaitingEnabled { get; }
        bool CloseOrderСonfirmation { get; }
        decimal CloseOrderСonfirmationTime { get; }
        bool CloseOrderMinProfit { get; }
        uint CloseOrderMinProfitUnit { get; }
        decimal CloseOrderMinProfitVal { get; }
        bool CloseOrderUseAlgo { get; }
        AlgoOrderType CloseOrderAlgoType { get; }
        IAlgoOrdersConfig CloseAlgoOrdersConfig { get; }

        /// <summary>
        /// Opening and closing each have their own begin and end TimeSpan window.
        /// </summary>
        TimeSpan OpenTimeBegin { get; }
        TimeSpan OpenTimeEnd { get; }
        TimeSpan CloseTimeBegin { get; }
        TimeSpan CloseTimeEnd { get; }
        uint OpenPositionTime { get; }
        bool OpenPositionTimeEnable { get; }
        /// <summary>
        /// The three close timers repeat the same trio of enabled flag, int period and TimeSpan
        /// value, so code handling timers has to read all three sets.
        /// </summary>
        bool CloseTimer1Enabled { get; }
        int CloseTimer1Period { get; }
        TimeSpan CloseTimer1Value { get; }
        bool CloseTimer2Enabled { get; }
        int CloseTimer2Period { get; }
        TimeSpan CloseTimer2Value { get; }
        bool CloseTimer3Enabled { get; }
        int CloseTimer3Period { get; }
        TimeSpan CloseTimer3Value { get; }

        /// <summary>
        /// Stop and take settings mix uint selectors, decimal distances and indicator references.
        /// Each indicator is given both as a name string and as a uint ID, for example
        /// StopIndicator with StopLossIndicatorID.
        /// </summary>
        uint UseStops { get; }
        uint StopType { get; }
        uint StopPriceBase { get; }
        decimal PriceStop { get; }
        decimal StepStop { get; }
        decimal TakeStop { get; }
        uint TakeStopUnits { get; }
        decimal DeltaStop { get; }
        decimal DeltaStop2 { get; }
        bool UseDeltaStop2 { get; }
        uint UseZeroStop { get; }
        decimal TrailingStopDelta { get; }
        bool TrailingStopNewDelta { get; }
        bool ExitByHighLow { get; }
        decimal ExitByHighLowSpread { get; }
        bool KillStopOrdersWithoutQuantity { get; }
        bool DisableStopLossStrategyOrdersManagement { get; }
        string StopIndicator { get; }
        decimal StopIndicator_Indent { get; }
        uint StopLossIndicatorID { get; }
        string TakeIndicator { get; }
        decimal TakeIndicator_Indent { get; }
        uint TakeProfitIndicatorID { get; }
        decimal ATR_Coefficient { get; }
        decimal ATR_TakeCoefficient { get; }

        /// <summary>
        /// Risk sizing can use an indicator (ID, name, coefficient and an offset with its own unit
        /// selector) and position limits switched by the RiskPos flags. The RiskRange minimum and
        /// maximum carry a separate unit selector.
        /// </summary>
        uint RiskIndicatorID { get; }
        string RiskIndicatorName { get; }
        decimal RiskIndicatorKoef { get; }
        decimal RiskIndicatorOffset { get; }
        uint RiskIndicatorOffsetUnits { get; }
        bool RiskPosByMts { get; }
        bool RiskPosStrategy { get; }
        bool RiskPosUser { get; }
        decimal RiskPosLimit { get; }
        decimal RiskPosBaseEquity { get; }
        decimal RiskPosTradeValue { get; }
        bool RiskRangeStrategy { get; }
        bool RiskRangeUser { get; }
        decimal RiskRangeMin { get; }
        decimal RiskRangeMax { get; }
        uint RiskRangeUnits { get; }

        /// <summary>
        /// Loss control has parallel per-security and per-account sets of loss, maximum profit and
        /// offset values, each set switched by its own flag.
        /// </summary>
        uint LossesControl { get; }
        bool LossesControlBySec { get; }
        bool LossesControlByAcc { get; }
        decimal SecProfitLoss { get; }
        decimal SecMaxProfit { get; }
        decimal SecProfitOffset { get; }
        uint AccLossProfitType { get; }
        decimal AccProfitLoss { get; }
        decimal AccMaxProfit { get; }
        decimal AccProfitOffset { get; }

        int DOMLargeOrder { get; }
        int DOMOrderOffset { get; }
        int DOMTakeSpreadIndent { get; }
        int DOMFrontRunIndent { get; }

        /// <summary>
        /// User commission overrides give separate open and close values for exchange and broker
        /// commission. They are selected by an int type and switched on by USR_UseUserCommission.
        /// </summary>
        bool USR_UseUserCommission { get; }
        int USR_CommissionType { get; }
        decimal USR_ExchangeCommissionOpen { get; }
        decimal USR_ExchangeCommissionClose { get; }
        decimal USR_BrokerCommissionOpen { get; }
        decimal USR_BrokerCommissionClose { get; }

        /// <summary>
        /// getControlValue returns object, so callers must know the control's value type and cast
        /// to it. getControlsValues returns a dictionary from string to object.
        /// </summary>
        object getControlValue(string control_name);
        Dictionary<string, object> getControlsValues();
    }
}
