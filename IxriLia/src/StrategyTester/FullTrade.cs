using System;
using System.Linq;
using StrategyInterface;


namespace IxriLia.StrategyTester
{
    /// <summary>Полная сделка</summary>
    public class FullTrade
    {
        /// <summary>Код класса инструмента</summary>
        public string CLASSCODE { get; }
        /// <summary>Код инструмента</summary>
        public string SECCODE { get; }
        /// <summary>Торговый счет</summary>
        public string ACCOUNT { get; }
        /// <summary>Код клиента</summary>
        public string CLIENTCODE { get; }
        /// <summary>Тип операции (0 - лонг. 1 - шорт)</summary>
        public OprationType OPERATION_TYPE { get; }
        /// <summary>Тип операции</summary>
        public string OPERATION
        {
            get
            {
                // Any value other than Long is shown as a short.
                return OPERATION_TYPE == OprationType.Long ? "Лонг" : "Шорт";
            }
        }
        /// <summary>Количество</summary>
        public int QUANTITY { get; }
        /// <summary>Средняя цена покупки</summary>
        public decimal OPEN_PRICE { get; }
        /// <summary>Средняя цена закрытия</summary>
        public decimal CLOSE_PRICE { get; }
        /// <summary>Время открытия</summary>
        public DateTime OPEN_DATETIME { get; }
        /// <summary>Время закрытия</summary>
        public DateTime CLOSE_DATETIME { get; }
        /// <summary>Объем при открытии</summary>
        public decimal OPEN_VOLUME { get; }
        /// <summary>Объем при закрытии</summary>
        public decimal CLOSE_VOLUME { get; }
        /// <summary>Сумма комиссии брокера, торговой системы, клиринговая, биржи, центра тестирования при открытии и закрытии сделки</summary>
        public decimal SUM_COMMISSION { get; }
        /// <summary>Биржевой сбор при открытии и закрытии сделки</summary>
        public decimal SUM_TSCOMMISSION { get; }
        /// <summary>Клиринговый сбор при открытии и закрытии сделки</summary>
        public decimal SUM_CLEARINGCOMMISSION { get; }
        /// <summary>Комиссия Московской биржи при открытии и закрытии сделки</summary>
        public decimal SUM_EXCHANGECOMMISSION { get; }
        /// <summary>Комиссия торговой системы при открытии и закрытии сделки</summary>
        public decimal SUM_TRADINGSYSTEMCOMMISSION { get; }
        /// <summary>Комиссия брокера и прочих участников торгов при открытии и закрытии сделки</summary>
        public decimal SUM_BROKERCOMMISSION { get; }
        /// <summary>Биржевой сбор при открытии сделки</summary>
        public decimal OPEN_TSCOMMISSION { get; }
        /// <summary>Клиринговый сбор при открытии сделки</summary>
        public decimal OPEN_CLEARINGCOMMISSION { get; }
        /// <summary>Комиссия Московской биржи при открытии сделки</summary>
        public decimal OPEN_EXCHANGECOMMISSION { get; }
        /// <summary>Комиссия торговой системы при открытии сделки</summary>
        public decimal OPEN_TRADINGSYSTEMCOMMISSION { get; }
        /// <summary>Комиссия брокера и прочих участников торгов при открытии сделки</summary>
        public decimal OPEN_BROKERCOMMISSION { get; }
        /// <summary>Биржевой сбор при закрытии сделки</summary>
        public decimal CLOSE_TSCOMMISSION { get; }
        /// <summary>Клиринговый сбор при закрытии сделки</summary>
        public decimal CLOSE_CLEARINGCOMMISSION { get; }
        /// <summary>Комиссия Московской биржи при закрытии сделки</summary>
        public decimal CLOSE_EXCHANGECOMMISSION { get; }
        /// <summary>Комиссия торговой системы при закрытии сделки</summary>
        public decimal CLOSE_TRADINGSYSTEMCOMMISSION { get; }
        /// <summary>Комиссия брокера и прочих участников торгов при закрытии сделки</summary>
        public decimal CLOSE_BROKERCOMMISSION { get; }
        /// <summary>Доходность</summary>
        public decimal YIELD { get; }
        /// <summary>Прибыль в пунктах цены</summary>
        public decimal YIELD_IN_POINTS { get; }
        /// <summary>Создает новый экземпляр класса</summary>
        /// <param name="Open">Открывающие сделки</param>
        /// <param name="Close">Закрывающие сделки</param>
        /// <param name="StepPrice">Шаг цены. Если задан, то цена округляется</param>
        public FullTrade(ITrade[] Open, ITrade[] Close, decimal StepPrice)
        {
            // Open must hold at least one trade, or Open[0] throws; instrument, account and
            // direction come from its first trade only.
            CLASSCODE = Open[0].ClassCode;
            SECCODE = Open[0].SecCode;
            ACCOUNT = Open[0].Account;
            CLIENTCODE = Open[0].ClientCode;
            OPERATION_TYPE = Open[0].Operation == StrategyInterface.Operation.Buy ? OprationType.Long : OprationType.Short;
            // If the open quantities add up to zero, the price averages below throw
            // DivideByZeroException.
            QUANTITY = Open.Sum(t => t.Quantity);
            // Volume-weighted average: 2 lots at 100 and 1 lot at 103 give 303 / 3 = 101.
            OPEN_PRICE = RoundToStepPrice(Open.Sum(t => t.Price * t.Quantity) / Open.Sum(t => t.Quantity), StepPrice);
            // The close total is divided by the opened quantity, not by a sum over Close.
            CLOSE_PRICE = RoundToStepPrice(Close.Sum(t => t.Price * t.Quantity) / Open.Sum(t => t.Quantity), StepPrice);
            OPEN_DATETIME = Open[0].DateTime;
            // Close must hold at least one trade, or Last() throws; the close time is that of its
            // last trade.
            CLOSE_DATETIME = Close.Last().DateTime;
            OPEN_VOLUME = Open.Sum(t => t.Value);
            CLOSE_VOLUME = Close.Sum(t => t.Value);
            OPEN_TSCOMMISSION = Open.Sum(t => t.TSCommission);
            CLOSE_TSCOMMISSION = Close.Sum(t => t.TSCommission);
            OPEN_CLEARINGCOMMISSION = Open.Sum(t => t.ClearingCommission);
            CLOSE_CLEARINGCOMMISSION = Close.Sum(t => t.ClearingCommission);
            OPEN_EXCHANGECOMMISSION = Open.Sum(t => t.ExchangeCommission);
            CLOSE_EXCHANGECOMMISSION = Close.Sum(t => t.ExchangeCommission);
            OPEN_TRADINGSYSTEMCOMMISSION = Open.Sum(t => t.TechCenterCommission);
            CLOSE_TRADINGSYSTEMCOMMISSION = Close.Sum(t => t.TechCenterCommission);
            OPEN_BROKERCOMMISSION = Open.Sum(t => t.BrokerCommission);
            CLOSE_BROKERCOMMISSION = Close.Sum(t => t.BrokerCommission);
            SUM_TSCOMMISSION = OPEN_TSCOMMISSION + CLOSE_TSCOMMISSION;
            SUM_CLEARINGCOMMISSION = OPEN_CLEARINGCOMMISSION + CLOSE_CLEARINGCOMMISSION;
            SUM_EXCHANGECOMMISSION = OPEN_EXCHANGECOMMISSION + CLOSE_EXCHANGECOMMISSION;
            SUM_TRADINGSYSTEMCOMMISSION = OPEN_TRADINGSYSTEMCOMMISSION + CLOSE_TRADINGSYSTEMCOMMISSION;
            SUM_BROKERCOMMISSION = OPEN_BROKERCOMMISSION + CLOSE_BROKERCOMMISSION;
            SUM_COMMISSION = SUM_TSCOMMISSION + SUM_BROKERCOMMISSION; //Биржевые сборы, клиринг и прочие участники торгов
            // Sign flips for shorts. Long with open volume 1000, close 1100 and commission 5 gives
            // 95; the same figures short give -105.
            YIELD = (CLOSE_VOLUME - OPEN_VOLUME) * (OPERATION_TYPE == OprationType.Long ? 1 : -1) - SUM_COMMISSION;
            // In price units with no commission, from the already rounded prices.
            YIELD_IN_POINTS = (CLOSE_PRICE - OPEN_PRICE) * (OPERATION_TYPE == OprationType.Long ? 1 : -1);
        }

        /// <summary>Округлить цену по шагу цены</summary>
        /// <param name="value">Значение</param>
        /// <param name="StepPrice">Шаг цены</param>
        private static decimal RoundToStepPrice(decimal value, decimal StepPrice)
        {
            // A zero or negative step turns rounding off, which also avoids dividing by zero.
            if (StepPrice <= 0)
                return value;
            // Math.Round on decimal rounds halves to even: 100.125 with step 0.25 is 400.5 steps,
            // goes to 400 and gives 100.00.
            return Math.Round(value / StepPrice) * StepPrice;
        }
        /// <summary>Округлить цену по шагу цены</summary>
        /// <param name="value">Значение</param>
        /// <param name="StepPrice">Шаг цены</param>
        public static decimal FloorToStepPrice(decimal value, decimal StepPrice)
        {
            if (StepPrice <= 0)
                return value;
            // Rounds down to a whole step: 100.3 with step 0.25 gives 100.25.
            return Math.Floor(value / StepPrice) * StepPrice;
        }
        /// <summary>Округлить цену по шагу цены</summary>
        /// <param name="value">Значение</param>
        /// <param name="StepPrice">Шаг цены</param>
        public static decimal CeilingToStepPrice(decimal value, decimal StepPrice)
        {
            if (StepPrice <= 0)
                return value;
            // Rounds up to a whole step: 100.3 with step 0.25 gives 100.50.
            return Math.Ceiling(value / StepPrice) * StepPrice;
        }
    }
}
