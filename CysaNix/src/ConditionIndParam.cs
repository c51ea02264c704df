using StrategyInterface;
using System;

namespace CysaNix
{
    /// <summary>
    /// Input for evaluating one indicator condition on the current data.
    /// </summary>
    public class ConditionIndParam
    {
        /// <summary>
        /// Настройки стратегии
        /// </summary>
        public ISettings Settings { get; }
        /// <summary>
        /// Хранилище значений
        /// </summary>
        public IDataHelper Data { get; }
        /// <summary>
        /// Журнал событий
        /// </summary>
        public ILogger Log { get; }
        /// <summary>
        /// Поставщик данных о текущем состоянии программы
        /// </summary>
        public IHelper Helper { get; }

        /// <summary>
        /// Последние значения свечей
        /// </summary>
        public ICandleInfo[] CANDLE { get; }
        /// <summary>
        /// Последние значения индикатора
        /// </summary>
        public IIndicatorValueEx[] IND { get; }

        /// <summary>
        /// Идентификатор индикатора
        /// </summary>
        public string IndicatorID { get; }
        /// <summary>
        /// Последняя цена последней записи в таблице текущих обезличенных сделок
        /// </summary>
        public decimal LastPrice { get; }
        /// <summary>
        /// Время сервера QUIK
        /// </summary>
        public DateTime SeverTime { get; }
        /// <summary>
        /// Информация об инструменте
        /// </summary>
        public ISecurityInfo SecInfo { get; }

        /// <summary>
        /// IType, CustomIndicatorID and Index together form the prefix of the control keys read by
        /// getControlValue.
        /// </summary>
        public IndicatorType IType { get; }
        public int CustomIndicatorID { get; }
        public int Index { get; }
        public bool IsOpenSignal { get; }

        public ConditionIndParam(IndicatorType IType, int CustomIndicatorID, int Index, string IndicatorID, bool IsOpenSignal, ISettings Settings, IDataHelper Data, ILogger Log, IHelper Helper,
            ICandleInfo[] Candles, IIndicatorValueEx[] IValues, decimal LastPrice, DateTime SeverTime, ISecurityInfo SecInfo)
        {
            this.IType = IType;
            this.CustomIndicatorID = CustomIndicatorID;
            this.Index = Index;
            this.IndicatorID = IndicatorID;
            this.IsOpenSignal = IsOpenSignal;
            this.Settings = Settings;
            this.Data = Data;
            this.Log = Log;
            this.Helper = Helper;
            this.CANDLE = Candles;
            this.IND = IValues;
            this.LastPrice = LastPrice;
            this.SeverTime = SeverTime;
            this.SecInfo = SecInfo;
        }

        /// <summary>
        /// Возвращает значение текущего контрола
        /// </summary>
        public T getControlValue<T>(string control_name)
        {
            // Key format: type, then the custom ID only for CustomIndicator, then "_", the index, "___"
            // and the control name. For example, CustomIndicator with ID 5, index 2 and control "X" gives
            // "CustomIndicator5_2___X". A built-in type with index 2 gives "<type>_2___X".
            return Data.getControlValue<T>($"{IType}{(IType == IndicatorType.CustomIndicator ? CustomIndicatorID.ToString() : string.Empty)}_{Index}___{control_name}");
        }
    }
}
