/*
 * An immutable bundle of the arguments for one financial formula call: the formula, its parameter
 * string, and the input and output series names.
 */
using System.Windows.Forms.DataVisualization.Charting;

namespace IxriLia.Components.Charting
{
    /// <summary>
    /// Параметры одного вызова Chart.DataManipulator.FinancialFormula
    /// </summary>
    public class FormulaInfo
    {
        public FinancialFormula Formula { get; }
        /// <summary>
        /// All values are set once in the constructor; no property has a setter.
        /// </summary>
        public string Parameters { get; }
        public string InputSeries { get; }
        public string OutputSeries { get; }

        public FormulaInfo(FinancialFormula formula, string parameters, string inputSeries, string outputSeries)
        {
            Formula = formula;
            Parameters = parameters;
            InputSeries = inputSeries;
            OutputSeries = outputSeries;
        }
    }
}
