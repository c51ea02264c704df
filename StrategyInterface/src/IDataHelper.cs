/*
 * Gives a strategy server time, the values of its settings-page controls, instrument parameters,
 * position, prices, order book and security data. It can also recolour a control. Candles and
 * indicator values are fetched by an id string.
 */
using System;
using System.Drawing;

namespace StrategyInterface
{
    /// <summary>
    /// Data of the strategy's instrument.
    /// </summary>
    public interface IDataHelper
    {
        DateTime ServerDateTime { get; }
        
        DateTime getServerTime();
        
        T getControlValue<T>(string control_name);
        
        void setControlColor(string control_name, Color back_color, Color text_color);
        
        T getParam<T>(SecurityParams param);
        
        IPositionInfo getPosition();
        
        IPriceInfo getPrices();
        
        IQuoteL2 getQuoteLevel2();
        
        ISecurityInfo getSecurityInfo();
        
        /// <summary>
        /// The count overload and the from/to overload both return candles for an id. Any error
        /// text comes back through the out parameter instead of an exception in the signature.
        /// </summary>
        ICandleInfo[] getPriceCandles(string id, int count, out string error);
        
        ICandleInfo[] getPriceCandles(string id, DateTime from, DateTime to, out string error);
        
        IIndicatorValueEx[] getIndicatorValuesEx(string id, int count, out string error);
    }
}
