// Stand-in for the framework's chart library (System.Windows.Forms.DataVisualization), which Mono
// leaves unimplemented. The collection of an axis's custom labels.

namespace System.Windows.Forms.DataVisualization.Charting
{
    public class CustomLabelsCollection : ChartElementCollection<CustomLabel>
    {
        internal CustomLabelsCollection(ChartElement owner) : base(owner)
        {
        }
    }
}
