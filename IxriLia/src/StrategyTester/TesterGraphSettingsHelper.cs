/*
 * Reads and writes the chart settings as one "Name=value" line per writable property. Values use
 * the invariant culture, so the file reads back the same under any regional format. Loading starts
 * from a new TesterGraphSettings with its defaults and overwrites only the properties found in the
 * file. Failures are logged, never thrown.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Linq;
using IxriLia.Components.Log;

namespace IxriLia.StrategyTester
{
    /// <summary>
    /// Загрузка и сохранение настроек графика тестера (строки "Свойство=значение")
    /// </summary>
    public static class TesterGraphSettingsHelper
    {
        private static readonly string ConfigFile = Path.Combine(Program.ConfigPath, "TesterGraph.cfg");

        public static TesterGraphSettings LoadConfig()
        {
            var settings = new TesterGraphSettings();
            try
            {
                if (File.Exists(ConfigFile))
                {
                    var props = TypeDescriptor.GetProperties(settings);
                    // Splitting into at most two parts keeps any '=' that is part of a value, and
                    // lines without '=' are skipped.
                    foreach (var pair in File.ReadAllLines(ConfigFile).Select(l => l.Split(new[] { '=' }, 2)).Where(a => a.Length == 2))
                    {
                        var p = props[pair[0]];
                        // Unknown and read-only names are ignored. A value that fails to convert
                        // ends the loop, and the properties already set keep their values.
                        if (p != null && !p.IsReadOnly)
                            p.SetValue(settings, p.Converter.ConvertFromInvariantString(pair[1]));
                    }
                }
            }
            catch (Exception e)
            {
                LogHelper.WarnException(e.Message, e);
            }
            return settings;
        }

        public static void SaveConfig(TesterGraphSettings settings)
        {
            try
            {
                // Every writable property is written, including those still at their default.
                File.WriteAllLines(ConfigFile, TypeDescriptor.GetProperties(settings).Cast<PropertyDescriptor>()
                    .Where(p => !p.IsReadOnly).Select(p => p.Name + "=" + p.Converter.ConvertToInvariantString(p.GetValue(settings))));
            }
            catch (Exception e)
            {
                LogHelper.WarnException(e.Message, e);
            }
        }
    }
}
