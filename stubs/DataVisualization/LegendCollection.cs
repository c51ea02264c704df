// Stand-in for the framework's chart library (System.Windows.Forms.DataVisualization), which Mono
// leaves unimplemented. The collection of the chart's legends.

namespace System.Windows.Forms.DataVisualization.Charting
{
    public class LegendCollection : ChartNamedElementCollection<Legend>
    {
        internal LegendCollection(Chart chart) : base(chart)
        {
        }
    }
}
