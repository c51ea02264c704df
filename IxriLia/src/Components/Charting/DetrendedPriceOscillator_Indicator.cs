/*
 * Describes a Detrended Price Oscillator study for a WinForms chart. It turns a period and a
 * chosen price field into one FinancialFormula request, and turns the style settings into the
 * series that receives the result. PriceField is an index shared by the editor combo and the input
 * switch in GetFormulas. Because of that, the combo's item order and the switch cases must change
 * together. Persisted settings go to XML as elements, with the colour kept as an ARGB int. Display
 * editors are bound directly to this object's properties, so edits land in the same fields that
 * GetSeries and GetFormulas read next.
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
    [Serializable()]
    [Obfuscation(Feature = "all", ApplyToMembers = true)]
    public class DetrendedPriceOscillator_Indicator : ChartIndicator, IChartIndicator
    {
        [XmlIgnore]
        public string Name { get; private set; }

        /// <summary>
        /// Equals Period alone, since the oscillator has a single averaging window.
        /// </summary>
        [XmlIgnore]
        public int minPeriods { get { return this.Period; } }

        [XmlElement("Period")]
        public int Period { get; set; }
        /// <summary>
        /// Index of the price used as formula input: 0 Open, 1 High, 2 Low, 3 Close, 4 Typical, 5
        /// Median. The mapping is set by the switch in GetFormulas.
        /// </summary>
        [XmlElement("PriceField")]
        public int PriceField { get; set; }
        [XmlElement("ViewType")]
        public int ViewType { get; set; }

        [XmlElement("LineColor")]
        public int _LineColor
        {
            // Stores the colour as one packed ARGB int, because LineColor itself is excluded from
            // XML.
            get { return this.LineColor.ToArgb(); }
            set { this.LineColor = Color.FromArgb(value); }
        }

        [XmlIgnore]
        public Color LineColor { get; set; }
        [XmlElement("LineWidth")]
        public int LineWidth { get; set; }
        [XmlElement("ColorAlpha")]
        public int ColorAlpha { get; set; }
        
        public DetrendedPriceOscillator_Indicator()
        {
            this.ViewType = 0;
            this.isSeparateArea = true;
            this.Name = "DetrendedPriceOscillator";
            this.Period = 20;
            // Index 3 selects Close, which is also the input the switch falls back to.
            this.PriceField = 3;
            this.LineColor = this.GetRandomColor();
            this.LineWidth = 1;
            this.ColorAlpha = 100;
            this.Description = "Формула бестрендового ценового осциллятора вычисляет разность между дневной ценой и скользящим средним. Это полезно для определения циклов и уровней цены перекупки и перепродажи.";
        }

        /// <summary>
        /// Builds the single output series. Its style comes from ViewType, LineWidth, LineColor and
        /// ColorAlpha.
        /// </summary>
        public List<Series> GetSeries()
        {
            List<Series> result = new List<Series>();

            Series ser = new Series();
            SeriesChartType ctype = SeriesChartType.FastLine;
            switch (this.ViewType)
            {
                case 0:
                    ctype = SeriesChartType.FastLine;
                    break;
                case 1:
                    ctype = SeriesChartType.Column;
                    ser.CustomProperties = "PixelPointWidth=" + this.LineWidth.ToString();
                    break;
                case 2:
                    ctype = SeriesChartType.Column;
                    // Bars in the "Столбцы" view are capped at 20 pixels wide, while the histogram
                    // view above sizes them from LineWidth.
                    ser.CustomProperties = "MaxPixelPointWidth=20";
                    break;
                case 3:
                    ctype = SeriesChartType.Area;
                    break;
                case 4:
                    ctype = SeriesChartType.FastPoint;
                    ser.MarkerStyle = MarkerStyle.Circle;
                    ser.MarkerSize = this.LineWidth;
                    break;
            }

            ser.ChartArea = this.AreaName;
            ser.ChartType = ctype;
            // Converts the 0–100 percentage to an alpha byte, rounded up, so 30 gives 76.5 and
            // becomes 77. The RGB part still comes from LineColor.
            ser.Color = Color.FromArgb((int)Math.Ceiling(255 * (decimal)0.01 * ColorAlpha), this.LineColor);
            // With no palette, the chart uses the explicit Color set above.
            ser.Palette = ChartColorPalette.None;
            ser.BorderWidth = this.LineWidth;
            ser.IsVisibleInLegend = true;
            ser.Legend = "Legend1";
            // This name must match the output string in GetFormulas, or the computed values will
            // not reach this series.
            ser.Name = string.Format("IND_{0}_DetrendedPriceOscillator", this.id);
            ser.IsXValueIndexed = true;
            ser.YAxisType = AxisType.Primary;
            ser.XValueType = ChartValueType.DateTime;
            ser.YValueType = ChartValueType.Double;
            ser.ToolTip = this.ToString() + "\nВремя: #VALX{dd.MM.yyyy HH:mm:ss}  \nЗначение: #VALY";

            result.Add(ser);

            return result;
        }

        /// <summary>
        /// Builds one DetrendedPriceOscillator request over Period bars. For example, with defaults
        /// and id 7 it uses parameters "20", input "Price:Y4" and output
        /// "IND_7_DetrendedPriceOscillator:Y".
        /// </summary>
        public List<FormulaInfo> GetFormulas()
        {
            List<FormulaInfo> result = new List<FormulaInfo>();

            FinancialFormula fn = FinancialFormula.DetrendedPriceOscillator;
            string prms = string.Format("{0}", this.Period);
            // Y4 (Close) is the starting value, so a PriceField outside 0–5 matches no case and
            // still reads Close.
            string inputs = "Price:Y4";
            switch (this.PriceField)
            {
                case 0:
                    inputs = "Price:Y3";
                    break;
                case 1:
                    inputs = "Price:Y1";
                    break;
                case 2:
                    inputs = "Price:Y2";
                    break;
                case 3:
                    inputs = "Price:Y4";
                    break;
                case 4:
                    // Typical and Median are read from the first Y value of separate series named
                    // Price_Typical and Price_Median, not from Price.
                    inputs = "Price_Typical:Y";
                    break;
                case 5:
                    inputs = "Price_Median:Y";
                    break;
            }
            string outputs = string.Format("IND_{0}_DetrendedPriceOscillator:Y", this.id);

            FormulaInfo fi = new FormulaInfo(fn, prms, inputs, outputs);

            result.Add(fi);

            return result;
        }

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
            // The Minimum of 2 keeps the period from going below two bars.
            _Period.DataBindings.Add("Value", this, "Period", true);
            controls.Add("Кол-во периодов:", _Period);

            System.Windows.Forms.ComboBox _cbPriceFields = new System.Windows.Forms.ComboBox
            {
                Name = "PriceField",
                Tag = "Group=params",
                DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList,
                Width = 112
            };
            // Item order must follow the PriceField switch in GetFormulas, because the binding
            // stores SelectedIndex directly.
            _cbPriceFields.Items.AddRange(new object[]
            {
                "Open",
                "High",
                "Low",
                "Close",
                "Typical",
                "Median"
            });
            // SelectedIndex is written back on every change, so PriceField updates as soon as a
            // new item is picked.
            _cbPriceFields.DataBindings.Add("SelectedIndex", this, "PriceField", false, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged);
            controls.Add("Поле цены:", _cbPriceFields);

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
            // This box is read-only and skipped in tab order. It shows LineColor only through its
            // bound BackColor.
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
            controls.Add("Прозрачность:", _ColorAlpha);

            return controls;
        }

        public override string ToString()
        {
            // Used as the first line of the series tooltip, for example "DPO (20)".
            return string.Format("DPO ({0})", this.Period);
        }

        /// <summary>
        /// Shallow copy that keeps the same id, so it produces the same series and output names as
        /// the original.
        /// </summary>
        public IChartIndicator Clone()
        {
            return (IChartIndicator)this.MemberwiseClone();
        }
    }
}
