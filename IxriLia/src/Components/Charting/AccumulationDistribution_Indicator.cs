/*
 * Describes an accumulation/distribution study for the chart. GetSeries builds one styled series,
 * and GetFormulas builds a formula entry whose output names that series through the shared name
 * IND_{id}_AccumulationDistribution, so both must be built while id is unchanged. GetControls
 * returns editors keyed by label text and bound straight to the style properties, so edits change
 * what the next GetSeries call reads. Of the members here, XML keeps ViewType, the colour as ARGB,
 * LineWidth and ColorAlpha; Name and minPeriods come from the constructor and the getter.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using System.Xml.Serialization;

namespace IxriLia.Components.Charting
{
    /// <summary>
    /// Accumulation/distribution indicator in its own chart area; its price inputs are fixed and
    /// there is no price-field setting.
    /// </summary>
    [Serializable]
    [Obfuscation(Feature = "all", ApplyToMembers = true)]
    public class AccumulationDistribution_Indicator : ChartIndicator, IChartIndicator
    {
        /// <summary>
        /// Privately set and never read back from XML. XmlSerializer creates objects through the
        /// parameterless constructor, which fills this in.
        /// </summary>
        [XmlIgnore]
        public string Name { get; private set; }

        /// <summary>
        /// Always 2. It is computed rather than stored, so XML saving skips it.
        /// </summary>
        [XmlIgnore]
        public int minPeriods
        {
            get { return 2; }
        }

        /// <summary>
        /// Chooses the chart type in GetSeries: 0 lines, 1 and 2 columns, 3 area, 4 points. Any
        /// value outside 0..4 also draws FastLine.
        /// </summary>
        public int ViewType { get; set; }


        /// <summary>
        /// Saves the colour as an ARGB integer, since XmlSerializer cannot handle Color.
        /// </summary>
        [XmlElement("LineColor")]
        public int _LineColor
        {
            get
            {
                // ToArgb keeps the alpha byte, so a saved colour round-trips exactly. GetSeries
                // still replaces that alpha with the one derived from ColorAlpha.
                return this.LineColor.ToArgb();
            }
            set
            {
                // On load this overwrites the colour the constructor picked.
                this.LineColor = Color.FromArgb(value);
            }
        }

        [XmlIgnore]
        public Color LineColor { get; set; }

        /// <summary>
        /// GetSeries uses this in three ways: as border width for lines, as pixel bar width for
        /// view type 1, and as marker size for view type 4. Its editor keeps it in 1..10.
        /// </summary>
        public int LineWidth { get; set; }

        /// <summary>
        /// Opacity in percent, where 0 is fully transparent. The editor keeps it in 0..100. A
        /// larger value pushes alpha past 255 (101 gives 258), and Color.FromArgb throws for that.
        /// </summary>
        public int ColorAlpha { get; set; }


        public AccumulationDistribution_Indicator()
        {
            isSeparateArea = true;
            Name = "AccumulationDistribution";
            // New instances take their colour from GetRandomColor. Deserialized ones then get the
            // saved colour through _LineColor.
            LineColor = GetRandomColor();
            LineWidth = 1;
            ColorAlpha = 100;
            Description = "Формула накопления-распределения вычисляет совокупный итог цен и объемов.\r\n" +
            "Увеличение индекса накопления-распределения указывает на вероятный рост цены. Уменьшение индекса накопления-распределения указывает на вероятное снижение цены.";
        }


        public List<Series> GetSeries()
        {
            List<Series> outs = new List<Series>();

            // Built fresh on each call and holds no points here. Values reach it only through the
            // formula output that names it.
            Series sres = new Series();

            SeriesChartType sct = SeriesChartType.FastLine;

            switch (this.ViewType)
            {
                case 0:
                    sct = SeriesChartType.FastLine;
                    break;
                case 1:
                    sct = SeriesChartType.Column;
                    // Bar width follows LineWidth in pixels, e.g. LineWidth 3 gives
                    // "PixelPointWidth=3".
                    sres.CustomProperties = "PixelPointWidth=" + LineWidth;
                    break;
                case 2:
                    sct = SeriesChartType.Column;
                    // Width is only capped at 20 pixels here, leaving bar sizing to the chart.
                    sres.CustomProperties = "MaxPixelPointWidth=20";
                    break;
                case 3:
                    sct = SeriesChartType.Area;
                    break;
                case 4:
                    sct = SeriesChartType.FastPoint;
                    sres.MarkerStyle = System.Windows.Forms.DataVisualization.Charting.MarkerStyle.Circle;
                    sres.MarkerSize = LineWidth;
                    break;
                default:
                    break;
            }


            sres.ChartArea = AreaName;
            sres.ChartType = sct;
            // Alpha comes from a 0..100 percentage rounded up, e.g. 50 gives 128.
            sres.Color = System.Drawing.Color.FromArgb((int)Math.Ceiling(0.01m * ColorAlpha * 255), LineColor);
            sres.Palette = ChartColorPalette.None;

            sres.BorderWidth = LineWidth;
            sres.IsVisibleInLegend = true;
            sres.Legend = "Legend1";
            // The name must stay equal to the output target in GetFormulas.
            sres.Name = string.Format("IND_{0}_AccumulationDistribution", this.id);
            // Indexed X places points by position, so gaps between timestamps take no room on the
            // axis.
            sres.IsXValueIndexed = true;
            sres.YAxisType = AxisType.Primary;
            sres.XValueType = ChartValueType.DateTime;
            sres.YValueType = ChartValueType.Double;
            // The chart replaces #VALX with each point's time in the given format and #VALY with
            // its value. The prefix is the short label from ToString.
            sres.ToolTip = this.ToString() + "\nВремя: #VALX{dd.MM.yyyy HH:mm:ss}  \nЗначение: #VALY";

            outs.Add(sres);

            return outs;
        }

        public List<FormulaInfo> GetFormulas()
        {
            List<FormulaInfo> res = new List<FormulaInfo>();

            FinancialFormula ff = FinancialFormula.AccumulationDistribution;

            string forparams = string.Empty;
            // Inputs are fixed as Y, Y2 and Y4 of the price series plus volume, so this indicator
            // ignores PriceField.
            string formain = string.Format("Price:Y,Price:Y2,Price:Y4,Volume");

            // Writes into the first Y value of the series created in GetSeries.
            string output = string.Format("IND_{0}_AccumulationDistribution:Y", this.id);

            // forparams stays empty because this formula receives no parameters from the
            // indicator.
            FormulaInfo fi = new FormulaInfo(ff, forparams, formain, output);

            res.Add(fi);

            return res;
        }

        public Dictionary<string, Control> GetControls()
        {
            // Keys are the label texts shown beside each control. They must all differ, because
            // Dictionary.Add throws on a duplicate key.
            Dictionary<string, Control> res = new Dictionary<string, Control>();

            ComboBox type = new ComboBox()
            {
                Name = "ViewType",
                Tag = "Group=style",
                DropDownStyle = ComboBoxStyle.DropDownList,
                Width = 112
            };
            type.Items.AddRange(new object[] { "Линии", "Гистограммы", "Столбцы", "Область", "Точки" });
            // The saved ViewType is the item index, so the switch in GetSeries relies on this
            // order.
            type.DataBindings.Add("SelectedIndex", this, "ViewType", false, DataSourceUpdateMode.OnPropertyChanged);
            res.Add("Вид графика:", type);


            TextBox lcolor = new TextBox()
            {
                Name = "LineColor",
                Tag = "Group=style, ColorSelector=1",
                ReadOnly = true,
                Width = 60,
                TabStop = false,
                Text = "",
                BackColor = Color.White
            };
            // The box only shows LineColor as its background; its text stays empty and read-only.
            lcolor.DataBindings.Add("BackColor", this, "LineColor", false, DataSourceUpdateMode.OnPropertyChanged);
            res.Add("Цвет:", lcolor);

            NumericUpDown lwidth = new NumericUpDown()
            {
                Name = "LineWidth",
                Tag = "Group=style",
                DecimalPlaces = 0,
                Increment = 1,
                Minimum = 1,
                Maximum = 10,
                Width = 60,
            };
            // formattingEnabled converts between the control's decimal Value and the int property.
            // No update mode is given, so the property changes on validation rather than on every
            // change, as the combo box does.
            lwidth.DataBindings.Add("Value", this, "LineWidth", true);
            res.Add("Размер", lwidth);

            NumericUpDown coloralpha = new NumericUpDown()
            {
                Name = "ColorAlpha",
                Tag = "Group=style",
                DecimalPlaces = 0,
                Increment = 1,
                Minimum = 0,
                Maximum = 100,
                Width = 60,
            };
            // Bound like LineWidth, so ColorAlpha changes when this control validates.
            coloralpha.DataBindings.Add("Value", this, "ColorAlpha", true);
            res.Add("Прозрачность:", coloralpha);

            return res;
        }

        public override string ToString()
        {
            // Short label that GetSeries places at the start of each tooltip.
            return "AD";
        }

        /// <summary>
        /// MemberwiseClone also copies id, so the copy builds the same series and formula output
        /// names as the original.
        /// </summary>
        public IChartIndicator Clone()
        {
            // Shallow copy of the indicator.
            return (IChartIndicator)this.MemberwiseClone();
        }
    }
}
