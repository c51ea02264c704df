/*
 * Turns the configured condition lists into a trading signal on every price change or timer tick.
 * OnStart loads the config and its indicator list, and Main reads both without a null check, so
 * OnStart must run before any tick. GetSignal fetches security info, prices and each used
 * indicator's values, validates them, then asks GetResult about the four signal types. GetResult
 * ORs groups of conditions that are ANDed inside. The missing_indicators list persists between
 * ticks so a failing indicator's control is recoloured once on failure and once on recovery.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using IxriLia.Connector.DataStructures;
using StrategyInterface;
using CysaNix;

namespace IxriLia.Strategy
{
    /// <summary>
    /// Кастомная стратегия для мультиторговли с извращениями в условиях.
    /// </summary>
    public class CustomStrategy : StrategyBase
    {
        /// <summary>
        /// Конфигурация, необходимая для работы стратегии, в виде, понятном стратегии.
        /// </summary>
        private CustomStrategyConfig Config;

        /// <summary>
        /// Список индикаторов, используемых текущим конфигом.
        /// </summary>
        private List<UsedIndicator> UsedIndicatorsList;

        /// <summary>
        /// Действия, выполняющиеся при запуске стратегии.
        /// </summary>
        public override void OnStart()
        {
            // The cast throws InvalidCastException if Settings does not implement
            // ISettingsExtended. The config and its indicator list are read only here, so edits to
            // the config take effect only after the next start.
            Config = CustomStrategyHelper.GetConfigByID(((ISettingsExtended)Settings).CustomStrategyConfigId);
            UsedIndicatorsList = Config.GetIndicatorsList();
        }

        /// <summary>
        /// Действия, выполняющиеся при остановке стратегии.
        /// </summary>
        public override void OnStop()
        {
            // Until OnStart runs again, Main must not be reached, because it dereferences Config.
            Config = null;
            UsedIndicatorsList = null;
        }

        /// <summary>
        /// Действия, выполняющиеся при изменении цены.
        /// </summary>
        public override void OnPrice(decimal price) { Main(); }

        /// <summary>
        /// Действия, выполняющиеся при срабатывании тиймера.
        /// </summary>
        public override void OnTimer() { Main(); }

        /// <summary>
        /// Действия, выполняющиеся при изменении значения контрола.
        /// </summary>
        public override void OnControlValueChanged(string controlName)
        {
            // Only the unlock control is handled; changes to any other control are ignored.
            if (controlName == "Option_Deals_Unlock")
            {
                // Any value other than 1 counts as locked. While locked with an open position, the
                // position's direction is blocked: quantity 5 blocks Buy, quantity -3 blocks Sell.
                // A flat position changes nothing, and switching back to 1 does not clear
                // BlockDeal here.
                if ((Data.getControlValue<int>("Option_Deals_Unlock") == 1 ? true : false) == false)
                {
                    int posQuantity = Data.getPosition().Quantity;
                    if (posQuantity != 0)
                        Trade.BlockDeal = posQuantity > 0 ? OpenSignal.Buy : OpenSignal.Sell;
                }
            }
        }

        /// <summary>
        /// Логика стратегии.
        /// </summary>
        private void Main()
        {
            // Config id 0 means no configuration is selected, so SetSignal is not called at all.
            if (Config.Id == 0) return;

            // LastError is cleared first so that an error logged anywhere in GetSignal can be
            // detected afterwards. A non-empty error sends an Empty signal regardless of what
            // GetSignal returned.
            Log.LastError = string.Empty;

            StrategySignal signal = GetSignal();

            if (Log.LastError != string.Empty)
            {
                Trade.SetSignal(new StrategySignal(OpenSignal.Empty));
                return;
            }

            Trade.SetSignal(signal);
            Log.ResetError();
        }

        /// <summary>
        /// По действиям, выполняемым в коде, получить сигнал стратегии.
        /// </summary>
        private StrategySignal GetSignal()
        {
            // Security info and prices are fetched once per evaluation and shared by every
            // indicator and condition below. A last price of 0 is treated the same as having no
            // prices.
            ISecurityInfo SecInfo = Data.getSecurityInfo();
            if (SecInfo == null)
            {
                Log.Error(string.Format("Не удалось получить информацию по бумаге {0}/{1}, проверьте параметры инструмента", Settings.SecCode, Settings.ClassCode));
                return new StrategySignal(OpenSignal.Empty);
            }

            IPriceInfo Prices = Data.getPrices();
            if (Prices == null || Prices.LastPrice == 0)
            {
                Log.Error(string.Format("Не удалось получить информацию по ценам для {0}/{1}, проверьте параметры инструмента", Settings.SecCode, Settings.ClassCode));
                return new StrategySignal(OpenSignal.Empty);
            }

            DateTime ServerTime = Data.getServerTime();
            // This stays empty unless a Price indicator with Index 0 is listed. Indicators
            // processed before it get the empty array in their CheckData call, while GetResult
            // later receives the final array.
            ICandleInfo[] Candles = new ICandleInfo[0];
            Dictionary<UsedIndicator, IndValues> indValues = new Dictionary<UsedIndicator, IndValues>();

            foreach (UsedIndicator ind in UsedIndicatorsList)
            {
                // The control name is the type name, the custom id only for CustomIndicator, then
                // the index. A Price at index 0 gives "Price_0", and a CustomIndicator with id 7
                // at index 2 gives "CustomIndicator72_…" style names such as "CustomIndicator7_2".
                // That control's string value identifies the data source passed to Data.
                string ind_id = $@"{ind.IType}{(ind.IType == IndicatorType.CustomIndicator ? ind.CustomIndicatorID.ToString() : string.Empty)}_{ind.Index}";

                string IndicatorIDControlValue = Data.getControlValue<string>(ind_id);
                IIndicatorValueEx[] indVal = null;

                string error = string.Empty;
                if (ind.IType == IndicatorType.Price)
                {
                    // Each candle becomes one value with five curves in the order Open, High, Low,
                    // Close, Volume.
                    ICandleInfo[] candles = Data.getPriceCandles(IndicatorIDControlValue, ind.Period, out error);

                    if (error == string.Empty)
                    {
                        if (ind.Index == 0) Candles = candles;

                        IIndicatorValueEx[] vals = candles.Select(a => new IndicatorValue(a.DateTime, new ICurveValue[]
                        {
                            new CurveValue(a.Open, true),
                            new CurveValue(a.High, true),
                            new CurveValue(a.Low, true),
                            new CurveValue(a.Close, true),
                            new CurveValue(a.Volume, true)
                        })).ToArray();
                        indVal = vals;
                    }
                }
                else if (ind.IType == IndicatorType.BidOffer)
                {
                    // BidOffer always requests 1000 bars whatever its Period is. Each bar becomes
                    // two curves, High then Low.
                    int pq = 1000;
                    ICandleInfo[] candles = Data.getPriceCandles(IndicatorIDControlValue, pq, out error);

                    if (error == string.Empty)
                    {
                        IIndicatorValueEx[] vals = candles.Select(a => new IndicatorValue(a.DateTime, new ICurveValue[]
                        {
                            a.High != 0 ? new CurveValue(a.High, true) : new CurveValue(0, true),
                            a.Low != 0 ? new CurveValue(a.Low, true) : new CurveValue(0, true)
                        })).ToArray();
                        indVal = vals;
                    }
                }
                else
                {
                    // Every other type, including custom indicators, is read through
                    // getIndicatorValuesEx with the configured period.
                    indVal = Data.getIndicatorValuesEx(IndicatorIDControlValue, ind.Period, out error);
                }

                // Any fetch error aborts the whole evaluation with an Empty signal. The control is
                // coloured yellow on red and remembered only on the first failure, so later ticks
                // do not recolour it.
                if (error != string.Empty)
                {
                    if (!missing_indicators.Contains(ind_id))
                    {
                        Data.setControlColor(ind_id, System.Drawing.Color.Yellow, System.Drawing.Color.Red);
                        missing_indicators.Add(ind_id);
                    }

                    Log.Error(error);
                    return new StrategySignal(OpenSignal.Empty);
                }
                else if (indVal.Length < ind.Period)
                {
                    // Fewer values than Period means too little history. For example, Period 20
                    // with 15 bars logs "bars 15 of 20" and returns Empty.
                    Log.Error(string.Format("Некорректные значения индикатора {0} (бары {1} из {2}).", ind.IType, indVal.Length, ind.Period));
                    return new StrategySignal(OpenSignal.Empty);
                }
                else
                {
                    // When a previously failing indicator delivers data again, its control gets
                    // the default window colours back and it is dropped from the list.
                    if (missing_indicators.Count > 0 && missing_indicators.Contains(ind_id))
                    {
                        Data.setControlColor(ind_id, System.Drawing.SystemColors.Window, System.Drawing.SystemColors.WindowText);
                        missing_indicators.Remove(ind_id);
                    }
                }

                // SingleOrDefault throws if two checkers share a type. Indicator types without a
                // checker skip validation.
                IConditionOfindicator indicator = CustomStrategyHelper.IndicatorsList
                    .SingleOrDefault(a => a.IndType == ind.IType);
                if (indicator != null)
                {
                    // Validation always passes true for the open flag, whereas GetResult passes
                    // true only for open signals.
                    CysaNix.ConditionIndParam indParam = new CysaNix.ConditionIndParam(
                        ind.IType,
                        ind.CustomIndicatorID,
                        ind.Index,
                        IndicatorIDControlValue,
                        true,
                        Settings,
                        Data,
                        Log,
                        Helper,
                        Candles,
                        indVal,
                        Prices.LastPrice,
                        ServerTime,
                        SecInfo);

                    string indCheckData = string.Empty;
                    if (!indicator.CheckData(indParam, out indCheckData))
                    {
                        Log.Error(indCheckData);
                        return new StrategySignal(OpenSignal.Empty);
                    }
                }

                // Dictionary.Add throws if two entries in UsedIndicatorsList compare equal as
                // keys.
                indValues.Add(ind, new IndValues(IndicatorIDControlValue, indVal));
            }

            OpenSignal openSignal = OpenSignal.Empty;
            // Opening needs exactly one direction. Both true or both false leaves Empty, so
            // conflicting long and short conditions cancel each other.
            bool openLong = GetResult(SignalType.OpenLong, ServerTime, SecInfo, Prices, Candles, indValues);
            bool openShort = GetResult(SignalType.OpenShort, ServerTime, SecInfo, Prices, Candles, indValues);
            if (openLong && !openShort)
                openSignal = OpenSignal.Buy;
            else if (!openLong && openShort)
                openSignal = OpenSignal.Sell;

            CloseSignal closeSignal = CloseSignal.None;

            // Close signals do not cancel: both true gives Both, and either one alone gives that
            // side.
            bool closeLong = GetResult(SignalType.CloseLong, ServerTime, SecInfo, Prices, Candles, indValues);
            bool closeShort = GetResult(SignalType.CloseShort, ServerTime, SecInfo, Prices, Candles, indValues);
            if (closeLong && closeShort)
                closeSignal = CloseSignal.Both;
            else if (closeLong)
                closeSignal = CloseSignal.Long;
            else if (closeShort)
                closeSignal = CloseSignal.Short;

            return new StrategySignal(openSignal, closeSignal);
        }

        /// <summary>
        /// Списочек отсутствующих индикаторов
        /// </summary>
        List<string> missing_indicators = new List<string>();

        /// <summary>
        /// Получить результат выполнения условий по сигналу.
        /// </summary>
        private bool GetResult(SignalType Signal, DateTime ServerTime, ISecurityInfo SecInfo, IPriceInfo Prices, ICandleInfo[] Candles, Dictionary<UsedIndicator, IndValues> indValues)
        {
            // Conditions inside a group must all pass (AND); the signal is true as soon as any
            // group passes (OR). For example, group A = {c1, c2} plus an ungrouped c3 gives (c1
            // AND c2) OR c3.
            bool result = false;

            List<ConditionID> MainFuncs = new List<ConditionID>();
            // A SignalType outside these four cases keeps an empty list, so no condition can match
            // it.
            switch (Signal)
            {
                case SignalType.OpenLong: MainFuncs = Config.OpenLong; break;
                case SignalType.OpenShort: MainFuncs = Config.OpenShort; break;
                case SignalType.CloseLong: MainFuncs = Config.CloseLong; break;
                case SignalType.CloseShort: MainFuncs = Config.CloseShort; break;
            }

            //вот этот список будет тестироваться по условиям "ИЛИ"
            List<List<ConditionID>> GroupCondIDs = new List<List<ConditionID>>();

            // Groups belonging to other signals and disabled groups are skipped. An enabled group
            // whose conditions are all disabled still gets an empty list, and that list never
            // passes.
            foreach (ConditionGroup Grp in Config.Groups)
            {
                //игнорировать группы других сигналов и отключённые группы
                if (Signal != Grp.Signal || !Grp.Enabled)
                {
                    continue;
                }

                List<ConditionID> tmpGrpCondIDs = new List<ConditionID>();
                // Only enabled conditions of this signal are kept, in their configured order,
                // which is also the order they are evaluated in.
                List<ConditionID> currentCondIDs = MainFuncs.Where(a => a.Group_ID == Grp.ID && a.Enabled).ToList();
                tmpGrpCondIDs.AddRange(currentCondIDs);
                GroupCondIDs.Add(tmpGrpCondIDs);
            }

            foreach (ConditionID condID in MainFuncs)
            {
                // Group_ID 0 marks an ungrouped condition. Each enabled one becomes its own
                // single-element group.
                if (condID.Group_ID != 0 || !condID.Enabled)
                {
                    continue;
                }

                //в случае если условие не относится к какой либо группе (условия ИЛИ), но в отдельности,
                //то добавляем его в этот список для последующего тестирования
                GroupCondIDs.Add(new List<ConditionID>() { condID });
            }

            //тестируем по очереди все списочки. если один из них возвращает true, дальше не тестируем.
            foreach (List<ConditionID> condIDs in GroupCondIDs)
            {
                // An empty list never enters the inner loop, so it stays false.
                bool current_result = false;
                foreach (ConditionID condID in condIDs)
                {
                    if (condID.CondType == ConditionType.indicator)
                    {
                        // The key is rebuilt from the condition's parameters. The indexer throws
                        // KeyNotFoundException if the condition refers to an indicator that
                        // GetSignal did not load.
                        IndValues currentIndValues = indValues[new UsedIndicator(condID.IndParams.Indicator, condID.IndParams.CustomIndicatorID, condID.IndParams.Index)];
                        ConditionIndParam indParam = new ConditionIndParam(
                            condID.IndParams.Indicator,
                            condID.IndParams.CustomIndicatorID,
                            condID.IndParams.Index,
                            currentIndValues.IndicatorID,
                            Signal == SignalType.OpenLong || Signal == SignalType.OpenShort,
                            Settings,
                            Data,
                            Log,
                            Helper,
                            Candles,
                            currentIndValues.Values,
                            Prices.LastPrice,
                            ServerTime,
                            SecInfo
                        );
                        if (!condID.Condition.GetResult(indParam))
                        {
                            current_result = false;
                            break;
                        }
                    }
                    else if (condID.CondType == ConditionType.cross)
                    {
                        // Both sides of a cross must be loaded indicators. The condition receives
                        // only the two value arrays, not prices or candles.
                        IndValues currentIndValues1 = indValues[new UsedIndicator(condID.CrossParams.Indicator1, condID.CrossParams.CustomIndicator1ID, condID.CrossParams.Indicator1Index)];
                        IndValues currentIndValues2 = indValues[new UsedIndicator(condID.CrossParams.Indicator2, condID.CrossParams.CustomIndicator2ID, condID.CrossParams.Indicator2Index)];
                        ConditionIndCrossParam crossParam = new ConditionIndCrossParam(
                            Settings,
                            Data,
                            Log,
                            Helper,
                            currentIndValues1.Values,
                            currentIndValues2.Values
                        );
                        if (!condID.Condition.GetResult(crossParam))
                        {
                            current_result = false;
                            break;
                        }
                    }
                    else if (condID.CondType == ConditionType.crosslevel)
                    {
                        IndValues currentIndValues = indValues[new UsedIndicator(condID.CrossLevelParams.Indicator, condID.CrossLevelParams.CustomIndicatorID, condID.CrossLevelParams.Index)];
                        // The level is read from the UI control on every evaluation, so edits
                        // apply on the next tick, and Helper.toDecimal converts the text.
                        decimal currentLevelValue = Helper.toDecimal(Data.getControlValue<string>($"Level_ID_{condID.CrossLevelParams.LevelId}"));
                        ConditionIndCrossLevelParam crossLevelParam = new ConditionIndCrossLevelParam(
                            Settings,
                            Data,
                            Log,
                            Helper,
                            currentIndValues.Values,
                            currentLevelValue
                        );
                        if (!condID.Condition.GetResult(crossLevelParam))
                        {
                            current_result = false;
                            break;
                        }
                    }
                    else if (condID.CondType == ConditionType.gridlevels)
                    {
                        IndValues currentIndValues = indValues[new UsedIndicator(condID.GridLevelsParams.Indicator, condID.GridLevelsParams.CustomIndicatorID, condID.GridLevelsParams.Index)];
                        // The range, shift and margin come from three controls keyed by the same
                        // LevelId, while the candle, level and repetition counts come from the
                        // stored parameters.
                        decimal currentRangeValue = Helper.toDecimal(Data.getControlValue<string>($"GridLevels_Range_{condID.GridLevelsParams.LevelId}"));
                        decimal currentShiftRangeValue = Helper.toDecimal(Data.getControlValue<string>($"GridLevels_ShiftRange_{condID.GridLevelsParams.LevelId}"));
                        decimal currentLevelMarginValue = Helper.toDecimal(Data.getControlValue<string>($"GridLevels_LevelMargin_{condID.GridLevelsParams.LevelId}"));
                        ConditionIndGridLevelsParam gridLevelParam = new ConditionIndGridLevelsParam(
                            Settings,
                            Data,
                            Log,
                            Helper,
                            currentIndValues.Values,
                            currentRangeValue,
                            currentShiftRangeValue,
                            currentLevelMarginValue,
                            condID.GridLevelsParams.NumCandles,
                            condID.GridLevelsParams.NumLevels,
                            condID.GridLevelsParams.NumOfTimes
                        );
                        if (!condID.Condition.GetResult(gridLevelParam))
                        {
                            current_result = false;
                            break;
                        }
                    }
                    else if (condID.CondType == ConditionType.datetime)
                    {
                        // Date-time conditions receive only the server time fetched at the start
                        // of GetSignal.
                        if (!condID.Condition.GetResult(ServerTime))
                        {
                            current_result = false;
                            break;
                        }
                    }
                    else if (condID.CondType == ConditionType.other)
                    {
                        // Conditions of type other receive a new empty object instead of market
                        // data.
                        if (!condID.Condition.GetResult(new object()))
                        {
                            current_result = false;
                            break;
                        }
                    }

                    // This is reached only when the current condition did not fail. A CondType not
                    // matched by any branch is therefore counted as passing.
                    current_result = true;
                }

                //если один из тестов вернул истину, значит можно открываться
                if (current_result)
                {
                    // The first passing group decides the result, and later groups are not
                    // evaluated.
                    result = true;
                    break;
                }
            }

            return result;
        }

        /// <summary>
        /// Pairs the indicator control's string value with the values fetched for it, so conditions
        /// can get both from one dictionary lookup.
        /// </summary>
        public struct IndValues
        {
            public string IndicatorID { get; }
            public IIndicatorValueEx[] Values { get; }

            public IndValues(string IndicatorID, IIndicatorValueEx[] Values)
            {
                this.IndicatorID = IndicatorID;
                this.Values = Values;
            }
        }
    }
}
