/*
 * Builds a Chaikin oscillator for a chart with its own area and exposes it in three forms: chart
 * series, a financial formula and the settings controls. The constructor fills defaults.
 * GetControls binds the editors back to the same properties. GetSeries and GetFormulas read those
 * properties when they are called, so both must be called again after an edit to show it. The
 * series name from GetSeries and the formula target from GetFormulas are both built from id, which
 * ties the formula output to the series it fills.
 */
using IxriLia.Components.Charting;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using System.Xml.Serialization;

namespace IxriLia.Components.Charting
{
    /// <summary>
    /// Chaikin oscillator in its own chart area: the difference between short and long EMAs of
    /// accumulation-distribution, with one series, one formula and its settings controls.
    /// </summary>
    [Serializable, Obfuscation(Feature = "all", ApplyToMembers = true)]
    public class ChaikinOscillator_Indicator : ChartIndicator, IChartIndicator
    {
        /// <summary>
        /// Set only in the constructor and skipped by XML, so a deserialized instance gets the name
        /// again from the parameterless constructor.
        /// </summary>
        [XmlIgnore]
        public string Name { get; private set; }
        /// <summary>
        /// The larger of the two periods, whichever of them holds it. The defaults 3 and 10 give
        /// 10, and a reversed 12 and 5 gives 12.
        /// </summary>
        [XmlIgnore]
        public int minPeriods { get { return this.PeriodShort > this.PeriodLong ? this.PeriodShort : this.PeriodLong; } }
        public int PeriodShort { get; set; }
        public int PeriodLong { get; set; }
        /// <summary>
        /// Not set in the constructor, so it starts at 0, the FastLine case.
        /// </summary>
        public int ViewType { get; set; }
        /// <summary>
        /// Stored in XML as one ARGB integer under the element LineColor, because Color itself is
        /// excluded from serialization.
        /// </summary>
        [XmlElement("LineColor")]
        public int _LineColor { get { return this.LineColor.ToArgb(); } set { this.LineColor = Color.FromArgb(value); } }
        [XmlIgnore]
        public Color LineColor { get; set; }
        public int LineWidth { get; set; }
        /// <summary>
        /// Opacity as a percentage from 0 to 100, turned into alpha in GetSeries.
        /// </summary>
        public int ColorAlpha { get; set; }

        public ChaikinOscillator_Indicator()
        {
            // Requests a chart area of its own instead of drawing over the price area.
            this.isSeparateArea = true;
            this.Name = "ChaikinOscillator";
            this.PeriodShort = 3;
            this.PeriodLong = 10;
            this.LineColor = GetRandomColor();
            this.LineWidth = 1;
            this.ColorAlpha = 100;
            this.Description = "Формула осциллятора Чайкина полезна для отслеживания объемных потоков на рынке. Она применяет к входным данным формулу накопления-распределения, вычисляет экспоненциальное скользящее среднее для результата за короткий интервал и за продолжительный интервал, а затем выводит разницу между полученными значениями. ";
        }

        public List<Series> GetSeries()
        {
            List<Series> lst = new List<Series>();

            Series serie = new Series();
            SeriesChartType type = SeriesChartType.FastLine;
            // Cases follow the order of the style combo items; an unknown index keeps FastLine.
            switch (this.ViewType)
            {
                case 0:
                    type = SeriesChartType.FastLine;
                    break;
                case 1:
                    type = SeriesChartType.Column;
                    // Column width follows the size setting; a LineWidth of 3 gives
                    // "PixelPointWidth=3".
                    serie.CustomProperties = "PixelPointWidth=" + this.LineWidth.ToString();
                    break;
                case 2:
                    type = SeriesChartType.Column;
                    // Columns fill the available space but never grow wider than 20 pixels.
                    serie.CustomProperties = "MaxPixelPointWidth=20";
                    break;
                case 3:
                    type = SeriesChartType.Area;
                    break;
                case 4:
                    type = SeriesChartType.FastPoint;
                    serie.MarkerStyle = MarkerStyle.Circle;
                    // In point mode the size setting becomes the marker diameter rather than a
                    // line width.
                    serie.MarkerSize = this.LineWidth;
                    break;
            }
            serie.ChartArea = this.AreaName;
            serie.ChartType = type;
            // Percentage opacity to alpha with rounding up: 50 gives 128, 100 gives 255, 0 gives
            // fully transparent.
            serie.Color = Color.FromArgb((int)Math.Ceiling((decimal)0.01 * ColorAlpha * 255), this.LineColor);
            serie.Palette = ChartColorPalette.None;
            serie.BorderWidth = this.LineWidth;
            serie.IsVisibleInLegend = true;
            serie.Legend = "Legend1";
            // Must equal the series named in the formula target below.
            serie.Name = String.Format("IND_{0}_ChaikinOscillator", this.id);
            // Points are placed by index, so gaps in time such as nights or weekends take no
            // horizontal space.
            serie.IsXValueIndexed = true;
            serie.YAxisType = AxisType.Primary;
            serie.XValueType = ChartValueType.DateTime;
            serie.YValueType = ChartValueType.Double;
            // With the default periods the first tooltip line is "ChaikinOscillator (3,10)", and
            // the chart replaces the #VALX and #VALY keywords per point.
            serie.ToolTip = this.ToString() + "\n" +
                            "Время: #VALX{dd.MM.yyyy HH:mm:ss}  \n" +
                            "Значение: #VALY";

            lst.Add(serie);

            return lst;
        }

        /// <summary>
        /// Returns a single formula entry that reads the Price and Volume series and writes into
        /// this indicator's series.
        /// </summary>
        public List<FormulaInfo> GetFormulas()
        {
            List<FormulaInfo> lst = new List<FormulaInfo>();

            FinancialFormula formula = FinancialFormula.ChaikinOscillator;

            // Short period first, then long, the order the formula expects; nothing here enforces
            // short < long.
            string str_params = String.Format("{0},{1}", this.PeriodShort, this.PeriodLong);

            // High, low and close of Price with Volume feed accumulation-distribution.
            string from = "Price:Y,Price:Y2,Price:Y4,Volume";
            // With id 7 this gives "IND_7_ChaikinOscillator:Y", the first Y value of the series
            // that GetSeries names "IND_7_ChaikinOscillator".
            string to = String.Format("IND_{0}_ChaikinOscillator:Y", this.id);

            FormulaInfo formula_info = new FormulaInfo(formula, str_params, from, to);
            lst.Add(formula_info);

            return lst;
        }

        public Dictionary<string, Control> GetControls()
        {
            // Keys are the visible labels, so each label must be unique, or Dictionary.Add throws.
            Dictionary<string, Control> dic = new Dictionary<string, Control>();

            #region Параметры
            NumericUpDown nint_periodshort = new NumericUpDown();
            nint_periodshort.Name = "PeriodShort";
            nint_periodshort.Tag = "Group=params";
            nint_periodshort.DecimalPlaces = 0;
            nint_periodshort.Increment = 1;
            // A minimum of 2 keeps both exponential averages at a length of at least two points.
            nint_periodshort.Minimum = 2;
            nint_periodshort.Maximum = 50000;
            nint_periodshort.Width = 60;
            // Formatting enabled so the decimal control value converts to the int property.
            nint_periodshort.DataBindings.Add("Value", this, "PeriodShort", true);
            dic.Add("Короткий период:", nint_periodshort);

            NumericUpDown nint_periodlong = new NumericUpDown();
            nint_periodlong.Name = "PeriodLong";
            nint_periodlong.Tag = "Group=params";
            nint_periodlong.DecimalPlaces = 0;
            nint_periodlong.Increment = 1;
            nint_periodlong.Minimum = 2;
            nint_periodlong.Maximum = 50000;
            nint_periodlong.Width = 60;
            // Bound independently of the short period; both allow 2 to 50000, so they can be equal
            // or reversed.
            nint_periodlong.DataBindings.Add("Value", this, "PeriodLong", true);
            dic.Add("Длинный период:", nint_periodlong);

            // Items must keep the order of the cases in GetSeries, because the selected index is
            // stored as the view type.
            ComboBox combox_viewtype = new ComboBox();
            combox_viewtype.Name = "ViewType";
            combox_viewtype.Tag = "Group=style";
            combox_viewtype.DropDownStyle = ComboBoxStyle.DropDownList;
            combox_viewtype.Items.AddRange(new string[] { "Линии", "Гистограммы", "Столбцы", "Область", "Точки" });
            combox_viewtype.Width = 112;
            // Updates ViewType as soon as the selection changes.
            combox_viewtype.DataBindings.Add("SelectedIndex", this, "ViewType", false, DataSourceUpdateMode.OnPropertyChanged);
            dic.Add("Вид графика:", combox_viewtype);
            #endregion

            #region Стиль
            TextBox textb_linecolor = new TextBox();
            textb_linecolor.Name = "LineColor";
            textb_linecolor.Tag = "Group=style, ColorSelector=1";
            // Read-only and out of the tab order, so the colour can only be changed through the
            // selector named in the Tag, not by typing.
            textb_linecolor.ReadOnly = true;
            textb_linecolor.Width = 60;
            textb_linecolor.TabStop = false;
            textb_linecolor.Text = "";
            textb_linecolor.BackColor = Color.White;
            // The colour is shown as the box background and chosen through the tagged colour
            // selector.
            textb_linecolor.DataBindings.Add("BackColor", this, "LineColor", false, DataSourceUpdateMode.OnPropertyChanged);
            dic.Add("Цвет:", textb_linecolor);

            NumericUpDown nint_linewidth = new NumericUpDown();
            nint_linewidth.Name = "LineWidth";
            nint_linewidth.Tag = "Group=style";
            nint_linewidth.DecimalPlaces = 0;
            nint_linewidth.Increment = 1;
            nint_linewidth.Minimum = 1;
            // The same width drives the border width, the column pixel width and the marker size,
            // so the limit of 10 applies to all three.
            nint_linewidth.Maximum = 10;
            nint_linewidth.Width = 60;
            nint_linewidth.DataBindings.Add("Value", this, "LineWidth", true);
            dic.Add("Размер", nint_linewidth);

            NumericUpDown nint_colorAlpha = new NumericUpDown();
            nint_colorAlpha.Name = "ColorAlpha";
            nint_colorAlpha.Tag = "Group=style";
            nint_colorAlpha.DecimalPlaces = 0;
            nint_colorAlpha.Increment = 1;
            nint_colorAlpha.Minimum = 0;
            nint_colorAlpha.Maximum = 100;
            nint_colorAlpha.Width = 60;
            // Binding with formatting converts the decimal control value to the int percentage,
            // which GetSeries scales into alpha.
            nint_colorAlpha.DataBindings.Add("Value", this, "ColorAlpha", true);
            dic.Add("Прозрачность:", nint_colorAlpha);
            #endregion
            return dic;
        }

        /// <summary>
        /// Shown in the legend and at the top of each tooltip, so it changes whenever a period
        /// changes.
        /// </summary>
        public override string ToString()
        {
            return String.Format("ChaikinOscillator ({0},{1})", this.PeriodShort, this.PeriodLong);
        }

        /// <summary>
        /// Periods, style integers and the Color struct are copied by value, so changing them on
        /// the copy leaves this instance unchanged.
        /// </summary>
        public IChartIndicator Clone()
        {
            // Shallow copy sharing id, so the copy produces the same series and formula names.
            return (IChartIndicator)this.MemberwiseClone();
        }
    }
}
