namespace IxriLia.StrategyTester
{
    /// <summary>
    /// Тип вызова модулей тестера (по одному на каждый Module.On*)
    /// </summary>
    public enum CallbackName
    {
        OnStart,
        OnStop,
        OnTimer,
        OnPrice,
        OnOrder,
        OnStopOrder,
        OnTrade,
        OnPositionChanged,
        OnFuturesClientHolding,
        OnDepoLimit,
        OnTransReply,
        OnQuote,
        OnAlgoOrder,
        OnStatusChanged,
        OnSettingsChanged,
        OnSettingsPropertyChanged,
        OnControlValueChanged
    }
}
