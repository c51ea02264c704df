using System;
using System.Collections.Generic;
using StrategyInterface;

namespace CysaNix.Indicators
{
    public class PriceChannel : ConditionOfindicatorBase, IConditionOfindicator
    {
        public PriceChannel() : base(IndicatorType.PriceChannel)
        {
            // Настраиваем количество линий индикатора и их названия
            NamesCurves.Add("Верхняя");
            // Curve order is used by index in the conditions below: 0 is the upper line, 1 the
            // middle, 2 the lower. Reordering these names breaks cond_1 and cond_2.
            NamesCurves.Add("Средняя");
            NamesCurves.Add("Нижняя");
        }

        // Обязательный метод который отдает информацю о заголовке свойств индикатора:
        public override S_GraphID_TextBox GetIndGraphID()
        {
            // The last argument is the short identifier shown for this indicator on the chart.
            return new S_GraphID_TextBox(this.IndType, "Идентификатор Price Channel:", "PC");
        }

        // Метод создания дополнительных элементов управления, специфичных для данного индикатора:
        public override Dictionary<string, S_Control> GetControls()
        {
            // The key "Delta_pc" must match the Fields entries and the getControlValue lookups in
            // cond_1 and cond_2.
            Dictionary<string, S_Control> RetVal = new Dictionary<string, S_Control>();
            // Пример как это в последующем доступно "P.getControlValue<string>( "Delta_pc" );" 
            RetVal.Add("Delta_pc", new S_TextBox()
            {
                LabelText = "Разница между верхней и нижней линиями PC", // Подпись поля
                Text = "0", // значение по умолчанию
                ValueType = TextBoxValueType.Double, // Тип данных поля
                Width = 60, // размер поля
            });
            return RetVal;
        }

        public override bool CheckData( ConditionIndParam P, out string Error )
        {
            // The extra true argument changes how the base class validates this indicator; the
            // other indicators pass different flags.
            return base.CheckData( P, out Error, true );
        }

        #region Условия (пример)
        // Каждое условие - отдельный класс

        /// <summary>
        /// Разница между верхней и нижней линией <= заданных пунктов
        /// </summary>
        public class cond_1 : IndCondition
        {
            /// <summary>
            /// The last base argument is CandleIndex + 1, so only candle i itself is required.
            /// </summary>
            public cond_1( int CandleIndex, int CurveIndex ) : base( IndicatorType.PriceChannel, CandleIndex, CurveIndex, CandleIndex + 1 )
            {
                ID = 1;
                Name = "Разница между верхней и нижней линией <= заданных пунктов";
                // Curve choice is off because the condition always reads curves 0 and 2, not
                // CurveIndex.
                CurveSelection = false;
                Fields = new string[ ] { "Delta_pc" };
                Description = "UP[ i ] - DOWN[ i ] <= пп";
            }

            public override bool GetResult( ConditionIndParam P )
            {
                // The threshold is read as text and converted on every check; with the default "0"
                // this passes only when the upper line is at or below the lower one.
                decimal summ = toDecimal( P.getControlValue<string>( "Delta_pc" ) );

                // Channel width is upper minus lower, in the indicator's own units; for example
                // 105.5 - 100.0 = 5.5 passes with a threshold of 6.
                if( P.IND[ CandleIndex ][ 0 ] - P.IND[ CandleIndex ][ 2 ] <= summ )
                    return true;

                return false;
            }
        }

        /// <summary>
        /// Разница между верхней и нижней линией >= заданных пунктов
        /// </summary>
        public class cond_2 : IndCondition
        {
            public cond_2( int CandleIndex, int CurveIndex ) : base ( IndicatorType.PriceChannel, CandleIndex, CurveIndex, CandleIndex + 1 )
            {
                ID = 2;
                Name = "Разница между верхней и нижней линией >= заданных пунктов";
                CurveSelection = false;
                Fields = new string[ ] { "Delta_pc" };
                Description = "UP[ i ] - DOWN[ i ] >= пп";
            }

            public override bool GetResult( ConditionIndParam P )
            {
                // Same threshold field as cond_1, so both conditions share one input box.
                decimal summ = toDecimal( P.getControlValue<string>( "Delta_pc" ) );

                // Equality passes here as well as in cond_1, so a width equal to the threshold
                // satisfies both.
                if( P.IND[ CandleIndex ][ 0 ] - P.IND[ CandleIndex ][ 2 ] >= summ )
                    return true;

                return false;
            }
        }
        #endregion
    }
}
