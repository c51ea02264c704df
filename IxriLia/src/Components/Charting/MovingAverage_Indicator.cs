using System;
using System.Collections.Generic;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using System.Xml.Serialization;

// Индикатор технического анализа.
// Формула простого скользящего среднего берет среднее значение данных за период времени и переносит период по ряду данных по одной точке данных. Эта формула сглаживает ряд данных и упрощает анализ непостоянных данных.
// Формула экспоненциального скользящего среднего вычисляет скользящее среднее данных, причем более поздние данные имеют больший вес, чем более ранние данные за период. Эта формула получает скользящее среднее, которое следует за рыночным трендом, намного быстрее, чем формула взвешенного скользящего среднего.
// Формула треугольного скользящего среднего берет простое скользящее среднее данных и применяет к первому скользящему среднему формулу простого скользящего среднего. Это запаздывающий индикатор, который всегда отстает от цены. Треугольное скользящее среднее задает максимальный вес средней части данных.
// Формула взвешенного скользящего среднего вычисляет скользящее среднее данных, причем более поздние данные имеют больший вес, чем более ранние данные за период. Эта формула сглаживает ряд данных. Это упрощает анализ непостоянных данных.
namespace IxriLia.Components.Charting
{
	[Serializable]
	[Obfuscation(Feature = "all", ApplyToMembers = true)]
	public class MovingAverage_Indicator : ChartIndicator, IChartIndicator
	{
		[XmlIgnore]
		public string Name { get; private set; }
		/// <summary>
		/// The chart needs at least Period points before the average has a value. With the default
		/// 20, the first 19 bars have none.
		/// </summary>
		[XmlIgnore]
		public int minPeriods { get { return Period; } }
		/// <summary>
		/// Период
		/// </summary>
		public int Period { get; set; }
		/// <summary>
		/// MovingAverage: 0 - Simple, 1 - Exponential, 2 - Triangular, 3 - Weighted
		/// </summary>
		public int Method { get; set; }
		/// <summary>
		/// Вид цены: 0 - Open, 1 - High, 2 - Low, 3 - Close, 4 - Typical, 5 - Median
		/// </summary>
		public int PriceField { get; set; }
		/// <summary>
		/// Color is not XML-serializable, so it is stored as an ARGB integer. Reading it back
		/// replaces the random colour set in the constructor.
		/// </summary>
		[XmlElement("LineColor")]
		public Int32 _LineColor { get { return LineColor.ToArgb(); } set { LineColor = Color.FromArgb(value); } }
		[XmlIgnore]
		public Color LineColor { get; set; }
		/// <summary>
		/// Толщина линии
		/// </summary>
		public int LineWidth { get; set; }


		public MovingAverage_Indicator()
		{
			this.isSeparateArea = false;
			Name = "MovingAverage";
			Period = 20;
			Method = 0;
			PriceField = 3;
			// Each new instance gets its own colour, so several averages on one chart can be told
			// apart.
			LineColor = GetRandomColor();
			LineWidth = 1;

			Description =
			"SimpleMovingAverage " + "\r\n" +
			"Формула простого скользящего среднего берет среднее значение данных за период времени и переносит период по ряду данных по одной точке данных. Эта формула сглаживает ряд данных и упрощает анализ непостоянных данных." + "\r\n" +
			"\r\n" +
			"ExponentialMovingAverage " + "\r\n" +
			"Формула экспоненциального скользящего среднего вычисляет скользящее среднее данных, причем более поздние данные имеют больший вес, чем более ранние данные за период. Эта формула получает скользящее среднее, которое следует за рыночным трендом, намного быстрее, чем формула взвешенного скользящего среднего." + "\r\n" +
			"\r\n" +
			"TriangularMovingAverage " + "\r\n" +
			"Формула треугольного скользящего среднего берет простое скользящее среднее данных и применяет к первому скользящему среднему формулу простого скользящего среднего. Это запаздывающий индикатор, который всегда отстает от цены. Треугольное скользящее среднее задает максимальный вес средней части данных." + "\r\n" +
			"\r\n" +
			"WeightedMovingAverage " + "\r\n" +
			"Формула взвешенного скользящего среднего вычисляет скользящее среднее данных, причем более поздние данные имеют больший вес, чем более ранние данные за период. Эта формула сглаживает ряд данных. Это упрощает анализ непостоянных данных.";
		}


		public List<Series> GetSeries()
		{
			List<Series> series = new List<Series>();
			Series _series = new Series
			{
				ChartArea = this.AreaName,
				ChartType = SeriesChartType.FastLine,
				Color = this.LineColor,
				Palette = ChartColorPalette.BrightPastel,
				BorderWidth = this.LineWidth,
				IsVisibleInLegend = true,
				Legend = "Legend1",
				Name = string.Format("IND_{0}_MA", this.id),
				IsXValueIndexed = true,
				YAxisType = AxisType.Primary,
				XValueType = ChartValueType.DateTime,
				YValueType = ChartValueType.Double,
				ToolTip = this.ToString() + "\nВремя: #VALX{dd.MM.yyyy HH:mm:ss}  \nЗначение: #VALY",
			};
			series.Add(_series);
			return series;
		}

		public List<FormulaInfo> GetFormulas()
		{
			List<FormulaInfo> formulaInfoList = new List<FormulaInfo>();
			FinancialFormula formula = this.GetFormula();
			// The chart formula takes the period as a string parameter, e.g. "20".
			string period = string.Format("{0}", this.Period);
			string priceField = "Price:Y";
			// The Price series is read as High, Low, Open, Close in Y1..Y4, so Open is Y3 and
			// Close is Y4, not the combo order. A PriceField outside 0..5 keeps "Price:Y", the
			// first Y value (High).
			switch (PriceField)
			{
				case 0:
					priceField = "Price:Y3";
					break;
				case 1:
					priceField = "Price:Y1";
					break;
				case 2:
					priceField = "Price:Y2";
					break;
				case 3:
					priceField = "Price:Y4";
					break;
				case 4:
					// Price_Typical and Price_Median are named series that must already exist on
					// the chart; this indicator only reads them.
					priceField = "Price_Typical:Y";
					break;
				case 5:
					priceField = "Price_Median:Y";
					break;
			}
			// Must match the series name built in GetSeries ("IND_{id}_MA"), or the formula output
			// has no series to write into.
			string movingAverage = string.Format("IND_{0}_MA:Y", this.id);
			FormulaInfo FormulaInfo = new FormulaInfo(formula, period, priceField, movingAverage);
			formulaInfoList.Add(FormulaInfo);
			return formulaInfoList;
		}


		public Dictionary<string, Control> GetControls()
		{
			Dictionary<string, Control> dictionary = new Dictionary<string, Control>();
			NumericUpDown ctrl1 = new NumericUpDown();
			ctrl1.Name = "Period";
			ctrl1.Tag = "Group=params";
			ctrl1.DecimalPlaces = 0;
			ctrl1.Increment = Decimal.One;
			// Below 2 a moving average is just the price itself.
			ctrl1.Minimum = 2;
			ctrl1.Maximum = 50000;
			ctrl1.Width = 60;
			// Formatting is enabled so the control's decimal Value converts to the int Period.
			ctrl1.DataBindings.Add("Value", this, "Period", true);
			dictionary.Add("Кол-во периодов:", ctrl1);
			ComboBox ctrl2 = new ComboBox();
			ctrl2.Name = "Method";
			ctrl2.Tag = "Group=params";
			ctrl2.DropDownStyle = ComboBoxStyle.DropDownList;
			ctrl2.Items.AddRange(new object[4]
			{
				"Simple",
				"Exponential",
				"Triangular",
				"Weighted"
			});
			ctrl2.Width = 112;
			// The items are bound by SelectedIndex, so their order must match the Method numbering
			// 0..3 used in GetFormula.
			ctrl2.DataBindings.Add("SelectedIndex", this, "Method", false, DataSourceUpdateMode.OnPropertyChanged);
			dictionary.Add("Метод:", ctrl2);
			ComboBox comboBox = new ComboBox();
			comboBox.Name = "PriceField";
			comboBox.Tag = "Group=params";
			comboBox.DropDownStyle = ComboBoxStyle.DropDownList;
			comboBox.Items.AddRange(new object[6]
			{
				"Open",
				"High",
				"Low",
				"Close",
				"Typical",
				"Median"
			});
			comboBox.Width = 112;
			// The items are bound by SelectedIndex, so their order must match the PriceField
			// numbering 0..5 in the switch of GetFormulas.
			comboBox.DataBindings.Add("SelectedIndex", this, "PriceField", false, DataSourceUpdateMode.OnPropertyChanged);
			dictionary.Add("Поле цены:", comboBox);
			TextBox ctrl3 = new TextBox();
			ctrl3.Name = "LineColor";
			ctrl3.Tag = "Group=style, ColorSelector=1";
			ctrl3.ReadOnly = true;
			ctrl3.Width = 60;
			ctrl3.TabStop = false;
			ctrl3.Text = "";
			ctrl3.BackColor = Color.White;
			// The read-only box shows the colour only through its BackColor. Picking a colour is
			// handled by whatever reads "ColorSelector=1" from the Tag.
			ctrl3.DataBindings.Add("BackColor", this, "LineColor", false, DataSourceUpdateMode.OnPropertyChanged);
			dictionary.Add("Цвет линии:", ctrl3);
			NumericUpDown ctrl4 = new NumericUpDown();
			ctrl4.Name = "LineWidth";
			ctrl4.Tag = "Group=style";
			ctrl4.DecimalPlaces = 0;
			ctrl4.Increment = Decimal.One;
			ctrl4.Minimum = Decimal.One;
			ctrl4.Maximum = 10M;
			ctrl4.Width = 60;
			ctrl4.DataBindings.Add("Value", this, "LineWidth", true);
			dictionary.Add("Толщина линии:", ctrl4);
			return dictionary;
		}


		private FinancialFormula GetFormula()
		{
			FinancialFormula financialFormula = FinancialFormula.MovingAverage;
			// A Method outside 0..3 falls back to the simple moving average rather than throwing.
			switch (this.Method)
			{
				case 0:
					financialFormula = FinancialFormula.MovingAverage;
					break;
				case 1:
					financialFormula = FinancialFormula.ExponentialMovingAverage;
					break;
				case 2:
					financialFormula = FinancialFormula.TriangularMovingAverage;
					break;
				case 3:
					financialFormula = FinancialFormula.WeightedMovingAverage;
					break;
			}
			return financialFormula;
		}

		public override string ToString()
		{
			return String.Format("{0} ({1})", GetFormula(), Period);
		}

		public IChartIndicator Clone()
		{
			// Shallow copy. Every member here is a value type or a string, so the copy shares no
			// mutable state. The id is copied too, so a clone names its series the same as the
			// source until the id changes.
			return (IChartIndicator)this.MemberwiseClone();
		}
	}
}
