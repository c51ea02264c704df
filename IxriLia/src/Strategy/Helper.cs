using IxriLia.Modules;
using System;
using System.Linq;
using IxriLia.Connector;
using IxriLia.Connector.DataStructures;
using StrategyInterface;

namespace IxriLia.Strategy
{
    /// <summary>
    /// Класс реализует интерфейс обрабатывающий запросы от стратегии
    /// </summary>
    public class Helper : IHelper
    {
        /// <summary>
        /// Настройки программы
        /// </summary>
        private SettingsManager SM;
        private ISettingsExtended Settings
        {
            get { return SM.Settings; }
        }
        IDataHelper Data;
        ITradeHelper Trade;

        IModuleHelper ModuleHelper;
        /// <summary>
        /// Конструктор класса
        /// </summary>
        public Helper(SettingsManager SM, IDataHelper Data, ITradeHelper Trade, IModuleHelper Helper)
        {
            this.SM = SM;
            this.Data = Data;
            this.Trade = Trade;
            ModuleHelper = Helper;
        }

        #region IHelper Members

        /// <summary>
        /// Получить таймфрейм индикатора
        /// ВНИМАНИЕ!!!
        /// Метод следует использовать только после того как запросил ID индикатора и столько раз сколько используешь индикаторов
        /// иначе exeption
        /// </summary>
        /// <param name="IndID">ID индикатора</param>
        public int GetTimeFrame(String IndID)
        {
            return ModuleHelper.GetTimeFrame(IndID);
        }
        public int GetTimeFrame(IIndicatorValueEx[] Values)
        {
            return ModuleHelper.GetTimeFrame(Values);
        }
        [Obsolete("Этот метод устарел. Вместо этого используйте GetTimeFrame(IIndicatorValueEx[] Values)")]
        public int GetTimeFrame(IIndicatorValue[] Values)
        {
            // Each old value is wrapped as an extended value, and its single DoesExist flag is
            // copied onto every curve value before the call is passed on.
            return GetTimeFrame(Values.Select(a => (IIndicatorValueEx)new IndicatorValue(a.DateTime, a.Values.Select(v => (ICurveValue)new CurveValue(v, a.DoesExist)).ToArray())).ToArray());
        }
        /// <summary>
        /// Получить таймфрейм по свечкам
        /// </summary>
        /// <param name="Candles">Внимательно их проверьте</param>
        /// <returns>Таймфрейм в минутах</returns>
        public int GetTimeFrame(ICandleInfo[] Candles)
        {
            return ModuleHelper.GetTimeFrame(Candles);
        }
        /// <summary>
        /// Расчитать количество
        /// </summary>
        public int CalculateQuantity(Operation operation)
        {
            return ModuleHelper.CalculateQuantity(operation);
        }
        /// <summary>
        /// Расчитать маркет цену
        /// </summary>
        public decimal CalculateMarketPrice(Operation operation)
        {
            return ModuleHelper.CalculateMarketPrice(operation);
        }
        /// <summary>
        /// Расчитать финансовый результат счета
        /// </summary>
        public IAccountFinancialResult GetAccountFinancialResult()
        {
            return ModuleHelper.GetAccountFinancialResult();
        }
        /// <summary>
        /// Расчитать финансовый резульат открытой позиции
        /// </summary>
        public IPositionFinancialResult GetPositionFinancialResult()
        {
            return ModuleHelper.GetPositionFinancialResult();
        }
        /// <summary>
        /// Рассчитать финансовый результат позиции по бумаге в целом
        /// </summary>
        public decimal GetSecurityFinancialResult()
        {
            return ModuleHelper.GetSecurityFinancialResult();
        }
        /// <summary>
        /// Получить среднюю цену позиции
        /// </summary>
        public decimal GetAveragePositionPrice()
        {
            return ModuleHelper.GetAveragePositionPrice();
        }
        /// <summary>
        /// Получить среднюю эффективную цену позиции с учетом комиссии
        /// </summary>
        public decimal GetEffectivePricePosition()
        {
            return ModuleHelper.GetEffectivePricePosition();
        }
        /// <summary>
        /// Рассчитать стоимость позиции с учетом комиссии
        /// </summary>
        public decimal PositionValuation()
        {
            return ModuleHelper.PositionValuation();
        }
        /// <summary>
        /// Проверка, что до закрытия бара осталось меньше указанного количества секунд
        /// </summary>
        /// <param name="Interval">Время в секундах до закрытия бара</param>
        /// <returns>Результат выполнения True - до закрытия бара осталось меньше Interval секунд</returns>
        public bool IsCloseBarTime(int Interval, int TimeFrame)
        {
            if (Interval < 0) throw new ArgumentException("Время до закрытия бара не может быть отрицательным числом", "Interval");
            if (TimeFrame <= 0) throw new ArgumentException("Таймфрейм должен быть задан положительным числом", "TimeFrame");
            DateTime dtStart = Data.ServerDateTime;
            double server_t = dtStart.TimeOfDay.TotalSeconds;
            // TimeFrame is in minutes and bar bounds are in seconds since midnight; e.g. TimeFrame
            // 5 gives tf 300, and a server time of 10:07:30 (36450 s) gives BarStart 36300 and
            // BarEnd 36600.
            int tf = TimeFrame * 60;

            // Время до конца бара
            int BarStart = Convert.ToInt32(Math.Floor(server_t / tf) * tf);
            // When the server time falls exactly on a bar boundary, Floor and Ceiling are equal,
            // so BarEnd equals the current time and the check below returns false.
            int BarEnd = Convert.ToInt32(Math.Ceiling(server_t / tf) * tf);

            // Clearing breaks are applied only for live trading and for timeframes up to one day;
            // the emulator uses the plain bar grid.
            if ((Settings.Mode != TradeMode.Emulator) && (TimeFrame <= 1440))
            {
                if (Settings.Exchange == ExchangeType.MICEX)
                {
                    // A clearing break that begins inside the bar, with BarEnd inside the break,
                    // ends the bar early at the break start. With several matches, the last one in
                    // the list wins.
                    var con = ConnectorHelper.MOEX_CLEARING.LastOrDefault(t => (BarStart < t.Item1) && (BarEnd > t.Item1) && (BarEnd <= t.Item2));
                    if (con != null) BarEnd = con.Item1;
                }
                else if (Settings.Exchange == ExchangeType.FORTS)
                {
                    var con = ConnectorHelper.FORTS_CLEARING.LastOrDefault(t => (BarStart < t.Item1) && (BarEnd > t.Item1) && (BarEnd <= t.Item2));
                    if (con != null) BarEnd = con.Item1;
                }
            }



            // The result is true only when strictly 0 < delty_t < Interval, so an Interval of 0
            // never returns true.
            double delty_t = BarEnd - server_t;
            if ((delty_t > 0) && (delty_t < Interval)) return true;
            else return false;
        }
        /// <summary>
        /// Получить время закрытия бара
        /// </summary>
        public DateTime GetBarCloseTime(int TimeFrame)
        {
            if (TimeFrame <= 0) throw new ArgumentException("Таймфрейм должен быть задан положительным числом", "TimeFrame");
            DateTime dtStart = Data.ServerDateTime;
            double server_t = dtStart.TimeOfDay.TotalSeconds;
            int tf = TimeFrame * 60;

            // Время до конца бара
            int BarStart = Convert.ToInt32(Math.Floor(server_t / tf) * tf);
            // At an exact boundary BarEnd equals the current time, so the returned close time is
            // the current moment.
            int BarEnd = Convert.ToInt32(Math.Ceiling(server_t / tf) * tf);

            if ((Settings.Mode != TradeMode.Emulator) && (TimeFrame <= 1440))
            {
                if (Settings.Exchange == ExchangeType.MICEX)
                {
                    var con = ConnectorHelper.MOEX_CLEARING.LastOrDefault(t => (BarStart < t.Item1) && (BarEnd > t.Item1) && (BarEnd <= t.Item2));
                    if (con != null) BarEnd = con.Item1;
                }
                else if (Settings.Exchange == ExchangeType.FORTS)
                {
                    var con = ConnectorHelper.FORTS_CLEARING.LastOrDefault(t => (BarStart < t.Item1) && (BarEnd > t.Item1) && (BarEnd <= t.Item2));
                    if (con != null) BarEnd = con.Item1;
                }
            }

            // Bar ends are counted from the server date's midnight; a daily bar (tf 86400) closes
            // at midnight of the next day.
            return dtStart.Date.AddSeconds(BarEnd);
        }
        /// <summary>
        /// Преобразовать значение в Decimal
        /// </summary>
        public decimal toDecimal(string str)
        {
            return ModuleHelper.toDecimal(str);
        }
        /// <summary>
        /// Преобразовать значение в Int
        /// </summary>
        public int toInt(string str)
        {
            return ModuleHelper.toInt(str);
        }
        /// <summary>
        /// Округляет дробную часть по шагу цены и устанавливает ее в нужном порядке
        /// при цене 123.6875 
        /// при шаге 10 получатся числа 123;120;130
        /// при шаге 1 получатся числа 123;124;123
        /// при шаге 0.1 получатся числа 123,7;123,6;123,7
        /// </summary>
        public decimal Normalize(decimal value)
        {
            return ModuleHelper.Normalize(value);
        }
        #endregion
    }
}
