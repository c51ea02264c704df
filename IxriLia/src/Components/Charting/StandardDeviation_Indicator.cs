/*
 * Defines the standard-deviation chart indicator in its own chart area. It stores the period,
 * price field and style settings. GetFormulas emits one StandardDeviation formula that reads the
 * chosen price values and writes to "IND_{id}_StandardDeviation:Y", the same series name that
 * GetSeries gives its output series. GetControls returns data-bound editors, so edits update the
 * properties directly. No AreaParams entries are set, so the area's axis and strip lines are not
 * set here.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using System.Drawing;
using System.Xml;
using System.Xml.Serialization;

namespace IxriLia.Components.Charting
{
    /// <summary>
    /// Описывает индикатор Formula.Standard Deviation
    /// </summary>
    [Serializable]
    [System.Reflection.Obfuscation(Feature = "all", ApplyToMembers = true)]
    public class StandardDeviation_Indicator : ChartIndicator, IChartIndicator
    {
        [XmlIgnore]
        public string Name { get; private set; }
        /// <summary>
        /// As many points are needed as the period holds; before that no deviation value exists.
        /// </summary>
        [XmlIgnore]
        public int minPeriods { get { return Period; } }
        /// <summary>
        /// Период
        /// </summary>
        public int Period { get; set; }
        /// <summary>
        /// Поле цены, Open = 0, High = 1, Low = 2, Close = 3, Typical = 4, Median = 5
        /// </summary>
        public int PriceField { get; set; }
        // 
        // Стиль
        // 
        /// <summary>
        /// Вид графика, FastLine = 0, Column = 1, ChunkyColumn = 2, Area = 3, Point = 4
        /// </summary>
        public int ViewType { get; set; }
        /// <summary>
        /// Цвет
        /// </summary>
        [XmlElement("LineColor")]
        public int _LineColor { get { return LineColor.ToArgb(); } set { LineColor = Color.FromArgb(value); } }
        /// <summary>
        /// Stored in XML through _LineColor as an ARGB integer.
        /// </summary>
        [XmlIgnore]
        public Color LineColor { get; set; }
        /// <summary>
        /// Размер
        /// </summary>
        public int LineWidth { get; set; }
        /// <summary>
        /// Прозрачность
        /// </summary>
        public int ColorAlpha { get; set; }

        /// <summary>
        /// Sets defaults of period 10, Close price, a line view, a random color, width 1 and full
        /// opacity.
        /// </summary>
        public StandardDeviation_Indicator()
		{
            // 
            // Запоминаемые параметры по умолчанию
            // 
            ViewType = 0;

            // 
            // Обязательные параметры
            // 
            isSeparateArea = true;
            Name = "StandardDeviation";
            Period = 10;
            PriceField = 3;

            // 
            // Таблица цветов
            // 
            LineColor = GetRandomColor();

            LineWidth = 1;
            ColorAlpha = 100;

            Description = "Формула стандартного отклонения указывает на непостоянство данных. Она вычисляет разницу между значениями, например ценой закрытия и скользящим средним. Высокое стандартное отклонение указывает на высокую степень непостоянства данных.";

        }

        public List<Series> GetSeries()
        {
            List<Series> _ss = new List<Series>();
            Series s = new Series();

            SeriesChartType plotStyle = SeriesChartType.FastLine;
            // An unknown ViewType keeps FastLine. Mode 1 sets the column width to LineWidth
            // pixels, mode 2 caps columns at 20 pixels, and mode 4 draws circles of size
            // LineWidth.
            switch (ViewType)
            {
                case 0:
                    plotStyle = SeriesChartType.FastLine;
                    break;
                case 1:
                    plotStyle = SeriesChartType.Column;
                    s.CustomProperties = "PixelPointWidth=" + LineWidth;
                    break;
                case 2:
                    plotStyle = SeriesChartType.Column;
                    s.CustomProperties = "MaxPixelPointWidth=20";
                    break;
                case 3:
                    plotStyle = SeriesChartType.Area;
                    break;
                case 4:
                    plotStyle = SeriesChartType.FastPoint;
                    s.MarkerStyle = MarkerStyle.Circle;
                    s.MarkerSize = LineWidth;
                    break;
            }

            s.ChartArea = AreaName;
            s.ChartType = plotStyle;
            // Alpha = ceil(2.55 × ColorAlpha). For example, 100 gives 255 and 50 gives 128. Values
            // above 100 would exceed 255, which Color.FromArgb rejects.
            s.Color = Color.FromArgb((int)Math.Ceiling(255 * 0.01m * ColorAlpha), LineColor);
            s.Palette = ChartColorPalette.None;
            s.BorderWidth = LineWidth;
            s.IsVisibleInLegend = true;
            s.Legend = "Legend1";
            // Must match the output name in GetFormulas. With id 3 both use
            // "IND_3_StandardDeviation".
            s.Name = String.Format("IND_{0}_{1}", id, "StandardDeviation");
            s.IsXValueIndexed = true;
            s.YAxisType = AxisType.Primary;
            s.XValueType = ChartValueType.DateTime;
            s.YValueType = ChartValueType.Double;
            // #VALY has no format here, so the deviation shows unrounded.
            s.ToolTip = this.ToString() + "\nВремя: #VALX{dd.MM.yyyy HH:mm:ss}  \nЗначение: #VALY";

            _ss.Add(s);

            return _ss;
        }

        public List<FormulaInfo> GetFormulas()
        {
            List<FormulaInfo> _ff = new List<FormulaInfo>();

            FinancialFormula type = FinancialFormula.StandardDeviation;
            string _default = String.Format("{0}", Period);
            string sourceSeries = "Price:Y4";
            // The same mapping as RSI: Open reads Y3, High Y1, Low Y2 and Close Y4, while Typical
            // and Median read their own series. Unknown values fall back to Close.
            switch (PriceField)
            {
                case 0:
                    sourceSeries = "Price:Y3";
                    break;
                case 1:
                    sourceSeries = "Price:Y1";
                    break;
                case 2:
                    sourceSeries = "Price:Y2";
                    break;
                case 3:
                    sourceSeries = "Price:Y4";
                    break;
                case 4:
                    sourceSeries = "Price_Typical:Y";
                    break;
                case 5:
                    sourceSeries = "Price_Median:Y";
                    break;
            }
            string source = String.Format("{0}", sourceSeries);
            // Sends the formula result to the series that GetSeries creates.
            string output = String.Format("IND_{0}_{1}:Y", id, "StandardDeviation");

            FormulaInfo f = new FormulaInfo(type, _default, source, output);
            _ff.Add(f);

            return _ff;
        }

        /// <summary>
        /// Label texts are the keys and must stay unique. Unlike RSI, there are no level editors,
        /// because this indicator has no strip lines.
        /// </summary>
        public Dictionary<string, Control> GetControls()
        {
            Dictionary<string, Control> _cc = new Dictionary<string, Control>();

            NumericUpDown Period_num = new NumericUpDown { Name = "Period", 
                Tag = "Group=params",
                DecimalPlaces = 0, Increment = 1, Minimum = 2, Maximum = 50000, Width = 60 };
            Period_num.DataBindings.Add("Value", this, "Period", true);

            _cc.Add("Период:", Period_num);

            ComboBox PriceField_cb = new ComboBox
            {
                Name = "PriceField",
                Tag = "Group=params",
                DropDownStyle = ComboBoxStyle.DropDownList, Width = 112
            };
            PriceField_cb.Items.AddRange(new object[] { "Open", "High", "Low", "Close", "Typical", "Median" });
            // The item order must match PriceField codes 0..5, since the binding stores
            // SelectedIndex.
            PriceField_cb.DataBindings.Add("SelectedIndex", this, "PriceField", false, DataSourceUpdateMode.OnPropertyChanged);

            _cc.Add("Поле цены:", PriceField_cb);

            ComboBox ViewType_cb = new ComboBox { Name = "ViewType", Tag = "Group=style", DropDownStyle = ComboBoxStyle.DropDownList, Width = 112 };
            ViewType_cb.Items.AddRange(new object[] { "Линии", "Гистограммы", "Столбцы", "Область", "Точки" });
            ViewType_cb.DataBindings.Add("SelectedIndex", this, "ViewType", false, DataSourceUpdateMode.OnPropertyChanged);

            _cc.Add("Вид графика:", ViewType_cb);

            TextBox LineColor_tb = new TextBox
            {
                Name = "LineColor",
                Tag = "Group=style, ColorSelector=1",
                ReadOnly = true, Width = 60, TabStop = false, Text = "", BackColor = Color.White
            };
            LineColor_tb.DataBindings.Add("BackColor", this, "LineColor", false, DataSourceUpdateMode.OnPropertyChanged);

            _cc.Add("Цвет:", LineColor_tb);

            NumericUpDown LineWidth_num = new NumericUpDown
            {
                Name = "LineWidth",
                Tag = "Group=style",
                DecimalPlaces = 0,
                Increment = 1,
                Minimum = 1,
                Maximum = 10,
                Width = 60
            };
            // Width is limited to 1..10. It serves as line width, column width in mode 1, and
            // marker size in mode 4.
            LineWidth_num.DataBindings.Add("Value", this, "LineWidth", true);

            _cc.Add("Размер", LineWidth_num);

            NumericUpDown ColorAlpha_num = new NumericUpDown
            {
                Name = "ColorAlpha",
                Tag = "Group=style",
                DecimalPlaces = 0,
                Increment = 1,
                Minimum = 0,
                Maximum = 100,
                Width = 60
            };
            ColorAlpha_num.DataBindings.Add("Value", this, "ColorAlpha", true);

            _cc.Add("Прозрачность:", ColorAlpha_num);

            return _cc;
        }

        public override string ToString()
        {
            // Begins the series tooltip, for example "StandardDeviation (10)".
            return string.Format("StandardDeviation ({0})", Period);
        }

        public IChartIndicator Clone()
        {
            // A shallow copy: value properties are copied, but reference fields, such as
            // AreaParams, are shared with the original.
            return (IChartIndicator)this.MemberwiseClone();
        }
    }
}
