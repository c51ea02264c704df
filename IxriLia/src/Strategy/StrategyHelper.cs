/*
 * Builds one static list of every strategy the program can select. The list opens with two
 * built-in entries: an empty "none" entry with a null type, and the user-configured
 * CustomStrategy. The static constructor then scans a "strategy" folder next to the executable.
 * For each .dll, it uses reflection to find concrete IStrategy classes and appends a StrategyInfo
 * filled from the assembly's attributes. GetStrategyByName and GetStrategyIndexByName search this
 * list later. A duplicate name during loading shows a dialog that can end the process.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using CysaNix;
using IxriLia.Components.Log;
using StrategyInterface;

#endregion Using Directives

namespace IxriLia.Strategy
{
    /// <summary>
    /// The list is filled once, on first use of the class. Any dialog raised while loading
    /// strategies appears at that moment.
    /// </summary>
    public static class StrategyHelper
    {
        /// <summary>
        /// Глобальный лист, содержащий все доступные стратегии
        /// </summary>
        public static List<StrategyInfo> Strategy_List { get; private set; }

        /// <summary>
        /// Статический конструктор класса
        /// </summary>
        static StrategyHelper()
        {
            // The order of these entries matters. Index 0 is the "none" entry whose Name is "Нет",
            // and the lookups below fall back to it.
            Strategy_List = new List<StrategyInfo>();
            // Стратегия по-умолчанию
            Strategy_List.Add(new StrategyInfo("none", null, "Нет", "1.0.0.0", "", "vendor.example", "Нет", "Без стратегии", String.Empty, false));
            // Cтратегия пользователя
            Strategy_List.Add(new StrategyInfo("custom", typeof(CustomStrategy), "Конструктор", Assembly.GetAssembly(typeof(IndCondition)).GetName().Version.ToString(), "", "vendor.example", "Настраиваемая", "Настраиваемая стратегия", String.Empty, false));

            // The folder is resolved against the executable's startup directory, not the current
            // working directory.
            String dir = Path.Combine(Application.StartupPath, "strategy");

            // Загружаем стратегии
            StrategyHelper.LoadStrategy(dir);
        }

        /// <summary>
        /// Загружает стратегии из директории
        /// </summary>
        private static void LoadStrategy(String Path)
        {
            // If the folder does not exist, the list holds only the two built-in entries.
            if (!Directory.Exists(Path)) return;

            foreach (String file in Directory.GetFiles(Path))
            {
                FileInfo FI = new FileInfo(file);
                // string.Equals compares ordinally, so only the exact lower-case ".dll" extension
                // is loaded.
                if (FI.Extension.Equals(".dll"))
                {
                    Assembly ASS = null;
                    // Only BadImageFormatException is caught. For it, the file is logged and
                    // skipped because ASS stays null.
                    try { ASS = Assembly.LoadFile(file); }
                    catch (BadImageFormatException)
                    {
                        LogHelper.Error(String.Format("При загрузке файла стратегии {0} возникла ошибка. Данный файл не является сборкой .NET.", FI.Name));
                    }
                    if (ASS != null)
                    {
                        // В одной сборке может быть несколько стратегий. Перебираем все типы
                        Type[] types = new Type[0];
                        // If the types cannot be loaded, types stays the empty array, so the
                        // assembly adds no strategies.
                        try { types = ASS.GetTypes(); }
                        catch (ReflectionTypeLoadException)
                        {
                            // Данная ошибка может произойти в случае разных версий сборок, например StrategyInterface и самой стратегии.
                            LogHelper.Error(String.Format("При загрузке файла стратегии {0} возникла ошибка. Данный файл не совместим с текущей версией программы.", FI.Name));
                        }
                        // The first matching class takes the product name, or the assembly name if
                        // there is no product attribute. Each later class in the same assembly
                        // takes its class name. For example, product "Alpha" with classes A and B
                        // gives names "Alpha" and "B".
                        bool firstType = true;
                        foreach (Type t in types)
                        {
                            // Работа с каждым типом
                            if (t.IsClass && !t.IsAbstract && typeof(IStrategy).IsAssignableFrom(t))
                            {
                                // прочитаем атрибуты сборки
                                object[] attr = ASS.GetCustomAttributes(typeof(AssemblyProductAttribute), false);
                                // Получим имя стратегии
                                string Name = (attr.Length == 0) ? ASS.ManifestModule.Assembly.GetName().Name : ((AssemblyProductAttribute)attr[0]).Product;
                                // Следующие стратегии той же сборки называются по имени класса
                                if (!firstType) Name = t.Name;
                                firstType = false;
                                // получим номер версии
                                string Ver = ASS.GetName().Version.ToString();
                                // кем сделан
                                attr = ASS.GetCustomAttributes(typeof(AssemblyCopyrightAttribute), false);
                                // A missing attribute yields String.Empty, so these fields are
                                // never null for loaded strategies.
                                string Author = (attr.Length == 0) ? String.Empty : ((AssemblyCopyrightAttribute)attr[0]).Copyright;
                                // и разработано ли в компании
                                attr = ASS.GetCustomAttributes(typeof(AssemblyCompanyAttribute), false);
                                string Company = (attr.Length == 0) ? String.Empty : ((AssemblyCompanyAttribute)attr[0]).Company;
                                // описание
                                attr = ASS.GetCustomAttributes(typeof(AssemblyDescriptionAttribute), false);
                                string Desc = (attr.Length == 0) ? String.Empty : ((AssemblyDescriptionAttribute)attr[0]).Description;
                                // и заголовок
                                attr = ASS.GetCustomAttributes(typeof(AssemblyTitleAttribute), false);
                                string Title = (attr.Length == 0) ? String.Empty : ((AssemblyTitleAttribute)attr[0]).Title;
                                // Файл с описанием
                                String HelpFile = String.Empty;
                                // Help files are checked in this order: .chm, _Help.chm, .pdf,
                                // _Help.pdf. The first one found wins, so Foo.dll takes Foo.chm
                                // over Foo_Help.pdf. If none exists, HelpFile stays empty.
                                if (System.IO.File.Exists(FI.FullName.Replace(".dll", ".chm")))
                                {
                                    HelpFile = FI.FullName.Replace(".dll", ".chm");
                                }
                                else if (System.IO.File.Exists(FI.FullName.Replace(".dll", "_Help.chm")))
                                {
                                    HelpFile = FI.FullName.Replace(".dll", "_Help.chm");
                                }
                                else if (System.IO.File.Exists(FI.FullName.Replace(".dll", ".pdf")))
                                {
                                    HelpFile = FI.FullName.Replace(".dll", ".pdf");
                                }
                                else if (System.IO.File.Exists(FI.FullName.Replace(".dll", "_Help.pdf")))
                                {
                                    HelpFile = FI.FullName.Replace(".dll", "_Help.pdf");
                                }

                                // Проверяем использование обработчика OnQuote на наличие в классе стратегии
                                MethodInfo Info = t.GetMethod("OnQuote", new Type[] { typeof(IQuoteL2) });
                                // GetMethod finds only a public OnQuote(IQuoteL2). The flag is
                                // true only when that method exists and is declared outside
                                // StrategyBase, that is, when the strategy declares its own
                                // handler.
                                bool UsedOnQuote = (Info == null) ? false : (Info.DeclaringType == typeof(StrategyBase)) ? false : true;

                                // inherit is false, so the attribute must sit on the strategy
                                // class itself. Without it, StopLossConfig is null.
                                var config = t.GetCustomAttributes(typeof(ModuleStopLossConfigAttribute), false);
                                var StopLossConfig = (config.Length == 0) ? null : (ModuleStopLossConfigAttribute)config[0];

                                // Пoдключаем новый тип стратегии
                                if (!Strategy_List.Any(a => a.Name == Name))
                                {
                                    // Names must be unique. Files come in Directory.GetFiles
                                    // order, and the first class with a given name wins. This also
                                    // means a plugin cannot reuse a built-in name.
                                    Strategy_List.Add(new StrategyInfo(file, t, Name, Ver, Author, Company, Title, Desc, HelpFile, UsedOnQuote, StopLossConfig));
                                }
                                else
                                {
                                    LogHelper.Error("При загрузке файла стратегии " + FI.Name + " возникла ошибка. Существует несколько стратегий с именем " + Name + ".");
                                    // OK skips only this class and loading continues. Cancel ends
                                    // the whole process with exit code 0.
                                    if (MessageBox.Show("При загрузке файла стратегии " + FI.Name + " возникла ошибка." + "\n" +
                                        "Существует несколько стратегий с именем '" + Name + "'." + "\n" +
                                        "Стратегия загружена не будет. Продолжить?", "Ошибка загрузки стратегии!", MessageBoxButtons.OKCancel, MessageBoxIcon.Error) == DialogResult.Cancel)
                                    {
                                        Environment.Exit(0);
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Возвращает настройку стратегии по имени стратегии
        /// </summary>
        public static StrategyInfo GetStrategyByName(string name)
        {
            // "BuyAndHold" is not in the list. Each call returns a new StrategyInfo for it, with
            // File "none".
            StrategyInfo result = null;
            if (name == "BuyAndHold")
            {
                result = new StrategyInfo("none", typeof(BuyAndHold), "BuyAndHold", "1.0.0.0", String.Empty, "vendor.example", "BuyAndHold", String.Empty, String.Empty, false);
            }
            else
            {
                // SingleOrDefault relies on names staying unique, which LoadStrategy enforces for
                // the entries it adds.
                result = Strategy_List.SingleOrDefault(a => a.Name == name);
            }
            if (result == null)
            {
                // An unknown name falls back to the built-in "none" entry. That entry is always
                // added first, so Single finds exactly one.
                result = Strategy_List.Single(a => a.Name == "Нет");
            }
            return result;
        }

        /// <summary>
        /// Returns the list position of the named strategy. An unknown name returns 0, which is the
        /// "none" entry.
        /// </summary>
        public static Int32 GetStrategyIndexByName(string name)
        {
            Int32 result = 0;
            if (Strategy_List != null)
            {
                var strategy = Strategy_List.SingleOrDefault(a => a.Name == name);
                if (strategy != null)
                {
                    result = Strategy_List.IndexOf(strategy);
                }
            }
            return result;
        }
    }
}
