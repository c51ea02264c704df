/*
 * Keeps the trade chart's options in one object that is read from and written to an XML file and
 * reports each change through PropertyChanged. Most serialized properties go through Set, which
 * raises the event only when the value differs. Colors instead store an ARGB integer behind a
 * Color wrapper whose setter always raises. LoadConfig reads the file or falls back to defaults,
 * fills the security list from the Trades table, picks a SecCode present there and marks
 * indicators of other securities as filtered out. OnLoad then replays change events so that
 * subscribers pick up the loaded values, and SaveConfig writes the object back.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows.Forms.DataVisualization.Charting;
using System.Xml.Serialization;
using HistoryProviders;
using IxriLia.Components;
using IxriLia.Components.Charting;
using IxriLia.Components.Log;

namespace IxriLia.Dialogs
{
    public partial class TradingLogForm
    {
        /// <summary>
        /// Настройки графика сделок (цвета, вид, таймфрейм, индикаторы); хранятся в XML.
        /// Цвета сериализуются как ARGB в свойствах с подчеркиванием.
        /// </summary>
        public class TradingLogSettings : INotifyPropertyChanged, IDisposable
        {
            /// <summary>
            /// A fixed path under Program.ConfigPath, shared by LoadConfig and SaveConfig.
            /// </summary>
            private static readonly string ConfigFile = Path.Combine(Program.ConfigPath, "TradingLogChart.cfg");

            public event PropertyChangedEventHandler PropertyChanged;

            #region Цвета (по умолчанию - схема "Стандартная")
            /// <summary>
            /// Each color is serialized as the signed integer from Color.ToArgb, under the element
            /// name without the underscore. These values are the defaults kept when the file lacks
            /// an element.
            /// </summary>
            [XmlElement("BackColor")] public int _BackColor { get; set; } = -1;
            [XmlElement("BackSecondaryColor")] public int _BackSecondaryColor { get; set; } = -1331;
            [XmlElement("BackColorArea")] public int _BackColorArea { get; set; } = -1;
            [XmlElement("BorderColor")] public int _BorderColor { get; set; } = -16777216;
            [XmlElement("TextColor")] public int _TextColor { get; set; } = -16777216;
            [XmlElement("GridColor")] public int _GridColor { get; set; } = -4144960;
            [XmlElement("PriceColor")] public int _PriceColor { get; set; } = -14774017;
            [XmlElement("PriceUpColor")] public int _PriceUpColor { get; set; } = -1;
            [XmlElement("PriceDownColor")] public int _PriceDownColor { get; set; } = -14774017;
            [XmlElement("VolumeColor")] public int _VolumeColor { get; set; } = -215999;
            [XmlElement("LongPositionColor")] public int _LongPositionColor { get; set; } = -6751336;
            [XmlElement("ShortPositionColor")] public int _ShortPositionColor { get; set; } = -16181;

            /// <summary>
            /// The wrappers are XmlIgnore, so only the integers reach the file. The setter raises
            /// PropertyChanged under the wrapper's name, such as "BackColor", even when the color
            /// is unchanged.
            /// </summary>
            [XmlIgnore] public Color BackColor { get => Color.FromArgb(_BackColor); set { _BackColor = value.ToArgb(); OnPropertyChanged(); } }
            [XmlIgnore] public Color BackSecondaryColor { get => Color.FromArgb(_BackSecondaryColor); set { _BackSecondaryColor = value.ToArgb(); OnPropertyChanged(); } }
            [XmlIgnore] public Color BackColorArea { get => Color.FromArgb(_BackColorArea); set { _BackColorArea = value.ToArgb(); OnPropertyChanged(); } }
            [XmlIgnore] public Color BorderColor { get => Color.FromArgb(_BorderColor); set { _BorderColor = value.ToArgb(); OnPropertyChanged(); } }
            [XmlIgnore] public Color TextColor { get => Color.FromArgb(_TextColor); set { _TextColor = value.ToArgb(); OnPropertyChanged(); } }
            [XmlIgnore] public Color GridColor { get => Color.FromArgb(_GridColor); set { _GridColor = value.ToArgb(); OnPropertyChanged(); } }
            [XmlIgnore] public Color PriceColor { get => Color.FromArgb(_PriceColor); set { _PriceColor = value.ToArgb(); OnPropertyChanged(); } }
            [XmlIgnore] public Color PriceUpColor { get => Color.FromArgb(_PriceUpColor); set { _PriceUpColor = value.ToArgb(); OnPropertyChanged(); } }
            [XmlIgnore] public Color PriceDownColor { get => Color.FromArgb(_PriceDownColor); set { _PriceDownColor = value.ToArgb(); OnPropertyChanged(); } }
            [XmlIgnore] public Color VolumeColor { get => Color.FromArgb(_VolumeColor); set { _VolumeColor = value.ToArgb(); OnPropertyChanged(); } }
            [XmlIgnore] public Color LongPositionColor { get => Color.FromArgb(_LongPositionColor); set { _LongPositionColor = value.ToArgb(); OnPropertyChanged(); } }
            [XmlIgnore] public Color ShortPositionColor { get => Color.FromArgb(_ShortPositionColor); set { _ShortPositionColor = value.ToArgb(); OnPropertyChanged(); } }
            #endregion

            /// <summary>
            /// Defaults used when there is no file or an element is missing from it.
            /// </summary>
            private int antiAliasingIndex = (int)AntiAliasingStyles.All;
            private double areaSize = 100;
            private double lineThreshold = 300;
            private int framesLimit = 5000;
            private int endIntervalType;
            private int graphTypeValue = 1;
            private int timeframeValue = (int)TimeFrame.M5;
            private int historyProviderIndex;
            private string secCode;
            private bool showVolume = true;
            private bool showPosSize = true;
            private int yAxisIndex = (int)VisibleYAxis.Right;

            /// <summary>
            /// 0 - нет, 1 - текст, 2 - графики, 3 - всё
            /// </summary>
            public int AntiAliasingIndex
            {
                get => antiAliasingIndex;
                set
                {
                    // Subscribers hear both the index name and AntiAliasing, because the enum view
                    // changes along with the index.
                    if (Set(ref antiAliasingIndex, value))
                        OnPropertyChanged(nameof(AntiAliasing));
                }
            }

            [XmlIgnore]
            public AntiAliasingStyles AntiAliasing { get => (AntiAliasingStyles)AntiAliasingIndex; set => AntiAliasingIndex = (int)value; }

            /// <summary>
            /// Видимое число баров
            /// </summary>
            public double AreaSize { get => areaSize; set => Set(ref areaSize, value); }
            /// <summary>
            /// Число видимых баров, начиная с которого цена рисуется линией
            /// </summary>
            public double LineThreshold { get => lineThreshold; set => Set(ref lineThreshold, value); }
            public int FramesLimit { get => framesLimit; set => Set(ref framesLimit, value); }

            /// <summary>
            /// Конец интервала графика: 0 - текущее время, 1 - последняя сделка
            /// </summary>
            public int EndIntervalType { get => endIntervalType; set => Set(ref endIntervalType, value); }

            /// <summary>
            /// Start and End are not saved. Only SetInterval changes them, and it raises no event.
            /// </summary>
            [XmlIgnore]
            public DateTime Start { get; private set; }
            [XmlIgnore]
            public DateTime End { get; private set; }

            /// <summary>
            /// 0 - бары, 1 - свечи, 2 - линия
            /// </summary>
            public int GraphTypeValue { get => graphTypeValue; set => Set(ref graphTypeValue, value); }
            /// <summary>
            /// Таймфрейм в минутах
            /// </summary>
            public int TimeframeValue { get => timeframeValue; set => Set(ref timeframeValue, value); }
            [XmlIgnore]
            public TimeFrame Timeframe => (TimeFrame)TimeframeValue;
            public int HistoryProviderIndex { get => historyProviderIndex; set => Set(ref historyProviderIndex, value); }

            public string SecCode
            {
                get => secCode;
                set
                {
                    // A new SecCode re-marks the indicators so that only those of the chosen
                    // security stay unfiltered.
                    if (Set(ref secCode, value))
                        FilterIndicators();
                }
            }

            /// <summary>
            /// Инструменты из журнала сделок
            /// </summary>
            [XmlIgnore]
            public List<ChartSecurity> SecuritiesList { get; private set; } = new List<ChartSecurity>();

            public bool ShowVolume { get => showVolume; set => Set(ref showVolume, value); }
            public bool ShowPosSize { get => showPosSize; set => Set(ref showPosSize, value); }

            /// <summary>
            /// 0 - слева, 1 - справа, 2 - слева и справа
            /// </summary>
            public int YAxisIndex
            {
                get => yAxisIndex;
                set
                {
                    // Raises YAxis too, in the same way as AntiAliasingIndex.
                    if (Set(ref yAxisIndex, value))
                        OnPropertyChanged(nameof(YAxis));
                }
            }

            [XmlIgnore]
            public VisibleYAxis YAxis { get => (VisibleYAxis)YAxisIndex; set => YAxisIndex = (int)value; }

            /// <summary>
            /// Serialized with the settings. Each indicator's isFilteredOut is recomputed after
            /// load and on every SecCode change.
            /// </summary>
            public List<ChartIndicator> Indicators { get; set; } = new List<ChartIndicator>();

            public void SetInterval(DateTime start, DateTime end)
            {
                Start = start;
                End = end;
            }

            /// <summary>
            /// Сообщает обо всех свойствах, чтобы форма применила загруженные значения, кроме тех,
            /// что загружают график: форма загружает его сама один раз после OnLoad
            /// </summary>
            public void OnLoad()
            {
                // Filtering runs first, so handlers see current indicator flags.
                FilterIndicators();
                // TypeDescriptor lists every public property, including XmlIgnore ones such as the
                // Color wrappers and SecuritiesList, so events fire for those names as well.
                foreach (PropertyDescriptor p in TypeDescriptor.GetProperties(this))
                    if (p.Name != nameof(SecCode) && p.Name != nameof(EndIntervalType) && p.Name != nameof(TimeframeValue))
                        OnPropertyChanged(p.Name);
            }

            public void Dispose()
            {
                // Clearing the handler list means any later change raises nothing.
                PropertyChanged = null;
            }

            private void FilterIndicators()
            {
                // An indicator is filtered out when its SecCode differs from the current one. With
                // SecCode null, only indicators whose SecCode is also null stay in.
                foreach (var indicator in Indicators)
                    indicator.isFilteredOut = indicator.SecCode != SecCode;
            }

            public static TradingLogSettings LoadConfig()
            {
                TradingLogSettings settings = null;
                try
                {
                    // A missing file leaves settings null, and an unreadable or malformed file is
                    // logged. Both cases end with defaults.
                    if (File.Exists(ConfigFile))
                        using (var stream = File.OpenRead(ConfigFile))
                            settings = (TradingLogSettings)new XmlSerializer(typeof(TradingLogSettings)).Deserialize(stream);
                }
                catch (Exception e)
                {
                    LogHelper.WarnException(e.Message, e);
                }
                settings = settings ?? new TradingLogSettings();

                // Gives one row per security in Trades, taking the smallest class code when a
                // security appears under several, sorted by code.
                DataTable dt = SQLiteDB.db.GetDataTable("SELECT seccode, min(classcode) AS classcode FROM Trades GROUP BY seccode ORDER BY seccode");
                settings.SecuritiesList = dt.Rows.Cast<DataRow>().Select(r => new ChartSecurity { SecCode = (string)r["seccode"], ClassCode = (string)r["classcode"] }).ToList();
                // A saved SecCode that is not found among the trades is replaced by the first one,
                // or by null when there are no trades.
                if (!settings.SecuritiesList.Any(a => a.SecCode == settings.SecCode))
                    settings.SecCode = settings.SecuritiesList.FirstOrDefault()?.SecCode;
                // Called again because, when SecCode is unchanged above, Set does not run the
                // filter.
                settings.FilterIndicators();

                return settings;
            }

            public static void SaveConfig(TradingLogSettings settings)
            {
                try
                {
                    // File.Create replaces any existing file. Failures are logged, and the
                    // settings in memory stay as they are.
                    using (var stream = File.Create(ConfigFile))
                        new XmlSerializer(typeof(TradingLogSettings)).Serialize(stream, settings);
                }
                catch (Exception e)
                {
                    LogHelper.WarnException(e.Message, e);
                }
            }

            private bool Set<T>(ref T field, T value, [CallerMemberName] string name = null)
            {
                // object.Equals compares numbers and strings by value, so assigning the same value
                // raises no event.
                if (Equals(field, value))
                    return false;
                field = value;
                OnPropertyChanged(name);
                return true;
            }

            private void OnPropertyChanged([CallerMemberName] string name = null)
            {
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
            }
        }
    }
}
