using System.Drawing;

namespace StrategyInterface
{
    /// <summary>
    /// Description of a control on a strategy's settings page. Color.Transparent means the colour
    /// is not set.
    /// </summary>
    public abstract class S_Control
    {
        public string LabelText { get; set; }

        public int Width { get; set; }

        public int XOffset { get; set; }

        public Color LabelColor { get; set; } = Color.Transparent;

        public Color TextColor { get; set; } = Color.Transparent;

        public Color BackColor { get; set; } = Color.Transparent;
    }
}
