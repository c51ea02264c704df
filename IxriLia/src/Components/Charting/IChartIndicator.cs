using System.Collections.Generic;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;

namespace IxriLia.Components.Charting
{
    /// <summary>
    /// Индикатор на графике сделок: серии, формулы для их расчета и элементы настройки
    /// </summary>
    public interface IChartIndicator
    {
        string Name { get; }
        /// <summary>
        /// Минимальное число баров, при котором индикатор рисуется
        /// </summary>
        int minPeriods { get; }
        int id { get; }
        bool isSeparateArea { get; }
        string AreaName { get; }
        Dictionary<string, string> AreaParams { get; }
        string SecCode { get; set; }

        List<Series> GetSeries();
        List<FormulaInfo> GetFormulas();
        Dictionary<string, Control> GetControls();
        IChartIndicator Clone();
    }
}
