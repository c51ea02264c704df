// Stand-in for the framework's chart library (System.Windows.Forms.DataVisualization), which Mono
// leaves unimplemented. The collection of an axis's strip lines.

namespace System.Windows.Forms.DataVisualization.Charting
{
    public class StripLinesCollection : ChartElementCollection<StripLine>
    {
        internal StripLinesCollection(ChartElement owner) : base(owner)
        {
        }
    }
}
