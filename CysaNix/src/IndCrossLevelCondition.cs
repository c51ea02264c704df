/*
 * Evaluates conditions that compare one indicator curve value, or a short run of consecutive
 * values, against a level. IndCrossLevelCondition stores which indicator, curve and candle to read
 * from a CrossLevelParams. Its object-typed GetResult casts the argument to
 * ConditionIndCrossLevelParam and hands it to the typed overload, which each of the eleven
 * CrossLevelCond_ classes implements with one comparison. Each subclass constructor runs after the
 * base one and sets ID 1 to 11 plus the display texts.
 */
using CysaNix.Config;
using StrategyInterface;

namespace CysaNix
{
    public abstract class IndCrossLevelCondition : IConditionIndCrossLevel
    {
        public ConditionType CondType { get; }
        public int ID { get; protected set; }
        public string Name { get; protected set; }
        public string TreeNodeName { get; protected set; }
        public string Description { get; protected set; }
        public IndicatorType Indicator { get; }
        public int CustomIndicatorID { get; }
        /// <summary>
        /// CandleIndex is the outer and CurveIndex the inner index in
        /// P.IND[CandleIndex][CurveIndex]; crossing conditions also read CandleIndex + 1 and, for
        /// IDs 10 and 11, CandleIndex + 2.
        /// </summary>
        public int CurveIndex { get; }
        public int CandleIndex { get; }

        /// <summary>
        /// Leaves Name, TreeNodeName and Description empty and ID at 0; the derived constructor,
        /// which runs after this one, must overwrite them.
        /// </summary>
        public IndCrossLevelCondition(CrossLevelParams P)
        {
            CondType = ConditionType.crosslevel;
            Name = string.Empty;
            TreeNodeName = string.Empty;
            Description = string.Empty;
            Indicator = P.Indicator;
            CustomIndicatorID = P.CustomIndicatorID;
            CurveIndex = P.CurveIndex;
            CandleIndex = P.CandleIndex;
        }

        /// <summary>
        /// Any argument that is not a ConditionIndCrossLevelParam, null included, throws
        /// ArgumentException; otherwise the cast argument goes to the abstract overload.
        /// </summary>
        public bool GetResult(object param)
        {
            if (param is ConditionIndCrossLevelParam)
                return GetResult((ConditionIndCrossLevelParam)param);
            else
                throw new System.ArgumentException("Параметр не является типом ConditionIndCrossLevelParam", "param");
        }

        public abstract bool GetResult(ConditionIndCrossLevelParam P);

        /// <summary>
        /// String conversion yields Name, so it is empty if a subclass constructor never sets it.
        /// </summary>
        public override string ToString()
        {
            return Name;
        }
    }

    /// <summary>
    /// Bundles what one evaluation needs; the comparisons in this file read only IND and
    /// LevelValue.
    /// </summary>
    public class ConditionIndCrossLevelParam
    {
        public ISettings Settings { get; }
        public IDataHelper Data { get; }
        public ILogger Log { get; }
        public IHelper Helper { get; }
        public IIndicatorValueEx[] IND { get; }
        public decimal LevelValue { get; }

        public ConditionIndCrossLevelParam(ISettings Settings, IDataHelper Data, ILogger Log, IHelper Helper,
            IIndicatorValueEx[] IValues, decimal LevelValue)
        {
            this.Settings = Settings;
            this.Data = Data;
            this.Log = Log;
            this.Helper = Helper;
            this.LevelValue = LevelValue;
            // IND keeps the caller's array reference, so later changes to that array are seen by
            // evaluations made afterwards.
            this.IND = IValues;
        }
    }

    public class CrossLevelCond_1 : IndCrossLevelCondition
    {
        public CrossLevelCond_1(CrossLevelParams P)
            : base(P)
        {
            ID = 1;
            Name = "«Индикатор» строго больше значения «Уровня»";
            TreeNodeName = "{INDICATOR_TYPE_CANDLE} > {LEVEL_NAME}";
            Description = "Indicator[ i ] > Level";
        }

        /// <summary>
        /// With LevelValue 50, a value of 50.1 gives true and 50 gives false; ID 2 would accept 50.
        /// </summary>
        public override bool GetResult(ConditionIndCrossLevelParam P)
        {
            return P.IND[this.CandleIndex][this.CurveIndex] > P.LevelValue;
        }
    }

    public class CrossLevelCond_2 : IndCrossLevelCondition
    {
        public CrossLevelCond_2(CrossLevelParams P)
            : base(P)
        {
            ID = 2;
            Name = "«Индикатор» больше или равен значению «Уровня»";
            TreeNodeName = "{INDICATOR_TYPE_CANDLE} >= {LEVEL_NAME}";
            Description = "Indicator[ i ] >= Level";
        }

        public override bool GetResult(ConditionIndCrossLevelParam P)
        {
            return P.IND[this.CandleIndex][this.CurveIndex] >= P.LevelValue;
        }
    }

    public class CrossLevelCond_3 : IndCrossLevelCondition
    {
        public CrossLevelCond_3(CrossLevelParams P)
            : base(P)
        {
            ID = 3;
            Name = "«Индикатор» строго меньше значения «Уровня»";
            TreeNodeName = "{INDICATOR_TYPE_CANDLE} < {LEVEL_NAME}";
            Description = "Indicator[ i ] < Level";
        }

        public override bool GetResult(ConditionIndCrossLevelParam P)
        {
            return P.IND[this.CandleIndex][this.CurveIndex] < P.LevelValue;
        }
    }

    public class CrossLevelCond_4 : IndCrossLevelCondition
    {
        public CrossLevelCond_4(CrossLevelParams P)
            : base(P)
        {
            ID = 4;
            Name = "«Индикатор» меньше или равен значению «Уровня»";
            TreeNodeName = "{INDICATOR_TYPE_CANDLE} <= {LEVEL_NAME}";
            Description = "Indicator[ i ] <= Level";
        }

        public override bool GetResult(ConditionIndCrossLevelParam P)
        {
            return P.IND[this.CandleIndex][this.CurveIndex] <= P.LevelValue;
        }
    }

    public class CrossLevelCond_5 : IndCrossLevelCondition
    {
        public CrossLevelCond_5(CrossLevelParams P)
            : base(P)
        {
            ID = 5;
            Name = "«Индикатор» равен значению «Уровня»";
            TreeNodeName = "{INDICATOR_TYPE_CANDLE} == {LEVEL_NAME}";
            Description = "Indicator[ i ] == Level";
        }

        public override bool GetResult(ConditionIndCrossLevelParam P)
        {
            // Exact equality with no tolerance: 49.999 against a level of 50 gives false.
            return P.IND[this.CandleIndex][this.CurveIndex] == P.LevelValue;
        }
    }

    public class CrossLevelCond_6 : IndCrossLevelCondition
    {
        public CrossLevelCond_6(CrossLevelParams P)
            : base(P)
        {
            ID = 6;
            Name = "«Индикатор» пересекает «Уровень» снизу вверх";
            TreeNodeName = "{INDICATOR_TYPE_CANDLE} пересекает «{LEVEL_NAME}» снизу вверх";
            Description = "Indicator[ i ] > Level 'И' Indicator[ i+1 ] < Level";
        }

        public override bool GetResult(ConditionIndCrossLevelParam P)
        {
            // The entry at CandleIndex must be above the level and the one at CandleIndex + 1
            // below it. With level 50, values 55 then 48 give true; 55 then 50 give false, which
            // ID 7 accepts. IND must hold at least CandleIndex + 2 entries or the array index
            // throws.
            return P.IND[this.CandleIndex][this.CurveIndex] > P.LevelValue
                    && P.IND[this.CandleIndex + 1][this.CurveIndex] < P.LevelValue;
        }
    }

    public class CrossLevelCond_7 : IndCrossLevelCondition
    {
        public CrossLevelCond_7(CrossLevelParams P)
            : base(P)
        {
            ID = 7;
            Name = "«Индикатор» пересекает или касается «Уровня» снизу вверх";
            TreeNodeName = "{INDICATOR_TYPE_CANDLE} пересекает или касается «{LEVEL_NAME}» снизу вверх";
            Description = "Indicator[ i ] > Level 'И' Indicator[ i+1 ] <= Level";
        }

        public override bool GetResult(ConditionIndCrossLevelParam P)
        {
            // Same as ID 6 except the entry at CandleIndex + 1 may equal the level: 55 then 50
            // with level 50 gives true.
            return P.IND[this.CandleIndex][this.CurveIndex] > P.LevelValue
                    && P.IND[this.CandleIndex + 1][this.CurveIndex] <= P.LevelValue;
        }
    }

    public class CrossLevelCond_8 : IndCrossLevelCondition
    {
        public CrossLevelCond_8(CrossLevelParams P)
            : base(P)
        {
            ID = 8;
            Name = "«Индикатор» пересекает «Уровень» сверху вниз";
            TreeNodeName = "{INDICATOR_TYPE_CANDLE} пересекает «{LEVEL_NAME}» сверху вниз";
            Description = "Indicator[ i ] < Level 'И' Indicator[ i+1 ] > Level";
        }

        public override bool GetResult(ConditionIndCrossLevelParam P)
        {
            // Mirror of ID 6: entry at CandleIndex below the level and the one at CandleIndex + 1
            // above it; level 50 with 45 then 52 gives true.
            return P.IND[this.CandleIndex][this.CurveIndex] < P.LevelValue
                    && P.IND[this.CandleIndex + 1][this.CurveIndex] > P.LevelValue;
        }
    }

    public class CrossLevelCond_9 : IndCrossLevelCondition
    {
        public CrossLevelCond_9(CrossLevelParams P)
            : base(P)
        {
            ID = 9;
            Name = "«Индикатор» пересекает или касается «Уровня» сверху вниз";
            TreeNodeName = "{INDICATOR_TYPE_CANDLE} пересекает или касается «{LEVEL_NAME}» сверху вниз";
            Description = "Indicator[ i ] < Level 'И' Indicator[ i+1 ] >= Level";
        }

        public override bool GetResult(ConditionIndCrossLevelParam P)
        {
            // Like ID 8 but the entry at CandleIndex + 1 may equal the level: 45 then 50 with
            // level 50 gives true.
            return P.IND[this.CandleIndex][this.CurveIndex] < P.LevelValue
                    && P.IND[this.CandleIndex + 1][this.CurveIndex] >= P.LevelValue;
        }
    }

    public class CrossLevelCond_10 : IndCrossLevelCondition
    {
        public CrossLevelCond_10(CrossLevelParams P)
            : base(P)
        {
            ID = 10;
            Name = "«Индикатор» пересекает «Уровень» снизу вверх с подтверждением на следующей свече";
            TreeNodeName = "{INDICATOR_TYPE_CANDLE} пересекает «{LEVEL_NAME}» снизу вверх с подтверждением на след. свече";
            Description = "Indicator[ i ] > Level 'И' Indicator[ i+1 ] > Level 'И' Indicator[ i+2 ] < Level";
        }

        public override bool GetResult(ConditionIndCrossLevelParam P)
        {
            // CandleIndex and CandleIndex + 1 must both be above the level and CandleIndex + 2
            // below. Level 50 with 55, 52, 48 gives true; 55, 49, 48 gives false because the
            // middle value is not above. IND needs at least CandleIndex + 3 entries.
            return P.IND[this.CandleIndex][this.CurveIndex] > P.LevelValue
                    && P.IND[this.CandleIndex + 1][this.CurveIndex] > P.LevelValue
                    && P.IND[this.CandleIndex + 2][this.CurveIndex] < P.LevelValue;
        }
    }

    public class CrossLevelCond_11 : IndCrossLevelCondition
    {
        public CrossLevelCond_11(CrossLevelParams P)
            : base(P)
        {
            ID = 11;
            Name = "«Индикатор» пересекает «Уровень» сверху вниз с подтверждением на следующей свече";
            TreeNodeName = "{INDICATOR_TYPE_CANDLE} пересекает «{LEVEL_NAME}» сверху вниз с подтверждением на след. свече";
            Description = "Indicator[ i ] < Level 'И' Indicator[ i+1 ] < Level 'И' Indicator[ i+2 ] > Level";
        }

        public override bool GetResult(ConditionIndCrossLevelParam P)
        {
            // Mirror of ID 10: two entries below the level, then CandleIndex + 2 above; level 50
            // with 45, 48, 52 gives true, and equality at any position gives false.
            return P.IND[this.CandleIndex][this.CurveIndex] < P.LevelValue
                    && P.IND[this.CandleIndex + 1][this.CurveIndex] < P.LevelValue
                    && P.IND[this.CandleIndex + 2][this.CurveIndex] > P.LevelValue;
        }
    }
}
