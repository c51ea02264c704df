/*
 * Describes a price volume trend study with no user-chosen price input. GetFormulas builds one
 * formula entry whose output targets the single series that GetSeries builds and styles; both use
 * the name IND_{id}_PriceVolumeTrend. GetControls exposes only style settings (view type, colour,
 * width and opacity), each bound straight to its property, so the next GetSeries call reflects the
 * edits. Of the members here, Name and minPeriods stay out of XML, and the colour is saved as an
 * ARGB integer.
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
    /// Price volume trend indicator in its own chart area; it uses the close price and volume
    /// as fixed inputs.
    /// </summary>
    [Serializable]
    [Obfuscation(Feature = "all", ApplyToMembers = true)]
    public class PriceVolumeTrend_Indicator : ChartIndicator, IChartIndicator
    {
        /// <summary>
        /// Set only privately and never read from XML. The parameterless constructor, which
        /// XmlSerializer uses, assigns it.
        /// </summary>
        [XmlIgnore]
        public string Name { get; private set; }

        /// <summary>
        /// Returns a fixed 2. As a getter-only value it is not saved.
        /// </summary>
        [XmlIgnore]
        public int minPeriods
        {
            get { return 2; }
        }

        /// <summary>
        /// Chart type selector for GetSeries: 0 FastLine, 1 and 2 Column, 3 Area, 4 FastPoint. Any
        /// value outside 0..4 keeps FastLine.
        /// </summary>
        public int ViewType { get; set; }


        /// <summary>
        /// Stored as an ARGB integer because XmlSerializer cannot write Color.
        /// </summary>
        [XmlElement("LineColor")]
        public int _LineColor
        {
            get
            {
                // ToArgb keeps alpha, so the stored integer restores the same colour. GetSeries
                // then overrides alpha from ColorAlpha.
                return this.LineColor.ToArgb();
            }
            set
            {
                // Loading replaces the colour set in the constructor.
                this.LineColor = Color.FromArgb(value);
            }
        }

        [XmlIgnore]
        public Color LineColor { get; set; }

        /// <summary>
        /// GetSeries uses this as border width, as pixel bar width for view type 1 and as marker
        /// size for view type 4. The editor range is 1..10.
        /// </summary>
        public int LineWidth { get; set; }

        /// <summary>
        /// Percent opacity, 0 meaning invisible. The editor stays within 0..100. At 101 the derived
        /// alpha is 258, which Color.FromArgb rejects with an exception.
        /// </summary>
        public int ColorAlpha { get; set; }


        public PriceVolumeTrend_Indicator()
        {
            isSeparateArea = true;
            Name = "PriceVolumeTrend";
            // New objects get their colour from GetRandomColor. Deserialized objects later receive
            // the saved one through _LineColor.
            LineColor = GetRandomColor();
            LineWidth = 1;
            ColorAlpha = 100;
            Description = "Формула тренда цены-объема вычисляет совокупный объемный итог по относительным изменениям цены закрытия." +
            " «Бычье» расхождение между индикатором тренда объема цен и ценой показывает, что рынок находится на дне. «Медвежье» расхождение между индикатором тренда объема цен и ценой показывает, что рынок находится на пике. ";
        }


        public List<Series> GetSeries()
        {
            List<Series> outs = new List<Series>();

            // Created empty on every call. Its points come only from the formula whose output
            // names it.
            Series sres = new Series();

            SeriesChartType sct = SeriesChartType.FastLine;

            switch (this.ViewType)
            {
                case 0:
                    sct = SeriesChartType.FastLine;
                    break;
                case 1:
                    sct = SeriesChartType.Column;
                    // Bars are LineWidth pixels wide, e.g. LineWidth 4 gives "PixelPointWidth=4".
                    sres.CustomProperties = "PixelPointWidth=" + LineWidth;
                    break;
                case 2:
                    sct = SeriesChartType.Column;
                    // This style caps bars at 20 pixels and otherwise leaves width to the chart.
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
            // Alpha is the 0..100 percentage scaled to 255 and rounded up, e.g. 100 gives 255.
            sres.Color = System.Drawing.Color.FromArgb((int)Math.Ceiling(0.01m * ColorAlpha * 255), LineColor);
            sres.Palette = ChartColorPalette.None;

            sres.BorderWidth = LineWidth;
            sres.IsVisibleInLegend = true;
            sres.Legend = "Legend1";
            // This series name must match the output string in GetFormulas.
            sres.Name = string.Format("IND_{0}_PriceVolumeTrend", this.id);
            // With indexed X, points sit by position, so gaps in time take no axis space.
            sres.IsXValueIndexed = true;
            sres.YAxisType = AxisType.Primary;
            sres.XValueType = ChartValueType.DateTime;
            sres.YValueType = ChartValueType.Double;
            // #VALX becomes each point's time in the given format and #VALY its value. "PVT" from
            // ToString leads the text.
            sres.ToolTip = this.ToString() + "\nВремя: #VALX{dd.MM.yyyy HH:mm:ss}  \nЗначение: #VALY";

            outs.Add(sres);

            return outs;
        }

        public List<FormulaInfo> GetFormulas()
        {
            List<FormulaInfo> res = new List<FormulaInfo>();

            FinancialFormula ff = FinancialFormula.PriceVolumeTrend;

            // Left empty because this formula gets no parameters from the indicator.
            string forparams = string.Empty;
            // Fixed inputs are Y4 (close) of the price series plus volume, with no user-chosen
            // price field.
            string formain = string.Format("Price:Y4,Volume");

            // ":Y" fills the first Y value of the indicator series.
            string output = string.Format("IND_{0}_PriceVolumeTrend:Y", this.id);

            // A single entry links the fixed inputs to the series output.
            FormulaInfo fi = new FormulaInfo(ff, forparams, formain, output);

            res.Add(fi);

            return res;
        }

        public Dictionary<string, Control> GetControls()
        {
            // Each key is a label text and must be unique, because Dictionary.Add throws on
            // duplicates.
            Dictionary<string, Control> res = new Dictionary<string, Control>();

            ComboBox type = new ComboBox()
            {
                Name = "ViewType",
                Tag = "Group=style",
                DropDownStyle = ComboBoxStyle.DropDownList,
                Width = 112
            };
            type.Items.AddRange(new object[] { "Линии", "Гистограммы", "Столбцы", "Область", "Точки" });
            // The item index is stored as ViewType and must keep the order the switch in GetSeries
            // expects.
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
            // The box only shows LineColor as its read-only background.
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
            // formattingEnabled converts between decimal Value and the int property. With the
            // default mode, LineWidth changes on validation rather than on each change.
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
            // Same binding style as LineWidth, so ColorAlpha updates when the control validates.
            coloralpha.DataBindings.Add("Value", this, "ColorAlpha", true);
            res.Add("Прозрачность:", coloralpha);

            return res;
        }

        public override string ToString()
        {
            // Short label that GetSeries puts at the start of each tooltip.
            return "PVT";
        }

        /// <summary>
        /// The copy carries the same id, so it yields the same series and formula output names as
        /// the original.
        /// </summary>
        public IChartIndicator Clone()
        {
            // Shallow copy; reference-typed fields are shared.
            return (IChartIndicator)this.MemberwiseClone();
        }
    }
}
