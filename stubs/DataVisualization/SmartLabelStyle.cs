// Stand-in for the framework's chart library (System.Windows.Forms.DataVisualization), which Mono
// leaves unimplemented. Where a series' point labels may go.

namespace System.Windows.Forms.DataVisualization.Charting
{
    public class SmartLabelStyle
    {
        public LabelOutsidePlotAreaStyle AllowOutsidePlotArea { get; set; } = LabelOutsidePlotAreaStyle.Partial;

        public LabelAlignmentStyles MovingDirection { get; set; } = LabelAlignmentStyles.Top | LabelAlignmentStyles.Bottom;
    }
}
