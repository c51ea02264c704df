/*
 * Describes the negative volume index indicator. It keeps a starting value, a chosen price field
 * and style settings, and produces one output series. It supplies the financial formula that fills
 * that series from the chosen price and the Volume series. The series name built in GetSeries and
 * the target named in GetFormulas share the same id-based form, which is how the formula finds
 * where to write. The editor controls from GetControls bind back to these properties, and the
 * color is serialized as an ARGB integer.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using System.Xml.Serialization;

namespace IxriLia.Components.Charting
{
    [Serializable, Obfuscation(Feature = "all", ApplyToMembers = true)]
    public class NegativeVolumeIndex_Indicator : ChartIndicator, IChartIndicator
    {
        [XmlIgnore]
        public string Name { get; private set; }
        [XmlIgnore]
        public int minPeriods { get { return 2; } }
        /// <summary>
        /// Starting level of the index, handed to the formula as its only parameter; defaults to
        /// 200.
        /// </summary>
        public int StartNVI { get; set; }
        /// <summary>
        /// Index into the price-field combo: 0 Open, 1 High, 2 Low, 3 Close, 4 Typical, 5 Median.
        /// The default of 3 selects Close.
        /// </summary>
        public int PriceField { get; set; }
        public int ViewType { get; set; }
        /// <summary>
        /// Stored in XML as the ARGB integer of LineColor and rebuilt with FromArgb on load, so the
        /// alpha component is kept.
        /// </summary>
        [XmlElement("LineColor")]
        public int _LineColor { get { return this.LineColor.ToArgb(); } set { this.LineColor = Color.FromArgb(value); } }
        [XmlIgnore]
        public Color LineColor { get; set; }
        public int LineWidth { get; set; }
        public int ColorAlpha { get; set; }

        /// <summary>
        /// Defaults give a separate area, a start value of 200, close prices, a random color, width
        /// 1 and full opacity.
        /// </summary>
        public NegativeVolumeIndex_Indicator()
        {
            this.isSeparateArea = true;
            this.Name = "NegativeVolumeIndex";
            this.StartNVI = 200;
            this.PriceField = 3;
            this.LineColor = GetRandomColor();
            this.LineWidth = 1;
            this.ColorAlpha = 100;
            this.Description = "Формула индекса отрицательного объема помогает выявить «бычий» рынок. Если индекс отрицательного объема превышает скользящее среднее, это говорит о высокой вероятности «бычьего» рынка (с тенденцией к росту цен). В случае если индекс отрицательного объема меньше скользящего среднего, вероятность «бычьего» рынка намного ниже.";
        }

        public List<Series> GetSeries()
        {
            List<Series> lst = new List<Series>();

            Series serie = new Series();
            SeriesChartType type = SeriesChartType.FastLine;
            // Cases follow the view combo order; values outside 0 to 4 leave the FastLine default.
            switch (this.ViewType)
            {
                case 0:
                    type = SeriesChartType.FastLine;
                    break;
                case 1:
                    type = SeriesChartType.Column;
                    // Histogram columns take their pixel width from LineWidth, while case 2 lets
                    // columns size themselves up to 20 pixels.
                    serie.CustomProperties = "PixelPointWidth=" + this.LineWidth.ToString();
                    break;
                case 2:
                    type = SeriesChartType.Column;
                    serie.CustomProperties = "MaxPixelPointWidth=20";
                    break;
                case 3:
                    type = SeriesChartType.Area;
                    break;
                case 4:
                    type = SeriesChartType.FastPoint;
                    serie.MarkerStyle = MarkerStyle.Circle;
                    // LineWidth doubles as the point marker size.
                    serie.MarkerSize = this.LineWidth;
                    break;
            }
            serie.ChartArea = this.AreaName;
            serie.ChartType = type;
            // Converts percent to alpha, rounding up: 30 gives 76.5 and so 77. The opacity control
            // holds the percentage within 0 to 100, so alpha stays within FromArgb's 0 to 255.
            serie.Color = Color.FromArgb((int)Math.Ceiling((decimal)0.01 * ColorAlpha * 255), this.LineColor);
            serie.Palette = ChartColorPalette.None;
            serie.BorderWidth = this.LineWidth;
            serie.IsVisibleInLegend = true;
            serie.Legend = "Legend1";
            // Must equal the target series in GetFormulas apart from the :Y suffix, or the formula
            // output has nowhere to go.
            serie.Name = String.Format("IND_{0}_NegativeVolumeIndex", this.id);
            // Indexed X values put bars side by side and skip time gaps.
            serie.IsXValueIndexed = true;
            serie.YAxisType = AxisType.Primary;
            serie.XValueType = ChartValueType.DateTime;
            serie.YValueType = ChartValueType.Double;
            // The header is just NVI; #VALX and #VALY are filled with each point's time and value.
            serie.ToolTip = this.ToString() + "\n" +
                            "Время: #VALX{dd.MM.yyyy HH:mm:ss}  \n" +
                            "Значение: #VALY";

            lst.Add(serie);

            return lst;
        }

        /// <summary>
        /// Returns a single NegativeVolumeIndex entry that takes StartNVI as its parameter, uses
        /// the selected price and Volume as inputs and writes to this indicator's series.
        /// </summary>
        public List<FormulaInfo> GetFormulas()
        {
            List<FormulaInfo> lst = new List<FormulaInfo>();

            FinancialFormula formula = FinancialFormula.NegativeVolumeIndex;

            string FromField = "Price:Y";
            // In the chart control's stock layout Y1 to Y4 hold high, low, open and close, so each
            // case picks the Y value matching its combo label. A value outside 0 to 5 keeps
            // Price:Y, the first Y value.
            switch (this.PriceField)
            {
                case 0:
                    FromField = "Price:Y3";
                    break;
                case 1:
                    FromField = "Price:Y1";
                    break;
                case 2:
                    FromField = "Price:Y2";
                    break;
                case 3:
                    FromField = "Price:Y4";
                    break;
                case 4:
                    // Typical and median prices are read from their own series, which must exist
                    // in the chart when the formula runs.
                    FromField = "Price_Typical:Y";
                    break;
                case 5:
                    FromField = "Price_Median:Y";
                    break;
            }

            string str_params = String.Format("{0}", this.StartNVI);

            // The formula takes a price column followed by volume; the default gives
            // Price:Y4,Volume.
            string from = FromField + ",Volume";
            string to = String.Format("IND_{0}_NegativeVolumeIndex:Y", this.id);

            FormulaInfo formula_info = new FormulaInfo(formula, str_params, from, to);
            lst.Add(formula_info);

            return lst;
        }

        /// <summary>
        /// Builds the editor controls keyed by their label text. The params group holds the start
        /// value and price field; the style group holds the view, color, width and opacity.
        /// </summary>
        public Dictionary<string, Control> GetControls()
        {
            Dictionary<string, Control> dic = new Dictionary<string, Control>();

            #region Параметры
            NumericUpDown nint_period = new NumericUpDown();
            nint_period.Name = "Period";
            nint_period.Tag = "Group=params";
            nint_period.DecimalPlaces = 0;
            nint_period.Increment = 1;
            nint_period.Minimum = 2;
            nint_period.Maximum = 1000000;
            nint_period.Width = 60;
            // Formatting is enabled so the decimal Value converts to int; StartNVI is limited to 2
            // through 1000000 even though its control is named Period.
            nint_period.DataBindings.Add("Value", this, "StartNVI", true);
            dic.Add("Начальное значение NVI:", nint_period);

            ComboBox combox_pricefield = new ComboBox();
            combox_pricefield.Name = "PriceField";
            combox_pricefield.Tag = "Group=params";
            combox_pricefield.DropDownStyle = ComboBoxStyle.DropDownList;
            combox_pricefield.Items.AddRange(new string[] { "Open", "High", "Low", "Close", "Typical", "Median" });
            combox_pricefield.Width = 112;
            // Bound by SelectedIndex, so the item order must match the cases in GetFormulas; a
            // change reaches PriceField immediately.
            combox_pricefield.DataBindings.Add("SelectedIndex", this, "PriceField", false, DataSourceUpdateMode.OnPropertyChanged);
            dic.Add("Поле цены:", combox_pricefield);

            ComboBox combox_viewtype = new ComboBox();
            combox_viewtype.Name = "ViewType";
            combox_viewtype.Tag = "Group=style";
            combox_viewtype.DropDownStyle = ComboBoxStyle.DropDownList;
            combox_viewtype.Items.AddRange(new string[] { "Линии", "Гистограммы", "Столбцы", "Область", "Точки" });
            combox_viewtype.Width = 112;
            // The item order must match the switch in GetSeries.
            combox_viewtype.DataBindings.Add("SelectedIndex", this, "ViewType", false, DataSourceUpdateMode.OnPropertyChanged);
            dic.Add("Вид графика:", combox_viewtype);
            #endregion

            #region Стиль
            TextBox textb_linecolor = new TextBox();
            textb_linecolor.Name = "LineColor";
            textb_linecolor.Tag = "Group=style, ColorSelector=1";
            textb_linecolor.ReadOnly = true;
            textb_linecolor.Width = 60;
            textb_linecolor.TabStop = false;
            textb_linecolor.Text = "";
            textb_linecolor.BackColor = Color.White;
            // Displays the chosen color as the background of a read-only box.
            textb_linecolor.DataBindings.Add("BackColor", this, "LineColor", false, DataSourceUpdateMode.OnPropertyChanged);
            dic.Add("Цвет:", textb_linecolor);

            NumericUpDown nint_linewidth = new NumericUpDown();
            nint_linewidth.Name = "LineWidth";
            nint_linewidth.Tag = "Group=style";
            nint_linewidth.DecimalPlaces = 0;
            nint_linewidth.Increment = 1;
            nint_linewidth.Minimum = 1;
            nint_linewidth.Maximum = 10;
            nint_linewidth.Width = 60;
            nint_linewidth.DataBindings.Add("Value", this, "LineWidth", true);
            dic.Add("Размер", nint_linewidth);

            NumericUpDown nint_opacity = new NumericUpDown();
            nint_opacity.Name = "ColorAlpha";
            nint_opacity.Tag = "Group=style";
            nint_opacity.DecimalPlaces = 0;
            nint_opacity.Increment = 1;
            nint_opacity.Minimum = 0;
            nint_opacity.Maximum = 100;
            nint_opacity.Width = 60;
            // The 0 to 100 range keeps the alpha computed in GetSeries within 255.
            nint_opacity.DataBindings.Add("Value", this, "ColorAlpha", true);
            dic.Add("Прозрачность:", nint_opacity);
            #endregion

            return dic;
        }

        /// <summary>
        /// Carries no parameters, so tooltips of indicators with different start values or price
        /// fields read the same.
        /// </summary>
        public override string ToString()
        {
            return "NVI";
        }

        /// <summary>
        /// MemberwiseClone copies the settings shallowly; reference fields held by the base class
        /// are shared with the clone.
        /// </summary>
        public IChartIndicator Clone()
        {
            return (IChartIndicator)this.MemberwiseClone();
        }
    }
}
