/*
 * Describes a triple exponential moving average (TRIX) indicator. A chosen price field and a
 * period feed one financial formula, and this class also builds the series that receives its
 * output. GetSeries names that series IND_<id>_TripleExponentialMovingAverage and GetFormulas
 * writes to exactly that name, so the two must change together. GetControls binds editors to the
 * public properties, and the line color is kept for XML as an ARGB integer.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Xml.Serialization;
using System.Reflection;
using System.Windows.Forms.DataVisualization.Charting;

namespace IxriLia.Components.Charting
{
    [Serializable]
    [Obfuscation(Feature = "all", ApplyToMembers = true)]
    public class TripleExponentialMovingAverage_Indicator : ChartIndicator, IChartIndicator
    {
        [XmlIgnore] public string Name { get; private set; }

        /// <summary>
        /// The number of bars needed equals Period.
        /// </summary>
        [XmlIgnore] public int minPeriods { get { return Period; } }

        public int Period { get; set; }
        /// <summary>
        /// Index into the price field list shown in GetControls. The default of 3 selects Close.
        /// </summary>
        public int PriceField { get; set; }
        public int ViewType { get; set; }

        /// <summary>
        /// Stores the Color for XML as an ARGB int under the element LineColor, because the Color
        /// property itself is ignored by the serializer.
        /// </summary>
        [XmlElement("LineColor")]
        public int _LineColor { get { return LineColor.ToArgb(); } set { LineColor = Color.FromArgb(value); } }
        [XmlIgnore]
        public Color LineColor { get; set; }
        public int LineWidth { get; set; }
        public int ColorAlpha { get; set; }

        public TripleExponentialMovingAverage_Indicator()
        {
            this.isSeparateArea = true;

            PriceField = 3;
            Period = 10;
            Name = "TripleExponentialMovingAverage";

            LineColor = GetRandomColor();
            LineWidth = 1;
            ColorAlpha = 100;

            Description = "Формулу тройного экспоненциального скользящего среднего удобно использовать для исключения коротких и незначительных циклов в данных. Она трижды сглаживает данные с помощью формулы экспоненциального скользящего среднего, а затем вычисляет скорость изменений в скользящем среднем на основании результата за предыдущий день.";
        }

        public System.Collections.Generic.List<Series> GetSeries()
        {
            System.Collections.Generic.List<Series> series = new System.Collections.Generic.List<Series>();

            Series s1 = new Series();
            SeriesChartType chartType = SeriesChartType.FastLine;
            // Cases follow the style combo order: line, column with the line width in pixels,
            // column capped at 20 pixels, area, and circle markers. An unknown value stays
            // FastLine.
            switch (ViewType)
            {
                case 0: chartType = SeriesChartType.FastLine; break;
                case 1: chartType = SeriesChartType.Column; s1.CustomProperties = "PixelPointWidth=" + LineWidth; break;
                case 2: chartType = SeriesChartType.Column; s1.CustomProperties = "MaxPixelPointWidth=20"; break;
                case 3: chartType = SeriesChartType.Area; break;
                case 4: chartType = SeriesChartType.FastPoint; s1.MarkerStyle = MarkerStyle.Circle; s1.MarkerSize = LineWidth; break;
            }

            s1.ChartArea = AreaName;
            s1.ChartType = chartType;
            // Scales the 0–100 percentage to a 0–255 alpha, rounding up: 30 gives 76.5, so 77.
            s1.Color = System.Drawing.Color.FromArgb((int)Math.Ceiling(0.01M * 255 * ColorAlpha), LineColor);
            s1.Palette = System.Windows.Forms.DataVisualization.Charting.ChartColorPalette.None;
            s1.BorderWidth = LineWidth;
            s1.IsVisibleInLegend = true;
            s1.Legend = "Legend1";
            // Must match the output name built in GetFormulas.
            s1.Name = String.Format("IND_{0}_TripleExponentialMovingAverage", id);
            s1.IsXValueIndexed = true;
            s1.YAxisType = AxisType.Primary;
            s1.XValueType = ChartValueType.DateTime;
            s1.YValueType = ChartValueType.Double;
            // Begins with ToString, such as "TRIX (10)", and shows the raw Y value without a
            // format.
            s1.ToolTip = this.ToString() + "\n" + "Время: #VALX{dd.MM.yyyy HH:mm:ss}  \nЗначение: #VALY";


            series.Add(s1);

            return series;
        }

        public System.Collections.Generic.List<FormulaInfo> GetFormulas()
        {
            System.Collections.Generic.List<FormulaInfo> formulas = new System.Collections.Generic.List<FormulaInfo>();

            FinancialFormula formula = FinancialFormula.TripleExponentialMovingAverage;

            // Close is the default, and any PriceField outside 0–5 keeps it.
            string fieldNum = "Price:Y4";

            // Cases follow the combo order Open, High, Low, Close, Typical, Median. The Price
            // series holds high, low, open and close as Y1 through Y4, so Open maps to Y3. Cases 4
            // and 5 read the first Y value of the Price_Typical and Price_Median series instead.
            switch (PriceField)
            {
                case 0: fieldNum = "Price:Y3"; break;
                case 1: fieldNum = "Price:Y1"; break;
                case 2: fieldNum = "Price:Y2"; break;
                case 3: fieldNum = "Price:Y4"; break;
                case 4: fieldNum = "Price_Typical:Y"; break;
                case 5: fieldNum = "Price_Median:Y"; break;
            }

            // По какому индикатору строим (используем период или интервал времени)
            string piplineFieldNum = String.Format("{0}", Period);
            string inputToPipeline = String.Format("{0}", fieldNum);

            // Формируем индикаторную последовательность
            string outputFromPipeline = String.Format("IND_{0}_TripleExponentialMovingAverage:Y", id);

            FormulaInfo fi = new FormulaInfo(formula, piplineFieldNum, inputToPipeline, outputFromPipeline);

            formulas.Add(fi);

            return formulas;
        }

        /// <summary>
        /// Editors are keyed by label, so every label must be unique or Dictionary.Add throws.
        /// </summary>
        public System.Collections.Generic.Dictionary<string, Control> GetControls()
        {
            System.Collections.Generic.Dictionary<string, Control> controls = new System.Collections.Generic.Dictionary<string, Control>();

            NumericUpDown numPeriod = new NumericUpDown() { Name = "Period", Tag = "Group=params", DecimalPlaces = 0, Increment = 1, Minimum = 2, Maximum = 50000, Width = 60 };
            numPeriod.DataBindings.Add("Value", this, "Period", true);
            controls.Add("Кол-во периодов:", numPeriod);

            ComboBox comboPriceField = new ComboBox();
            comboPriceField.Name = "PriceField";
            comboPriceField.Tag = "Group=params";
            comboPriceField.DropDownStyle = ComboBoxStyle.DropDownList;
            comboPriceField.Width = 112;
            // Item order must stay aligned with the PriceField cases in GetFormulas.
            comboPriceField.Items.AddRange(new string[] { "Open", "High", "Low", "Close", "Typical", "Median" });
            comboPriceField.DataBindings.Add("SelectedIndex", this, "PriceField", false, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged);
            controls.Add("Поле цены:", comboPriceField);

            // Вид графика
            ComboBox combo = new ComboBox();
            combo.Name = "ViewType";
            combo.Tag = "Group=style";
            combo.DropDownStyle = ComboBoxStyle.DropDownList;
            combo.Width = 112;
            combo.Items.AddRange(new string[] { "Линии", "Гистограммы", "Столбцы", "Область", "Точки" });
            combo.DataBindings.Add("SelectedIndex", this, "ViewType", false, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged);
            controls.Add("Вид графика:", combo);

            TextBox txtColor = new TextBox()
            {
                Name = "LineColor",
                Tag = "Group=style, ColorSelector=1",
                ReadOnly = true,
                Width = 60,
                TabStop = false,
                Text = "",
                BackColor = Color.White,
            };
            // Assigning a new BackColor to this read-only box writes it to LineColor at once,
            // because the binding updates on property change.
            txtColor.DataBindings.Add("BackColor", this, "LineColor", false, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged);
            controls.Add("Цвет:", txtColor);

            NumericUpDown numLineWidth = new NumericUpDown() { Name = "LineWidth", Tag = "Group=style", DecimalPlaces = 0, Increment = 1, Minimum = 1, Maximum = 10, Width = 60 };
            numLineWidth.DataBindings.Add("Value", this, "LineWidth", true);
            controls.Add("Размер", numLineWidth);

            NumericUpDown numAlpha = new NumericUpDown() { Name = "ColorAlpha", Tag = "Group=style", DecimalPlaces = 0, Increment = 1, Minimum = 0, Maximum = 100, Width = 60 };
            numAlpha.DataBindings.Add("Value", this, "ColorAlpha", true);
            controls.Add("Прозрачность:", numAlpha);

            return controls;
        }

        public override string ToString()
        {
            return String.Format("TRIX ({0})", Period);
        }

        public IChartIndicator Clone()
        {
            // Shallow copy made by MemberwiseClone. Period, price field and style values are
            // independent of the source.
            return this.MemberwiseClone() as IChartIndicator;
        }
    }
}
