using System;
using System.Collections.Generic;
using StrategyInterface;

namespace CysaNix
{
    public interface IConditionOfindicator
    {
        IndicatorType IndType { get; }
        int CustomIndicatorID { get; }

        /// <summary>
        /// CurvesCount should match the number of names in NamesCurves, whose order sets the curve
        /// indexes.
        /// </summary>
        int CurvesCount { get; }

        S_GraphID_TextBox GetIndGraphID();
        Dictionary<string, S_Control> GetControls();
        // список условий, которые будут использованы для данного индикатора
        List<IConditionInd> ConditionList { get; }

        // список имен линий индикатора
        List<String> NamesCurves { get; }

        // Могут ли условия данного индикатора работать с ценовыми индикаторами
        bool IsPriceIndicator { get; }

        // Возвращает признак того, что данный индикатор можно проверить по условию для этой ТФ
        bool CheckData( ConditionIndParam P, out String Error );
    }
}
