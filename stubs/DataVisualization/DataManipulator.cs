// Stand-in for the framework's chart library (System.Windows.Forms.DataVisualization), which Mono
// leaves unimplemented. Runs a financial formula over chart series. Inputs and outputs are lists such as
// "Price:Y,Price:Y2,Volume" (series name, then the Y value: Y or Y1 is the first, Y2 the second …);
// parameters are a comma-separated list of numbers. The output series' points are replaced; with
// IsStartFromFirst, points where the formula has no value yet are kept as empty points, so the
// output has one point for each input point.

using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace System.Windows.Forms.DataVisualization.Charting
{
    public class DataManipulator
    {
        private readonly Chart chart;

        internal DataManipulator(Chart chart)
        {
            this.chart = chart;
        }

        public bool IsStartFromFirst { get; set; }

        public void FinancialFormula(FinancialFormula formulaName, string inputSeries, string outputSeries)
        {
            FinancialFormula(formulaName, string.Empty, inputSeries, outputSeries);
        }

        public void FinancialFormula(FinancialFormula formulaName, string parameters, string inputSeries, string outputSeries)
        {
            var inputs = ParseSeriesList(inputSeries);
            var outputs = ParseSeriesList(outputSeries);
            double[] prms = (parameters ?? string.Empty).Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries)
                .Select(p => double.Parse(p.Trim(), CultureInfo.InvariantCulture)).ToArray();

            int count = inputs.Min(i => i.Key.Points.Count);
            double[] x = inputs[0].Key.Points.Take(count).Select(p => p.XValue).ToArray();
            double[][] values = inputs
                .Select(i => i.Key.Points.Take(count).Select(p => p.IsEmpty || i.Value >= p.YValues.Length ? double.NaN : p.YValues[i.Value]).ToArray())
                .ToArray();

            double[][] results = FinancialFormulas.Calculate(formulaName, values, prms);

            foreach (var group in outputs.Select((o, k) => new { o.Key, o.Value, Result = results[k] }).GroupBy(o => o.Key))
            {
                Series series = group.Key;
                int size = Math.Max(series.YValuesPerPoint, group.Max(o => o.Value) + 1);
                series.Points.SuspendUpdates();
                series.Points.Clear();
                for (int i = 0; i < count; i++)
                {
                    bool defined = group.All(o => !double.IsNaN(o.Result[i]));
                    if (!defined && !IsStartFromFirst)
                        continue;
                    var ys = new double[size];
                    foreach (var o in group)
                        ys[o.Value] = defined ? o.Result[i] : 0;
                    series.Points.Add(new DataPoint(x[i], ys) { IsEmpty = !defined });
                }
                series.Points.ResumeUpdates();
            }
        }

        // "Name:Y3" gives (series Name, index 2); a name alone means its first Y value.
        private List<KeyValuePair<Series, int>> ParseSeriesList(string list)
        {
            var result = new List<KeyValuePair<Series, int>>();
            foreach (string item in list.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
            {
                string[] parts = item.Trim().Split(':');
                int index = 0;
                if (parts.Length > 1 && parts[1].Trim().Length > 1)
                    index = int.Parse(parts[1].Trim().Substring(1), CultureInfo.InvariantCulture) - 1;
                result.Add(new KeyValuePair<Series, int>(chart.Series[parts[0].Trim()], index));
            }
            return result;
        }
    }
}
