// Stand-in for the framework's chart library (System.Windows.Forms.DataVisualization), which Mono
// leaves unimplemented. The points of a series. AddXY takes numbers, dates (stored as OLE automation
// dates) and decimals.

using System.Globalization;

namespace System.Windows.Forms.DataVisualization.Charting
{
    public class DataPointCollection : ChartElementCollection<DataPoint>
    {
        private readonly Series series;

        internal DataPointCollection(Series series) : base(series)
        {
            this.series = series;
        }

        public int AddXY(double xValue, double yValue)
        {
            return AddXY(xValue, new object[] { yValue });
        }

        public int AddXY(object xValue, params object[] yValue)
        {
            // Extra Y values widen the point here, unlike the framework, which throws when they
            // exceed YValuesPerPoint.
            var ys = new double[Math.Max(series.YValuesPerPoint, yValue.Length)];
            bool empty = false;
            for (int i = 0; i < yValue.Length; i++)
            {
                ys[i] = ToDouble(yValue[i]);
                empty |= double.IsNaN(ys[i]);
            }
            var point = new DataPoint(ToDouble(xValue), ys) { IsEmpty = empty };
            if (xValue is string text)
                point.AxisLabel = text;
            Add(point);
            return Count - 1;
        }

        internal static double ToDouble(object value)
        {
            if (value == null || value is DBNull)
                return double.NaN;
            if (value is DateTime date)
                return date.ToOADate();
            if (value is string text)
                return double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out double number) ? number : 0;
            return Convert.ToDouble(value, CultureInfo.InvariantCulture);
        }
    }
}
