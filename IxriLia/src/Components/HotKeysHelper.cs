/*
 * Keeps the application's hotkey table. A static constructor builds the config path and loads the
 * bindings once; callers then read or edit HKeys and call Save to write them out as XML. Loading
 * always starts from the built-in default list and copies in only the key and modifier values
 * saved under matching IDs, so the defaults decide which actions exist, their order and their
 * descriptions. Read and write errors are logged as warnings rather than thrown, and a missing or
 * failed load falls back to the defaults.
 */
using IxriLia.Components.Log;
using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using Keys = System.Windows.Forms.Keys;

namespace IxriLia.Components
{
    public static class HotKeysHelper
    {
        /// <summary>
        /// Set once by the static constructor from Program.ConfigPath, before the first Load.
        /// </summary>
        private static string ConfigFile;

        /// <summary>
        /// Runs before any member is first used, so HKeys is already filled when callers first read
        /// it.
        /// </summary>
        static HotKeysHelper()
        {
            ConfigFile = Path.Combine(Program.ConfigPath, "HotKeys.cfg");
            Load();
        }

        #region Properties

        /// <summary>
        /// Load replaces the whole list, so any reference taken before a Load still points at the
        /// previous list.
        /// </summary>
        public static BindingList<Hkey> HKeys { get; set; }

        #endregion Properties

        #region Methods

        public static void Save()
        {
            try
            {
                // FileMode.Create overwrites an existing file, so every Save writes the whole list
                // again.
                using (var fs = File.Open(ConfigFile, FileMode.Create, FileAccess.ReadWrite))
                {
                    var serializer = new XmlSerializer(typeof(BindingList<Hkey>));
                    // Only ID, KeyCode and Modifier are written. Num and Description carry
                    // XmlIgnore, and the get-only Shortcut property is not serialized.
                    serializer.Serialize(fs, HKeys);
                }
            }
            catch (Exception ex)
            {
                // The error is logged and not rethrown, so callers get no signal that saving
                // failed.
                LogHelper.WarnException("HotKeys xml file write error: " + ex.Message, ex);
            }
        }

        public static void Load()
        {
            HKeys = LoadSettings();
        }

        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        private static BindingList<Hkey> LoadSettings()
        {
            // A missing file is not an error: the defaults are returned and nothing is logged.
            if (!File.Exists(ConfigFile))
                return Default();

            try
            {
                using (var fs = File.OpenRead(ConfigFile))
                {
                    var serializer = new XmlSerializer(typeof(BindingList<Hkey>));
                    var obj = serializer.Deserialize(fs);
                    if (obj is BindingList<Hkey>)
                    {
                        var loaded = obj as BindingList<Hkey>;
                        // Merge step. A saved entry whose ID has no default is dropped, and a
                        // default with no saved entry keeps its built-in keys. For example, a file
                        // holding only ID 2 with Control+Q gives the full default list with just
                        // the ID 2 entry changed to Control+Q.
                        var def = Default();
                        foreach (var Key in def)
                        {
                            // SingleOrDefault throws if the file holds two entries with the same
                            // ID. The catch below then logs it and the whole load falls back to
                            // the defaults.
                            var key = loaded.SingleOrDefault(a => a.ID == Key.ID);
                            if (key != null)
                            {
                                Key.KeyCode = key.KeyCode;
                                Key.Modifier = key.Modifier;
                            }
                        }
                        loaded = null;
                        return def;
                    }
                }
            }
            catch (Exception ex)
            {
                LogHelper.WarnException("HotKeys xml file load error: " + ex.Message, ex);
            }

            // Reached after an exception, or when the deserialized object is not a
            // BindingList<Hkey>.
            return Default();
        }

        private static BindingList<Hkey> Default()
        {
            BindingList<Hkey> def = new BindingList<Hkey>();

            // Num = def.Count + 1 gives each entry its 1-based position in insertion order. It is
            // unrelated to ID, which is the stable key matched against the saved file.
            def.Add(new Hkey { Num = def.Count + 1, ID = 0, Description = "Купить по выбранной цене", Modifier = Keys.Control, KeyCode = Keys.Left });
            def.Add(new Hkey { Num = def.Count + 1, ID = 1, Description = "Продать по выбранной цене", Modifier = Keys.Control, KeyCode = Keys.Right });

            def.Add(new Hkey { Num = def.Count + 1, ID = 2, Description = "Купить по рынку", Modifier = Keys.Control, KeyCode = Keys.A });
            def.Add(new Hkey { Num = def.Count + 1, ID = 3, Description = "Продать по рынку", Modifier = Keys.Control, KeyCode = Keys.D });

            def.Add(new Hkey { Num = def.Count + 1, ID = 21, Description = "Реверс позиции (текущий объем)", Modifier = Keys.Control, KeyCode = Keys.R });
            def.Add(new Hkey { Num = def.Count + 1, ID = 22, Description = "Реверс позиции (заданный объем)", Modifier = Keys.Control, KeyCode = Keys.Y });

            def.Add(new Hkey { Num = def.Count + 1, ID = 28, Description = "TakeSpread", Modifier = Keys.Control, KeyCode = Keys.X });
            def.Add(new Hkey { Num = def.Count + 1, ID = 29, Description = "FrontRun покупка", Modifier = Keys.Control, KeyCode = Keys.Z });
            def.Add(new Hkey { Num = def.Count + 1, ID = 30, Description = "FrontRun продажа", Modifier = Keys.Control, KeyCode = Keys.C });

            def.Add(new Hkey { Num = def.Count + 1, ID = 25, Description = "Снять все заявки и стоп-заявки", Modifier = Keys.Shift | Keys.Control, KeyCode = Keys.A });
            def.Add(new Hkey { Num = def.Count + 1, ID = 4, Description = "Снять все заявки", Modifier = Keys.Shift | Keys.Control, KeyCode = Keys.S });
            def.Add(new Hkey { Num = def.Count + 1, ID = 5, Description = "Снять все стоп-заявки", Modifier = Keys.Shift | Keys.Control, KeyCode = Keys.D });
            def.Add(new Hkey { Num = def.Count + 1, ID = 24, Description = "Снять все алго-заявки", Modifier = Keys.Shift | Keys.Control, KeyCode = Keys.F });

            def.Add(new Hkey { Num = def.Count + 1, ID = 26, Description = "Снять заявки на покупку", Modifier = Keys.Shift | Keys.Control, KeyCode = Keys.C });
            def.Add(new Hkey { Num = def.Count + 1, ID = 27, Description = "Снять заявки на продажу", Modifier = Keys.Shift | Keys.Control, KeyCode = Keys.V });

            def.Add(new Hkey { Num = def.Count + 1, ID = 6, Description = "Закрыть по рынку", Modifier = Keys.Control, KeyCode = Keys.Space });
            // No Modifier is set here, so it stays Keys.None and Shortcut shows just the key, for
            // example F1.
            def.Add(new Hkey { Num = def.Count + 1, ID = 7, Description = "Включить/Выключить инструмент", KeyCode = Keys.F1 });

            def.Add(new Hkey { Num = def.Count + 1, ID = 23, Description = "Открыть окно ввода новой заявки", KeyCode = Keys.F3 });
            def.Add(new Hkey { Num = def.Count + 1, ID = 20, Description = "Открыть окно ввода новой стоп-заявки", KeyCode = Keys.F4 });
            def.Add(new Hkey { Num = def.Count + 1, ID = 31, Description = "Открыть стакан котировок", KeyCode = Keys.F5 });
            def.Add(new Hkey { Num = def.Count + 1, ID = 16, Description = "Скрыть/Отобразить параметры торговли", KeyCode = Keys.F6 });
            def.Add(new Hkey { Num = def.Count + 1, ID = 15, Description = "Скрыть/Отобразить журнал событий", KeyCode = Keys.F7 });
            def.Add(new Hkey { Num = def.Count + 1, ID = 8, Description = "Сохранить параметры торговли", KeyCode = Keys.F9 });
            return def;
        }

        #endregion Methods
    }

    public class Hkey
    {
        #region Properties

        /// <summary>
        /// Not stored in the file; Default assigns it again on every load.
        /// </summary>
        [XmlIgnoreAttribute]
        public int Num { get; set; }

        /// <summary>
        /// The only field that links a saved binding to its default entry during the merge.
        /// </summary>
        public int ID { get; set; }

        [XmlIgnoreAttribute]
        public string Description { get; set; }

        public Keys KeyCode { get; set; }

        public Keys Modifier { get; set; }

        public string Shortcut
        {
            get
            {
                // Control with Left gives "Control+Left", and None with F5 gives "F5". A combined
                // modifier such as Shift|Control prints its flag names separated by commas, and
                // each comma is replaced with '+'.
                return (Modifier != Keys.None ? Modifier.ToString().Replace(",", "+") + "+" : string.Empty) + KeyCode.ToString();
            }
        }

        #endregion Properties
    }
}
