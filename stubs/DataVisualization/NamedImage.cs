// Stand-in for the framework's chart library (System.Windows.Forms.DataVisualization), which Mono
// leaves unimplemented. An image kept by the chart under a name, for series markers (MarkerImage).

using System.Drawing;

namespace System.Windows.Forms.DataVisualization.Charting
{
    public class NamedImage : ChartNamedElement
    {
        public NamedImage(string name, Image image)
        {
            Name = name;
            Image = image;
        }

        public Image Image { get; }
    }
}
