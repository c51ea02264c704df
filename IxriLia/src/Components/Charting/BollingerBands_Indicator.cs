/*
 * Defines a Bollinger Bands overlay for a System.Windows.Forms.DataVisualization.Charting chart.
 * It holds the indicator settings, creates the empty Series the bands will fill, builds the
 * FinancialFormula request that fills them, and builds WinForms editors bound to its settings.
 * GetSeries and GetFormulas must see the same ViewType, because the series names one creates are
 * the output targets the other writes into. The editors write straight back into this object's
 * properties through data binding.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Reflection;
using System.Security.Permissions;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using System.Xml.Serialization;

namespace IxriLia.Components.Charting
{
	/// <summary>
	/// Settings persist through XmlSerializer. Each Color property is ignored and stored as an ARGB
	/// int, and Name and minPeriods stay out of the XML.
	/// </summary>
	[Serializable, Obfuscation(Feature = "all", ApplyToMembers = true)]
	public class BollingerBands_Indicator : ChartIndicator, IChartIndicator
	{
		#region Powers

		[XmlIgnore]
		public string Name { get; private set; }
		/// <summary>
		/// The minimum bar count follows the user's Period, so a longer period needs more data
		/// before the bands appear.
		/// </summary>
		[XmlIgnore]
		public int minPeriods { get { return Period; } }

		public int ViewType { get; set; }
		public int Period { get; set; }
		/// <summary>
		/// Multiplier passed as the second BollingerBands parameter. The editor allows 0.01 to 100
		/// with two decimals.
		/// </summary>
		public decimal StdDev { get; set; }
		/// <summary>
		/// Index of the price-field combo item (0 Open through 5 Median). GetFormulas turns it into
		/// an input-series reference, and any value outside 0 to 5 falls back to Price:Y.
		/// </summary>
		public int PriceField { get; set; }

		/// <summary>
		/// XmlSerializer cannot write a Color, so LineColor travels as this ARGB int. On load,
		/// FromArgb rebuilds the same ARGB value but not the named-color identity.
		/// </summary>
		[XmlElement("LineColor")]
		public int _LineColor
		{
			get { return LineColor.ToArgb(); }
			set { LineColor = System.Drawing.Color.FromArgb(value); }
		}
		[XmlIgnore]
		public Color LineColor { get; set; }
		public int LineWidth { get; set; }

		[XmlElement("BackgroundColor")]
		public int _BackgroundColor
		{
			get { return BackgroundColor.ToArgb(); }
			set { BackgroundColor = System.Drawing.Color.FromArgb(value); }
		}
		[XmlIgnore]
		public Color BackgroundColor { get; set; }
		/// <summary>
		/// Fill opacity as a percentage from 0 to 100, which GetSeries scales to a 0 to 255 alpha
		/// byte.
		/// </summary>
		public int BackgroundColorAlpha { get; set; }
		#endregion
		/// <summary>
		/// Defaults must lie inside the editor ranges in GetControls (Period 2 to 50000, StdDev
		/// 0.01 to 100, alpha 0 to 100), because a bound NumericUpDown throws when given a Value
		/// outside Minimum..Maximum.
		/// </summary>
		public BollingerBands_Indicator()
		{
			isSeparateArea = false;

			Name = "BollingerBands";
			Period = 20;
			StdDev = 2;
			// Index 3 selects Close in the price-field combo.
			PriceField = 3;

			ViewType = 0;
			LineColor = Color.LightSeaGreen;
			LineWidth = 1;
			BackgroundColor = Color.PowderBlue;
			BackgroundColorAlpha = 30;

			Description = "Формула полос Боллинджера вычисляет стандартное отклонение " +
			"от простого скользящего среднего данных в верхнюю и нижнюю сторону. Поскольку стандартное отклонение служит мерой непостоянства, " +
			"высокое стандартное отклонение указывает на переменчивый рынок, а малое стандартное отклонение указывает на спокойный рынок.";
		}
		/// <summary>
		/// When ViewType is 1, returns one Range series holding both bands; every other value
		/// produces two FastLine series. The names built here are the targets that GetFormulas
		/// writes into.
		/// </summary>
		public List<Series> GetSeries()
		{
			List<Series> result = new List<Series>();

			if (ViewType == 1)
			{
				Series series1 = new Series();
				series1.BorderColor = LineColor;
				series1.ChartArea = this.AreaName;
				series1.ChartType = SeriesChartType.Range;
				// Maps the percentage to an alpha byte: 30 gives Ceiling(76.5) = 77, and 100 gives
				// 255. The editor caps the percentage at 100 so the byte stays within what
				// Color.FromArgb accepts.
				series1.Color = Color.FromArgb(
					(int)Math.Ceiling(((decimal)2.55) * this.BackgroundColorAlpha), this.BackgroundColor);
				series1.BorderWidth = LineWidth;
				series1.Legend = "Legend1";
				series1.MarkerStep = 10;
				// Must equal the name in the range-mode output string of GetFormulas, or the
				// formula has no series to fill.
				series1.Name = string.Format("IND_{0}_BollingerBands", id);
				series1.IsXValueIndexed = true;
				series1.YAxisType = AxisType.Primary;

				series1.XValueType = ChartValueType.DateTime;
				series1.YValueType = ChartValueType.Double;
				// A Range point needs two Y values, and the formula fills Y and Y2 of this single
				// series.
				series1.YValuesPerPoint = 2;
				// Starts with ToString, e.g. "BollingerBands (20,2.00)", followed by chart
				// keywords that are replaced per point with the time and both Y values.
				series1.ToolTip = ToString() +
				"\nВремя: #VALX{dd.MM.yyyy HH:mm:ss}  \nЗначение #1: #VALY " +
				"\nЗначение #2: #VALY2";
				result.Add(series1);
			}
			else
			{
				Series series1 = new Series();
				series1.ChartArea = this.AreaName;
				series1.ChartType = SeriesChartType.FastLine;
				series1.Color = LineColor;
				series1.Palette = ChartColorPalette.BrightPastel;
				series1.BorderWidth = LineWidth;
				series1.IsVisibleInLegend = true;
				series1.Legend = "Legend1";
				// The line1 and line2 names must match the two-line output string in GetFormulas.
				series1.Name = string.Format("IND_{0}_BollingerBands_line1", id);
				series1.IsXValueIndexed = true;
				series1.YAxisType = AxisType.Primary;

				series1.XValueType = ChartValueType.DateTime;
				series1.YValueType = ChartValueType.Double;
				series1.ToolTip = ToString() +
					"\nВремя: #VALX{dd.MM.yyyy HH:mm:ss}  \nЗначение: #VALY";

				result.Add(series1);

				Series series2 = new Series();
				series2.ChartArea = this.AreaName;
				series2.ChartType = SeriesChartType.FastLine;
				series2.Color = LineColor;
				series2.Palette = ChartColorPalette.BrightPastel;
				series2.BorderWidth = LineWidth;
				series2.IsVisibleInLegend = true;
				series2.Legend = "Legend1";
				series2.Name = string.Format("IND_{0}_BollingerBands_line2", id);
				series2.IsXValueIndexed = true;
				series2.YAxisType = AxisType.Primary;

				series2.XValueType = ChartValueType.DateTime;
				series2.YValueType = ChartValueType.Double;
				series2.ToolTip = ToString() +
					"\nВремя: #VALX{dd.MM.yyyy HH:mm:ss}  \nЗначение: #VALY";

				result.Add(series2);
			}
			return result;
		}
		/// <summary>
		/// Builds a single BollingerBands request whose output names resolve only against series
		/// that GetSeries created for the same ViewType.
		/// </summary>
		public List<FormulaInfo> GetFormulas()
		{
			List<FormulaInfo> formulas = new List<FormulaInfo>();

			// Invariant culture keeps the decimal point a dot so it cannot be confused with the
			// comma between parameters. Period 20 and StdDev 2 give "20,2", and StdDev 2.5 gives
			// "20,2.5".
			string parameters = string.Format("{0},{1}", Period, StdDev.ToString("G", CultureInfo.InvariantCulture));
			string inputSeries = "Price:Y";
			// The case order follows the combo items Open, High, Low, Close, Typical, Median, so
			// reordering either side changes which price feeds the bands.
			switch (PriceField)
			{
				case 0: inputSeries = "Price:Y3"; break;
				case 1: inputSeries = "Price:Y1"; break;
				case 2: inputSeries = "Price:Y2"; break;
				case 3: inputSeries = "Price:Y4"; break;
				case 4: inputSeries = "Price_Typical:Y"; break;
				case 5: inputSeries = "Price_Median:Y"; break;
			}
			string outputSeries = string.Empty;
			// In range mode both bands go into Y and Y2 of one series; otherwise each band goes
			// into Y of its own line. For id 7 the two-line string is
			// IND_7_BollingerBands_line1:Y,IND_7_BollingerBands_line2:Y.
			if (ViewType == 1)
			{
				outputSeries = string.Format(
					"IND_{0}_BollingerBands:Y,IND_{0}_BollingerBands:Y2",
					id);
			}
			else
			{
				outputSeries = string.Format(
					"IND_{0}_BollingerBands_line1:Y,IND_{0}_BollingerBands_line2:Y",
					id);
			}

			FormulaInfo formula = new FormulaInfo(FinancialFormula.BollingerBands, parameters, inputSeries, outputSeries);
			formulas.Add(formula);

			return formulas;
		}
		/// <summary>
		/// Returns editors keyed by label text, so labels must stay unique because Dictionary.Add
		/// throws on a duplicate key. Each control is bound to a property of this instance, and its
		/// Tag string carries a group name plus a ColorSelector flag on color fields.
		/// </summary>
		public Dictionary<string, Control> GetControls()
		{
			Dictionary<string, Control> controls = new Dictionary<string, Control>();

			NumericUpDown numPeriod = new NumericUpDown
			{
				Name = "Period",
				Tag = "Group=params",
				DecimalPlaces = 0,
				Increment = 1,
				Minimum = 2,
				Maximum = 50000,
				Width = 60,
			};
			// formattingEnabled lets the binding convert between the control's decimal Value and
			// the int property.
			numPeriod.DataBindings.Add("Value", this, "Period", true);
			controls.Add("Кол-во периодов:", numPeriod);

			NumericUpDown numStdDev = new NumericUpDown
			{
				Name = "StdDev",
				Tag = "Group=params",
				DecimalPlaces = 2,
				Increment = (decimal)0.01,
				Minimum = (decimal)0.01,
				Maximum = 100,
				Width = 60,
			};
			// The 0.01 minimum keeps the multiplier above zero.
			numStdDev.DataBindings.Add("Value", this, "StdDev", true);
			controls.Add("Отклонения:", numStdDev);

			ComboBox cmbPriceField = new ComboBox
			{
				Name = "PriceField",
				Tag = "Group=params",
				DropDownStyle = ComboBoxStyle.DropDownList,
				Width = 112,
			};
			// Items are added before SelectedIndex is bound so that the bound index already
			// exists. Their order must match the switch in GetFormulas.
			cmbPriceField.Items.AddRange(new object[] { "Open", "High", "Low", "Close", "Typical", "Median" });
			// OnPropertyChanged pushes a new selection into PriceField immediately instead of
			// waiting for validation.
			cmbPriceField.DataBindings.Add("SelectedIndex", this, "PriceField", false, DataSourceUpdateMode.OnPropertyChanged);
			controls.Add("Поле цены:", cmbPriceField);

			ComboBox cmbViewType = new ComboBox
			{
				Name = "ViewType",
				Tag = "Group=style",
				DropDownStyle = ComboBoxStyle.DropDownList,
				Width = 112,
			};
			// Index 0 is the two-line view and index 1 the range view, matching the ViewType == 1
			// checks.
			cmbViewType.Items.AddRange(new object[] { "2 Линии (рек.)", "Диапазон" });
			cmbViewType.DataBindings.Add("SelectedIndex", this, "ViewType", false, DataSourceUpdateMode.OnPropertyChanged);
			controls.Add("Вид графика:", cmbViewType);

			#region Цвет линии
			// A read-only, non-tabbable TextBox whose BackColor is bound to LineColor serves as a
			// color swatch rather than a text field.
			TextBox txtLineColor = new TextBox
			{
				Name = "LineColor",
				Tag = "Group=style, ColorSelector=1",
				ReadOnly = true,
				Width = 60,
				TabStop = false,
				Text = "",
				BackColor = Color.White,
			};
			txtLineColor.DataBindings.Add("BackColor", this, "LineColor", false, DataSourceUpdateMode.OnPropertyChanged);

			controls.Add("Цвет линии:", txtLineColor);


			NumericUpDown numLineWidth = new NumericUpDown
			{
				Name = "LineWidth",
				Tag = "Group=style",
				DecimalPlaces = 0,
				Increment = 1,
				Minimum = 1,
				Maximum = 10,
				Width = 60,
			};
			numLineWidth.DataBindings.Add("Value", this, "LineWidth", true);
			controls.Add("Толщина линии:", numLineWidth);
			#endregion


			#region Цвет заливки
			TextBox txtBackgroundColor = new TextBox
			{
				Name = "BackgroundColor",
				Tag = "Group=style, ColorSelector=1",
				ReadOnly = true,
				Width = 60,
				TabStop = false,
				Text = "",
				BackColor = Color.White,
			};
			txtBackgroundColor.DataBindings.Add("BackColor", this, "BackgroundColor", false, DataSourceUpdateMode.OnPropertyChanged);

			controls.Add("Цвет заливки:", txtBackgroundColor);


			NumericUpDown numBackgroundColorAlpha = new NumericUpDown
			{
				Name = "BackgroundColorAlpha",
				Tag = "Group=style",
				DecimalPlaces = 0,
				Increment = 1,
				Minimum = 0,
				Maximum = 100,
				Width = 60,
			};
			numBackgroundColorAlpha.DataBindings.Add("Value", this, "BackgroundColorAlpha", true);
			controls.Add("Прозрачность:", numBackgroundColorAlpha);
			#endregion
			return controls;
		}

		/// <summary>
		/// Forms the first line of every tooltip. The "F" format with invariant culture shows two
		/// decimals with a dot, so Period 20 and StdDev 2 give "BollingerBands (20,2.00)".
		/// </summary>
		public override string ToString()
		{
			return string.Format("{0} ({1},{2})", "BollingerBands", Period, StdDev.ToString("F", CultureInfo.InvariantCulture));
		}

		/// <summary>
		/// MemberwiseClone makes a shallow copy of all fields, inherited ones included, and any
		/// reference-type field is shared with the original.
		/// </summary>
		public IChartIndicator Clone()
		{
			return (IChartIndicator)this.MemberwiseClone();
		}


	}
}
