/*
 * Defines the base for grid-level conditions, which test an indicator line against a price grid
 * whose boundaries sit at ShiftRange + n·Range. GetResult(object) accepts a
 * ConditionIndGridLevelsParam and runs CheckData; on invalid input it logs and returns false,
 * otherwise it hands over to the subclass's typed GetResult. GetCrossedLevels walks recent
 * indicator values from oldest to newest and records each boundary crossed as a CrosslevelInfo,
 * which subclasses can count or filter. ConditionIndGridLevelsParam carries the indicator rows and
 * grid settings for one evaluation, and FloorToStep rounds boundary prices down to a minimum step.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using StrategyInterface;
using CysaNix.Config;

namespace CysaNix
{
    /// <summary>
    /// Band number n covers values from ShiftRange + n·Range up to the next boundary. With Range 10
    /// and ShiftRange 2, a value of 25 is in band 2, whose lower boundary is 22.
    /// </summary>
    public abstract class IndConditionGridLevels : IConditionGridLevels
    {
        #region Свойства
        public ConditionType CondType { get; }
        public int ID { get; protected set; }
        public string Name { get; protected set; }
        public string TreeNodeName { get; protected set; }
        public string Description { get; protected set; }

        public IndicatorType Indicator { get; }
        public int CustomIndicatorID { get; }
        public int CurveIndex { get; }

        public bool CandleSelection { get; protected set; }
        public int CandleIndex { get; }

        /// <summary>
        /// Flags for the count parameters a subclass uses; NumCandles also changes how many
        /// indicator rows CheckData demands.
        /// </summary>
        public bool NumCandles { get; protected set; }
        public bool NumLevels { get; protected set; }
        public bool NumOfTimes { get; protected set; }

        /// <summary>
        /// Taken from the IndicatorTypeAttribute of Indicator, defaulting to 1 and false when the
        /// attribute is absent; only CheckData reads them.
        /// </summary>
        private readonly int CurvesCount;
        private readonly bool IsPriceIndicator;
        #endregion

        #region Конструкторы
        /// <summary>
        /// Copies the indicator, custom ID, curve index and candle index from P. Name, tree node
        /// name and description start empty and are set by the subclasses.
        /// </summary>
        public IndConditionGridLevels(GridLevelsParams P)
        {
            CondType = ConditionType.gridlevels;
            Name = string.Empty;
            TreeNodeName = string.Empty;
            Description = string.Empty;

            //параметры условия
            Indicator = P.Indicator;
            CustomIndicatorID = P.CustomIndicatorID;
            CurveIndex = P.CurveIndex;
            CandleIndex = P.CandleIndex;
            IndicatorTypeAttribute ind_attr = AttributeHelper.GetEnumValueAttribute<IndicatorTypeAttribute>(Indicator);
            CurvesCount = ind_attr?.CurvesCount ?? 1;
            IsPriceIndicator = ind_attr?.IsPriceIndicator ?? false;
        }
        #endregion

        #region Помощники

        /// <summary>
        /// Invalid data is written to P.Log as an error and treated as an unmet condition, so the
        /// typed GetResult only sees rows and grid settings that passed CheckData. Any other
        /// argument type, including null, throws ArgumentException.
        /// </summary>
        public bool GetResult(object param)
        {
            if (param is ConditionIndGridLevelsParam P)
            {
                if (!CheckData(P, out string Error))
                {
                    P.Log.Error(Error);
                    return false;
                }
                return GetResult(P);
            }
            throw new ArgumentException("Параметр не является типом ConditionIndGridLevelsParam", nameof(param));
        }

        protected abstract bool GetResult(ConditionIndGridLevelsParam P);

        /// <summary>
        /// Checks in order and returns the first failure text: a known indicator type, enough rows,
        /// the line layout, then the grid settings.
        /// </summary>
        protected virtual bool CheckData(ConditionIndGridLevelsParam P, out string Error)
        {
            Error = string.Empty;
            string reason = "Некорректные значения индикатора";
            string suffix = "Проверьте параметры (идентификаторы) в МТС и на графиках в QUIK.";

            if (Indicator == IndicatorType.None)
            {
                Error = "Неизвестный тип индикатора";
                return false;
            }

            // Если, например, в условиях требуется условие по свечам CandleIndex = 0, то из индикатора понадобится как минимум 
            // два последних свечи: 0 и 1 + 1 свеча для определения корректности текущих значений индикаторов => длина равна 3
            // Необходимо что бы индикатор предоставил как минимум N свечей. 
            int NumCandlesL = NumCandles ? Math.Max(P.NumCandles, this.CandleIndex + 3) : this.CandleIndex + 3;
            // When the subclass sets NumCandles, the larger of P.NumCandles and CandleIndex + 3 is
            // required. CandleIndex 0 with P.NumCandles 10 needs 10 rows, while P.NumCandles 2
            // still needs 3.
            if (P.IND.Length < NumCandlesL)
            {
                Error = $"Для корректной работы условия требуется {NumCandlesL} значений индикатора {Indicator}, текущее кол-во: {P.IND.Length}";
                return false;
            }

            // Built-in indicators must match their declared curve count in every row, and the
            // all-zero test applies to price indicators only.
            if (Indicator != IndicatorType.CustomIndicator)
            {
                // Проверим индикатор на количество линий
                if (P.IND.Any(a => a.Length != CurvesCount))
                {
                    Error = $"{reason} {Indicator} ({P.IND.First(a => a.Length != CurvesCount).Length} линии из {CurvesCount}). {suffix}";
                    return false;
                }

                // Для ценовых индикаторов нужна более специфическая проверка
                if (IsPriceIndicator)
                {
                    if (P.IND.Sum(a => a.Values.Sum(v => v.Value)) == 0)
                    {
                        Error = $"{reason} {Indicator} (все значения равны 0). {suffix}";
                        return false;
                    }
                }
            }
            else
            {
                // Для пользовательского индикатора пользователь сам выбирает, какая линия (CurveIndex) ему нужна.
                // Требуется хотя бы одно значение, в котором линий больше, чем CurveIndex
                if (!P.IND.Any(a => a.Length > CurveIndex))
                {
                    // Reports the first row's line count in the message.
                    Error = $"{reason} {Indicator} ({P.IND.FirstOrDefault()?.Length ?? 0} линии). {suffix}";
                    return false;
                }
            }

            // Range must be positive because it is the divisor in the band formula; the checks
            // below keep ShiftRange and LevelMargin within [0, Range).
            if (P.Range <= 0)
            {
                Error = $"Некорректно задан параметр «Шаг сетки», ожидается положительное число.";
                return false;
            }

            if (P.ShiftRange >= P.Range)
            {
                Error = $"Некорректно задан параметр «Сдвиг сетки», сдвиг должен быть меньше шага сетки.";
                return false;
            }

            if (P.LevelMargin >= P.Range)
            {
                Error = $"Некорректно задан параметр «Погрешность уровня», погрешность должна быть меньше шага сетки.";
                return false;
            }

            if (P.LevelMargin < 0)
            {
                Error = $"Некорректно задан параметр «Погрешность уровня», ожидается положительное число или 0.";
                return false;
            }

            if (P.ShiftRange < 0)
            {
                Error = $"Некорректно задан параметр «Сдвиг сетки», ожидается положительное число или 0.";
                return false;
            }

            return true;
        }

        //Получить список пересеченных уровней
        protected List<CrosslevelInfo> GetCrossedLevels(IIndicatorValueEx[] IND, int NumCandles, decimal MinStep, decimal Range,
            decimal ShiftRange, decimal LevelMargin)
        {
            // Rows are read newest first (index 0 is the latest, as the subclasses' [i+1]
            // previous-candle reads show). The first NumCandles rows are taken and reversed to
            // walk from oldest to newest. If NumCandles exceeds the row count, Take returns all
            // rows.
            IIndicatorValueEx[] IND_Values = IND.Take(NumCandles).Reverse().ToArray();

            List<CrosslevelInfo> ls = new List<CrosslevelInfo>();
            // Band of the previous value in the walk; null for the first value, which only seeds
            // it.
            int? prev_in_range = null;
            foreach (var r in IND_Values)
            {
                // Band number of this value: with Range 10 and ShiftRange 2, a value of 25 gives
                // floor(2.3) = 2, and 19 gives floor(1.7) = 1.
                int curr_level = Convert.ToInt32(Math.Floor((r[CurveIndex] - ShiftRange) / Range));

                //Если известен уровень предыдущей свечи, то проверяем пробитие уровня
                if (prev_in_range.HasValue)
                {
                    // RangeInfo is built around the previous band with a fixed 0.000001 step.
                    // GetCrossedLevel returns the boundary this value crossed, or null, and a
                    // result equal to UpLevel marks the move as upward.
                    RangeInfo R = new RangeInfo(prev_in_range.Value, 0.000001M, Range, ShiftRange);

                    var cpl = R.GetCrossedLevel(r[CurveIndex], LevelMargin);
                    if (cpl != null)
                    {
                        //если был переход между уровнями, то определем направление цены
                        bool IsUp = R.UpLevel == cpl;

                        //если есть свечи, где цена ушла сильно за уровень и вернулась обратно
                        if (curr_level == prev_in_range.Value)
                        {
                            // The crossing was reported while the value still lies in the previous
                            // band. The crossed band is recorded (curr_level + 1 upward,
                            // curr_level downward), and prev_in_range moves one band in that
                            // direction so the next value is measured from the far side. The
                            // continue skips the reset to curr_level.
                            ls.Add(new CrosslevelInfo((IsUp ? curr_level + 1 : curr_level), cpl.Value, r.DateTime, IsUp));
                            if (IsUp) { prev_in_range = curr_level + 1; }
                            else { prev_in_range = curr_level - 1; }
                            continue;
                        }
                        else //свечи ушли сильно за уровень
                        {
                            decimal def_shifted_level;
                            if (IsUp)
                            {
                                //собираем все уровни, которые пробили вверх
                                for (int l = prev_in_range.Value + 1; l <= curr_level; l++)
                                {
                                    // Upward jump over several bands: each boundary from band prev
                                    // + 1 through curr_level is recorded, priced at l·Range +
                                    // ShiftRange floored to MinStep. With Range 10, ShiftRange 2,
                                    // prev 1 and curr 3, this adds level 2 at 22 and level 3 at
                                    // 32.
                                    ls.Add(new CrosslevelInfo(l, FloorToStep(MinStep, (l * Range + ShiftRange)), r.DateTime, IsUp));
                                }

                                //т.к. цена пробила вверх, то дополнительно определяем становится ли текущий бар над уровнем выше
                                def_shifted_level = FloorToStep(MinStep, (((curr_level + 1) * Range) + ShiftRange));
                                // A value within LevelMargin below the next boundary up counts as
                                // crossing it too, and that band becomes the new reference. With
                                // the numbers above and margin 0.5, a value of 41.6 adds level 4
                                // at 42.
                                if (r[CurveIndex] >= def_shifted_level - LevelMargin)
                                {
                                    ls.Add(new CrosslevelInfo((curr_level + 1), def_shifted_level, r.DateTime, IsUp));
                                    prev_in_range = curr_level + 1;
                                    continue;
                                }
                            }
                            else
                            {
                                // Downward jump: boundaries from band prev down to curr_level + 1
                                // are recorded. With prev 3 and curr 1, this records level 3 at 32
                                // and level 2 at 22.
                                for (int l = prev_in_range.Value; curr_level + 1 <= l; l--)
                                {
                                    ls.Add(new CrosslevelInfo(l, FloorToStep(MinStep, (l * Range + ShiftRange)), r.DateTime, IsUp));
                                }

                                def_shifted_level = FloorToStep(MinStep, ((curr_level * Range) + ShiftRange));
                                //т.к. цена пробила вниз, то дополнительно определяем становится ли текущий бар под уровнем ниже
                                if (r[CurveIndex] <= def_shifted_level + LevelMargin)
                                {
                                    // A value within LevelMargin above its own band's lower
                                    // boundary counts as crossing that boundary as well, and
                                    // prev_in_range then moves to the band below.
                                    ls.Add(new CrosslevelInfo(curr_level, def_shifted_level, r.DateTime, IsUp));
                                    prev_in_range = curr_level - 1;
                                    continue;
                                }
                            }
                        }
                    }
                }

                // Used when nothing was crossed, for the first value, and for jumps not near the
                // next boundary: the current band becomes the reference.
                prev_in_range = curr_level;
            }

            return ls;
        }

        /// <summary>
        /// Rounds value down to a multiple of Step, toward negative infinity: Step 0.5 turns 32.7
        /// into 32.5 and -1.2 into -1.5. A zero or negative Step leaves value unchanged.
        /// </summary>
        protected decimal FloorToStep(decimal Step, decimal value)
        {
            if (Step <= 0) { return value; }

            return Math.Floor(value / Step) * Step;
        }
        #endregion

        #region Для дебага
        public override string ToString()
        {
            return Name;
        }
        #endregion
    }

    #region Класс входных параметров
    /// <summary>
    /// Inputs for one grid evaluation, stored unchanged by the constructor.
    /// </summary>
    public class ConditionIndGridLevelsParam
    {
        /// <summary>
        /// Настройки стратегии
        /// </summary>
        public ISettings Settings { get; }
        /// <summary>
        /// Хранилище данных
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
        /// Последние значения индикатора
        /// </summary>
        public IIndicatorValueEx[] IND { get; }

        /// <summary>
        /// Grid step, grid offset and the tolerance around a boundary, in the indicator's units.
        /// CheckData requires Range &gt; 0 and 0 ≤ ShiftRange, LevelMargin &lt; Range.
        /// </summary>
        public decimal Range { get; }
        public decimal ShiftRange { get; }
        public decimal LevelMargin { get; }
        /// <summary>
        /// Window length and count thresholds for the counting conditions. NumCandles also raises
        /// the row requirement in CheckData when the subclass sets its NumCandles flag.
        /// </summary>
        public int NumCandles { get; }
        public int NumLevels { get; }
        public int NumOfTimes { get; }

        public ConditionIndGridLevelsParam(ISettings Settings, IDataHelper Data, ILogger Log, IHelper Helper,
            IIndicatorValueEx[] IValues, decimal Range, decimal ShiftRange, decimal LevelMargin, int NumCandles, int NumLevels, int NumOfTimes)
        {
            this.Settings = Settings;
            this.Data = Data;
            this.Log = Log;
            this.Helper = Helper;
            this.Range = Range;
            this.ShiftRange = ShiftRange;
            this.LevelMargin = LevelMargin;
            this.IND = IValues;
            this.NumCandles = NumCandles;
            this.NumLevels = NumLevels;
            this.NumOfTimes = NumOfTimes;
        }
    }
    #endregion

    #region Информация о пересечении уровня
    /// <summary>
    /// One recorded boundary crossing: the band number, the boundary price, the candle time and the
    /// direction.
    /// </summary>
    public struct CrosslevelInfo
    {
        public int Index { get; }
        public decimal Level { get; }
        public DateTime DateTime { get; }
        public bool IsUp { get; }

        public CrosslevelInfo(int Index, decimal Level, DateTime DateTime, bool IsUp)
        {
            this.Index = Index;
            this.Level = Level;
            this.DateTime = DateTime;
            this.IsUp = IsUp;
        }

        // Убирает незначащие нули в дробной части
        private decimal Normalize(decimal value)
        {
            // Dividing by 1 written with 28 zero decimals drops trailing zeros from the scale, so
            // 32.500 becomes 32.5.
            return value / 1.0000000000000000000000000000M;
        }

        public override string ToString()
        {
            // Semicolon-separated band number, level, direction and candle time. Under a culture
            // whose decimal separator is a period, level 32.500 upward at band 3 starts
            // "3;32.5;True;".
            return $"{Index};{Normalize(Level)};{IsUp};{DateTime}";
        }
    }
    #endregion
}
