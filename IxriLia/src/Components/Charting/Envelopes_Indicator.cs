/*
 * Defines an Envelopes overlay for a System.Windows.Forms.DataVisualization.Charting chart, drawn
 * on the price area. It creates the empty Series for the upper and lower envelope, builds the
 * FinancialFormula.Envelopes request that fills them, and builds WinForms editors bound to its
 * settings. The names created in GetSeries and the output targets in GetFormulas depend on the
 * same ViewType and must agree. Edits made in the editors land directly in this object's
 * properties.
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
	/// Persisted with XmlSerializer, with each Color stored through an ARGB int property and Name
	/// and minPeriods left out.
	/// </summary>
	[Serializable, Obfuscation(Feature = "all", ApplyToMembers = true)]
	public class Envelopes_Indicator : ChartIndicator, IChartIndicator
	{
		#region Powers

		[XmlIgnore]
		public string Name { get; private set; }
		/// <summary>
		/// Minimum bar count follows the Period setting.
		/// </summary>
		[XmlIgnore]
		public int minPeriods { get { return Period; } }

		public int ViewType { get; set; }
		public int Period { get; set; }
		/// <summary>
		/// Passed as the second Envelopes parameter. The editor allows 0.01 to 100 with two
		/// decimals.
		/// </summary>
		public decimal StdDev { get; set; }
		/// <summary>
		/// Combo index from 0 to 5 mapped to an input-series reference in GetFormulas, with values
		/// outside that range falling back to Price:Y.
		/// </summary>
		public int PriceField { get; set; }

		/// <summary>
		/// LineColor is XML-ignored, so it is written as this ARGB int and restored through
		/// FromArgb.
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
		/// Fill opacity percentage from 0 to 100, scaled to an alpha byte in GetSeries.
		/// </summary>
		public int BackgroundColorAlpha { get; set; }
		#endregion
		/// <summary>
		/// Every default lies inside the editor ranges in GetControls, because bound NumericUpDown
		/// controls throw on out-of-range values.
		/// </summary>
		public Envelopes_Indicator()
		{
			isSeparateArea = false;

			Name = "Envelopes";
			Period = 20;
			StdDev = 2;
			PriceField = 3;

			ViewType = 0;
			LineColor = Color.LightSeaGreen;
			LineWidth = 1;
			BackgroundColor = Color.PowderBlue;
			BackgroundColorAlpha = 30;

			Description = "Формула огибающих вычисляет огибающие, расположенные выше и ниже " +
			"скользящего среднего, используя заданное смещение в процентах. Индикатор огибающих " +
			"используется для создания сигналов для покупки и продажи. Можно указать процентное " +
			"значение, по которому формула вычисляет огибающие.";
		}
		public List<Series> GetSeries()
		{
			List<Series> result = new List<Series>();

			// ViewType 1 gives a single Range series; every other value takes the two-line branch.
			if (ViewType == 1)
			{
				Series series1 = new Series();
				series1.BorderColor = LineColor;
				series1.ChartArea = this.AreaName;
				series1.ChartType = SeriesChartType.Range;
				// For example, alpha 30 gives Ceiling(2.55 * 30) = Ceiling(76.5) = 77, and alpha
				// 100 gives 255.
				series1.Color = Color.FromArgb(
					(int)Math.Ceiling(((decimal)2.55) * this.BackgroundColorAlpha), this.BackgroundColor);
				series1.BorderWidth = LineWidth;
				series1.Legend = "Legend1";
				series1.MarkerStep = 10;
				// Must match the range-mode output string in GetFormulas.
				series1.Name = string.Format("IND_{0}_Envelopes", id);
				series1.IsXValueIndexed = true;
				series1.YAxisType = AxisType.Primary;

				series1.XValueType = ChartValueType.DateTime;
				series1.YValueType = ChartValueType.Double;
				// Range points carry two Y values, and the formula fills Y and Y2 of this series.
				series1.YValuesPerPoint = 2;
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
				// The line1 and line2 names pair with the two-line output string in GetFormulas.
				series1.Name = string.Format("IND_{0}_Envelopes_line1", id);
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
				series2.Name = string.Format("IND_{0}_Envelopes_line2", id);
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
		/// Builds a single Envelopes request whose outputs resolve only against series that
		/// GetSeries made for the same ViewType.
		/// </summary>
		public List<FormulaInfo> GetFormulas()
		{
			List<FormulaInfo> formulas = new List<FormulaInfo>();

			// Invariant formatting keeps a dot as the decimal separator so the comma-separated
			// list stays unambiguous: Period 20 with StdDev 2 gives "20,2", and StdDev 1.5 gives
			// "20,1.5".
			string parameters = string.Format("{0},{1}", Period, StdDev.ToString("G", CultureInfo.InvariantCulture));
			string inputSeries = "Price:Y";
			// The case order follows the combo items Open, High, Low, Close, Typical, Median.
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
			// Range mode sends both results to Y and Y2 of one series; otherwise each goes to Y of
			// its own line. For id 3 that string is
			// IND_3_Envelopes_line1:Y,IND_3_Envelopes_line2:Y.
			if (ViewType == 1)
			{
				outputSeries = string.Format(
					"IND_{0}_Envelopes:Y,IND_{0}_Envelopes:Y2",
					id);
			}
			else
			{
				outputSeries = string.Format(
					"IND_{0}_Envelopes_line1:Y,IND_{0}_Envelopes_line2:Y",
					id);
			}

			FormulaInfo formula = new FormulaInfo(FinancialFormula.Envelopes, parameters, inputSeries, outputSeries);
			formulas.Add(formula);

			return formulas;
		}
		/// <summary>
		/// Returns editors keyed by label text, which must stay unique because Dictionary.Add
		/// throws on a duplicate. Each control is bound to a property here, and its Tag carries a
		/// group name and, for colors, a ColorSelector flag.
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
			// formattingEnabled converts the control's decimal Value to the int Period and back.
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
			numStdDev.DataBindings.Add("Value", this, "StdDev", true);
			controls.Add("Отклонения:", numStdDev);

			ComboBox cmbPriceField = new ComboBox
			{
				Name = "PriceField",
				Tag = "Group=params",
				DropDownStyle = ComboBoxStyle.DropDownList,
				Width = 112,
			};
			// Items are added before SelectedIndex is bound, in the order that the switch in
			// GetFormulas expects.
			cmbPriceField.Items.AddRange(new object[] { "Open", "High", "Low", "Close", "Typical", "Median" });
			cmbPriceField.DataBindings.Add("SelectedIndex", this, "PriceField", false, DataSourceUpdateMode.OnPropertyChanged);
			controls.Add("Поле цены:", cmbPriceField);

			ComboBox cmbViewType = new ComboBox
			{
				Name = "ViewType",
				Tag = "Group=style",
				DropDownStyle = ComboBoxStyle.DropDownList,
				Width = 112,
			};
			// Index 0 is two lines and index 1 the range view, matching the ViewType == 1 checks.
			cmbViewType.Items.AddRange(new object[] { "2 Линии (рек.)", "Диапазон" });
			cmbViewType.DataBindings.Add("SelectedIndex", this, "ViewType", false, DataSourceUpdateMode.OnPropertyChanged);
			controls.Add("Вид графика:", cmbViewType);

			#region Цвет линии
			// A read-only, non-tabbable TextBox whose BackColor is bound to LineColor shows the
			// chosen color as a swatch.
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
		/// Forms the tooltip header. Period 20 and StdDev 2 give "Envelopes (20,2.00)", always with
		/// two decimals and a dot.
		/// </summary>
		public override string ToString()
		{
			return string.Format("{0} ({1},{2})", "Envelopes", Period, StdDev.ToString("F", CultureInfo.InvariantCulture));
		}

		/// <summary>
		/// Shallow copy of all fields, so reference-type fields are shared with the original.
		/// </summary>
		public IChartIndicator Clone()
		{
			return (IChartIndicator)this.MemberwiseClone();
		}


	}
}
