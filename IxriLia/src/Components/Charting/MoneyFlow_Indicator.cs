/*
 * Describes the money flow indicator for a chart control. It holds the user's period and style
 * settings and builds the one output series. It supplies the financial formula that fills that
 * series from the price and volume series, and it builds editor controls bound back to its own
 * properties. GetSeries and GetFormulas must use the same id-based name, because the formula
 * writes into the series by that name. Settings are XML-serialized, with the color carried as an
 * ARGB integer.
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
    public class MoneyFlow_Indicator : ChartIndicator, IChartIndicator
    {
        [XmlIgnore]
        public string Name { get; private set; }
        /// <summary>
        /// The minimum bar count follows Period, so the default of 20 asks for 20 bars.
        /// </summary>
        [XmlIgnore]
        public int minPeriods { get { return this.Period; } }
        public int Period { get; set; }
        public int ViewType { get; set; }
        /// <summary>
        /// Serializes LineColor as its ARGB integer under the element name LineColor, while
        /// LineColor itself is excluded from XML. The setter rebuilds the Color with FromArgb, so
        /// alpha survives a round trip.
        /// </summary>
        [XmlElement("LineColor")]
        public int _LineColor { get { return this.LineColor.ToArgb(); } set { this.LineColor = Color.FromArgb(value); } }
        [XmlIgnore]
        public Color LineColor { get; set; }
        public int LineWidth { get; set; }
        /// <summary>
        /// Opacity as a percentage from 0 to 100, turned into an alpha byte in GetSeries.
        /// </summary>
        public int ColorAlpha { get; set; }

        /// <summary>
        /// Defaults are a separate chart area, period 20, a random line color, width 1 and full
        /// opacity.
        /// </summary>
        public MoneyFlow_Indicator()
        {
            this.isSeparateArea = true;
            this.Name = "MoneyFlow";
            this.Period = 20;
            this.LineColor = GetRandomColor();
            this.LineWidth = 1;
            this.ColorAlpha = 100;
            this.Description = "Формула денежных потоков сравнивает восходящие и нисходящие изменения типичных цен, приведенных к объему. Она может использоваться для определения пиков и дна рынка.";
        }

        public List<Series> GetSeries()
        {
            List<Series> lst = new List<Series>();

            Series serie = new Series();
            SeriesChartType type = SeriesChartType.FastLine;
            // ViewType follows the item order of the view combo in GetControls; any value outside
            // 0 to 4 keeps the FastLine default.
            switch (this.ViewType)
            {
                case 0:
                    type = SeriesChartType.FastLine;
                    break;
                case 1:
                    type = SeriesChartType.Column;
                    // Histogram mode takes each column's pixel width from LineWidth, so the
                    // default of 1 gives one-pixel bars.
                    serie.CustomProperties = "PixelPointWidth=" + this.LineWidth.ToString();
                    break;
                case 2:
                    type = SeriesChartType.Column;
                    // Plain column mode lets the chart size the columns but caps them at 20
                    // pixels.
                    serie.CustomProperties = "MaxPixelPointWidth=20";
                    break;
                case 3:
                    type = SeriesChartType.Area;
                    break;
                case 4:
                    type = SeriesChartType.FastPoint;
                    serie.MarkerStyle = MarkerStyle.Circle;
                    // In point mode LineWidth is reused as the marker size.
                    serie.MarkerSize = this.LineWidth;
                    break;
            }
            serie.ChartArea = this.AreaName;
            serie.ChartType = type;
            // Maps the percentage onto alpha 0 to 255, rounding up: 50 gives 0.01 × 50 × 255 =
            // 127.5, so 128, and 100 gives 255. A value above 100 would exceed 255, which FromArgb
            // rejects, so the opacity control limits it to 100.
            serie.Color = Color.FromArgb((int)Math.Ceiling((decimal)0.01 * ColorAlpha * 255), this.LineColor);
            serie.Palette = ChartColorPalette.None;
            serie.BorderWidth = this.LineWidth;
            serie.IsVisibleInLegend = true;
            serie.Legend = "Legend1";
            // This name must match the target in GetFormulas, since the formula locates its output
            // series by it.
            serie.Name = String.Format("IND_{0}_MoneyFlow", this.id);
            // Points are placed by index rather than by time, so gaps between bars are not drawn
            // as empty space.
            serie.IsXValueIndexed = true;
            serie.YAxisType = AxisType.Primary;
            serie.XValueType = ChartValueType.DateTime;
            serie.YValueType = ChartValueType.Double;
            // #VALX and #VALY are chart keywords replaced by each point's time and value.
            serie.ToolTip = this.ToString() + "\n" +
                            "Время: #VALX{dd.MM.yyyy HH:mm:ss}  \n" +
                            "Значение: #VALY";

            lst.Add(serie);

            return lst;
        }

        /// <summary>
        /// Returns one formula entry: MoneyFlow with Period as its only parameter, reading from the
        /// Price and Volume series and writing to this indicator's series.
        /// </summary>
        public List<FormulaInfo> GetFormulas()
        {
            List<FormulaInfo> lst = new List<FormulaInfo>();

            FinancialFormula formula = FinancialFormula.MoneyFlow;

            string str_params = String.Format("{0}", this.Period);

            // The chart control's MoneyFlow takes high, low, close and volume. In its stock layout
            // Y1 to Y4 are high, low, open and close, so Y, Y2 and Y4 supply high, low and close.
            string from = "Price:Y,Price:Y2,Price:Y4,Volume";
            string to = String.Format("IND_{0}_MoneyFlow:Y", this.id);

            FormulaInfo formula_info = new FormulaInfo(formula, str_params, from, to);
            lst.Add(formula_info);

            return lst;
        }

        /// <summary>
        /// Builds the editor controls keyed by the label shown beside each; Name matches the bound
        /// property and Tag places each control in the params or style group.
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
            nint_period.Maximum = 50000;
            nint_period.Width = 60;
            // Formatting is enabled so the decimal Value converts to the int property; the range 2
            // to 50000 bounds Period.
            nint_period.DataBindings.Add("Value", this, "Period", true);
            dic.Add("Кол-во периодов:", nint_period);

            ComboBox combox_viewtype = new ComboBox();
            combox_viewtype.Name = "ViewType";
            combox_viewtype.Tag = "Group=style";
            combox_viewtype.DropDownStyle = ComboBoxStyle.DropDownList;
            combox_viewtype.Items.AddRange(new string[] { "Линии", "Гистограммы", "Столбцы", "Область", "Точки" });
            combox_viewtype.Width = 112;
            // OnPropertyChanged pushes the selection to ViewType as soon as it changes; the item
            // order must match the switch in GetSeries.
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
            // A read-only box that shows LineColor through its BackColor rather than through text.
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
            nint_opacity.DataBindings.Add("Value", this, "ColorAlpha", true);
            dic.Add("Прозрачность:", nint_opacity);
            #endregion

            return dic;
        }

        /// <summary>
        /// Used as the tooltip header, for example MoneyFlow (20) with the default period.
        /// </summary>
        public override string ToString()
        {
            return String.Format("MoneyFlow ({0})", this.Period);
        }

        /// <summary>
        /// Shallow copy: the value settings are copied, while any reference fields from the base
        /// class stay shared with the original.
        /// </summary>
        public IChartIndicator Clone()
        {
            return (IChartIndicator)this.MemberwiseClone();
        }
    }
}
