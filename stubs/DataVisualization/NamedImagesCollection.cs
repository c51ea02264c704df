// Stand-in for the framework's chart library (System.Windows.Forms.DataVisualization), which Mono
// leaves unimplemented. The collection of images that series name as markers (MarkerImage).

namespace System.Windows.Forms.DataVisualization.Charting
{
    public class NamedImagesCollection : ChartNamedElementCollection<NamedImage>
    {
        internal NamedImagesCollection(Chart chart) : base(chart)
        {
        }
    }
}
