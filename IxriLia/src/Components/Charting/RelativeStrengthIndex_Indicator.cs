/*
 * Defines the RSI chart indicator. It keeps the period, price field, style settings and two level
 * values for the indicator's own chart area. GetFormulas builds one RelativeStrengthIndex formula
 * that reads the chosen price values and writes into the series that GetSeries creates; both use
 * the same "IND_{id}_RelativeStrengthIndex" name, which is what ties the result to the series.
 * GetControls returns editors bound to the properties by data binding, so edits go straight into
 * the indicator. Setting either level rewrites the "StripLine" entry of AreaParams through
 * changeStripLine.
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
    /// Описывает индикатор Formula.RelativeStrengthIndex (RSI)
    /// </summary>
    [Serializable]
    [System.Reflection.Obfuscation(Feature = "all", ApplyToMembers = true)]
    public class RelativeStrengthIndex_Indicator : ChartIndicator, IChartIndicator
    {
        /// <summary>
        /// Not serialized; the constructor sets it again on every new instance, including during
        /// XML deserialization.
        /// </summary>
        [XmlIgnore]
        public string Name { get; private set; }
        /// <summary>
        /// The number of periods needed equals Period, so with the default of 10 the first ten
        /// price points give no RSI value.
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
        /// Excluded from XML because _LineColor stores the same color as an ARGB integer and
        /// rebuilds it with Color.FromArgb when read back.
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

        #region Вспомогательные переменные

        /// <summary>
        /// These fields hold the current pair that changeStripLine combines. The constructor writes
        /// them directly so that its own "70;30" entry is not rebuilt.
        /// </summary>
        int _stripLine_UP;
        int _stripLine_DOWN;

        /// <summary>
        /// Each setter passes the stored value of the other level, so setting the levels one after
        /// another, as deserialization does, always leaves AreaParams with the latest pair.
        /// </summary>
        public int stripLine_UP
        {
            get { return _stripLine_UP; }
            set
            {
                _stripLine_UP = value;
                changeStripLine(value, _stripLine_DOWN);
            }
        }

        public int stripLine_DOWN
        {
            get { return _stripLine_DOWN; }
            set
            {
                _stripLine_DOWN = value;
                changeStripLine(_stripLine_UP, value);
            }
        }

        /// <summary>
        /// Writes "up;down" only when up is strictly greater than down. For example, 80 and 20 give
        /// "80;20", while 30 and 70, or 50 and 50, reset the entry to "100;0". It changes nothing
        /// if AreaParams has no "StripLine" key.
        /// </summary>
        void changeStripLine(int up, int down)
        {
            if (AreaParams.ContainsKey("StripLine"))
            {
                if (up > down)
                    AreaParams["StripLine"] = String.Format("{0};{1}", up, down);
                else
                    AreaParams["StripLine"] = "100;0";
            }
        }

        #endregion

        /// <summary>
        /// Sets defaults of period 10, Close price, a line view, a random color, width 1, full
        /// opacity and levels 70/30. It also adds the three AreaParams entries. A second call on
        /// the same instance would throw, because Dictionary.Add rejects duplicate keys.
        /// </summary>
        public RelativeStrengthIndex_Indicator()
        {
            // 
            // Запоминаемые параметры по умолчанию
            // 
            ViewType = 0;

            // 
            // Обязательные параметры
            // 
            isSeparateArea = true;
            Name = "RelativeStrengthIndex";
            Period = 10;
            PriceField = 3;
            // The Y axis is fixed at 0..100, which is the range RSI values can take.
            AreaParams.Add("AxisY_Minimum", "0");
            AreaParams.Add("AxisY_Maximum", "100");
            AreaParams.Add("StripLine", "70;30");

            // 
            // Таблица цветов
            // 
            LineColor = GetRandomColor();

            LineWidth = 1;
            ColorAlpha = 100;
            _stripLine_UP = 70;
            _stripLine_DOWN = 30;

            Description = "Формула индекса относительной силы — это формула осциллятора момента, сравнивающая восходящие изменения цены закрытия с нисходящими изменениями и выводящая значения в диапазоне от 0 до 100. Значение, близкое к 100, показывает, что цена скоро должна понизиться, а значение, близкое к 0, показывает, что цена скоро должна повыситься.";

        }

        /// <summary>
        /// Builds the single output series. Its settings follow ViewType, LineWidth, LineColor and
        /// ColorAlpha at the moment of the call.
        /// </summary>
        public List<Series> GetSeries()
        {
            List<Series> _ss = new List<Series>();
            Series s = new Series();

            SeriesChartType plotStyle = SeriesChartType.FastLine;
            // An unknown ViewType keeps the FastLine default and sets no custom properties.
            switch (ViewType)
            {
                case 0:
                    plotStyle = SeriesChartType.FastLine;
                    break;
                case 1:
                    plotStyle = SeriesChartType.Column;
                    // In histogram mode each column is LineWidth pixels wide; mode 2 instead caps
                    // columns at 20 pixels.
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
            // Turns the 0..100 percentage into an alpha from 0 to 255. For example, 100 gives 255,
            // and 50 gives 127.5, which rounds up to 128. The control limits the value to 0..100;
            // above 100 the alpha would pass 255, which Color.FromArgb rejects.
            s.Color = Color.FromArgb((int)Math.Ceiling(255 * 0.01m * ColorAlpha), LineColor);
            s.Palette = ChartColorPalette.None;
            s.BorderWidth = LineWidth;
            s.IsVisibleInLegend = true;
            s.Legend = "Legend1";
            // Must equal the output name in GetFormulas (without ":Y"). With id 5 both use
            // "IND_5_RelativeStrengthIndex".
            s.Name = String.Format("IND_{0}_{1}", id, "RelativeStrengthIndex");
            s.IsXValueIndexed = true;
            s.YAxisType = AxisType.Primary;
            s.XValueType = ChartValueType.DateTime;
            s.YValueType = ChartValueType.Double;
            // #VALX and #VALY are chart keywords for a point's X and Y values. F2 shows the RSI
            // with two decimals.
            s.ToolTip = this.ToString() + "\nВремя: #VALX{dd.MM.yyyy HH:mm:ss}  \nЗначение: #VALY{F2}";

            _ss.Add(s);

            return _ss;
        }

        /// <summary>
        /// Returns one formula entry. Its parameter string is just the period, for example "10".
        /// </summary>
        public List<FormulaInfo> GetFormulas()
        {
            List<FormulaInfo> _ff = new List<FormulaInfo>();

            FinancialFormula type = FinancialFormula.RelativeStrengthIndex;
            string _default = String.Format("{0}", Period);
            string sourceSeries = "Price:Y4";
            // Maps the price field to a Y value of the "Price" series, or to a separate Typical or
            // Median series. For example, Open reads Y3 and High reads Y1. Any other value, such
            // as -1, falls back to Y4, the same as Close.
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
            // Points the formula result at the series that GetSeries names.
            string output = String.Format("IND_{0}_{1}:Y", id, "RelativeStrengthIndex");

            FormulaInfo f = new FormulaInfo(type, _default, source, output);
            _ff.Add(f);

            return _ff;
        }

        /// <summary>
        /// The keys are label texts and must be unique, since Dictionary.Add throws on a duplicate.
        /// Each control's Tag holds a group string of "params" or "style".
        /// </summary>
        public Dictionary<string, Control> GetControls()
        {
            Dictionary<string, Control> _cc = new Dictionary<string, Control>();

            NumericUpDown Period_num = new NumericUpDown { Name = "Period", 
                Tag = "Group=params",
                DecimalPlaces = 0, Increment = 1, Minimum = 2, Maximum = 50000, Width = 60 };
            // With formatting enabled, the decimal Value of the control converts to the int
            // property and back. The minimum of 2 keeps the period at two or more from the UI.
            Period_num.DataBindings.Add("Value", this, "Period", true);

            _cc.Add("Период:", Period_num);

            ComboBox PriceField_cb = new ComboBox
            {
                Name = "PriceField",
                Tag = "Group=params",
                DropDownStyle = ComboBoxStyle.DropDownList, Width = 112
            };
            PriceField_cb.Items.AddRange(new object[] { "Open", "High", "Low", "Close", "Typical", "Median" });
            // The list order matches the PriceField codes 0..5. OnPropertyChanged writes the value
            // as soon as the selection changes.
            PriceField_cb.DataBindings.Add("SelectedIndex", this, "PriceField", false, DataSourceUpdateMode.OnPropertyChanged);

            _cc.Add("Поле цены:", PriceField_cb);

            NumericUpDown stripLine_UP_num = new NumericUpDown
            {
                Name = "stripLine_UP",
                Tag = "Group=params",
                DecimalPlaces = 0, Increment = 1, Minimum = 0, Maximum = 100, Width = 60
            };
            // Each level can be set from 0 to 100. If the pair is not strictly descending,
            // changeStripLine falls back to "100;0".
            stripLine_UP_num.DataBindings.Add("Value", this, "stripLine_UP", true);

            _cc.Add("Верхний уровень:", stripLine_UP_num);

            NumericUpDown stripLine_DOWN_num = new NumericUpDown
            {
                Name = "stripLine_DOWN",
                Tag = "Group=params",
                DecimalPlaces = 0,
                Increment = 1,
                Minimum = 0,
                Maximum = 100,
                Width = 60
            };
            stripLine_DOWN_num.DataBindings.Add("Value", this, "stripLine_DOWN", true);

            _cc.Add("Нижний уровень:", stripLine_DOWN_num);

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
            // Binds BackColor to LineColor, so the read-only box shows the current color. The Tag
            // marks it for color selection.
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
            // The 0..100 limits keep the percentage used in GetSeries within range.
            ColorAlpha_num.DataBindings.Add("Value", this, "ColorAlpha", true);

            _cc.Add("Прозрачность:", ColorAlpha_num);

            return _cc;
        }

        public override string ToString()
        {
            // This text starts the series tooltip, for example "RSI (10)".
            return string.Format("RSI ({0})", Period);
        }

        /// <summary>
        /// A shallow copy with its own AreaParams, so changing the clone's levels leaves the
        /// original's strip line as it is.
        /// </summary>
        public IChartIndicator Clone()
        {
            var clone = (RelativeStrengthIndex_Indicator)this.MemberwiseClone();
            clone.AreaParams = new Dictionary<string, string>(AreaParams);
            return clone;
        }
    }
}
