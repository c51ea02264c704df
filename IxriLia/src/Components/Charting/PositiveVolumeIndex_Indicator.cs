/*
 * Describes a Positive Volume Index indicator to the chart layer in three parts: a display series,
 * a financial formula that fills that series, and editing controls bound to this object's own
 * properties. GetFormulas writes its output into the Y values of the series named
 * IND_{id}_PositiveVolumeIndex, which is the name GetSeries gives the series it builds, so the two
 * names must stay in step. Edits made in the GetControls controls are written straight back into
 * the properties, and the next calls to GetSeries and GetFormulas read them from there.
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
    [Serializable]
    [Obfuscation(Feature = "all", ApplyToMembers = true)]
    public class PositiveVolumeIndex_Indicator : ChartIndicator, IChartIndicator
    {
        [XmlIgnore]
        public string Name { get; private set; }

        /// <summary>
        /// Fixed at 2 with no setter, so it cannot be configured or deserialized.
        /// </summary>
        [XmlIgnore]
        public int minPeriods
        {
            get { return 2; }
        }

        /// <summary>
        /// Passed unchanged as the formula's only parameter string; its editor limits it to
        /// 2..1000000.
        /// </summary>
        public int StartPVI { get; set; }

        /// <summary>
        /// Index in the same order as the price combo box (Open, High, Low, Close, Typical,
        /// Median); GetFormulas turns it into a series reference.
        /// </summary>
        public int PriceField { get; set; }

        public int ViewType { get; set; }


        /// <summary>
        /// Color cannot be serialized to XML directly, so it is stored as an ARGB int under the
        /// LineColor element while LineColor itself is ignored; the setter restores the alpha along
        /// with the RGB.
        /// </summary>
        [XmlElement("LineColor")]
        public int _LineColor
        {
            get
            {
                return this.LineColor.ToArgb();
            }
            set
            {
                this.LineColor = Color.FromArgb(value);
            }
        }

        [XmlIgnore]
        public Color LineColor { get; set; }

        public int LineWidth { get; set; }

        /// <summary>
        /// A percentage from 0 to 100, converted to a 0..255 alpha in GetSeries.
        /// </summary>
        public int ColorAlpha { get; set; }


        /// <summary>
        /// Each instance gets a random line color; the default PriceField 3 means Close, which maps
        /// to Price:Y4.
        /// </summary>
        public PositiveVolumeIndex_Indicator()
        {
            isSeparateArea = true;
            Name = "PositiveVolumeIndex";
            StartPVI = 200;
            PriceField = 3;
            LineColor = GetRandomColor();
            LineWidth = 1;
            ColorAlpha = 100;
            Description = "Формула индекса положительного объема помогает выявить «медвежий» рынок. Если индекс положительного объема оказывается меньше скользящего среднего, это говорит о высокой вероятности «медвежьего» рынка (с тенденцией к снижению цен). В случае если индекс положительного объема больше скользящего среднего, вероятность «медвежьего» рынка намного ниже.";

        }


        public List<Series> GetSeries()
        {
            List<Series> outs = new List<Series>();

            Series sres = new Series();

            SeriesChartType sct = SeriesChartType.FastLine;

            // Any ViewType outside 0..4 keeps FastLine. Case 1 draws each column LineWidth pixels
            // wide, case 2 lets columns grow up to 20 pixels, and case 4 reuses LineWidth as the
            // marker size.
            switch (this.ViewType)
            {
                case 0:
                    sct = SeriesChartType.FastLine;
                    break;
                case 1:
                    sct = SeriesChartType.Column;
                    sres.CustomProperties = "PixelPointWidth=" + LineWidth;
                    break;
                case 2:
                    sct = SeriesChartType.Column;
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
            // Replaces LineColor's alpha with the percentage scaled to 255 and rounded up: 100
            // gives 255, 50 gives ceil(127.5) = 128, and 0 gives fully transparent.
            sres.Color = System.Drawing.Color.FromArgb((int)Math.Ceiling(0.01m * ColorAlpha * 255), LineColor);
            sres.Palette = ChartColorPalette.None;

            sres.BorderWidth = LineWidth;
            sres.IsVisibleInLegend = true;
            sres.Legend = "Legend1";
            // Must equal the series part of the output string in GetFormulas, or the formula
            // results land in a different series.
            sres.Name = string.Format("IND_{0}_PositiveVolumeIndex", this.id);
            // Points are spaced by index instead of by time, so gaps in the timestamps leave no
            // gaps on the chart.
            sres.IsXValueIndexed = true;
            sres.YAxisType = AxisType.Primary;
            sres.XValueType = ChartValueType.DateTime;
            sres.YValueType = ChartValueType.Double;
            // The chart replaces #VALX and #VALY with the hovered point's time and value.
            sres.ToolTip = this.ToString() + "\nВремя: #VALX{dd.MM.yyyy HH:mm:ss}  \nЗначение: #VALY";

            outs.Add(sres);

            return outs;
        }

        public List<FormulaInfo> GetFormulas()
        {
            List<FormulaInfo> res = new List<FormulaInfo>();

            FinancialFormula ff = FinancialFormula.PositiveVolumeIndex;

            // A PriceField outside 0..5 falls back to the first Y value of Price. Typical and
            // Median read from the separate series Price_Typical and Price_Median.
            string price_calc = "Price:Y";
            switch (PriceField)
            {
                case 0:
                    price_calc = "Price:Y3";
                    break;
                case 1:
                    price_calc = "Price:Y1";
                    break;
                case 2:
                    price_calc = "Price:Y2";
                    break;
                case 3:
                    price_calc = "Price:Y4";
                    break;
                case 4:
                    price_calc = "Price_Typical:Y";
                    break;
                case 5:
                    price_calc = "Price_Median:Y";
                    break;
                default:
                    break;
            }

            string forparams = string.Format("{0}", StartPVI);
            // The formula's inputs are the chosen price followed by the Y values of the Volume
            // series.
            string formain = string.Format("{0},Volume", price_calc);

            string output = string.Format("IND_{0}_PositiveVolumeIndex:Y", this.id);

            FormulaInfo fi = new FormulaInfo(ff, forparams, formain, output);

            res.Add(fi);

            return res;
        }

        public Dictionary<string, Control> GetControls()
        {
            Dictionary<string, Control> res = new Dictionary<string, Control>();

            NumericUpDown pperiod = new NumericUpDown()
            {
                Name = "Period",
                Tag = "Group=params",
                DecimalPlaces = 0,
                Increment = 1,
                Minimum = 2,
                Maximum = 1000000,
                Width = 60,
            };
            // Formatting is enabled so the bound int converts to and from the control's decimal
            // Value.
            pperiod.DataBindings.Add("Value", this, "StartPVI", true);
            // Keys are the labels shown next to each control; adding a duplicate label would
            // throw.
            res.Add("Начальное значение PVI:", pperiod);

            ComboBox pricetype = new ComboBox()
            {
                Name = "PriceField",
                Tag = "Group=params",
                DropDownStyle = ComboBoxStyle.DropDownList,
                Width = 112
            };
            pricetype.Items.AddRange(new object[] { "Open", "High", "Low", "Close", "Typical", "Median" });
            // OnPropertyChanged pushes each new selection immediately, not only when the control
            // loses focus.
            pricetype.DataBindings.Add("SelectedIndex", this, "PriceField", false, DataSourceUpdateMode.OnPropertyChanged);
            res.Add("Поле цены:", pricetype);

            ComboBox type = new ComboBox()
            {
                Name = "ViewType",
                Tag = "Group=style",
                DropDownStyle = ComboBoxStyle.DropDownList,
                Width = 112
            };
            type.Items.AddRange(new object[] { "Линии", "Гистограммы", "Столбцы", "Область", "Точки" });
            type.DataBindings.Add("SelectedIndex", this, "ViewType", false, DataSourceUpdateMode.OnPropertyChanged);
            res.Add("Вид графика:", type);


            // Read-only and not a tab stop, so nothing can be typed into it; only its BackColor
            // carries the value, kept in sync through the binding below.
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
            coloralpha.DataBindings.Add("Value", this, "ColorAlpha", true);
            res.Add("Прозрачность:", coloralpha);

            return res;
        }

        public override string ToString()
        {
            // Also used as the first line of the series tooltip.
            return "PVI";
        }

        public IChartIndicator Clone()
        {
            // A shallow copy: the value-type settings and the color are copied, and the Name
            // string is shared.
            return (IChartIndicator)this.MemberwiseClone();
        }
    }
}
