/*
 * Defines an Ease of Movement indicator drawn in a separate chart area. It creates one output
 * series whose chart type depends on ViewType, and asks FinancialFormula.EaseOfMovement to fill
 * that series from the price and volume series. It also builds WinForms editors bound to its style
 * settings. The series name from GetSeries and the output string from GetFormulas both use
 * IND_{id}_EaseOfMovement and must stay identical.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Reflection;
using System.Security.Permissions;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using System.Xml.Serialization;

namespace IxriLia.Components.Charting
{
	[Serializable, Obfuscation(Feature = "all", ApplyToMembers = true)]
	public class EaseOfMovement_Indicator : ChartIndicator, IChartIndicator
	{
		#region Powers 
		[XmlIgnore]
		public string Name { get; private set; }
		[XmlIgnore]
		public int minPeriods { get { return 14; } }

		public int ViewType { get; set; }

		/// <summary>
		/// Stores LineColor in XML as its ARGB int, because the Color property itself is
		/// XML-ignored.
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
		/// <summary>
		/// Opacity percentage from 0 to 100, turned into an alpha byte in GetSeries. The default
		/// 100 gives 255, which is fully opaque.
		/// </summary>
		public int ColorAlpha { get; set; }
		#endregion

		public EaseOfMovement_Indicator()
		{
			isSeparateArea = true;

			Name = "EaseOfMovement";
			LineColor = GetRandomColor();
			LineWidth = 1;
			ColorAlpha = 100;

			Description = "Формула свободы движения использует цену закрытия и объем " +
			"для измерения силы ценового тренда. Значение, близкое к нулю, указывает на малую " +
			"подвижность цен, большое положительное значение сообщает, что цены могут легко " +
			"подниматься, а большое отрицательное — что цены могут легко снижаться.";
		}
		/// <summary>
		/// ViewType picks the chart type: 0 lines, 1 columns LineWidth pixels wide, 2 columns
		/// capped at 20 pixels, 3 area, and 4 circle markers of LineWidth size. Any other value
		/// keeps FastLine.
		/// </summary>
		public List<Series> GetSeries()
		{
			List<Series> result = new List<Series>();

			Series series1 = new Series();
			SeriesChartType charttype = SeriesChartType.FastLine;
			switch (ViewType)
			{
				case 0:
					{
						charttype = SeriesChartType.FastLine;
						break;
					}
				case 1:
					{
						charttype = SeriesChartType.Column;
						// PixelPointWidth fixes each column's width in pixels, so LineWidth 3
						// gives 3-pixel bars.
						series1.CustomProperties = "PixelPointWidth=" + LineWidth;
						break;
					}
				case 2:
					{
						charttype = SeriesChartType.Column;
						series1.CustomProperties = "MaxPixelPointWidth=20";
						break;
					}
				case 3:
					{
						charttype = SeriesChartType.Area;
						break;
					}
				case 4:
					{
						charttype = SeriesChartType.FastPoint;
						series1.MarkerStyle = MarkerStyle.Circle;
						series1.MarkerSize = LineWidth;
						break;
					}
			}

			series1.ChartArea = this.AreaName;
			series1.ChartType = charttype;
			// Ceiling(2.55 * ColorAlpha) maps 0 to 100 onto 0 to 255, so 50 gives 127.5, rounded
			// up to 128. The editor's 100 cap keeps the result within the byte range.
			series1.Color = Color.FromArgb(
				(int)Math.Ceiling(((decimal)2.55) * this.ColorAlpha), this.LineColor);
			series1.Palette = ChartColorPalette.None;
			series1.BorderWidth = LineWidth;
			series1.IsVisibleInLegend = true;
			series1.Legend = "Legend1";
			// Must match the output string in GetFormulas, or the formula result has nowhere to
			// go.
			series1.Name = string.Format("IND_{0}_EaseOfMovement", id);
			series1.IsXValueIndexed = true;
			series1.YAxisType = AxisType.Primary;

			series1.XValueType = ChartValueType.DateTime;
			series1.YValueType = ChartValueType.Double;
			series1.ToolTip = ToString() +
				"\nВремя: #VALX{dd.MM.yyyy HH:mm:ss}  \nЗначение: #VALY";

			result.Add(series1);

			return result;
		}
		public List<FormulaInfo> GetFormulas()
		{
			List<FormulaInfo> formulas = new List<FormulaInfo>();

			FinancialFormula formula_name = FinancialFormula.EaseOfMovement;
			string parameters_list = string.Empty;
			// Reads two Y values of the Price series plus the Volume series. The formula takes no
			// parameters, so the parameter string stays empty.
			string source_data_series = "Price:Y,Price:Y2,Volume";
			string output_series = string.Format("IND_{0}_EaseOfMovement:Y", id);

			FormulaInfo formula = new FormulaInfo(formula_name, parameters_list, source_data_series, output_series);
			formulas.Add(formula);

			return formulas;
		}
		public Dictionary<string, Control> GetControls()
		{
			Dictionary<string, Control> controls = new Dictionary<string, Control>();

			#region Вид отображения
			ComboBox cmbViewType = new ComboBox
			{
				Name = "ViewType",
				Tag = "Group=style",
				DropDownStyle = ComboBoxStyle.DropDownList,
				Width = 112,
			};
			// Item order must match the ViewType switch in GetSeries, because the selected index
			// is stored as ViewType.
			cmbViewType.Items.AddRange(new object[] { "Линии", "Гистограммы", "Столбцы", "Область", "Точки" });
			// Items are added before binding so the stored index exists, and OnPropertyChanged
			// applies a selection at once.
			cmbViewType.DataBindings.Add("SelectedIndex", this, "ViewType", false, DataSourceUpdateMode.OnPropertyChanged);

			controls.Add("Вид графика:", cmbViewType);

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

			controls.Add("Цвет:", txtLineColor);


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
			// One value serves as line width, column pixel width in view 1 and marker size in view
			// 4, hence the general size label.
			controls.Add("Размер", numLineWidth);


			NumericUpDown numBackgroundColorAlpha = new NumericUpDown
			{
				Name = "ColorAlpha",
				Tag = "Group=style",
				DecimalPlaces = 0,
				Increment = 1,
				Minimum = 0,
				Maximum = 100,
				Width = 60,
			};
			numBackgroundColorAlpha.DataBindings.Add("Value", this, "ColorAlpha", true);
			controls.Add("Прозрачность:", numBackgroundColorAlpha);
			#endregion
			return controls;
		}

		public override string ToString()
		{
			return "EaseOfMovement";
		}

		/// <summary>
		/// Shallow copy of all fields, inherited ones included.
		/// </summary>
		public IChartIndicator Clone()
		{
			return (IChartIndicator)this.MemberwiseClone();
		}

	}
}
