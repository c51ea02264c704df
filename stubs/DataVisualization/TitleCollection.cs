// Stand-in for the framework's chart library (System.Windows.Forms.DataVisualization), which Mono
// leaves unimplemented. The collection of the chart's titles.

namespace System.Windows.Forms.DataVisualization.Charting
{
    public class TitleCollection : ChartNamedElementCollection<Title>
    {
        internal TitleCollection(Chart chart) : base(chart)
        {
        }
    }
}
