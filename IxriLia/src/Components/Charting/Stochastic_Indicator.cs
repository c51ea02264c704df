/*
 * Describes a stochastic oscillator for a Windows Forms chart. It holds the %K and %D periods, the
 * upper and lower levels and the drawing style of each line, and turns them into chart series, one
 * financial formula and a set of editor controls. GetSeries builds two series named
 * IND_<id>_Stochastic_K and IND_<id>_Stochastic_D, and GetFormulas writes its output to those same
 * names, so the computed values land in them. GetControls data-binds editors to the public
 * properties, so a form edit changes this object directly, and edits to the two levels reach
 * AreaParams through changeStripLine.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Xml.Serialization;
using System.Reflection;
using System.Windows.Forms.DataVisualization.Charting;

namespace IxriLia.Components.Charting
{
    [Serializable]
    [Obfuscation(Feature = "all", ApplyToMembers = true)]
    public class Stochastic_Indicator : ChartIndicator, IChartIndicator
    {
        /// <summary>
        /// Backing fields for the levels. The constructor writes them directly, which skips
        /// changeStripLine, so it adds the matching "80;20" StripLine entry by hand.
        /// </summary>
        private int _stripLine_UP;
        private int _stripLine_DOWN;

        [XmlIgnore] public string Name { get; private set; }

        /// <summary>
        /// Number of bars the indicator needs, taken as the larger period: PeriodK 14 and PeriodD 3
        /// give 14. It is derived, so it is not serialized.
        /// </summary>
        [XmlIgnore] public int minPeriods { get { return Math.Max(PeriodK, PeriodD); } }

        public int PeriodK { get; set; }
        public int PeriodD { get; set; }
        public int ViewType_K { get; set; }
        public int ViewType_D { get; set; }

        /// <summary>
        /// XmlSerializer does not store a Color, so this int is written under the element
        /// LineColor_K instead. Reading it gives ToArgb, and setting it rebuilds the Color with
        /// FromArgb, alpha included.
        /// </summary>
        [XmlElement("LineColor_K")]
        public int _LineColor_K { get { return LineColor_K.ToArgb(); } set { LineColor_K = Color.FromArgb(value); } }
        [XmlElement("LineColor_D")]
        public int _LineColor_D { get { return LineColor_D.ToArgb(); } set { LineColor_D = Color.FromArgb(value); } }
        [XmlIgnore] public Color LineColor_K { get; set; }
        [XmlIgnore] public Color LineColor_D { get; set; }
        public int LineWidth_K { get; set; }
        public int LineWidth_D { get; set; }
        public int ColorAlpha_K { get; set; }
        public int ColorAlpha_D { get; set; }

        /// <summary>
        /// Each setter stores its value, then calls changeStripLine with the other level's current
        /// value, so a data-bound edit of either level refreshes the StripLine entry at once.
        /// </summary>
        public int stripLine_UP { get { return _stripLine_UP; } set { _stripLine_UP = value; changeStripLine(value, _stripLine_DOWN); } }
        public int stripLine_DOWN { get { return _stripLine_DOWN; } set { _stripLine_DOWN = value; changeStripLine(_stripLine_UP, value); } }

        public Stochastic_Indicator()
        {
            ViewType_K = 0;
            ViewType_D = 0;

            this.isSeparateArea = true;
            this.Name = "Stochastic";

            PeriodK = 10;
            PeriodD = 10;

            AreaParams.Add("AxisY_Minimum", "0"); // в процентах, поэтому
            AreaParams.Add("AxisY_Maximum", "100");
            // Written in the same "up;down" form that changeStripLine produces, and it matches the
            // fields set below.
            AreaParams.Add("StripLine", "80;20");

            _stripLine_UP = 80;
            _stripLine_DOWN = 20;

            LineColor_K = GetRandomColor();
            LineWidth_K = 1;
            ColorAlpha_K = 100;

            LineColor_D = GetRandomColor();
            LineWidth_D = 1;
            ColorAlpha_D = 100;

            Description = "Формула стохастического индикатора вычисляет простой стохастический индикатор (%K) и сглаженный стохастический индикатор (%D). %D представляет скользящее среднее для %K. Выходные данные представлены в процентах. Значение более 80 % показывает, что текущая цена близка к высокой цене, а значение менее 20 % показывает, что текущая цена близка к низкой цене.Стохастический индикатор указывает на восходящие и нисходящие рыночные тренды.";
        }

        /// <summary>
        /// Rewrites StripLine only if that key already exists. When up is above down it writes
        /// "up;down", so 70 and 30 give "70;30". Equal or crossed levels, such as 20 and 80, give
        /// "100;0" instead, while the fields keep the values that were entered.
        /// </summary>
        private void changeStripLine(int up, int down)
        {
            if (AreaParams.ContainsKey("StripLine"))
            {
                if (up > down)
                    AreaParams["StripLine"] = String.Format("{0};{1}", up, down);
                else
                    AreaParams["StripLine"] = "100;0";
            }
        }

        /// <summary>
        /// Returns %K first and %D second. Each series is styled the same way from its own view
        /// type, color, width and alpha.
        /// </summary>
        public System.Collections.Generic.List<Series> GetSeries()
        {
            System.Collections.Generic.List<Series> series = new System.Collections.Generic.List<Series>();

            // %K
            Series s1 = new Series();
            SeriesChartType chartType_s1 = SeriesChartType.FastLine;
            // ViewType follows the item order of the style combo in GetControls: 0 line, 1 column
            // whose pixel width is the line width, 2 column capped at 20 pixels, 3 area, 4 circle
            // markers sized by the line width. Any other value keeps the FastLine default.
            switch (ViewType_K)
            {
                case 0: chartType_s1 = SeriesChartType.FastLine; break;
                case 1: chartType_s1 = SeriesChartType.Column; s1.CustomProperties = "PixelPointWidth=" + LineWidth_K; break;
                case 2: chartType_s1 = SeriesChartType.Column; s1.CustomProperties = "MaxPixelPointWidth=20"; break;
                case 3: chartType_s1 = SeriesChartType.Area; break;
                case 4: chartType_s1 = SeriesChartType.FastPoint; s1.MarkerStyle = MarkerStyle.Circle; s1.MarkerSize = LineWidth_K; break;
            }

            s1.ChartArea = AreaName;
            s1.ChartType = chartType_s1;
            // ColorAlpha is a 0–100 percentage scaled to a 0–255 alpha and rounded up. 50 gives
            // 127.5, so 128; 100 gives 255; 0 makes the line fully transparent.
            s1.Color = System.Drawing.Color.FromArgb((int)Math.Ceiling(0.01M * 255 * ColorAlpha_K), LineColor_K);
            // With no palette, the chart keeps the explicit color set above.
            s1.Palette = System.Windows.Forms.DataVisualization.Charting.ChartColorPalette.None;
            s1.BorderWidth = LineWidth_K;
            s1.IsVisibleInLegend = true;
            s1.Legend = "Legend1";
            // Must stay equal to the first output name in GetFormulas, or the %K values have no
            // series to fill.
            s1.Name = String.Format("IND_{0}_Stochastic_K", id);
            // Points are placed by index rather than by time, so gaps between bars take no room on
            // the X axis.
            s1.IsXValueIndexed = true;
            s1.YAxisType = AxisType.Primary;
            s1.XValueType = ChartValueType.DateTime;
            s1.YValueType = ChartValueType.Double;
            // #VALX and #VALY are chart keywords filled in for each point. F2 shows the value with
            // two decimals.
            s1.ToolTip = "Stochastic %K (" + PeriodK + ")" + "\n" + "Время: #VALX{dd.MM.yyyy HH:mm:ss}  \nЗначение: #VALY{F2}";
            series.Add(s1);

            // %D
            Series s2 = new Series();
            SeriesChartType chartType_s2 = SeriesChartType.FastLine;
            switch (ViewType_D)
            {
                case 0: chartType_s2 = SeriesChartType.FastLine; break;
                case 1: chartType_s2 = SeriesChartType.Column; s2.CustomProperties = "PixelPointWidth=" + LineWidth_D; break;
                case 2: chartType_s2 = SeriesChartType.Column; s2.CustomProperties = "MaxPixelPointWidth=20"; break;
                case 3: chartType_s2 = SeriesChartType.Area; break;
                case 4: chartType_s2 = SeriesChartType.FastPoint; s2.MarkerStyle = MarkerStyle.Circle; s2.MarkerSize = LineWidth_D; break;
            }

            s2.ChartArea = AreaName;
            s2.ChartType = chartType_s2;
            s2.Color = System.Drawing.Color.FromArgb((int)Math.Ceiling(0.01M * 255 * ColorAlpha_D), LineColor_D);
            s2.Palette = System.Windows.Forms.DataVisualization.Charting.ChartColorPalette.None;
            s2.BorderWidth = LineWidth_D;
            s2.IsVisibleInLegend = true;
            s2.Legend = "Legend1";
            // Must stay equal to the second output name in GetFormulas.
            s2.Name = String.Format("IND_{0}_Stochastic_D", id);
            s2.IsXValueIndexed = true;
            s2.YAxisType = AxisType.Primary;
            s2.XValueType = ChartValueType.DateTime;
            s2.YValueType = ChartValueType.Double;
            s2.ToolTip = "Stochastic %D (" + PeriodD + ")" + "\n" + "Время: #VALX{dd.MM.yyyy HH:mm:ss}  \nЗначение: #VALY{F2}";
            series.Add(s2);

            return series;
        }

        /// <summary>
        /// Returns a single entry that fills both lines in one formula pass.
        /// </summary>
        public System.Collections.Generic.List<FormulaInfo> GetFormulas()
        {
            System.Collections.Generic.List<FormulaInfo> formulas = new System.Collections.Generic.List<FormulaInfo>();

            FinancialFormula formula = FinancialFormula.StochasticIndicator;

            // Parameters are the %K period, then the %D period. For example, 14 and 3 give "14,3".
            string piplineFieldNum = PeriodK + "," + PeriodD;

            // Reads the Price series' first, second and fourth Y values. In the chart's stock
            // layout these are high, low and close.
            string inputToPipeline = "Price:Y,Price:Y2,Price:Y4";

            // Формируем индикаторную последовательность
            string outputFromPipeline = String.Format("IND_{0}_Stochastic_K:Y,IND_{0}_Stochastic_D:Y", id);

            FormulaInfo fi = new FormulaInfo(formula, piplineFieldNum, inputToPipeline, outputFromPipeline);

            formulas.Add(fi);

            return formulas;
        }

        /// <summary>
        /// Builds editors keyed by their label text. Dictionary.Add throws on a repeated key, so
        /// every label must be unique. NumericUpDown bindings enable formatting so their decimal
        /// Value converts to and from the int properties.
        /// </summary>
        public System.Collections.Generic.Dictionary<string, Control> GetControls()
        {
            System.Collections.Generic.Dictionary<string, Control> controls = new System.Collections.Generic.Dictionary<string, Control>();

            // The editor limits periods to 2 through 50000. The properties themselves accept any
            // int.
            NumericUpDown numPeriodK = new NumericUpDown() { Name = "PeriodK", Tag = "Group=params", DecimalPlaces = 0, Increment = 1, Minimum = 2, Maximum = 50000, Width = 60 };
            numPeriodK.DataBindings.Add("Value", this, "PeriodK", true);
            controls.Add("Период %K:", numPeriodK);

            NumericUpDown numPeriodD = new NumericUpDown() { Name = "PeriodD", Tag = "Group=params", DecimalPlaces = 0, Increment = 1, Minimum = 2, Maximum = 50000, Width = 60 };
            numPeriodD.DataBindings.Add("Value", this, "PeriodD", true);
            controls.Add("Период %D:", numPeriodD);

            NumericUpDown num_StUp = new NumericUpDown();
            num_StUp.Name = "stripLine_UP";
            num_StUp.Tag = "Group=params";
            num_StUp.DecimalPlaces = 0;
            num_StUp.Increment = 1;
            num_StUp.Minimum = 0;
            num_StUp.Maximum = 100;
            num_StUp.Width = 60;
            // Binding to stripLine_UP rather than the field sends every edit through its setter,
            // and so into AreaParams. Both levels are limited to 0–100, the fixed Y range set in
            // the constructor.
            num_StUp.DataBindings.Add("Value", this, "stripLine_UP", true);
            controls.Add("Верхний уровень:", num_StUp);

            NumericUpDown num_StDown = new NumericUpDown();
            num_StDown.Name = "stripLine_DOWN";
            num_StDown.Tag = "Group=params";
            num_StDown.DecimalPlaces = 0;
            num_StDown.Increment = 1;
            num_StDown.Minimum = 0;
            num_StDown.Maximum = 100;
            num_StDown.Width = 60;
            num_StDown.DataBindings.Add("Value", this, "stripLine_DOWN", true);
            controls.Add("Нижний уровень:", num_StDown);

            // %K
            ComboBox combo1 = new ComboBox();
            combo1.Name = "ViewType_K";
            combo1.Tag = "Group=style";
            combo1.DropDownStyle = ComboBoxStyle.DropDownList;
            combo1.Width = 112;
            combo1.Items.AddRange(new string[] { "Линии", "Гистограммы", "Столбцы", "Область", "Точки" });
            // SelectedIndex is written back on every change. Its item order must match the
            // ViewType cases in GetSeries.
            combo1.DataBindings.Add("SelectedIndex", this, "ViewType_K", false, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged);
            controls.Add("Вид графика %K:", combo1);

            TextBox txtColor1 = new TextBox()
            {
                Name = "LineColor_K",
                Tag = "Group=style, ColorSelector=1",
                ReadOnly = true,
                Width = 60,
                TabStop = false,
                Text = "",
                BackColor = Color.White,
            };
            // The read-only box shows the color as its background. Because the binding updates on
            // property change, assigning a new BackColor to the box writes it to LineColor_K
            // immediately.
            txtColor1.DataBindings.Add("BackColor", this, "LineColor_K", false, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged);
            controls.Add("Цвет %K:", txtColor1);

            // The width of 1–10 is also used as the column pixel width or the marker size,
            // depending on ViewType_K.
            NumericUpDown numLineWidth1 = new NumericUpDown() { Name = "LineWidth_K", Tag = "Group=style", DecimalPlaces = 0, Increment = 1, Minimum = 1, Maximum = 10, Width = 60 };
            numLineWidth1.DataBindings.Add("Value", this, "LineWidth_K", true);
            controls.Add("Размер %K", numLineWidth1);

            // Percentage that GetSeries scales to a 0–255 alpha.
            NumericUpDown numAlpha1 = new NumericUpDown() { Name = "ColorAlpha_K", Tag = "Group=style", DecimalPlaces = 0, Increment = 1, Minimum = 0, Maximum = 100, Width = 60 };
            numAlpha1.DataBindings.Add("Value", this, "ColorAlpha_K", true);
            controls.Add("Прозрачность %K:", numAlpha1);

            // %D
            ComboBox combo2 = new ComboBox();
            combo2.Name = "ViewType_D";
            combo2.Tag = "Group=style";
            combo2.DropDownStyle = ComboBoxStyle.DropDownList;
            combo2.Width = 112;
            combo2.Items.AddRange(new string[] { "Линии", "Гистограммы", "Столбцы", "Область", "Точки" });
            // Same item order and write-back rule as the %K combo, applied to ViewType_D.
            combo2.DataBindings.Add("SelectedIndex", this, "ViewType_D", false, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged);
            controls.Add("Вид графика %D:", combo2);

            TextBox txtColor2 = new TextBox()
            {
                Name = "LineColor_D",
                Tag = "Group=style, ColorSelector=1",
                ReadOnly = true,
                Width = 60,
                TabStop = false,
                Text = "",
                BackColor = Color.White,
            };
            // Works like the %K color box, but targets LineColor_D.
            txtColor2.DataBindings.Add("BackColor", this, "LineColor_D", false, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged);
            controls.Add("Цвет %D:", txtColor2);

            NumericUpDown numLineWidth2 = new NumericUpDown() { Name = "LineWidth_D", Tag = "Group=style", DecimalPlaces = 0, Increment = 1, Minimum = 1, Maximum = 10, Width = 60 };
            numLineWidth2.DataBindings.Add("Value", this, "LineWidth_D", true);
            controls.Add("Размер %D", numLineWidth2);

            NumericUpDown numAlpha2 = new NumericUpDown() { Name = "ColorAlpha_D", Tag = "Group=style", DecimalPlaces = 0, Increment = 1, Minimum = 0, Maximum = 100, Width = 60 };
            numAlpha2.DataBindings.Add("Value", this, "ColorAlpha_D", true);
            controls.Add("Прозрачность %D:", numAlpha2);

            return controls;
        }

        public override string ToString()
        {
            // Short label with both periods, such as "Stochastic (14,3)".
            return String.Format("Stochastic ({0},{1})", PeriodK, PeriodD);
        }

        /// <summary>
        /// MemberwiseClone copies value fields and colors, and shares every reference field except
        /// AreaParams, which is replaced below.
        /// </summary>
        public IChartIndicator Clone()
        {
            // The copy gets its own AreaParams, so changing its levels leaves the source's strip
            // line as it is.
            var clone = (Stochastic_Indicator)this.MemberwiseClone();
            clone.AreaParams = new System.Collections.Generic.Dictionary<string, string>(AreaParams);
            return clone;
        }
    }
}
