/*
 * Gives a strategy one object for reading market, account and order data and for sending display
 * updates to the UI. Nearly every data method forwards to the IModuleDataHelper given at
 * construction. Control values and the instrument codes come from the current settings of the
 * SettingsManager. Display updates are raised as static events tagged with the strategy's settings
 * id and are not sent in Tester mode. IndicatorValueOld adapts the newer indicator value shape to
 * the obsolete interface.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using IxriLia.Modules;
using StrategyInterface;

namespace IxriLia.Strategy
{
    public sealed class StrategyDataHelper : IDataHelper
    {
        private SettingsManager SM;
        private IModuleDataHelper Data;

        /// <summary>
        /// Read through SM on every access, so a settings object that SM later swaps in is used
        /// without rebuilding this helper.
        /// </summary>
        private ISettingsExtended Settings => SM.Settings;

        #region Вывод данных

        /// <summary>
        /// These static events are shared by all helper instances; subscribers tell strategies
        /// apart by the Id in the event args.
        /// </summary>
        public static event EventHandler<InfoBoxValueEventArgs> InfoBoxValueChanged;

        public static event EventHandler<ControlColorEventArgs> ControlColorChanged;

        public static event EventHandler<ControlLabelColorEventArgs> ControlLabelColorChanged;

        #endregion

        public StrategyDataHelper(SettingsManager SM, IModuleDataHelper Data)
        {
            this.SM = SM;
            this.Data = Data;
        }

        /// <summary>
        /// Looks the control up in settings by name. A null value throws KeyNotFoundException. A
        /// stored value of another type throws InvalidCastException at the cast, because a boxed
        /// value type unboxes only to its exact type; for example, a boxed int read as decimal
        /// fails.
        /// </summary>
        public T getControlValue<T>(string control_name)
        {
            object value = Settings.getControlValue(control_name);
            if (value == null)
                throw new KeyNotFoundException(
                    $"Элемент управления с идентификатором {control_name} не найден");

            return (T)value;
        }

        public void setInfoBoxValue(string ControlName, string Value)
        {
            // Tester mode raises nothing, so backtests send no UI updates. In other modes the
            // event carries Settings.id so subscribers can match it to this strategy.
            if (Settings.Mode != TradeMode.Tester) InfoBoxValueChanged?.Invoke(this, new InfoBoxValueEventArgs(Settings.id, ControlName, Value));
        }

        public void setControlColor(string ControlName, Color BackColor, Color TextColor)
        {
            // Same Tester-mode rule as setInfoBoxValue; both colours go out in one event.
            if (Settings.Mode != TradeMode.Tester) ControlColorChanged?.Invoke(this, new ControlColorEventArgs(Settings.id, ControlName, BackColor, TextColor));
        }


        public void setControlLabelColor(string ControlName, Color LabelColor)
        {
            if(Settings.Mode != TradeMode.Tester) ControlLabelColorChanged?.Invoke(this, new ControlLabelColorEventArgs(Settings.id, ControlName, LabelColor));
        }

        public DateTime ServerDateTime
        {
            // Property form of getServerTime, read from the data helper on every access.
            get { return getServerTime(); }
        }

        public DateTime getServerTime()
        {
            return Data.ServerDateTime;
        }

        public IOrder[] getOrders()
        {
            return Data.getOrders();
        }

        public IOrder[] getOrders(string client_code, string account, string class_code, string sec_code)
        {
            return Data.getOrders(client_code, account, class_code, sec_code);
        }

        public IOrder[] getActiveOrders()
        {
            return Data.getActiveOrders();
        }

        public IOrder[] getActiveOrders(string client_code, string account, string class_code, string sec_code)
        {
            return Data.getActiveOrders(client_code, account, class_code, sec_code);
        }

        public IAlgoOrder getAlgoOrder(long OrderNumber)
        {
            return Data.getAlgoOrder(OrderNumber);
        }

        public IAlgoOrder[] getActiveAlgoOrders()
        {
            return Data.getActiveAlgoOrders();
        }

        public ITrade[] getTrades()
        {
            return Data.getTrades();
        }

        public ITrade[] getTrades(string client_code, string account, string class_code, string sec_code)
        {
            return Data.getTrades(client_code, account, class_code, sec_code);
        }

        public IStopOrder[] getStopOrders()
        {
            return Data.getStopOrders();
        }

        public IStopOrder[] getStopOrders(string client_code, string account, string class_code, string sec_code)
        {
            return Data.getStopOrders(client_code, account, class_code, sec_code);
        }

        public IStopOrder[] getActiveStopOrders()
        {
            return Data.getActiveStopOrders();
        }

        public IStopOrder[] getActiveStopOrders(string client_code, string account, string class_code, string sec_code)
        {
            return Data.getActiveStopOrders(client_code, account, class_code, sec_code);
        }

        public IFuturesClientHolding getFuturesHolding()
        {
            return Data.getFuturesHolding();
        }

        public IFuturesClientHolding getFuturesHolding(string firmid, string account, string sec_code)
        {
            return Data.getFuturesHolding(firmid, account, sec_code);
        }

        public IDepoLimit getDepo()
        {
            return Data.getDepo();
        }

        public IDepoLimit getDepo(string client_code, string account, string firmid, int limit_kind, string sec_code)
        {
            return Data.getDepo(client_code, account, firmid, limit_kind, sec_code); 
        }

        public ITradeAccountInfo getAccountInfo()
        {
            return Data.getAccountInfo();
        }

        /// <summary>
        /// Calls getIndicatorValuesEx, turns a null result into an empty array and wraps each value
        /// in IndicatorValueOld. Error is whatever the newer call set.
        /// </summary>
        [Obsolete("Этот метод устарел. Вместо этого используйте getIndicatorValuesEx")]
        public IIndicatorValue[] getIndicatorValues(string IndicatorID, int Count, out string Error)
        {
            IIndicatorValueEx[] tmp = getIndicatorValuesEx(IndicatorID, Count, out Error);
            if (tmp == null) return new IIndicatorValue[0];

            return tmp.Select(v => new IndicatorValueOld(v) as IIndicatorValue).ToArray();
        }

        public IIndicatorValueEx[] getIndicatorValuesEx(string IndicatorID, int Count, out string Error)
        {
            // The result is returned unchanged, including null, which getIndicatorValues turns
            // into an empty array.
            return Data.getIndicatorValues(IndicatorID, Count, out Error);
        }

        public ICandleInfo[] getPriceCandles(string IndicatorID, int Count, out string Error)
        {
            return Data.getPriceCandles(IndicatorID, Count, out Error);
        }

        public ICandleInfo[] getPriceCandles(string IndicatorID, DateTime From, DateTime To, out string Error)
        {
            return Data.getPriceCandles(IndicatorID, From,To, out Error);
        }

        /// <summary>
        /// Fills the class and security codes from the current settings. Most other parameterless
        /// overloads instead call the data helper's own parameterless methods.
        /// </summary>
        public ISecurityInfo getSecurityInfo()
        {
            return Data.getSecurityInfo(Settings.ClassCode, Settings.SecCode);
        }

        public ISecurityInfo getSecurityInfo(string class_code, string sec_code)
        {
            return Data.getSecurityInfo(class_code, sec_code);
        }

        /// <summary>
        /// Uses the same codes from settings as getSecurityInfo().
        /// </summary>
        public IPriceInfo getPrices()
        {
            return Data.getPrices(Settings.ClassCode, Settings.SecCode);
        }

        public IPriceInfo getPrices(string class_code, string sec_code)
        {
            return Data.getPrices(class_code, sec_code);
        }

        public IQuoteL2 getQuoteLevel2()
        {
            return Data.getQuoteLevel2();
        }

        public IQuoteL2 getQuoteLevel2(string class_code, string sec_code)
        {
            return Data.getQuoteLevel2(class_code, sec_code);
        }

        public IPositionInfo getPosition()
        {
            return Data.getPosition();
        }

        public IPositionInfo getPosition(string client_code, string account, string class_code, string sec_code, int limit_kind)
        {
            return Data.getPosition(client_code, account, class_code, sec_code, limit_kind);
        }

        public ITransactionReply getTransaction(long TransID)
        {
            return Data.getTransaction(TransID);
        }

        public ITransactionReply[] getTransactions()
        {
            return Data.getTransactions();
        }

        public ITransactionReply[] getTransactions(int last_seconds)
        {
            return Data.getTransactions(last_seconds);
        }

        public ITransactionReply[] getTransactions(string class_code, string sec_code)
        {
            return Data.getTransactions(class_code, sec_code);
        }

        public IMoneyLimit getMoneyLimit()
        {
            return Data.getMoneyLimit();
        }

        public IMoneyLimit getMoneyLimit(string firm_id, string client_code, string tag, string curr_code, int limit_kind)
        {
            return Data.getMoneyLimit(firm_id, client_code, tag, curr_code, limit_kind); 
        }

        /// <summary>
        /// Passes the fixed currency code "SUR"; use the four-argument overload for any other
        /// currency.
        /// </summary>
        public IFuturesLimit getFuturesLimit(string firmid, string account, int limit_type)
        {
            return Data.getFuturesLimit(firmid, account, limit_type, "SUR"); 
        }

        public IFuturesLimit getFuturesLimit(string firmid, string account, int limit_type, string currcode)
        {
            return Data.getFuturesLimit(firmid, account,limit_type, currcode); 
        }

        public IPortfolioInfoEx getPortfolioInfo(string firm_id, string client_code, int limit_kind)
        {
            return Data.getPortfolioInfo(firm_id, client_code, limit_kind);
        }

        public IMaxBuySell getMaxBuySell(decimal price, Operation operation, bool is_market = false)
        {
            return Data.getMaxBuySell(price, operation, is_market);
        }

        /// <summary>
        /// T is passed straight through, so converting the parameter to T is left to the data
        /// helper.
        /// </summary>
        public T getParam<T>(SecurityParams param_name)
        {
            return Data.getParam<T>(param_name); 
        }

        public T getParam<T>(string class_code, string sec_code, SecurityParams param_name)
        {
            return Data.getParam<T>(class_code, sec_code, param_name); 
        }
    }

    #region Устаревший класс с параметрами индикатора, сохраняется для поддержки сторонних индикаторов

    /// <summary>
    /// Этот класс создан для поддержки совместимости с устаревшим IIndicatorValue
    /// </summary>
    [Obsolete("Этот класс создан для поддержки совместимости с устаревшим IIndicatorValue")]
    public class IndicatorValueOld : StrategyInterface.IIndicatorValue
    {
        public DateTime DateTime { get; protected set; }
        public decimal[] Values { get; protected set; }
        public bool DoesExist { get; }

        /// <summary>
        /// Reads Values directly, so an index outside 0..Length-1 throws IndexOutOfRangeException.
        /// </summary>
        public decimal this[int index] => Values[index];
        public int Length => Values.Length;

        public IndicatorValueOld(StrategyInterface.IIndicatorValueEx Value)
        {
            this.DateTime = Value.DateTime;

            // With more than one curve, the last curve moves to the front and the rest shift right
            // by one: curves [a, b, c] become [c, a, b].
            if (Value.Length > 1)
            {
                Values = new decimal[Value.Length];
                Values[0] = Value.Values[Value.Length - 1].Value;

                // Length here is Values.Length, which already equals Value.Length, so i copies the
                // first Length-1 source curves into slots 1..Length-1.
                for (int i = 0; i < Length - 1; i++)
                {
                    Values[i + 1] = Value.Values[i].Value;
                }
            }
            else
            {
                // Zero or one curve is copied in its original order.
                Values = Value.Values.Select(v => v.Value).ToArray();
            }

            // Max over booleans is true if any curve value exists and false only when none do. An
            // empty Values sequence makes Max throw.
            DoesExist = Value.Values.Max(v => v.DoesExist);
        }

        public override string ToString()
        {
            // Prints the timestamp and the values joined by "; ". When Values is null it falls
            // back to the default ToString.
            if (Values != null) return $"{DateTime} {String.Join("; ", Values)}";
            return base.ToString();
        }
    }

    #endregion
}
