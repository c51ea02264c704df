/*
 * Describes an on-balance volume study. The user picks a price field (default 3, Close), and
 * GetFormulas pairs that price with the Volume series in one formula entry. Its output names the
 * single series that GetSeries builds and styles. Both names embed the base class id, so the
 * series and the formula line up only when built from the same id. GetControls returns editors
 * bound to PriceField and the style properties. Combo box changes reach the properties at once,
 * while numeric ones arrive on validation.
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
    /// Indicator for on-balance volume in its own chart area; it takes a price field and volume and
    /// has no numeric parameters.
    /// </summary>
    [Serializable]
    [Obfuscation(Feature = "all", ApplyToMembers = true)]
    public class OnBalanceVolume_Indicator : ChartIndicator, IChartIndicator
    {
        /// <summary>
        /// Privately set and skipped by XML. The parameterless constructor that XmlSerializer calls
        /// gives it its value.
        /// </summary>
        [XmlIgnore]
        public string Name { get; private set; }

        /// <summary>
        /// A constant 2. It has no setter, so XML saving ignores it.
        /// </summary>
        [XmlIgnore]
        public int minPeriods
        {
            get { return 2; }
        }

        /// <summary>
        /// Index into Open, High, Low, Close, Typical, Median. GetFormulas turns it into an input,
        /// e.g. the default 3 gives "Price:Y4" and 4 gives "Price_Typical:Y".
        /// </summary>
        public int PriceField { get; set; }

        /// <summary>
        /// Selects the chart type in GetSeries. 0 is FastLine, 1 and 2 are column styles, 3 is area
        /// and 4 is points.
        /// </summary>
        public int ViewType { get; set; }


        /// <summary>
        /// The colour is saved as an ARGB integer because XmlSerializer cannot write Color
        /// directly.
        /// </summary>
        [XmlElement("LineColor")]
        public int _LineColor
        {
            get
            {
                // ToArgb includes the alpha byte, so the saved value restores the exact colour.
                // GetSeries swaps in its own alpha from ColorAlpha anyway.
                return this.LineColor.ToArgb();
            }
            set
            {
                // When loading, this replaces the colour the constructor assigned.
                this.LineColor = Color.FromArgb(value);
            }
        }

        [XmlIgnore]
        public Color LineColor { get; set; }

        /// <summary>
        /// GetSeries uses this as border width, as pixel bar width in view type 1 and as marker
        /// size in view type 4. The editor limits it to 1..10.
        /// </summary>
        public int LineWidth { get; set; }

        /// <summary>
        /// Opacity percentage, 0 being fully transparent. The editor holds it to 0..100. At 101 the
        /// derived alpha would be 258, and Color.FromArgb throws for anything above 255.
        /// </summary>
        public int ColorAlpha { get; set; }


        public OnBalanceVolume_Indicator()
        {
            isSeparateArea = true;
            PriceField = 3;
            Name = "OnBalanceVolume";
            // A fresh instance takes its colour from GetRandomColor. A deserialized one then gets
            // the stored colour via _LineColor.
            LineColor = GetRandomColor();
            LineWidth = 1;
            ColorAlpha = 100;
            Description = "Формула балансового объема измеряет положительные и отрицательные потоки объема.";
        }


        public List<Series> GetSeries()
        {
            List<Series> outs = new List<Series>();

            // A new, empty series on each call. Its values come only through the formula output
            // that carries its name.
            Series sres = new Series();

            SeriesChartType sct = SeriesChartType.FastLine;

            // Values follow the view-type item order; an unknown value keeps FastLine.
            switch (this.ViewType)
            {
                case 0:
                    sct = SeriesChartType.FastLine;
                    break;
                case 1:
                    sct = SeriesChartType.Column;
                    // Bar width in pixels follows LineWidth, e.g. LineWidth 2 gives
                    // "PixelPointWidth=2".
                    sres.CustomProperties = "PixelPointWidth=" + LineWidth;
                    break;
                case 2:
                    sct = SeriesChartType.Column;
                    // This style only caps bars at 20 pixels and lets the chart size them below
                    // that.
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
            // Turns the 0..100 percentage into an alpha rounded up, e.g. 100 to 255 and 50 to 128.
            sres.Color = System.Drawing.Color.FromArgb((int)Math.Ceiling(0.01m * ColorAlpha * 255), LineColor);
            sres.Palette = ChartColorPalette.None;

            sres.BorderWidth = LineWidth;
            sres.IsVisibleInLegend = true;
            sres.Legend = "Legend1";
            // Must match the output name in GetFormulas so that the formula fills this series.
            sres.Name = string.Format("IND_{0}_OnBalanceVolume", this.id);
            // Indexed X spaces points by position, so time gaps between them take no room on the
            // axis.
            sres.IsXValueIndexed = true;
            sres.YAxisType = AxisType.Primary;
            sres.XValueType = ChartValueType.DateTime;
            sres.YValueType = ChartValueType.Double;
            // The chart fills #VALX with each point's time in the shown format and #VALY with its
            // value. The text starts with "OBV" from ToString.
            sres.ToolTip = this.ToString() + "\nВремя: #VALX{dd.MM.yyyy HH:mm:ss}  \nЗначение: #VALY";

            outs.Add(sres);

            return outs;
        }

        public List<FormulaInfo> GetFormulas()
        {
            List<FormulaInfo> res = new List<FormulaInfo>();

            FinancialFormula ff = FinancialFormula.OnBalanceVolume;

            string price_calc = "Price:Y";
            // The cases follow the combo box order Open, High, Low, Close, Typical, Median;
            // anything else uses "Price:Y".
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
                    // Typical and Median are read from series named Price_Typical and
                    // Price_Median, not from a Y value of Price.
                    price_calc = "Price_Typical:Y";
                    break;
                case 5:
                    price_calc = "Price_Median:Y";
                    break;
                default:
                    break;
            }

            // This formula takes no parameters, so an empty parameter string is passed.
            string forparams = string.Empty;
            // With the default PriceField 3 this becomes "Price:Y4,Volume": the chosen price
            // first, then the Volume series.
            string formain = string.Format("{0},Volume", price_calc);

            // ":Y" writes into the first Y value of the series named in GetSeries.
            string output = string.Format("IND_{0}_OnBalanceVolume:Y", this.id);

            // One formula entry ties the inputs, the empty parameter string and the output
            // together.
            FormulaInfo fi = new FormulaInfo(ff, forparams, formain, output);

            res.Add(fi);

            return res;
        }

        public Dictionary<string, Control> GetControls()
        {
            // Label texts are the keys, so each must be unique; Dictionary.Add throws on a
            // repeated key.
            Dictionary<string, Control> res = new Dictionary<string, Control>();

            ComboBox pricetype = new ComboBox()
            {
                Name = "PriceField",
                Tag = "Group=params",
                DropDownStyle = ComboBoxStyle.DropDownList,
                Width = 112
            };
            pricetype.Items.AddRange(new object[] { "Open", "High", "Low", "Close", "Typical", "Median" });
            // SelectedIndex is saved as PriceField, so the item order must stay in step with the
            // switch in GetFormulas.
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
            // The item index is stored as ViewType, so this order must match the switch in
            // GetSeries.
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
            // The read-only box only displays LineColor as its background and has no text.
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
            // formattingEnabled lets the decimal Value convert to the int property. Without an
            // explicit mode, the property updates on validation, unlike the combo boxes above.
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
            // Bound the same way as LineWidth, so ColorAlpha changes once the control validates.
            coloralpha.DataBindings.Add("Value", this, "ColorAlpha", true);
            res.Add("Прозрачность:", coloralpha);

            return res;
        }

        public override string ToString()
        {
            // Short label used as the tooltip prefix in GetSeries.
            return "OBV";
        }

        /// <summary>
        /// The copy also gets the same id, so its series and formula output names equal the
        /// original's.
        /// </summary>
        public IChartIndicator Clone()
        {
            // Shallow copy; reference-typed fields stay shared with the original.
            return (IChartIndicator)this.MemberwiseClone();
        }
    }
}
