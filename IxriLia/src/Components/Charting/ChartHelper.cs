using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms.DataVisualization.Charting;

namespace IxriLia.Components.Charting
{
    /// <summary>
    /// Вспомогательные расчеты для графиков журнала и тестера
    /// </summary>
    public static class ChartHelper
    {
        /// <summary>
        /// Значения под курсором: X и Y курсора в единицах осей области и значения Y ближайшего
        /// бара серии. Пусто, если курсор вне прямоугольника области или в серии нет точек.
        /// </summary>
        public static CrosshairValue GetCursorCrosshairValue(HitTestResult hitResult, Point mouse, Rectangle area, Chart chart, string areaName, string seriesName)
        {
            if (!area.Contains(mouse) || chart.ChartAreas.IndexOf(areaName) == -1 || chart.Series.IndexOf(seriesName) == -1)
                return CrosshairValue.Empty;

            ChartArea chartArea = chart.ChartAreas[areaName];
            Series series = chart.Series[seriesName];

            if (series.Points.Count == 0)
                return CrosshairValue.Empty;

            double x = chartArea.AxisX.PixelPositionToValue(mouse.X);
            double y = chartArea.AxisY.PixelPositionToValue(mouse.Y);

            DataPoint point;
            if (series.IsXValueIndexed)
            {
                // индексированные точки стоят на X = 1, 2, 3 …
                int index = Math.Min(Math.Max((int)Math.Round(x) - 1, 0), series.Points.Count - 1);
                point = series.Points[index];
            }
            else
            {
                point = series.Points.OrderBy(p => Math.Abs(p.XValue - x)).First();
            }

            return new CrosshairValue(point.XValue, y, point.YValues);
        }

        /// <summary>
        /// Округляет значение до указанного числа значащих цифр, например (3, 1234.5) = 1230
        /// </summary>
        public static double getSignificationDigit(int digits, double value)
        {
            if (value == 0 || double.IsNaN(value) || double.IsInfinity(value))
                return value;

            double scale = Math.Pow(10, Math.Floor(Math.Log10(Math.Abs(value))) + 1 - digits);
            return Math.Round(value / scale) * scale;
        }

        public static class ChartPaletteColors
        {
            private static readonly Color[] brightPastel = new[]
            {
                Color.FromArgb(65, 140, 240), Color.FromArgb(252, 180, 65), Color.FromArgb(224, 64, 10),
                Color.FromArgb(5, 100, 146), Color.FromArgb(191, 191, 191), Color.FromArgb(26, 59, 105),
                Color.FromArgb(255, 227, 130), Color.FromArgb(18, 156, 221), Color.FromArgb(202, 107, 75),
                Color.FromArgb(0, 92, 219), Color.FromArgb(243, 210, 136), Color.FromArgb(80, 99, 129),
                Color.FromArgb(241, 185, 168), Color.FromArgb(224, 131, 10), Color.FromArgb(120, 147, 190)
            };

            /// <summary>
            /// Цвета палитры; для None — черный
            /// </summary>
            public static Color[] GetPaletteColors(ChartColorPalette palette)
            {
                return palette == ChartColorPalette.BrightPastel ? (Color[])brightPastel.Clone() : new[] { Color.Black };
            }
        }
    }
}
