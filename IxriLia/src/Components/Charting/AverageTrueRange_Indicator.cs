/*
 * Describes an Average True Range study for a WinForms chart. It holds the period and the drawing
 * style, and turns them into one display series and one FinancialFormula request that fills that
 * series. It also builds bound editor controls for changing those settings. The series name in
 * GetSeries and the output string in GetFormulas are both built from id, so the formula result
 * reaches the series only while the two formats agree. Period, ViewType, the colour (as an ARGB
 * int), LineWidth and ColorAlpha are written to XML, while Name and Description come from the
 * constructor each time an instance is created.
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
    public class AverageTrueRange_Indicator : ChartIndicator, IChartIndicator
    {
        /// <summary>
        /// The private setter and XmlIgnore leave the constructor as the only place that sets Name,
        /// including when an instance is created for loading from XML.
        /// </summary>
        [XmlIgnore]
        public string Name { get; private set; }

        /// <summary>
        /// Reports Period as the bar count this study needs, so it is 20 with the defaults.
        /// </summary>
        [XmlIgnore]
        public int minPeriods { get { return this.Period; } }

        [XmlElement("Period")]
        public int Period { get; set; }
        [XmlElement("ViewType")]
        public int ViewType { get; set; }

        /// <summary>
        /// The colour is stored only through this int, because LineColor is XML-ignored. ToArgb
        /// packs alpha and RGB into one value on save, and FromArgb restores it on load, replacing
        /// the random colour the constructor picked.
        /// </summary>
        [XmlElement("LineColor")]
        public int _LineColor
        {
            get { return this.LineColor.ToArgb(); }
            set { this.LineColor = Color.FromArgb(value); }
        }

        [XmlIgnore]
        public Color LineColor { get; set; }
        [XmlElement("LineWidth")]
        public int LineWidth { get; set; }
        [XmlElement("ColorAlpha")]
        public int ColorAlpha { get; set; }
        
        public AverageTrueRange_Indicator()
        {
            this.ViewType = 0;
            this.isSeparateArea = true;
            this.Name = "AverageTrueRange";
            this.Period = 20;
            this.LineColor = this.GetRandomColor();
            this.LineWidth = 1;
            this.ColorAlpha = 100;
            this.Description = "Формула среднего истинного диапазона регистрирует максимальные значения из следующих трех разностей, а затем вычисляет скользящее среднее результирующего ряда данных.\r\n\r\n● Разность между высокой ценой и низкой ценой за предыдущий день.\r\n● Разность между ценой закрытия за предыдущий день и высокой ценой за текущий день.\r\n● Разность между ценой закрытия за предыдущий день и низкой ценой за текущий день.\r\n\r\nИндикатор среднего истинного диапазона служит хорошей мерой состояния рынка. Высокое значение часто указывает на панические продажи, ведущие на дно рынка. Низкое значение часто указывает на пик рынка.";
        }

        /// <summary>
        /// Builds the single series that receives the ATR values. A ViewType outside 0–4 matches no
        /// case and keeps FastLine with no custom properties.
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
                    // LineWidth doubles as the bar width in pixels here, as the marker size in
                    // case 4 and as BorderWidth below.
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
                    ser.MarkerSize = this.LineWidth;
                    break;
            }

            ser.ChartArea = this.AreaName;
            ser.ChartType = ctype;
            // ColorAlpha is a percentage turned into an alpha byte and rounded up, so 100 gives
            // 255 and 50 gives 127.5, which becomes 128. It must stay within 0–100, since
            // Color.FromArgb throws for an alpha outside 0–255.
            ser.Color = Color.FromArgb((int)Math.Ceiling(255 * (decimal)0.01 * ColorAlpha), this.LineColor);
            ser.Palette = ChartColorPalette.None;
            ser.BorderWidth = this.LineWidth;
            ser.IsVisibleInLegend = true;
            ser.Legend = "Legend1";
            ser.Name = string.Format("IND_{0}_ATR", this.id);
            // Points are placed by index rather than by their DateTime X value, so gaps in time
            // leave no empty space on the axis.
            ser.IsXValueIndexed = true;
            ser.YAxisType = AxisType.Primary;
            ser.XValueType = ChartValueType.DateTime;
            ser.YValueType = ChartValueType.Double;
            ser.ToolTip = this.ToString() + "\nВремя: #VALX{dd.MM.yyyy HH:mm:ss}  \nЗначение: #VALY";

            result.Add(ser);

            return result;
        }

        /// <summary>
        /// Requests AverageTrueRange over Period bars from Y, Y2 and Y4 of the series named Price.
        /// By the price-field mapping in the DPO indicator, these are High, Low and Close.
        /// </summary>
        public List<FormulaInfo> GetFormulas()
        {
            List<FormulaInfo> result = new List<FormulaInfo>();

            FinancialFormula fn = FinancialFormula.AverageTrueRange;
            string prms = string.Format("{0}", this.Period);
            string inputs = "Price:Y,Price:Y2,Price:Y4";
            string outputs = string.Format("IND_{0}_ATR:Y", this.id);

            FormulaInfo fi = new FormulaInfo(fn, prms, inputs, outputs);

            result.Add(fi);

            return result;
        }

        /// <summary>
        /// Returns one editor per setting, keyed by its caption. Dictionary.Add throws on a
        /// duplicate key, so captions must stay distinct.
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
            // Formatting is enabled so the decimal Value converts to the int property. With the
            // default update mode, the change is written back when the control validates.
            _Period.DataBindings.Add("Value", this, "Period", true);
            controls.Add("Кол-во периодов:", _Period);

            System.Windows.Forms.ComboBox _cbChartsType = new System.Windows.Forms.ComboBox
            {
                Name = "ViewType",
                Tag = "Group=style",
                DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList,
                Width = 112
            };
            // Item order must match the ViewType switch in GetSeries, from index 0 (line) to 4
            // (points).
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
            return string.Format("ATR ({0})", this.Period);
        }

        /// <summary>
        /// Makes a shallow copy of every field, including those of the base class. The copy keeps
        /// the same id, so its series name and formula output equal the original's.
        /// </summary>
        public IChartIndicator Clone()
        {
            return (IChartIndicator)this.MemberwiseClone();
        }
    }
}
