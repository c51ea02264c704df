/*
 * Discovers condition types by reflection and keeps the custom strategy configurations, which are
 * loaded from and saved to an XML file in the config folder. The static constructor fills four
 * condition lists once, by scanning the assembly that holds IndCondition for concrete classes of
 * each condition interface. Configurations load lazily on the first read and are held in a
 * completed BlockingCollection. Readers get them only as clones. Save writes the file, swaps in a
 * cloned collection and raises ConfigChanged for each Id that was changed, deleted or added.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Reflection;
using Custom.Xml.Serialization;
using CysaNix;
using CysaNix.Config;
using IxriLia.Components.Log;
using Newtonsoft.Json;

namespace IxriLia.Strategy
{
    public static class CustomStrategyHelper
    {
        /// <summary>
        /// Serializes LoadConfig and Save, so a file read does not interleave with a file write and
        /// collection swap.
        /// </summary>
        private static readonly object lockObject = new object();
        private static readonly string ConfigFile = Path.Combine(Program.ConfigPath, "CustomStrategy.cfg");
        /// <summary>
        /// Null until the first call to GetConfigList, GetConfigByID or GetStrategyName loads it.
        /// After CompleteAdding the collection is read-only, so Save replaces the whole collection
        /// rather than editing it.
        /// </summary>
        private static BlockingCollection<CustomStrategyConfig> ConfigList;

        /// <summary>
        /// Raised by Save once per affected configuration Id, with a fresh object as sender rather
        /// than the helper.
        /// </summary>
        public static event EventHandler<CSConfigChangedEventArgs> ConfigChanged;

        public static List<IConditionOfindicator> IndicatorsList { get; private set; }
        public static List<IConditionIndCross> CrossConditionList { get; private set; }


        public static List<IConditionIndCrossLevel> CrossLevelConditionList { get; private set; }
        public static List<IConditionGridLevels> GridLevelsConditionList { get; private set; }

        public static string Version { get; }

        /// <summary>
        /// Each loader logs its own exceptions. A failed scan therefore leaves its list empty or
        /// partly filled, and the type still initializes.
        /// </summary>
        static CustomStrategyHelper()
        {
            IndicatorsList = LoadIndicatorsList();
            CrossConditionList = LoadCrossConditionList();
            CrossLevelConditionList = LoadCrossLevelConditionList();
            GridLevelsConditionList = LoadGridLevelsConditionList();
            Version = Assembly.GetAssembly(typeof(IndCondition)).GetName().Version.ToString();
        }

        #region индикаторы

        private static List<IConditionOfindicator> LoadIndicatorsList()
        {
            List<IConditionOfindicator> list = new List<IConditionOfindicator>();
            try
            {
                // Only concrete classes count, and each must have a public parameterless
                // constructor. The first type that cannot be created ends the loop through the
                // catch, so only the instances added before it are kept.
                Type[] types = Assembly.GetAssembly(typeof(IndCondition)).GetTypes()
                    .Where(a => a.IsClass && !a.IsAbstract && typeof(IConditionOfindicator).IsAssignableFrom(a)).ToArray();
                foreach (Type type in types)
                {
                    if (Activator.CreateInstance(type) is IConditionOfindicator cond)
                        list.Add(cond);
                }
            }
            catch (Exception ex)
            {
                LogHelper.ErrorException("Исключение в LoadIndicatorsList()", ex);
            }

            return list;
        }

        #endregion

        #region пересечения

        private static List<IConditionIndCross> LoadCrossConditionList()
        {
            List<IConditionIndCross> list = new List<IConditionIndCross>();
            try
            {
                Type[] types = Assembly.GetAssembly(typeof(IndCondition)).GetTypes()
                    .Where(a => a.IsClass && !a.IsAbstract && typeof(IConditionIndCross).IsAssignableFrom(a)).ToArray();

                // One empty CrossParams is shared by every constructor call, so each cross type
                // needs a constructor taking that argument. The listed instances carry no real
                // parameters.
                var cparams = new CrossParams(); //пустой параметр

                foreach (Type type in types)
                {
                    if (Activator.CreateInstance(type, cparams) is IConditionIndCross cond)
                        list.Add(cond);
                }
            }
            catch (Exception ex)
            {
                LogHelper.ErrorException("Исключение в LoadCrossConditionList()", ex);
            }

            return list;
        }
        #endregion

        #region Пересечения с уровнем
        private static List<IConditionIndCrossLevel> LoadCrossLevelConditionList()
        {
            List<IConditionIndCrossLevel> list = new List<IConditionIndCrossLevel>();
            try
            {
                Type[] types = Assembly.GetAssembly(typeof(IndCondition)).GetTypes()
                    .Where(a => a.IsClass && !a.IsAbstract && typeof(IConditionIndCrossLevel).IsAssignableFrom(a)).ToArray();

                // Same pattern as the cross list, with one shared empty CrossLevelParams.
                var cparams = new CrossLevelParams(); //пустой параметр

                foreach (Type type in types)
                {
                    if (Activator.CreateInstance(type, cparams) is IConditionIndCrossLevel cond)
                        list.Add(cond);
                }
            }
            catch (Exception ex)
            {
                LogHelper.ErrorException("Исключение в LoadCrossConditionList()", ex);
            }

            return list;
        }
        #endregion

        #region Условия при расчете сетки
        private static List<IConditionGridLevels> LoadGridLevelsConditionList()
        {
            var list = new List<IConditionGridLevels>();
            try
            {
                Type[] types = Assembly.GetAssembly(typeof(IndCondition)).GetTypes()
                    .Where(a => a.IsClass && !a.IsAbstract && typeof(IConditionGridLevels).IsAssignableFrom(a)).ToArray();

                // Same pattern, with one shared empty GridLevelsParams.
                var cparams = new GridLevelsParams(); //пустой параметр

                foreach (Type type in types)
                {
                    if (Activator.CreateInstance(type, cparams) is IConditionGridLevels cond)
                        list.Add(cond);
                }
            }
            catch (Exception ex)
            {
                LogHelper.ErrorException("Исключение в LoadGridLevelsConditionList()", ex);
            }

            return list;
        }
        #endregion

        /// <summary>
        /// Reads the config file under the lock and always returns a completed collection with at
        /// least one entry.
        /// </summary>
        private static BlockingCollection<CustomStrategyConfig> LoadConfig()
        {
            lock (lockObject)
            {
                BlockingCollection<CustomStrategyConfig> list = new BlockingCollection<CustomStrategyConfig>();
                if (File.Exists(ConfigFile))
                {
                    try
                    {
                        using (FileStream fs = File.OpenRead(ConfigFile))
                        {
                            var serializer = new CustomXmlSerializer(typeof(List<CustomStrategyConfig>));
                            object tmp = serializer.Deserialize(fs);
                            // A file whose root is some other type is ignored, which leaves the
                            // list empty.
                            if (tmp is List<CustomStrategyConfig>)
                            {
                                foreach (CustomStrategyConfig c in tmp as List<CustomStrategyConfig>)
                                {
                                    // Entries that fail CheckConfig are dropped one by one, so a
                                    // single bad entry does not reject the whole file.
                                    if (c.CheckConfig()) list.Add(c);
                                }
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        LogHelper.ErrorException($"Ошибка при открытии файла конфигурации ({ConfigFile})", ex);
                    }
                }

                // A missing file, an unreadable file and a file with no valid entries all end here
                // with one default config of Id 1.
                if (list.Count == 0) list.Add(new CustomStrategyConfig { Id = 1 });
                // After CompleteAdding, enumerating the collection yields its items without
                // removing them, and any further Add throws.
                list.CompleteAdding();
                return list;
            }
        }

        /// <summary>
        /// Compares position by position, so the same configs in a different order count as a
        /// change. ConfigList must already be loaded.
        /// </summary>
        public static bool HaveChanges(CustomStrategyConfig[] nList)
        {
            var oList = ConfigList.ToArray();

            if (nList.Length != oList.Length) return true;

            for (int index = 0; index < nList.Length; index++)
            {
                if (!nList[index].Equals(oList[index])) return true;
            }

            return false;
        }

        public static void Save(List<CustomStrategyConfig> List)
        {
            lock (lockObject)
            {
                // Versions are updated before serializing, so the file stores the new versions.
                // The caller's own instances are changed as well.
                List.ForEach(a =>
                {
                    a.UpdateVersion();
                });

                try
                {
                    // FileMode.Create truncates an existing file, so afterwards the file holds
                    // only this list.
                    using (FileStream fs = File.Open(ConfigFile, FileMode.Create, FileAccess.ReadWrite))
                    {
                        var serializer = new CustomXmlSerializer(typeof(List<CustomStrategyConfig>));
                        serializer.Serialize(fs, List);
                    }
                }
                catch (Exception ex)
                {
                    // A write failure is only logged. The in-memory collection below is still
                    // replaced, so memory and file can differ until a later save succeeds.
                    LogHelper.ErrorException(ex.Message, ex);
                }

                var nList = new BlockingCollection<CustomStrategyConfig>();
                // Storing clones means that later edits to the caller's objects change neither the
                // cache nor the comparison below.
                List.ForEach(a => nList.Add(a.Clone() as CustomStrategyConfig));
                nList.CompleteAdding();

                var oList = ConfigList;
                ConfigList = nList;

                //Отправка событий изменения и удаления
                foreach (CustomStrategyConfig oCfg in oList)
                {
                    // SingleOrDefault throws if two new configs share an Id, so Ids must be
                    // unique. Example: old Ids {1, 2} and new Ids {2, 3}, with 2 edited, raise
                    // ItemChanged for 2 and ItemDeleted for 1 here, then ItemAdded for 3 below.
                    var nCfg = nList.SingleOrDefault(a => a.Id == oCfg.Id);
                    if (nCfg != null)
                    {
                        //Изменилась
                        if (!oCfg.Equals(nCfg))
                        {
                            // Whether a config changed is decided only by Equals between the old
                            // entry and the new entry with the same Id.
                            ConfigChanged?.Invoke(new object(),new CSConfigChangedEventArgs(nCfg.Id, ListChangedType.ItemChanged));
                        }
                    }
                    else
                    {
                        //Удалилась
                        ConfigChanged?.Invoke(new object(), new CSConfigChangedEventArgs(oCfg.Id, ListChangedType.ItemDeleted));
                    }
                }

                //Добавленные
                foreach (CustomStrategyConfig cfg in nList.Where(a => !oList.Any(b => b.Id == a.Id)))
                {
                    // New Ids absent from the old collection raise ItemAdded, after all changes
                    // and deletions have been raised.
                    ConfigChanged?.Invoke(new object(), new CSConfigChangedEventArgs(cfg.Id, ListChangedType.ItemAdded));
                }
            }
        }

        /// <summary>
        /// Loads on first use and returns clones, so callers may edit the result freely. Their
        /// edits reach the cache only through Save.
        /// </summary>
        public static List<CustomStrategyConfig> GetConfigList()
        {
            if (ConfigList == null) ConfigList = LoadConfig();
            return ConfigList.Select(I => I.Clone() as CustomStrategyConfig).ToList<CustomStrategyConfig>();
        }

        public static CustomStrategyConfig GetConfigByID(int id)
        {
            if (ConfigList == null) ConfigList = LoadConfig();
            
            var Cfg = ConfigList.SingleOrDefault(a => a.Id == id);
            // An unknown Id yields a new config with Id 0 and Name "Нет" instead of null, so
            // callers need no null check.
            if (Cfg == null) return new CustomStrategyConfig { Id = 0, Name = "Нет" };
            return Cfg.Clone() as CustomStrategyConfig;
        }

        public static string GetStrategyName(int id)
        {
            if (ConfigList == null) ConfigList = LoadConfig();
            
            var Cfg = ConfigList.SingleOrDefault(a => a.Id == id);
            // Uses the same fallback text as GetConfigByID for an unknown Id. The name is read
            // from the cached entry directly, with no clone.
            if (Cfg == null) return "Нет";
            
            return Cfg.Name;
        }

        public static void ExportConfigToFile(string file, CustomStrategyConfig Config)
        {
            // UpdateVersion changes the passed config itself before it is written. Failures are
            // logged and not thrown, so the caller gets no failure signal.
            Config.UpdateVersion();
            try
            {
                using (FileStream fs = File.Open(file, FileMode.Create, FileAccess.ReadWrite))
                {
                    var serializer = new CustomXmlSerializer(typeof(CustomStrategyConfig));
                    serializer.Serialize(fs, Config);
                }
            }
            catch (Exception ex)
            {
                LogHelper.ErrorException(ex.Message, ex);
            }
        }

        /// <summary>
        /// Returns null when the file is missing, cannot be read or deserialized, has another root
        /// type, or fails CheckConfig. Otherwise it returns the checked config.
        /// </summary>
        public static CustomStrategyConfig ImportConfigFromFile(string file)
        {
            CustomStrategyConfig Config = null;
            if (File.Exists(file))
            {
                try
                {
                    using (FileStream fs = File.OpenRead(file))
                    {
                        var serializer = new CustomXmlSerializer(typeof(CustomStrategyConfig));
                        object tmp = serializer.Deserialize(fs);
                        if (tmp is CustomStrategyConfig)
                        {
                            Config = tmp as CustomStrategyConfig;
                            if (!Config.CheckConfig()) //Проверка загруженого файла
                            {
                                LogHelper.Error("Ошибка при импорте файла стратегии");
                                return null;
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    LogHelper.ErrorException("Ошибка при импорте файла стратегии", ex);
                }
            }

            return Config;
        }
    }

    /// <summary>
    /// Tells ConfigChanged subscribers which config Id was affected and whether it was added,
    /// changed or deleted.
    /// </summary>
    public class CSConfigChangedEventArgs : EventArgs
    {
        public ListChangedType ListChangedType { get; }
        public int ID { get; }

        public CSConfigChangedEventArgs(int ID, ListChangedType ListChangedType)
        {
            this.ListChangedType = ListChangedType;
            this.ID = ID;
        }
    }
}
