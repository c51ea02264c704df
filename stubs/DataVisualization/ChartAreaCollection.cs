// Stand-in for the framework's chart library (System.Windows.Forms.DataVisualization), which Mono
// leaves unimplemented. The collection of the chart's areas.

namespace System.Windows.Forms.DataVisualization.Charting
{
    public class ChartAreaCollection : ChartNamedElementCollection<ChartArea>
    {
        internal ChartAreaCollection(Chart chart) : base(chart)
        {
        }
    }
}
