// Stand-in for the framework's chart library (System.Windows.Forms.DataVisualization), which Mono
// leaves unimplemented. The look of a series or of one of its points: colours, markers, labels, tool tip
// and the "Name=Value, ..." custom properties (such as PriceUpColor, PriceDownColor, PointWidth).

using System.Collections.Generic;
using System.Drawing;
using System.Linq;

namespace System.Windows.Forms.DataVisualization.Charting
{
    public class DataPointCustomProperties : ChartNamedElement
    {
        private static readonly Font DefaultFont = new Font("Microsoft Sans Serif", 8F);

        // Created on first use: a chart holds many points, and most never get either.
        private Dictionary<string, string> customProperties;
        private Font font;

        public string AxisLabel { get; set; } = string.Empty;

        public Color BorderColor { get; set; } = Color.Empty;

        public int BorderWidth { get; set; } = 1;

        public Color Color { get; set; } = Color.Empty;

        public Font Font
        {
            get { return font ?? DefaultFont; }
            set { font = value; }
        }

        public bool IsVisibleInLegend { get; set; } = true;

        public string Label { get; set; } = string.Empty;

        public int LabelAngle { get; set; }

        public Color MarkerColor { get; set; } = Color.Empty;

        public string MarkerImage { get; set; } = string.Empty;

        public int MarkerSize { get; set; } = 5;

        public MarkerStyle MarkerStyle { get; set; }

        public string ToolTip { get; set; } = string.Empty;

        public string CustomProperties
        {
            get { return customProperties == null ? string.Empty : string.Join(", ", customProperties.Select(p => p.Key + "=" + p.Value)); }
            set
            {
                customProperties = new Dictionary<string, string>();
                foreach (string pair in (value ?? string.Empty).Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
                {
                    int eq = pair.IndexOf('=');
                    if (eq > 0)
                        customProperties[pair.Substring(0, eq).Trim()] = pair.Substring(eq + 1).Trim();
                }
            }
        }

        public void SetCustomProperty(string name, string propertyValue)
        {
            if (customProperties == null)
                customProperties = new Dictionary<string, string>();
            customProperties[name] = propertyValue;
        }

        internal string GetCustomProperty(string name)
        {
            return customProperties != null && customProperties.TryGetValue(name, out string value) ? value : null;
        }
    }
}
