/*
 * Defines three chart indicators, MACD, Performance and Rate of Change, that are drawn in their
 * own chart area and built the same way on the Windows Forms charting library. For each one,
 * GetSeries creates an empty output Series named IND_{id}_<kind>. GetFormulas returns a
 * FormulaInfo that makes the library's financial formula read a price series and write into that
 * same name, so the two methods must agree on the name. GetControls builds editors data-bound to
 * the indicator's own properties, so user edits change the values the next GetSeries and
 * GetFormulas calls read. Settings persist through XML serialization, where colours travel as ARGB
 * integers and Name is restored by the constructor.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using System.Xml.Serialization;
using System.Reflection;

namespace IxriLia.Components.Charting
{
	/////////////////////////////////////////////////////////////////////////////////
	/////////////////////////////////////////////////////////////////////////////////

	#region •|• КЛАСС MACD_Indicator •|•

	[Serializable]
	[Obfuscation(Feature = "all", ApplyToMembers = true)]
	public class MACD_Indicator : ChartIndicator, IChartIndicator
	{
		/// <summary>Название индикатора</summary>
		[XmlIgnore]
		public string Name { get; private set; }

		/// <summary>Минимальное количество периодов для расчета индикатора: долгосроный период</summary>
		[XmlIgnore]
		public int minPeriods { get { return Math.Max(this.PeriodShort, this.PeriodLong); } }

		/// <summary>Кол-во периодов</summary>
		public int PeriodShort { get; set; }

		/// <summary>Кол-во периодов</summary>
		public int PeriodLong { get; set; }

		/// <summary>Поле цены по которому будем расчитывать индикатор: 0-Open, 1-High, 2-Low, 3-Close, 4-Typical, 5-Median</summary>
		public int PriceField { get; set; }

		/// <summary>Вид графика: 0-Линия, 1-Колонки, 2-Кончик колонки, 3-Область, 4-Точки</summary>
		public int ViewType { get; set; }

		/// <summary>Цвет линии</summary>
		[XmlElement("LineColor")]
		public int _LineColor { get { return this.LineColor.ToArgb(); } set { this.LineColor = Color.FromArgb(value); } }

		/// <summary>Цвет линии</summary>
		[XmlIgnore]
		public Color LineColor { get; set; }

		/// <summary>Толщина линии</summary>
		public int LineWidth { get; set; }

		/// <summary>Прозрачность цвета графика (от 0 до 100)</summary>
		public int ColorAlpha { get; set; }



		/// <summary>
		/// Sets the defaults for a new or XML-deserialized instance. XmlSerializer calls this
		/// parameterless constructor, so Name, which is excluded from XML and has a private setter,
		/// is set again here. The random LineColor is then replaced by the stored LineColor element
		/// when one is present.
		/// </summary>
		public MACD_Indicator()
		{
			this.isSeparateArea = true;

			this.Name = "MACD";
			// Default periods 12 and 26 give ToString "MACD (12,26)" and formula parameters
			// "12,26". minPeriods then returns 26, the larger of the two, whichever field holds
			// it.
			this.PeriodShort = 12;
			this.PeriodLong = 26;
			this.PriceField = 3; // Close

			// Each new instance gets a random colour from the base helper, so indicators added one
			// after another usually differ in colour.
			this.LineColor = GetRandomColor();
			this.LineWidth = 1;
			// ColorAlpha is a percentage from 0 to 100, and GetSeries scales it to a 0–255 alpha
			// channel, so 100 here means fully opaque.
			this.ColorAlpha = 100;

			this.Description = "Формула схождения или расхождения скользящего среднего сравнивает скользящее среднее цен за краткосрочный период и долгосрочный период. В этой формуле используется 9-дневное экспоненциальное скользящее среднее в качестве сигнала, определяющего моменты для продажи и покупки.";
		}



		/// <summary>Получить информацию о графике, необходимую для его построения</summary>
		public List<Series> GetSeries()
		{
			List<Series> series = new List<Series>();

			Series lineSeries = new Series();

			// FastLine is the fallback: a ViewType outside 0–4 leaves this value unchanged and
			// draws a line.
			SeriesChartType chartType = SeriesChartType.FastLine;
			switch (this.ViewType)
			{
				// Линии
				case 0: chartType = SeriesChartType.FastLine; break;
				// Гистограмма 1
				case 1:
					chartType = SeriesChartType.Column;
					// Sets a fixed column width in pixels equal to LineWidth (1–10 from the
					// editor), so the columns keep that width at any zoom level.
					lineSeries.CustomProperties = "PixelPointWidth=" + this.LineWidth;// не масштабируемая ширина
					break;
				// Гистограмма 2 (масштабируемый вариант)
				case 2:
					chartType = SeriesChartType.Column;
					// Columns take their normal width relative to point spacing but are capped at
					// 20 pixels, so they scale with zoom only up to that cap.
					lineSeries.CustomProperties = "MaxPixelPointWidth=20";// масштабируемая ширина
					break;
				// Область
				case 3: chartType = SeriesChartType.Area; break;
				// Точки
				case 4:
					chartType = SeriesChartType.FastPoint;
					lineSeries.MarkerStyle = MarkerStyle.Circle;
					// In point mode LineWidth becomes the marker size in pixels, so the same
					// editor sets dot size here and line or column thickness in the other modes.
					lineSeries.MarkerSize = this.LineWidth;
					break;
			}


			lineSeries.ChartArea = this.AreaName;
			lineSeries.ChartType = chartType;
			// Alpha is computed as ceiling(2.55 × ColorAlpha) in decimal arithmetic: 100 gives
			// 255, 50 gives 127.5 rounded up to 128, and 0 gives 0, which is invisible.
			// Color.FromArgb throws ArgumentException for an alpha above 255, so ColorAlpha must
			// stay within 0–100, the range its editor allows. This alpha replaces any alpha
			// already in LineColor.
			lineSeries.Color = Color.FromArgb((int)Math.Ceiling(2.55m * this.ColorAlpha), this.LineColor);
			// The palette is cleared so the chart draws with Color as set here instead of
			// assigning a palette colour.
			lineSeries.Palette = ChartColorPalette.None;
			lineSeries.BorderWidth = this.LineWidth;
			lineSeries.IsVisibleInLegend = true;
			lineSeries.Legend = "Legend1";
			// The name embeds the indicator id so several MACD instances can coexist. GetFormulas
			// writes its output to exactly this name plus ":Y", so both format strings must change
			// together.
			lineSeries.Name = string.Format("IND_{0}_MACD", this.id);
			// Indexed X values place points by their index, so gaps in the time axis take no
			// horizontal space.
			lineSeries.IsXValueIndexed = true;
			lineSeries.YAxisType = AxisType.Primary;
			// Типы данных для осей X и Y
			lineSeries.XValueType = ChartValueType.DateTime;
			lineSeries.YValueType = ChartValueType.Double;
			// Задаем формат отображения элементов
			lineSeries.ToolTip = this.ToString() + "\nВремя: #VALX{dd.MM.yyyy HH:mm:ss}  \nЗначение: #VALY";

			series.Add(lineSeries);
			return series;
		}

		/// <summary>Получить список финансовых формул для расчета индикатора</summary>
		/// <returns></returns>
		public List<FormulaInfo> GetFormulas()
		{
			List<FormulaInfo> formulaInfos = new List<FormulaInfo>();

			FinancialFormula formula = FinancialFormula.MovingAverageConvergenceDivergence;
			// Parameters are passed as the library's comma-separated string with the short period
			// first, so the defaults give "12,26".
			string formulaParams = string.Format("{0},{1}", this.PeriodShort, this.PeriodLong);

			// Close (Price:Y4) is the starting value, so a PriceField outside 0–5 falls back to
			// close values.
			string xValueSeries = "Price:Y4";
			// Maps PriceField to an input. The four raw fields are Y values of the series named
			// Price (Open→Y3, High→Y1, Low→Y2, Close→Y4). Typical and Median come from separate
			// series named Price_Typical and Price_Median, which must exist in the chart when the
			// formula runs.
			switch (this.PriceField)
			{
				// Open
				case 0: xValueSeries = "Price:Y3"; break;
				// High
				case 1: xValueSeries = "Price:Y1"; break;
				// Low
				case 2: xValueSeries = "Price:Y2"; break;
				// Close
				case 3: xValueSeries = "Price:Y4"; break;
				// Typical
				case 4: xValueSeries = "Price_Typical:Y"; break;
				// Median
				case 5: xValueSeries = "Price_Median:Y"; break;
			}

			// Output goes to the Y values of the series that GetSeries created, matched by name,
			// so that series must already be in the chart when this formula is applied.
			string outSeries = string.Format("IND_{0}_MACD:Y", this.id);

			// The arguments are, in order, the formula, its parameters, the input reference and
			// the output reference. Despite its variable name, xValueSeries is the input value
			// reference.
			FormulaInfo formulaRow = new FormulaInfo(formula, formulaParams, xValueSeries, outSeries);
			formulaInfos.Add(formulaRow);

			return formulaInfos;
		}

		/// <summary>Создает и возвращает коллекцию элементов управления с помощью которых пользователь сможет редактировать параметры индикатора</summary>
		public Dictionary<string, Control> GetControls()
		{
			// Keys are the captions shown next to each editor. Dictionary.Add throws on a
			// duplicate key, so every caption added in this method must be distinct.
			Dictionary<string, Control> controls = new Dictionary<string, Control>();

			// The Tag strings carry a group (params or style) for whatever code lays out these
			// controls; this class only sets them.
			NumericUpDown PeriodsControl1 = new NumericUpDown()
			{
				Name = "PeriodShort",
				Tag = "Group=params",
				DecimalPlaces = 0,
				Increment = 1,
				Minimum = 2,
				Maximum = 50000,
				Width = 60
			};
			// With formattingEnabled true the binding converts between NumericUpDown's decimal
			// Value and the int property. With the default update mode, the property changes when
			// the control validates rather than on each click.
			PeriodsControl1.DataBindings.Add("Value", this, "PeriodShort", true);
			controls.Add("Короткий период:", PeriodsControl1);

			// Each period is bounded independently to 2–50000, and minPeriods uses the larger one
			// whichever field holds it.
			NumericUpDown PeriodsControl2 = new NumericUpDown()
			{
				Name = "PeriodLong",
				Tag = "Group=params",
				DecimalPlaces = 0,
				Increment = 1,
				Minimum = 2,
				Maximum = 50000,
				Width = 60
			};
			PeriodsControl2.DataBindings.Add("Value", this, "PeriodLong", true);
			controls.Add("Длинный период:", PeriodsControl2);

			ComboBox PriceFieldControl = new ComboBox()
			{
				Name = "PriceField",
				Tag = "Group=params",
				DropDownStyle = ComboBoxStyle.DropDownList,
				Width = 112
			};
			PriceFieldControl.Items.AddRange(new object[] { "Open", "High", "Low", "Close", "Typical", "Median" });
			// SelectedIndex maps item position directly to PriceField, so the item order here must
			// match the case numbers in GetFormulas. OnPropertyChanged writes the choice back as
			// soon as it changes.
			PriceFieldControl.DataBindings.Add("SelectedIndex", this, "PriceField", false, DataSourceUpdateMode.OnPropertyChanged);
			controls.Add("Поле цены:", PriceFieldControl);

			ComboBox viewTypeControl = new ComboBox()
			{
				Name = "ViewType",
				Tag = "Group=style",
				DropDownStyle = ComboBoxStyle.DropDownList,
				Width = 112
			};
			// The item order must match the ViewType cases in GetSeries: index 0 is lines, 1
			// fixed-width columns, 2 scaling columns, 3 area and 4 points.
			viewTypeControl.Items.AddRange(new object[] {"Линии", "Гистограммы",				"Столбцы",		"Область",		"Точки" });
			viewTypeControl.DataBindings.Add("SelectedIndex", this, "ViewType", false, DataSourceUpdateMode.OnPropertyChanged);
			controls.Add("Вид графика:", viewTypeControl);

			// This read-only TextBox shows the colour only through its BackColor; ColorSelector=1
			// in the Tag marks it as a colour field for the code that reads the tags.
			TextBox colorControl = new TextBox()
			{
				Name = "LineColor",
				Tag = "Group=style, ColorSelector=1",
				ReadOnly = true,
				Width = 60,
				TabStop = false,
				Text = "",
				BackColor = Color.White
			};
			// Binding BackColor to LineColor shows the current colour in the box, and a change to
			// BackColor is written back to LineColor immediately.
			colorControl.DataBindings.Add("BackColor", this, "LineColor", false, DataSourceUpdateMode.OnPropertyChanged);
			controls.Add("Цвет:", colorControl);

			NumericUpDown LineWidthControl = new NumericUpDown()
			{
				Name = "LineWidth",
				Tag = "Group=style",
				DecimalPlaces = 0,
				Increment = 1,
				Minimum = 1,
				Maximum = 10,
				Width = 60
			};
			LineWidthControl.DataBindings.Add("Value", this, "LineWidth", true);
			// The range 1–10 applies to line thickness, column pixel width and marker size,
			// because GetSeries uses LineWidth for all three.
			controls.Add("Размер", LineWidthControl);

			NumericUpDown ColorAlphaControl = new NumericUpDown()
			{
				Name = "ColorAlpha",
				Tag = "Group=style",
				DecimalPlaces = 0,
				Increment = 1,
				Minimum = 0,
				Maximum = 100,
				Width = 60
			};
			// The range 0–100 keeps the alpha computed in GetSeries within 0–255.
			ColorAlphaControl.DataBindings.Add("Value", this, "ColorAlpha", true);
			controls.Add("Прозрачность:", ColorAlphaControl);

			return controls;
		}



		/// <summary>Переопределяем стандартный ToString()</summary>
		public override string ToString()
		{
			// GetSeries also places this text in the tooltip, for example "MACD (12,26)" with the
			// defaults. The tooltip copies it when the series is built, so later period changes
			// appear only after GetSeries is called again.
			return string.Format("MACD ({0},{1})", this.PeriodShort, this.PeriodLong);
		}

		/// <summary>Возвращает идентичную копию объекта</summary>
		public IChartIndicator Clone()
		{
			// MemberwiseClone makes a shallow copy of every field, including inherited ones. Color
			// is a value type and strings are immutable, so the copy's settings can be changed
			// without affecting the original. Any reference-type field is shared between the two
			// objects.
			return (IChartIndicator)MemberwiseClone();
		}
	}

	#endregion



	/////////////////////////////////////////////////////////////////////////////////

	#region •|• КЛАСС Performance_Indicator •|•

	[Serializable]
	[Obfuscation(Feature = "all", ApplyToMembers = true)]
	public class Performance_Indicator : ChartIndicator, IChartIndicator
	{
		/// <summary>Название индикатора</summary>
		[XmlIgnore]
		public string Name { get; private set; }

		/// <summary>Минимальное количество периодов для расчета индикатора</summary>
		[XmlIgnore]
		public int minPeriods { get { return 2; } }

		/// <summary>Поле цены по которому будем расчитывать индикатор: 0-Open, 1-High, 2-Low, 3-Close, 4-Typical, 5-Median</summary>
		public int PriceField { get; set; }

		/// <summary>Вид графика: 0-Линия, 1-Колонки, 2-Кончик колонки, 3-Область, 4-Точки</summary>
		public int ViewType { get; set; }

		/// <summary>Цвет линии</summary>
		[XmlElement("LineColor")]
		public int _LineColor { get { return this.LineColor.ToArgb(); } set { this.LineColor = Color.FromArgb(value); } }

		/// <summary>Цвет линии</summary>
		[XmlIgnore]
		public Color LineColor { get; set; }

		/// <summary>Толщина линии</summary>
		public int LineWidth { get; set; }

		/// <summary>Прозрачность цвета графика (от 0 до 100)</summary>
		public int ColorAlpha { get; set; }



		/// <summary>
		/// Performance takes no period: only PriceField and the style settings can be configured,
		/// and minPeriods is fixed at 2.
		/// </summary>
		public Performance_Indicator()
		{
			this.isSeparateArea = true;

			this.PriceField = 3; // Close
			this.Name = "Performance";
			this.LineColor = GetRandomColor();
			this.LineWidth = 1;
			this.ColorAlpha = 100;

			this.Description = "Формула производительности вычисляет скорость изменения цен по сравнению со статистическими данными. Эта формула отличается от формулы скорости изменения, поскольку вычисляет скорость изменения относительно первых доступных данных. Выходные данные представлены в процентах.";
		}



		/// <summary>Получить информацию о графике, необходимую для его построения</summary>
		public List<Series> GetSeries()
		{
			List<Series> series = new List<Series>();

			Series lineSeries = new Series();

			SeriesChartType chartType = SeriesChartType.FastLine;
			switch (this.ViewType)
			{
				// Линии
				case 0: chartType = SeriesChartType.FastLine; break;
				// Гистограмма 1
				case 1:
					chartType = SeriesChartType.Column;
					lineSeries.CustomProperties = "PixelPointWidth=" + this.LineWidth;// не масштабируемая ширина
					break;
				// Гистограмма 2 (масштабируемый вариант)
				case 2:
					chartType = SeriesChartType.Column;
					lineSeries.CustomProperties = "MaxPixelPointWidth=20";// масштабируемая ширина
					break;
				// Область
				case 3: chartType = SeriesChartType.Area; break;
				// Точки
				case 4:
					chartType = SeriesChartType.FastPoint;
					lineSeries.MarkerStyle = MarkerStyle.Circle;
					lineSeries.MarkerSize = this.LineWidth;
					break;
			}

			lineSeries.ChartArea = this.AreaName;
			lineSeries.ChartType = chartType;
			// Uses the same alpha scaling as the other indicators: ceiling(2.55 × ColorAlpha), so
			// 0–100 becomes 0–255 and values above 100 make FromArgb throw.
			lineSeries.Color = Color.FromArgb((int)Math.Ceiling(2.55m * this.ColorAlpha), this.LineColor);
			lineSeries.Palette = ChartColorPalette.None;
			lineSeries.BorderWidth = this.LineWidth;
			lineSeries.IsVisibleInLegend = true;
			lineSeries.Legend = "Legend1";
			// This name must match outSeries in GetFormulas, without the ":Y" suffix, or the
			// formula output has no series to land in.
			lineSeries.Name = string.Format("IND_{0}_Performance", this.id);
			// Заполняем каждую точку данных самими данными
			lineSeries.IsXValueIndexed = true;
			// Привязка оси
			lineSeries.YAxisType = AxisType.Primary;
			// Типы данных для осей X и Y
			lineSeries.XValueType = ChartValueType.DateTime;
			lineSeries.YValueType = ChartValueType.Double;
			// Задаем формат отображения элементов
			lineSeries.ToolTip = this.ToString() + "\nВремя: #VALX{dd.MM.yyyy HH:mm:ss}  \nЗначение: #VALY";

			series.Add(lineSeries);
			return series;
		}

		/// <summary>Получить список финансовых формул для расчета индикатора</summary>
		/// <returns></returns>
		public List<FormulaInfo> GetFormulas()
		{
			List<FormulaInfo> formulaInfos = new List<FormulaInfo>();

			FinancialFormula formula = FinancialFormula.Performance;

			// Close is the fallback input when PriceField is outside 0–5. Typical and Median need
			// the Price_Typical and Price_Median series to be present.
			string xValueSeries = "Price:Y4";
			switch (this.PriceField)
			{
				// Open
				case 0: xValueSeries = "Price:Y3"; break;
				// High
				case 1: xValueSeries = "Price:Y1"; break;
				// Low
				case 2: xValueSeries = "Price:Y2"; break;
				// Close
				case 3: xValueSeries = "Price:Y4"; break;
				// Typical
				case 4: xValueSeries = "Price_Typical:Y"; break;
				// Median
				case 5: xValueSeries = "Price_Median:Y"; break;
			}

			// FinancialFormula.Performance takes no parameters, so an empty string is passed.
			string formulaParams = string.Empty;
			// Formatting with "{0}" only copies the chosen input reference, for example "Price:Y4"
			// for Close.
			string yValueSeries = string.Format("{0}", xValueSeries);
			// Writes to the series named in GetSeries; the two format strings must stay in step.
			string outSeries = string.Format("IND_{0}_Performance:Y", this.id);

			FormulaInfo formulaRow = new FormulaInfo(formula, formulaParams, yValueSeries, outSeries);
			formulaInfos.Add(formulaRow);

			return formulaInfos;
		}

		/// <summary>Создает и возвращает коллекцию элементов управления с помощью которых пользователь сможет редактировать параметры индикатора</summary>
		public Dictionary<string, Control> GetControls()
		{
			// Has only five editors and no period control, because the formula has no parameters;
			// the captions must still be distinct dictionary keys.
			Dictionary<string, Control> controls = new Dictionary<string, Control>();

			ComboBox priceFieldControl = new ComboBox()
			{
				Name = "PriceField",
				Tag = "Group=params",
				DropDownStyle = ComboBoxStyle.DropDownList,
				Width = 112
			};
			priceFieldControl.Items.AddRange(new object[] { "Open", "High", "Low", "Close", "Typical", "Median" });
			// The item order matches the PriceField cases in GetFormulas, and the choice is
			// written back as soon as it changes.
			priceFieldControl.DataBindings.Add("SelectedIndex", this, "PriceField", false, DataSourceUpdateMode.OnPropertyChanged);
			controls.Add("Поле цены:", priceFieldControl);

			ComboBox viewTypeControl = new ComboBox()
			{
				Name = "ViewType",
				Tag = "Group=style",
				DropDownStyle = ComboBoxStyle.DropDownList,
				Width = 112
			};
			viewTypeControl.Items.AddRange(new object[] { "Линии", "Гистограммы", "Столбцы", "Область", "Точки" });
			// The item order matches the ViewType cases 0–4 in GetSeries.
			viewTypeControl.DataBindings.Add("SelectedIndex", this, "ViewType", false, DataSourceUpdateMode.OnPropertyChanged);
			controls.Add("Вид графика:", viewTypeControl);

			TextBox colorControl = new TextBox()
			{
				Name = "LineColor",
				Tag = "Group=style, ColorSelector=1",
				ReadOnly = true,
				Width = 60,
				TabStop = false,
				Text = "",
				BackColor = Color.White
			};
			// The colour box's BackColor and LineColor stay in sync in both directions.
			colorControl.DataBindings.Add("BackColor", this, "LineColor", false, DataSourceUpdateMode.OnPropertyChanged);
			controls.Add("Цвет:", colorControl);

			NumericUpDown LineWidthControl = new NumericUpDown()
			{
				Name = "LineWidth",
				Tag = "Group=style",
				DecimalPlaces = 0,
				Increment = 1,
				Minimum = 1,
				Maximum = 10,
				Width = 60
			};
			LineWidthControl.DataBindings.Add("Value", this, "LineWidth", true);
			controls.Add("Размер", LineWidthControl);

			NumericUpDown ColorAlphaControl = new NumericUpDown()
			{
				Name = "ColorAlpha",
				Tag = "Group=style",
				DecimalPlaces = 0,
				Increment = 1,
				Minimum = 0,
				Maximum = 100,
				Width = 60
			};
			// The range 0–100 keeps the computed alpha valid for Color.FromArgb.
			ColorAlphaControl.DataBindings.Add("Value", this, "ColorAlpha", true);
			controls.Add("Прозрачность:", ColorAlphaControl);

			return controls;
		}



		/// <summary>Переопределяем стандартный ToString()</summary>
		public override string ToString()
		{
			// Returns the fixed Name "Performance", which the tooltip in GetSeries shows; no
			// parameter is appended because there is none.
			return Name;
		}

		/// <summary>Возвращает идентичную копию объекта</summary>
		public IChartIndicator Clone()
		{
			// Shallow copy, as in the other indicators: value and string settings become
			// independent, and reference fields are shared.
			return (IChartIndicator)MemberwiseClone();
		}
	}

	#endregion



	/////////////////////////////////////////////////////////////////////////////////

	#region •|• КЛАСС RateOfChange_Indicator •|•

	[Serializable]
	[Obfuscation(Feature = "all", ApplyToMembers = true)]
	public class RateOfChange_Indicator : ChartIndicator, IChartIndicator
	{
		/// <summary>Название индикатора</summary>
		[XmlIgnore]
		public string Name { get; private set; }

		/// <summary>Минимальное количество периодов для расчета индикатора</summary>
		[XmlIgnore]
		public int minPeriods { get { return this.Period; } }

		/// <summary>Кол-во периодов</summary>
		public int Period { get; set; }

		/// <summary>Поле цены по которому будем расчитывать индикатор: 0-Open, 1-High, 2-Low, 3-Close, 4-Typical, 5-Median</summary>
		public int PriceField { get; set; }

		/// <summary>Вид графика: 0-Линия, 1-Колонки, 2-Кончик колонки, 3-Область, 4-Точки</summary>
		public int ViewType { get; set; }

		/// <summary>Цвет линии</summary>
		[XmlElement("LineColor")]
		public int _LineColor { get { return this.LineColor.ToArgb(); } set { this.LineColor = Color.FromArgb(value); } }

		/// <summary>Цвет линии</summary>
		[XmlIgnore]
		public Color LineColor { get; set; }

		/// <summary>Толщина линии</summary>
		public int LineWidth { get; set; }

		/// <summary>Прозрачность цвета графика (от 0 до 100)</summary>
		public int ColorAlpha { get; set; }



		/// <summary>
		/// The default period 10 gives ToString "RateOfChange (10)", formula parameter "10" and
		/// minPeriods 10.
		/// </summary>
		public RateOfChange_Indicator()
		{
			this.isSeparateArea = true;

			this.PriceField = 3; // Close
			this.Period = 10;
			this.Name = "RateOfChange";
			this.LineColor = GetRandomColor();
			this.LineWidth = 1;
			this.ColorAlpha = 100;

			this.Description = "Формула скорости изменения вычисляет скорость изменения цен по сравнению со статистическими данными. Она отличается от формулы производительности, поскольку вычисляет скорость изменений относительно определенного периода, предшествующего текущей цене. Выходные данные представлены в процентах.";
		}



		/// <summary>Получить информацию о графике, необходимую для его построения</summary>
		public List<Series> GetSeries()
		{
			List<Series> series = new List<Series>();

			Series lineSeries = new Series();

			SeriesChartType chartType = SeriesChartType.FastLine;
			switch (this.ViewType)
			{
				// Линии
				case 0: chartType = SeriesChartType.FastLine; break;
				// Гистограмма 1
				case 1:
					chartType = SeriesChartType.Column;
					lineSeries.CustomProperties = "PixelPointWidth=" + this.LineWidth;// не масштабируемая ширина
					break;
				// Гистограмма 2 (масштабируемый вариант)
				case 2:
					chartType = SeriesChartType.Column;
					lineSeries.CustomProperties = "MaxPixelPointWidth=20";// масштабируемая ширина
					break;
				// Область
				case 3: chartType = SeriesChartType.Area; break;
				// Точки
				case 4:
					chartType = SeriesChartType.FastPoint;
					lineSeries.MarkerStyle = MarkerStyle.Circle;
					lineSeries.MarkerSize = this.LineWidth;
					break;
			}

			lineSeries.ChartArea = this.AreaName;
			lineSeries.ChartType = chartType;
			// ceiling(2.55 × ColorAlpha) turns the 0–100 percentage into a 0–255 alpha; for
			// example, 40 gives 102.
			lineSeries.Color = Color.FromArgb((int)Math.Ceiling(2.55m * this.ColorAlpha), this.LineColor);
			lineSeries.Palette = ChartColorPalette.None;
			lineSeries.BorderWidth = this.LineWidth;
			lineSeries.IsVisibleInLegend = true;
			lineSeries.Legend = "Legend1";
			// Must match outSeries in GetFormulas minus ":Y"; the id keeps several instances from
			// colliding.
			lineSeries.Name = string.Format("IND_{0}_RateOfChange", this.id);
			// Заполняем каждую точку данных самими данными
			lineSeries.IsXValueIndexed = true;
			// Привязка оси
			lineSeries.YAxisType = AxisType.Primary;
			// Типы данных для осей X и Y
			lineSeries.XValueType = ChartValueType.DateTime;
			lineSeries.YValueType = ChartValueType.Double;
			// Задаем формат отображения элементов
			lineSeries.ToolTip = this.ToString() + "\nВремя: #VALX{dd.MM.yyyy HH:mm:ss}  \nЗначение: #VALY";

			series.Add(lineSeries);
			return series;
		}

		/// <summary>Получить список финансовых формул для расчета индикатора</summary>
		/// <returns></returns>
		public List<FormulaInfo> GetFormulas()
		{
			List<FormulaInfo> formulaInfos = new List<FormulaInfo>();

			FinancialFormula formula = FinancialFormula.RateOfChange;

			// Close is the fallback input for a PriceField outside 0–5.
			string xValueSeries = "Price:Y4";
			switch (this.PriceField)
			{
				// Open
				case 0: xValueSeries = "Price:Y3"; break;
				// High
				case 1: xValueSeries = "Price:Y1"; break;
				// Low
				case 2: xValueSeries = "Price:Y2"; break;
				// Close
				case 3: xValueSeries = "Price:Y4"; break;
				// Typical
				case 4: xValueSeries = "Price_Typical:Y"; break;
				// Median
				case 5: xValueSeries = "Price_Median:Y"; break;
			}

			// The single period is the only parameter, so Period 10 passes "10".
			string formulaParams = string.Format("{0}", this.Period);
			string yValueSeries = string.Format("{0}", xValueSeries);
			// Output targets the series created by GetSeries, which must already exist in the
			// chart.
			string outSeries = string.Format("IND_{0}_RateOfChange:Y", this.id);

			FormulaInfo formulaRow = new FormulaInfo(formula, formulaParams, yValueSeries, outSeries);
			formulaInfos.Add(formulaRow);

			return formulaInfos;
		}

		/// <summary>Создает и возвращает коллекцию элементов управления с помощью которых пользователь сможет редактировать параметры индикатора</summary>
		public Dictionary<string, Control> GetControls()
		{
			Dictionary<string, Control> controls = new Dictionary<string, Control>();

			// Minimum 2 keeps Period, and so minPeriods, at 2 or more when it is edited here.
			NumericUpDown PeriodControl = new NumericUpDown()
			{
				Name = "Period",
				Tag = "Group=params",
				DecimalPlaces = 0,
				Increment = 1,
				Minimum = 2,
				Maximum = 50000,
				Width = 60
			};
			PeriodControl.DataBindings.Add("Value", this, "Period", true);
			controls.Add("Кол-во периодов:", PeriodControl);

			ComboBox priceFieldControl = new ComboBox()
			{
				Name = "PriceField",
				Tag = "Group=params",
				DropDownStyle = ComboBoxStyle.DropDownList,
				Width = 112
			};
			priceFieldControl.Items.AddRange(new object[] { "Open", "High", "Low", "Close", "Typical", "Median" });
			// SelectedIndex maps directly to the PriceField case numbers used in GetFormulas.
			priceFieldControl.DataBindings.Add("SelectedIndex", this, "PriceField", false, DataSourceUpdateMode.OnPropertyChanged);
			controls.Add("Поле цены:", priceFieldControl);

			ComboBox viewTypeControl = new ComboBox()
			{
				Name = "ViewType",
				Tag = "Group=style",
				DropDownStyle = ComboBoxStyle.DropDownList,
				Width = 112
			};
			viewTypeControl.Items.AddRange(new object[] { "Линии", "Гистограммы", "Столбцы", "Область", "Точки" });
			// The item order matches the ViewType cases in GetSeries.
			viewTypeControl.DataBindings.Add("SelectedIndex", this, "ViewType", false, DataSourceUpdateMode.OnPropertyChanged);
			controls.Add("Вид графика:", viewTypeControl);

			TextBox colorControl = new TextBox()
			{
				Name = "LineColor",
				Tag = "Group=style, ColorSelector=1",
				ReadOnly = true,
				Width = 60,
				TabStop = false,
				Text = "",
				BackColor = Color.White
			};
			colorControl.DataBindings.Add("BackColor", this, "LineColor", false, DataSourceUpdateMode.OnPropertyChanged);
			controls.Add("Цвет:", colorControl);

			NumericUpDown LineWidthControl = new NumericUpDown()
			{
				Name = "LineWidth",
				Tag = "Group=style",
				DecimalPlaces = 0,
				Increment = 1,
				Minimum = 1,
				Maximum = 10,
				Width = 60
			};
			LineWidthControl.DataBindings.Add("Value", this, "LineWidth", true);
			controls.Add("Размер", LineWidthControl);

			NumericUpDown ColorAlphaControl = new NumericUpDown()
			{
				Name = "ColorAlpha",
				Tag = "Group=style",
				DecimalPlaces = 0,
				Increment = 1,
				Minimum = 0,
				Maximum = 100,
				Width = 60
			};
			ColorAlphaControl.DataBindings.Add("Value", this, "ColorAlpha", true);
			// Adds the last editor; the dictionary's captions must all be distinct, or Add throws.
			controls.Add("Прозрачность:", ColorAlphaControl);

			return controls;
		}



		/// <summary>Переопределяем стандартный ToString()</summary>
		public override string ToString()
		{
			// With the default period this gives "RateOfChange (10)", which also becomes the
			// tooltip heading when GetSeries runs.
			return string.Format("RateOfChange ({0})", this.Period);
		}

		/// <summary>Возвращает идентичную копию объекта</summary>
		public IChartIndicator Clone()
		{
			// The shallow copy gives the clone its own Period and style values.
			return (IChartIndicator)MemberwiseClone();
		}
	}

	#endregion

}
