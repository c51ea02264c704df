// Stand-in for the framework's chart library (System.Windows.Forms.DataVisualization), which Mono
// leaves unimplemented. The arguments of the chart's AxisViewChanging and AxisViewChanged events, raised
// when the user zooms an axis by selecting a range with the mouse.

namespace System.Windows.Forms.DataVisualization.Charting
{
    public class ViewEventArgs : EventArgs
    {
        internal ViewEventArgs(Axis axis, double newPosition, double newSize)
        {
            Axis = axis;
            NewPosition = newPosition;
            NewSize = newSize;
        }

        public Axis Axis { get; }

        public ChartArea ChartArea => Axis.Area;

        public double NewPosition { get; set; }

        public double NewSize { get; set; }
    }
}
