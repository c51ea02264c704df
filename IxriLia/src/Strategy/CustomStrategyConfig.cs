/*
 * Holds one user-built trading strategy and derives its settings UI from it. The strategy is four
 * lists of conditions, one per signal (open or close, long or short), plus condition groups,
 * levels and user-defined indicators, and the whole object goes to and from XML. GetIndicatorsList
 * reads the conditions to find each indicator they use and the most candles any condition needs
 * from it. GetControls turns that list and the levels into a dictionary of keyed input controls.
 * CheckConfig first upgrades older files and then validates every condition against the
 * indicators, groups and levels it refers to. After XML parsing, OnXmlDeserialized points every
 * condition's Config back at this object, and Clone and Equals both work through XML
 * serialization.
 */
using IxriLia.Components.Log;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Xml.Serialization;

namespace IxriLia.Strategy
{
    /// <summary>
    /// Only Name raises PropertyChanged when it changes; Id, Version and the lists change silently,
    /// so a bound view refreshes only for Name.
    /// </summary>
    [Serializable]
    public class CustomStrategyConfig : IEquatable<CustomStrategyConfig>, Custom.Xml.Serialization.IXmlDeserializationCallback, System.ComponentModel.INotifyPropertyChanged, ICloneable
    {
        private string _Name;
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        private void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
        }
        /// <summary>
        /// Returns false and raises nothing when the new value equals the old one by the type's
        /// default comparer, so assigning the same name twice fires one event at most.
        /// </summary>
        private bool SetField<T>(ref T field, T value, string propertyName)
        {
            if (EqualityComparer<T>.Default.Equals(field, value)) return false;
            field = value;
            OnPropertyChanged(propertyName);
            return true;
        }

        /// <summary>
        /// GetControls builds nothing unless Id is positive, and GetIndicatorsList returns an empty
        /// list when Id is 0, so a config with Id 0 shows no controls at all.
        /// </summary>
        [XmlAttribute]
        public int Id { get; set; }
        [XmlAttribute]
        public string Name 
        {
            get => _Name;
            set
            {
                SetField(ref _Name, value, nameof(Name));
            }
        }
        [XmlAttribute]
        public string Version { get; set; }

        /// <summary>
        /// GetAllCondition joins the four signal lists in the order OpenLong, OpenShort, CloseLong,
        /// CloseShort, and CheckConfig checks each one against groups of its own signal.
        /// </summary>
        public List<ConditionID> OpenLong { get; set; }
        public List<ConditionID> OpenShort { get; set; }
        public List<ConditionID> CloseLong { get; set; }
        public List<ConditionID> CloseShort { get; set; }
        /// <summary>
        /// A condition with a nonzero Group_ID is valid only if a group here has that ID and the
        /// same signal as the list that holds the condition.
        /// </summary>
        public List<ConditionGroup> Groups { get; set; }

        /// <summary>
        /// Single levels back crosslevel conditions and get one value box each in GetControls; grid
        /// levels back gridlevels conditions and get step, shift and margin boxes.
        /// </summary>
        public List<LevelID> Levels { get; set; }

        /// <summary>
        /// Custom indicators are found by ID with Single or SingleOrDefault throughout, so two
        /// entries sharing an ID make those lookups throw.
        /// </summary>
        [XmlArrayItem("CustomIndicator")]
        public List<CustomIndicatorConfig> Indicators { get; set; }

        /// <summary>
        /// Rebuilt from the conditions on every read, so GetControls and RemoveCustomIndicator get
        /// a fresh list each time they use it.
        /// </summary>
        [XmlIgnore()]
        public List<UsedIndicator> UsedIndicators => GetIndicatorsList();

        /// <summary>
        /// Leaves out the Price entry at index 0, which GetIndicatorsList adds for every nonzero
        /// Id, so only extra price copies and other indicators are named.
        /// </summary>
        [XmlIgnore]
        public string UsingIndicatorsText => string.Join(", ", 
            UsedIndicators.Where(a => a.IType != StrategyInterface.IndicatorType.Price || a.Index != 0)
            .Select(a => a.ToString()));

        /// <summary>
        /// Every list starts empty rather than null, so GetAllCondition, GetControls and the checks
        /// can enumerate a new config right away.
        /// </summary>
        public CustomStrategyConfig()
        {
            Id = 0;
            Name = "Без названия";
            Version = CustomStrategyHelper.Version;
            OpenLong = new List<ConditionID>();
            OpenShort = new List<ConditionID>();
            CloseLong = new List<ConditionID>();
            CloseShort = new List<ConditionID>();
            Groups = new List<ConditionGroup>();
            Levels = new List<LevelID>();
            Indicators = new List<CustomIndicatorConfig>();
        }

        /// <summary>
        /// Result keys double as control IDs. An indicator's graph-ID box is keyed by type, custom
        /// ID and index, so custom ID 5 at index 2 gives CustomIndicator5_2, and each parameter
        /// control adds three underscores and its key, giving CustomIndicator5_2___Length. Group
        /// boxes use the keys Group1 to Group3 and one key per grid level. Dictionary.Add throws on
        /// a repeated key, so the entries of UsedIndicators must be distinct.
        /// </summary>
        public Dictionary<string, StrategyInterface.S_Control> GetControls()
        {
            Dictionary<string, StrategyInterface.S_Control> result = new Dictionary<string, StrategyInterface.S_Control>();

            // UsedIndicators is empty when Id is 0 anyway; this check also skips the level boxes,
            // so an unsaved config shows nothing.
            if (Id>0)
            {
                // Добавляем поля для ввода ID Контролов
                if (UsedIndicators.Count > 0)
                    result.Add("Group1", new StrategyInterface.S_GroupBox("Идентификаторы графиков"));

                foreach (var I in UsedIndicators)
                {
                    // A custom indicator gets a conditions object built from this config's
                    // Indicators, which throws KeyNotFoundException if the ID is gone. A built-in
                    // type is looked up in the shared helper list and may come back null.
                    var ind = I.IType == StrategyInterface.IndicatorType.CustomIndicator ? GetCustomIndicatorConditions(I.CustomIndicatorID) :
                        CustomStrategyHelper.IndicatorsList.SingleOrDefault(a => a.IndType == I.IType);
                    if (ind != null)
                    {
                        var graph = ind.GetIndGraphID();
                        // A nonzero index marks a further copy of the same indicator. Index 2 with
                        // default text T and label L gives the label "[2] L" and the text T_2, so
                        // copies get distinct default graph IDs.
                        var temp = new StrategyInterface.S_GraphID_TextBox()
                        {
                            LabelText = (I.Index == 0 ? string.Empty : $"[{I.Index}] ") + graph.LabelText,
                            Text = graph.Text + (I.Index == 0 ? string.Empty : $"_{I.Index}"),
                            Width = 152,
                            XOffset = -40,
                            Itype = I.IType
                        };

                        result.Add($"{I.IType}{(I.IType == StrategyInterface.IndicatorType.CustomIndicator ? I.CustomIndicatorID.ToString() : string.Empty)}_{I.Index}", temp);
                    }
                    else LogHelper.Error("Ошибка. CustomStrategyConfig -> GetControls() -> CustomStrategyHelper.IndicatorsList не содержит " + I.IType);
                }

                // Формируем список условий, в которых есть ID контролов
                List<ConditionID> conditions = GetAllCondition();
                // Gathers parameter IDs in the same type, custom ID, index, three underscores, key
                // form used for the controls below, so only parameters that some condition
                // actually reads get an input box.
                var GraphIDentifiers = new List<string>();
                foreach (var C in conditions)
                {
                    // Only indicator conditions contribute. Cross and level conditions name
                    // curves, not parameter fields, so they add no parameter controls.
                    if (C.CondType == CysaNix.ConditionType.indicator)
                    {
                        // Assumes the Condition of an indicator-type entry implements
                        // IConditionInd; the cast throws otherwise.
                        foreach (var key in ((CysaNix.IConditionInd)C.Condition).Fields)
                        {
                            // t1_0___Length
                            var IndName = $"{C.IndParams.Indicator}{(C.IndParams.Indicator == StrategyInterface.IndicatorType.CustomIndicator ? C.IndParams.CustomIndicatorID.ToString() : string.Empty)}_{C.IndParams.Index}___{key}";
                            GraphIDentifiers.Add(IndName);
                        }
                    }
                }

                // Several conditions on the same indicator copy list the same fields, so the list
                // is de-duplicated before the membership tests below.
                var GraphIDs = GraphIDentifiers.Distinct().ToList();

                foreach (var I in UsedIndicators)
                {
                    var ind = I.IType == StrategyInterface.IndicatorType.CustomIndicator ? GetCustomIndicatorConditions(I.CustomIndicatorID) :
                        CustomStrategyHelper.IndicatorsList.SingleOrDefault(a => a.IndType == I.IType);
                    if (ind != null)
                    {
                        // Формируем настройки по поле параметров
                        foreach (KeyValuePair<string, StrategyInterface.S_Control> kvp in ind.GetControls())
                        {
                            // t1_0___NumCandles
                            var ControlID = $"{I.IType}{(I.IType == StrategyInterface.IndicatorType.CustomIndicator ? I.CustomIndicatorID.ToString() : string.Empty)}_{I.Index}___{kvp.Key}";

                            // Parameter controls that no condition uses are dropped. Group2 is
                            // added just before the first one kept, so the Parameters section
                            // appears only when it has content.
                            if (GraphIDs.Exists(a => a == ControlID))
                            {
                                if (!result.ContainsKey("Group2")) result.Add("Group2", new StrategyInterface.S_GroupBox("Параметры"));
                                // The label gets the same [n] prefix as the indicator's graph-ID
                                // box, so parameters of index 2 read "[2] ...".
                                kvp.Value.LabelText = (I.Index == 0?string.Empty:$"[{I.Index}] ") + kvp.Value.LabelText;
                                // Narrow controls are pushed right by their shortfall from 112, so
                                // a 60-wide box gets XOffset 52, the same as the level boxes
                                // below; graph-ID boxes keep their own offset.
                                if (kvp.Value.Width < 112 && !(kvp.Value is StrategyInterface.S_GraphID_TextBox)) kvp.Value.XOffset = 112 - kvp.Value.Width;
                                result.Add(ControlID, kvp.Value);
                            }
                        }
                    }
                    else LogHelper.Error("Ошибка. CustomStrategyConfig -> GetControls() -> CustomStrategyHelper.IndicatorsList не содержит " + I.IType);
                }

                // Level controls are added after all indicator controls, so they appear below them
                // in the dictionary's insertion order.
                if (Levels.Count > 0)
                {
                    // Single Levels
                    LevelID[] SingleLevels = Levels.Where(a => a.LType == LevelType.Single).ToArray();
                    if (SingleLevels.Length > 0)
                    {
                        // Each single level gets a double box that starts at "0", keyed Level_ID_
                        // plus the level ID so the entered value can be matched back to its
                        // LevelID.
                        result.Add("Group3", new StrategyInterface.S_GroupBox("Значения уровней"));

                        foreach (var I in SingleLevels)
                        {
                            result.Add($"Level_ID_{I.ID}", new StrategyInterface.S_TextBox()
                            {
                                LabelText = $"{I.Name}:",
                                Text = "0",
                                ValueType = StrategyInterface.TextBoxValueType.Double,
                                Width = 60,
                                XOffset = 52,
                            });
                        }
                    }
                    // Grid Levels
                    LevelID[] GridLevels = Levels.Where(a => a.LType == LevelType.Grid).ToArray();
                    if (GridLevels.Length > 0)
                    {
                        // Each grid level gets its own group box titled with its name, then three
                        // double boxes for step, shift and margin in points, each keyed with the
                        // level ID.
                        foreach (var I in GridLevels)
                        {
                            result.Add($"GridLevelsGroup_{I.ID}", new StrategyInterface.S_GroupBox(I.Name));

                            result.Add($"GridLevels_Range_{I.ID}", new StrategyInterface.S_TextBox()
                            {
                                LabelText = "Шаг сетки (расстояние между уровнями), пп:",
                                Text = "0",
                                ValueType = StrategyInterface.TextBoxValueType.Double,
                                Width = 60,
                                XOffset = 52,
                            });

                            result.Add($"GridLevels_ShiftRange_{I.ID}", new StrategyInterface.S_TextBox()
                            {
                                LabelText = "Сдвиг сетки, пп:",
                                Text = "0",
                                ValueType = StrategyInterface.TextBoxValueType.Double,
                                Width = 60,
                                XOffset = 52,
                            });

                            result.Add($"GridLevels_LevelMargin_{I.ID}", new StrategyInterface.S_TextBox()
                            {
                                LabelText = "Погрешность уровня, ± пп:",
                                Text = "0",
                                ValueType = StrategyInterface.TextBoxValueType.Double,
                                Width = 60,
                                XOffset = 52,
                            });
                        }
                    }
                }

            }

            return result;
        }
        
        /// <summary>
        /// Returns the stored list itself, so a caller's edits change this config; a signal value
        /// outside the four cases returns null.
        /// </summary>
        public List<ConditionID> GetListOfConditionID(SignalType Signal)
        {
            List<ConditionID> result = null;
            switch (Signal)
            {
                case SignalType.OpenLong:
                    result = OpenLong;
                    break;
                case SignalType.OpenShort:
                    result = OpenShort;
                    break;
                case SignalType.CloseLong:
                    result = CloseLong;
                    break;
                case SignalType.CloseShort:
                    result = CloseShort;
                    break;
                default:
                    break;
            }
            return result;
        }

        /// <summary>
        /// Builds a new list on each call but holds the same condition objects, so changes made to
        /// them through this list stick.
        /// </summary>
        public List<ConditionID> GetAllCondition()
        {
            List<ConditionID> result = new List<ConditionID>();

            result.AddRange(OpenLong);
            result.AddRange(OpenShort);
            result.AddRange(CloseLong);
            result.AddRange(CloseShort);

            return result;
        }

        /// <summary>
        /// Each entry's last argument is the number of candles needed. Price at index 0 needs 6, an
        /// indicator condition its own Candles, crosslevel CandleIndex + 3, gridlevels the larger
        /// of NumCandles and CandleIndex + 3, and a cross condition Candle1Index + 3 for its first
        /// indicator and Candle2Index + 2 for its second. Returns an empty list when Id is 0.
        /// </summary>
        public List<UsedIndicator> GetIndicatorsList()
        {
            List<UsedIndicator> result = new List<UsedIndicator>();

            if (Id == 0) return result;

            List<ConditionID> conditions = GetAllCondition();

            // The price series at index 0 goes in first and is always present, whatever the
            // conditions use.
            var candle = new List<UsedIndicator>();
            // Цена
            candle.Add(new UsedIndicator(StrategyInterface.IndicatorType.Price, 0, string.Empty, 0, 6));

            // Индикаторы, входящие в CondIndParams
            var Indparams = conditions.Where(a => a.CondType == CysaNix.ConditionType.indicator)
                .Select(a => new UsedIndicator(a.IndParams.Indicator, a.IndParams.CustomIndicatorID, GetCustomIndicatorName(a.IndParams.CustomIndicatorID), a.IndParams.Index,
                ((CysaNix.IConditionInd)a.Condition).Candles));
            // The indicator, crosslevel, gridlevels and cross entries are collected in that order;
            // the order only decides which of several equal maximums is kept below.
            candle.AddRange(Indparams);

            // Индикаторы, входящие в CrossLevelParams
            var CrossLevelparams = conditions.Where(a => a.CondType == CysaNix.ConditionType.crosslevel)
                .Select(a => new UsedIndicator(a.CrossLevelParams.Indicator, a.CrossLevelParams.CustomIndicatorID, GetCustomIndicatorName(a.CrossLevelParams.CustomIndicatorID), a.CrossLevelParams.Index,
                a.CrossLevelParams.CandleIndex + 3));
            candle.AddRange(CrossLevelparams);

            // Индикаторы, входящие в GridLevelsParams
            var GridLevelsparams = conditions.Where(a => a.CondType == CysaNix.ConditionType.gridlevels)
                .Select(a => new UsedIndicator(a.GridLevelsParams.Indicator, a.GridLevelsParams.CustomIndicatorID, GetCustomIndicatorName(a.GridLevelsParams.CustomIndicatorID), a.GridLevelsParams.Index,
                    Math.Max(a.GridLevelsParams.NumCandles, a.GridLevelsParams.CandleIndex + 3))); // чтоб при подборе периода не выходили за границы
            candle.AddRange(GridLevelsparams);

            // Индикаторы, входящие в CrossParams 1
            var CrossParams1 = conditions.Where(a => a.CondType == CysaNix.ConditionType.cross)
                .Select(a => new UsedIndicator(a.CrossParams.Indicator1, a.CrossParams.CustomIndicator1ID, GetCustomIndicatorName(a.CrossParams.CustomIndicator1ID), a.CrossParams.Indicator1Index,
                a.CrossParams.Candle1Index + 3));
            candle.AddRange(CrossParams1);

            // Индикаторы, входящие в CrossParams 2
            var CrossParams2 = conditions.Where(a => a.CondType == CysaNix.ConditionType.cross)
                .Select(a => new UsedIndicator(a.CrossParams.Indicator2, a.CrossParams.CustomIndicator2ID, GetCustomIndicatorName(a.CrossParams.CustomIndicator2ID), a.CrossParams.Indicator2Index,
                a.CrossParams.Candle2Index + 2));
            candle.AddRange(CrossParams2);

            // Макимальное кол-во свечей из всех условий для каждого индикатора
            var temp = candle.GroupBy(a => a).Select(grp => grp.Where(a => a.Period == grp.Max(m => m.Period)).First()).ToList();
            // The GroupBy above puts together entries that UsedIndicator's equality treats as the
            // same and keeps, from each group, the first entry with the largest Period; equal
            // entries with periods 14 and 20 leave only the one with 20.
            result.AddRange(temp);

            // False sorts before true, so Price entries come first, then the others by type and
            // index; GetControls relies on this order to show price controls at the top.
            result = result.OrderBy(a => a.IType != StrategyInterface.IndicatorType.Price).ThenBy(a => a.IType).ThenBy(a => a.Index).ToList();
            return result;
        }

        /// <summary>
        /// Built-in indicators carry custom ID 0, so any ID that is not positive, or is unknown,
        /// gives an empty name rather than an exception.
        /// </summary>
        public string GetCustomIndicatorName(int Id)
        {
            if (Id > 0 && Indicators.Exists(i => i.ID == Id))
            {
                return Indicators.Single(i => i.ID == Id).Name;
            }
            return string.Empty;
        }

        /// <summary>
        /// Built-in entries are named by their enum text and given custom ID 0; custom entries use
        /// their own Name and ID. The combined list is sorted by name for display.
        /// </summary>
        public List<IndicatorName> GetAvailableIndicators()
        {
            var result = CustomStrategyHelper.IndicatorsList.Select(a => new IndicatorName(a.IndType.ToString(), a.IndType, 0, a.IsPriceIndicator)).ToList();

            result.AddRange(Indicators.Select(a => new IndicatorName(a.Name, StrategyInterface.IndicatorType.CustomIndicator, a.ID, a.IsPrice)).ToArray());

            return result.OrderBy(a => a.Name).ToList();
        }

        /// <summary>
        /// Returns an empty list when the custom ID or built-in type is unknown, so callers never
        /// get null.
        /// </summary>
        public List<string> GetIndicatorCurvesList (IndicatorName Ind)
        {
            var result = new List<string>();
            // CustomIndicator
            if (Ind.Indicator == StrategyInterface.IndicatorType.CustomIndicator)
            {
                var temp = Indicators.SingleOrDefault(a => a.ID == Ind.CustomIndicatorID);
                if (temp != null) result.AddRange(temp.Curves);
            }
            else if (CustomStrategyHelper.IndicatorsList.Exists(a => a.IndType == Ind.Indicator))
            {
                var temp = CustomStrategyHelper.IndicatorsList.SingleOrDefault(a => a.IndType == Ind.Indicator);
                if (temp != null) result.AddRange(temp.NamesCurves);
            }

            return result;
        }

        /// <summary>
        /// Unlike GetCustomIndicatorName, a missing ID throws here, so GetControls fails if a
        /// condition refers to a custom indicator that has been removed.
        /// </summary>
        public CysaNix.IConditionOfindicator GetCustomIndicatorConditions(int IndID)
        {
            var Ind = Indicators.SingleOrDefault(a => a.ID == IndID);
            if (Ind == null) throw new KeyNotFoundException($"Индикатор с ID:{IndID} не найден в пользовательской стратегии");
            return new CustomIndicatorConditions(Ind.ID, Ind.Name, Ind.Prefix, Ind.IsPrice, Ind.Curves);
        }

        /// <summary>
        /// Returns false only when no custom indicator has the ID. Conditions are removed only if
        /// UsedIndicators reports the indicator in use, and UsedIndicators is empty for Id 0, so
        /// with Id 0 only the definition goes and any conditions naming it stay.
        /// </summary>
        public bool RemoveCustomIndicator(int IndID)
        {
            var Ind = Indicators.SingleOrDefault(a => a.ID == IndID);
            if (Ind != null)
            {
                // Проверяем - используется ли данный индикатор
                if (UsedIndicators.Exists(a => a.IType == StrategyInterface.IndicatorType.CustomIndicator && a.CustomIndicatorID == IndID))
                {
                    // Only the four signal lists are filtered; Groups and Levels are left as they
                    // are. Matching is done on the condition's parameters, so every condition that
                    // references this custom ID, grid-level ones included, is removed.
                    foreach (var list in new List<ConditionID>[] { OpenLong, OpenShort, CloseLong, CloseShort })
                    {
                        list.RemoveAll(a =>
                        {
                            if (a.CondType == CysaNix.ConditionType.indicator && a.IndParams != null && a.IndParams.Indicator == StrategyInterface.IndicatorType.CustomIndicator && a.IndParams.CustomIndicatorID == IndID) return true;
                            if (a.CondType == CysaNix.ConditionType.crosslevel && a.CrossLevelParams != null && a.CrossLevelParams.Indicator == StrategyInterface.IndicatorType.CustomIndicator && a.CrossLevelParams.CustomIndicatorID == IndID) return true;
                            if (a.CondType == CysaNix.ConditionType.gridlevels && a.GridLevelsParams != null && a.GridLevelsParams.Indicator == StrategyInterface.IndicatorType.CustomIndicator && a.GridLevelsParams.CustomIndicatorID == IndID) return true;
                            if (a.CondType == CysaNix.ConditionType.cross && a.CrossParams != null && (
                            (a.CrossParams.Indicator1 == StrategyInterface.IndicatorType.CustomIndicator && a.CrossParams.CustomIndicator1ID == IndID) ||
                            (a.CrossParams.Indicator2 == StrategyInterface.IndicatorType.CustomIndicator && a.CrossParams.CustomIndicator2ID == IndID))) return true;
                            return false;
                        });
                    }
                }
                // The definition is removed after the conditions, because the usage check above
                // reads Indicators through GetCustomIndicatorName.
                Indicators.Remove(Ind);
                return true;
            }
            return false;
        }

        /// <summary>
        /// UpgradeTo22 edits the conditions in place and Version is not changed here, so each call
        /// on a config whose Version is below 2.2.0 shifts the curve indices again. Validation then
        /// stops at the first list that fails.
        /// </summary>
        public bool CheckConfig()
        {
            // Проверка на корректность загруженной конфигурации.
            var ver = new Version(Version);
            // Обновление до версии 2.2.0
            if (ver < new Version(2, 2, 0, 0)) UpgradeTo22();

            // Находим и проверяем все конфиги на сигналы
            if (!CheckConfigConditionList(OpenLong, SignalType.OpenLong)) return false;
            if (!CheckConfigConditionList(OpenShort, SignalType.OpenShort)) return false;
            if (!CheckConfigConditionList(CloseLong, SignalType.CloseLong)) return false;
            if (!CheckConfigConditionList(CloseShort, SignalType.CloseShort)) return false;
            return true;
        }

        /// <summary>
        /// Stops at the first invalid condition. Every type needs its parameter object, indexes of
        /// at most 8 and an existing indicator; level conditions also need a level of the right
        /// kind; any other CondType fails.
        /// </summary>
        private bool CheckConfigConditionList(List<ConditionID> Conditions, SignalType SType)
        {
            // A Group_ID of 0 means the condition is not in a group and skips the group lookup.
            foreach (var C in Conditions)
            {
                // Проверяем ID группы
                if (C.Group_ID != 0)
                    if (Groups.Exists(a => a.ID == C.Group_ID && a.Signal == SType) == false) return false;

                if (C.CondType == CysaNix.ConditionType.indicator)
                {
                    if (C.IndParams == null) return false;
                    // Проверка на состоятельность конфига
                    // Кол-во свечей
                    if (C.IndParams.Index > 8) return false;
                    // Проверки по типам индикаторов
                    if (C.IndParams.Indicator == StrategyInterface.IndicatorType.CustomIndicator)
                    {
                        // CustomIndicator
                        if (C.IndParams.CustomIndicatorID == 0) return false;
                        // Проверяем - наличие в списке индикаторов
                        var temp = Indicators.SingleOrDefault(a => a.ID == C.IndParams.CustomIndicatorID);
                        if (temp == null) return false;
                        // The curve index is checked against the custom indicator's Count as the
                        // number of curves, so a Count of 3 allows indexes 0 to 2.
                        if (C.IndParams.CurveIndex > temp.Count - 1) return false;
                    }
                    else
                    {
                        // Группируем по индикаторам
                        if (CustomStrategyHelper.IndicatorsList.Exists(a => a.IndType == C.IndParams.Indicator) == false)
                            return false;
                        // A built-in indicator condition's ID is looked up in that indicator's own
                        // ConditionList. Cross, crosslevel and gridlevels IDs are looked up in the
                        // helper's shared lists for their kind.
                        if (CustomStrategyHelper.IndicatorsList.Single(a => a.IndType == C.IndParams.Indicator).ConditionList.Exists(a => a.ID == C.ID) == false)
                            return false;
                    }
                    continue;
                }
                // A cross condition checks both indicators the same way, each with its own custom
                // ID and curve index, against the custom list or NamesCurves.
                if (C.CondType == CysaNix.ConditionType.cross)
                {
                    if (C.CrossParams == null) return false;
                    // Проверка на состоятельность конфига
                    // Кол-во свечей
                    if (C.CrossParams.Indicator1Index > 8 || C.CrossParams.Indicator2Index > 8) return false;
                    // Группируем по видам
                    if (CustomStrategyHelper.CrossConditionList.Exists(a => a.ID == C.ID) == false) return false;
                    // Проверки по типам для Индикатора 1
                    if (C.CrossParams.Indicator1 == StrategyInterface.IndicatorType.CustomIndicator)
                    {
                        // CustomIndicator
                        if (C.CrossParams.CustomIndicator1ID == 0) return false;
                        // Проверяем - наличие в списке индикаторов
                        var temp = Indicators.SingleOrDefault(a => a.ID == C.CrossParams.CustomIndicator1ID);
                        if (temp == null) return false;
                        if (C.CrossParams.Curve1Index > temp.Count - 1) return false;
                    }
                    else
                    {
                        // Группируем по индикаторам
                        if (CustomStrategyHelper.IndicatorsList.Exists(a => a.IndType == C.CrossParams.Indicator1) == false)
                            return false;
                        var Ind = CustomStrategyHelper.IndicatorsList.Single(a => a.IndType == C.CrossParams.Indicator1);
                        if (C.CrossParams.Curve1Index > Ind.NamesCurves.Count - 1) return false;
                    }
                    // Проверки по типам для Индикатора 2
                    if (C.CrossParams.Indicator2 == StrategyInterface.IndicatorType.CustomIndicator)
                    {
                        // CustomIndicator
                        if (C.CrossParams.CustomIndicator2ID == 0) return false;
                        // Проверяем - наличие в списке индикаторов
                        var temp = Indicators.SingleOrDefault(a => a.ID == C.CrossParams.CustomIndicator2ID);
                        if (temp == null) return false;
                        if (C.CrossParams.Curve2Index > temp.Count - 1) return false;
                    }
                    else
                    {
                        // Группируем по индикаторам
                        if (CustomStrategyHelper.IndicatorsList.Exists(a => a.IndType == C.CrossParams.Indicator2) == false)
                            return false;
                        var Ind = CustomStrategyHelper.IndicatorsList.Single(a => a.IndType == C.CrossParams.Indicator2);
                        if (C.CrossParams.Curve2Index > Ind.NamesCurves.Count - 1) return false;
                    }
                    continue;
                }
                // A crosslevel condition needs its LevelId to name a Single level; a gridlevels
                // condition, checked next, needs a Grid level.
                if (C.CondType == CysaNix.ConditionType.crosslevel)
                {
                    if (C.CrossLevelParams == null) return false;
                    // Проверка на состоятельность конфига
                    // Кол-во свечей
                    if (C.CrossLevelParams.Index > 8) return false;
                    // Группируем по видам
                    if (CustomStrategyHelper.CrossLevelConditionList.Exists(a => a.ID == C.ID) == false) return false;

                    // Проверки по типам для Индикатора 1
                    if (C.CrossLevelParams.Indicator == StrategyInterface.IndicatorType.CustomIndicator)
                    {
                        // CustomIndicator
                        if (C.CrossLevelParams.CustomIndicatorID == 0) return false;
                        // Проверяем - наличие в списке индикаторов
                        var temp = Indicators.SingleOrDefault(a => a.ID == C.CrossLevelParams.CustomIndicatorID);
                        if (temp == null) return false;
                        if (C.CrossLevelParams.CurveIndex > temp.Count - 1) return false;
                    }
                    else
                    {
                        // Группируем по индикаторам
                        if (CustomStrategyHelper.IndicatorsList.Exists(a => a.IndType == C.CrossLevelParams.Indicator) == false)
                            return false;
                        var Ind = CustomStrategyHelper.IndicatorsList.Single(a => a.IndType == C.CrossLevelParams.Indicator);
                        if (C.CrossLevelParams.CurveIndex > Ind.NamesCurves.Count - 1) return false;
                    }
                    // Проверка на уровень
                    if (Levels.Exists(a => a.LType == LevelType.Single && a.ID == C.CrossLevelParams.LevelId) == false) return false;

                    continue;
                }
                if (C.CondType == CysaNix.ConditionType.gridlevels)
                {
                    if (C.GridLevelsParams == null) return false;
                    // Проверка на состоятельность конфига
                    // Кол-во свечей
                    if (C.GridLevelsParams.Index > 8) return false;
                    // Группируем по видам
                    if (CustomStrategyHelper.GridLevelsConditionList.Exists(a => a.ID == C.ID) == false) return false;

                    // Проверки по типам для Индикатора 1
                    if (C.GridLevelsParams.Indicator == StrategyInterface.IndicatorType.CustomIndicator)
                    {
                        // CustomIndicator
                        if (C.GridLevelsParams.CustomIndicatorID == 0) return false;
                        // Проверяем - наличие в списке индикаторов
                        var temp = Indicators.SingleOrDefault(a => a.ID == C.GridLevelsParams.CustomIndicatorID);
                        if (temp == null) return false;
                        if (C.GridLevelsParams.CurveIndex > temp.Count - 1) return false;
                    }
                    else
                    {
                        // Группируем по индикаторам
                        if (CustomStrategyHelper.IndicatorsList.Exists(a => a.IndType == C.GridLevelsParams.Indicator) == false)
                            return false;
                        var Ind = CustomStrategyHelper.IndicatorsList.Single(a => a.IndType == C.GridLevelsParams.Indicator);
                        if (C.GridLevelsParams.CurveIndex > Ind.NamesCurves.Count - 1) return false;
                    }
                    // Проверка на уровень
                    if (Levels.Exists(a => a.LType == LevelType.Grid && a.ID == C.GridLevelsParams.LevelId) == false) return false;

                    continue;
                }
                if (C.CondType == CysaNix.ConditionType.datetime)
                {
                    if (C.TimeParams == null) return false;
                    // Start and End must lie from 0 to 86400 seconds inclusive, so a time of
                    // exactly 24:00:00 passes. Day numbers must lie from 0 to 6, and an empty
                    // DaysOfWeek array skips that test.
                    if (C.TimeParams.Start.TotalSeconds < 0 || C.TimeParams.Start.TotalSeconds > 86400 ||
                        C.TimeParams.End.TotalSeconds < 0 || C.TimeParams.End.TotalSeconds > 86400) return false;
                    if (C.TimeParams.DaysOfWeek.Length != 0 &&
                        (C.TimeParams.DaysOfWeek.Min() < 0 || C.TimeParams.DaysOfWeek.Max() > 6)) return false;
                    continue;
                }
                // A condition whose type matches none of the branches above makes the whole config
                // invalid.
                return false;
            }
            return true;
        }

        public void UpdateVersion()
        {
            // Stamps the version of the assembly that defines CysaNix.IndCondition, which is the
            // string CheckConfig later compares with 2.2.0.0.
            Version = Assembly.GetAssembly(typeof(CysaNix.IndCondition)).GetName().Version.ToString();
        }

        /// <summary>
        /// For built-in indicators with more than one curve, Price excepted, moves the curve index
        /// up by one and wraps the last to 0. With 3 curves, 0 becomes 1, 1 becomes 2 and 2 becomes
        /// 0. Custom indicators, single-curve indicators, out-of-range indexes and gridlevels
        /// conditions are left as they are.
        /// </summary>
        private void UpgradeTo22()
        {
            // В 2.2 изменена логика проверки Curve индикатора
            // При вторичном использовании - ставим след. индекс.
            // При текущем - не меняем
            var consitions = new List<ConditionID>[] { OpenLong, OpenShort, CloseLong, CloseShort };
            foreach (List<ConditionID> list in consitions)
            {
                foreach (var C in list)
                {
                    if (C.CondType == CysaNix.ConditionType.indicator && C.IndParams != null)
                    {
                        // проверяем - есть ли в списке доступных
                        if (C.IndParams.Indicator != StrategyInterface.IndicatorType.Price &&
                            CustomStrategyHelper.IndicatorsList.Exists(a => a.IndType == C.IndParams.Indicator))
                        {
                            CysaNix.IConditionOfindicator temp_ind = CustomStrategyHelper.IndicatorsList.Single(a => a.IndType == C.IndParams.Indicator);
                            if (temp_ind.CurvesCount > 1 && C.IndParams.CurveIndex < temp_ind.CurvesCount)
                                C.IndParams.CurveIndex = C.IndParams.CurveIndex == temp_ind.CurvesCount - 1 ? 0 : (C.IndParams.CurveIndex) + 1;
                        }
                    }
                    else if (C.CondType == CysaNix.ConditionType.cross && C.CrossParams != null)
                    {
                        // Проверка для Индикатора 1
                        if (C.CrossParams.Indicator1 != StrategyInterface.IndicatorType.Price &&
                            CustomStrategyHelper.IndicatorsList.Exists(a => a.IndType == C.CrossParams.Indicator1))
                        {
                            CysaNix.IConditionOfindicator temp_ind = CustomStrategyHelper.IndicatorsList.Single(a => a.IndType == C.CrossParams.Indicator1);
                            if (temp_ind.CurvesCount > 1 && C.CrossParams.Curve1Index < temp_ind.CurvesCount)
                                C.CrossParams.Curve1Index = C.CrossParams.Curve1Index == temp_ind.CurvesCount - 1 ? 0 : (C.CrossParams.Curve1Index) + 1;
                        }
                        // Проверка для Индикатора 2
                        if (C.CrossParams.Indicator2 != StrategyInterface.IndicatorType.Price &&
                            CustomStrategyHelper.IndicatorsList.Exists(a => a.IndType == C.CrossParams.Indicator2))
                        {
                            CysaNix.IConditionOfindicator temp_ind = CustomStrategyHelper.IndicatorsList.Single(a => a.IndType == C.CrossParams.Indicator2);
                            if (temp_ind.CurvesCount > 1 && C.CrossParams.Curve2Index < temp_ind.CurvesCount)
                                C.CrossParams.Curve2Index = C.CrossParams.Curve2Index == temp_ind.CurvesCount - 1 ? 0 : (C.CrossParams.Curve2Index) + 1;
                        }
                    }
                    else if (C.CondType == CysaNix.ConditionType.crosslevel && C.CrossLevelParams != null)
                    {
                        // CrossLevel
                        // Проверка для Индикатора 1
                        if (C.CrossLevelParams.Indicator != StrategyInterface.IndicatorType.Price &&
                            CustomStrategyHelper.IndicatorsList.Exists(a => a.IndType == C.CrossLevelParams.Indicator))
                        {
                            CysaNix.IConditionOfindicator temp_ind = CustomStrategyHelper.IndicatorsList.Single(a => a.IndType == C.CrossLevelParams.Indicator);
                            if (temp_ind.CurvesCount > 1 && C.CrossLevelParams.CurveIndex < temp_ind.CurvesCount)
                                C.CrossLevelParams.CurveIndex = C.CrossLevelParams.CurveIndex == temp_ind.CurvesCount - 1 ? 0 : (C.CrossLevelParams.CurveIndex) + 1;
                        }
                    }
                }
            }
        }

        // Вызывается после парсинга XML файла
        public void OnXmlDeserialized() => GetAllCondition().ForEach(a => { a.Config = this; });

        /// <summary>
        /// Makes a deep copy by writing this object with the custom serializer and reading it back,
        /// so the copy holds only what that serializer writes. The result is null if what is read
        /// back is not a CustomStrategyConfig.
        /// </summary>
        public object Clone()
        {
            CustomStrategyConfig result = null;
            using (System.IO.MemoryStream stream = new System.IO.MemoryStream())
            {
                // Сериализуем код
                var serializer = new Custom.Xml.Serialization.CustomXmlSerializer(typeof(CustomStrategyConfig));
                serializer.Serialize(stream, this);

                // Десериализуем код
                stream.Position = 0;
                // The stream was rewound just above; without that, this second serializer would
                // start reading at the end of what was written.
                var serializer2 = new Custom.Xml.Serialization.CustomXmlSerializer(typeof(CustomStrategyConfig));
                result = serializer2.Deserialize(stream) as CustomStrategyConfig;
            }
            return result;
        }

        /// <summary>
        /// Uses the standard XmlSerializer, not the custom one used by Clone, and compares the
        /// complete XML text. Two configs are equal exactly when that text matches, which leaves
        /// out XmlIgnore members and depends on list order.
        /// </summary>
        public bool Equals(CustomStrategyConfig other)
        {
            // Сравниваем настройки через их сериализацию
            if (other == null) return false;
            var test = new System.Xml.Serialization.XmlSerializer(typeof(CustomStrategyConfig));
            var myString = string.Empty;
            using (System.IO.StringWriter writer = new System.IO.StringWriter())
            {
                test.Serialize(writer, this);
                myString = writer.ToString();
            }

            var sb = string.Empty;
            using (System.IO.StringWriter writer = new System.IO.StringWriter())
            {
                test.Serialize(writer, other);
                sb = writer.ToString();
            }

            return myString == sb;
        }

        /// <summary>
        /// Shows the strategy by its Name, the only property that raises change notifications.
        /// </summary>
        public override string ToString() => Name;
    }
}
