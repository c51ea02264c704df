/*
 * Keeps three histogram selections as list indexes, loads them from a config file in the
 * constructor and writes them back on SaveSettings. Each index setter raises PropertyChanged
 * through Set only when the value changes. The typed properties cast the indexes straight to
 * enums, so each display list must stay in its enum's order. Load and save failures are logged as
 * warnings and never thrown.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using IxriLia.Components.Log;

namespace IxriLia.Dialogs
{
    public partial class TradingLogForm
    {
        /// <summary>
        /// Вид гистограммы истории: что показывают столбцы, период и подписи.
        /// Выбранные номера хранятся в файле строками "Свойство=значение".
        /// </summary>
        public class HistogramChartSettings : INotifyPropertyChanged
        {
            /// <summary>
            /// File in Program.ConfigPath holding one "Name=index" line per selection.
            /// </summary>
            private static readonly string ConfigFile = Path.Combine(Program.ConfigPath, "TradingLogHistogram.cfg");

            public event PropertyChangedEventHandler PropertyChanged;

            /// <summary>
            /// These default to 0, the first item of each list, when the file is absent or a value
            /// is rejected.
            /// </summary>
            private int graphTypeSelectedIndex;
            private int periodsSelectedIndex;
            private int barLabelsSelectedIndex;

            /// <summary>
            /// В порядке HistoryGraphType
            /// </summary>
            public List<string> GraphTypeList { get; } = new List<string> { "Прибыль", "Доход", "Макс. / мин. прибыль" };
            /// <summary>
            /// В порядке HistoryTimeFrame
            /// </summary>
            public List<string> PeriodsList { get; } = new List<string> { "День", "Месяц", "Год" };
            /// <summary>
            /// В порядке HistoryLabels
            /// </summary>
            public List<string> BarLabelsList { get; } = new List<string> { "Без подписей", "Прибыль", "Доход", "Сделки", "Трейды", "Длинные / Короткие",
                "Прибыльные / Убыточные", "Прибыльные / Убыточные %", "Ср. прибыль / Ср. убыток", "Мин. / Макс. прибыль",
                "Комиссия", "Комиссия брокера", "Комиссия ТС", "Объем" };

            public int GraphTypeSelectedIndex { get => graphTypeSelectedIndex; set => Set(ref graphTypeSelectedIndex, value); }
            public int PeriodsSelectedIndex { get => periodsSelectedIndex; set => Set(ref periodsSelectedIndex, value); }
            public int BarLabelsSelectedIndex { get => barLabelsSelectedIndex; set => Set(ref barLabelsSelectedIndex, value); }

            /// <summary>
            /// The casts do no range check; only the constructor bounds the indexes.
            /// </summary>
            public HistoryGraphType GraphType => (HistoryGraphType)GraphTypeSelectedIndex;
            public HistoryTimeFrame Period => (HistoryTimeFrame)PeriodsSelectedIndex;
            public HistoryLabels Labels => (HistoryLabels)BarLabelsSelectedIndex;

            public HistogramChartSettings()
            {
                try
                {
                    if (File.Exists(ConfigFile))
                    {
                        // Lines that do not split into exactly two parts are skipped, so a line
                        // with a second '=' is ignored. A non-numeric value or a repeated name
                        // throws, which leaves all three indexes at their defaults.
                        var values = File.ReadAllLines(ConfigFile).Select(l => l.Split('=')).Where(a => a.Length == 2).ToDictionary(a => a[0], a => int.Parse(a[1]));
                        // Each value is taken only if it is a valid index of its list; with three
                        // graph types, 3 or -1 is ignored and the field keeps its default.
                        if (values.TryGetValue(nameof(GraphTypeSelectedIndex), out int g) && g >= 0 && g < GraphTypeList.Count) graphTypeSelectedIndex = g;
                        if (values.TryGetValue(nameof(PeriodsSelectedIndex), out int p) && p >= 0 && p < PeriodsList.Count) periodsSelectedIndex = p;
                        if (values.TryGetValue(nameof(BarLabelsSelectedIndex), out int b) && b >= 0 && b < BarLabelsList.Count) barLabelsSelectedIndex = b;
                    }
                }
                catch (Exception e)
                {
                    LogHelper.WarnException(e.Message, e);
                }
            }

            public void SaveSettings()
            {
                try
                {
                    // Overwrites the whole file with the three current indexes, for example
                    // "PeriodsSelectedIndex=1" when the second period item is chosen.
                    File.WriteAllLines(ConfigFile, new[]
                    {
                        nameof(GraphTypeSelectedIndex) + "=" + GraphTypeSelectedIndex,
                        nameof(PeriodsSelectedIndex) + "=" + PeriodsSelectedIndex,
                        nameof(BarLabelsSelectedIndex) + "=" + BarLabelsSelectedIndex
                    });
                }
                catch (Exception e)
                {
                    LogHelper.WarnException(e.Message, e);
                }
            }

            /// <summary>
            /// CallerMemberName supplies the calling property's name, so each setter reports itself
            /// without a string literal.
            /// </summary>
            private void Set(ref int field, int value, [CallerMemberName] string name = null)
            {
                if (field == value)
                    return;
                field = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
            }
        }
    }
}
