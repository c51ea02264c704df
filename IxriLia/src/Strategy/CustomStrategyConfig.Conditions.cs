using CysaNix;
using CysaNix.Config;
using IxriLia.Components.Log;
using StrategyInterface;
using System;
using System.ComponentModel;
using System.Linq;
using System.Xml.Serialization;

namespace IxriLia.Strategy
{
    /// <summary>
    /// XML-serializable description of a group of conditions: a numeric ID, a display name, the
    /// SignalType it is tied to and an on/off flag. The public parameterless constructor is what
    /// XmlSerializer uses to create an instance before it fills in the attributes.
    /// </summary>
    [Serializable]
    public class ConditionGroup
    {
        [XmlAttribute("id")]
        public int ID { get; set; }

        [XmlAttribute]
        public string Name { get; set; }

        [XmlAttribute("Signal")]
        public SignalType Signal { get; set; }

        /// <summary>
        /// The constructor sets true and DefaultValue is true, so XmlSerializer leaves the
        /// attribute out when the group is enabled, and a missing attribute reads back as enabled;
        /// only false is ever written.
        /// </summary>
        [XmlAttribute("enabled"), DefaultValue(true)]
        public bool Enabled { get; set; }

        /// <summary>
        /// These defaults apply to new groups and to any attribute missing from the XML: ID 0, a
        /// fixed display name, the OpenLong signal and enabled.
        /// </summary>
        public ConditionGroup()
        {
            this.ID = 0;
            this.Name = "Группа условий (И)";
            this.Signal = SignalType.OpenLong;
            this.Enabled = true;
        }
    }

    /// <summary>
    /// XML-serializable reference to a level: a numeric ID, a display name and a LevelType.
    /// </summary>
    [Serializable]
    public class LevelID
    {
        [XmlAttribute("id")]
        public int ID { get; set; }

        [XmlAttribute]
        public string Name { get; set; }

        /// <summary>
        /// An LType of Single is left out on save and restored by the constructor default on load.
        /// </summary>
        [XmlAttribute("type"), DefaultValue(LevelType.Single)]
        public LevelType LType { get; set; }

        public LevelID()
        {
            this.ID = 0;
            this.Name = "Уровень";
            this.LType = LevelType.Single;
        }
    }

    /// <summary>
    /// Persisted description of one strategy condition, plus a runtime condition object that is
    /// created lazily. CondType decides which of the five parameter elements is meaningful; the
    /// others are normally null, and XmlSerializer omits null elements.
    /// </summary>
    [Serializable]
    public class ConditionID
    {
        /// <summary>
        /// Process-wide counter that feeds UID. It starts at 1 and is incremented by every
        /// constructor call, including the calls XmlSerializer makes.
        /// </summary>
        private static int Last_UID = 1;

        /// <summary>
        /// Not saved. Each object, whether built in code or deserialized, takes the next counter
        /// value, so UIDs differ between objects within one run but are not stable across loads.
        /// </summary>
        [XmlIgnore]
        public int UID { get; }

        [XmlAttribute("type")]
        public ConditionType CondType { get; set; }

        [XmlAttribute("id")]
        public int ID { get; set; }

        /// <summary>
        /// Stored in XML as the group attribute; it holds a group ID number, and 0 is the default.
        /// </summary>
        [XmlAttribute("group")]
        public int Group_ID { get; set; }

        [XmlAttribute("enabled"), DefaultValue(true)]
        public bool Enabled { get; set; }
        
        [XmlElement("indparams")]
        public IndParams IndParams { get; set; }

        [XmlElement("crossparams")]
        public CrossParams CrossParams { get; set; }

        [XmlElement("timeparams")]
        public TimeParams TimeParams { get; set; }

        [XmlElement("crosslevelparams")]
        public CrossLevelParams CrossLevelParams { get; set; }

        [XmlElement("gridlevelsparams")]
        public GridLevelsParams GridLevelsParams { get; set; }

        /// <summary>
        /// Cache for the runtime condition; null means it has not been built yet or the last build
        /// failed.
        /// </summary>
        private CysaNix.ICondition _Condition = null;

        /// <summary>
        /// Computed on every read and never saved; see GetName.
        /// </summary>
        [XmlIgnore]
        public string Name => GetName();

        [XmlIgnore]
        public string TreeNodeName => GetTreeNodeName();

        /// <summary>
        /// Lazy accessor: the first read calls CreateInstance. If creation fails, the field stays
        /// null, so every later read tries again and logs again; callers must handle a null result.
        /// </summary>
        [XmlIgnore]
        public CysaNix.ICondition Condition
        {
            get
            {
                if (_Condition == null)
                    this.CreateInstance();

                return _Condition;
            }
        }
        
        /// <summary>
        /// Needed only for custom indicators, where CreateInstance and GetTreeNodeName ask it for
        /// the indicator's conditions and name. The parameterless constructor leaves it null, so it
        /// must be assigned after XML loading and before such a condition is used; otherwise the
        /// NullReferenceException that results is caught and logged.
        /// </summary>
        [XmlIgnore]
        public CustomStrategyConfig Config { get; set; } = null;

        /// <summary>
        /// Used by XmlSerializer; every parameter object stays null until its matching XML element
        /// is read.
        /// </summary>
        public ConditionID()
        {
            this.UID = Last_UID++;
            this.ID = 0;
            this.Group_ID = 0;
            this.Enabled = true;
            this.CondType = ConditionType.indicator;
            _Condition = null;
        }

        /// <summary>
        /// Params is stored only when its runtime type matches CondType. For example, CondType
        /// cross with an IndParams object stores nothing, and CreateInstance later logs that
        /// CrossParams is null.
        /// </summary>
        public ConditionID(CustomStrategyConfig Config, ConditionType CondType, int ID, int Group_ID, int Index, object Params)
        {
            this.UID = Last_UID++;
            this.Config = Config;
            this.CondType = CondType;
            this.ID = ID;
            this.Group_ID = Group_ID;
            this.Enabled = true;

            if (CondType == ConditionType.indicator && Params is IndParams)
                this.IndParams = (IndParams)Params;
            else if (CondType == ConditionType.cross && Params is CrossParams)
                this.CrossParams = (CrossParams)Params;
            else if (CondType == ConditionType.datetime && Params is TimeParams)
                this.TimeParams = (TimeParams)Params;
            else if (CondType == ConditionType.crosslevel && Params is CrossLevelParams)
                this.CrossLevelParams = (CrossLevelParams)Params;
            else if (CondType == ConditionType.gridlevels && Params is GridLevelsParams)
                this.GridLevelsParams = (GridLevelsParams)Params;
        }

        /// <summary>
        /// Builds the runtime condition from CondType and the stored parameters. For indicator,
        /// cross, crosslevel and gridlevels, it looks up a registered prototype with the same ID
        /// and uses only that prototype's type to construct a fresh object with this instance's
        /// parameters; datetime is constructed directly. Every failure path logs and leaves
        /// _Condition null, and a CondType that matches no branch leaves it null without a log.
        /// </summary>
        public void CreateInstance()
        {
            // Clearing first means a failed rebuild cannot leave an earlier instance in place.
            _Condition = null;

            try
            {
                if (CondType == ConditionType.indicator)
                {
                    if (IndParams != null)
                    {
                        // Custom indicators come from Config by CustomIndicatorID, and built-in
                        // ones from the shared list. Single throws unless exactly one entry has
                        // that type, and the exception lands in the catch below.
                        var Ind = IndParams.Indicator == IndicatorType.CustomIndicator ?
                                  Config.GetCustomIndicatorConditions(IndParams.CustomIndicatorID) :
                                  CustomStrategyHelper.IndicatorsList.Single(a => a.IndType == IndParams.Indicator);
                        if (Ind != null)
                        {
                            // SingleOrDefault returns null when no prototype has this ID, but
                            // throws when two or more do.
                            var Cond = Ind.ConditionList.SingleOrDefault(a => a.ID == ID);
                            if (Cond != null)
                            {
                                // GetConstructors returns only public instance constructors.
                                // Exactly one is required so that the argument list chosen below
                                // is unambiguous.
                                var Constructors = Cond.GetType().GetConstructors();
                                if (Constructors.Length == 1)
                                {
                                    var ctor = Constructors[0];
                                    var parameters = ctor.GetParameters();

                                    // Three signatures are matched by parameter count and types:
                                    // (int, int) receives CandleIndex and CurveIndex;
                                    // (IndicatorType, int, int) also receives the indicator type
                                    // first; (IndicatorType, int, int, int) additionally receives
                                    // CustomIndicatorID second. Any other shape is logged.
                                    if (parameters.Length == 2 &&
                                        parameters[0].ParameterType == typeof(int) &&
                                        parameters[1].ParameterType == typeof(int))
                                    {
                                        // The as cast gives null if the created type does not
                                        // implement IConditionInd, which leaves the cache empty
                                        // without a log.
                                        var CondInstance = Activator.CreateInstance(Cond.GetType(),
                                            new object[] { IndParams.CandleIndex, IndParams.CurveIndex }) as CysaNix.IConditionInd;
                                        _Condition = CondInstance;
                                    }
                                    else if (parameters.Length == 3 &&
                                        parameters[0].ParameterType == typeof(IndicatorType) &&
                                        parameters[1].ParameterType == typeof(int) &&
                                        parameters[2].ParameterType == typeof(int))
                                    {
                                        var CondInstance = Activator.CreateInstance(Cond.GetType(),
                                            new object[] { IndParams.Indicator, IndParams.CandleIndex, IndParams.CurveIndex }) as CysaNix.IConditionInd;
                                        _Condition = CondInstance;
                                    }
                                    else if (parameters.Length == 4 &&
                                        parameters[0].ParameterType == typeof(IndicatorType) &&
                                        parameters[1].ParameterType == typeof(int) &&
                                        parameters[2].ParameterType == typeof(int) &&
                                        parameters[3].ParameterType == typeof(int))
                                    {
                                        var CondInstance = Activator.CreateInstance(Cond.GetType(),
                                            new object[] { IndParams.Indicator, IndParams.CustomIndicatorID, IndParams.CandleIndex, IndParams.CurveIndex }) as CysaNix.IConditionInd;
                                        _Condition = CondInstance;
                                    }
                                    else
                                        LogHelper.Error("Ошибка. CysaNix.dll условие " + ID + " по индикатору " + IndParams.Indicator + " содержит недопустимый конструктор.");
                                }
                                else
                                    LogHelper.Error("Ошибка. CysaNix.dll условие " + ID + " по индикатору " + IndParams.Indicator + " содержит более 1 конструктора.");
                            }
                            else
                                LogHelper.Error("Ошибка. CysaNix.dll не содержит условие " + ID + " по индикатору " + IndParams.Indicator);
                        }
                        else
                            LogHelper.Error("Ошибка. CysaNix.dll не содержит условия по индикатору " + IndParams.Indicator);
                    }
                    else
                        LogHelper.Error("Ошибка. ConditionID -> CreateInstance() IndParams is null");
                }
                else if (CondType == ConditionType.cross)
                {
                    // A cross condition receives its whole CrossParams object as the only
                    // constructor argument. Activator throws into the catch when the type has no
                    // constructor that accepts it.
                    var Cond = CustomStrategyHelper.CrossConditionList.SingleOrDefault(a => a.ID == ID);
                    if (Cond != null)
                    {
                        if (CrossParams != null)
                        {
                            var CondInstance = Activator.CreateInstance(Cond.GetType(), new object[] { CrossParams }) as CysaNix.IConditionIndCross;
                            _Condition = CondInstance;
                        }
                        else
                            LogHelper.Error("Ошибка. ConditionID -> CreateInstance() CrossParams is null");
                    }
                    else
                        LogHelper.Error("Ошибка. CysaNix.dll не содержит cross-условие " + ID);
                }
                else if (CondType == ConditionType.crosslevel)
                {
                    // Same lookup-then-construct pattern as cross, using the crosslevel list and
                    // CrossLevelParams.
                    var Cond = CustomStrategyHelper.CrossLevelConditionList.SingleOrDefault(a => a.ID == ID);
                    if (Cond != null)
                    {
                        if (CrossLevelParams != null)
                        {
                            var CondInstance = Activator.CreateInstance(Cond.GetType(), new object[] { CrossLevelParams }) as CysaNix.IConditionIndCrossLevel;
                            _Condition = CondInstance;
                        }
                        else
                            LogHelper.Error("Ошибка. ConditionID -> CreateInstance() CrossLevelParams is null");
                    }
                    else
                        LogHelper.Error("Ошибка. CysaNix.dll не содержит условия пересечения с уровнем " + ID);
                }
                else if (CondType == ConditionType.gridlevels)
                {
                    // Same pattern again, using the grid-levels list and GridLevelsParams.
                    var Cond = CustomStrategyHelper.GridLevelsConditionList.SingleOrDefault(a => a.ID == ID);
                    if (Cond != null)
                    {
                        if (GridLevelsParams != null)
                        {
                            var CondInstance = Activator.CreateInstance(Cond.GetType(), new object[] { GridLevelsParams }) as CysaNix.IConditionGridLevels;
                            _Condition = CondInstance;
                        }
                        else
                            LogHelper.Error("Ошибка. ConditionID -> CreateInstance() GridLevelsParams is null");
                    }
                    else
                        LogHelper.Error("Ошибка. CysaNix.dll не содержит условия пересечения с сеткой уровней " + ID);
                }
                else if (CondType == ConditionType.datetime)
                {
                    // A time condition needs no prototype lookup: start, end and the optional
                    // day-of-week filter go straight to ConditionTime.
                    if (TimeParams != null)
                        _Condition = new CysaNix.ConditionTime(TimeParams.Start, TimeParams.End, TimeParams.DayOfWeekFilter, TimeParams.DaysOfWeek);
                    else
                        LogHelper.Error("Ошибка. ConditionID -> CreateInstance() TimeParams is null");
                }
            }
            catch (Exception ex)
            {
                // Any exception from the lookups or constructors is logged and swallowed, so the
                // Condition getter returns null instead of throwing.
                LogHelper.ErrorException("Исключение в ConditionID -> CreateInstance()", ex);
            }
        }

        /// <summary>
        /// Drops the cached instance so the next Condition read rebuilds it from the current
        /// parameters, for example after the parameter objects have been edited.
        /// </summary>
        public void ResetInstance()
        {
            _Condition = null;
        }

        /// <summary>
        /// Builds the label for tree display. Each branch first composes a default label from the
        /// indicator name, an optional _Index suffix, the candle index in brackets, the curve name
        /// when the indicator has more than one curve, and the condition's own name. If the runtime
        /// condition then supplies a non-empty TreeNodeName template, that template replaces the
        /// default, with its placeholders filled in. Any exception falls back to the plain
        /// condition name.
        /// </summary>
        private string GetTreeNodeName()
        {
            // This local Name hides the property; this.Name below is the runtime condition's name,
            // obtained through GetName.
            string Name = string.Empty;

            if (CondType == ConditionType.indicator)
            {
                try
                {
                    string IndName = IndParams.Indicator == IndicatorType.CustomIndicator ?
                                     Config.GetCustomIndicatorName(IndParams.CustomIndicatorID) :
                                     IndParams.Indicator.ToString();

                    // Example: indicator name X, Index 2, CandleIndex 1 and condition name N give
                    // "X_2 [1]: N"; with Index 0 the suffix is dropped, giving "X [1]: N".
                    Name = IndName + (IndParams.Index != 0 ? "_" + IndParams.Index : string.Empty) +
                           " [" + IndParams.CandleIndex + "]: " + this.Name;

                    var Ind = IndParams.Indicator == IndicatorType.CustomIndicator ?
                              Config.GetCustomIndicatorConditions(IndParams.CustomIndicatorID) :
                              CustomStrategyHelper.IndicatorsList.Single(a => a.IndType == IndParams.Indicator);

                    // The curve label is shown only when the indicator has more than one curve. A
                    // CurveIndex outside NamesCurves throws and triggers the fallback name.
                    string CurveName = Ind.NamesCurves.Count > 1 ? " [" + Ind.NamesCurves[IndParams.CurveIndex] + "]" : string.Empty;
                    string CurveIndName = IndName + (IndParams.Index != 0 ? "_" + IndParams.Index : string.Empty) + " [" + IndParams.CandleIndex + "]" + CurveName;

                    // Reading Condition here may build the runtime object as a side effect.
                    if (Condition != null && Condition is CysaNix.IndCondition)
                    {
                        CysaNix.IndCondition Cond = (Condition as CysaNix.IndCondition);
                        if (Cond.TreeNodeName != string.Empty)
                        {
                            Name = Cond.TreeNodeName;
                            // Placeholders are filled in this order: {INDICATOR_INDEX} gets the
                            // name and suffix, {INDICATOR_TYPE} also gets the curve label, and
                            // {INDICATOR_TYPE_CANDLE} gets the candle index as well.
                            Name = Name.Replace("{INDICATOR_INDEX}", IndName + (IndParams.Index != 0 ? "_" + IndParams.Index : string.Empty));
                            Name = Name.Replace("{INDICATOR_TYPE}", IndName + (IndParams.Index != 0 ? "_" + IndParams.Index : string.Empty) + CurveName);
                            Name = Name.Replace("{INDICATOR_TYPE_CANDLE}", CurveIndName);
                        }
                    }
                }
                catch (Exception ex)
                {
                    LogHelper.ErrorException("Исключение в ConditionID -> GetTreeNodeName()", ex);
                    Name = this.Name;
                }
            }
            else if (CondType == ConditionType.cross)
            {
                try
                {
                    string IndName1 = CrossParams.Indicator1 == IndicatorType.CustomIndicator ?
                                      Config.GetCustomIndicatorName(CrossParams.CustomIndicator1ID) :
                                      CrossParams.Indicator1.ToString();
                    string IndName2 = CrossParams.Indicator2 == IndicatorType.CustomIndicator ?
                                      Config.GetCustomIndicatorName(CrossParams.CustomIndicator2ID) :
                                      CrossParams.Indicator2.ToString();

                    var Ind1 = CrossParams.Indicator1 == IndicatorType.CustomIndicator ?
                               Config.GetCustomIndicatorConditions(CrossParams.CustomIndicator1ID) :
                               CustomStrategyHelper.IndicatorsList.Single(a => a.IndType == CrossParams.Indicator1);

                    var Ind2 = CrossParams.Indicator2 == IndicatorType.CustomIndicator ?
                               Config.GetCustomIndicatorConditions(CrossParams.CustomIndicator2ID) :
                               CustomStrategyHelper.IndicatorsList.Single(a => a.IndType == CrossParams.Indicator2);

                    // In this branch the curve label has no leading space, because the candle part
                    // before it already ends with a space.
                    string CurveName1 = Ind1.NamesCurves.Count > 1 ? "[" + Ind1.NamesCurves[CrossParams.Curve1Index] + "]" : string.Empty;
                    string CurveName2 = Ind2.NamesCurves.Count > 1 ? "[" + Ind2.NamesCurves[CrossParams.Curve2Index] + "]" : string.Empty;

                    string Candle1IndName = IndName1 + (CrossParams.Indicator1Index != 0 ? "_" + CrossParams.Indicator1Index : string.Empty) + " [" + CrossParams.Candle1Index + "] " + CurveName1;
                    string Candle2IndName = IndName2 + (CrossParams.Indicator2Index != 0 ? "_" + CrossParams.Indicator2Index : string.Empty) + " [" + CrossParams.Candle2Index + "] " + CurveName2;

                    // Example: X [0] [A] and Y_1 [2] [B] with condition name N give "X [0] [A] &
                    // Y_1 [2] [B]: N".
                    Name = Candle1IndName + " & " + Candle2IndName + ": " + this.Name;

                    if (Condition != null && Condition is CysaNix.IndCrossCondition)
                    {
                        CysaNix.IndCrossCondition Cond = (Condition as CysaNix.IndCrossCondition);
                        if (Cond.TreeNodeName != string.Empty)
                        {
                            Name = Cond.TreeNodeName;
                            Name = Name.Replace("{INDICATOR_TYPE_1}", IndName1 + (CrossParams.Indicator1Index != 0 ? "_" + CrossParams.Indicator1Index : string.Empty) + CurveName1);
                            Name = Name.Replace("{INDICATOR_TYPE_CANDLE_1}", Candle1IndName);
                            Name = Name.Replace("{INDICATOR_TYPE_2}", IndName2 + (CrossParams.Indicator2Index != 0 ? "_" + CrossParams.Indicator2Index : string.Empty) + CurveName2);
                            Name = Name.Replace("{INDICATOR_TYPE_CANDLE_2}", Candle2IndName);
                        }
                    }
                }
                catch (Exception ex)
                {
                    LogHelper.ErrorException("Исключение в ConditionID -> GetTreeNodeName()", ex);
                    Name = this.Name;
                }
            }
            else if (CondType == ConditionType.crosslevel)
            {
                try
                {
                    string IndName = CrossLevelParams.Indicator == IndicatorType.CustomIndicator ?
                                     Config.GetCustomIndicatorName(CrossLevelParams.CustomIndicatorID) :
                                     CrossLevelParams.Indicator.ToString();

                    var Ind = CrossLevelParams.Indicator == IndicatorType.CustomIndicator ?
                              Config.GetCustomIndicatorConditions(CrossLevelParams.CustomIndicatorID) :
                              CustomStrategyHelper.IndicatorsList.Single(a => a.IndType == CrossLevelParams.Indicator);

                    string CurveName = Ind.NamesCurves.Count > 1 ? " [" + Ind.NamesCurves[CrossLevelParams.CurveIndex] + "]" : string.Empty;
                    string IndCandleName = IndName + (CrossLevelParams.Index != 0 ? "_" + CrossLevelParams.Index : string.Empty) + " [" + CrossLevelParams.CandleIndex + "]" + CurveName;

                    Name = IndCandleName + ": " + this.Name;

                    if (Condition != null)
                    {
                        if (Condition is CysaNix.IndCrossLevelCondition Cond && Cond.TreeNodeName != string.Empty)
                        {
                            Name = Cond.TreeNodeName;
                            // The level-name placeholder becomes a level-ID token; for example,
                            // LevelId 3 gives {LEVEL_ID:3}, and that token stays in the returned
                            // text.
                            Name = Name.Replace("{LEVEL_NAME}", "{LEVEL_ID:" + CrossLevelParams.LevelId + "}");
                            Name = Name.Replace("{INDICATOR_TYPE}", IndName + (CrossLevelParams.Index != 0 ? "_" + CrossLevelParams.Index : string.Empty) + CurveName);
                            Name = Name.Replace("{INDICATOR_TYPE_CANDLE}", IndCandleName);
                        }
                    }
                }
                catch (Exception ex)
                {
                    LogHelper.ErrorException("Исключение в ConditionID -> GetTreeNodeName()", ex);
                    Name = this.Name;
                }
            }
            else if (CondType == ConditionType.gridlevels)
            {
                try
                {
                    string IndName = GridLevelsParams.Indicator == IndicatorType.CustomIndicator ?
                                     Config.GetCustomIndicatorName(GridLevelsParams.CustomIndicatorID) :
                                     GridLevelsParams.Indicator.ToString();

                    var Ind = GridLevelsParams.Indicator == IndicatorType.CustomIndicator ?
                              Config.GetCustomIndicatorConditions(GridLevelsParams.CustomIndicatorID) :
                              CustomStrategyHelper.IndicatorsList.Single(a => a.IndType == GridLevelsParams.Indicator);

                    // Composes the label the same way as the crosslevel branch, using
                    // GridLevelsParams.
                    string CurveName = Ind.NamesCurves.Count > 1 ? " [" + Ind.NamesCurves[GridLevelsParams.CurveIndex] + "]" : string.Empty;
                    string IndCandleName = IndName + (GridLevelsParams.Index != 0 ? "_" + GridLevelsParams.Index : string.Empty) + " [" + GridLevelsParams.CandleIndex + "]" + CurveName;

                    Name = IndCandleName + ": " + this.Name;

                    if (Condition != null)
                    {
                        if (Condition is CysaNix.IndConditionGridLevels Cond && Cond.TreeNodeName != string.Empty)
                        {
                            Name = Cond.TreeNodeName;
                            // Grid templates also receive the level token and the three numeric
                            // settings, written as plain decimal text.
                            Name = Name.Replace("{GRID_LEVELS_MAME}", "{LEVEL_ID:" + GridLevelsParams.LevelId + "}");
                            Name = Name.Replace("{INDICATOR_TYPE}", IndName + (GridLevelsParams.Index != 0 ? "_" + GridLevelsParams.Index : string.Empty) + CurveName);
                            Name = Name.Replace("{INDICATOR_TYPE_CANDLE}", IndCandleName);
                            Name = Name.Replace("{NUM_CANDLES}", GridLevelsParams.NumCandles.ToString());
                            Name = Name.Replace("{NUM_LEVELS}", GridLevelsParams.NumLevels.ToString());
                            Name = Name.Replace("{NUM_OF_TIMES}", GridLevelsParams.NumOfTimes.ToString());
                        }
                    }
                }
                catch (Exception ex)
                {
                    LogHelper.ErrorException("Исключение в ConditionID -> GetTreeNodeName()", ex);
                    Name = this.Name;
                }
            }
            else if (CondType == ConditionType.datetime)
            {
                try
                {
                    // The escaped colons are literal separators, so the label reads like 09:30:00
                    // - 17:30:00.
                    Name = string.Format("{0:hh\\:mm\\:ss}", TimeParams.Start) + " - " + string.Format("{0:hh\\:mm\\:ss}", TimeParams.End);
                    if (TimeParams.DayOfWeekFilter)
                    {
                        // Values in DaysOfWeek index this array directly, so only 0 to 6 are
                        // valid; any other value throws, and the fallback name is used instead.
                        string[] DayNames = new string[] { "Вс", "Пн", "Вт", "Ср", "Чт", "Пт", "Сб" };
                        Name += " (" + string.Join(", ", TimeParams.DaysOfWeek.Select(a => DayNames[a])) + ")";
                    }
                }
                catch (Exception ex)
                {
                    LogHelper.ErrorException("Исключение в ConditionID -> GetTreeNodeName()", ex);
                    Name = this.Name;
                }
            }
            else
                Name = this.Name;

            return Name;
        }

        /// <summary>
        /// Returns an empty string rather than null when the runtime condition cannot be built;
        /// like TreeNodeName, it may trigger creation.
        /// </summary>
        private string GetName()
        {
            if (Condition == null)
                return string.Empty;

            return Condition.Name;
        }

        /// <summary>
        /// Returns the same text as Name, which is empty when no runtime condition exists.
        /// </summary>
        public override string ToString()
        {
            return GetName();
        }
    }

    /// <summary>
    /// XML-serializable definition of a user-defined indicator: a numeric ID, a name, a prefix,
    /// whether it is a price indicator, and the names of its output curves.
    /// </summary>
    [Serializable]
    public class CustomIndicatorConfig
    {
        [XmlAttribute("id")]
        public int ID { get; set; }

        [XmlAttribute("name")]
        public string Name { get; set; }

        [XmlAttribute("prefix")]
        public string Prefix { get; set; }

        /// <summary>
        /// The curve count is derived from Curves and never saved. It throws if Curves is null,
        /// which the second constructor allows.
        /// </summary>
        [XmlIgnore]
        public int Count => Curves.Length;

        [XmlAttribute("is_price")]
        public bool IsPrice { get; set; }

        /// <summary>
        /// Saved as an array element that holds one CurveName element per curve.
        /// </summary>
        [XmlArrayItem("CurveName")]
        public string[] Curves { get; set; }

        /// <summary>
        /// A new indicator starts with ID 0, a default name, the prefix IND, IsPrice true and a
        /// single curve.
        /// </summary>
        public CustomIndicatorConfig()
        {
            this.ID = 0;
            this.Name = "Мой индикатор";
            this.Prefix = "IND";
            this.IsPrice = true;
            this.Curves = new string[] { "Линия 1" };
        }

        /// <summary>
        /// Keeps the caller's array reference, so later changes the caller makes to that array show
        /// through Curves and Count.
        /// </summary>
        public CustomIndicatorConfig(int ID, string Name, string Prefix, bool IsPrice, string[] Curves)
        {
            this.ID = ID;
            this.Name = Name;
            this.Prefix = Prefix;
            this.IsPrice = IsPrice;
            this.Curves = Curves;
        }
    }
}
