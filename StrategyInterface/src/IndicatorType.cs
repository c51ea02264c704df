/*
 * Each attributed member's curve count and price-chart flag are read at run time with
 * AttributeHelper.GetEnumValueAttribute<IndicatorTypeAttribute>. That method looks up the member's
 * field by name through reflection.
 */
namespace StrategyInterface
{
    /// <summary>
    /// Indicator kind. Built-in indicators carry their number of curves and whether they are
    /// drawn on the price chart; a member without the attribute has one curve.
    /// </summary>
    public enum IndicatorType
    {
        /// <summary>
        /// None comes first, so it is default(IndicatorType). It is also the Itype of an
        /// S_GraphID_TextBox built with the parameterless constructor.
        /// </summary>
        None,
        CustomIndicator,
        /// <summary>
        /// Price is one of only two five-curve members; Ichimoku is the other, and both are price
        /// indicators.
        /// </summary>
        [IndicatorType(CurvesCount = 5, IsPriceIndicator = true)]
        Price,
        /// <summary>
        /// CandleChart through ChandelierExit carry no attribute. GetEnumValueAttribute returns
        /// null for them rather than an attribute instance, so a caller must handle null before
        /// reading CurvesCount.
        /// </summary>
        CandleChart,
        BarPriceOfPriceGraph,
        BidOffer,
        HighLow,
        BotOrderHistory,
        ChandelierExit,
        [IndicatorType(CurvesCount = 1)]
        AC,
        [IndicatorType(CurvesCount = 1)]
        AD,
        /// <summary>
        /// ADX has three curves but is not a price indicator. Alligator, BollingerBands, Envelopes
        /// and PriceChannel are the three-curve price indicators.
        /// </summary>
        [IndicatorType(CurvesCount = 3)]
        ADX,
        [IndicatorType(CurvesCount = 3, IsPriceIndicator = true)]
        Alligator,
        [IndicatorType(CurvesCount = 1, IsPriceIndicator = true)]
        AMA,
        [IndicatorType(CurvesCount = 1)]
        AO,
        /// <summary>
        /// ATR states CurvesCount = 1, which equals the property's default, so writing it out or
        /// leaving it off gives the same count.
        /// </summary>
        [IndicatorType(CurvesCount = 1)]
        ATR,
        [IndicatorType(CurvesCount = 1)]
        BearsPower,
        [IndicatorType(CurvesCount = 3, IsPriceIndicator = true)]
        BollingerBands,
        [IndicatorType(CurvesCount = 1)]
        BullsPower,
        [IndicatorType(CurvesCount = 1)]
        BW_MFI,
        [IndicatorType(CurvesCount = 1)]
        CCI,
        [IndicatorType(CurvesCount = 1)]
        ChaikinOscillator,
        [IndicatorType(CurvesCount = 1)]
        ChaikinVolatility,
        [IndicatorType(CurvesCount = 1)]
        CMO,
        [IndicatorType(CurvesCount = 1)]
        EldersForceIndex,
        [IndicatorType(CurvesCount = 3, IsPriceIndicator = true)]
        Envelopes,
        [IndicatorType(CurvesCount = 2, IsPriceIndicator = true)]
        Fractals,
        /// <summary>
        /// Trace: GetEnumValueAttribute&lt;IndicatorTypeAttribute&gt;(IndicatorType.MACD) finds the
        /// field named MACD and returns CurvesCount 2. IsPriceIndicator comes back false because it
        /// is not set.
        /// </summary>
        [IndicatorType(CurvesCount = 2)]
        MACD,
        [IndicatorType(CurvesCount = 1)]
        MACDHistogram,
        [IndicatorType(CurvesCount = 1)]
        MFI,
        [IndicatorType(CurvesCount = 1)]
        Momentum,
        [IndicatorType(CurvesCount = 1, IsPriceIndicator = true)]
        MovingAverage,
        [IndicatorType(CurvesCount = 1)]
        OnBalanceVolume,
        [IndicatorType(CurvesCount = 1, IsPriceIndicator = true)]
        ParabolicSAR,
        [IndicatorType(CurvesCount = 3, IsPriceIndicator = true)]
        PriceChannel,
        [IndicatorType(CurvesCount = 1)]
        PriceOscillator,
        [IndicatorType(CurvesCount = 1)]
        Range,
        [IndicatorType(CurvesCount = 1)]
        RateOfChange,
        [IndicatorType(CurvesCount = 1)]
        RSI,
        [IndicatorType(CurvesCount = 2)]
        RVI,
        [IndicatorType(CurvesCount = 1)]
        SD,
        [IndicatorType(CurvesCount = 1)]
        SROC,
        [IndicatorType(CurvesCount = 2)]
        Stochastic,
        [IndicatorType(CurvesCount = 1)]
        TRIX,
        [IndicatorType(CurvesCount = 1)]
        VHF,
        [IndicatorType(CurvesCount = 1)]
        VO,
        [IndicatorType(CurvesCount = 1)]
        WAD,
        [IndicatorType(CurvesCount = 5, IsPriceIndicator = true)]
        Ichimoku
    }
}
