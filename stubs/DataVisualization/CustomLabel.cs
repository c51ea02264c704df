// Stand-in for the framework's chart library (System.Windows.Forms.DataVisualization), which Mono
// leaves unimplemented. A label drawn on an axis over a range of values, in a row below the axis.

namespace System.Windows.Forms.DataVisualization.Charting
{
    public class CustomLabel : ChartElement
    {
        public CustomLabel(double fromPosition, double toPosition, string text, int labelRow, LabelMarkStyle markStyle, GridTickTypes gridTick)
        {
            FromPosition = fromPosition;
            ToPosition = toPosition;
            Text = text;
            RowIndex = labelRow;
            LabelMark = markStyle;
            GridTicks = gridTick;
        }

        public double FromPosition { get; }

        public double ToPosition { get; }

        public string Text { get; }

        public int RowIndex { get; }

        public LabelMarkStyle LabelMark { get; }

        public GridTickTypes GridTicks { get; }
    }
}
