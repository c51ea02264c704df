/*
 * Holds the description of one strategy and builds its settings from the controls that the
 * strategy declares. GetControls takes those controls either from CustomStrategyHelper by id or
 * from a short-lived instance made by CreateInstance. GetStrategyConfig turns the controls into a
 * DataSet with one "controls" table, holding one column and one value per control.
 * UpdateStrategyConfig starts from those defaults and copies in any value from a saved DataSet
 * whose type still matches, reporting the keys it could not restore. CreateInstance falls back to
 * EmptyStrategy when there is no class or construction fails.
 */
#region Using Directives

using CysaNix;
using IxriLia.Connector;
using IxriLia.Connector.DataStructures;
using IxriLia.Components.Log;
using System;
using System.IO;
using System.Collections.Generic;
using System.Xml.Serialization;
using StrategyInterface;
using System.Data;
using System.Linq;
using ConnectorHelper = IxriLia.Connector.ConnectorHelper;

#endregion Using Directives

namespace IxriLia.Strategy
{
    /// <summary>
    /// Класс хранит информацию о стратегии
    /// </summary>
    public class StrategyInfo
    {
        /// <summary>
        /// Возвращает тип класса, реализующего стратегию
        /// </summary>
        private readonly Type ClassType;
        /// <summary>
        /// Путь к файлу стратегии
        /// </summary>
        public string File { get; }
        /// <summary>
        /// Название стратегии
        /// </summary>
        public string Name { get; }
        /// <summary>
        /// Версия стратегии
        /// </summary>
        public string Version { get; }
        /// <summary>
        /// Автор стратегии
        /// </summary>
        public string Author { get; }
        /// <summary>
        /// Компания разработчик
        /// </summary>
        public string Company { get; }
        /// <summary>
        /// Название сборки (или анализатора, если стратегии считаются суммой анализаторов)
        /// </summary>
        public string Title { get; }
        /// <summary>
        /// Описание стратегии
        /// </summary>
        public string Description { get; }
        /// <summary>
        /// Файл с описанием стратегии
        /// </summary>
        public string HelpFile { get; }
        /// <summary>
        /// Является ли стратегия пользовательской
        /// </summary>
        public bool IsCustomStrategy { get; }
        /// <summary>
        /// Есть ли обработчик события OnQuote
        /// </summary>
        public bool IsUsedOnQuote { get; }
        /// <summary>
        /// Null when the 10-argument constructor is used, or when the class has no
        /// ModuleStopLossConfigAttribute.
        /// </summary>
        public ModuleStopLossConfigAttribute StopLossConfig { get; }

        /// <summary>
        /// Конструктор класса
        /// </summary>
        public StrategyInfo(string file, Type cl, string name, string ver, string author, string company, string title, string desc, string helpfile, bool on_quote)
        {
            File = file;
            ClassType = cl;
            Name = name;
            Version = ver;
            Author = author;
            Company = company;
            Title = title;
            Description = desc;
            HelpFile = helpfile;
            IsUsedOnQuote = on_quote;
            // Only the exact CustomStrategy type counts as custom. This flag decides where
            // GetControls takes its controls from.
            IsCustomStrategy = cl == typeof(CustomStrategy);
        }

        public StrategyInfo(string file, Type cl, string name, string ver, string author, string company, string title, string desc, string helpfile, bool on_quote, ModuleStopLossConfigAttribute StopLossConfig)
            : this(file, cl, name, ver, author, company, title, desc, helpfile, on_quote)
        {
            // The 10-argument constructor runs first and sets every other property.
            this.StopLossConfig = StopLossConfig;
        }
        /// <summary>
        /// Получает контролы стратегии
        /// </summary>

        public Dictionary<string, S_Control> GetControls(Int32 Custom_Id)
        {
            // Custom strategies take their controls from the configuration stored under Custom_Id.
            // For other strategies the id is ignored.
            if (IsCustomStrategy)
            {
                return CustomStrategyHelper.GetConfigByID(Custom_Id).GetControls();
            }
            else
            {
                Dictionary<string, S_Control> result = new Dictionary<string, S_Control>();
                // A new instance is made on every call just to read its Controls.
                IStrategy control = CreateInstance();
                if (control != null)
                {
                    result = control.Controls;
                    // The instance is disposed after its Controls have been read. The returned
                    // dictionary is still used afterwards.
                    if (control is IDisposable)
                        (control as IDisposable).Dispose();
                }
                // If the type does not implement IStrategy, the `as` cast in CreateInstance gives
                // null, and an empty dictionary is returned.
                return result;
            }
        }

        public List<InfoBoxData> GetInfoDataList(Int32 Custom_Id)
        {
            // One entry per info-box control, keyed by the control's key and starting with an
            // empty value.
            return GetControls(Custom_Id).Where(a => a.Value is S_InfoBox).Select(a => new InfoBoxData(a.Key, string.Empty)).ToList();
        }

        /// <summary>
        /// Возвращает набор параметров стратегии
        /// </summary>
        public System.Data.DataSet GetStrategyConfig(Int32 Custom_Id, String SecCode, ExchangeType Exchange)
        {
            Dictionary<string, S_Control> Controls;

            // The id matters only for CustomStrategy; GetControls(0) serves every other strategy.
            if (ClassType == typeof(CustomStrategy))
            {
                Controls = GetControls(Custom_Id);
            }
            else
            {
                Controls = GetControls(0);
            }

            var config = new DataSet("ver_" + Version);
            var t1 = new DataTable("controls");
            // Row 0 is added before any column exists. Each control then adds its column and fills
            // row 0, so the table always has exactly one row.
            t1.Rows.Add();
            foreach (var c in Controls)
            {
                string str;
                if (c.Value is S_GraphID_TextBox)
                {
                    var _c = c.Value as S_GraphID_TextBox;
                    t1.Columns.Add(c.Key, typeof(string));
                    switch (Exchange)
                    {
                        case ExchangeType.FORTS:
                            // The security-code prefix depends on the exchange. FORTS keeps 2
                            // characters ("ABCD" → "AB") and FORTS_CURRENCY keeps 3. SPBXM drops
                            // the last 4 when the code has at least 5 characters ("ABCDEFGH" →
                            // "ABCD"). Substring throws if a FORTS code is shorter than 2
                            // characters or a FORTS_CURRENCY code is shorter than 3.
                            str = SecCode.Substring(0, 2);
                            break;
                        case ExchangeType.MICEX:
                            str = SecCode;
                            break;
                        case ExchangeType.FORTS_CURRENCY:
                            str = SecCode.Substring(0, 3);
                            break;
                        case ExchangeType.SPBXM:
                            str = SecCode.Length >= 5 ? SecCode.Substring(0, SecCode.Length - 4) : SecCode;
                            break;
                        case ExchangeType.UNKNOWN:
                        default:
                            str = SecCode;
                            break;
                    }
                    // The stored value is prefix + "_" + control text. For example, "AB" and
                    // "main" give "AB_main".
                    t1.Rows[0][c.Key] = str + "_" + _c.Text;
                }
                else if (c.Value is S_TextBox)
                {
                    var _c = c.Value as S_TextBox;
                    t1.Columns.Add(c.Key, typeof(string));
                    t1.Rows[0][c.Key] = _c.Text;
                }
                else if (c.Value is S_ComboBox)
                {
                    var _c = c.Value as S_ComboBox;
                    t1.Columns.Add(c.Key, typeof(int));
                    // The combo box is stored as an int column holding SelectedItem.
                    // UpdateStrategyConfig treats that value as an item index.
                    t1.Rows[0][c.Key] = _c.SelectedItem;
                }
                else if (c.Value is S_NumericUpDown)
                {
                    var _c = c.Value as S_NumericUpDown;
                    t1.Columns.Add(c.Key, typeof(decimal));
                    t1.Rows[0][c.Key] = _c.Value;
                }
                else if (c.Value is S_CheckBox)
                {
                    var _c = c.Value as S_CheckBox;
                    t1.Columns.Add(c.Key, typeof(bool));
                    t1.Rows[0][c.Key] = _c.Checked;
                }
                else if (c.Value is S_DateTimePicker)
                {
                    var _c = c.Value as S_DateTimePicker;
                    t1.Columns.Add(c.Key, typeof(DateTime));
                    t1.Rows[0][c.Key] = _c.Value;
                }
                else if ((c.Value is S_Button) || (c.Value is S_InfoBox) || (c.Value is S_GroupBox)) { /* ничего не делаем */}
                else
                {
                    // A control of an unknown type is logged and left out of the table.
                    LogHelper.Add(String.Format("Ошибка. Стратегия {0} содержит неизвестный тип контрола {1}", Name, c.Key), LogIcon.Error);
                }
            }
            config.Tables.Add(t1);

            return config;
        }

        /// <summary>
        /// Обновляет конфигурацию стратегии на основе старой конфигурации
        /// </summary>
        public DataSet UpdateStrategyConfig(DataSet Old, Int32 Custom_Id, String SecCode, ExchangeType Exchange, out string[] MissingElements)
        {
            Dictionary<string, S_Control> strategyControls = GetControls(Custom_Id);
            // New holds the defaults from the current controls. Saved values are copied over them
            // below.
            var New = GetStrategyConfig(Custom_Id, SecCode, Exchange);
            if (Old == null || !(Old.Tables.Contains("controls")))
            {
                // With no usable saved table, every control key is reported as missing, buttons
                // and group boxes included.
                MissingElements = (from a in strategyControls select a.Key).ToArray();
                return New;
            }

            List<String> missingCtrl = new List<string>();

            var t1 = Old.Tables["controls"];

            // A saved value is copied only if its column exists and its runtime type matches the
            // control's column type. Otherwise the key is reported as missing and the default
            // stays. Keys of buttons, info boxes and group boxes are not reported in this loop.
            foreach (var c in strategyControls)
            {
                if (c.Value is S_GraphID_TextBox)
                {
                    if (t1.Columns.Contains(c.Key) && (t1.Rows.Count >= 1) && (t1.Rows[0][c.Key] is string))
                    {
                        // The saved value is copied as it is, so the security-code prefix from the
                        // earlier configuration is kept and not rebuilt from SecCode.
                        New.Tables["controls"].Rows[0][c.Key] = t1.Rows[0][c.Key];
                    }
                    else
                    {
                        missingCtrl.Add(c.Key);
                    }
                }
                else if (c.Value is S_TextBox)
                {
                    if (t1.Columns.Contains(c.Key) && (t1.Rows.Count >= 1) && (t1.Rows[0][c.Key] is string))
                    {
                        New.Tables["controls"].Rows[0][c.Key] = t1.Rows[0][c.Key];
                    }
                    else
                    {
                        missingCtrl.Add(c.Key);
                    }
                }
                else if (c.Value is S_ComboBox)
                {
                    var _c = c.Value as S_ComboBox;
                    Int32 LastItem = _c.Items.Count() - 1;
                    if (t1.Columns.Contains(c.Key) && (t1.Rows.Count >= 1) && (t1.Rows[0][c.Key] is int))
                    {
                        Int32 _t = (Int32)t1.Rows[0][c.Key];
                        // Проверяем, вдруг старый индекс не актуален
                        New.Tables["controls"].Rows[0][c.Key] = _t > LastItem ? (Int32)_c.SelectedItem : _t;
                    }
                    else
                    {
                        missingCtrl.Add(c.Key);
                    }
                }
                else if (c.Value is S_NumericUpDown)
                {
                    if (t1.Columns.Contains(c.Key) && (t1.Rows.Count >= 1) && (t1.Rows[0][c.Key] is decimal))
                    {
                        New.Tables["controls"].Rows[0][c.Key] = t1.Rows[0][c.Key];
                    }
                    else
                    {
                        missingCtrl.Add(c.Key);
                    }
                }
                else if (c.Value is S_CheckBox)
                {
                    if (t1.Columns.Contains(c.Key) && (t1.Rows.Count >= 1) && (t1.Rows[0][c.Key] is bool))
                    {
                        New.Tables["controls"].Rows[0][c.Key] = t1.Rows[0][c.Key];
                    }
                    else
                    {
                        missingCtrl.Add(c.Key);
                    }
                }
                else if (c.Value is S_DateTimePicker)
                {
                    var _c = c.Value as S_DateTimePicker;
                    if (t1.Columns.Contains(c.Key) && (t1.Rows.Count >= 1) && (t1.Rows[0][c.Key] is DateTime))
                    {
                        var _t = (DateTime)t1.Rows[0][c.Key];
                        // Проверяем, вдруг старая дата не актуальна
                        if (_t < _c.MinDate || _t > _c.MaxDate)
                        {
                            _t = _c.Value;
                        }
                        New.Tables["controls"].Rows[0][c.Key] = _t;
                    }
                    else
                    {
                        missingCtrl.Add(c.Key);
                    }
                }

            }
            MissingElements = missingCtrl.ToArray();
            return New;
        }
        /// <summary>
        /// Создает экземпляр класса стратегии
        /// </summary>
        public IStrategy CreateInstance()
        {
            // ClassType is null for the built-in "none" entry, which therefore always gets an
            // EmptyStrategy.
            if (ClassType != null)
            {
                try
                {
                    // This returns null when the type does not implement IStrategy, and callers
                    // must check for that.
                    return Activator.CreateInstance(ClassType) as IStrategy;
                }
                catch (Exception e)
                {
                    // Any construction failure is logged with the file path and replaced by
                    // EmptyStrategy, so only the null case above reaches callers.
                    LogHelper.ErrorException(string.Format("Ошибка при инициализации стратегии: {0} более подробные сведения содержатся в Errorlog.txt", File), e);
                    return new EmptyStrategy();
                }
            }
            else
            {
                return new EmptyStrategy();
            }
        }

        /// <summary>
        /// Возвращает название стратегии
        /// </summary>
        public override String ToString()
        {
            // Name is the text form of the object.
            return this.Name;
        }

    }
}
