// Stand-in for the framework's chart library (System.Windows.Forms.DataVisualization), which Mono
// leaves unimplemented. The collection of the chart's series.

namespace System.Windows.Forms.DataVisualization.Charting
{
    public class SeriesCollection : ChartNamedElementCollection<Series>
    {
        internal SeriesCollection(Chart chart) : base(chart)
        {
        }

        public Series Add(string name)
        {
            var series = new Series(name);
            Add(series);
            return series;
        }
    }
}
