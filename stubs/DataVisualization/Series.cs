// Stand-in for the framework's chart library (System.Windows.Forms.DataVisualization), which Mono
// leaves unimplemented. A series of points drawn in a chart area as lines, points, columns, ranges or
// candles.

using System.Linq;

namespace System.Windows.Forms.DataVisualization.Charting
{
    public class Series : DataPointCustomProperties
    {
        public Series()
        {
            Points = new DataPointCollection(this);
        }

        public Series(string name) : this()
        {
            Name = name;
        }

        public string ChartArea { get; set; } = string.Empty;

        public SeriesChartType ChartType { get; set; } = SeriesChartType.Column;

        public DataPointCustomProperties EmptyPointStyle { get; } = new DataPointCustomProperties();

        public bool Enabled { get; set; } = true;

        public bool IsXValueIndexed { get; set; }

        public string Legend { get; set; } = string.Empty;

        public int MarkerStep { get; set; } = 1;

        public ChartColorPalette Palette { get; set; }

        public DataPointCollection Points { get; }

        public SmartLabelStyle SmartLabelStyle { get; } = new SmartLabelStyle();

        public ChartValueType XValueType { get; set; }

        public AxisType YAxisType { get; set; }

        public ChartValueType YValueType { get; set; }

        public int YValuesPerPoint { get; set; } = 1;

        /// <summary>
        /// Sorts the points by "X", "Y", "Y2" … (stable, so equal values keep their order).
        /// </summary>
        public void Sort(PointSortOrder pointSortOrder, string sortBy)
        {
            int index = sortBy == "X" ? -1 : sortBy == "Y" ? 0 : int.Parse(sortBy.Substring(1)) - 1;
            Func<DataPoint, double> key = p => index < 0 ? p.XValue : p.YValues[index];
            var sorted = pointSortOrder == PointSortOrder.Ascending ? Points.OrderBy(key).ToList() : Points.OrderByDescending(key).ToList();
            Points.SuspendUpdates();
            Points.Clear();
            foreach (DataPoint point in sorted)
                Points.Add(point);
            Points.ResumeUpdates();
        }
    }
}
