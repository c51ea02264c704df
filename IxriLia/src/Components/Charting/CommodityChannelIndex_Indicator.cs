/*
 * Builds the commodity channel index for the trade chart from three pieces that share the
 * instance's settings. GetSeries makes one series in the indicator's own area, since the
 * constructor sets isSeparateArea and AreaName becomes "Indicator_ChartArea_{id}". GetFormulas
 * writes into that series by the same "IND_{id}_CommodityChannelIndex" name. GetControls binds
 * editors to Period, ViewType, LineColor, LineWidth and ColorAlpha, so series and formula reflect
 * whatever values those properties hold when they are called. Only the XmlElement properties are
 * saved, and the colour is stored through _LineColor.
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
    /// <summary>
    /// Chart indicator for the commodity channel index. It has the same shape as the other
    /// indicators: one series, one formula and bound settings controls.
    /// </summary>
    [Serializable()]
    [Obfuscation(Feature = "all", ApplyToMembers = true)]
    public class CommodityChannelIndex_Indicator : ChartIndicator, IChartIndicator
    {
        /// <summary>
        /// Not saved, but XML loading runs the parameterless constructor, so a loaded instance
        /// still gets this name; ChartIndicator.GetIndicators sorts the menu by it.
        /// </summary>
        [XmlIgnore]
        public string Name { get; private set; }

        /// <summary>
        /// The formula needs at least Period bars before it yields a value.
        /// </summary>
        [XmlIgnore]
        public int minPeriods { get { return this.Period; } }

        /// <summary>
        /// The only formula parameter and also minPeriods; the editor keeps it within 2..50000, but
        /// a value read from XML is not range-checked here.
        /// </summary>
        [XmlElement("Period")]
        public int Period { get; set; }
        /// <summary>
        /// Chooses the chart type in GetSeries; a value loaded from XML outside 0..4 falls back to
        /// FastLine there.
        /// </summary>
        [XmlElement("ViewType")]
        public int ViewType { get; set; }

        /// <summary>
        /// Saved as a packed ARGB int, because Color does not serialize to XML.
        /// </summary>
        [XmlElement("LineColor")]
        public int _LineColor
        {
            get { return this.LineColor.ToArgb(); }
            // Color.FromArgb(int) restores the alpha byte too, so the packed value round-trips the
            // full colour.
            set { this.LineColor = Color.FromArgb(value); }
        }

        [XmlIgnore]
        public Color LineColor { get; set; }
        [XmlElement("LineWidth")]
        public int LineWidth { get; set; }
        [XmlElement("ColorAlpha")]
        public int ColorAlpha { get; set; }
        
        public CommodityChannelIndex_Indicator()
        {
            this.ViewType = 0;
            this.isSeparateArea = true;
            this.Name = "CommodityChannelIndex";
            this.Period = 20;
            // A loaded instance also gets a random colour here first; the _LineColor setter then
            // replaces it with the saved one.
            this.LineColor = this.GetRandomColor();
            this.LineWidth = 1;
            // 100 means fully opaque: GetSeries maps it to alpha 255.
            this.ColorAlpha = 100;
            this.Description = "Формула индекса товарного канала вычисляет среднее отклонение средней цены за день от скользящего среднего. Значение выше 100 показывает, что товар перекупается, а значение ниже -100 показывает, что товар перепродается.";
        }

        /// <summary>
        /// The series Name must match the output string in GetFormulas.
        /// </summary>
        public List<Series> GetSeries()
        {
            List<Series> result = new List<Series>();

            Series ser = new Series();
            SeriesChartType ctype = SeriesChartType.FastLine;
            // The case numbers follow the "Вид графика" combo order. Unknown values stay FastLine.
            switch (this.ViewType)
            {
                case 0:
                    ctype = SeriesChartType.FastLine;
                    break;
                case 1:
                    ctype = SeriesChartType.Column;
                    // In histogram mode LineWidth doubles as the bar width in pixels, e.g.
                    // LineWidth 3 draws 3-pixel bars.
                    ser.CustomProperties = "PixelPointWidth=" + this.LineWidth.ToString();
                    break;
                case 2:
                    ctype = SeriesChartType.Column;
                    ser.CustomProperties = "MaxPixelPointWidth=20";
                    break;
                case 3:
                    ctype = SeriesChartType.Area;
                    break;
                case 4:
                    ctype = SeriesChartType.FastPoint;
                    ser.MarkerStyle = MarkerStyle.Circle;
                    // In point mode LineWidth is reused as the marker size.
                    ser.MarkerSize = this.LineWidth;
                    break;
            }

            // Because isSeparateArea is true this is "Indicator_ChartArea_{id}", so a chart area
            // of that name has to exist for the series to be drawn.
            ser.ChartArea = this.AreaName;
            ser.ChartType = ctype;
            // Maps a 0..100 percentage to a 0..255 alpha, rounded up: 50 gives 128. ColorAlpha
            // outside 0..100 makes Color.FromArgb throw.
            ser.Color = Color.FromArgb((int)Math.Ceiling(255 * (decimal)0.01 * ColorAlpha), this.LineColor);
            // With no palette the series uses the explicit colour set just above.
            ser.Palette = ChartColorPalette.None;
            ser.BorderWidth = this.LineWidth;
            ser.IsVisibleInLegend = true;
            // Refers to a legend by name, so the chart needs a legend called "Legend1".
            ser.Legend = "Legend1";
            ser.Name = string.Format("IND_{0}_CommodityChannelIndex", this.id);
            // Index-based X spacing hides time gaps between bars.
            ser.IsXValueIndexed = true;
            ser.YAxisType = AxisType.Primary;
            ser.XValueType = ChartValueType.DateTime;
            ser.YValueType = ChartValueType.Double;
            // The header comes from ToString, e.g. "CCI (20)"; #VALX and #VALY are chart keywords
            // replaced by the point's X, formatted as a date, and its Y.
            ser.ToolTip = this.ToString() + "\nВремя: #VALX{dd.MM.yyyy HH:mm:ss}  \nЗначение: #VALY";

            result.Add(ser);

            return result;
        }

        public List<FormulaInfo> GetFormulas()
        {
            List<FormulaInfo> result = new List<FormulaInfo>();

            FinancialFormula fn = FinancialFormula.CommodityChannelIndex;
            // Period is the sole parameter, e.g. "20".
            string prms = string.Format("{0}", this.Period);
            // The three Price Y values are passed in this order.
            string inputs = "Price:Y,Price:Y2,Price:Y4";
            // The ":Y" suffix writes the result into the first Y value of the series built in
            // GetSeries.
            string outputs = string.Format("IND_{0}_CommodityChannelIndex:Y", this.id);

            FormulaInfo fi = new FormulaInfo(fn, prms, inputs, outputs);

            result.Add(fi);

            return result;
        }

        /// <summary>
        /// Labels are the dictionary keys and must stay unique, or Add throws.
        /// </summary>
        public Dictionary<string, System.Windows.Forms.Control> GetControls()
        {
            Dictionary<string, System.Windows.Forms.Control> controls = new Dictionary<string, System.Windows.Forms.Control>();

            System.Windows.Forms.NumericUpDown _Period = new System.Windows.Forms.NumericUpDown
            {
                Name = "Period",
                Tag = "Group=params",
                DecimalPlaces = 0,
                Increment = 1,
                Minimum = 2,
                Maximum = 50000,
                Width = 60
            };
            // Formatting converts between the decimal Value and the int Period.
            _Period.DataBindings.Add("Value", this, "Period", true);
            controls.Add("Кол-во периодов:", _Period);

            System.Windows.Forms.ComboBox _cbChartsType = new System.Windows.Forms.ComboBox
            {
                Name = "ViewType",
                Tag = "Group=style",
                DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList,
                Width = 112
            };
            _cbChartsType.Items.AddRange(new object[]
            {
                "Линии",
                "Гистограммы",
                "Столбцы",
                "Область",
                "Точки"
            });
            // OnPropertyChanged pushes each new selection into ViewType at once.
            _cbChartsType.DataBindings.Add("SelectedIndex", this, "ViewType", false, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged);
            controls.Add("Вид графика:", _cbChartsType);

            TextBox _LineColor = new TextBox
            {
                Name = "LineColor",
                Tag = "Group=style, ColorSelector=1",
                ReadOnly = true,
                Width = 60,
                TabStop = false,
                Text = "",
                BackColor = Color.White
            };
            // The colour is shown as the box background; OnPropertyChanged sends a changed
            // BackColor back into LineColor immediately.
            _LineColor.DataBindings.Add("BackColor", this, "LineColor", false, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged);
            controls.Add("Цвет:", _LineColor);

            System.Windows.Forms.NumericUpDown _LineWidth = new System.Windows.Forms.NumericUpDown
            {
                Name = "LineWidth",
                Tag = "Group=style",
                DecimalPlaces = 0,
                Increment = 1,
                Minimum = 1,
                Maximum = 10,
                Width = 60
            };
            _LineWidth.DataBindings.Add("Value", this, "LineWidth", true);
            // One control serves line width, histogram bar width and marker size, depending on
            // ViewType.
            controls.Add("Размер", _LineWidth);

            System.Windows.Forms.NumericUpDown _ColorAlpha = new System.Windows.Forms.NumericUpDown
            {
                Name = "ColorAlpha",
                Tag = "Group=style",
                DecimalPlaces = 0,
                Increment = 1,
                Minimum = 0,
                Maximum = 100,
                Width = 60
            };
            _ColorAlpha.DataBindings.Add("Value", this, "ColorAlpha", true);
            // 0 gives a fully transparent series and 100 an opaque one through the mapping in
            // GetSeries.
            controls.Add("Прозрачность:", _ColorAlpha);

            return controls;
        }

        public override string ToString()
        {
            // Also used as the tooltip header, so changing the format changes every tooltip.
            return string.Format("CCI ({0})", this.Period);
        }

        /// <summary>
        /// Shallow copy; reference members are shared.
        /// </summary>
        public IChartIndicator Clone()
        {
            // MemberwiseClone copies id as well, so the copy's series and formula names are the
            // same as the original's, and both copies share one AreaParams dictionary.
            return (IChartIndicator)this.MemberwiseClone();
        }
    }
}
