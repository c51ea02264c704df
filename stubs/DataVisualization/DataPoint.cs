// Stand-in for the framework's chart library (System.Windows.Forms.DataVisualization), which Mono
// leaves unimplemented. A point of a series: its X value, its Y values and whether it is empty (a NaN
// value makes it empty; empty points are not drawn).

namespace System.Windows.Forms.DataVisualization.Charting
{
    public class DataPoint : DataPointCustomProperties
    {
        internal DataPoint(double xValue, double[] yValues)
        {
            XValue = xValue;
            YValues = yValues;
        }

        public double XValue { get; }

        public double[] YValues { get; }

        public bool IsEmpty { get; internal set; }
    }
}
