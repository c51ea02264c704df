// Stand-in for the framework's chart library (System.Windows.Forms.DataVisualization), which Mono
// leaves unimplemented. A chart element with a name, looked up by it in the chart's collections.

namespace System.Windows.Forms.DataVisualization.Charting
{
    public abstract class ChartNamedElement : ChartElement
    {
        public string Name { get; set; } = string.Empty;
    }
}
